using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;

namespace AlneRa
{
    public class AddonManagerCommands
    {
        public static RoutedUICommand Install = new RoutedUICommand("Install", "Install", typeof (AddonManagerCommands), new InputGestureCollection
        {
            new KeyGesture(Key.I, ModifierKeys.Control)
        });

        /// <summary>
        /// The gesture has no modifier, so a bare Delete press can trigger it.
        /// </summary>
        public static RoutedUICommand Uninstall = new RoutedUICommand("Uninstall", "Uninstall", typeof(AddonManagerCommands), new InputGestureCollection
        {
            new KeyGesture(Key.Delete)
        });
        public static RoutedUICommand Exit = new RoutedUICommand("Exit", "Exit", typeof(AddonManagerCommands), new InputGestureCollection
        {
            new KeyGesture(Key.F4, ModifierKeys.Alt)
        });
    }
}
