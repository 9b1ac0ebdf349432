/*
 * Reads a property set from XML by resolving the first element's name to a set definition and
 * handing the reader on, and writes a set as indented UTF-8 XML.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace AlneRa.SimProp
{
    internal static class XML
    {
        internal static
        PropertySet Read(Symbols symbols, Stream inputStream)
        {
            XmlTextReader reader = new XmlTextReader(inputStream);
            // External resources such as DTDs are not resolved.
            reader.XmlResolver = null;
            NamespaceDef symbolNamespaceDef = null;

            while (reader.Read())
            {
                // Only the first element matters: it either returns a set or throws, and text, end
                // tags and other nodes before it are skipped.
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        String[] symbolNames = reader.LocalName.Split('.');
                        String symbolName;
                        // A dotted name like "Ns.Doc" picks namespace Ns and symbol Doc; any
                        // further parts are ignored, and an unknown namespace throws.
                        if (symbolNames.Length > 1)
                        {
                            symbolNamespaceDef = symbols.GetNamespaceDef(symbolNames[0]);
                            symbolName = symbolNames[1];
                        }
                        else
                        {
                            // A bare root name resolves in the namespace that defines the set.
                            symbolNamespaceDef = symbols.GetNamespaceDefOfSet(symbolNames[0]);
                            symbolName = symbolNames[0];
                        }

                        SymbolDef symbolDef = symbolNamespaceDef.GetSymbolDef(symbolName);
                        if (symbolDef.Type.Type == Type.PropertySet)
                        {
                            PropertySet propSet = new PropertySet((PropertySetDef)symbolDef);
                            // ReadXML continues from the reader, which is positioned on this root
                            // element.
                            propSet.ReadXML(symbols, reader);
                            return propSet;
                        }
                        else
                        {
                            throw new InvalidDataException("Invalid symbol type");
                        }
                    case XmlNodeType.Text:
                        break;
                    case XmlNodeType.EndElement:
                        break;
                }
            }

            // Reached only when the stream holds no element at all.
            throw new InvalidDataException("Unexpected format");
        }

        internal static
        void Write(PropertySet documentSet, Stream stream)
        {
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            documentSet.WriteXML(null, writer);
            writer.WriteEndDocument();
            // The writer is flushed but not closed, so the stream stays open for the caller.
            writer.Flush();
        }
    }
}
