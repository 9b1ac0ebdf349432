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
				// "b\c.x" giving "a\b\c.x".
				return Path.Combine(parent.virtualPath, MappingRelativePath);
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
