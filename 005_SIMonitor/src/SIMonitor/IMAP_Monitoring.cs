/*
 * Checks one IMAP resource by calling SICore.CheckIMAP with the configured port, timeout,
 * credentials, SSL flag, message check and mailbox, and records the result. Check applies the
 * shared monitor cycle: deactivation, interval count, maintenance window and pending recovery
 * decide whether a connection is made at all. The outcome then sets Status and alert counters,
 * triggers actions and error or recovery notifications, writes log rows, and is stored through
 * Servers.WriteStatus.
 */
using System;
using System.ComponentModel;
using System.Text;
using ServerInspector;
using System.Collections;
using System.Resources;
using ActiveUp.Net.Mail;

namespace SIMonitor
{
    /// <summary>
    /// Keeps references to the resource, its server and the Servers store, and makes every status
    /// change on MainObject.
    /// </summary>
    class IMAP_Monitoring : Monitoring
    {
        private ResourceIMAP IMAP;
        private Resource MainObject;
        private Server Server;
        private Servers MainSrvObject;
        private string Hostname = string.Empty;

        /// <summary>
        /// The first ResourceDetails entry is taken as the IMAP settings. MachineName becomes the
        /// host that CheckIMAP connects to.
        /// </summary>
        public IMAP_Monitoring(Server ServerObject, Resource IMAPRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = IMAPRes;
            IMAP = (ResourceIMAP)IMAPRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        /// <summary>
        /// Returns CheckIMAP's verdict. Any exception it throws is logged and counted as a failure,
        /// so an unreachable server and a failed check look the same to Check.
        /// </summary>
        public bool IsIMAPOK()
        {
            bool IsIMAP = true;
            try
            {
                // Connects to Hostname from the constructor. Server.Host appears only in the debug
                // text and log rows.
                IsIMAP = SICore.CheckIMAP(Hostname, IMAP.Port, IMAP.IMAPTimeOut, IMAP.IMAPServerUsername, IMAP.IMAPServerPassword, IMAP.UseSSL, IMAP.CheckForMessages, IMAP.ImapMailbox);
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("IsIMAPOK ODBC - ", ex);
                IsIMAP = false;
            }
            return IsIMAP;
        }

        public void Check()
        {
            Monitoring mon = new Monitoring();

            // Set the resource status to 'Deactivated' if so
            if (MainObject.Deactivated)
            {
                // A deactivated resource is written out at once and skips the interval update.
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }

            // Is it only for recovery mail?
            bool RecoveryMail = false;
            // Recovery is pending when the stored status is neither "OK", blank nor the
            // Maintenance text and recovery messages are on. This forces a check outside the
            // normal interval.
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
            {
                RecoveryMail = true;
            }

            // Is it time to check the resource?
            if (GetIntervalCount(MainObject) == 1 || RecoveryMail)
            {
                // Set flag if in maintenance
                bool Maintenance = true;
                // The window test uses the server's day value when InhertMaintenance is set, and
                // the resource's own otherwise.
                if (MainObject.InhertMaintenance)
                {
                    // Check if checking is allowed
                    Maintenance = SICore.MonitoringAllowed(mon.GetDayValue(Server));
                }
                else
                {
                    // Check if checking is allowed
                    Maintenance = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }

                // Negativ check for exception
                if (Maintenance || RecoveryMail)
                {
                    // Check if the resource is OK
                    if (IsIMAPOK())
                    {
                        SICore.WriteDebugLog("Check: IMAP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);

                        // Recovery
                        bool SendRecovery = false;
                        // Read before Status becomes "OK" on the next lines, since afterwards the
                        // test could never be true.
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                        {
                            SendRecovery = true;
                        }

                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;

                        // Recovery-only runs outside the window skip the OK log row and keep the
                        // notification flags.
                        if (Maintenance)    // Negativ check for exception
                        {
                            // Insert the log into the database
                            Log logs = new Log();
                            logs.Insert("IMAP", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);

                            // Reset the notficiation flags
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }

                        // Send recovery message
                        if (SendRecovery)
                        {
                            Notifications notificationRecovery = new Notifications(Server, "IMAP", ref MainObject, IMAP, "OK", null, false, false);
                            notificationRecovery.SendRecoveryNotifications(Server, "IMAP", ref MainObject, IMAP);
                        }
                    }
                    else
                    {
                        // Only a due check raises an alert. A recovery-only run that fails again
                        // leaves Status and counters unchanged.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: IMAP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);

                            // Set Status
                            MainObject.Status = m_ResourceManager.GetString("Error");

                            // Set Alert-Count
                            MainObject.Alerts = MainObject.Alerts + 1;
                            MainObject.TotalAlerts = MainObject.TotalAlerts + 1;    // Raise the total alert count

                            // Execute actions after alert
                            Actions actions = new Actions();
                            ArrayList notificationContacts = new ArrayList();
                            // Contacts collected by ExecuteActions through the ref list are handed
                            // to the error notification.
                            actions.ExecuteActions(ref MainObject, ref notificationContacts);

                            // Send Notifications
                            Notifications notification = new Notifications(Server, "IMAP", ref MainObject, IMAP, "Error", notificationContacts, false, false);
                            notification.SendNotifications();

                            // Write log
                            Log logs = new Log();
                            // Writes the host to the file log, then a database row that includes
                            // the notification's explanation.
                            logs.WriteLogEntryIMAP(Server.Host);
                            logs.Insert("IMAP", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, notification.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    // Outside the window with no recovery pending, no connection is made and the
                    // status reads Maintenance.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }

            // Update the interval count
            UpdateIntervalCount(ref MainObject);

            // Write the status
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
