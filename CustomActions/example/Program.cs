// Example: does Windows Installer's part for the custom actions. It makes a sample install in a
// folder (the argument, or a new temp folder), writes the registry values a machine with the
// simulator has, sets the properties the actions read, runs the actions in the installer's order
// and prints what they set and wrote. The registry values it changed are put back at the end.
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using System;
using System.IO;

namespace AlneRa
{
    static class Program
    {
        static readonly Session session = new Session(Console.Out);

        static void Main(string[] args)
        {
            var root = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var steam = Path.Combine(root, "Steam");
            var flight = Path.Combine(steam, "steamapps", "common", "Microsoft Flight");
            var dlcBase = Path.Combine(root, "XLive", "DLC");
            var alaska = Path.Combine(dlcBase, "4d5308d2", "00000002", "a956054769629e09f0159d73dbf23b351f59b859", "Content");
            var players = Path.Combine(root, "LocalAppData", "Microsoft", "Flight", "Players", "Player1");
            Console.WriteLine("Sample install in " + root);

            Directory.CreateDirectory(flight);
            Directory.CreateDirectory(alaska);
            Directory.CreateDirectory(players);
            File.WriteAllText(Path.Combine(steam, "steamapps", "appmanifest_203850.acf"), "\"AppState\"\n{\n\t\"appid\"\t\t\"203850\"\n\t\"installdir\"\t\t\"Microsoft Flight\"\n}\n");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Flight.exe"), Path.Combine(flight, "Flight.exe"), true);
            File.WriteAllText(Path.Combine(flight, "FileLocator.config"), "<FileLocator>\n  <MappingEntry LocationType=\"Zip\" PhysicalLocation=\"Core.pak\" VirtualPath=\"Core\" />\n</FileLocator>\n");
            File.WriteAllText(Path.Combine(alaska, "FileLocator.config"), "<FileLocator>\n  <MappingEntry LocationType=\"Zip\" PhysicalLocation=\"Alaska.pak\" VirtualPath=\"Alaska\" />\n  <Import Path=\"..\\..\\FileLocator.config\" />\n</FileLocator>\n");
            File.WriteAllText(Path.Combine(players, "Profile.xml"), "<Profile />\n");
            // The user's local application data folder (Mono reads it from XDG_DATA_HOME).
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "LocalAppData"));

            var steamKey = Registry.LocalMachine.CreateSubKey("Software\\Valve\\Steam");
            var xliveKey = Registry.CurrentUser.CreateSubKey("Software\\Classes\\SOFTWARE\\Microsoft\\XLive");
            var oldSteam = steamKey.GetValue("InstallPath");
            var oldDlc = xliveKey.GetValue("DLCBasePath");
            steamKey.SetValue("InstallPath", steam);
            xliveKey.SetValue("DLCBasePath", dlcBase);
            session["INSTALLFOLDER"] = Path.Combine(root, "AlneRa");
            Directory.CreateDirectory(session["INSTALLFOLDER"]);

            try
            {
                // The install; a failed step undoes the FileLocator.config change, if it was made, and reports.
                var updated = false;
                if (!(Run(CustomActions.DetermineFlightInstallLocation, "FLIGHTINSTALLFOLDER") &&
                      Run(CustomActions.DetermineFlightDLCLocation, "FLIGHTDLCFOLDER") &&
                      Run(CustomActions.BackupPlayerProfiles, Path.Combine(root, "LocalAppData", "Microsoft", "Flight", "Players_Backup", "Player1", "Profile.xml")) &&
                      Run(CustomActions.CreateDefaultAddonConfiguration, Path.Combine(session["FLIGHTDLCFOLDER"], "AddonConfiguration.xml")) &&
                      Run(CustomActions.RestoreOriginalAlaskaFileLocatorConfig, Path.Combine(alaska, "FileLocator.config")) &&
                      (updated = true) && Run(CustomActions.UpdateFileLocatorConfig, Path.Combine(flight, "FileLocator.config"), Path.Combine(session["FLIGHTDLCFOLDER"], "FileLocator.config")) &&
                      Run(CustomActions.ConfigureAlneRa)))
                {
                    if (updated)
                        Run(CustomActions.RestoreFileLocatorConfig, Path.Combine(flight, "FileLocator.config"));
                    Run(CustomActions.ReportInstallError);
                }
            }
            finally
            {
                Restore(steamKey, "InstallPath", oldSteam);
                Restore(xliveKey, "DLCBasePath", oldDlc);
            }
        }

        // Runs one action as the installer does (an exception fails it), then prints the
        // properties and files named.
        static bool Run(Func<Session, ActionResult> action, params string[] shown)
        {
            Console.WriteLine();
            Console.WriteLine("== " + action.Method.Name);
            ActionResult result;
            try
            {
                result = action(session);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
                result = ActionResult.Failure;
            }
            Console.WriteLine("-> " + result);
            foreach (var item in shown)
            {
                if (File.Exists(item))
                    Console.WriteLine("-- " + item + ":\n" + File.ReadAllText(item).TrimEnd());
                else
                    Console.WriteLine("-- " + item + " = " + (Path.IsPathRooted(item) ? "(no file)" : "'" + session[item] + "'"));
            }
            return result != ActionResult.Failure;
        }

        static void Restore(RegistryKey key, string name, object value)
        {
            if (value == null)
                key.DeleteValue(name, false);
            else
                key.SetValue(name, value);
        }
    }
}
