/*
 * Exposes one child set of a PropertySet as an editable entry in a property grid;
 * PropertySet.GetProperties builds one per child set, passing the set's position in its parent's
 * list. The grid gets the wrapped set back through GetValue, whichever component it passes in.
 */
using System;
using System.ComponentModel;

namespace AlneRa.SimProp
{
    internal class PropertySetDescriptor : System.ComponentModel.PropertyDescriptor
    {
        PropertySet _owner;
        PropertySet _propertySet;

        /// <summary>
        /// The descriptor name appends the position, so two child sets named Offsets at indexes 0
        /// and 1 become Offsets0 and Offsets1, while DisplayName shows just Offsets for both.
        /// </summary>
        public PropertySetDescriptor(PropertySet owner, PropertySet propertySet, int i)
            : base(propertySet.Name + i, null)
        {
            _propertySet = propertySet;
            _owner = owner;
        }

        /// <summary>
        /// Equality depends only on the wrapped set instance, not on the owner or index, and
        /// GetHashCode hashes that same set so the two agree.
        /// </summary>
        public override bool Equals(object obj)
        {
            PropertySetDescriptor descriptor = obj as PropertySetDescriptor;

            if (descriptor == null)
                return false;

            return descriptor._propertySet == _propertySet;
        }
        public override string DisplayName
        {
            get
            {
                return _propertySet.Name;
            }
        }
        public override int GetHashCode()
        {
            return _propertySet.GetHashCode();
        }
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        public override void ResetValue(object component)
        {
            
        }
        public override bool CanResetValue(object component)
        {
            return false;
        }
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }
        public override System.Type ComponentType
        {
            get
            {
                return _owner.GetType();
            }
        }
        public override System.Type PropertyType
        {
            get
            {
                return typeof(PropertySet);
            }
        }
        public override object GetValue(object component)
        {
            return _propertySet;
        }
        /// <summary>
        /// The change notification is raised after the wrapped reference is replaced. The parent's
        /// childSets list is not changed.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            _propertySet = (PropertySet)value;

            OnValueChanged(component, EventArgs.Empty);
        }
    }
}
