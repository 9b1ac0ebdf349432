using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace AlneRa
{
    /// <summary>
    /// What the add-content wizard's pages hand on to each other.
    /// </summary>
    public class Data
    {
        public AddonSettings addonSettings;
    }

    /// <summary>
    /// A new livery made from an existing one: the livery chosen in Intro, the assets to copy
    /// chosen in AssetSelect, and its name and texture format from LiveryDetails.
    /// </summary>
    public class NewLiveryData : Data
    {
        public IAssetMetadata selectedLiveryAssetMetadata;
        public HashSet<Guid> selectedAssetIDs;
        public string variationName;
        public OutputTextureFormat outputTextureFormat;

        /// <summary>
        /// Copies the selected assets with new IDs into the add-on's folder, at the paths they had
        /// under their own mapping with a free Livery_N folder, so they stand under the add-on's
        /// name in the virtual file system.
        /// </summary>
        public Task CreateLiveryAsync(Action<double> progress)
        {
            var names = new Dictionary<CultureInfo, string> { { new CultureInfo("en-US"), variationName } };
            return LiveryBuilder.CreateFromExistingAsync(addonSettings.Folder, "", selectedLiveryAssetMetadata.ID, names, selectedAssetIDs, outputTextureFormat, progress);
        }
    }
}
