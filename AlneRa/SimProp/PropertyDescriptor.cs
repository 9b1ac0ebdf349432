/*
 * Exposes one Property to System.ComponentModel consumers as a writable descriptor of its owning
 * PropertySet. Values live in the Property's typed storage arrays, and GetValue and SetValue
 * translate between that storage and the CLR type from the property definition: scalars sit in
 * element zero of an array, Bool is an integer, and enums are boxed as the emitted enum type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlneRa.SimProp
{
    class PropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        PropertySet _owner;
        Property _property;

        /// <summary>
        /// Name appends i to the property name, so descriptors sharing one property name get
        /// distinct names, while DisplayName shows the plain name.
        /// </summary>
        public PropertyDescriptor(PropertySet owner, Property property, int i)
            : base(property.Name + i, null)
        {
            _property = property;
            _owner = owner;
        }

        /// <summary>
        /// Equality and the hash depend only on the wrapped Property, not on the name suffix, so
        /// two descriptors built for the same Property with different i are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var pd = obj as PropertyDescriptor;
            return pd != null && pd._property == _property;
        }

        public override string DisplayName
        {
            get { return _property.Name; }
        }

        public override int GetHashCode()
        {
            return _property.GetHashCode();
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Reset is not supported: CanResetValue reports false and ResetValue does nothing, while
        /// ShouldSerializeValue reports every value as worth serializing.
        /// </summary>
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

        /// <summary>
        /// This is the runtime type of the owner given to the constructor, not of the component
        /// argument.
        /// </summary>
        public override System.Type ComponentType
        {
            get { return _owner.GetType(); }
        }

        public override System.Type PropertyType
        {
            get { return _property.def.SystemType; }
        }

        /// <summary>
        /// The component argument is ignored; the value always comes from the wrapped Property, and
        /// array-valued types return the array the Property exposes.
        /// </summary>
        public override object GetValue(object component)
        {
            switch (_property.Type)
            {
                case Type.Bool:
                    // Any nonzero integer reads as true.
                    return _property.Int[0] != 0;
                case Type.Byte4:
                    return _property.Byte;
                case Type.Double:
                    return _property.Double[0];
                case Type.LLA:
                    return _property.Double;
                case Type.Filetime:
                    return _property.Filetime;
                case Type.Float:
                    return _property.Float[0];
                case Type.Float2:
                case Type.Float3:
                case Type.Float4:
                case Type.Matrix:
                case Type.PBH:
                    return _property.Float;
                case Type.Guid:
                    return _property.Guid;
                case Type.Enum:
                    // Enum.ToObject boxes the stored integer as the emitted enum type, so 2
                    // becomes the literal defined third.
                    return Enum.ToObject(_property.def.SystemType, _property.Int[0]);
                case Type.Long:
                case Type.ULong:
                    return _property.Int[0];
                case Type.Long2:
                case Type.Long3:
                case Type.Long4:
                    return _property.Int;
                case Type.String:
                    return _property.String;
                default:
                    throw new Exception("Invalid property type");
            }
        }

        /// <summary>
        /// Array values are copied into the existing storage with CopyTo, so a shorter input leaves
        /// the tail elements unchanged and a longer one makes CopyTo throw; a value of another type
        /// fails its cast.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            switch (_property.Type)
            {
                case Type.Bool:
                    // Bool is stored normalized to 1 or 0.
                    _property.Int[0] = ((Boolean)value) ? 1 : 0;
                    break;
                case Type.Byte4:
                    ((Byte[])value).CopyTo(_property.Byte, 0);
                    break;
                case Type.Double:
                    _property.Double[0] = (Double)value;
                    break;
                case Type.LLA:
                    ((Double[])value).CopyTo(_property.Double, 0);
                    break;
                case Type.Filetime:
                    _property.Filetime = (DateTime)value;
                    break;
                case Type.Float:
                    _property.Float[0] = (Single)value;
                    break;
                case Type.Float2:
                case Type.Float3:
                case Type.Float4:
                case Type.Matrix:
                case Type.PBH:
                    ((Single[])value).CopyTo(_property.Float, 0);
                    break;
                case Type.Guid:
                    _property.Guid = (Guid)value;
                    break;
                // For example, UInt32 4294967295 widens to Int64 4294967295 and the cast,
                // unchecked by default, stores -1.
                case Type.Enum:
                case Type.Long:
                case Type.ULong:
                    // The value may arrive as Int32, UInt32 or the enum type; a UInt32 above
                    // Int32.MaxValue keeps its bits, as ReadXML stores it.
                    _property.Int[0] = (int)Convert.ToInt64(value);
                    break;
                case Type.Long2:
                case Type.Long3:
                case Type.Long4:
                    ((Int32[])value).CopyTo(_property.Int, 0);
                    break;
                case Type.String:
                    _property.String = (String)value;
                    break;
                default:
                    throw new Exception("Invalid property type");
            }
            // Change listeners are notified after the value is written, so a handler reading the
            // property sees the new value.
            OnValueChanged(component, EventArgs.Empty);
        }
    }
}
