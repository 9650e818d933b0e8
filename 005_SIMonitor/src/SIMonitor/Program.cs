/*
 * Starts the monitor. When the license check passes, it makes sure a server id exists, waits the
 * configured start delay, clears the run-time alert state of every stored resource, saves it, and
 * then hands control to Worker.DoWork, which loops until stopped. When the check fails, it ends
 * every process named SISVC instead. Any exception escaping these steps is logged and Main
 * returns.
 */
using System;
using System.Threading;
using System.Security.Principal;
using ServerInspector;
using System.Diagnostics;

namespace SIMonitor
{
    class Program
    {
        static void Main(string[] args)
        {
            SICore.WriteDebugLog("Starting SIMonitor", null);
            
            try
            {
                Worker worker = new Worker();
                if (worker.IsLicenseValid())
                {
                    // An empty unique server id means none has been set yet, so one is created
                    // before monitoring starts.
                    if (SICore.GetUniqueServerId() == string.Empty)
                    {
                        SICore.SetServerId();
                    }

                    Config conf = new Config();

                    try
                    {
                        // ServiceStartDelay is taken as seconds and scaled to milliseconds, so 15
                        // becomes a 15000 ms sleep; a value that fails to convert is logged and
                        // startup continues without waiting.
                        double sleepfor = Convert.ToInt32(conf.ServiceStartDelay);
                        sleepfor *= 1000;
                        Thread.Sleep((int)sleepfor);
                    }
                    catch (Exception ex)
                    {
                        SICore.WriteDebugLog("SIMonitor Main[] - ", ex);
                    }
                    
                    //Reset der Statusvariablen
                    ServerInspector.Servers servers = new ServerInspector.Servers();
                    servers.Read();
                    for (int i = 0; i < servers.ServerList.Count; i++)
                    {
                        ServerInspector.Server server = new ServerInspector.Server();
                        server = (ServerInspector.Server)servers.ServerList[i];

                        for (int j = 0; j < server.Resources.Count; j++)
                        {
                            ServerInspector.Resource res = new ServerInspector.Resource();
                            res = (ServerInspector.Resource)server.Resources[j];

                            // Every resource starts the run with IntervalCounter 1, no alerts, no
                            // first e-mail or SMS notification marked as sent and an empty status,
                            // instead of what the last run stored.
                            res.IntervalCounter = 1;
                            res.Alerts = 0;
                            res.FirstEMailNotificationSend = false;
                            res.FirstSMSNotificationSend = false;
                            res.Status = string.Empty;
                        }
                    }
                    // The cleared values are saved through both Write and WriteStatus before
                    // DoWork reads the servers again.
                    servers.Write();
                    servers.WriteStatus();
                    
                        Console.WriteLine("Initializing..." + Environment.NewLine);
                        Console.WriteLine("");

                    Worker workerObject = new Worker();
                    workerObject.DoWork();
                }
                else
                {
                    // Process names are compared upper-cased, so any casing of SISVC matches.
                    Process[] processes = Process.GetProcesses();
                    foreach (Process p in processes)
                    {
                        if (p.ProcessName.ToUpper() == "SISVC")
                            p.Kill();
                    }
                }                
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("SIMonitor - void Main program.cs - ", ex);
            }
        }
    }    
}
