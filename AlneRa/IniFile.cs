using System;
using System.Collections.Generic;
using System.IO;

namespace AlneRa
{
    /// <summary>
    /// Reads an INI file into sections of keys, in file order. Values are kept as written after
    /// the first '=', trimmed; whole lines starting with ';' or '#' are comments. Keys before the
    /// first section header go into a section with an empty name.
    /// </summary>
    public class IniFile
    {
        public class IniKey
        {
            public string Name { get; internal set; }
            public string Value { get; internal set; }
        }

        public class IniSection
        {
            public string Name { get; internal set; }
            public List<IniKey> Keys { get; } = new List<IniKey>();
        }

        public List<IniSection> Sections { get; } = new List<IniSection>();

        /// <summary>
        /// append false drops the sections read before; the stream is closed afterwards.
        /// </summary>
        public void Load(Stream stream, bool append)
        {
            if (!append)
                Sections.Clear();
            IniSection section = null;
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                        continue;
                    if (line[0] == '[' && line.EndsWith("]"))
                    {
                        section = new IniSection { Name = line.Substring(1, line.Length - 2).Trim() };
                        Sections.Add(section);
                        continue;
                    }
                    if (section == null)
                    {
                        section = new IniSection { Name = "" };
                        Sections.Add(section);
                    }
                    int equals = line.IndexOf('=');
                    section.Keys.Add(equals < 0
                        ? new IniKey { Name = line, Value = "" }
                        : new IniKey { Name = line.Substring(0, equals).Trim(), Value = line.Substring(equals + 1).Trim() });
                }
            }
        }
    }
}
