using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace AlneRa
{
    public static class UIHelpers
    {
        /// <summary>
        /// A property grid's text editor writes its value back when it loses focus, which a click
        /// on a menu or toolbar does not cause; this takes the focus away before a command reads
        /// the edited object.
        /// </summary>
        public static void ClearPropertyGridFocus(Window window)
        {
            var element = FocusManager.GetFocusedElement(window) as DependencyObject;
            while (element != null && !(element is PropertyGrid))
            {
                element = VisualTreeHelper.GetParent(element);
            }
            if (element != null)
            {
                FocusManager.SetFocusedElement(window, null);
                Keyboard.ClearFocus();
            }
        }
    }
}
