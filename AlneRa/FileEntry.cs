using System.IO;

namespace AlneRa
{
	public abstract class FileEntry
	{
		internal FileMapping parent;
		internal string MappingRelativePath { get; set; }

		public string VirtualPath
		{
			get
			{
				// Combines the mapping's virtual prefix with the relative path, such as "a" plus
				// "b\c.x" giving "a\b\c.x"; virtual paths keep backslashes on every platform.
				return Path.Combine(parent.virtualPath, MappingRelativePath).Replace(Path.DirectorySeparatorChar, '\\');
			}
		}

		public string MappingVirtualPath
		{
			get
			{
				return parent.virtualPath;
			}
		}

		internal abstract Stream OpenFile();

	}
}
