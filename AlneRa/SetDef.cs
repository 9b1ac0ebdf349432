/*
 * Holds a set symbol definition built from an XML element, with Multiple cardinality and the type
 * named "SET", plus a small record pairing a Guid with a size.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Ionic.Zlib;
using Ionic.Zip;

namespace AlneRa
{
    class GuidTableEntry
    {
        public Guid guid;
        public int size;
    }

    class SetDef : SymbolDef
    {
        /// <summary>
        /// Starts all four property lists empty, so none is null right after construction.
        /// </summary>
        internal SetDef(Symbols symbols, NamespaceDef namespaceDef, System.Xml.Linq.XElement def)
            : base(namespaceDef, def, Cardinality.Multiple)
        {
            Type = symbols.LookupTypeDefByName("SET");
            properties = new List<Guid>();
            propertyNames = new List<string>();
            propertyLocalizeOverrides = new List<Localize>();
            propertyCardinalityOverrides = new List<Cardinality>();
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        internal Policy policy;
        internal List<Guid> properties;
        internal List<string> propertyNames;
        internal List<Cardinality> propertyCardinalityOverrides;
        internal List<Localize> propertyLocalizeOverrides;
    }
}
