using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AlneRa
{
	class DirectoryFileMapping : FileMapping
	{
		internal DirectoryFileMapping(string physicalPath, string virtualPath)
		{
			this.physicalPath = physicalPath;
			this.virtualPath = virtualPath;
		}

		internal override void RefreshFileEntries(HashSet<string> existingEntries)
		{
			entries = new List<FileEntry>();
			foreach (string file in Directory.GetFiles(physicalPath, "*", SearchOption.AllDirectories))
			{
				// Strips the folder prefix plus one separator to get the path relative to the
				// mapped folder, with the virtual backslashes, such as "textures\a.dds".
				string relativePath = file.Replace(physicalPath + Path.DirectorySeparatorChar, "").Replace(Path.DirectorySeparatorChar, '\\');
				DirectoryFileEntry entry = new DirectoryFileEntry(this, relativePath);
				// A path already claimed by a mapping processed earlier is skipped, so earlier
				// mappings in the list take priority.
				if (!existingEntries.Contains(entry.VirtualPath))
				{
					entries.Add(entry);
					existingEntries.Add(entry.VirtualPath);
				}
			}
		}
	}
}
