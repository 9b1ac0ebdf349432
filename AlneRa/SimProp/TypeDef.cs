/*
 * Maps type bindings in symbol XML to the Type enum and gives each type's fixed binary size. A
 * TypeDef reads its name and GUID from an element and, unless the GUID is empty, the binding type
 * string under it. The size table is indexed directly by the enum value, so the enum order and the
 * table rows must stay aligned.
 */
using System;
using System.Xml.Linq;

namespace AlneRa.SimProp
{
    /// <summary>
    /// The type of sim properties
    /// </summary>
    public enum Type : Int32
    {
        /// <summary>
        /// The values are used as indices into TypeDef's size table, so inserting or reordering
        /// members shifts the size of every member after them.
        /// </summary>
        None,
        Enum,
        Bool,
        Long,
        Long2,
        Long3,
        Long4,
        ULong,
        Float,
        Float2,
        Float3,
        Float4,
        Matrix,
        Double,
        Byte4,
        Guid,
        String,
        LLA,
        PBH,
        Filetime,
        PropertySet
    }

    internal class TypeDef
    {
        internal
        String Name
        {
            get;
            private set;
        }

        internal
        Guid Id
        {
            get;
            private set;
        }

        internal
        Type Type
        {
            get;
            private set;
        }

        internal
        TypeDef(XElement def)
        {
            Name = def.Attribute("name").Value;
            XAttribute idAttrib = def.Attribute("id");
            if (idAttrib == null)
            {
                // It may be "ID" instead if coming from SimProp
                idAttrib = def.Attribute("ID");
            }
            // A missing name, or missing both id and ID, throws NullReferenceException; a
            // malformed id throws FormatException.
            Id = Guid.Parse(idAttrib.Value);

            // An empty GUID skips the binding lookup, so Type keeps its default None and the
            // element needs no binding child; otherwise a missing binding element or type
            // attribute throws NullReferenceException.
            if (Id != Guid.Empty)
            {
                Type = LookupTypeByName(def.Element("binding").Attribute("type").Value);
            }
        }

        internal
        Int32 GetTypeSize()
        {
            // Returns a byte count for fixed-size types, e.g. Matrix is 16 floats = 64 and LLA is
            // 3 doubles = 24; String and PropertySet give -1 instead of a byte count, and None
            // gives 0.
            return typeSize[(Int32)Type];
        }

        /// <summary>Table to store sizes of each type, indexed by enum value</summary>
        private static readonly Int32[] typeSize =
        {
            0, // None
            sizeof(UInt32), // Enum
            sizeof(UInt32), // Bool

            sizeof(Int32), // Long
            sizeof(Int32) * 2, // Long2
            sizeof(Int32) * 3, // Long3
            sizeof(Int32) * 4, // Long4

            sizeof(UInt32), // ULong
            sizeof(Single), // Float
            sizeof(Single) * 2, // Float2
            sizeof(Single) * 3, // Float3
            sizeof(Single) * 4, // Float4

            sizeof(Single) * 16, // Matrix
            sizeof(Double), // Double
            sizeof(Byte) * 4, // Byte4
            16, // Guid

            -1, // String
            sizeof(Double) * 3, // LLA
            sizeof(Single) * 4, // PBH
            sizeof(UInt64), // Filetime
            -1 // PropertySet
        };

        private static
        Type LookupTypeByName(String name)
        {
            // Binding strings are compared ignoring case; "INT" maps to Enum, not Long, and LONG
            // and ULONG both map to 4-byte types.
            if (name.Equals("INT", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Enum;
            }
            else if (name.Equals("BOOL", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Bool;
            }
            else if (name.Equals("LONG", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Long;
            }
            else if (name.Equals("LONG2", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Long2;
            }
            else if (name.Equals("LONG3", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Long3;
            }
            else if (name.Equals("LONG4", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Long4;
            }
            else if (name.Equals("ULONG", StringComparison.OrdinalIgnoreCase))
            {
                return Type.ULong;
            }
            else if (name.Equals("FLOAT", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Float;
            }
            else if (name.Equals("FLOAT2", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Float2;
            }
            else if (name.Equals("FLOAT3", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Float3;
            }
            else if (name.Equals("FLOAT4", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Float4;
            }
            else if (name.Equals("MATRIXF32", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Matrix;
            }
            else if (name.Equals("DOUBLE", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Double;
            }
            else if (name.Equals("BYTE4", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Byte4;
            }
            else if (name.Equals("GUID", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Guid;
            }
            else if (name.Equals("LPCWSTR", StringComparison.OrdinalIgnoreCase))
            {
                // LPCWSTR maps to String, one of the two types whose table size is -1.
                return Type.String;
            }
            else if (name.Equals("ISimPropertySet*", StringComparison.OrdinalIgnoreCase))
            {
                // The name is matched literally, asterisk included.
                return Type.PropertySet;
            }
            else if (name.Equals("LATLONALT", StringComparison.OrdinalIgnoreCase))
            {
                return Type.LLA;
            }
            else if (name.Equals("PBH32", StringComparison.OrdinalIgnoreCase))
            {
                return Type.PBH;
            }
            else if (name.Equals("FILETIME", StringComparison.OrdinalIgnoreCase))
            {
                return Type.Filetime;
            }

            // Any unrecognized binding gives None, whose size is 0, instead of an exception.
            return Type.None;
        }
    }
}
