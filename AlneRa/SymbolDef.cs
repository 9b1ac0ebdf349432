/*
 * Parses the attributes that all symbol definitions share from an XML element and leaves Type for
 * subclasses to set. A derived constructor passes a default cardinality, which an explicit
 * cardinality attribute replaces. The static lookups turn attribute text into Localize and
 * Cardinality values.
 */
using System;
using System.Xml.Linq;

namespace AlneRa
{
    public enum Localize { No, Yes };
    public enum Cardinality { Unknown, Single, Multiple };

    class SymbolDef
    {
        internal Guid Id { get; private set; }
        internal string Name { get; private set; }
        public TypeDef Type { get; protected set; }
        internal NamespaceDef namespaceDef { get; private set; }

        internal Cardinality Cardinality { get; private set; }

        protected SymbolDef(NamespaceDef namespaceDef, XElement def, Cardinality defaultCardinality)
        {
            this.Type = null;
            this.namespaceDef = namespaceDef;

            // Set before parsing so that an element with no cardinality attribute keeps the
            // subclass default.
            this.Cardinality = defaultCardinality;

            this.Name = def.Attribute("name").Value;

            var attrId = def.Attribute("id");
            if (null == attrId)
            {
                // XML attribute names are case-sensitive, so both spellings are tried, lowercase
                // first.
                attrId = def.Attribute("ID");
            }

            this.Id = Guid.Parse(attrId.Value);

            var attrCard = def.Attribute("cardinality");
            if (null != attrCard)
            {
                // An unrecognized value replaces the default with Unknown: many gives Unknown
                // rather than Single.
                this.Cardinality = LookupCardinalityByName(attrCard.Value);
            }
        }

        protected static Localize LookupLocalizeByName(string name)
        {
            // Only true, in any case, gives Yes; yes or 1 give No.
            if (name.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return Localize.Yes;
            }
            else
            {
                return Localize.No;
            }
        }

        protected static Cardinality LookupCardinalityByName(string name)
        {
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
