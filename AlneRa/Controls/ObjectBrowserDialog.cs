using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlneRa.Controls
{
    /// <summary>
    /// Lists the objects (model assets) of the asset index for the usage chosen at its top; the
    /// list shows each object's virtual path. It only browses: its one button closes it.
    /// </summary>
    public class ObjectBrowserDialog : Window
    {
        public ObjectBrowserDialog()
        {
            Title = "Object Browser";
            Width = 500;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var objects = new ListBox();
            var usage = new ComboBox { ItemsSource = Enum.GetValues(typeof(ObjectUsage)), Margin = new Thickness(5) };
            usage.SelectionChanged += (s, e) => objects.ItemsSource = ObjectBrowser.FindObjects((ObjectUsage)usage.SelectedItem).Select(x => x.VirtualPath).ToList();
            usage.SelectedItem = ObjectUsage.Any;

            var close = new Button { Content = "Close", Margin = new Thickness(5), MinWidth = 75, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right };

            var layout = new DockPanel();
            DockPanel.SetDock(usage, Dock.Top);
            DockPanel.SetDock(close, Dock.Bottom);
            layout.Children.Add(usage);
            layout.Children.Add(close);
            layout.Children.Add(objects);
            Content = layout;
        }
    }

    /// <summary>
    /// What ObjectBrowserDialog lists, without WPF types so that it also runs where WPF does not.
    /// </summary>
    public static class ObjectBrowser
    {
        /// <summary>
        /// The model assets whose metadata carries the usage as a tag ("@" and its name, as in
        /// "@Vegetation"); Any takes every model.
        /// </summary>
        public static IEnumerable<IAssetMetadata> FindObjects(ObjectUsage usage)
        {
            var models = AssetLocator.Instance.GetAssetMetadatasByType(Asset.ToGuid(Asset.Type.Model));
            if (usage == ObjectUsage.Any)
                return models;
            return models.Where(x => x.Tags != null && x.Tags.Contains("@" + usage));
        }
    }
}
