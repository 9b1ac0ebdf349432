// Stand-in for the Extended WPF Toolkit's Primitives namespace (callers import it): here it holds
// the grid's default editor, a text box bound to the property's value.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace Xceed.Wpf.Toolkit.Primitives
{
    internal static class DefaultEditor
    {
        /// <summary>
        /// Shows the value as text; an edit goes back through PropertyItem.Value, which converts
        /// it to the property's type, and a failed conversion shows as a validation error.
        /// </summary>
        public static FrameworkElement Create(PropertyItem item)
        {
            var box = new TextBox { IsReadOnly = item.IsReadOnly };
            var binding = new Binding("Value") { Source = item, ValidatesOnExceptions = true };
            binding.Mode = item.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            box.SetBinding(TextBox.TextProperty, binding);
            return box;
        }
    }
}
