/*
 * Asks a machine through WMI whether a named Windows service is started and records the result on
 * the shared resource. IsServiceRunning connects to the CIMV2 namespace, adding the server's
 * credentials only for remote hosts, and looks the service up by its internal name. Check gates
 * the test on the deactivated flag, the interval count, a pending recovery and the day schedule,
 * then resets or raises alert state, runs actions, notifies and logs. Each non-deactivated call
 * ends by advancing the interval count and writing the status.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections;
using ActiveUp.Net.Mail;
using System.Management;

namespace SIMonitor
{
    class Service_Monitoring : Monitoring
    {
        #region Variables

        string Hostname = string.Empty;

        #endregion

        ServerInspector.ResourceService Service;
        ServerInspector.Resource MainObject;
        ServerInspector.Server Server;
        ServerInspector.Servers MainSrvObject;

        #region Constructor

        public Service_Monitoring(ServerInspector.Server ServerObject, ServerInspector.Resource ServiceRes, string MachineName, ref ServerInspector.Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = ServiceRes;
            // Construction throws if the first detail entry is not a ResourceService.
            Service = (ServerInspector.ResourceService)ServiceRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        #endregion

        public void Check()
        {
            // Only used to read the server's day value when maintenance is inherited.
            Monitoring objMonitoring = new Monitoring();

            // Deactivated resources are written out unchanged apart from the status, and the
            // interval count is not advanced.
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }

            bool blnIsRecovery = false;
            // A previous problem status other than blank or Maintenance, with recovery messages
            // enabled, makes the service be tested on every call.
            if (MainObject.Status != "OK" &&
                (MainObject.Status.Trim() != string.Empty) &&
                MainObject.Status != m_ResourceManager.GetString("Maintenance") &&
                MainObject.SendRecoveryMessage)
            {
                blnIsRecovery = true;
            }
            if (GetIntervalCount(MainObject) == 1 || blnIsRecovery)
            {
                bool blnLog = true;                
                if (MainObject.InhertMaintenance)
                {
                    blnLog = ServerInspector.SICore.MonitoringAllowed(objMonitoring.GetDayValue(Server));
                }
                else
                {
                    blnLog = ServerInspector.SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }

                // A pending recovery is tested even outside the allowed schedule.
                if (blnLog || blnIsRecovery)
                {
                    if (IsServiceRunning())
                    {
                        ServerInspector.SICore.WriteDebugLog("Check: Service (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool blnRecovery = false;
                        // Reads the old status, so it must come before Status is set to "OK".
                        if ((MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty) && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                        {
                            blnRecovery = true;// recovery message will be sent later
                        }
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        // Only scheduled checks write the OK log entry and clear the action and
                        // first-notification flags.
                        if (blnLog)
                        {
                            ServerInspector.Log objLogOk = new ServerInspector.Log();
                            objLogOk.Insert("SERVICE", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (blnRecovery) // send only when not inMaintenance
                        {
                            ServerInspector.Notifications objNot = new ServerInspector.Notifications(Server, "Windows Service", ref MainObject, Service, "OK", null, false, false);
                            objNot.SendRecoveryNotifications(Server, "Windows Service", ref MainObject, Service);
                        }
                    }
                    else
                    {
                        // This branch is not limited to interval count 1: a stopped service found
                        // on a recovery-only call, e.g. at count 3, still sets Stopped and
                        // increments Alerts and TotalAlerts.
                        ServerInspector.SICore.WriteDebugLog("Check: Service (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                        MainObject.Status = m_ResourceManager.GetString("Stopped");
                        MainObject.Alerts += 1;
                        MainObject.TotalAlerts += 1;

                        // Actions, notifications and log entries additionally need blnLog, so a
                        // stopped service seen outside the schedule only updates status and
                        // counters.
                        if (blnLog)
                        {
                            // Execute Resource-related action
                            ServerInspector.Actions objActions = new ServerInspector.Actions();
                            System.Collections.ArrayList Messages = new System.Collections.ArrayList();
                            objActions.ExecuteActions(ref MainObject, ref Messages);

                            ServerInspector.Notifications objNot2 = new ServerInspector.Notifications(Server, "Windows Service", ref MainObject, Service, "Stopped", Messages, false, false);
                            objNot2.SendNotifications();

                            ServerInspector.Log objLog = new ServerInspector.Log();
                            objLog.WriteLogEntryService(MainObject.Name, Server.Host);
                            objLog.Insert("SERVICE", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Stopped", MainObject.Description, objNot2.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    // Not scheduled and no pending recovery: WMI is not queried and the status
                    // becomes Maintenance.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            // Advanced on every non-deactivated call before WriteStatus persists the resource.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);

        }

        /// <summary>
        /// Returns the Started value of the first service whose Name equals ServiceInternalName
        /// exactly and case-sensitively. A service that is not found, or any connection or query
        /// exception, leaves the result false, so Check reports it as stopped.
        /// </summary>
        private bool IsServiceRunning()
        {
            bool blnStarted = false;
            string sHostname = "127.0.0.1";
            try
            {
                if (Hostname != string.Empty)
                {
                    sHostname = Hostname;
                }

                ConnectionOptions oConn = new ConnectionOptions();
                // Credentials are set only for remote hosts; for a local host the connection uses
                // the current process identity.
                if (!ServerInspector.SICore.IsLocalHost(sHostname))
                {
                    // Blank usernames are skipped, so the connection then runs under the current
                    // identity even for a remote host.
                    if (Server.Username.Trim() != string.Empty)
                    {
                        oConn.Username = Server.Username.Trim();
                        oConn.Password = Server.Password.Trim();
                    }
                    if (Server.Domain.Trim() != string.Empty)
                    {
                        // WMI authority string that makes the connection authenticate with NTLM
                        // against this domain.
                        oConn.Authority = "ntlmdomain:" + Server.Domain.Trim();
                    }
                }

                // Builds the path \\host\root\CIMV2; Connect runs before the query so that
                // connection failures land in the catch.
                ManagementScope oMs = new ManagementScope("\\\\" + sHostname + "\\root\\CIMV2", oConn);
                oMs.Connect();

                // Every service is fetched and the match is done in the loop rather than in the
                // query.
                ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_Service");

                ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);

                ManagementObjectCollection coll = oSearcher.Get();

                foreach (ManagementObject service in coll)
                {
                    if (service["Name"] != null && service["Name"].ToString() == Service.ServiceInternalName)
                    {
                        // Stops at the first match; any later entry with the same name is not
                        // read.
                        blnStarted = Convert.ToBoolean(service["Started"]);
                        break;
                    }
                }                
            }
            catch (Exception ex)
            {
                // The host in the message is the resolved name, so a local fallback shows as
                // 127.0.0.1.
                ServerInspector.SICore.WriteDebugLog("IsServiceRunning - (" + sHostname + ")  - ", ex);
            }
            return blnStarted;
        }

    }
}
