/*
 * Reads and writes the binary property-set layout: a two-byte magic value, a fixed header, a table
 * of GUIDs each paired with an integer, then the Document set's own data. Read checks the header,
 * loads the table in position order so the binary data can refer to entries by position, and hands
 * the reader to the Document set. Write builds the table from the set, then writes it and the
 * set's data. The header helper is shared by the format probe and Read, and leaves the stream just
 * past the header.
 */
using System;
using System.IO;
using System.Linq;

namespace AlneRa.SimProp
{
    internal static class SPB
    {
        internal static
        Boolean IsSPBFormat(Stream inputStream)
        {
            Format requestedFormat;
            Boolean isSPB = inputStream.Length >= sizeof(UInt16) && ReadSPBHeader(inputStream, out requestedFormat);

            // A stream too short for the magic value is not SPB. Rewinds to the start so the caller
            // can read the stream again from the beginning; the stream must be seekable.
            inputStream.Seek(0, SeekOrigin.Begin);

            return isSPB;
        }

        internal static
        PropertySet Read(Symbols symbols, Stream inputStream)
        {
            OrderedDictionary<Guid, Int32> guidTable = new OrderedDictionary<Guid, Int32>();
            var reader = new BinaryReader(inputStream);

            // Read header
            Format requestedFormat;
            if (ReadSPBHeader(inputStream, out requestedFormat) == false)
            {
                throw new InvalidDataException("This is not an SPB file");
            }

            // Read symbols
            Int32 guidTableCount = reader.ReadInt32();
            for (Int32 i = 0; i < guidTableCount; i++)
            {
                // Each entry is 16 GUID bytes followed by an Int32, the same layout Write emits;
                // later indices refer to positions in this table.
                guidTable.Add(new Guid(reader.ReadBytes(16)), reader.ReadInt32());
            }

            // Read first symbol, 'document', which starts the binary data
            Int32 firstSymbol = reader.ReadInt32();
            // The value read is a table position, not a GUID; a position past the end of the table
            // makes GetKeyByIndex throw.
            SymbolDef firstSymbolDef = symbols.GetSymbolDef(guidTable.GetKeyByIndex(firstSymbol));
            if (firstSymbolDef == null || firstSymbolDef.Name != "Document")
            {
                throw new Exception("Unexpected first symbol.");
            }

            PropertySetDef documentSetDef = (PropertySetDef)firstSymbolDef;
            PropertySet documentSet = new PropertySet(documentSetDef);
            documentSet.ReadBinaryData(symbols, guidTable, requestedFormat, reader);

            return documentSet;
        }

        internal static
        void Write(PropertySet documentSet, Stream outputStream, Format format)
        {
            OrderedDictionary<Guid, Int32> guidTable = new OrderedDictionary<Guid, Int32>();
            var writer = new BinaryWriter(outputStream);
            writer.Write(MAGIC_HEADER_VALUE);
            // The header size counts the bytes after the magic value: four UInt32 fields make 16,
            // and Flight's extra field makes 20, matching the range ReadSPBHeader accepts.
            writer.Write(format == Format.FlightBinary ? (UInt32)20 : 16);
            writer.Write((UInt32)format);
            writer.Write((UInt32)0); // unused
            writer.Write((UInt32)(format == Format.FlightBinary ? 512 : 768));

            if (format == Format.FlightBinary)
            {
                writer.Write((UInt32)1252);
            }

            // Guid.Empty is placed at position 0 before the set adds its own GUIDs.
            guidTable.Add(Guid.Empty, 0);
            documentSet.BuildGuidTable(guidTable);

            writer.Write((UInt32)guidTable.Count);
            foreach (var kvp in guidTable)
            {
                writer.Write(kvp.Key.ToByteArray());
                writer.Write(kvp.Value);
            }

            documentSet.WriteBinaryData(guidTable, format, writer);

            // The writer is flushed but not disposed, so the caller's stream stays open.
            writer.Flush();
        }

        private static
        Boolean ReadSPBHeader(Stream inputStream, out Format format)
        {
            // The out value has to be set on every path; when false is returned, FlightBinary
            // carries no meaning.
            format = Format.FlightBinary;
            BinaryReader reader = new BinaryReader(inputStream);
            if (reader.ReadUInt16() != MAGIC_HEADER_VALUE)
            {
                return false;
            }

            UInt32 headerSize = reader.ReadUInt32();
            if (headerSize < 16 || headerSize > 20)
            {
                return false;
            }

            UInt32 formatValue = reader.ReadUInt32();
            UInt32 unused = reader.ReadUInt32();
            // Only the values 1 and 2 pass, so XML (0) or any other value is rejected as not SPB.
            if ((formatValue != 1 && formatValue != 2) || unused != 0)
            {
                return false;
            }

            format = (Format)formatValue;
            // This field is read and discarded; Write puts 512 or 768 here.
            reader.ReadUInt32();

            if (format == Format.FlightBinary)
            {
                reader.ReadUInt32();
            }

            return true;
        }

        private const UInt16 MAGIC_HEADER_VALUE = 0xEBAC;
    }
}
