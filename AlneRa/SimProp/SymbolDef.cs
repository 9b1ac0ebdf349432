/*
 * Holds the shared parts of a symbol definition read from an XML element: name, GUID, owning
 * namespace and cardinality, plus name-to-enum helpers for subclasses. Type starts null and only
 * subclasses can set it.
 */
using System;
using System.Xml.Linq;

namespace AlneRa.SimProp
{
    internal enum Policy : Int32
    {
        Unrestricted,
        Inclusive
    }

    internal enum Cardinality : Int32
    {
        Unknown,
        Single,
        Multiple
    }

    internal enum Localize : Int32
    {
        Unknown,
        No,
        Yes
    }

    internal class SymbolDef
    {
        internal
        Guid Id
        {
            get;
            private set;
        }

        internal
        String Name
        {
            get;
            private set;
        }

        public
        TypeDef Type
        {
            get;
            protected set;
        }

        internal
        NamespaceDef namespaceDef
        {
            get;
            private set;
        }

        internal
        Cardinality Cardinality
        {
            get;
            private set;
        }

        protected
        SymbolDef(NamespaceDef namespaceDef, XElement def, Cardinality defaultCardinality)
        {
            Type = null;
            this.namespaceDef = namespaceDef;
            // The default applies only when there is no cardinality attribute; a present but
            // unrecognized value gives Unknown, not the default.
            Cardinality = defaultCardinality;

            // A missing name, or missing both id and ID, throws NullReferenceException; a
            // malformed id throws FormatException from Guid.Parse.
            Name = def.Attribute("name").Value;
            XAttribute idAttrib = def.Attribute("id");
            if (idAttrib == null)
            {
                // It may be "ID" instead if coming from SimProp
                idAttrib = def.Attribute("ID");
            }
            Id = Guid.Parse(idAttrib.Value);

            XAttribute cardinalityAttrib = def.Attribute("cardinality");
            if (cardinalityAttrib != null)
            {
                Cardinality = LookupCardinalityByName(cardinalityAttrib.Value);
            }
        }

        protected static
        Localize LookupLocalizeByName(String name)
        {
            // Only "true", in any case, gives Yes; every other string, including "false", gives
            // No, so Unknown is never returned.
            if (name.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return Localize.Yes;
            }
            return Localize.No;
        }

        protected static
        Cardinality LookupCardinalityByName(String name)
        {
            // The comparison ignores case, so "Single" and "SINGLE" both match.
            if (name.Equals("single", StringComparison.OrdinalIgnoreCase))
            {
                return Cardinality.Single;
            }
            else if (name.Equals("multiple", StringComparison.OrdinalIgnoreCase))
            {
                return Cardinality.Multiple;
            }
            else
            {
                return Cardinality.Unknown;
            }
        }
    }
}
