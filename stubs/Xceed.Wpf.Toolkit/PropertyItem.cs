// Stand-in for the Extended WPF Toolkit's PropertyItem: one property of the object shown in the
// PropertyGrid stand-in, read and written through its PropertyDescriptor.
using System;
using System.ComponentModel;
using System.Windows;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyItem : INotifyPropertyChanged
    {
        private readonly PropertyDescriptor _descriptor;
        private readonly object _instance;
        private bool _isExpanded;

        public event PropertyChangedEventHandler PropertyChanged;

        internal PropertyItem(object instance, PropertyDescriptor descriptor, bool readOnly)
        {
            _instance = instance;
            _descriptor = descriptor;
            IsReadOnly = readOnly || descriptor.IsReadOnly;
            IsExpandable = descriptor.Attributes[typeof(Attributes.ExpandableObjectAttribute)] != null;
            // Changes the object announces (INotifyPropertyChanged or XChanged) reach the editor.
            descriptor.AddValueChanged(instance, (s, e) => OnPropertyChanged(nameof(Value)));
        }

        public string DisplayName { get { return _descriptor.DisplayName; } }
        public Type PropertyType { get { return _descriptor.PropertyType; } }
        public PropertyDescriptor PropertyDescriptor { get { return _descriptor; } }
        internal string Category { get { return _descriptor.Category; } }
        internal string Description { get { return _descriptor.Description; } }
        internal bool IsReadOnly { get; private set; }
        internal Type EditorType
        {
            get
            {
                var editor = (EditorAttribute)_descriptor.Attributes[typeof(EditorAttribute)];
                return editor == null ? null : Type.GetType(editor.EditorTypeName);
            }
        }

        /// <summary>
        /// The property's value; text from an editor is converted to the property's type.
        /// </summary>
        public object Value
        {
            get { return _descriptor.GetValue(_instance); }
            set
            {
                if (value is string && PropertyType != typeof(string) && PropertyType != typeof(object))
                    value = _descriptor.Converter.ConvertFromString((string)value);
                _descriptor.SetValue(_instance, value);
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Set before the grid lays the item out (PreparePropertyItem) to show the value's own
        /// properties beneath it.
        /// </summary>
        public bool IsExpandable { get; set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { _isExpanded = value; OnPropertyChanged(nameof(IsExpanded)); }
        }

        /// <summary>
        /// The control that edits the value; when left null the grid uses the [Editor] type or a
        /// text box.
        /// </summary>
        public FrameworkElement Editor { get; set; }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
