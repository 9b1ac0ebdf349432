// Stand-in for the Extended WPF Toolkit's ITypeEditor: a class named by a property's
// [Editor] attribute builds the control that edits that property in the PropertyGrid stand-in.
using System.Windows;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors
{
    public interface ITypeEditor
    {
        FrameworkElement ResolveEditor(PropertyItem propertyItem);
    }
}
