/*
 * User-scoped application setting that stores the chosen output texture format, defaults to
 * Original, and casts values from the settings store.
 */
using System.Configuration;

namespace AlneRa
{
    internal class NewContentSettings : ApplicationSettingsBase
    {
        [UserScopedSetting()]
        [DefaultSettingValue("Original")]
        public OutputTextureFormat OutputTextureFormat
        {
            get
            {
                return ((OutputTextureFormat)(this["OutputTextureFormat"]));
            }
            set
            {
                this["OutputTextureFormat"] = value;
            }
        }
    }
}
