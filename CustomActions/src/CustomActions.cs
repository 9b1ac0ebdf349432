/*
 * Windows Installer custom actions that find a Flight game install and its DLC folder, then change
 * or restore the game's configuration files. DetermineFlightInstallLocation and
 * DetermineFlightDLCLocation set the session properties FLIGHTINSTALLFOLDER and FLIGHTDLCFOLDER.
 * CreateDefaultAddonConfiguration, RestoreOriginalAlaskaFileLocatorConfig, UpdateFileLocatorConfig
 * and RestoreFileLocatorConfig build their paths from those properties, so the two locating
 * actions must run first. UpdateFileLocatorConfig adds an Import of the DLC FileLocator.config
 * into the game's FileLocator.config and keeps a .backup copy when it appends a new element.
 * RestoreFileLocatorConfig undoes this by restoring that backup or by removing the matching
 * Import.
 */
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace AlneRa
{
    /// <summary>
    /// Holds the static custom actions. They log through session.Log, and where they fail on
    /// purpose they show an InstallMessage.Error record before returning Failure.
    /// </summary>
    public class CustomActions
    {
        [CustomAction]
        public static ActionResult DetermineFlightInstallLocation(Session session)
        {
            // steamPath comes from the Steam registry keys. flightPath is the candidate game
            // folder, and each later fallback runs only while it lacks Flight.exe.
            string steamPath = null;
            string flightPath = null;

            try
            {
                session.Log("Looking for location of Flight.exe in HKLM\\Software\\Valve\\Steam\\InstallPath...");

                // When the key is absent, OpenSubKey returns null and this line throws. When
                // InstallPath is absent, GetValue returns null and the ToString below throws.
                // Either way the catch leaves steamPath null.
                var value = Registry.LocalMachine.OpenSubKey("Software\\Valve\\Steam").GetValue("InstallPath");

                steamPath = value.ToString();

                session.Log(String.Format("Possible location found at {0}", steamPath));
            }
            catch(Exception ex)
            {
                session.Log("Registry key not found");
            }

            // The Wow6432Node view is tried only when the first lookup gave nothing or gave a
            // folder that does not exist.
            if (String.IsNullOrEmpty(steamPath) ||
                !Directory.Exists(steamPath))
            {
                try
                {
                    session.Log("Looking for location of Flight.exe in HKLM\\Software\\Wow6432Node\\Valve\\Steam\\InstallPath...");

                    var value = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\Valve\\Steam").GetValue("InstallPath");

                    steamPath = value.ToString();

                    session.Log(String.Format("Possible location found at {0}", steamPath));
                }
                catch (Exception ex)
                {
                    session.Log("Registry key not found");
                }
            }

            if (!String.IsNullOrEmpty(steamPath))
            {
                // Find location of steam folder with Flight
                string steamManifestPath = Path.Combine(steamPath, "steamapps", "appmanifest_203850.acf");

                session.Log(String.Format("Looking for location of Flight.exe in {0}...", steamManifestPath));

                try
                {
                    // The manifest is scanned twice. The first pass looks for appinstalldir, which
                    // is taken as a full path. The second looks for installdir, which is a folder
                    // name under steamapps\common.
                    using (StreamReader file = new StreamReader(steamManifestPath))
                    {
                        while (!file.EndOfStream)
                        {
                            var line = file.ReadLine();

                            // Example: the line "appinstalldir"  "C:\\Games\\Flight" captures
                            // C:\\Games\\Flight. The Replace below turns each doubled backslash
                            // into one, giving C:\Games\Flight.
                            string regexPattern = "\"appinstalldir\"\\s+\"(?<InstallPath>.+)\"";

                            Match match = Regex.Match(line, regexPattern, RegexOptions.IgnoreCase);

                            // Only the first matching line is used, because of the break.
                            if (match != null && match.Success)
                            {
                                flightPath = match.Groups["InstallPath"].Value.Replace("\\\\", "\\");
                                break;
                            }
                        }

                        // If we don't find flight by 'appinstalldir', then check 'installdir'
                        if (String.IsNullOrEmpty(flightPath) || 
                            !File.Exists(Path.Combine(flightPath, "Flight.exe")))
                        {
                            // Rewind the file to the beginning
                            file.BaseStream.Seek(0, SeekOrigin.Begin);
                            // Seeking the base stream alone is not enough, because the reader
                            // would still hand out text it had already buffered. Discarding that
                            // buffer makes the second pass start from the first line.
                            file.DiscardBufferedData();
                            
                            while (!file.EndOfStream)
                            {
                                var line = file.ReadLine();

                                string regexPattern = "\"installdir\"\\s+\"(?<InstallPath>.+)\"";

                                Match match = Regex.Match(line, regexPattern, RegexOptions.IgnoreCase);

                                if (match != null && match.Success)
                                {
                                    // Example: installdir "Flight" gives
                                    // <steamPath>\steamapps\common\Flight.
                                    flightPath = Path.Combine(steamPath, "steamapps", "common", match.Groups["InstallPath"].Value.Replace("\\\\", "\\"));
                                    break;
                                }
                            }
                        }

                        // If not found by manifest, fallback to default install path
                        if (String.IsNullOrEmpty(flightPath) ||
                            !File.Exists(Path.Combine(flightPath, "Flight.exe")))
                        {
                            // This default is assigned without checking it, so the Flight.exe test
                            // before the registry fallbacks decides whether it is kept.
                            flightPath = Path.Combine(steamPath, "steamapps", "common", "microsoft flight");
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Any read error, including a missing manifest, keeps whatever flightPath was
                    // set so far and falls through to the game registry keys.
                    session.Log("File could not be read");
                }
            }

            // The two game-specific registry keys are the last fallbacks. The 32-bit view is tried
            // first here, and each key is read only while no folder with Flight.exe is known.
            if (String.IsNullOrEmpty(flightPath) || !File.Exists(Path.Combine(flightPath, "Flight.exe")))
            {
                try
                {
                    session.Log("Looking for location of Flight.exe in HKLM\\Software\\Wow6432Node\\Microsoft\\Microsoft Flight\\InstallPath...");
                    flightPath = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\Microsoft\\Microsoft Flight").GetValue("InstallPath").ToString();
                    session.Log(String.Format("Possible location found at {0}", flightPath));
                }
                catch (Exception ex)
                {
                    session.Log("Registry key not found");
                }
            }

            if (String.IsNullOrEmpty(flightPath) || !File.Exists(Path.Combine(flightPath, "Flight.exe")))
            {
                try
                {
                    session.Log("Looking for location of Flight.exe in HKLM\\Software\\Microsoft\\Microsoft Flight\\InstallPath...");
                    flightPath = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Microsoft Flight").GetValue("InstallPath").ToString();
                    session.Log(String.Format("Possible location found at {0}", flightPath));
                }
                catch (Exception ex)
                {
                    session.Log("Registry key not found");
                }
            }

            // Cleared before the checks, so every failing return leaves the property empty.
            session["FLIGHTINSTALLFOLDER"] = "";

            // Ensure the required version 1.1.1.33063 is installed
            if (!String.IsNullOrEmpty(flightPath) && File.Exists(Path.Combine(flightPath, "Flight.exe")))
            {
                var flightVersion = FileVersionInfo.GetVersionInfo(Path.Combine(flightPath, "Flight.exe"));

                // All four version parts must match exactly. Example: 1.1.1.33064 or 1.1.0.33063
                // fails the action.
                if (flightVersion.FileMajorPart != 1 ||
                    flightVersion.FileMinorPart != 1 ||
                    flightVersion.FileBuildPart != 1 ||
                    flightVersion.FilePrivatePart != 33063)
                {
                    var message = String.Format("Flight.exe was found, but it was the incorrect version.  Version found was {0}, but 1.1.1.33063 is required", flightVersion.FileVersion);
                    // Setting FormatString on the Record shows the text as an installer error
                    // message, not just as a log entry.
                    session.Message(InstallMessage.Error, new Record() { FormatString = message });
                    session.Log(message);

                    return ActionResult.Failure;
                }

                session.Log("Flight.exe was found at '" + flightPath + "'");
                // Set only after the version check passes. The later actions append
                // FileLocator.config to this folder.
                session["FLIGHTINSTALLFOLDER"] = flightPath;

                return ActionResult.Success;
            }
            else
            {
                var message = "Installation Failed.  Couldn't detect the location of Flight.exe.  Make sure Flight is installed.  You can find instructions on how to do that here: http://www.fsdeveloper.com/forum/threads/alnera.431166/";

                session.Message(InstallMessage.Error, new Record() { FormatString = message });
                session.Log(message);

                return ActionResult.Failure;
            }
        }

        [CustomAction]
        public static ActionResult DetermineFlightDLCLocation(Session session)
        {
            string dlcPath = null;

            try
            {
                // Reads DLCBasePath from the per-user XLive key and appends the fixed subfolders
                // 4d5308d2\00000002.
                dlcPath = Registry.CurrentUser.OpenSubKey("Software\\Classes\\SOFTWARE\\Microsoft\\XLive").GetValue("DLCBasePath").ToString();

                // An empty value leaves dlcPath empty, which fails below without trying the
                // default.
                if (!String.IsNullOrEmpty(dlcPath))
                {
                    dlcPath = Path.Combine(dlcPath, "4d5308d2", "00000002");
                }
            }
            catch (Exception ex)
            {
                // When the key or value is missing, a default base under
                // LocalApplicationData\Microsoft\XLive\DLC is written into the registry, so the
                // value exists on later runs. The same subfolders are then appended.
                try
                {
                    var defaultDlcPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "XLive", "DLC");
                    // CreateSubKey opens the key if it exists and creates it otherwise.
                    Registry.CurrentUser.CreateSubKey("Software\\Classes\\SOFTWARE\\Microsoft\\XLive", RegistryKeyPermissionCheck.ReadWriteSubTree)
                        .SetValue("DLCBasePath", defaultDlcPath);

                    dlcPath = Path.Combine(defaultDlcPath, "4d5308d2", "00000002");
                }
                catch(Exception ex2)
                {
                    // If writing fails, dlcPath stays null and the action returns Failure below.
                    session.Log("Failed to set default DLCBasePath value: " + ex2.Message);
                }
            }

            session["FLIGHTDLCFOLDER"] = "";

            if (!String.IsNullOrEmpty(dlcPath))
            {
                session.Log("Flight DLC was found at '" + dlcPath + "'");

                // A missing DLC folder is created empty, so the actions that later write into it
                // have a directory.
                if (!Directory.Exists(dlcPath))
                {
                    try
                    {
                        Directory.CreateDirectory(dlcPath);
                    }
                    catch (Exception ex)
                    {
                        var message = String.Format("Installation Failed.  Couldn't create an empty DLC path at {0}: {1}", dlcPath, ex.Message);

                        session.Message(InstallMessage.Error, new Record() { FormatString = message });
                        session.Log(message);

                        return ActionResult.Failure;
                    }
                }

                session["FLIGHTDLCFOLDER"] = dlcPath;

                return ActionResult.Success;
            }
            else
            {
                var message = "Installation Failed.  Couldn't detect the location of Flight DLC.  Make sure there is a valid value for registry key HKCU\\Software\\Classes\\SOFTWARE\\Microsoft\\XLive string:DLCBasePath";

                session.Message(InstallMessage.Error, new Record() { FormatString = message });
                session.Log(message);

                return ActionResult.Failure;
            }
        }

        [CustomAction]
        public static ActionResult CreateDefaultAddonConfiguration(Session session)
        {
            // Check if config exists
            string addonConfigPath = Path.Combine(session["FLIGHTDLCFOLDER"], "AddonConfiguration.xml");

            // An existing AddonConfiguration.xml is left unchanged, and the action reports
            // NotExecuted.
            if (File.Exists(addonConfigPath))
            {
                session.Log("Skipping creating AddonConfiguration, because it already exists");
                return ActionResult.NotExecuted;
            }

            if (!Directory.Exists(session["FLIGHTDLCFOLDER"]))
            {
                Directory.CreateDirectory(session["FLIGHTDLCFOLDER"]);
            }

            // GetFileNameWithoutExtension returns each subfolder's last name segment, minus any
            // text after its final dot.
            var dirs = Directory.GetDirectories(session["FLIGHTDLCFOLDER"]).Select(x => Path.GetFileNameWithoutExtension(x));

            List<string> addons = new List<string>();

            // Don't add default content (core world files)
            foreach (var dir in dirs)
            {
                // Folder names starting with 0000 are left out. Example: 0000ABCD is skipped and
                // ABCD0000 is listed.
                if (!dir.StartsWith("0000"))
                {
                    addons.Add(dir);
                }
            }
            
            // Write to AddonConfiguration.xml
            using (XmlTextWriter writer = new XmlTextWriter(addonConfigPath, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;

                writer.WriteStartDocument();

                writer.WriteStartElement("AddonConfiguration");

                // The xsi namespace is written as a literal attribute on the root.
                writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                foreach (var addon in addons)
                {
                    writer.WriteStartElement("EnabledAddon");

                    // The empty namespace argument leaves ContentID unqualified. Each listed
                    // folder yields one element, such as <EnabledAddon ContentID="ABCD0000" />.
                    // With no folders the root element is written empty.
                    writer.WriteAttributeString("ContentID", "", addon);

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                writer.WriteEndDocument();

                writer.Flush();
            }

            session.Log("Created default AddonConfiguration");

            return ActionResult.Success;
        }

        [CustomAction]
        public static ActionResult RestoreOriginalAlaskaFileLocatorConfig(Session session)
        {
            // If Alaska DLC is installed, make sure the original FileLocator.config
            // is restored so that Flight doesn't flip out
            var alaskaDlcFileLocatorPath = Path.Combine(session["FLIGHTDLCFOLDER"], "a956054769629e09f0159d73dbf23b351f59b859", "Content", "FileLocator.config");

            // The fixed folder name is used as it stands. When its FileLocator.config is absent,
            // nothing is changed and the action reports NotExecuted.
            if (File.Exists(alaskaDlcFileLocatorPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(alaskaDlcFileLocatorPath);

                bool foundBackup = false;
                XmlNode importNode = null;

                // Selects the Path attributes of Import elements directly under the root
                // FileLocator element.
                var importNodes = doc.SelectNodes("FileLocator/Import/@Path");

                foreach (XmlNode node in importNodes)
                {
                    // An Import pointing to ..\..\FileLocator.config, compared without regard to
                    // case, marks the file as changed. Only the first such Import is used.
                    if (node.Value.Equals(@"..\..\FileLocator.config", StringComparison.OrdinalIgnoreCase))
                    {
                        foundBackup = true;
                        // The selected nodes are attributes, so OwnerElement gives the Import
                        // element itself.
                        importNode = ((XmlAttribute)node).OwnerElement;
                        break;
                    }
                }

                if (foundBackup)
                {
                    // A .backup copy takes priority. It overwrites the current file and is then
                    // deleted, so it is applied only once.
                    if (File.Exists(alaskaDlcFileLocatorPath + ".backup"))
                    {
                        File.Copy(alaskaDlcFileLocatorPath + ".backup", alaskaDlcFileLocatorPath, true);
                        File.Delete(alaskaDlcFileLocatorPath + ".backup");
                    }
                    else
                    {
                        // Remove the import node
                        XmlNode root = doc.SelectSingleNode("FileLocator");

                        if (importNode != null)
                        {
                            // Only the first matching Import is removed. root exists because the
                            // XPath matched beneath it.
                            root.RemoveChild(importNode);
                        }

                        doc.Save(alaskaDlcFileLocatorPath);
                    }

                    session.Log("Restored original Alaska DLC FileLocator.config");

                    return ActionResult.Success;
                }
                else
                {
                    session.Log("Skipping restoring the original Alaska DLC FileLocator.config, because it is already in it's original state");
                    return ActionResult.NotExecuted;
                }
            }
            else
            {
                session.Log("Skipping restoring the original Alaska DLC FileLocator.config, because Alaska DLC is not installed");
                return ActionResult.NotExecuted;
            }
        }

        [CustomAction]
        public static ActionResult BackupPlayerProfiles(Session session)
        {
            // Both folders sit under LocalApplicationData\Microsoft\Flight.
            var playersFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Flight", "Players");
            var playersFolderBackupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Flight", "Players_Backup");

            // The copy runs only when Players exists and Players_Backup does not. Either a missing
            // Players folder or an existing backup returns NotExecuted.
            if (Directory.Exists(playersFolderPath) && !Directory.Exists(playersFolderBackupPath))
            {
                try
                {
                    // Make all directories in the players backup path
                    foreach (string dir in Directory.GetDirectories(playersFolderPath, "*", SearchOption.AllDirectories))
                    {
                        // Directories are created first so that every File.Copy target folder
                        // exists, and empty subfolders are kept. Replace maps the path, e.g.
                        // ...\Flight\Players\P1 becomes ...\Flight\Players_Backup\P1.
                        Directory.CreateDirectory(dir.Replace(playersFolderPath, playersFolderBackupPath));
                    }

                    // Copy all files
                    foreach (string file in Directory.GetFiles(playersFolderPath, "*.*", SearchOption.AllDirectories))
                    {
                        // Existing target files are overwritten.
                        File.Copy(file, file.Replace(playersFolderPath, playersFolderBackupPath), true);
                    }
                }
                catch (Exception ex)
                {
                    // Files copied before an exception stay on disk. Because Players_Backup then
                    // exists, a later run takes the skip branch.
                    var message = "Installation Failed.  Couldn't backup player profiles";

                    session.Message(InstallMessage.Error, new Record() { FormatString = message });
                    session.Log(message);

                    return ActionResult.Failure;
                }

                session.Log("Player profile backup complete");

                return ActionResult.Success;
            }
            else
            {
                session.Log("Player profile backup skipped because they are already backed up");

                return ActionResult.NotExecuted;
            }
        }

        [CustomAction]
        public static ActionResult UpdateFileLocatorConfig(Session session)
        {
            // Path.Combine with an empty property gives the bare file name, resolved against the
            // current directory.
            var flightFileLocatorPath = Path.Combine(session["FLIGHTINSTALLFOLDER"], "FileLocator.config");
            var flightDLCFileLocatorPath = Path.Combine(session["FLIGHTDLCFOLDER"], "FileLocator.config");

            // Get the current defined flight dlc file locator
            XmlDocument doc = new XmlDocument();
            // Load throws when the game's FileLocator.config is missing or not valid XML. No catch
            // is present, so the exception leaves the action.
            doc.Load(flightFileLocatorPath);

            var importNodes = doc.SelectNodes("FileLocator/Import/@Path");

            XmlNode importNode = null;

            foreach (XmlNode node in importNodes)
            {
                // An Import whose Path ends with 4d5308d2\00000002\FileLocator.config, compared
                // without regard to case, is taken as the DLC entry.
                if (node.Value.EndsWith(Path.Combine("4d5308d2", "00000002", "FileLocator.config"), StringComparison.OrdinalIgnoreCase))
                {
                    importNode = node;
                    break;
                }
            }

            if (importNode != null)
            {
                // Retargeting the attribute keeps the element in place, and this branch makes no
                // backup.
                importNode.Value = flightDLCFileLocatorPath;
            }
            else
            {
                // The file on disk still matches doc here. An existing backup is never
                // overwritten, so the copy kept is the file from before the first appended Import.
                if (!File.Exists(flightFileLocatorPath + ".backup"))
                {
                    File.Copy(flightFileLocatorPath, flightFileLocatorPath + ".backup", true);
                }

                importNode = doc.CreateElement("Import");

                XmlAttribute attr = doc.CreateAttribute("Path");

                attr.Value = flightDLCFileLocatorPath;

                importNode.Attributes.Append(attr);

                var root = doc.SelectSingleNode("FileLocator");

                // The new Import becomes the last child of the root FileLocator element.
                root.AppendChild(importNode);
            }
            
            // Create the new one if it doesn't exist
            if (!File.Exists(flightDLCFileLocatorPath))
            {
                // Writes a FileLocator root with no children only when the DLC file is missing, so
                // the Import always points at a loadable file. An existing DLC file is kept.
                Directory.CreateDirectory(Path.GetDirectoryName(flightDLCFileLocatorPath));

                using (XmlTextWriter writer = new XmlTextWriter(flightDLCFileLocatorPath, Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;

                    writer.WriteStartDocument();

                    writer.WriteStartElement("FileLocator");

                    writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                    writer.WriteEndElement();

                    writer.WriteEndDocument();

                    writer.Flush();
                }
            }

            // The game file is saved last, after the file it imports exists.
            doc.Save(flightFileLocatorPath);

            return ActionResult.Success;
        }
        
        [CustomAction]
        public static ActionResult RestoreFileLocatorConfig(Session session)
        {
            var flightFileLocatorPath = Path.Combine(session["FLIGHTINSTALLFOLDER"], "FileLocator.config");
            var flightDLCFileLocatorPath = Path.Combine(session["FLIGHTDLCFOLDER"], "FileLocator.config");

            // If there is a backup, just restore it, otherwise remove the toolkit entry from the import
            if (File.Exists(flightFileLocatorPath + ".backup"))
            {
                // A backup made by UpdateFileLocatorConfig replaces the file as a whole and is
                // then deleted.
                File.Copy(flightFileLocatorPath + ".backup", flightFileLocatorPath, true);
                File.Delete(flightFileLocatorPath + ".backup");

                session.Log("Restored original Flight FileLocator.config");

                return ActionResult.Success;
            }

            // Get the current defined flight dlc file locator
            XmlDocument doc = new XmlDocument();
            doc.Load(flightFileLocatorPath);

            var importNodes = doc.SelectNodes("FileLocator/Import/@Path");

            foreach (XmlNode node in importNodes)
            {
                // Without a backup, the Import is matched by the full current DLC path, compared
                // without regard to case. FLIGHTDLCFOLDER must therefore resolve to the same
                // folder used by UpdateFileLocatorConfig. Only the first match is removed.
                if (node.Value.Equals(flightDLCFileLocatorPath, StringComparison.OrdinalIgnoreCase))
                {
                    session.Log("Removing Base DLC FileLocator import from Flight FileLocator");

                    // The node is a Path attribute, so its owner Import element is what gets
                    // removed from its parent.
                    var importElement = ((XmlAttribute)node).OwnerElement;
                    importElement.ParentNode.RemoveChild(importElement);
                    doc.Save(flightFileLocatorPath);

                    return ActionResult.Success;
                }
            }

            session.Log("Skipping restoring the original Flight FileLocator.config, because it is already in it's original state");

            return ActionResult.NotExecuted;
        }

        [CustomAction]
        public static ActionResult ConfigureAlneRa(Session session)
        {
            var installFolder = session["INSTALLFOLDER"];

            // Configurator.exe is started from INSTALLFOLDER with default start settings.
            ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(installFolder, "Configurator.exe"));

            using Process p = new Process() { StartInfo = psi };

            p.Start();

            // The action blocks here until the configurator process ends.
            p.WaitForExit();

            // Any nonzero exit code fails the action with an error message.
            if (p.ExitCode != 0)
            {
                var message = "Installation Failed.  Couldn't configure AlneRa settings";

                session.Message(InstallMessage.Error, new Record() { FormatString = message });
                session.Log(message);

                return ActionResult.Failure;
            }

            return ActionResult.Success;
        }

        [CustomAction]
        public static ActionResult ReportInstallError(Session session)
        {
            return ActionResult.Success;
        }
    }
}
