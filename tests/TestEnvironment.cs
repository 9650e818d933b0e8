using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServerInspector.Tests
{
    /// <summary>
    /// Points the data folder (XDG_DATA_HOME) and the registry (MONO_REGISTRY_PATH) of this test
    /// process, and of the programs it starts, at folders of its own.
    /// </summary>
    static class TestEnvironment
    {
        public static readonly string Root = FindRoot();
        public static readonly string RegistryPath = Path.Combine(Path.GetTempPath(), "si-tests-" + Guid.NewGuid().ToString("N"), "registry");

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryPath);
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Directory.Build.props")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        /// <summary>A fresh, empty data folder; returns its path as SICore gives it.</summary>
        public static string NewDataFolder()
        {
            string home = Path.Combine(Path.GetDirectoryName(RegistryPath), "data-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            return SICore.GetLocalApplicationDataDirectory();
        }

        /// <summary>Sets the install folder (registry value AppPath) that the programs read.</summary>
        public static void SetAppPath(string path)
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\TALTANOR GmbH\\Server Inspector"))
            {
                key.SetValue("AppPath", path);
            }
        }

        /// <summary>Runs a program of the suite's bin folder under Mono and waits for it.</summary>
        public static Process StartProgram(string exe, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "bin", exe) + "\" " + arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            return Process.Start(info);
        }
    }
}
