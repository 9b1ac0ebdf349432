// Stand-in for the installer toolkit's cabinet reader (Microsoft.Deployment.Compression.Cab.CabInfo),
// which is the maker's own and not served. Only the members DLCManager calls; it hands the work on
// to Debian's cabextract command.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Microsoft.Deployment.Compression.Cab
{
    public class CabFileInfo
    {
        public string Path { get; set; }
        public string Name { get; set; }
    }

    public class CabInfo
    {
        readonly string cabPath;

        public CabInfo(string path)
        {
            cabPath = path;
        }

        public IList<CabFileInfo> GetFiles()
        {
            // "cabextract -l" prints a table ending in "size | date time | name" rows.
            var rows = Run("-l", null).Split('\n').SkipWhile(l => !l.StartsWith("-----")).Skip(1);
            return rows.Select(l => l.Split('|')).Where(c => c.Length == 3).Select(c => c[2].Trim().Replace('/', '\\'))
                .Select(n => new CabFileInfo { Path = n.Contains('\\') ? n.Substring(0, n.LastIndexOf('\\')) : null, Name = n.Substring(n.LastIndexOf('\\') + 1) })
                .ToList();
        }

        public void UnpackFile(string fileName, string destFileName)
        {
            var folder = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName())).FullName;
            Run("-F \"" + fileName + "\"", folder);
            File.Copy(System.IO.Path.Combine(folder, fileName), destFileName, true);
            Directory.Delete(folder, true);
        }

        public void Unpack(string destDirectory)
        {
            Run("", destDirectory);
        }

        /// <summary>
        /// Each member here runs the cabextract command and turns a nonzero exit into an
        /// IOException, unlike the library's CabInfo, which reads the cabinet in process through
        /// the Windows cabinet functions.
        /// </summary>
        string Run(string arguments, string destDirectory)
        {
            var psi = new ProcessStartInfo("cabextract", arguments + (destDirectory != null ? " -d \"" + destDirectory + "\" " : " ") + "\"" + cabPath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var p = Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new IOException("cabextract failed on " + cabPath);
                return output;
            }
        }
    }
}
