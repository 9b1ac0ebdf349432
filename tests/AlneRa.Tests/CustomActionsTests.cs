/*
 * Drives the installer's custom actions directly against a Session built over TextWriter.Null,
 * setting the properties an action reads and checking the result code and the properties, files
 * and registry values it leaves. Every test instance gets its own random temp folder. SetRegistry
 * and SetLocalAppData save the old value before changing it and push the restore step onto the
 * front of undo, so Dispose replays the steps newest first and then deletes the folder. Several
 * tests call an action twice to pin down that the second run is skipped with NotExecuted or leaves
 * the same result.
 */
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace AlneRa.Tests
{
    // Each test makes its sample install in a temp folder; the registry values and the local
    // application data folder (XDG_DATA_HOME under Mono) it changes are put back afterwards.
    public class CustomActionsTests : IDisposable
    {
        /// <summary>
        /// Per-user key holding DLCBasePath, which the DLC action reads and, when the value is
        /// missing, writes back.
        /// </summary>
        const string XLive = @"Software\Classes\SOFTWARE\Microsoft\XLive";
        /// <summary>
        /// xUnit builds a new instance for every fact, so each test has its own folder, deleted
        /// recursively in Dispose.
        /// </summary>
        readonly string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        /// <summary>
        /// Its properties are the actions' inputs and outputs: tests set them by indexer before a
        /// call and read what the action stored after it.
        /// </summary>
        readonly Session session = new Session(TextWriter.Null);
        /// <summary>
        /// Each restore step is inserted at index 0, so a value changed twice in one test ends at
        /// its state from before the test.
        /// </summary>
        readonly List<Action> undo = new List<Action>();

        public void Dispose()
        {
            // Registry and environment are restored before the folder goes, so nothing is left
            // pointing into a deleted path.
            undo.ForEach(a => a());
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// A null value deletes the value instead of setting it.
        /// </summary>
        void SetRegistry(RegistryKey hive, string keyName, string name, string value)
        {
            // CreateSubKey opens the key writable and creates it if missing, so the captured key
            // can both delete and set in the undo step.
            var key = hive.CreateSubKey(keyName);
            var old = key.GetValue(name);
            // If the value was absent before the test, undo deletes it again rather than leaving
            // the test's value behind.
            undo.Insert(0, () => { if (old == null) key.DeleteValue(name, false); else key.SetValue(name, old); });
            // DeleteValue with false does not throw when the value is already missing, e.g.
            // clearing DLCBasePath when it was never set.
            if (value == null) key.DeleteValue(name, false); else key.SetValue(name, value);
        }

        void SetLocalAppData(string folder)
        {
            // The old value may be null; SetEnvironmentVariable with null removes the variable, so
            // an unset variable is unset again afterwards.
            var old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            undo.Insert(0, () => Environment.SetEnvironmentVariable("XDG_DATA_HOME", old));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        }

        /// <summary>
        /// Creates the parent folders first so deep paths under temp can be written in one call,
        /// and returns the path for later checks.
        /// </summary>
        static string Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Path attributes of the root's direct Import children in document order; an Import
        /// without Path would give a null entry.
        /// </summary>
        static string[] Imports(string config) =>
            XDocument.Load(config).Root.Elements("Import").Select(e => (string)e.Attribute("Path")).ToArray();

        [Fact]
        public void DetermineFlightInstallLocationFollowsSteamToFlightAndGatesItsVersion()
        {
            var steam = Path.Combine(temp, "Steam");
            var flight = Path.Combine(steam, "steamapps", "common", "Microsoft Flight");
            // The manifest's installdir names the game folder under steamapps\common, which the
            // action joins to the Steam path from HKLM.
            Write(Path.Combine(steam, "steamapps", "appmanifest_203850.acf"), "\"AppState\"\n{\n\t\"installdir\"\t\t\"Microsoft Flight\"\n}\n");
            // The Flight.exe shipped beside the tests carries the file version the action accepts.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Flight.exe"), Path.Combine(Directory.CreateDirectory(flight).FullName, "Flight.exe"));
            SetRegistry(Registry.LocalMachine, @"Software\Valve\Steam", "InstallPath", steam);

            Assert.Equal(ActionResult.Success, CustomActions.DetermineFlightInstallLocation(session));
            Assert.Equal(flight, session["FLIGHTINSTALLFOLDER"]);

            // Any other file version is refused: the actions' own assembly (1.0.0.0) as Flight.exe.
            File.Copy(typeof(CustomActions).Assembly.Location, Path.Combine(flight, "Flight.exe"), true);
            Assert.Equal(ActionResult.Failure, CustomActions.DetermineFlightInstallLocation(session));
            // On refusal the property is cleared to an empty string, not left at the earlier
            // success value.
            Assert.Equal("", session["FLIGHTINSTALLFOLDER"]);
        }

        [Fact]
        public void DetermineFlightDLCLocationCreatesTheFolderUnderTheRegistryBaseOrTheDefault()
        {
            // Moves local app data under temp so the default base below lands inside the test
            // folder.
            SetLocalAppData(Path.Combine(temp, "LocalAppData"));
            SetRegistry(Registry.CurrentUser, XLive, "DLCBasePath", Path.Combine(temp, "DLC"));

            Assert.Equal(ActionResult.Success, CustomActions.DetermineFlightDLCLocation(session));
            // The DLC folder is the base plus the fixed subpath 4d5308d2\00000002, and the action
            // creates it on disk.
            Assert.Equal(Path.Combine(temp, "DLC", "4d5308d2", "00000002"), session["FLIGHTDLCFOLDER"]);
            Assert.True(Directory.Exists(session["FLIGHTDLCFOLDER"]));

            // Without the value, the default base is written back and used.
            SetRegistry(Registry.CurrentUser, XLive, "DLCBasePath", null);
            // Default base: local app data joined with Microsoft\XLive\DLC.
            var defaultBase = Path.Combine(temp, "LocalAppData", "Microsoft", "XLive", "DLC");
            Assert.Equal(ActionResult.Success, CustomActions.DetermineFlightDLCLocation(session));
            Assert.Equal(Path.Combine(defaultBase, "4d5308d2", "00000002"), session["FLIGHTDLCFOLDER"]);
            Assert.True(Directory.Exists(session["FLIGHTDLCFOLDER"]));
            // The default is persisted to the registry, so later runs read it from there.
            Assert.Equal(defaultBase, Registry.CurrentUser.OpenSubKey(XLive).GetValue("DLCBasePath"));
        }

        [Fact]
        public void CreateDefaultAddonConfigurationListsTheAddonFoldersOnce()
        {
            // Two candidate folders: only the 40-character name is expected to become an
            // EnabledAddon, the eight-digit one is not.
            Directory.CreateDirectory(Path.Combine(temp, "00000001"));
            Directory.CreateDirectory(Path.Combine(temp, "5c1d0e3b9f1d4c6a8e7f2b3a4d5e6f708192a3b4"));
            session["FLIGHTDLCFOLDER"] = temp;

            // Writes AddonConfiguration.xml directly into FLIGHTDLCFOLDER.
            Assert.Equal(ActionResult.Success, CustomActions.CreateDefaultAddonConfiguration(session));
            var config = XDocument.Load(Path.Combine(temp, "AddonConfiguration.xml"));
            Assert.Equal(new[] { "5c1d0e3b9f1d4c6a8e7f2b3a4d5e6f708192a3b4" }, config.Root.Elements("EnabledAddon").Select(e => (string)e.Attribute("ContentID")));
            // The file now exists, so a second call returns NotExecuted instead of rewriting it.
            Assert.Equal(ActionResult.NotExecuted, CustomActions.CreateDefaultAddonConfiguration(session));
        }

        [Fact]
        public void RestoreOriginalAlaskaFileLocatorConfigRemovesTheMarkedImportOnly()
        {
            // The content folder is found by its fixed name under FLIGHTDLCFOLDER; the import that
            // climbs two levels to FileLocator.config is the one to drop, Alaska.config stays.
            var config = Write(Path.Combine(temp, "a956054769629e09f0159d73dbf23b351f59b859", "Content", "FileLocator.config"),
                "<FileLocator><Import Path=\"Alaska.config\" /><Import Path=\"..\\..\\FileLocator.config\" /></FileLocator>");
            session["FLIGHTDLCFOLDER"] = temp;

            Assert.Equal(ActionResult.Success, CustomActions.RestoreOriginalAlaskaFileLocatorConfig(session));
            Assert.Equal(new[] { "Alaska.config" }, Imports(config));
        }

        [Fact]
        public void UpdateFileLocatorConfigImportsTheAddonConfigOnceAndKeepsABackup()
        {
            const string original = "<FileLocator><MappingEntry LocationType=\"Zip\" PhysicalLocation=\"Core.pak\" VirtualPath=\"Core\" /></FileLocator>";
            var config = Write(Path.Combine(temp, "Flight", "FileLocator.config"), original);
            session["FLIGHTINSTALLFOLDER"] = Path.Combine(temp, "Flight");
            session["FLIGHTDLCFOLDER"] = Path.Combine(temp, "DLC", "4d5308d2", "00000002");
            // The add-on FileLocator.config the install's config must import; the action creates
            // it.
            var dlcConfig = Path.Combine(session["FLIGHTDLCFOLDER"], "FileLocator.config");

            Assert.Equal(ActionResult.Success, CustomActions.UpdateFileLocatorConfig(session));
            // Run twice: the Import must still appear once and the backup must still hold the
            // original text, not the once-updated file.
            Assert.Equal(ActionResult.Success, CustomActions.UpdateFileLocatorConfig(session));
            // The MappingEntry is no Import, so the only Path listed is the added one.
            Assert.Equal(new[] { dlcConfig }, Imports(config));
            Assert.True(File.Exists(dlcConfig));
            // The backup sits beside the config as config + ".backup".
            Assert.Equal(original, File.ReadAllText(config + ".backup"));
        }

        [Fact]
        public void RestoreFileLocatorConfigUndoesTheUpdate()
        {
            const string original = "<FileLocator />";
            var config = Write(Path.Combine(temp, "Flight", "FileLocator.config"), original);
            session["FLIGHTINSTALLFOLDER"] = Path.Combine(temp, "Flight");
            session["FLIGHTDLCFOLDER"] = Path.Combine(temp, "DLC");
            // Its result is not checked; the call only produces the update and backup that Restore
            // consumes.
            CustomActions.UpdateFileLocatorConfig(session);

            Assert.Equal(ActionResult.Success, CustomActions.RestoreFileLocatorConfig(session));
            // Restore puts back the exact original text and deletes the backup.
            Assert.Equal(original, File.ReadAllText(config));
            Assert.False(File.Exists(config + ".backup"));
        }

        [Fact]
        public void BackupPlayerProfilesCopiesThePlayersFolderOnce()
        {
            // Local app data is temp itself, so the profiles live at
            // temp\Microsoft\Flight\Players.
            SetLocalAppData(temp);
            var profile = Write(Path.Combine(temp, "Microsoft", "Flight", "Players", "Pilot", "Profile.xml"), "first");
            // The backup is the Players tree copied to Players_Backup beside it.
            var backup = Path.Combine(temp, "Microsoft", "Flight", "Players_Backup", "Pilot", "Profile.xml");

            Assert.Equal(ActionResult.Success, CustomActions.BackupPlayerProfiles(session));
            File.WriteAllText(profile, "second");
            // The backup folder now exists, so the second call is NotExecuted and the backup keeps
            // the first text instead of the changed profile.
            Assert.Equal(ActionResult.NotExecuted, CustomActions.BackupPlayerProfiles(session));
            Assert.Equal("first", File.ReadAllText(backup));
        }

        [Fact]
        public void ConfigureAlneRaFailsWithoutConfiguratorAndTheErrorIsReported()
        {
            // INSTALLFOLDER is the empty temp folder, so no configurator can be found there.
            session["INSTALLFOLDER"] = temp;

            // The failure escapes as a Win32Exception instead of coming back as
            // ActionResult.Failure.
            Assert.Throws<Win32Exception>(() => CustomActions.ConfigureAlneRa(session));
            // Reporting the error still succeeds on the same session after that failure.
            Assert.Equal(ActionResult.Success, CustomActions.ReportInstallError(session));
        }
    }
}
