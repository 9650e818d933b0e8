/*
 * Starts an executable under an install folder read from the local-machine registry. Main asks
 * getBasePath for the folder, which opens the key path chosen by GetRegistryRootKey; that choice
 * depends on which of two registry locations Is64BitOs finds.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;

namespace StartManager
{
    class Program
    {

        public static bool Is64BitOs()
        {
            // Stays false if the plain key exists, even when the Wow6432Node key also exists; it
            // becomes true only when the plain key is missing and the Wow6432Node key is present.
            bool is64BitOs = false;
            try
            {
                RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\TALTANOR GmbH\\Server Inspector", false);
                if (regKey != null)
                {
                    regKey.Close();
                }
                else
                {
                    RegistryKey regKey64Bit = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\TALTANOR GmbH\\Server Inspector", false);
                    if (regKey64Bit != null)
                    {
                        is64BitOs = true;
                        regKey64Bit.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return is64BitOs;
        }

        public static string GetRegistryRootKey()
        {
            if (Is64BitOs())
            {
                return "SOFTWARE\\Wow6432Node\\TALTANOR GmbH\\Server Inspector";
            }
            else
            {
                return "SOFTWARE\\TALTANOR GmbH\\Server Inspector";
            }
        }

        public static string getBasePath()
        {
            string srcDir = string.Empty;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(GetRegistryRootKey(), false); ;

                if (key != null)
                {
                    srcDir = key.GetValue("AppPath").ToString();
                    // Appends a trailing backslash so the relative path joins as a subfolder, e.g.
                    // C:\App becomes C:\App\.
                    if (!srcDir.EndsWith(@"\"))
                        srcDir += @"\";
                }

                key.Close();
            }
            catch (Exception ex)
            {
            }

            // Every exception is swallowed, so an unreadable key or value yields an empty string.
            return srcDir;
        }

        static void Main(string[] args)
        {
            // Each backslash becomes the platform's directory separator, so on Windows the path is
            // unchanged.
            Process.Start((getBasePath() + @"\bin\ServerInspector.exe").Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }
    }
}
