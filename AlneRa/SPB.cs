using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AlneRa
{
    /*
     * A SPB Document Set on disk is two sections
     * 
     * Header
     * Data
     * 
     * Header
     *      UInt16  MagicValue              0xEB6C
     *      UInt32  eFormatSize             Size of the header, 16 to 20; written as 0x14 (20)
     *      UInt32  eFormatMajor            Major Version Number
     *      UInt32  eFormatMinor            Minor Version Number
     *      UInt32  eEndian
     *      UInt32  eCodePage               The code page of the system (version 2 only)
     * 
     * Start of Binary Data
     *  UInt32:     GuidCount               Number of GUID entries in the Identifier section
     *  
     *  GUID Table:     Identifier Header Section consisting of guids and def-ids followed by Payload Section
     *  
     *      [GuidCount] {
     *          byte[16]: Instance Guid
     *          UInt32:  Instance Def Id
     *      }
     *      
     *  Property Set Identifier:        UInt32 representing the “Document” property set def index in the identifier section
     *  Payload of the “Document” property set
     */


    internal static class SPB
    {
        // this is a magic number unique to SPB format
        private const UInt16 MAGIC_HEADER_VALUE = 0xeb6c;

        /// <summary>
        /// Rewinds to the start afterwards so the caller can read the stream from the beginning
        /// whether or not the header matched. A stream too short for the magic value is not SPB.
        /// </summary>
        internal static Boolean IsSPBFormat(Stream inputStream)
        {
            Version technicalVersion;
            Boolean success = inputStream.Length >= sizeof(UInt16) && ReadSPBHeader(inputStream, out technicalVersion);
            inputStream.Seek(0, SeekOrigin.Begin);
            return success;
        }
        //******************************************************************
        // Document stream
        //******************************************************************

        internal static PropertySet Read(Symbols symbols, Stream inputStream)
        {
            OrderedDictionary<Guid, int> symbolMapping = new OrderedDictionary<Guid, int>();

            BinaryReader reader = new BinaryReader(inputStream);

            Version technicalVersion;
            if (!ReadSPBHeader(inputStream, out technicalVersion))
            {
                // The binary is missing the SPB file type header.
                throw new InvalidDataException("This is not an SPB file");
            }

            // Read the number of symbol IDs in the table.
            int symbolCount = reader.ReadInt32();

            // Read the symbol GUIDs and map them to the local domain.
            for (int symbolIndex = 0; symbolIndex < symbolCount; symbolIndex++)
            {
                // The GUID's 16 bytes are read before the def id, matching the on-disk entry
                // layout. A repeated GUID in the table throws here.
                symbolMapping.Add(new Guid(reader.ReadBytes(16)), reader.ReadInt32());
            }

            // This value is a position in the GUID table rather than a def id, so it is resolved
            // through GetKeyByIndex.
            int remoteSymbolId = reader.ReadInt32();

            // First symbol must match the top "Document" Symbol.
            SymbolDef localDef = symbols.GetSymbolDef(symbolMapping.GetKeyByIndex(remoteSymbolId));

            // A null def from an unknown GUID throws NullReferenceException here instead of this
            // message.
            if (localDef.Name != "Document")
                throw new Exception("Unexpected first symbol.");

            PropertySet documentSet = new PropertySet((PropertySetDef)localDef);
            documentSet.ReadBinaryData(symbols, symbolMapping, technicalVersion, reader);

            return documentSet;
        }

        internal static void Write(PropertySet documentSet, Stream outputStream)
        {
            OrderedDictionary<Guid, int> symbolMapping = new OrderedDictionary<Guid, int>();

            BinaryWriter writer = new BinaryWriter(outputStream);

            writer.Write(MAGIC_HEADER_VALUE);

            // Always writes the 20-byte version 2.0 header, so the reader must take the version 2
            // path and consume the code page field.
            writer.Write((uint)20);  // eFromatSize (20)
            writer.Write((uint)2);   // eFormatMajor (2)
            writer.Write((uint)0);   // eFormatMinor (0)
            writer.Write((uint)512);  // eEndian (512)
            writer.Write((uint)1252);  // eCodePage (1252)

            // Empty Guid always first received, should always be index 0.
            symbolMapping.Add(System.Guid.Empty, 0);

            documentSet.BuildGuidTable(symbolMapping);

            // Write out the number of guid mappings we are storing
            writer.Write(symbolMapping.Count);

            foreach (KeyValuePair<Guid, int> pair in symbolMapping)
            {
                writer.Write(pair.Key.ToByteArray());
                writer.Write(pair.Value);
            }

            // Write the "Document" binary data after the GUID table
            documentSet.WriteBinaryData(symbolMapping, writer);

            // Flushes without disposing, so the caller's stream stays open.
            writer.Flush();
        }

        /// <summary>
        /// Leaves the stream positioned just past the header on success. On failure the position is
        /// wherever the check stopped.
        /// </summary>
        private static bool ReadSPBHeader(Stream inputStream, out Version version)
        {
            version = new Version();

            BinaryReader reader = new BinaryReader(inputStream);

            UInt16 headerValue = reader.ReadUInt16();
            if (headerValue != SPB.MAGIC_HEADER_VALUE)
            {
                // Not SPB format
                return false;
            }

            int size = reader.ReadInt32();

            // SPB format is supported for versions 1.0 and 2.0 using a 16-byte to 20-byte header with available fields: 
            //   Size Major Minor Endien CodePage
            if (size < 16 || size > 20)
                return false;

            int major = reader.ReadInt32();
            int minor = reader.ReadInt32();

            // Only versions 1.0 and 2.0 pass; any other minor number is rejected.
            if ((major != 1 && major != 2) || minor != 0)
                return false;

            version = new Version(major, minor);

            int endianness = reader.ReadInt32();

            if (major == 2)
            {
                // In version 2.x the codepage is a 5th header value and not ignoreable
                int codePage = reader.ReadInt32();
            }

            return true;
        }
    }
}
