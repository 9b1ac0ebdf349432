using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Threading;
using System.ComponentModel;

namespace AlneRa
{
	public class FileLocator
	{
		private static bool initialized = false;
		private static readonly FileLocator instance = new FileLocator();

		private List<Tuple<string, string>> directoryMappings = new List<Tuple<string, string>>();
		private List<FileMapping> fileMappings;

		public event EventHandler Refreshed;

		private FileLocator()
		{
		}

		public static FileLocator Instance
		{
			get
			{
				// This check has no lock. Initialize checks again under its lock, so only one
				// caller builds the index.
				if (!FileLocator.initialized)
				{
					FileLocator.instance.Initialize();
				}
				return FileLocator.instance;
			}
		}

		public static async Task<FileLocator> GetInstanceAsync()
		{
			if (!FileLocator.initialized)
			{
				await FileLocator.instance.InitializeAsync();
			}

			return FileLocator.instance;
		}

		private void Initialize()
		{
			lock (this)
			{
				if (initialized)
				{
					return;
				}

				// Both a replaced collection and changes inside it trigger a full rebuild of the
				// index; the collection handler moves to each new collection.
				var addons = DLCManager.Instance.InstalledAddons;
				NotifyCollectionChangedEventHandler onAddonsChanged = (object sender, NotifyCollectionChangedEventArgs e) =>
				{
					Refresh(CancellationToken.None);
				};
				DLCManager.Instance.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
				{
					if (e.PropertyName.Equals("InstalledAddons"))
					{
						addons.CollectionChanged -= onAddonsChanged;
						addons = DLCManager.Instance.InstalledAddons;
						addons.CollectionChanged += onAddonsChanged;
						Refresh(CancellationToken.None);
					}
				};
				addons.CollectionChanged += onAddonsChanged;

				// The first build happens before the initialized flag is set, so callers never see
				// a null mapping list.
				Refresh(CancellationToken.None);

				initialized = true;
			}
		}

		private async Task InitializeAsync()
		{
			TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
			// DLCManager must be ready before Initialize reads its installed add-ons.
			await DLCManager.GetInstanceAsync();
			// The blocking build runs on a thread-pool thread, and the awaiting caller resumes
			// when it finishes.
			Task.Run(() =>
			{
				try
				{
					Initialize();
					tcs.SetResult(true);
				}
				catch (Exception e)
				{
					// The awaiting caller gets the failure instead of waiting forever.
					tcs.SetException(e);
				}
			});
			await tcs.Task;
		}
		public void ClearDirectoryMappings()
		{
			directoryMappings = new List<Tuple<string, string>>();
		}

		public void AddDirectoryMapping(string physicalDirectoryPath, string virtualPath)
		{
			if (!string.IsNullOrEmpty(physicalDirectoryPath) && !string.IsNullOrEmpty(virtualPath))
			{
				directoryMappings.Add(new Tuple<string, string>(physicalDirectoryPath, virtualPath));
			}
		}

		public void Refresh(CancellationToken cancelToken)
		{
			var addonList = DLCManager.Instance.InstalledAddons;

			// The new list is built apart and takes the field's place only when complete, so
			// concurrent readers see the previous index or the new one whole.
			var newMappings = new List<FileMapping>();
			Dictionary<string, string> textReplacements = new Dictionary<string, string>();
			textReplacements.Add("[LocaleName]", "en-US");

			foreach (var addon in addonList)
			{
				if (!addon.Enabled)
				{
					continue;
				}

				foreach (var fileMapping in addon.AddonPackage.FileMappings)
				{
					string physicalPath = fileMapping.Key;
					string virtualPath = fileMapping.Value;

					// If cancelled here, the method returns early and the previous index stays.
					if (cancelToken.IsCancellationRequested)
					{
						return;
					}

					// Placeholders such as "[LocaleName]" are replaced in both paths, so
					// "[LocaleName]" becomes "en-US".
					foreach (var item in textReplacements)
					{
						physicalPath = physicalPath.Replace(item.Key, item.Value);
						virtualPath = virtualPath.Replace(item.Key, item.Value);
					}

					// Relative package paths resolve against the add-on's config folder. Archives
					// that don't exist are skipped.
					physicalPath = Path.Combine(addon.AddonPackage.ConfigPath, physicalPath.Replace('\\', Path.DirectorySeparatorChar));

					if (File.Exists(physicalPath))
					{
						newMappings.Add(new PakFileMapping(addon.AddonPackage, physicalPath, virtualPath));
					}
				}
			}

			// Directory mappings are added after add-on packages, so after the reverse they win
			// over every package.
			foreach (Tuple<string, string> directoryMapping in directoryMappings)
			{
				newMappings.Add(new DirectoryFileMapping(directoryMapping.Item1, directoryMapping.Item2));
			}

			// The latest fileMappings must take priority
			newMappings.Reverse();

			if (cancelToken.IsCancellationRequested)
			{
				return;
			}

			// Virtual paths already claimed by a higher-priority mapping
			HashSet<String> existingEntries = new HashSet<String>();
			foreach (FileMapping fileMapping in newMappings)
			{
				fileMapping.RefreshFileEntries(existingEntries);
			}

			// The previous index's paks are closed, so an uninstalled add-on's folder can be
			// deleted.
			var previous = Interlocked.Exchange(ref fileMappings, newMappings);
			if (previous != null)
				foreach (var pak in previous.OfType<PakFileMapping>())
					pak.file.Dispose();

			if (Refreshed != null) Refreshed(this, EventArgs.Empty);
		}

		private static string WildcardToRegex(string pattern)
		{

			// Escapes the pattern, then turns * into .* and ? into a single character. The regex
			// matches a whole virtual path or a folder prefix of one; an empty pattern matches all.
			return "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + (pattern.Length > 0 ? @"(\\|$)" : "");
		}


		public void EnumerateFiles(string searchPath, Action<FileEntry> action)
		{
			Regex regex = new Regex(WildcardToRegex(searchPath), RegexOptions.IgnoreCase);

			foreach (var fileMapping in fileMappings)
			{
				fileMapping.EnumerateFiles(regex, action);
			}
		}

		public AddonPackage GetAddonPackageForFile(string virtualPath)
		{
			// If no entry matches, this throws because FindFileEntry returned null.
			return FindFileEntry(virtualPath).parent.addonPackage;
		}
		public Stream OpenFile(string virtualPath)
		{
			FileEntry entry = FindFileEntry(virtualPath);
			if (entry != null)
				return OpenFile(entry);
			return null;
		}

		public Stream OpenFile(FileEntry fe)
		{
			return fe.OpenFile();
		}

		public FileEntry FindFileEntry(string virtualPath)
		{
			foreach (FileMapping fileMapping in fileMappings)
			{
				// Walk through filemappings whose prefix, with its separator, starts virtualPath
				if (String.Compare(virtualPath, 0, fileMapping.virtualPath + "\\", 0, fileMapping.virtualPath.Length + 1, true) == 0)
				{
					// Skips the prefix and the separator after it. For prefix "a" and path
					// "a\b.x", this gives "b.x".
					string relativePath = virtualPath.Substring(fileMapping.virtualPath.Length + 1);
					FileEntry matching = fileMapping.FindFileEntry(relativePath);

					if (matching != null)
						return matching;
				}
			}
			return null;
		}
	}
}
