using System.IO;

namespace AlneRa
{
	class DirectoryFileEntry : FileEntry
	{
		internal DirectoryFileEntry(DirectoryFileMapping parent, string relativePath)
		{
			this.parent = parent;
			this.MappingRelativePath = relativePath;
		}

		internal override Stream OpenFile()
		{
			// The stored relative path uses backslashes, turned into this system's separators.
			return File.OpenRead(Path.Combine(parent.physicalPath, MappingRelativePath.Replace('\\', Path.DirectorySeparatorChar)));
		}
	}
}
