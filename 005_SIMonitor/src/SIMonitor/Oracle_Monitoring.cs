/*
 * Runs a query against an Oracle database on a monitored server, reached through a configured
 * port, and records the result on the shared resource. Check gates the test on the deactivated
 * flag, the interval count, a pending recovery and the day schedule, then calls IsDatabaseOK. A
 * pass clears the alert count and may trigger a recovery notification; a failure at interval count
 * 1 increments counters, runs actions, notifies and logs. Every non-deactivated call ends by
 * advancing the interval count and writing the status.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections;
using ActiveUp.Net.Mail;


namespace SIMonitor
{
    class Oracle_Monitoring : Monitoring
    {
        #region Variables

        string Hostname = string.Empty;

        #endregion

        /// <summary>
        /// Oracle detail record holding port, credentials, database name and query.
        /// </summary>
        ServerInspector.ResourceOracle Database;
        ServerInspector.Resource MainObject;
        ServerInspector.Server Server;
        ServerInspector.Servers MainSrvObject;

        #region Constructor

        public Oracle_Monitoring(
            ServerInspector.Server ServerObject, 
            ServerInspector.Resource OracleRes, 
            string MachineName,
            ref ServerInspector.Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = OracleRes;
            // Construction throws if the first detail entry is not a ResourceOracle.
            Database = (ServerInspector.ResourceOracle)OracleRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

       #endregion

        #region Query
        /// <summary>
        /// The port is passed as a string together with the server's host and the resource's
        /// credentials, database and query; CheckOracleDB's answer is returned, and any exception
        /// is logged and treated as a failed check.
        /// </summary>
        public bool IsDatabaseOK()
        {
            bool Result = true;
            try
            {
                Result = ServerInspector.SICore.CheckOracleDB(
                    Server.Host,
                    Database.Port.ToString(),
                    Database.Username,
                    Database.Password,
                    Database.Database,
                    Database.Query);                
            }
            catch (Exception ex)
            {
                ServerInspector.SICore.WriteDebugLog("IsDatabaseOK Oracle - ", ex);
                Result = false;
            }   

            return Result;
        }

        #endregion

        public void Check()
        {
            
            // Used only to obtain the server's day value when the resource inherits maintenance.
            Monitoring objMonitoring = new Monitoring();
            // Deactivated resources are written out with the localized status and their interval
            // count stays unchanged.
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }
            bool blnIsRecovery = false;
            // A previous problem status (not OK, blank or Maintenance) plus enabled recovery
            // messages means a recovery is pending and the resource is tested on every call.
            if (MainObject.Status != "OK" &&
                (MainObject.Status.Trim() != string.Empty) &&
                MainObject.Status != m_ResourceManager.GetString("Maintenance") &&
                MainObject.SendRecoveryMessage)
            {
                blnIsRecovery = true;
            }
            // Example: status OK at interval count 4 is not tested; status Error with recovery
            // messages on is.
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

                // When only a recovery is pending, the database is tested even though the schedule
                // does not allow monitoring.
                if (blnLog || blnIsRecovery)
                {
                    if (IsDatabaseOK())
                    {
                        ServerInspector.SICore.WriteDebugLog("Check: Oracle (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool blnRecovery = false;
                        // Evaluated against the old status, which is overwritten right after.
                        if ((MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty) && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                        {
                            blnRecovery = true;// recovery message will be sent later
                        }
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        // Outside the schedule no OK log entry is written and the action and
                        // first-notification flags are kept.
                        if (blnLog)
                        {
                            ServerInspector.Log objLogOk = new ServerInspector.Log();
                            objLogOk.Insert("Oracle", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (blnRecovery) // send only when not inMaintenance
                        {
                            ServerInspector.Notifications objNot = new ServerInspector.Notifications(Server, "Oracle", ref MainObject, Database, "OK", null, false, false);
                            objNot.SendRecoveryNotifications(Server, "Oracle", ref MainObject, Database);
                        }
                    }
                    else if (GetIntervalCount(MainObject) == 1)
                    {
                        // Failure handling is limited to interval count 1, so a failing
                        // recovery-only check makes no change.
                        ServerInspector.SICore.WriteDebugLog("Check: Oracle (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                        MainObject.Status = m_ResourceManager.GetString("Error");
                        MainObject.Alerts += 1;
                        MainObject.TotalAlerts += 1;

                        // Execute Resource-related action
                        ServerInspector.Actions objActions = new ServerInspector.Actions();
                        System.Collections.ArrayList Messages = new System.Collections.ArrayList();
                        // The Messages from the executed actions go into the error notification.
                        objActions.ExecuteActions(ref MainObject, ref Messages);

                        ServerInspector.Notifications objNot2 = new ServerInspector.Notifications(
                            Server, "Oracle", ref MainObject, Database, "Error", Messages, false, false);
                        objNot2.SendNotifications();

                        ServerInspector.Log objLog = new ServerInspector.Log();
                        objLog.WriteLogEntryOracle(Server.Host);
                        objLog.Insert("Oracle", MainObject.Name, MainObject.Id.ToString(), 
                            Server.Host, "Error", MainObject.Description, objNot2.GetExplanation(MainObject), Server.Description);
                    }
                }
                else
                {
                    // No test and no pending recovery: marked Maintenance.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            // Advanced on every non-deactivated call, tested or not, before WriteStatus.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
