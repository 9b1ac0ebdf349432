using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Linq;
using System.Windows;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Microsoft.Win32;
using Ionic.Zip;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Microsoft.Deployment.Compression.Cab;
using AlneRa.SimProp;
using AlneRa.Controls;


namespace AlneRa
{
    public class DLCManager: INotifyPropertyChanged
    {
        public delegate void ProgressChangedHandler(ContentID id, double progress);
        private delegate void RefreshedHandler();

        private static bool initialized = false;
        private static readonly DLCManager instance = new DLCManager();

        string addonConfigurationFilename = "AddonConfiguration.xml";
        bool ignoreAddonEnableChanges;
        class InstallTask
        {
            public Task task;
            public double progress;
        }
        Dictionary<ContentID, InstallTask> addonInstallTasks = new Dictionary<ContentID, InstallTask>();
        ObservableCollection<InstalledAddon> installedAddons;

        event RefreshedHandler Refreshed;

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        static extern int GetPrivateProfileString(string section, string key,
            string def, StringBuilder retVal, int size, string filePath);

        public event ProgressChangedHandler AddonInstallProgressChanged;


        /**
         * Constructors
         */
        private DLCManager()
        {
        }

        #region Public Functions

        public static DLCManager Instance
        {
            get
            {
                if (!initialized)
                    instance.Initialize();

                return instance;
            }
        }

        public static async Task<DLCManager> GetInstanceAsync()
        {
            if (!initialized)
                await instance.InitializeAsync();

            return instance;
        }

        private void Initialize()
        {
            //lock so that we don't call initialize multiple times due to multi-threaded calls.
            lock (this)
            {
                if (initialized)
                    return;

                Refresh();
                initialized = true;
            }
        }

        private async Task InitializeAsync()
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            await Configurator.GetInstanceAsync();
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

        public ObservableCollection<InstalledAddon> InstalledAddons
        {
            get
            {
                return installedAddons;
            }
            private set
            {
                installedAddons = value;
                NotifyPropertyChanged("InstalledAddons");
            }
        }

        public InstalledAddon GetAddon(ContentID id)
        {
            return installedAddons.FirstOrDefault(x => x.AddonPackage.ID == id);
        }

        public bool IsAddonInstalled(ContentID id)
        {
            return GetAddon(id) != null;
        }

        public bool IsAddonInstalling(ContentID id)
        {
            return addonInstallTasks.ContainsKey(id);
        }

        public bool IsAddonEnabled(ContentID id)
        {
            var addon = GetAddon(id);
            return (addon != null && addon.Enabled);
        }

        public double GetInstallProgress(ContentID id)
        {
            if (addonInstallTasks.ContainsKey(id))
                return addonInstallTasks[id].progress;
            return 0;
        }

        public int InstallingAddonCount {
            get {
                return addonInstallTasks.Count;
            }
        }

        /// <summary>
        /// Recursively determines if an InstalledAddon depends on another ContentID
        /// </summary>
        /// <param name="addons">List of installed addons</param>
        /// <param name="addon">Current addon</param>
        /// <param name="contentID">Contend ID we are checking for</param>
        /// <returns>true where the given InstalledAddon depends on the given ContentID</returns>
        private bool AddonDependsOn(IEnumerable<InstalledAddon> addons, InstalledAddon addon, ContentID contentID)
        {
            foreach (var dep in addon.AddonPackage.Dependencies)
            {
                if (dep.ID == contentID)
                    return true;
                var depAddon = addons.FirstOrDefault(x=>x.AddonPackage.ID == dep.ID);
                if (depAddon != null && AddonDependsOn(addons, depAddon, contentID)) 
                    return true;
            }
            return false;
        }

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        // Message boxes and dialogs are shown from lambdas passed here: a method that names a WPF
        // type fails as a whole where WPF is absent (Mono), so the methods around them still run
        // as long as they show nothing.
        private static void Ui(Action show)
        {
            show();
        }

        private static bool Ui(Func<bool> ask)
        {
            return ask();
        }

        /// <summary>
        /// Walks the known Flight DLC directories, locates all known addons and updates the list.
        /// </summary>
        public void Refresh()
        {
            List<InstalledAddon> newInstalledAddons = new List<InstalledAddon>();

            var stockAddonPackage = new AddonPackage(Path.Combine(Configurator.Instance.FlightInstallFolder, "Flight.exe"));
            var stockAddon = new InstalledAddon { Enabled = true, AddonPackage = stockAddonPackage };
            stockAddon.PropertyChanged += OnAvailableAddonPropertyChanged;
            newInstalledAddons.Add(stockAddon);
            if (Directory.Exists(Configurator.Instance.FlightDLCFolder))
            {
                var enabledAddonIDs = new HashSet<ContentID>();

                // Load the list of directories to search for content packages
                string configFile = Path.Combine(Configurator.Instance.FlightDLCFolder, addonConfigurationFilename);
                if (File.Exists(configFile))
                {
                    var xmlDocument = new XmlDocument();
                    xmlDocument.Load(configFile);
                    foreach (XmlNode content in xmlDocument.SelectNodes("AddonConfiguration/EnabledAddon/@ContentID"))
                    {
                        var id = new ContentID(content.Value);
                        enabledAddonIDs.Add(id);
                    }
                }

                //Treat all addons added using FileLocator.config as enabled addons.
                string fileLocator = Path.Combine(Configurator.Instance.FlightDLCFolder, "FileLocator.config");
                if (File.Exists(fileLocator))
                {
                    var xmlDocument = new XmlDocument();
                    xmlDocument.Load(fileLocator);
                    foreach (XmlNode content in xmlDocument.SelectNodes("FileLocator/Import/@Path"))
                    {
                        //The Hardware Folder will have a <folder guid>\HardwareFileLocator.config
                        var id = new ContentID(Path.GetDirectoryName(Path.GetDirectoryName(content.Value.Replace('\\', Path.DirectorySeparatorChar))));
                        enabledAddonIDs.Add(id);
                    }
                }

                foreach (var folder in Directory.EnumerateDirectories(Configurator.Instance.FlightDLCFolder))
                {
                    if (File.Exists(Path.Combine(folder, "Content", "AddonDescription.xml")))
                    {
                        try
                        {
                            var package = new AddonPackage(Path.Combine(folder, "Content", "AddonDescription.xml"));
                            var addon = new InstalledAddon { Enabled = false, AddonPackage = package };
                            addon.Enabled = enabledAddonIDs.Contains(addon.AddonPackage.ID);
                            addon.PropertyChanged += OnAvailableAddonPropertyChanged;
                            newInstalledAddons.Add(addon);
                        }
                        catch (Exception) { /* skip any DLC addons already installed that do not have a valid content.xml */ }
                    }
                    else if (File.Exists(Path.Combine(folder, "content.xbx")))
                    {
                        //Cooliris versions do not have the AddonDescription.xml file so we will need to read the XBX file
                        try
                        {
                            var package = new AddonPackage(Path.Combine(folder, "content.xbx"));
                            var addon = new InstalledAddon { Enabled = true, AddonPackage = package };
                            //Do not modify cooliris addon states because it might cause content loading problems
                            //for the simconnect version.
                            if (Configurator.Instance.ActiveFlightConfiguration == FlightConfiguration.Store)
                            {
                                addon.Enabled = enabledAddonIDs.Contains(addon.AddonPackage.ID);
                            }
                            addon.PropertyChanged += OnAvailableAddonPropertyChanged;
                            newInstalledAddons.Add(addon);
                        }
                        catch (Exception) { /* skip any addons already installed that do not have a valid content.xml */ }
                    }
                }
            }

            //Sort the addons based on their content ID
            newInstalledAddons.Sort((a1, a2) => (a1.AddonPackage.ID < a2.AddonPackage.ID) ? -1 : (a1.AddonPackage.ID > a2.AddonPackage.ID) ? 1 : 0);

            //Put the dependencies at the top of the list so that when we load the addons we do not encounter any missing dependencies.
            bool foundDependency;
            do
            {
                foundDependency = false;
                for (var i = 0; i < newInstalledAddons.Count; i++)
                {
                    for (var j = newInstalledAddons.Count-1; j > i; j--)
                    {
                        if (AddonDependsOn(newInstalledAddons, newInstalledAddons[i], newInstalledAddons[j].AddonPackage.ID))
                        {
                            //Insert above
                            newInstalledAddons.Insert(j + 1, newInstalledAddons[i]);

                            //Delete lower copy
                            newInstalledAddons.RemoveAt(i);
                            foundDependency = true;

                            break;
                        }
                    }
                }
            } while (foundDependency);

            InstalledAddons = new ObservableCollection<InstalledAddon>(newInstalledAddons);

            if (initialized && Refreshed != null)
            {
                Refreshed();
            }
        }

        private bool IsWebURI(Uri uri)
        {
            //Verify that the host is not the local host.
            bool isLocalUri = false;
            IPAddress[] hostIPs = Dns.GetHostAddresses(uri.Host);
            IPAddress[] localIPs = Dns.GetHostAddresses(Dns.GetHostName());

            foreach (IPAddress hostIP in hostIPs)
            {
                //Is a local URI
                if (IPAddress.IsLoopback(hostIP))
                {
                    isLocalUri = true;
                    break;
                }

                //Comapre the host IP to all the local IPs
                foreach (IPAddress localIP in localIPs)
                {
                    if (hostIP.Equals(localIP))
                    {
                        isLocalUri = true;
                        break;
                    }
                }

                if (isLocalUri) break;
            }

            return !isLocalUri;
        }

        private async Task InstallAddonFromWebAsync(Uri uri, ContentID id = null)
        {
            await Task.Run(async () =>
            {
                String tempFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(uri.OriginalString));
                try
                {
                    var client = new WebClient();
                    client.DownloadProgressChanged += (sender, e) =>
                    {
                        // A dependency download started by the enable handler has no entry, nor
                        // has a download that reports before InstallAddonAsync registers it.
                        InstallTask installTask;
                        lock (this)
                        {
                            if (addonInstallTasks.TryGetValue(id, out installTask))
                                installTask.progress = e.ProgressPercentage / 100.0;
                        }
                        AddonInstallProgressChanged?.Invoke(id, e.ProgressPercentage / 100.0);
                    };
                    await client.DownloadFileTaskAsync(uri, tempFilename);
                }
                catch (WebException e)
                {
                    MessageBox.Show("Failed to download the addon.\n\n" + e.Message, "Could not download addon.", MessageBoxButton.OK, MessageBoxImage.Error);
                    lock (this)
                    {
                        addonInstallTasks.Remove(id);
                        NotifyPropertyChanged("InstallingAddonCount");
                    }
                    return;
                }

                await InstallAddonFromDiskAsync(tempFilename, id, true);

                try
                {
                    System.IO.File.Delete(tempFilename);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Checks to see if an addon zip contains a Readme.rtf file.  If it does, it will
        /// require that the user agrees with it before we can continue with the install.
        /// </summary>
        /// <param name="addonPackageContents">Addon package</param>
        /// <returns>true where we can continue with the installation; false where the user said they do not agree.</returns>
        private bool PromptAcceptReadmeOrLicense(ZipFile addonPackageContents)
        {
            var readme = addonPackageContents.Entries.FirstOrDefault(x => x.FileName.Contains(@"Readme.rtf"));

            if (readme != null)
            {
                using (var readmeStream = readme.OpenReader())
                {
                    bool? result = null;
                    Ui(() => Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        var dlg = new RTFViewerDialog(readmeStream, true);
                        result = dlg.ShowDialog();
                    })));
                    if (result == null || !result.Value)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Installs an addon into the DLC folder
        /// </summary>
        /// <param name="path">Path to the addon</param>
        /// <param name="id">Content ID if the id is known in advance.  If null, it will get the content ID from the AddonDescription.xml file</param>
        /// <param name="deleteAfterInstall">Specifies if we should delete the addon package after the installation process</param>
        private async Task InstallAddonFromDiskAsync(String path, ContentID id = null, bool deleteAfterInstall = false)
        {
            await Task.Run(() =>
            {
                try
                {
                    ContentID newlyInstalledContentID = null;

                    var extension = Path.GetExtension(path);
                    if (String.Equals(extension, ".cab", StringComparison.OrdinalIgnoreCase))
                    {
                        // Unpack the file.
                        String tempFilename = Path.GetTempFileName();
                        try
                        {
                            var addonCab = new Microsoft.Deployment.Compression.Cab.CabInfo(path);
                            addonCab.UnpackFile("content.xbx", tempFilename);

                            //Read the ContentID
                            StringBuilder sb = new StringBuilder(255);
                            if(GetPrivateProfileString("All", "ContentID", "", sb, sb.Capacity, tempFilename) == 0)
                            {
                                Ui(() => MessageBox.Show("Failed to install addon.  The addon is most likely in an unexpected format", "Could not install addon.", MessageBoxButton.OK, MessageBoxImage.Error));
                                return;
                            }
                            newlyInstalledContentID = new ContentID(sb.ToString());

                            //Prepare Destination Directory
                            String dlcPath = Path.Combine(Configurator.Instance.FlightDLCFolder, newlyInstalledContentID.ToString());
                            if (addonCab.GetFiles().Any(f => !IsPathInsideFolder(dlcPath, Path.Combine(f.Path ?? "", f.Name))))
                            {
                                Ui(() => MessageBox.Show("Failed to install addon.  The addon is most likely in an unexpected format", "Could not install addon.", MessageBoxButton.OK, MessageBoxImage.Error));
                                return;
                            }
                            Directory.CreateDirectory(dlcPath);

                            //Extract the files
                            addonCab.Unpack(dlcPath);

                            //Write the content.xml file ourselves.
                            var newAddon = new AddonPackage(Path.Combine(dlcPath, "content.xbx"));

                            using (var fileStream = File.Create(Path.Combine(dlcPath, "Content", "AddonDescription.xml")))
                            {
                                newAddon.WriteAddonDescriptionXML(fileStream);
                            }
                        }
                        finally
                        {
                            //Delete the temp content package
                            File.Delete(tempFilename);
                        }

                        Refresh();
                    }
                    else
                    {                       
                        using (var newAddonStream = File.OpenRead(path))
                        {
                            AddonPackage newAddon;
                            ZipFile downloadedPackageContents;
                            AddonPackage.PakPathFormat pakPathFormat;
                            try
                            { 
                                newAddon = AddonPackage.Import(newAddonStream, out downloadedPackageContents, out pakPathFormat);
                            }
                            catch (Exception)
                            {
                                Ui(() => MessageBox.Show("Failed to install addon.  The addon is most likely in an unexpected format", "Could not install addon.", MessageBoxButton.OK, MessageBoxImage.Error));
                                return;
                            }
                            newlyInstalledContentID = newAddon.ID;
                            var dlcPath = Configurator.Instance.FlightDLCFolder;
                            if (pakPathFormat == AddonPackage.PakPathFormat.DoesNotIncludeContentID)
                            {
                                dlcPath = Path.Combine(dlcPath, newAddon.ID.ToString());
                            }

                            if (downloadedPackageContents.Entries.Any(x => !IsPathInsideFolder(dlcPath, x.FileName)))
                            {
                                Ui(() => MessageBox.Show("Failed to install addon.  The addon is most likely in an unexpected format", "Could not install addon.", MessageBoxButton.OK, MessageBoxImage.Error));
                                return;
                            }

                            var existingInstalledAddon = InstalledAddons.FirstOrDefault(x => x.AddonPackage.ID == newAddon.ID);
                            if (existingInstalledAddon != null)
                            {
                                if (existingInstalledAddon.AddonPackage.Version >= newAddon.Version)
                                {
                                    Ui(() => MessageBox.Show("The same or newer version of this addon is already installed.", "Addon Install Failed", MessageBoxButton.OK, MessageBoxImage.Error));
                                    return;
                                }
                                if (Ui(() => MessageBoxResult.OK != MessageBox.Show("The addon you are installing is a newer version of an existing addon.  If you continue it will uninstall the old version first.", "Newer Version of Addon", MessageBoxButton.OKCancel, MessageBoxImage.Information)))
                                {
                                    return;
                                }
                            }

                            //Make sure they agree to the Readme associated with this package
                            if (!PromptAcceptReadmeOrLicense(downloadedPackageContents))
                            {
                                Ui(() => MessageBox.Show("Failed to install addon.  License was not accepted", "Could not install addon.", MessageBoxButton.OK, MessageBoxImage.Error));
                                return;
                            }

                            //Uninstall Old one before installing new one
                            if(existingInstalledAddon != null)
                            {
                                List<ContentID> list;
                                UninstallAddon(newAddon.ID, out list, true);
                            }

                            Directory.CreateDirectory(dlcPath);
                            downloadedPackageContents.ExtractAll(dlcPath, ExtractExistingFileAction.OverwriteSilently);

                            Refresh();
                        }
                    }

                    //Enable the addon.
                    InstalledAddons.FirstOrDefault(x => x.AddonPackage.ID == newlyInstalledContentID).Enabled = true;
                }
                finally
                {
                    if (deleteAfterInstall)
                    {
                        File.Delete(path);
                    }

                    lock (this)
                    {
                        addonInstallTasks.Remove(id);
                        NotifyPropertyChanged("InstallingAddonCount");
                    }
                }
            });
        }

        private static bool IsPathInsideFolder(string folder, string entryName)
        {
            try
            {
                var baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                var target = Path.GetFullPath(Path.Combine(folder, entryName));
                return target.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Installs an addon package into the DLC folder
        /// </summary>
        /// <param name="path">Path to the addon</param>
        /// <param name="id">Content ID if the id is known in advance.  If null, it will get the content ID from the AddonDescription.xml file</param>
        public static async Task InstallAddonAsync(String path, ContentID id = null)
        {
            DLCManager instance = await DLCManager.GetInstanceAsync();

            if (id == null)
            {
                id = new ContentID(Guid.NewGuid());
            }

            if (instance.addonInstallTasks.ContainsKey(id))
                return;
            
            var uri = new Uri(path);
            Task task;
            if(instance.IsWebURI(uri))
            {
                task = instance.InstallAddonFromWebAsync(uri, id);
            }
            else
            {
                task = instance.InstallAddonFromDiskAsync(path, id);
            }

            lock (instance)
            {
                instance.addonInstallTasks[id] = new InstallTask { task = task, progress = 0 };
                instance.NotifyPropertyChanged("InstallingAddonCount");
            }

            await task;
        }

        /// <summary>
        /// Uninstalls an addon based on the content ID
        /// </summary>
        /// <param name="contentID">Addon content ID to remove</param>
        /// <param name="addonsEnabledOrDisabled">List of any addons that were enabled or disabled during uninstall of this addon</param>
        /// <param name="reinstall">True if this is being uninstalled for a reinstall in which we will not need to refresh twice</param>
        public void UninstallAddon(ContentID contentID, out List<ContentID> addonsEnabledOrDisabled, bool reinstall=false, bool silent = false)
        {
            addonsEnabledOrDisabled = new List<ContentID>();
            var addon = installedAddons.FirstOrDefault(x => x.AddonPackage.ID == contentID);
            if (addon == null)
            {
                throw new Exception("Invalid addon.");
            }
            if(!reinstall)
            {
                //Check to see if any other enabled addon depends on this addon.
                var missingDeps = new List<DLCDependency>();
                BuildAddonLists(addon, false, ref missingDeps, ref addonsEnabledOrDisabled);

                if (addonsEnabledOrDisabled.Count > 0 )
                {
                    //ask the user if they want to disable the addons.
                    String question = "Other enabled addons depend on " + addon.AddonPackage.Name + ".  Uninstalling this addon requires disabling the other addons.  Would you like to continue?";
                    if (silent || Ui(() => MessageBoxResult.Yes == MessageBox.Show(question, "Dependencies", MessageBoxButton.YesNo, MessageBoxImage.Information)))
                    {
                        foreach (var id in addonsEnabledOrDisabled)
                        {
                            GetAddon(id).Enabled = false;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            if (addon.Enabled)
            {
                addonsEnabledOrDisabled.Insert(0, addon.AddonPackage.ID);
            }
            // The path to the local deletion would be DLCFolder\AddonID.
            var path = Path.Combine(Configurator.Instance.FlightDLCFolder, contentID.ToString());

            installedAddons.Remove(addon);
            addon = null;
            
            try
            {
                // Delete the directory
                Directory.Delete(path, true);
            }
            catch (IOException e)
            {
                Ui(() => MessageBox.Show("Failed to completely uninstall addon.  Some files may have been uninstalled properly.  " + e.Message));
                return;
            }
            finally
            {
                Refresh();
                Save();
            }
        }

        /// <summary>
        /// Parses through an InstalledAddon recursively building lists of addons that are missing and a list of any addons that must be enabled or disabled to enable or disable the parameter addon.
        /// </summary>
        /// <param name="addon">Addon we are building lists for.</param>
        /// <param name="enabling">Specifies if we are enabling or disabling this addon</param>
        /// <param name="addonsMissing">List of addons that are missing</param>
        /// <param name="addonsToEnableOrDisable">List of addons that we need to enable or disable along with it</param>
        private void BuildAddonLists(InstalledAddon addon, bool enabling, ref List<DLCDependency> addonsMissing, ref List<ContentID> addonsToEnableOrDisable)
        {
            if (enabling)
            {
                //Locate all dependent addons for this addon that are not installed and are not enabled
                foreach (var dep in addon.AddonPackage.Dependencies)
                {
                    var installedDepAddon = InstalledAddons.FirstOrDefault(x => x.AddonPackage.ID == dep.ID);
                    //Missing?
                    if (installedDepAddon == null)
                    {
                        addonsMissing.Add(dep);
                    }
                    //Not Enabled?
                    else if (!installedDepAddon.Enabled)
                    {
                        addonsToEnableOrDisable.Add(installedDepAddon.AddonPackage.ID);
                        BuildAddonLists(installedDepAddon, enabling, ref addonsMissing, ref addonsToEnableOrDisable);
                    }
                }
            }
            else
            {
                //Locate all addons that depend on this addon that are enabled
                foreach (var enabledAddon in InstalledAddons)
                {
                    //We have found an addon that is enabled.
                    if (enabledAddon.Enabled)
                    {
                        foreach (var dep in enabledAddon.AddonPackage.Dependencies)
                        {
                            //If it contains this addon's ID in it's list of dependencies, then we need to disable it.
                            if (dep.ID == addon.AddonPackage.ID)
                            {
                                addonsToEnableOrDisable.Add(enabledAddon.AddonPackage.ID);
                                BuildAddonLists(enabledAddon, enabling, ref addonsMissing, ref addonsToEnableOrDisable);
                            }
                        }
                    }
                }
            }
        }


        private async void OnAvailableAddonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(ignoreAddonEnableChanges)
                return;

            var addon = (InstalledAddon)sender;
            if (e.PropertyName == "Enabled")
            {
                List<DLCDependency> addonsMissing = new List<DLCDependency>();
                List<ContentID> addonsToEnableOrDisable = new List<ContentID>();
                BuildAddonLists(addon, addon.Enabled, ref addonsMissing, ref addonsToEnableOrDisable);

                if (addonsMissing.Count > 0)
                {
                    addon.Enabled = false;

                    if (Ui(() => MessageBoxResult.No == MessageBox.Show(addon.AddonPackage.Name + " depends on other addons that are not installed.  The addon cannot be enabled until it's dependencies are installed and enabled.  Would you like to download and install them now?",
                        "Missing Dependencies",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Warning)))
                    {
                        return;
                    }

                    List<Task> tasks = new List<Task>();
                    foreach (var dep in addonsMissing)
                    {
                        tasks.Add(InstallAddonFromWebAsync(new Uri(dep.URL), dep.ID));
                    }

                    //Wait for them all to install and then enable this addon. The wait does not
                    //block this thread, which an install needs to show a readme. Refresh has
                    //replaced the addon objects meanwhile, so the current one is enabled.
                    await Task.WhenAll(tasks);
                    addon = GetAddon(addon.AddonPackage.ID);
                    addon.Enabled = true;
                }

                if (addonsToEnableOrDisable.Count > 0)
                {
                    /// Other dependent addons need to either be enabled or disabled.
                    string question = (addon.Enabled ?
                        addon.AddonPackage.Name + " depends on other addons that are not enabled.  Would you like to enable them as well?" :
                        "Other enabled addons depend on " + addon.AddonPackage.Name + ".  Would you like to disable them as well?");

                    ignoreAddonEnableChanges = true;
                    if (Ui(() => MessageBoxResult.Yes == MessageBox.Show(question, "Dependencies", MessageBoxButton.YesNo, MessageBoxImage.Information)))
                    {
                        foreach (var id in addonsToEnableOrDisable)
                        {
                            GetAddon(id).Enabled = addon.Enabled;
                        }
                        Save();
                        Refresh();
                    }
                    else
                    {
                        // Revert the change the user made in the checkbox.
                        addon.Enabled = !addon.Enabled;
                    }
                    ignoreAddonEnableChanges = false;
                }
                else
                {
                    Save();
                    Refresh();
                }
            }
        }

        /**
         * Save the addon configuration, and create any Content.spb as needed for the enabled third party addons.
         */
        private void Save()
        {
            try
            {
                /// Path to where we will create\update the FileLocator.config
                string xmlFileLocatorPath = Path.Combine(Configurator.Instance.FlightDLCFolder, "FileLocator.config");
                string addonConfigurationPath = Path.Combine(Configurator.Instance.FlightDLCFolder, addonConfigurationFilename);

                /// Create the Content.spb if needed on all enabled third party addons.
                foreach (var addon in InstalledAddons.Where(x => x.Enabled && x.AddonPackage.IsThirdPartyAddon))
                {
                    var compiledContentPath = Path.Combine(Configurator.Instance.FlightDLCFolder, addon.AddonPackage.ID.ToString(), "Content", "Content.spb");
                    var compiledDependenciesPath = Path.Combine(Configurator.Instance.FlightDLCFolder, addon.AddonPackage.ID.ToString(), "Content", "Dependencies.spb");

                    if (!File.Exists(compiledContentPath) && !File.Exists(compiledDependenciesPath))
                    {
                        PropertySet doc = PropertySet.CreateDocument(null);
                        doc.CreateChildProperty("DLC.CompiledContent\\ContentID").String = addon.AddonPackage.ID.ToString();
                        foreach (var dependency in addon.AddonPackage.Dependencies)
                        {
                            if (dependency.ID != new ContentID(Guid.Empty))
                            {
                                doc.CreateChildProperty("DLC.CompiledContent\\Dependencies\\ContentID").String = dependency.ID.ToString();
                            }
                        }
                        PropertySet en = doc.CreateChildSet("DLC.CompiledContent\\LocaleSpecificContentInfo");
                        en.CreateChildProperty("LocaleName").String = "en-US";
                        en.CreateChildProperty("DisplayName").String = addon.AddonPackage.Name;

                        PropertySet fr = doc.CreateChildSet("DLC.CompiledContent\\LocaleSpecificContentInfo");
                        fr.CreateChildProperty("LocaleName").String = "fr-FR";
                        fr.CreateChildProperty("DisplayName").String = addon.AddonPackage.Name;

                        PropertySet it = doc.CreateChildSet("DLC.CompiledContent\\LocaleSpecificContentInfo");
                        it.CreateChildProperty("LocaleName").String = "it-IT";
                        it.CreateChildProperty("DisplayName").String = addon.AddonPackage.Name;

                        PropertySet de = doc.CreateChildSet("DLC.CompiledContent\\LocaleSpecificContentInfo");
                        de.CreateChildProperty("LocaleName").String = "de-DE";
                        de.CreateChildProperty("DisplayName").String = addon.AddonPackage.Name;

                        PropertySet es = doc.CreateChildSet("DLC.CompiledContent\\LocaleSpecificContentInfo");
                        es.CreateChildProperty("LocaleName").String = "es-ES";
                        es.CreateChildProperty("DisplayName").String = addon.AddonPackage.Name;

                        doc.Save(compiledContentPath, Format.XML);
                    }
                }

                //Record the FileLocator.config addons:
                using (XmlTextWriter xmlWriter = new XmlTextWriter(xmlFileLocatorPath, Encoding.UTF8))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("FileLocator");
                    xmlWriter.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                        
                    foreach (var addon in InstalledAddons.Where(x => x.Enabled && x.AddonPackage.IsThirdPartyAddon))
                    {
                        xmlWriter.WriteStartElement("Import");
                        xmlWriter.WriteAttributeString("Path", "", addon.AddonPackage.ID.ToString() + @"\Content\FileLocator.config");
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();
                    xmlWriter.Flush();
                }

                /// Record the information from what add-ons are currently enabled or disabled.
                using (XmlTextWriter xmlWriter = new XmlTextWriter(addonConfigurationPath, Encoding.UTF8))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("AddonConfiguration");
                    xmlWriter.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                    foreach (var addon in InstalledAddons.Where(x => x.Enabled && x.AddonPackage.ID != new ContentID(Guid.Empty)))
                    {
                        xmlWriter.WriteStartElement("EnabledAddon");
                        xmlWriter.WriteAttributeString("ContentID", "", addon.AddonPackage.ID.ToString());
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();
                    xmlWriter.Flush();
                }
            }
            catch(IOException e)
            {
                Ui(() => MessageBox.Show("Failed to enable\\disable addon(s).  Make sure Microsoft Flight is not running.  " + e.Message));
                Refresh();
            }
        }
        #endregion
    }
}
