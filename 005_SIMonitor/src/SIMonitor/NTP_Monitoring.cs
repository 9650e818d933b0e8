/*
 * Runs a time-synchronisation check for one resource through SICore.IsNTPOK and applies the shared
 * monitoring cycle to the result. The resource's NTP details supply the reference server, the
 * daylight-saving and time-zone settings and the allowed difference in minutes and seconds. Check
 * decides whether the pass is due, forced by a pending recovery or blocked by the schedule. On
 * success it resets the resource; on failure it raises alerts, runs actions, notifies and logs. At
 * the end of each non-deactivated pass, the status is written through the shared Servers object.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using ServerInspector;


namespace SIMonitor
{
    class NTP_Monitoring : Monitoring
    {
        ResourceNTP NTP;
        Resource MainObject;
        Server Server;
        String Hostname = String.Empty;
        Servers MainSrvObject;

        public NTP_Monitoring(Server ServerObject, Resource NTPRes, String MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = NTPRes;
            // Assumes the first detail is a ResourceNTP; any other type makes the cast throw when
            // the monitor is created.
            NTP = (ResourceNTP)NTPRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        public void Check()
        {
            Monitoring NotWorkingMonitor = new Monitoring();
            // A deactivated resource returns here without advancing its interval count.
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }
            Boolean SendRecovery = false;
            // Pending recovery: the previous status is a real problem rather than OK, blank or
            // Maintenance, and the resource wants recovery messages.
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                SendRecovery = true;
            if (GetIntervalCount(MainObject) == 1 || SendRecovery)
            {
                bool MonitoringAllowed = true;
                if (MainObject.InhertMaintenance)
                {
                    MonitoringAllowed = SICore.MonitoringAllowed(NotWorkingMonitor.GetDayValue(Server));
                }
                else
                {
                    MonitoringAllowed = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }
                // A pending recovery runs the check even when the schedule forbids monitoring.
                if (MonitoringAllowed || SendRecovery)
                {
                    // Starts at the local time and is passed by reference to IsNTPOK.
                    DateTime ServerTime = DateTime.Now;
                    // Queries Server.Host rather than Hostname, using the server's credentials,
                    // and passes the allowed minute and second difference as separate values.
                    if (SICore.IsNTPOK(NTP.NTPServer, Server.Host, Server.Username, Server.Password, Server.Domain, NTP.DayLightSavingTime, NTP.TimeZone, NTP.DifferenceMinutes, NTP.DifferenceSeconds, ref ServerTime))
                    {
                        SICore.WriteDebugLog("Check: NTP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        Boolean SendRecoveryNotification = false;
                        // Must be computed before Status becomes OK, since it depends on the
                        // status from the previous pass.
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                            SendRecoveryNotification = true;
                        MainObject.Status = "OK";
                        // Alerts resets to zero on success, while TotalAlerts keeps its running
                        // count.
                        MainObject.Alerts = 0;
                        if (MonitoringAllowed)
                        {
                            Log LogObject = new Log();
                            LogObject.Insert("NTP", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, String.Empty, Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (SendRecoveryNotification)
                        {
                            Notifications NotificationsObject = new Notifications(Server, "NTP", ref MainObject, NTP, "OK", null, false, false);
                            NotificationsObject.SendRecoveryNotifications(Server, "NTP", ref MainObject, NTP);
                        }
                    }
                    else
                    {
                        // Failures are only recorded when the interval is due, not on forced
                        // recovery passes.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: NTP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            MainObject.Status = m_ResourceManager.GetString("Error");
                            MainObject.Alerts += 1;
                            MainObject.TotalAlerts += 1;
                            Actions ActionsObject = new Actions();
                            ArrayList CommandOutputStrings = new ArrayList();
                            ActionsObject.ExecuteActions(ref MainObject, ref CommandOutputStrings);
                            Notifications NotificationsObject = new Notifications(Server, "NTP", ref MainObject, NTP, "Error", CommandOutputStrings, false, false);
                            NotificationsObject.SendNotifications();
                            Log LogObject = new Log();
                            // Logs the configured limits, seconds before minutes, rather than a
                            // measured offset.
                            LogObject.WriteLogEntryNTP(Server.Host, NTP.DifferenceSeconds.ToString(), NTP.DifferenceMinutes.ToString());
                            LogObject.Insert("NTP", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, NotificationsObject.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    // Blocked by the schedule with no recovery pending, so the resource is marked
                    // Maintenance and no test is run.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            // The interval count is updated before the status is written, on every path that
            // reaches here.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
