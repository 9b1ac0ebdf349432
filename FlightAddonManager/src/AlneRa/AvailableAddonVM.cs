/*
 * Presents one addon's package details and install state to bindings. Install state is read live
 * from the DLCManager and Configurator singletons on every get rather than cached. Both public
 * constructors chain to the private one that subscribes to the singletons. Any change from those
 * sources is raised as a change to all properties, while install progress raises only Progress,
 * and only for this addon's id.
 */
using System.ComponentModel;
using System.Linq;

namespace AlneRa
{
    /// <summary>
    /// Wraps an AddonPackage for the addon list and relays DLCManager and Configurator changes as
    /// PropertyChanged events on itself. The singletons' events hold it until it is disposed, so
    /// the list that drops it disposes it.
    /// </summary>
    public class AvailableAddonVM : INotifyPropertyChanged, System.IDisposable
    {
        private AddonPackage addonPackage;

        public void Dispose()
        {
            DLCManager.Instance.PropertyChanged -= OnPropertyChanged;
            DLCManager.Instance.AddonInstallProgressChanged -= OnAddonInstallProgressChanged;
            Configurator.Instance.PropertyChanged -= OnPropertyChanged;
        }

        private AvailableAddonVM()
        {
            DLCManager.Instance.PropertyChanged += OnPropertyChanged;
            DLCManager.Instance.AddonInstallProgressChanged += OnAddonInstallProgressChanged;
            Configurator.Instance.PropertyChanged += OnPropertyChanged;
        }

        public AvailableAddonVM(InstalledAddon addon) : this()
        {
            addonPackage = addon.AddonPackage;

            // Only the installed-addon path listens to the addon's own PropertyChanged.
            addon.PropertyChanged += OnPropertyChanged;
        }

        public AvailableAddonVM(RegisteredAddon addon) : this()
        {
            DLCManager.Instance.IsAddonInstalling(addon.ID);

            // Builds the package from the registered listing's name, URL, id, author, description
            // and version.
            addonPackage = new AddonPackage(addon.Name, addon.URL, addon.ID, null)
            {
                Author = addon.Author,
                Description = addon.Description,
                Version = addon.Version
            };
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty property name tells WPF bindings that every property may have changed, so
            // all getters are read again whatever the source changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
        }

        private void OnAddonInstallProgressChanged(ContentID id, double progress)
        {
            // The event fires for every addon being installed; this id filter keeps other addons'
            // progress from refreshing this one.
            if (id == ID)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Progress)));
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool Actionable
        {
            get
            {
                // Outside TestConfig only third-party addons can be acted on, while in TestConfig
                // any addon whose id differs from the Guid.Empty one can. In both cases an install
                // in progress blocks it.
                if (Configurator.Instance.ActiveFlightConfiguration != FlightConfiguration.TestConfig)
                {
                    return addonPackage.IsThirdPartyAddon && !DLCManager.Instance.IsAddonInstalling(addonPackage.ID);
                }
                else
                {
                    return addonPackage.ID != new ContentID(System.Guid.Empty) && !DLCManager.Instance.IsAddonInstalling(addonPackage.ID);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool Uninstallable
        {
            get
            {
                // Uses the same split as Actionable, but requires the addon to be installed
                // instead of not installing.
                if (Configurator.Instance.ActiveFlightConfiguration != FlightConfiguration.TestConfig)
                {
                    return addonPackage.IsThirdPartyAddon && DLCManager.Instance.IsAddonInstalled(addonPackage.ID);
                }
                else
                {
                    return addonPackage.ID != new ContentID(System.Guid.Empty) && DLCManager.Instance.IsAddonInstalled(addonPackage.ID);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool Installing => DLCManager.Instance.IsAddonInstalling(addonPackage.ID);

        [System.ComponentModel.Browsable(false)]
        public bool Enabled
        {
            // Reads false under the Special configuration even when the manager reports the addon
            // enabled.
            get => DLCManager.Instance.IsAddonEnabled(addonPackage.ID) && Configurator.Instance.ActiveFlightConfiguration != FlightConfiguration.Special;
            // Writes to the first installed addon with this id. If none is installed,
            // FirstOrDefault gives null and the assignment throws NullReferenceException, so this
            // may only be set for installed addons.
            set => DLCManager.Instance.InstalledAddons.Where(x => x.AddonPackage.ID == addonPackage.ID).FirstOrDefault().Enabled = value;
        }

        [System.ComponentModel.Browsable(false)]
        public double Progress => DLCManager.Instance.GetInstallProgress(addonPackage.ID);

        [System.ComponentModel.Browsable(false)]
        public string ReadmePath => addonPackage.ReadmePath;

        /// <summary>
        /// Gives one dependency name per line; an addon with no dependencies gives an empty string.
        /// </summary>
        public string Dependencies => string.Join("\n", addonPackage.Dependencies.Select(x => x.Name));

        public string Name => addonPackage.Name;
        public string Author => addonPackage.Author;
        public string URL => addonPackage.URL;
        public string Description => addonPackage.Description;
        [System.ComponentModel.DisplayName("ContentID")]
        public ContentID ID => addonPackage.ID;
        public System.Version Version => addonPackage.Version;

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
