/*
 * Holds application-wide constants: version strings for the inspector, the ServerInspector major
 * and minor parts, an update interval value and an encryption password string.
 */
using System.Net.Sockets;
using System.Net.Security;
using Microsoft.Win32; 

namespace ServerInspector
{
    public static class Const
    {
        public const string DORNERELInspectorVersion = "3.0.3";
        public const string ServerInspectorMajorVersion = "3.3";
        public const string ServerInspectorMinorVersion = "4";
        public const int AppUpdateInterval = 2;
        public const string EncryptPW = "<ENCRYPTION_PASSWORD>";
    }
}
