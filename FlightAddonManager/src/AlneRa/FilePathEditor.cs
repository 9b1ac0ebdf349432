/*
 * Builds a property grid editor for path properties: a text box bound to the item's Value next to
 * a Browse button. The button holds the item in its DataContext, so the shared click handler reads
 * the property's settings attribute for the dialog filter and writes the chosen file back to
 * Value.
 */
using Microsoft.Win32;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using Xceed.Wpf.Toolkit.Primitives;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace AlneRa
{
    public class FilePathEditor : ITypeEditor
    {
        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            var panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            panel.HorizontalAlignment = HorizontalAlignment.Stretch;

            // A TextBox, so the path can be typed as well as browsed.
            var textBox = new TextBox();
            textBox.Name = "_box";
            textBox.HorizontalAlignment = HorizontalAlignment.Stretch;
            textBox.MinWidth = 250;
            var binding = new Binding("Value");
            binding.Source = propertyItem;
            binding.ValidatesOnExceptions = true;
            binding.ValidatesOnDataErrors = true;
            // Typed text flows back to the property, and the validation flags show setter
            // exceptions and data errors on the box.
            binding.Mode = BindingMode.TwoWay;
            textBox.SetBinding(TextBox.TextProperty, binding);

            panel.Children.Add(textBox);

            var button = new Button();
            button.Name = "Browse";
            button.Content = "Browse";
            button.Click += BrowseHandler;
            button.DataContext = propertyItem;
            button.HorizontalAlignment = HorizontalAlignment.Right;
            panel.Children.Add(button);

            return panel;
        }

        public void BrowseHandler(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var propItem = button.DataContext as PropertyItem;

            var dialog = new OpenFileDialog();
            // If the property has no FilePathEditorSettingsAttribute, or its Filter is null, the
            // dialog falls back to JPG files only.
            dialog.Filter = (propItem.PropertyDescriptor.Attributes[typeof(FilePathEditorSettingsAttribute)] as FilePathEditorSettingsAttribute)?.Filter ?? "JPG|*.jpg";
            // ShowDialog returns a nullable bool, so cancelling leaves Value unchanged.
            if ( dialog.ShowDialog() == true )
            {
                propItem.Value = dialog.FileName;
            }
        }
    }
}
