using System.ComponentModel;

namespace AlneRa
{
    /// <summary>
    /// An add-on package found in the install or DLC folder, with whether it is enabled.
    /// </summary>
    public class InstalledAddon : INotifyPropertyChanged
    {
        bool enabled;

        public AddonPackage AddonPackage { get; set; }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Enabled"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
