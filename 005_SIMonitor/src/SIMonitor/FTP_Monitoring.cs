/*
 * Checks FTP access for one resource and reacts to the result. IsFTPOK passes the machine name
 * given to the constructor, with the configured username, password, port and passive-mode flag, to
 * SICore.CheckFTP, and maps any exception to failure. Check decides from the interval counter, a
 * pending prior error and the allowed-monitoring schedule whether to test. It then updates status
 * and alert counts, logs, runs actions and sends notifications, and finally advances the counter
 * and writes the resource through the shared Servers object.
 */
using System;
using System.Text;
using ServerInspector;
using System.Collections;

namespace SIMonitor
{
    class FTP_Monitoring : Monitoring
    {

        private ResourceFTP RFTP;
        private Resource MainObject;
        private Server Server;
        private Servers MainSrvObject;
        private string Hostname = string.Empty;

        public FTP_Monitoring(Server ServerObject, Resource FTPRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = FTPRes;
            // The first entry of ResourceDetails is cast to ResourceFTP, so a resource of another
            // kind throws here.
            RFTP = (ResourceFTP)FTPRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        /// <summary>
        /// The host tested is the MachineName passed to the constructor, not Server.Host.
        /// CheckFTP's result is returned as is, and an exception from it is logged and gives false.
        /// </summary>
        public bool IsFTPOK()
        {
            bool RetValue = true;
            try
            {
                RetValue = SICore.CheckFTP(Hostname,
                                            RFTP.Username,
                                            RFTP.Password,
                                            RFTP.Port,
                                            RFTP.PassiveFTP);


            }
            catch (Exception RetExc)
            {
                SICore.WriteDebugLog("IsFTPOK ODBC - ", RetExc);
                RetValue = false;

            }
            return RetValue;
        }

        /// <summary>
        /// A deactivated resource only has its status written; it returns without advancing the
        /// interval counter.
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
            // A prior error means a status other than "OK", blank or Maintenance, with
            // SendRecoveryMessage on.
            if (this.MainObject.Status != "OK" &&
                this.MainObject.Status.Trim() != string.Empty &&
                this.MainObject.Status !=  Monitoring.m_ResourceManager.GetString("Maintenance") &&
                this.MainObject.SendRecoveryMessage)
            {
                LastEntryError = true;
            
            }
            // The interval count must be 1 to test, unless a prior error is pending; in that case
            // every pass tests, so a recovery is seen at once.
            if (this.GetIntervalCount(MainObject) == 1 || LastEntryError)
            {
                bool Send_Email = true;
                // With InhertMaintenance the server's day value decides whether monitoring is
                // allowed now; otherwise the resource's own value decides.
                if (MainObject.InhertMaintenance)
                    Send_Email = SICore.MonitoringAllowed(cMon.GetDayValue(Server));
                else
                    Send_Email = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));

                if (Send_Email || LastEntryError)
                {
                    if (this.IsFTPOK())
                    {
                        SICore.WriteDebugLog("Check: FTP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool bRec = false;
                        // bRec reads the status before it is set to "OK", so a recovery
                        // notification follows only a real prior error.
                        if (this.MainObject.Status != "OK" &&
                            this.MainObject.Status.Trim() != string.Empty &&
                            this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                            this.MainObject.SendRecoveryMessage)
                        {
                            bRec = true;
                        }

                        this.MainObject.Status = "OK";
                        this.MainObject.Alerts = 0;
                        // Outside allowed time, a recovery still sets OK and clears Alerts, but
                        // writes no OK log row and leaves the action and first-notification flags
                        // as they were.
                        if (Send_Email)
                        {
                            Log cLog = new Log();
                            cLog.Insert("FTP",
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
                                                                    "FTP",
                                                                    ref MainObject,
                                                                    RFTP,
                                                                    "OK",
                                                                    null,
                                                                    false
                                                                    ,false);
                            cNoti.SendRecoveryNotifications(Server, "FTP", ref MainObject, RFTP);
                        }
                    }
                    else
                    {
                        // The count is rechecked before the end-of-pass advance. A failure on an
                        // off-interval pass reached through a prior error therefore adds no alert,
                        // action or notification and keeps the current error status.
                        if (this.GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: FTP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Error");
                            this.MainObject.Alerts += 1;
                            this.MainObject.TotalAlerts += 1;
                            Actions cAc = new Actions();
                            ArrayList ActExe = new ArrayList();
                            // ExecuteActions runs before notifications, and fills ActExe, which is
                            // then handed to Notifications.
                            cAc.ExecuteActions(ref MainObject, ref ActExe);
                            Notifications cNoti = new Notifications(Server,
                                                                    "FTP",
                                                                    ref MainObject,
                                                                    RFTP,
                                                                    "Error",
                                                                    ActExe,
                                                                    false
                                                                    ,false);
                            cNoti.SendNotifications();
                            Log cLog = new Log();
                            // The FTP-specific log entry is keyed by the server host, and a
                            // general "Error" row with the notification explanation follows.
                            cLog.WriteLogEntryFTP(Server.Host);
                            cLog.Insert("FTP",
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
                    // Schedule disallows monitoring and no prior error is pending, so the status
                    // becomes Maintenance without a test.
                    this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Maintenance");
                }
            }
            // Every non-deactivated pass advances the counter and writes the status here.
            this.UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
