// Stand-in for Windows Installer's session (Microsoft.Deployment.WindowsInstaller), which is the
// maker's own and not on this machine. Only what the custom actions call: properties by name, Log
// and Message. The host that runs the actions (the example, a test) makes the session; an unset
// property reads as "", as in the installer.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class Session
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        private readonly TextWriter log;

        public Session(TextWriter log)
        {
            this.log = log;
        }

        public string this[string property]
        {
            get { return properties.TryGetValue(property, out var value) ? value : ""; }
            set { properties[property] = value ?? ""; }
        }

        public void Log(string msg)
        {
            log.WriteLine(msg);
        }

        public void Message(InstallMessage messageType, Record record)
        {
            log.WriteLine("{0}: {1}", messageType, record.FormatString);
        }
    }
}
