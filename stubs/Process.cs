// Stand-in for the Windows shell's opening of a document, which the report wizard asks for with
// Process.Start(file): Mono 6.8 does not hand a document to the desktop (it throws "Access
// denied"). A class of the framework's name in the wizard's namespace takes the place of
// System.Diagnostics.Process by C# name lookup, so the caller stays as it is: a document goes to
// the desktop's opener (xdg-open), a program with arguments is started as the framework starts it,
// its quoted path with `\` separators read as this system's path.
using System.Diagnostics;
using System.IO;

namespace ReportWizard
{
    public class Process : System.Diagnostics.Process
    {
        /// <summary>
        /// Opens a document with the program the desktop has for its type.
        /// </summary>
        public static new Process Start(string fileName)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdg-open", "\"" + fileName.Replace('\\', '/') + "\"");
            info.UseShellExecute = false;
            return Run(info);
        }

        public static new Process Start(string fileName, string arguments)
        {
            return Run(new ProcessStartInfo(fileName.Trim('"').Replace('\\', Path.DirectorySeparatorChar), arguments));
        }

        private static Process Run(ProcessStartInfo info)
        {
            Process process = new Process();
            process.StartInfo = info;
            process.Start();
            return process;
        }
    }
}
