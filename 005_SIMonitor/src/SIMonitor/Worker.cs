/*
 * Runs the monitoring loop. On every pass it reloads the server list and configuration, and for
 * every active resource of every active server starts a thread running the monitor class that
 * matches the resource type. When a server stores both a user name and a password, that account is
 * impersonated while its threads are started. Every monitor receives the same Servers instance by
 * reference, so all check threads of one pass share it. After the checks, HTML, XML and mobile web
 * output are generated on their own threads at intervals counted in passes, and RequestStop ends
 * the loop.
 */
using System;
using System.Threading;
using System.Security.Principal;
using System.Windows.Forms;
using ServerInspector;

namespace SIMonitor
{
    /// <summary>
    /// Holds only the stop flag; license checking and the monitoring loop read everything else
    /// fresh from the stored servers and configuration.
    /// </summary>
    public class Worker
    {
        /// <summary>
        /// Volatile so that a RequestStop call from another thread is seen by the DoWork loop on
        /// its next test, without a cached value.
        /// </summary>
        volatile bool _shouldStop;

        /// <summary>
        /// Without a license key, a valid demo allows any number of servers and an expired one
        /// allows exactly one; with a key, the stored server count must not exceed the client count
        /// returned for "3.3".
        /// </summary>
        public bool IsLicenseValid()
        {
            try
            {
                ServerInspector.Servers s = new ServerInspector.Servers();
                // The server list is read first because both license branches decide by its count.
                s.Read();                                
                if (SICore.getLicenseKey().Trim() == string.Empty)
                {
                    // IsDemoValid decides the demo case alone; the server count is ignored while
                    // it returns true.
                    if (SICore.IsDemoValid()) return true;
                    else return (s.ServerList.Count == 1);
                }
                else
                {
                    // For example, a key with 5 clients accepts 5 stored servers and rejects 6.
                    return (s.ServerList.Count <= SICore.GetLicenseClients("3.3"));
                }   
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("SIMonitor - Worker- IsLicenseValid() - ", ex);
                // Any failure while reading servers or license data counts as an invalid license,
                // which sends Main into the branch that ends SISVC processes.
                return false;
            }

        }

        /// <summary>
        /// Blocks the calling thread until RequestStop is called; each pass re-reads servers,
        /// starts checks, possibly triggers web output, then sleeps 60 seconds.
        /// </summary>
        public void DoWork()
        {
            // Counts completed passes and drives the web output schedule; pass 0 always generates
            // all three outputs.
            int loop = 0;
            
            // The flag is only tested here, so a stop request takes effect after the current pass
            // and its sleep, a minute or more later.
            while (!_shouldStop)
            {
                Console.WriteLine(DateTime.Now.ToLongTimeString() + Environment.NewLine);
                                
                //Liste mit Server aus Serverdatei holen
                ServerInspector.Servers servers = new ServerInspector.Servers();
                // Reading the server file on each pass picks up servers and resources added,
                // changed or deactivated since the previous pass.
                servers.Read();
                // Also read per pass, so changed web output intervals apply from the next pass on.
                ServerInspector.Config conf = new ServerInspector.Config();                
                
                //Alle Server prüfen
                for (int i = 0; i < servers.ServerList.Count; i++)
                {

                    ServerInspector.Server server = new ServerInspector.Server();

                    //aktuellen Server in die Server Instanz kopieren                    
                    server = (ServerInspector.Server)servers.ServerList[i];
                    // Every server, deactivated or not, is named on the console before its checks.
                    Console.WriteLine("Server: " + server.Host + Environment.NewLine);

                    // A deactivated server gets no impersonation and no checks, and its resources
                    // are not listed on the console.
                    if (server.Deactivated)
                    {
                        Console.WriteLine("All checks on this server are deactivated " + server.Host + Environment.NewLine);
                        continue;
                    }

                    WindowsImpersonationContext impersonation = null;
                    // Impersonation is attempted only when both user name and password are
                    // non-empty; the domain is passed as it is.
                    if (server.Username != string.Empty && server.Password != string.Empty)
                    {
                        try
                        {
                            impersonation = SICore.ImpersonationUtil.Impersonate(server.Username, server.Password, server.Domain);
                        }
                        catch (Exception ex)
                        {
                            // A failed logon is only logged; impersonation stays null and this
                            // server's checks are started under the process's own identity.
                            SICore.WriteDebugLog("SIMonitor DoWork() Impersonate - ", ex);
                        }
                    }

                    //Alle Dienste prüfen
                    for (int j = 0; j < server.Resources.Count; j++)
                    {
                        ServerInspector.Resource res = new ServerInspector.Resource();
                        // The cast yields the stored resource object itself, so the monitor
                        // threads receive the very instance held in the server's resource list.
                        res = (ServerInspector.Resource)server.Resources[j];
                                                                        
                        // Only active resources are echoed; deactivated ones are skipped silently
                        // by every type block below.
                        if (!res.Deactivated)    
                        {                           
                            Console.WriteLine("Check: " + res.Name + Environment.NewLine);
                        }

                        // Each type block tests ObjectType separately, and since a resource has
                        // one type, at most one block starts a thread for it; a type with no block
                        // here is never checked.
                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtService)
                            if (!res.Deactivated)    
                            {
                                // Passing servers by ref gives every monitor of this pass the same
                                // Servers object, so whatever a monitor changes in it lands in one
                                // shared instance.
                                Service_Monitoring servmon = new Service_Monitoring(server, res, server.Host, ref servers);
                                new Thread(servmon.Check) { Name = "Checking Service" }.Start();
                                // The 600 ms pause staggers thread starts, so a pass with 20
                                // active resources spends at least 12 seconds here before the
                                // minute's sleep begins.
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtProcess)
                            if (!res.Deactivated)
                            {
                                Process_Monitoring procmon = new Process_Monitoring(server, res, server.Host, ref servers);
                                new Thread(procmon.Check) { Name = "Checking Process" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtFile)
                            if (!res.Deactivated)
                            {
                                File_Monitoring filemon = new File_Monitoring(server, res, server.Host, ref servers);
                                new Thread(filemon.Check) { Name = "Checking File" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtDrive)
                            if (!res.Deactivated)
                            {
                                Drive_Monitoring dmon = new Drive_Monitoring(server, res, server.Host, ref servers);
                                new Thread(dmon.Check) { Name = "Checking Drive" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtMSSql)
                            if (!res.Deactivated)
                            {
                                MSSql_Monitoring ms = new MSSql_Monitoring(server, res, server.Host, ref servers);
                                new Thread(ms.Check) { Name = "Checking MSSql" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtDirectory)
                            if (!res.Deactivated)
                            {
                                Directory_Monitoring d = new Directory_Monitoring(server, res, server.Host, ref servers);
                                new Thread(d.Check) { Name = "Checking Directory" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtMySql)
                            if (!res.Deactivated)
                            {
                                MySql_Monitoring my = new MySql_Monitoring(server, res, server.Host, ref servers);
                                new Thread(my.Check) { Name = "Checking MySql" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtEventLog)
                            if (!res.Deactivated)
                            {
                                EventLog_Monitoring ev = new EventLog_Monitoring(server, res, server.Host, ref servers);
                                new Thread(ev.Check) { Name = "Checking Event Log" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtODBC)
                            if (!res.Deactivated)
                            {
                                ODBC_Monitoring odbcmon = new ODBC_Monitoring(server, res, server.Host, ref servers);
                                new Thread(odbcmon.Check) { Name = "Checking ODBC data source" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtFTP)
                            if (!res.Deactivated)
                            {
                                FTP_Monitoring ftpmon = new FTP_Monitoring(server, res, server.Host, ref servers);
                                new Thread(ftpmon.Check) { Name = "Checking ODBC data source" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtSMTP)
                            if (!res.Deactivated)
                            {
                                SMTP_Monitoring smtpmon = new SMTP_Monitoring(server, res, server.Host, ref servers);
                                new Thread(smtpmon.Check) { Name = "Checking SMTP Server" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtPOP3)
                            if (!res.Deactivated)
                            {
                                POP3_Monitoring pop3mon = new POP3_Monitoring(server, res, server.Host, ref servers);
                                new Thread(pop3mon.Check) { Name = "Checking POP3 Server" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtIMAP)
                            if (!res.Deactivated)
                            {
                                IMAP_Monitoring imapmon = new IMAP_Monitoring(server, res, server.Host, ref servers);
                                new Thread(imapmon.Check) { Name = "Checking IMAP Server" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtHTTP)
                            if (!res.Deactivated)
                            {
                                HTTP_Monitoring httpmon = new HTTP_Monitoring(server, res, server.Host, ref servers);
                                new Thread(httpmon.Check) { Name = "Checking HTTP Server" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtPing)
                            if (!res.Deactivated)
                            {
                                Ping_Monitoring ping = new Ping_Monitoring(server, res, server.Host, ref servers);
                                new Thread(ping.Check) { Name = "Checking Ping" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtSCRIPT)
                            if (!res.Deactivated)
                            {
                                Script_Monitoring script = new Script_Monitoring(server, res, server.Host, ref servers);
                                new Thread(script.Check) { Name = "Checking Script" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtISDN)
                            if (!res.Deactivated)
                            {
                                ISDN_Monitoring isdn = new ISDN_Monitoring(server, res, server.Host, ref servers);
                                new Thread(isdn.Check) { Name = "Checking ISDN" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtCPU)
                            if (!res.Deactivated)
                            {
                                CPU_Monitoring cpu = new CPU_Monitoring(server, res, server.Host, ref  servers);
                                new Thread(cpu.Check){Name = "Checking CPU"}.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtRAM)
                            if (!res.Deactivated)
                            {
                                RAM_Monitoring ram = new RAM_Monitoring(server, res, server.Host, ref servers);
                                new Thread(ram.Check) { Name = "Checking RAM" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtTCP) 
                            if (!res.Deactivated)
                            {
                                TCP_Monitoring tcp = new TCP_Monitoring(server, res, server.Host, ref servers);
                                new Thread(tcp.Check) { Name = "Checking TCP" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtSensor) 
                            if (!res.Deactivated)
                            {
                                Sensor_Monitoring sensor = new Sensor_Monitoring(server, res, server.Host, ref servers);
                                new Thread(sensor.Check) { Name = "Checking USB Sensor" }.Start();
                                Thread.Sleep(600); 
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtPrinter) 
                            if (!res.Deactivated)
                            {
                                Printer_Monitoring printer = new Printer_Monitoring(server, res, server.Host, ref servers);
                                new Thread(printer.Check) { Name = "Checking Printer" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtSNMP) 
                            if (!res.Deactivated)
                            {
                                SNMP_Monitoring snmp = new SNMP_Monitoring(server, res, server.Host, ref servers);
                                new Thread(snmp.Check) { Name = "Checking SNMP" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtEmailRoute)
                            if (!res.Deactivated)
                            {
                                EMailRoute_Monitoring emailroute = new EMailRoute_Monitoring(server, res, server.Host, ref servers);
                                new Thread(emailroute.Check) { Name = "Checking E-Mail Route" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtExitCode)
                            if (!res.Deactivated)
                            {
                                ExitCode_Monitoring exitcode = new ExitCode_Monitoring(server, res, server.Host, ref servers);
                                new Thread(exitcode.Check) { Name = "Checking Exit Code" }.Start();
                                Thread.Sleep(600);
                            }

                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtOracle)
                            if (!res.Deactivated)
                            {
                                Oracle_Monitoring oman = new Oracle_Monitoring(server, res, server.Host, ref servers);
                                new Thread(oman.Check) { Name = "Checking Oracle" }.Start();
                                Thread.Sleep(600);
                            }
                        
                        // Threads are started and not joined, so a check may still be running when
                        // impersonation is undone or the next pass begins.
                        if (res.ObjectType == ServerInspector.Resource.ResourceType.rtNTP)
                            if (!res.Deactivated)
                            {
                                NTP_Monitoring nman = new NTP_Monitoring(server, res, server.Host, ref servers);
                                new Thread(nman.Check) { Name = "Checking NTP" }.Start();
                                Thread.Sleep(600);
                            }
                    }
                    // Return to the process identity so the next server does not inherit this one.
                    if (impersonation != null)
                        impersonation.Undo();
                    Console.WriteLine("");
                }
                
                // A pass generates HTML output when its number is a multiple of
                // WebOutpHTMLUpdateInterval; with an interval of 5, it runs on passes 0, 5, 10 and
                // so on.
                if (loop % conf.WebOutpHTMLUpdateInterval == 0 || loop == 0) 
                { 
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + " - Generating Html web output" + Environment.NewLine);    
                    WebOutput webout = new WebOutput();
                    // Output is built on its own thread so the loop does not wait for it; a slow
                    // build can overlap the next pass.
                    new Thread(webout.CreateWebOutputHtml){Name = "Creating Html web output"}.Start(); 
                }

                // XML
                if (loop % conf.WebOutpXMLUpdateInterval == 0 || loop == 0)
                {
                    // Same schedule rule with WebOutpXMLUpdateInterval; each output type has its
                    // own WebOutput instance and thread.
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + " - Generating XML web output" + Environment.NewLine);    
                    WebOutput webout2 = new WebOutput();
                    new Thread(webout2.CreateWebOutputXml) { Name = "Creating XML web output" }.Start(); 
                }

                // Mobile
                if (loop % conf.WebOutpMobileUpdateInterval == 0 || loop == 0)
                {
                    // Mobile output follows WebOutpMobileUpdateInterval the same way, independent
                    // of the other two intervals.
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + " - Generating mobile web output" + Environment.NewLine);    
                    WebOutput webout3 = new WebOutput();
                    new Thread(webout3.CreateWebOutputMobile) { Name = "Creating mobile web output" }.Start(); 
                }

                // Incremented after the output tests, so the first pass is number 0.
                loop++;
                // The sleep follows the staggered thread starts, so one pass lasts 60 seconds plus
                // the start time, not exactly a minute.
                Thread.Sleep(60000);
            }
            // Reached only after RequestStop has set the flag and the loop has finished its
            // current pass.
            Console.WriteLine("worker thread: terminating gracefully." + Environment.NewLine);
        }

        /// <summary>
        /// Can be called from any thread; it only sets the flag, without interrupting the sleep or
        /// the running check threads.
        /// </summary>
        public void RequestStop()
        {
            _shouldStop = true;
        }


    }
}
