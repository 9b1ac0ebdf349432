// Stand-in for the remaining Windows Installer types the custom actions use
// (Microsoft.Deployment.WindowsInstaller): the action attribute, the action's result, the message
// kind and the message record.
using System;

namespace Microsoft.Deployment.WindowsInstaller
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
    }

    public enum ActionResult
    {
        Success,
        Failure,
        NotExecuted
    }

    public enum InstallMessage
    {
        Error
    }

    public class Record
    {
        public string FormatString { get; set; }
    }
}
