// Stand-in for the Windows service control manager (System.ServiceProcess.ServiceController),
// which has no host here. It stands in the caller's namespace, so it takes the place of the
// framework class by name lookup: compiled with TRAYICON into the tray, without into the
// console. The monitoring engine service, by its service name or its display name, is the
// bin\SIMonitor.exe process of the install folder: Running while it runs, Start launches it,
// Stop ends it.
using System;
using System.Diagnostics;
using System.ServiceProcess;
using ServerInspector;

#if TRAYICON
namespace TrayIcon
#else
namespace ServerInspector
#endif
{
    class ServiceController : IDisposable
    {
        private const string EngineProcess = "SIMonitor";

        private static string EnginePath()
        {
            return (SICore.getBasePath() + "bin\\" + EngineProcess + ".exe").Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The engine's processes; under Mono a program runs as "mono", so its command line
        /// tells which one it is: the engine of this install folder, or one started by a path
        /// relative to its working folder.
        /// </summary>
        private static Process[] EngineProcesses()
        {
            System.Collections.Generic.List<Process> found = new System.Collections.Generic.List<Process>(Process.GetProcessesByName(EngineProcess));
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    if (!process.ProcessName.StartsWith("mono"))
                        continue;
                    foreach (string argument in System.IO.File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0'))
                    {
                        string program = argument.Replace('\\', '/');
                        if (System.IO.Path.GetFileName(program).ToLower() == EngineProcess.ToLower() + ".exe" &&
                            (!System.IO.Path.IsPathRooted(program) || program.ToLower() == EnginePath().ToLower()))
                        {
                            found.Add(process);
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return found.ToArray();
        }

        public ServiceController(string name)
        {
            if (name != "SIEngine" && name != "Server Inspector Monitoring Engine")
                throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
        }

        public ServiceControllerStatus Status
        {
            get { return EngineProcesses().Length > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        public bool CanStop
        {
            get { return Status == ServiceControllerStatus.Running; }
        }

        public void Start()
        {
            if (Status == ServiceControllerStatus.Running)
                throw new InvalidOperationException("The service is already running.");
            ProcessStartInfo info = new ProcessStartInfo(EnginePath());
            info.UseShellExecute = false;
            Process.Start(info);
        }

        public void Stop()
        {
            foreach (Process process in EngineProcesses())
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now > end)
                    throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
                System.Threading.Thread.Sleep(250);
            }
        }

        public void Dispose()
        {
        }
    }
}
