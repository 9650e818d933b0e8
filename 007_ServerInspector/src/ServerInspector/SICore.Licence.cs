using System;
using Microsoft.Win32;

namespace ServerInspector
{
    /// <summary>
    /// The licence members. The key is read from the product's registry key and checked by
    /// Licensing.ValidateKey; no demo date is stored anywhere, so the demo is never valid and
    /// without a key the code's own one-server limit applies.
    /// </summary>
    public static partial class SICore
    {
        public static string getLicenseKey()
        {
            return GetRegistryValue("LicenseKey");
        }

        public static string getLicenseUsername()
        {
            return GetRegistryValue("LicenseUsername");
        }

        public static bool IsDemoValid()
        {
            DateTime? expiration = GetDemoExpirationDate();
            return expiration != null && expiration.Value > DateTime.Now;
        }

        public static DateTime? GetDemoExpirationDate()
        {
            return null;
        }

        /// <summary>
        /// Makes the product's registry key where it is missing; changes nothing in it.
        /// </summary>
        public static void CreateLicenseRegistryKey()
        {
            try
            {
                Registry.LocalMachine.CreateSubKey(GetRegistryRootKey()).Close();
            }
            catch (Exception ex)
            {
                WriteDebugLog("CreateLicenseRegistryKey - ", ex);
            }
        }

        /// <summary>
        /// The number of servers the installed key licenses for the given version; 0 when the
        /// key is refused.
        /// </summary>
        public static int GetLicenseClients(string version)
        {
            string check, keyVersion, domain;
            int serverCount;
            DateTime? expiration;
            if (Licensing.ValidateKey(getLicenseKey(), out check, out keyVersion, out serverCount, out expiration, out domain) && keyVersion == version)
                return serverCount;
            return 0;
        }

        public static bool IsLicenseValid(string key, string username)
        {
            string check, version, domain;
            int serverCount;
            DateTime? expiration;
            return Licensing.ValidateKey(key, out check, out version, out serverCount, out expiration, out domain);
        }

        /// <summary>
        /// The kind of key (0 to 3, 3 without a check limit); -1 for a key that is refused.
        /// </summary>
        public static int GetKeyType(string key)
        {
            return IsLicenseValid(key, getLicenseUsername()) ? 3 : -1;
        }

        /// <summary>
        /// The number of checks configured on all servers.
        /// </summary>
        public static int GetCheckCount()
        {
            Servers servers = new Servers();
            servers.Read();
            int count = 0;
            foreach (Server server in servers.ServerList)
            {
                count += server.Resources.Count;
            }
            return count;
        }
    }
}
