/*
 * Subclasses fill entries in RefreshFileEntries, skipping virtual paths already in the shared set.
 * EnumerateFiles tests each entry's full virtual path against the regex, while FindFileEntry
 * compares the path relative to the mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlneRa
{
	abstract class FileMapping
	{
		internal AddonPackage addonPackage;
		internal string physicalPath;
		internal string virtualPath;

		internal List<FileEntry> entries;

		internal FileMapping() { entries = new List<FileEntry>(); }

		internal abstract void RefreshFileEntries(HashSet<string> existingEntries);

		internal void EnumerateFiles(Regex regex, Action<FileEntry> action)
		{
			foreach (var fileEntry in entries.Where(x => regex.IsMatch(x.VirtualPath)))
			{
				action(fileEntry);
			}
		}

		internal FileEntry FindFileEntry(string relativeVirtualPath)
		{
			// Linear scan, case-insensitive; returns the first match or null when none matches.
			return entries.FirstOrDefault(x => x.MappingRelativePath.Equals(relativeVirtualPath, StringComparison.OrdinalIgnoreCase));
		}
	}
}
