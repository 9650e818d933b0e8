using System;
using System.IO;

namespace ServerInspector
{
    /// <summary>
    /// The files the notifications and the web output read from the data folder.
    /// </summary>
    public static partial class SICore
    {
        private static readonly object DefaultFilesLock = new object();
        private static string DefaultFilesCopied = string.Empty;

        /// <summary>
        /// Gives the data folder the files that ship in the install folder, the message templates
        /// (config\MessageTemplates) and the mobile page (misc\mobile), where it lacks them;
        /// files already there, perhaps edited, stay. Done once per data and install folder; it
        /// never throws and writes no debug log, which would come back here.
        /// </summary>
        private static void CopyDefaultFiles(string dataDir)
        {
            string basePath = getBasePath().Replace('\\', Path.DirectorySeparatorChar);
            lock (DefaultFilesLock)
            {
                if (basePath == string.Empty || DefaultFilesCopied == dataDir + "|" + basePath)
                    return;
                DefaultFilesCopied = dataDir + "|" + basePath;
                foreach (string[] folder in new[] { new[] { "config", "MessageTemplates" }, new[] { "misc", "mobile" } })
                {
                    try
                    {
                        string source = Path.Combine(basePath, folder[0], folder[1]);
                        string target = Path.Combine(dataDir, folder[0], folder[1]);
                        if (!Directory.Exists(source))
                            continue;
                        Directory.CreateDirectory(target);
                        foreach (string file in Directory.GetFiles(source))
                        {
                            if (!File.Exists(Path.Combine(target, Path.GetFileName(file))))
                                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
