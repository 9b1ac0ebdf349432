using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AlneRa
{
    /// <summary>
    /// The add-on shown by the main window: its settings for the property grid and its source
    /// content for the content list.
    /// </summary>
    public class AddonSettingsVM : INotifyPropertyChanged
    {
        public AddonSettingsVM(AddonSettings settings)
        {
            BaseSettings = settings;
        }

        [Browsable(false)]
        public AddonSettings BaseSettings { get; private set; }

        public string Name
        {
            get { return BaseSettings.Name; }
            set
            {
                BaseSettings.Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public string LastExportedPath
        {
            get { return BaseSettings.LastExportedPath; }
        }

        [Browsable(false)]
        public ObservableCollection<IAsset> SourceContent
        {
            get { return BaseSettings.SourceContent; }
        }

        [Browsable(false)]
        public bool NeedsToSave
        {
            get { return BaseSettings.NeedsToSave; }
        }

        public void Save()
        {
            BaseSettings.Save();
        }

        /// <summary>
        /// Maps the add-on's folder into the file locator under the add-on's name (in place of any
        /// folder mapped before), which makes the asset locator index its .meta files, and loads
        /// the assets found under that name.
        /// </summary>
        public async Task RefreshSourceContentAsync()
        {
            var settings = BaseSettings;
            await AssetLocator.GetInstanceAsync();
            var found = await Task.Run(() =>
            {
                FileLocator.Instance.ClearDirectoryMappings();
                FileLocator.Instance.AddDirectoryMapping(settings.Folder, settings.Name);
                FileLocator.Instance.Refresh(CancellationToken.None);
                return AssetLocator.Instance.FindAssetMetadatas(settings.Name + "\\").OrderBy(x => x.VirtualPath).ToList();
            });

            var assets = new List<IAsset>();
            foreach (var metadata in found)
            {
                // An asset whose type has no factory (such as an aircraft) does not load and is
                // left out.
                try
                {
                    assets.Add(await AssetManager.GetAssetAsync<IAsset>(metadata.ID));
                }
                catch (KeyNotFoundException)
                {
                }
            }
            settings.SourceContent = new ObservableCollection<IAsset>(assets);
            NotifyPropertyChanged("SourceContent");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
