/*
 * Pings a host and tracks the result for one resource. IsPingOK passes the machine name given to
 * the constructor, the timeout and the echo-request count to SICore.CheckPing, and maps any
 * exception to failure. Check uses the interval counter, a pending prior error and the
 * allowed-monitoring schedule to decide whether to test. It then updates status and alert counts,
 * writes log rows, runs actions and sends notifications, and at the end advances the counter and
 * writes the resource through the shared Servers object.
 */
using System;
using System.Text;
using ServerInspector;
using System.Collections;

namespace SIMonitor
{
    class Ping_Monitoring : Monitoring
    {

        private ResourcePing Ping;
        private Resource MainObject;
        private Server Server;
        private Servers MainSrvObject;
        private string Hostname = string.Empty;

        public Ping_Monitoring(Server ServerObject, Resource PingRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = PingRes;
            // ResourceDetails[0] is cast to ResourcePing, so a resource of another kind throws
            // during construction.
            Ping = (ResourcePing)PingRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        /// <summary>
        /// The initial true is replaced by CheckPing's result; only an exception gives false, after
        /// being logged.
        /// </summary>
        public bool IsPingOK()
        {
            bool RetValue = true;
            try
            {
                // The target is the MachineName passed to the constructor, not Server.Host.
                RetValue = SICore.CheckPing(Hostname, Ping.Timeout, Ping.EchoRequestsCount);


            }
            catch (Exception RetExc)
            {
                SICore.WriteDebugLog("IsPingOK - ", RetExc);
                RetValue = false;

            }
            return RetValue;
        }
        /// <summary>
        /// For a deactivated resource only the Deactivated status is written; the interval counter
        /// stays as it is.
        /// </summary>
        public void Check()
        {
            Monitoring cMon = new Monitoring();
            if (this.MainObject.Deactivated)
            {
                this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }
            bool LastEntryError = false;
            // A status not "OK", not blank and not Maintenance, with recovery messages on, is
            // treated as a pending error.
            if (this.MainObject.Status != "OK" &&
                this.MainObject.Status.Trim() != string.Empty &&
                this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                this.MainObject.SendRecoveryMessage)
            {
                LastEntryError = true;

            }
            // Tests on the pass where the interval count is 1, and on every pass while a prior
            // error is pending, so a recovery shows up without waiting for the interval.
            if (this.GetIntervalCount(MainObject) == 1 || LastEntryError)
            {
                bool Send_Email = true;
                // InhertMaintenance takes the server's day value for the schedule; otherwise the
                // resource's own value is used.
                if (MainObject.InhertMaintenance)
                    Send_Email = SICore.MonitoringAllowed(cMon.GetDayValue(Server));
                else
                    Send_Email = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));

                if (Send_Email || LastEntryError)
                {
                    if (this.IsPingOK())
                    {
                        SICore.WriteDebugLog("Check: Ping (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool bRec = false;
                        // bRec is decided on the status before it becomes "OK", so the recovery
                        // notice follows only a real error.
                        if (this.MainObject.Status != "OK" &&
                            this.MainObject.Status.Trim() != string.Empty &&
                            this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                            this.MainObject.SendRecoveryMessage)
                        {
                            bRec = true;
                        }
                        this.MainObject.Status = "OK";
                        this.MainObject.Alerts = 0;
                        // Inside allowed time a success also logs an OK row and clears the action
                        // and first-notification flags; outside it only Status and Alerts change.
                        if (Send_Email)
                        {
                            Log cLog = new Log();
                            cLog.Insert("Ping",
                                        MainObject.Name,
                                        MainObject.Id.ToString(),
                                        Server.Host,
                                        "OK",
                                        MainObject.Description,
                                        "",
                                        Server.Description);
                            this.MainObject.ActionsExecuted = false;
                            this.MainObject.FirstEMailNotificationSend = false;
                            this.MainObject.FirstSMSNotificationSend = false;
                        }
                        if (bRec)
                        {
                            Notifications cNoti = new Notifications(Server,
                                                                    "Ping",
                                                                    ref MainObject,
                                                                    Ping,
                                                                    "OK",
                                                                    null,
                                                                    false
                                                                    ,false);
                            cNoti.SendRecoveryNotifications(Server, "Ping", ref MainObject, Ping);
                        }
                    }
                    else
                    {
                        // The count is rechecked before the end-of-pass advance. A failed
                        // off-interval pass, reached only through a prior error, therefore raises
                        // no new alert, action or notification and keeps the error status.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: Ping (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Error");
                            this.MainObject.Alerts += 1;
                            this.MainObject.TotalAlerts += 1;
                            Actions cAc = new Actions();
                            ArrayList ActExe = new ArrayList();
                            // Actions run first, and the ActExe list from ExecuteActions is passed
                            // on to the notifications.
                            cAc.ExecuteActions(ref MainObject, ref ActExe);
                            Notifications cNoti = new Notifications(Server,
                                                                    "Ping",
                                                                    ref MainObject,
                                                                    Ping,
                                                                    "Error",
                                                                    ActExe,
                                                                    false
                                                                    ,false);
                            cNoti.SendNotifications();
                            Log cLog = new Log();
                            // The ping-specific log entry takes the server host, followed by a
                            // general "Error" row carrying the notification explanation.
                            cLog.WriteLogEntryPing(Server.Host);
                            cLog.Insert("Ping",
                                        MainObject.Name,
                                        MainObject.Id.ToString(),
                                        Server.Host,
                                        "Error",
                                        MainObject.Description,
                                        cNoti.GetExplanation(MainObject),
                                        Server.Description);
                        }
                    }
                }
                else
                {
                    // The schedule disallows monitoring and no prior error is pending, so the
                    // status becomes Maintenance with no ping.
                    this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Maintenance");
                }
            }
            // Every non-deactivated pass ends by advancing the counter and writing the status.
            this.UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
