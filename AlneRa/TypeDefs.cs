/*
 * Builds type definitions from TypeDef XML elements, reading a name, a Guid id and a binding type
 * name that is mapped case-insensitively to a member of the Type enum. GetTypeSize then turns that
 * member into a byte size through a table indexed by the member's ordinal.
 */
using System;
using System.Xml.Linq;

namespace AlneRa
{
    internal class TypeDef
    {
        internal String Name
        {
            get;
            private set;
        }

        internal Guid Id
        {
            get;
            private set;
        }

        internal Type Type
        {
            get;
            private set;
        }

        /// <summary>
        /// Indexed by Type ordinal, so entries must stay in the enum's declaration order, and a new
        /// member needs a new entry. For example, Float3 is ordinal 10 and gives 12, Matrix is
        /// ordinal 12 and gives 64, and String and PropertySet give -1.
        /// </summary>
        private static readonly int[] typeSize = { 0, 4, 4, 4, 8, 12, 16, 4, 4, 8, 12, 16, 64, 8, 4, 16, -1, 24, 16, 8, -1 };

        internal TypeDef(XElement def)
        {
            Name = def.Attribute("name").Value;

            // The id attribute is accepted in either lowercase or uppercase spelling, and
            // Guid.Parse throws if the value is not a Guid.
            var idAttrib = def.Attribute("id");
            if (idAttrib == null)
                idAttrib = def.Attribute("ID");

            Id = Guid.Parse(idAttrib.Value);

            // A definition with the empty Guid reads no binding element and keeps Type.None.
            if (Id != Guid.Empty)
            {
                Type = LookupTypeByName(def.Element("binding").Attribute("type").Value);
            }
        }
        
        internal int GetTypeSize()
        {
            // Type.None, and so any unrecognized binding name, maps to 0.
            return typeSize[(int)this.Type];
        }

        private static Type LookupTypeByName(String name)
        {
            // Comparisons ignore case, so "float3" also yields Type.Float3, and "INT" binds to
            // Type.Enum.
            if (name.Equals("INT", StringComparison.OrdinalIgnoreCase))
                return Type.Enum;
            else if (name.Equals("BOOL", StringComparison.OrdinalIgnoreCase))
                return Type.Bool;
            else if (name.Equals("LONG", StringComparison.OrdinalIgnoreCase))
                return Type.Long;
            else if (name.Equals("LONG2", StringComparison.OrdinalIgnoreCase))
                return Type.Long2;
            else if (name.Equals("LONG3", StringComparison.OrdinalIgnoreCase))
                return Type.Long3;
            else if (name.Equals("LONG4", StringComparison.OrdinalIgnoreCase))
                return Type.Long4;
            else if (name.Equals("ULONG", StringComparison.OrdinalIgnoreCase))
                return Type.ULong;
            else if (name.Equals("FLOAT", StringComparison.OrdinalIgnoreCase))
                return Type.Float;
            else if (name.Equals("FLOAT2", StringComparison.OrdinalIgnoreCase))
                return Type.Float2;
            else if (name.Equals("FLOAT3", StringComparison.OrdinalIgnoreCase))
                return Type.Float3;
            else if (name.Equals("FLOAT4", StringComparison.OrdinalIgnoreCase))
                return Type.Float4;
            else if (name.Equals("MATRIXF32", StringComparison.OrdinalIgnoreCase))
                return Type.Matrix;
            else if (name.Equals("DOUBLE", StringComparison.OrdinalIgnoreCase))
                return Type.Double;
            else if (name.Equals("BYTE4", StringComparison.OrdinalIgnoreCase))
                return Type.Byte4;
            else if (name.Equals("GUID", StringComparison.OrdinalIgnoreCase))
                return Type.Guid;
            else if (name.Equals("LPCWSTR", StringComparison.OrdinalIgnoreCase))
                return Type.String;
            else if (name.Equals("ISimPropertySet*", StringComparison.OrdinalIgnoreCase))
                return Type.PropertySet;
            else if (name.Equals("LATLONALT", StringComparison.OrdinalIgnoreCase))
                return Type.LLA;
            else if (name.Equals("PBH32", StringComparison.OrdinalIgnoreCase))
                return Type.PBH;
            else if (name.Equals("FILETIME", StringComparison.OrdinalIgnoreCase))
                return Type.Filetime;

            // Any binding name not listed above falls back to None.
            return Type.None;
        }
    }

    /// <summary>
    /// Ordinals matter because they index the typeSize table in TypeDef.
    /// </summary>
    public enum Type
    {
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
}
