using System;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

namespace AlneRa
{
	class PakFileMapping : FileMapping
	{
		internal ZipFile file;

		internal PakFileMapping(AddonPackage package, string physicalPath, string virtualPath)
		{
			this.addonPackage = package;
			this.physicalPath = physicalPath;
			this.virtualPath = virtualPath;
			// The archive opens when the mapping is built and stays open for the entries to read
			// from, until FileLocator.Refresh replaces the mapping.
			this.file = ZipFile.Read(this.physicalPath);
		}

		internal override void RefreshFileEntries(HashSet<string> existingEntries)
		{
			entries = new List<FileEntry>();
			foreach (ZipEntry entry in file.Entries)
			{
				PakFileEntry fileEntry = new PakFileEntry(this, entry);
				if (!existingEntries.Contains(fileEntry.VirtualPath))
				{
					// Zero-size entries, such as directories, still claim their path, so a
					// lower-priority mapping cannot supply it. They are not listed themselves.
					if (entry.UncompressedSize > 0)
					{
						entries.Add(fileEntry);
					}
					existingEntries.Add(fileEntry.VirtualPath);
				}
			}
		}
	}
}
