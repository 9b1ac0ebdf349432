/*
 * Serves one archive entry as a readable stream, extracting it whole into memory while holding a
 * lock on the shared archive object.
 */
using Ionic.Zip;
using System;
using System.IO;

namespace AlneRa
{
	class PakFileEntry : FileEntry
	{
		private ZipEntry entry;

		internal PakFileEntry(PakFileMapping parent, ZipEntry entry)
		{
			this.parent = parent;
			this.entry = entry;
			this.MappingRelativePath = entry.FileName.Replace("/", "\\");
		}

		internal override Stream OpenFile()
		{
			MemoryStream ms = new MemoryStream((int)Size);
			lock (((PakFileMapping)parent).file)
			{
				entry.Extract(ms);
			}
			// Rewinds after extraction so the caller reads from the start.
			ms.Seek(0, SeekOrigin.Begin);
			return ms;
		}

		internal long Size
		{
			get
			{
				return entry.UncompressedSize;
			}
		}
	}
}
