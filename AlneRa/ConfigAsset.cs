/*
 * Loads a config asset stored as INI text. The constructor looks up metadata by id and keeps the
 * whole file as a string. It then opens and parses the file a second time to collect the GUIDs
 * named by DependsOn keys in the Product section, matched case-insensitively.
 */
using System.Windows;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlneRa
{
    [AssetType("C5354E13-3570-4414-B7E7-5EE1FF032FF4")]
    public class ConfigAsset : IAsset
    {

        internal ConfigAsset(Guid id)
        {
            MetaData = AssetLocator.Instance.GetAssetMetadata(id);

            if (MetaData == null)
            {
                // Missing metadata throws here; ConfigFactory catches the exception and passes
                // null to its callback.
                throw new System.Exception("Could not find asset '" + id.ToString() + "'");
            }

            using (StreamReader stream = new StreamReader(FileLocator.Instance.OpenFile(MetaData.VirtualPath)))
            {
                Contents = stream.ReadToEnd();
            }

            IniFile iniFile = new IniFile();
            var dependencies = new List<Guid>();

            iniFile.Load(FileLocator.Instance.OpenFile(MetaData.VirtualPath), false);

            // Scan for dependent assets
            foreach (var section in iniFile.Sections)
            {
                if (string.Equals(section.Name, "Product", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var key in section.Keys)
                    {
                        if (key.Name.StartsWith("DependsOn", StringComparison.OrdinalIgnoreCase))
                        {
                            // Text after the first semicolon is dropped and the rest trimmed, so a
                            // value of "{guid} ; note" leaves just "{guid}" to parse.
                            int index = key.Value.IndexOf(';');
                            string value = key.Value;

                            if (index >= 0)
                            {
                                value = value.Substring(0, index);
                            }

                            value = value.Trim();

                            // Guid.Parse throws on malformed text, which aborts the whole
                            // constructor.
                            dependencies.Add(Guid.Parse(value));
                        }
                    }
                }
            }

            DirectDependencies = dependencies;
        }

        public IAssetMetadata MetaData { get; private set; }

        [Browsable(false)]
        public IEnumerable<Guid> DirectDependencies { get; private set; }

        public string Contents { get; private set; }
    }
}
