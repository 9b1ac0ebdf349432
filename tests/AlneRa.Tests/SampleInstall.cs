using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// The add-on and asset singletons read the sample install's location from the registry once per
// process, and the installer's tests write the same values: test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlneRa.Tests
{
    /// <summary>
    /// A copy of the sample install (sim/ beside the tests, laid out from stubs/sim) in a temp
    /// folder, with the registry values Configurator reads pointed at it. Touch Folder before the
    /// first DLCManager, FileLocator or Configurator call.
    /// </summary>
    static class SampleInstall
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "alnera-sim-" + Guid.NewGuid().ToString("N"));

        public static string InstallFolder => Path.Combine(Folder, "Flight");
        public static string AddonFolder => Path.Combine(Folder, "XLive", "4d5308d2", "00000002");

        static SampleInstall()
        {
            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sim");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(Folder, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Registry.LocalMachine.CreateSubKey("Software\\Wow6432Node\\Microsoft\\Microsoft Flight").SetValue("InstallPath", InstallFolder);
            Registry.CurrentUser.CreateSubKey("Software\\Classes\\SOFTWARE\\Microsoft\\XLive").SetValue("DLCBasePath", Path.Combine(Folder, "XLive"));
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Directory.Delete(Folder, true);
        }
    }
}
