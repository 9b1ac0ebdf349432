// Stand-in for the Extended WPF Toolkit's PropertyGrid: lists each browsable public property of
// SelectedObject by category with an editor for its value, and writes edits back to the object.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using Xceed.Wpf.Toolkit.Primitives;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.PropertyGrid")]

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyItemEventArgs : EventArgs
    {
        public PropertyItemEventArgs(PropertyItem propertyItem)
        {
            PropertyItem = propertyItem;
        }

        public PropertyItem PropertyItem { get; private set; }
    }

    public class PropertyGrid : UserControl
    {
        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register(
            "SelectedObject", typeof(object), typeof(PropertyGrid),
            new PropertyMetadata(null, (d, e) => ((PropertyGrid)d).Show(e.OldValue, e.NewValue)));

        /// <summary>
        /// Raised for each item before it is laid out, so a handler can set Editor or IsExpandable.
        /// </summary>
        public event EventHandler<PropertyItemEventArgs> PreparePropertyItem;

        /// <summary>
        /// Raised once the items of the new object are laid out.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> SelectedObjectChanged;

        public PropertyGrid()
        {
            Properties = new List<PropertyItem>();
        }

        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        /// <summary>
        /// Read when an object is selected: every editor is then read-only.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public IList<PropertyItem> Properties { get; private set; }

        private void Show(object oldValue, object newValue)
        {
            var items = new List<PropertyItem>();
            if (newValue != null)
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(newValue))
                {
                    if (!descriptor.IsBrowsable) continue;
                    var item = new PropertyItem(newValue, descriptor, IsReadOnly);
                    PreparePropertyItem?.Invoke(this, new PropertyItemEventArgs(item));
                    items.Add(item);
                }
            }
            Properties = items;

            var panel = new StackPanel();
            foreach (var category in items.GroupBy(i => i.Category))
            {
                var rows = new Grid();
                rows.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                rows.ColumnDefinitions.Add(new ColumnDefinition());
                foreach (var item in category)
                    AddRow(rows, item);
                panel.Children.Add(new Expander { Header = category.Key, IsExpanded = true, Content = rows });
            }
            Content = new ScrollViewer { Content = panel };

            SelectedObjectChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<object>(oldValue, newValue));
        }

        /// <summary>
        /// Adds the item's row: its name and editor, or for an expandable item an expander
        /// holding a grid of the value's own properties.
        /// </summary>
        private void AddRow(Grid rows, PropertyItem item)
        {
            rows.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            int row = rows.RowDefinitions.Count - 1;
            if (item.IsExpandable)
            {
                var nested = new PropertyGrid { IsReadOnly = IsReadOnly };
                nested.PreparePropertyItem += (s, e) => PreparePropertyItem?.Invoke(this, e);
                nested.SetBinding(SelectedObjectProperty, new Binding("Value") { Source = item, Mode = BindingMode.OneWay });
                var expander = new Expander { Header = item.DisplayName, ToolTip = item.Description, Content = nested };
                expander.SetBinding(Expander.IsExpandedProperty, new Binding("IsExpanded") { Source = item, Mode = BindingMode.TwoWay });
                Grid.SetRow(expander, row);
                Grid.SetColumnSpan(expander, 2);
                rows.Children.Add(expander);
                return;
            }

            var editor = item.Editor;
            if (editor == null && item.EditorType != null && typeof(ITypeEditor).IsAssignableFrom(item.EditorType))
                editor = ((ITypeEditor)Activator.CreateInstance(item.EditorType)).ResolveEditor(item);
            if (editor == null)
                editor = DefaultEditor.Create(item);
            var name = new TextBlock { Text = item.DisplayName, ToolTip = item.Description, Margin = new Thickness(4, 2, 8, 2) };
            Grid.SetRow(name, row);
            Grid.SetRow(editor, row);
            Grid.SetColumn(editor, 1);
            rows.Children.Add(name);
            rows.Children.Add(editor);
        }
    }
}
