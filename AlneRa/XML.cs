/*
 * Reads a property set document from XML and writes one back. Read stops at the first element,
 * resolves its possibly namespace-qualified name to a symbol, and hands the reader to that
 * property set's own XML reading. Write wraps the set's own XML output in an indented UTF-8
 * document.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace AlneRa
{

    internal static class XML
    {
        //******************************************************************
        // Document stream
        //******************************************************************
        internal static PropertySet Read(Symbols symbols, Stream inputStream)
        {
            XmlTextReader xmlReader = new XmlTextReader(inputStream);
            NamespaceDef currentNamespace = null;

            // Find the first element
            while (xmlReader.Read())
            {
                // Nodes other than elements, such as the declaration, comments and whitespace,
                // fall through the switch and are skipped.
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        var splits = xmlReader.LocalName.Split(new char[] { '.' });
                        string name;
                        // For "Ns.Doc" the namespace becomes Ns and the name becomes Doc, and any
                        // parts after the second are ignored. An unqualified name relies on
                        // currentNamespace already being set.
                        if (splits.Length > 1)
                        {
                            // Qualified Property set name, grab the appropriate namespace
                            currentNamespace = symbols.GetNamespaceDef(splits[0]);
                            name = splits[1];
                        }
                        else
                        {
                            name = splits[0];
                        }

                        var symbolDef = currentNamespace.GetSymbolDef(name);
                        if (symbolDef.Type.Type == Type.PropertySet)
                        {
                            PropertySet propertySet = new PropertySet((PropertySetDef)symbolDef);
                            // The reader is still positioned on the root element when it is passed
                            // on.
                            propertySet.ReadXML(symbols, xmlReader);
                            return propertySet;
                        }
                        else
                            throw new InvalidDataException("Invalid symbol type");
                }
            }

            // Reached only when the stream holds no element at all.
            throw new InvalidDataException("Unexpected format");
        }

        internal static void Write(PropertySet documentSet, Stream stream)
        {
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;

            writer.WriteStartDocument();

            documentSet.WriteXML(null, writer);

            writer.WriteEndDocument();
            // Flushing without closing the writer leaves the caller's stream open.
            writer.Flush();
        }
    }
}
