/*
 * Runs one scheduled check of an ODBC data source and records the result through the shared
 * Servers object. Check decides whether this pass runs the test. That depends on the resource's
 * interval counter, a pending recovery message and the maintenance hours of the server or of the
 * resource. IsODBCOK does the connection test. On success or failure, Check updates the resource's
 * status and alert counts, then logs, runs actions and sends notifications.
 */
using System;
using System.Collections;
using System.Data.Odbc;
using ServerInspector;

namespace SIMonitor
{
    /// <summary>
    /// Runs one scheduled check of a single ODBC data source on one server, then records its
    /// status through the shared Servers object.
    /// </summary>
    class ODBC_Monitoring : Monitoring
    {
        private ResourceODBC ODBC;
        private Resource MainObject;
        private Server Server;
        private Servers MainSrvObject;
        private string Hostname = string.Empty;

        public ODBC_Monitoring(Server ServerObject, Resource ODBCRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = ODBCRes;
            // Only the first entry of ResourceDetails is used; the cast throws when it is not a
            // ResourceODBC.
            ODBC = (ResourceODBC)ODBCRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        /// <summary>
        /// Opens the data source with the configured login and runs the query when one is set.
        /// Any exception is logged and counted as a failed check.
        /// </summary>
        public bool IsODBCOK()
        {
            bool IsODBC = true;
            try
            {
                // The using block closes the connection once the open succeeds or throws, whether
                // or not a query runs.
                using (OdbcConnection connection = new OdbcConnection("DSN=" + ODBC.DSN + ";UID=" + ODBC.ODBCUsername + ";PWD=" + ODBC.ODBCPassword + ";"))
                {
                    connection.Open();
                    // A null or blank query makes a successful open the whole test.
                    if (ODBC.Query != null && ODBC.Query.Trim() != string.Empty)
                    {
                        using (OdbcCommand command = new OdbcCommand(ODBC.Query, connection))
                        {
                            // The reader is closed without reading rows, so the check only proves
                            // that the query executes.
                            command.ExecuteReader().Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("IsODBCOK - ", ex);
                IsODBC = false;
            }
            return IsODBC;
        }

        public void Check()
        {
            Monitoring mon = new Monitoring();

            // Returns before UpdateIntervalCount, so a deactivated check's counter stays where it
            // was.
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }

            // A recovery is pending when the last status was an error-like text (not OK, blank or
            // Maintenance) and recovery messages are on. Such a check runs on every pass, not only
            // at the interval's start.
            bool RecoveryMail = false;
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
            {
                RecoveryMail = true;
            }

            // Example: with a 5-minute interval the counter goes 1 to 5, so a healthy check runs
            // every fifth pass. After an error with recovery on, it retries each pass until it
            // succeeds.
            if (GetIntervalCount(MainObject) == 1 || RecoveryMail)
            {
                // True means the current hour is not a maintenance hour, so monitoring is allowed.
                bool Maintenance = true;
                if (MainObject.InhertMaintenance)
                {
                    Maintenance = SICore.MonitoringAllowed(mon.GetDayValue(Server));
                }
                else
                {
                    Maintenance = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }

                if (Maintenance || RecoveryMail)
                {
                    if (IsODBCOK())
                    {
                        SICore.WriteDebugLog("Check: ODBC (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);

                        // Status has not been overwritten yet, so this repeats the RecoveryMail
                        // test on the same values.
                        bool SendRecovery = false;
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                        {
                            SendRecovery = true;
                        }

                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;

                        // Inside maintenance hours only a recovery run gets here; it then writes
                        // no OK journal entry and leaves the notification flags as they were.
                        if (Maintenance)
                        {
                            Log logs = new Log();
                            logs.Insert("ODBC", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);

                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }

                        if (SendRecovery)
                        {
                            Notifications notificationRecovery = new Notifications(Server, "ODBC", ref MainObject, ODBC, "OK", null, false, false);
                            notificationRecovery.SendRecoveryNotifications(Server, "ODBC", ref MainObject, ODBC);
                        }
                    }
                    else
                    {
                        // Extra recovery runs between interval starts report nothing, so the
                        // earlier error status and alert count stay unchanged instead of climbing
                        // each pass.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: ODBC (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);

                            MainObject.Status = m_ResourceManager.GetString("Error");
                            MainObject.Alerts = MainObject.Alerts + 1;
                            MainObject.TotalAlerts = MainObject.TotalAlerts + 1;

                            Actions actions = new Actions();
                            ArrayList notificationContacts = new ArrayList();
                            // Executing the actions fills notificationContacts, which the error
                            // notification below is sent to.
                            actions.ExecuteActions(ref MainObject, ref notificationContacts);

                            Notifications notification = new Notifications(Server, "ODBC", ref MainObject, ODBC, "Error", notificationContacts, false, false);
                            notification.SendNotifications();

                            Log logs = new Log();
                            logs.WriteLogEntryODBC(Server.Host, ODBC.DSN);
                            logs.Insert("ODBC", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, notification.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }

            // Every pass of an active check advances the counter and writes the status, including
            // skipped and maintenance passes.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
