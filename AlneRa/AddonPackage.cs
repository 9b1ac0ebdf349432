/*
 * Describes a content package and moves it between its forms: identity, version, author and
 * dependency metadata, plus a set of in-memory pak archives keyed by file name. A package is read
 * in one of four ways: from an official .xbx config checked against the OfficialDLCs catalog, from
 * Flight.exe's version info, from a standalone description XML, or through Import from a zip
 * archive that may first have to be decrypted. Callers add content through ContentPak, which fills
 * the pakFiles dictionary. BuildFileList then turns the metadata and paks into a map from archive
 * path to stream, which SaveToDLC writes to a folder and Export writes to one zip. Both writers
 * delete the temp files that BuildFileList reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Ionic.Zip;
using Ionic.Zlib;

namespace AlneRa
{
    public class AddonPackage
    {
        /// <summary>
        /// Base download URLs; only the first one is used anywhere in this class, both for the
        /// catalog URLs and for dependency URLs.
        /// </summary>
        private static readonly string[] microsoftCDNPaths = new string[] {
            "http://download.xbox.com/content/4d5308d2/",
            "http://download.xbox.com.edgesuite.net/content/4d5308d2/",
            "http://xbox-ecn102.vo.msecnd.net/content/4d5308d2/"
        };
        private static readonly List<DLCDependency> alaskaSharedDependencies = new List<DLCDependency>() {
            new DLCDependency(new ContentID(Guid.Empty), new Version(1,1,1,30063), "Microsoft Flight Core Content", "http://www.microsoftflight.com"),
            new DLCDependency(new ContentID("B2101D64F9B60BE2BAA0671D710C0C957CFD3DA4"), new Version(0,0,0,0), "Shared Resources", microsoftCDNPaths[0]+"4d5308d2000a0000.cab"),
            new DLCDependency(new ContentID("F4CDE55C9A4158C4915759B1B3C00A49719EC8FF"), new Version(0,0,0,0), "Cold Climate Wilderness LC", microsoftCDNPaths[0]+"4d5308d2000c0000.cab"),
            new DLCDependency(new ContentID("2B2A32FCE7EFC6806355990BC540D1B586CE2A78"), new Version(0,0,0,0), "Gridded Urban LC", microsoftCDNPaths[0]+"4d5308d2000d0000.cab"),
            new DLCDependency(new ContentID("208FF0A175569D6E76AE2019A6EAE54F04A486F9"), new Version(0,0,0,0), "Temperate Climate Wilderness LC", microsoftCDNPaths[0]+"4d5308d2000e0000.cab"),
            new DLCDependency(new ContentID("DE89BCC501A1909CD3B5648582E66811B93831BC"), new Version(0,0,0,0), "Universal LC", microsoftCDNPaths[0]+"4d5308d2000f0000.cab")
        };
        /// <summary>
        /// The Alaska Wilderness Pack depends on the core content and on Alaska Shared, which in
        /// turn depends on the list above.
        /// </summary>
        private static readonly List<DLCDependency> alaskaDependencies = new List<DLCDependency>() {
            new DLCDependency(new ContentID(Guid.Empty), new Version(1,1,1,30063), "Microsoft Flight Core Content", "http://www.microsoftflight.com"),
            new DLCDependency(new ContentID("09F31425A816B0A0B0E1BC32C64297B7B4ADA251"), new Version(0,0,0,0), "Alaska Shared Resources", microsoftCDNPaths[0]+"4d5308d2000b0000.cab")
        };
        /// <summary>
        /// Catalog of official packages. Load(string) looks up an .xbx ContentID here with
        /// ContentID ==, requires the name to match, and copies the metadata from the catalog
        /// entry. Entries built without a dependency list get the constructor's default
        /// core-content dependency. Every entry keeps Version 0.0.0.0.
        /// </summary>
        public static readonly AddonPackage[] OfficialDLCs = {
            new AddonPackage("Hawaiian Adventure Pack",
                microsoftCDNPaths[0]+@"hawaii.cab",
                new ContentID("6CEB63A6F8E30EB01603D1695F0DDC14AE95C8B1"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Maule M-7-260C",
                microsoftCDNPaths[0]+@"maulem7260c.cab",
                new ContentID("33ED0905E4A724475213B37EC4FE5A1442DF7271"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("North American P-51 Mustang",
                microsoftCDNPaths[0]+@"p51mustang.cab",
                new ContentID("E08EFA1DEE5774B44AEA7BAF1A4D49C766F4FC4C"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Mitsubishi A6M2 Zero",
                microsoftCDNPaths[0]+@"a6m2zero.cab",
                new ContentID("1D41D3A9122EA6E86B140300399FA28A33DB2114"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("P-40",
                microsoftCDNPaths[0]+@"p40warhawk.cab",
                new ContentID("4474540481D064A2637E3C596D960EE101256722"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("F4U Corsair",
                microsoftCDNPaths[0]+@"ccac8d9a6ff8adebe8ee9452a5fa89ac8dfdcf15.cab",
                new ContentID("CCAC8D9A6FF8ADEBE8EE9452A5FA89AC8DFDCF15"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },


            new AddonPackage("RED TAILS P-51",
                microsoftCDNPaths[0]+@"4d5308d200180001.cab",
                new ContentID("34B73A79B8261EBF8FE072E64E912C5428E5B535"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Shared Resources",
                microsoftCDNPaths[0]+@"4d5308d2000a0000.cab",
                new ContentID("B2101D64F9B60BE2BAA0671D710C0C957CFD3DA4"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Cold Climate Wilderness LC",
                microsoftCDNPaths[0]+@"4d5308d2000c0000.cab",
                new ContentID("F4CDE55C9A4158C4915759B1B3C00A49719EC8FF"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Gridded Urban LC",
                microsoftCDNPaths[0]+@"4d5308d2000d0000.cab",
                new ContentID("2B2A32FCE7EFC6806355990BC540D1B586CE2A78"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Temperate Climate Wilderness LC",
                microsoftCDNPaths[0]+@"4d5308d2000e0000.cab",
                new ContentID("208FF0A175569D6E76AE2019A6EAE54F04A486F9"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Universal LC",
                microsoftCDNPaths[0]+@"4d5308d2000f0000.cab",
                new ContentID("DE89BCC501A1909CD3B5648582E66811B93831BC"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },




            new AddonPackage("Alaska Shared",
                microsoftCDNPaths[0]+@"4d5308d2000b0000.cab",
                new ContentID("09F31425A816B0A0B0E1BC32C64297B7B4ADA251"), alaskaSharedDependencies)
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Alaska Wilderness Pack",
                microsoftCDNPaths[0]+@"4d5308d200060002.cab",
                new ContentID("A956054769629E09F0159D73DBF23B351F59B859"), alaskaDependencies)
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("Carbon Cub DLX",
                microsoftCDNPaths[0]+@"carbon.cab",
                new ContentID("786C79E0D4E4028749854F20655DD40DDE80F7FF"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },

            new AddonPackage("C-46",
                microsoftCDNPaths[0]+@"c46.cab",
                new ContentID("F46F1F00385FAD61777B8749716572F7511A311A"))
            { Author = "Microsoft", Description = "Content that ships as part of an official DLC" },        
        };

        /// <summary>
        /// Reads one key from an INI-style file into the StringBuilder, up to size characters, and
        /// falls back to def (here "") when the key is missing.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Pak archives, keyed by file name such as "Maule.pak" or "Maule.en-US.pak". ContentPak
        /// fills this map, BuildFileList reads it and the finalizer disposes each archive in it.
        /// </summary>
        private Dictionary<string, PakFileInfo> pakFiles;
        /// <summary>
        /// Pairs of (physical location, virtual path) read from FileLocator.config by Load(string),
        /// or set to an empty list by the metadata constructor.
        /// </summary>
        private List<KeyValuePair<string, string>> fileMappings;

        /// <summary>
        /// Dependencies must exist before Load runs, because the XML branch appends to it.
        /// IsThirdPartyAddon starts true, and Load clears it for the .xbx and Flight.exe cases.
        /// </summary>
        public AddonPackage(string path)
        {
            Dependencies = new List<DLCDependency>();
            IsThirdPartyAddon = true;
            this.pakFiles = new Dictionary<string, PakFileInfo>();
            Load(path);
        }

        /// <summary>
        /// Reads only the description XML, so ConfigPath, ReadmePath and the file mappings are not
        /// set.
        /// </summary>
        public AddonPackage(Stream stream)
        {
            Dependencies = new List<DLCDependency>();
            IsThirdPartyAddon = true;
            this.pakFiles = new Dictionary<string, PakFileInfo>();
            Load(stream);
        }

        /// <summary>
        /// Builds a package with an empty URL and the default core-content dependency, then
        /// overrides the version.
        /// </summary>
        public AddonPackage(string name, Guid guidID, Version version) : this(name, "", new ContentID(guidID))
        {
            Version = version;
        }

        /// <summary>
        /// Metadata-only constructor with no pak content and no config folder.
        /// </summary>
        public AddonPackage(string name, string url, ContentID contentID, IEnumerable<DLCDependency> dependencies = null)
        {
            Name = name;
            URL = url;
            ID = contentID;
            Version = new Version(0,0,0,0);
            // ToList copies the list the caller passed in, so each catalog entry owns its own list
            // even when two entries are given the same static list. A null argument gives a single
            // dependency on core content 1.1.1.30063.
            Dependencies = dependencies?.ToList() ?? new List<DLCDependency>() {
                new DLCDependency(new ContentID(Guid.Empty), new Version(1,1,1,30063), "Microsoft Flight Core Content", "http://www.microsoftflight.com")
            };

            IsThirdPartyAddon = true;
            this.pakFiles = new Dictionary<string, PakFileInfo>();
            fileMappings = new List<KeyValuePair<string, string>>();
        }

        [Browsable(false)]
        public IEnumerable<KeyValuePair<string, string>> FileMappings => fileMappings;
        [Browsable(false)]
        public bool IsThirdPartyAddon { get; private set; }
        [Browsable(false)]
        public string ConfigPath { get; private set; }
        [Browsable(false)]
        public string ReadmePath { get; private set; }
        public List<DLCDependency> Dependencies { get; set; }
        public string Name { get; set; }
        public string Author { get; set; }
        public string URL { get; set; }
        public string Description { get; set; }
        [DisplayName("ContentID")]
        public ContentID ID { get; set; }
        public Version Version { get; set; }

        /// <summary>
        /// Each pak ZipFile is disposed when the package is finalized.
        /// </summary>
        ~AddonPackage()
        {
            foreach (KeyValuePair<string, PakFileInfo> entry in pakFiles)
                entry.Value.zipFile.Dispose();            
        }

        /// <summary>
        /// The IV and key for the decryptor that Import uses when an archive does not read as a
        /// plain zip.
        /// </summary>
        private readonly static byte[] rgbIV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
        private readonly static byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");

        /// <summary>
        /// Pairs a pak's archive with the virtual path that BuildFileList writes into
        /// FileLocator.config.
        /// </summary>
        private class PakFileInfo
        {
            public string virtualPath;
            public ZipFile zipFile;
        }

        /// <summary>
        /// Returns the archive for a pak, creating it on first use. For example, name "Maule" with
        /// culture en-US gives "Maule.en-US.pak". A later call with the same name and culture
        /// returns the same ZipFile and ignores the new virtualPath. Entries are stored
        /// uncompressed.
        /// </summary>
        public ZipFile ContentPak(string name, string virtualPath, System.Globalization.CultureInfo culture = null)
        {
            var filename = culture == null ? name + ".pak" : name + "." + culture.IetfLanguageTag + ".pak";
            if (!pakFiles.ContainsKey(filename))
            {
                var pak = new ZipFile();
                pak.CompressionLevel = CompressionLevel.None;
                pakFiles.Add(filename, new PakFileInfo() { virtualPath = virtualPath, zipFile = pak });
            }
            return pakFiles[filename].zipFile;
        }

        /// <summary>
        /// Picks the source by file type: an .xbx file is an official DLC, Flight.exe is the core
        /// title, and any other file is read as description XML. In every case, Readme.rtf and
        /// FileLocator.config are then looked up under ConfigPath.
        /// </summary>
        private void Load(string path)
        {
            ConfigPath = Path.GetDirectoryName(path);

            if (Path.GetExtension(path).Equals(".xbx", StringComparison.OrdinalIgnoreCase))
            {
                // The capacity of 255 caps how many characters GetPrivateProfileString may return.
                var sb = new StringBuilder(255);
                GetPrivateProfileString("All", "ContentID", "", sb, sb.Capacity, path);

                ID = new ContentID(sb.ToString());
                // The path must contain the ID as a whole folder name, compared
                // case-insensitively. For example,
                // "...\6CEB63A6F8E30EB01603D1695F0DDC14AE95C8B1\x.xbx" passes for the Hawaiian
                // pack.
                if (!path.ToLower().Contains("\\" + ID.ToString().ToLower() + "\\"))
                    throw new Exception("DLC/Addon Path is missing ContentID string.");

                // FirstOrDefault yields null for an ID not in OfficialDLCs.
                var official = OfficialDLCs.FirstOrDefault(x => x.ID == ID);           
                if (official == null)
                    throw new Exception("Unknown ContentID in official DLC.");
                GetPrivateProfileString("All", "DefaultDisplayName", "", sb, sb.Capacity, path);
                // The display name must equal the catalog name exactly.
                if (official.Name != sb.ToString())
                    throw new Exception("Unexpected name in official DLC.");

                // The metadata comes from the catalog entry, not from the .xbx file.
                Name = official.Name;
                Author = official.Author;
                URL = official.URL;
                Description = official.Description;
                Version = official.Version;
                IsThirdPartyAddon = false;
                // An official DLC keeps its readme and FileLocator.config in a Content subfolder
                // next to the .xbx.
                ConfigPath = Path.Combine(ConfigPath, "Content");
                // This assigns the catalog entry's list itself, so changing this package's
                // Dependencies also changes the OfficialDLCs entry.
                Dependencies = official.Dependencies;
            }
            else if (Path.GetFileName(path).Equals("Flight.exe", StringComparison.OrdinalIgnoreCase))
            {
                // The core title gets the all-zero Guid ID and a version taken from the four
                // product-version fields of the executable. ConfigPath stays the executable's
                // folder.
                Name = "Microsoft Flight Core Content";
                ID = new ContentID(Guid.Empty);
                Author = "Microsoft";
                URL = "http://www.microsoftflight.com";
                Description = "Content that ships as part of the title";

                var buildVersion = FileVersionInfo.GetVersionInfo(path);
                Version = new Version(buildVersion.ProductMajorPart, buildVersion.ProductMinorPart, buildVersion.ProductBuildPart, buildVersion.ProductPrivatePart);

                IsThirdPartyAddon = false;
            }
            else
            {
                // Any other file is parsed as an AddonDescription-style XML, and its folder stays
                // ConfigPath.
                using (var stream = File.OpenRead(path))
                    Load(stream);
            }

            var readmePath = Path.Combine(ConfigPath, @"Readme.rtf");
            if (File.Exists(readmePath))
            {
                ReadmePath = readmePath;
            }

            // XmlDocument.Load throws when FileLocator.config is not present in ConfigPath, so
            // every file-based load needs one.
            fileMappings = ProcessConfigFile(Path.Combine(ConfigPath, @"FileLocator.config"));
        }

        /// <summary>
        /// Expects a FlightAddon root carrying the ContentID, Name, Author, URL, Description and
        /// Version attributes. A missing attribute makes SelectSingleNode return null, and the
        /// .Value access then throws. Each Dependency child is appended to the existing
        /// Dependencies list.
        /// </summary>
        private void Load(Stream stream)
        {
            var addonDescription = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while parsing.
            addonDescription.XmlResolver = null;
            addonDescription.Load(stream);

            var node = addonDescription.SelectSingleNode("FlightAddon");

            ID = new ContentID(node.SelectSingleNode("@ContentID").Value);
            Name = node.SelectSingleNode("@Name").Value;
            Author = node.SelectSingleNode("@Author").Value;
            URL = node.SelectSingleNode("@URL").Value;
            Description = node.SelectSingleNode("@Description").Value;
            Version = new Version(node.SelectSingleNode("@Version").Value);

            foreach (XmlNode dependency in node.SelectNodes("Dependency"))
            {
                var contentID = new ContentID(dependency.SelectSingleNode("@ContentID").Value);
                var version = new Version(dependency.SelectSingleNode("@Version").Value);
                var name = dependency.SelectSingleNode("@Name").Value;
                var url = dependency.SelectSingleNode("@URL").Value;
                Dependencies.Add(new DLCDependency(contentID, version, name, url));
            }
        }

        public static AddonPackage Import(string path, out ZipFile addonPackageContents, out PakPathFormat pathFormat)
        {
            // The stream stays open: the returned archive reads its entries from it.
            return Import(File.OpenRead(path), out addonPackageContents, out pathFormat);
        }

        /// <summary>
        /// Records which branch Import took: DoesNotIncludeContentID for a plain zip,
        /// DoesIncludeContentID for a decrypted one.
        /// </summary>
        public enum PakPathFormat
        {
            DoesIncludeContentID = 0,
            DoesNotIncludeContentID = 1
        }

        /// <summary>
        /// First tries to read the stream as a plain zip from its current position. If that throws,
        /// the stream is sought back to that position, the remainder is decrypted into memory, and
        /// that copy is read as a zip, so the stream must be seekable. In the plain case the
        /// returned archive still reads from the caller's stream.
        /// </summary>
        public static AddonPackage Import(Stream stream, out ZipFile addonPackageContents, out PakPathFormat pathFormat)
        {
            var position = stream.Position;

            try
            {
                addonPackageContents = ZipFile.Read(stream);
                pathFormat = PakPathFormat.DoesNotIncludeContentID;
            }
            catch (Exception)
            {
                stream.Seek(position, SeekOrigin.Begin);

                // Uses the platform's default symmetric algorithm with the static key and IV.
                var algo = SymmetricAlgorithm.Create();
                var writeStream = new MemoryStream();
                using (var processStream = new CryptoStream(stream, algo.CreateDecryptor(key, rgbIV), CryptoStreamMode.Read))
                {
                    // The whole decrypted remainder is held in memory, and the returned archive
                    // reads from this copy.
                    processStream.CopyTo(writeStream);
                    writeStream.Seek(0, SeekOrigin.Begin);
                }
                
                addonPackageContents = ZipFile.Read(writeStream);
                pathFormat = PakPathFormat.DoesIncludeContentID;
            }

            // Matches the first entry whose name contains AddonDescription.xml anywhere in its
            // path.
            var description = addonPackageContents.Entries.FirstOrDefault(x => x.FileName.Contains("AddonDescription.xml"));
            // Import fails unless the archive has a description entry.
            if (description == null)
                throw new Exception("Addon package has no AddonDescription.xml.");
            // The entry is parsed through the stream constructor, so the returned package has
            // metadata and dependencies but no paks, ConfigPath or file mappings.
            using (var s = description.OpenReader())
                return new AddonPackage(s);
        }

        /// <summary>
        /// Creates the file, or truncates an existing one, and writes the whole package zip into
        /// it.
        /// </summary>
        public void Export(string path, string readmePath, IProgress<double> progress, CancellationToken cancelToken)
        {
            using (var stream = File.Open(path, FileMode.Create, FileAccess.Write))
                Export(stream, readmePath, progress, cancelToken);
        }

        /// <summary>
        /// Writes the FlightAddon XML in the same layout that Load(Stream) reads back. The writer
        /// is only flushed, so the stream stays open for the caller.
        /// </summary>
        public void WriteAddonDescriptionXML(Stream stream)
        {
            var addonDescriptionWriter = new XmlTextWriter(stream, Encoding.UTF8);
            addonDescriptionWriter.Formatting = Formatting.Indented;
            addonDescriptionWriter.WriteStartDocument();
            addonDescriptionWriter.WriteStartElement("FlightAddon");
            addonDescriptionWriter.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

            addonDescriptionWriter.WriteAttributeString("ContentID", ID.ToString());
            addonDescriptionWriter.WriteAttributeString("Name", Name);
            addonDescriptionWriter.WriteAttributeString("Author", Author);
            addonDescriptionWriter.WriteAttributeString("URL", URL);
            addonDescriptionWriter.WriteAttributeString("Description", Description);
            addonDescriptionWriter.WriteAttributeString("Version", Version.ToString());

            foreach (var dependency in Dependencies)
            {
                addonDescriptionWriter.WriteStartElement("Dependency");

                addonDescriptionWriter.WriteAttributeString("ContentID", dependency.ID.ToString());
                addonDescriptionWriter.WriteAttributeString("Version", dependency.Version.ToString());
                addonDescriptionWriter.WriteAttributeString("Name", dependency.Name);
                addonDescriptionWriter.WriteAttributeString("URL", dependency.URL);

                addonDescriptionWriter.WriteEndElement();
            }

            addonDescriptionWriter.WriteEndElement();
            addonDescriptionWriter.WriteEndDocument();

            addonDescriptionWriter.Flush();
        }

        /// <summary>
        /// Produces archive-relative paths under "Content\" mapped to streams positioned at 0: the
        /// readme if it exists, AddonDescription.xml, FileLocator.config, and one temp file per
        /// non-empty pak. Progress goes from 0, to 0.05 once the config is built, to 0.5 at the
        /// end. Since out arguments are passed by reference, a caller already sees tempFiles if
        /// this method throws.
        /// </summary>
        public void BuildFileList(string tempPath, string readmePath, IProgress<double> progress, CancellationToken cancelToken, out Dictionary<string, Stream> output, out List<string> tempFiles)
        {
            const string contentPath = @"Content\";
            tempFiles = new List<string>();
            output = new Dictionary<string, Stream>();
            progress.Report(0);

            // The readme is copied into memory so that its file handle closes here.
            if (File.Exists(readmePath))
            {
                using (var s = File.OpenRead(readmePath))
                {
                    var ms = new MemoryStream();
                    s.CopyTo(ms);
                    ms.Seek(0, SeekOrigin.Begin);

                    output.Add(contentPath + @"Readme.rtf", ms);
                }
            }

            var descriptionStream = new MemoryStream();
            WriteAddonDescriptionXML(descriptionStream);
            descriptionStream.Seek(0, SeekOrigin.Begin);
            output.Add(contentPath + @"AddonDescription.xml", descriptionStream);

            var mappingStream = new MemoryStream();
            var mappingWriter = new XmlTextWriter(mappingStream, Encoding.UTF8);
            mappingWriter.Formatting = Formatting.Indented;
            mappingWriter.WriteStartDocument();
            mappingWriter.WriteStartElement("FileLocator");
            mappingWriter.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

            mappingWriter.WriteStartElement("Variable");
            mappingWriter.WriteAttributeString("Name", "ContentName");
            mappingWriter.WriteAttributeString("Value", Name);
            mappingWriter.WriteEndElement();

            // Each pak gets two mapping entries: the pak itself, and a per-locale pak under
            // Languages. For example, a pak "Maule.pak" whose virtual path equals Name "Maule"
            // gives "[ContentName]" and "Languages\[ContentName].[LocaleName].pak". When the file
            // is read back, ProcessConfigFile replaces [ContentName] from the Variable above,
            // while [LocaleName] has no Variable here and stays literal.
            foreach (var file in pakFiles)
            {
                string virtualPath = file.Value.virtualPath;
                // Paks whose virtual path starts with Languages\ get no mapping entries of their
                // own.
                if (virtualPath.StartsWith(@"Languages\"))
                    continue;

                virtualPath = String.Equals(virtualPath, Name) ? @"[ContentName]" : virtualPath;

                mappingWriter.WriteStartElement("MappingEntry");
                mappingWriter.WriteAttributeString("LocationType", "Zip");
                mappingWriter.WriteAttributeString("PhysicalLocation", file.Key);
                mappingWriter.WriteAttributeString("VirtualPath", virtualPath);
                mappingWriter.WriteEndElement();

                mappingWriter.WriteStartElement("MappingEntry");
                mappingWriter.WriteAttributeString("LocationType", "Zip");
                mappingWriter.WriteAttributeString("PhysicalLocation", @"Languages\" + virtualPath + ".[LocaleName].pak");
                mappingWriter.WriteAttributeString("VirtualPath", virtualPath);
                mappingWriter.WriteEndElement();
            }

            mappingWriter.WriteEndElement();
            mappingWriter.WriteEndDocument();
            mappingWriter.Flush();

            progress.Report(0.05);
            mappingStream.Seek(0, SeekOrigin.Begin);
            output.Add(contentPath + @"FileLocator.config", mappingStream);

            // Splits the 0.05 to 0.5 range over the entry count of every pak. For example, 90
            // entries give 0.005 per saved entry.
            int totalFiles = pakFiles.Aggregate(0, (total, current) => total + current.Value.zipFile.Count);
            double progressPerFile = 0.45 / totalFiles;
            double currentProgress = 0.05;

            foreach (var kvp in pakFiles)
            {
                var fileStore = kvp.Value.zipFile;
                // Empty paks produce no temp file and no output entry.
                if (fileStore.Count > 0)
                {
                    Directory.CreateDirectory(tempPath);
                    // Each temp file gets a new Guid as its name, so paks never overwrite one
                    // another's temp files.
                    var tempFile = Path.Combine(tempPath, Guid.NewGuid().ToString());
                    tempFiles.Add(tempFile);

                    using (var addonFileStream = File.Open(tempFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                         fileStore.SaveProgress += (object sender, SaveProgressEventArgs args) =>
                         {
                             if (args.EventType == ZipProgressEventType.Saving_AfterWriteEntry)
                                 currentProgress += progressPerFile;
                         };

                        // A saved ZipFile reads its entries back from the stream it was saved
                        // to, so it is saved into memory it keeps and the temp file gets a copy;
                        // a later export saves the whole pak again from there.
                        var pakStream = new MemoryStream();
                        fileStore.Save(pakStream);
                        pakStream.WriteTo(addonFileStream);
                   }

                   // The file is reopened read-only and shared, and the stream is handed to the
                   // caller through output.
                   var tempFilestream = File.Open(tempFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                   output.Add(contentPath + kvp.Key, tempFilestream);
                }
            }

            currentProgress = 0.5;
            progress.Report(currentProgress);
        }

        /// <summary>
        /// Writes the package as loose files under FlightDLCFolder\&lt;ID&gt;, replacing any
        /// existing folder for that ID. An empty readme path means File.Exists is false, so no
        /// readme is written. Official packages are rejected.
        /// </summary>
        public void SaveToDLC(string tempPath, IProgress<double> progress, CancellationToken cancelToken)
        {
            if (!IsThirdPartyAddon)
                throw new Exception("Offical Microsoft addons cannot be saved");

            List<string> tempFiles = new List<string>();

            try
            {
                var contentPath = Path.Combine(Configurator.Instance.FlightDLCFolder, ID.ToString());
                if (Directory.Exists(contentPath))
                {
                    try
                    {
                        // The delete is recursive, and an IOException from it is ignored so that
                        // writing continues.
                        Directory.Delete(contentPath, true);
                    }
                    catch (System.IO.IOException)
                    {
                    }
                }

                Dictionary<string, Stream> output;
                BuildFileList(tempPath, "", progress, cancelToken, out output, out tempFiles);

                foreach (var file in output)
                {
                    // Backslashes in the archive path become the platform separator. For example,
                    // "Content\Maule.pak" lands at <DLC folder>\<ID>\Content\Maule.pak.
                    var path = Path.Combine(contentPath, file.Key.Replace('\\', Path.DirectorySeparatorChar));

                    Directory.CreateDirectory(Path.GetDirectoryName(path));

                    // FileStreams here are the temp pak files, so they are copied by name. Memory
                    // streams are written out directly.
                    if (file.Value is System.IO.FileStream)
                    {
                        File.Copy((file.Value as System.IO.FileStream).Name, path);
                    }
                    else {
                        using (var fs = File.Create(path))
                            file.Value.CopyTo(fs);
                    }
                    // Closing each stream here releases the temp-file handles before the finally
                    // block deletes the files.
                    file.Value.Close();
                }

                progress.Report(1);
            }
            finally
            {
                // Runs on success and on failure alike, so temp files recorded before an exception
                // are removed too.
                foreach (var file in tempFiles)
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Packs every stream from BuildFileList into one zip and saves it to the stream. Import
        /// reads this layout back on its plain-zip branch.
        /// </summary>
        public void Export(Stream stream, string readmePath, IProgress<double> progress, CancellationToken cancelToken)
        {
            if (!IsThirdPartyAddon)
                throw new Exception("Offical Microsoft addons cannot be saved");

            var tempFiles = new List<string>();

            try
            {
                var mainPak = new ZipFile();

                Dictionary<string, Stream> output;
                BuildFileList(Path.GetTempPath(), readmePath, progress, cancelToken, out output, out tempFiles);

                foreach (var x in output)
                    mainPak.AddEntry(x.Key, x.Value);

                // Zip64 records are written whether or not the sizes need them.
                mainPak.UseZip64WhenSaving = Zip64Option.Always;
                mainPak.Save(stream);

                progress.Report(1);
            }
            finally
            {
                foreach (var file in tempFiles)
                    File.Delete(file);
            }
        }

        /// <summary>
        /// Collects each Variable anywhere in the document as "[Name]" mapped to its Value; a later
        /// Variable with the same name overwrites an earlier one. It then substitutes every
        /// variable into each Zip-type MappingEntry, and other location types are ignored. For
        /// example, ContentName=Maule turns "[ContentName].pak" into "Maule.pak".
        /// </summary>
        private List<KeyValuePair<string, string>> ProcessConfigFile(string config)
        {
            var result = new List<KeyValuePair<string, string>>();

            var xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(config);

            var variables = new Dictionary<string, string>();
            foreach (XmlNode variable in xml.SelectNodes("descendant::Variable"))
            {
                var key = "[" + variable.SelectSingleNode("@Name").Value + "]";
                var value = variable.SelectSingleNode("@Value").Value;
                variables[key] = value;
            }

            foreach (XmlNode entry in xml.SelectNodes("descendant::MappingEntry[@LocationType='Zip']"))
            {
                var physicalLocation = entry.SelectSingleNode("@PhysicalLocation").Value;
                var virtualPath = entry.SelectSingleNode("@VirtualPath").Value;

                foreach (var variable in variables)
                {
                    physicalLocation = physicalLocation.Replace(variable.Key, variable.Value);
                    virtualPath = virtualPath.Replace(variable.Key, variable.Value);
                }
                
                result.Add(new KeyValuePair<string, string>(physicalLocation, virtualPath));
            }

            return result;
        }
    }
}
