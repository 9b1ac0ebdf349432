// Stand-in for the Extended WPF Toolkit's ExpandableObjectAttribute: marks a property whose value
// the PropertyGrid stand-in shows as a nested list of its own properties.
using System;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ExpandableObjectAttribute : Attribute
    {
    }
}
