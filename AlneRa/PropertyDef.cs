/*
 * Builds a property definition from its XML element. The base constructor first reads the name, id
 * and cardinality, defaulting to Single. The type is then resolved through the symbol table, and
 * the xml_io and localize attributes decide how the property is serialized and localized. An
 * enum-typed property also parses its nested EnumDef child, so Type must be set before that check
 * reads it.
 */
using System;
using System.Xml.Linq;

namespace AlneRa
{
    class PropertyDef : SymbolDef
    {
        internal PropertyDef(Symbols symbols, NamespaceDef namespaceDef, XElement def)
            : base(namespaceDef, def, Cardinality.Single)
        {
            // Since the property's Id is an empty GUID if it was defined in the paramTypes.xml, we have to exempt it
            if (this.Id != Guid.Empty)
            {
                this.Type = symbols.LookupTypeDefByName(def.Attribute("type").Value);
            }
            else
            {
                // Handle for EmptyGuid
                this.Type = symbols.LookupTypeDefByName("UNDEFINED");
            }

            var attrXmlIo = def.Attribute("xml_io");
            if (null != attrXmlIo)
            {
                // Only the text attribute, in any case, makes this true; any other value, such as
                // element, gives false.
                this.SerializeAsXmlAttribute = attrXmlIo.Value.Equals("attribute", StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                this.SerializeAsXmlAttribute = false;
            }

            var attrLocalize = def.Attribute("localize");
            if (null != attrLocalize)
            {
                this.Localize = SymbolDef.LookupLocalizeByName(attrLocalize.Value);
            }
            else
            {
                this.Localize = Localize.No;
            }

            if (Type.Type == AlneRa.Type.Enum)
            {
                // If there is no EnumDef child, eDef is null and is passed to the EnumDef
                // constructor as is.
                var eDef = def.Element("EnumDef");
                this.EnumDef = new EnumDef(eDef);
            }
        }

        internal bool SerializeAsXmlAttribute { get; private set; }
        internal Localize Localize { get; private set; }

        internal EnumDef EnumDef { get; private set; }
    }
}
