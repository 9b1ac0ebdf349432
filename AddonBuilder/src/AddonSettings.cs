using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Xml.Linq;

namespace AlneRa
{
    /// <summary>
    /// An add-on project: its .addonSettings file (name, content ID, version, last export) and the
    /// source content, every file in the folder that holds it. The folder's content stands under
    /// the add-on's name in the virtual file system, the path its exported pak is mapped to.
    /// </summary>
    public class AddonSettings
    {
        string name;
        ContentID id;
        Version version;

        public AddonSettings(string path)
        {
            FilePath = Path.GetFullPath(path);
        }

        [Browsable(false)]
        public string FilePath { get; private set; }

        [Browsable(false)]
        public string Folder
        {
            get { return Path.GetDirectoryName(FilePath); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; NeedsToSave = true; }
        }

        [DisplayName("ContentID")]
        public ContentID ID
        {
            get { return id; }
            set { id = value; NeedsToSave = true; }
        }

        public Version Version
        {
            get { return version; }
            set { version = value; NeedsToSave = true; }
        }

        /// <summary>
        /// The .flightAddon file of the last export; stored with the settings on the next Save.
        /// </summary>
        public string LastExportedPath { get; private set; }

        [Browsable(false)]
        public bool NeedsToSave { get; private set; }

        /// <summary>
        /// The assets found in the folder; null until they have been looked for.
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<IAsset> SourceContent { get; set; }

        public static AddonSettings Load(string path)
        {
            var root = XDocument.Load(path).Root;
            var settings = new AddonSettings(path)
            {
                Name = (string)root.Attribute("Name"),
                ID = new ContentID((string)root.Attribute("ContentID")),
                Version = new Version((string)root.Attribute("Version")),
                LastExportedPath = (string)root.Attribute("LastExportedPath")
            };
            settings.NeedsToSave = false;
            return settings;
        }

        public void Save()
        {
            new XDocument(new XElement("AddonSettings",
                new XAttribute("Name", Name ?? ""),
                new XAttribute("ContentID", ID.ToString()),
                new XAttribute("Version", Version.ToString()),
                new XAttribute("LastExportedPath", LastExportedPath ?? ""))).Save(FilePath);
            NeedsToSave = false;
        }

        public void Export(string path)
        {
            Export(path, new Progress<double>(), CancellationToken.None);
        }

        /// <summary>
        /// Writes a .flightAddon holding one pak named after the add-on with every file of the
        /// folder, except the settings file and Readme.rtf, which becomes the package's readme.
        /// </summary>
        public void Export(string path, IProgress<double> progress, CancellationToken cancelToken)
        {
            var package = new AddonPackage(Name, "", ID) { Version = Version };
            var pak = package.ContentPak(Name, Name, null);
            var readme = Path.Combine(Folder, "Readme.rtf");
            foreach (var file in Directory.GetFiles(Folder, "*", SearchOption.AllDirectories))
            {
                if (file == FilePath || file == readme)
                    continue;
                var relativePath = file.Substring(Folder.Length + 1);
                pak.AddFile(file, Path.GetDirectoryName(relativePath));
            }
            package.Export(path, readme, progress, cancelToken);
            LastExportedPath = path;
        }
    }
}
