using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace AlneRa
{
    public enum FlightConfiguration
    {
        Store,
        TestConfig,
        Special
    }

    /// <summary>
    /// Where the simulator is installed and where its DLC lives, read from the registry values the
    /// installer reads (see CustomActions.DetermineFlightInstallLocation and
    /// DetermineFlightDLCLocation).
    /// </summary>
    public class Configurator : INotifyPropertyChanged
    {
        /// <summary>
        /// Lazy builds the instance once and thread-safely on first use, so the registry reads
        /// happen once, whichever of Instance or GetInstanceAsync comes first.
        /// </summary>
        private static readonly Lazy<Configurator> instance = new Lazy<Configurator>(() => new Configurator());

        FlightConfiguration activeFlightConfiguration = FlightConfiguration.Store;

        private Configurator()
        {
            // The 32-bit registry view is tried before the native path; FlightInstallFolder stays
            // null when neither value exists.
            FlightInstallFolder = ReadValue(Registry.LocalMachine, "Software\\Wow6432Node\\Microsoft\\Microsoft Flight", "InstallPath")
                ?? ReadValue(Registry.LocalMachine, "Software\\Microsoft\\Microsoft Flight", "InstallPath");

            var dlcBasePath = ReadValue(Registry.CurrentUser, "Software\\Classes\\SOFTWARE\\Microsoft\\XLive", "DLCBasePath");
            // FlightDLCFolder stays null when the value is missing or empty.
            if (!String.IsNullOrEmpty(dlcBasePath))
            {
                FlightDLCFolder = Path.Combine(dlcBasePath, "4d5308d2", "00000002");
            }
        }

        public static Configurator Instance
        {
            get
            {
                return instance.Value;
            }
        }

        /// <summary>
        /// Does the first, registry-reading construction on a thread-pool thread, so a UI caller
        /// can await it.
        /// </summary>
        public static Task<Configurator> GetInstanceAsync()
        {
            return Task.Run(() => instance.Value);
        }

        public string FlightInstallFolder { get; private set; }

        public string FlightDLCFolder { get; private set; }

        public FlightConfiguration ActiveFlightConfiguration
        {
            get
            {
                return activeFlightConfiguration;
            }
            set
            {
                activeFlightConfiguration = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ActiveFlightConfiguration"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private static string ReadValue(RegistryKey root, string keyName, string valueName)
        {
            using (var key = root.OpenSubKey(keyName))
            {
                // A missing key or missing value gives null rather than an exception.
                return key?.GetValue(valueName)?.ToString();
            }
        }
    }
}
