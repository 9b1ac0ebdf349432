using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AlneRa
{
    /// <summary>
    /// Shows the open add-on in the running simulator: the add-on's folder is mapped into the
    /// simulator's virtual file system under the add-on's name, as its exported pak will be, and
    /// the simulator reloads its files.
    /// </summary>
    public class PreviewService
    {
        private static readonly PreviewService instance = new PreviewService();

        // The connection manager keeps every mapping it was given and sends them again on each
        // connect, so a folder is mapped once and later previews only refresh.
        private readonly HashSet<Tuple<string, string>> mappedFolders = new HashSet<Tuple<string, string>>();

        private PreviewService()
        {
        }

        public static PreviewService Instance
        {
            get { return instance; }
        }

        public static async Task<PreviewService> GetInstanceAsync()
        {
            await ConnectionManager.GetInstanceAsync();
            return instance;
        }

        public async Task PreviewAsync(AddonSettings settings)
        {
            var manager = await ConnectionManager.GetInstanceAsync();
            var mapping = Tuple.Create(settings.Folder, settings.Name);
            if (mappedFolders.Add(mapping))
            {
                // This refreshes the simulator's files once the mapping is acknowledged.
                await manager.AddFileMappingAsync(mapping.Item1, mapping.Item2);
            }
            else
            {
                await manager.FileRefreshAsync();
            }
        }

        public void Preview(AddonSettings settings)
        {
            PreviewAsync(settings);
        }
    }
}
