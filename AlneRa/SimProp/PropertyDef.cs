/*
 * Builds a property's definition from an XML element: it resolves the declared type through the
 * symbol table, reads optional serialization and localization attributes, and maps the type to the
 * CLR type used to hold and show its value. Enum properties also get their own Int32-backed enum
 * type emitted into the symbol table's dynamic module, with literals taken from the XML.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Reflection.Emit;
using System.Reflection;

namespace AlneRa.SimProp
{
    class PropertyDef : SymbolDef
    {
        internal PropertyDef(Symbols symbols, NamespaceDef namespaceDef, XElement def)
            : base(namespaceDef, def, Cardinality.Single)
        {
            // A definition whose Id is Guid.Empty is resolved against the "UNDEFINED" type without
            // reading a type attribute, and later may end with a null SystemType.
            if (Id != Guid.Empty)
                Type = symbols.LookupTypeDefByName(def.Attribute("type").Value);
            else
                Type = symbols.LookupTypeDefByName("UNDEFINED");
            // Only an xml_io value of "attribute", in any letter case, selects attribute
            // serialization; a missing attribute or any other value gives false.
            XAttribute xml_io = def.Attribute("xml_io");
            if (xml_io != null)
                SerializeAsXmlAttribute = xml_io.Value.Equals("attribute", StringComparison.OrdinalIgnoreCase);
            else
                SerializeAsXmlAttribute = false;
            XAttribute localize = def.Attribute("localize");
            if (localize != null)
                Localize = LookupLocalizeByName(localize.Value);
            else
                Localize = Localize.No;
            // PropertyDescriptor reports this CLR type as PropertyType and casts to it in GetValue
            // and SetValue, so a case added here needs a matching case in both of those methods.
            switch(Type.Type)
            {
                case AlneRa.SimProp.Type.Bool:
                    SystemType = typeof(Boolean);
                    break;
                case AlneRa.SimProp.Type.Byte4:
                    SystemType = typeof(Byte[]);
                    break;
                case AlneRa.SimProp.Type.Double:
                    SystemType = typeof(double);
                    break;
                case AlneRa.SimProp.Type.LLA:
                    SystemType = typeof(double[]);
                    break;
                case AlneRa.SimProp.Type.Filetime:
                    SystemType = typeof(DateTime);
                    break;
                case AlneRa.SimProp.Type.Float:
                    SystemType = typeof(Single);
                    break;
                case AlneRa.SimProp.Type.Float2:
                case AlneRa.SimProp.Type.Float3:
                case AlneRa.SimProp.Type.Float4:
                case AlneRa.SimProp.Type.Matrix:
                case AlneRa.SimProp.Type.PBH:
                    SystemType = typeof(Single[]);
                    break;
                case AlneRa.SimProp.Type.Guid:
                    SystemType = typeof(Guid);
                    break;
                case AlneRa.SimProp.Type.Enum:
                    var enumDef = def.Element("EnumDef");

                    // The emitted type is named under AlneRa.SimProp.Types by namespace and
                    // property name, and is Int32-based to match the integer slot that holds the
                    // value.
                    var builder = symbols.moduleBuilder.DefineEnum("AlneRa.SimProp.Types." + namespaceDef.Name + "." + Name, TypeAttributes.Public, typeof(Int32));
                    var value = 0;
                    if (enumDef != null)
                    {
                        // Descendants finds EnumVal elements at any depth, each taking the next
                        // number from zero in document order, so EnumVals a, b and c become 0, 1
                        // and 2; reordering them in the XML changes the stored numbers.
                        foreach (XElement val in enumDef.Descendants("EnumVal"))
                        {
                            string enumName = val.Attribute("name").Value;
                            XAttribute xml_name = val.Attribute("xml_name");
                            if (xml_name != null)
                                enumName = xml_name.Value;
                            builder.DefineLiteral(enumName, value);
                            value++;
                        }
                    }
                    SystemType = builder.CreateType();
                    break;
                case AlneRa.SimProp.Type.Long:
                    SystemType = typeof(Int32);
                    break;
                case AlneRa.SimProp.Type.ULong:
                    SystemType = typeof(UInt32);
                    break;
                case AlneRa.SimProp.Type.Long2:
                case AlneRa.SimProp.Type.Long3:
                case AlneRa.SimProp.Type.Long4:
                    SystemType = typeof(Int32[]);
                    break;
                case AlneRa.SimProp.Type.String:
                    SystemType = typeof(String);
                    break;
                // An unlisted type is an error for a property with a non-empty Id; for an empty
                // Id, SystemType stays null.
                default:
                    if (Id != Guid.Empty)
                        throw new Exception("Invalid property type");
                    SystemType = null;
                    break;
            }
        }


        internal Boolean SerializeAsXmlAttribute { get; private set; }
        internal Localize Localize { get; private set; }
        internal System.Type SystemType { get; private set; }
    }
}
