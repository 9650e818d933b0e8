/*
 * Runs a query against a Microsoft SQL Server database on a monitored server and records pass or
 * failure on the shared resource. Check decides whether to test at all from the deactivated flag,
 * the interval count, a pending recovery and the day schedule, then calls IsDatabaseOK. Success
 * clears the alert count and can send a recovery notification; failure at interval count 1 raises
 * counters, runs actions, notifies and writes log entries.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections;
using ActiveUp.Net.Mail;

namespace SIMonitor
{
    class MSSql_Monitoring : Monitoring
    {

        #region Variables

        string Hostname = string.Empty;

        #endregion

        /// <summary>
        /// Detail record with the credentials, database name and query; it is taken from the
        /// resource's first detail entry.
        /// </summary>
        ServerInspector.ResourceMSSql Database;
        ServerInspector.Resource MainObject;
        ServerInspector.Server Server;
        ServerInspector.Servers MainSrvObject;

        #region Constructor

        public MSSql_Monitoring(ServerInspector.Server ServerObject, ServerInspector.Resource MSSqlRes, string MachineName, ref ServerInspector.Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = MSSqlRes;
            // Construction fails with a cast exception if the first detail entry is not a
            // ResourceMSSql.
            Database = (ServerInspector.ResourceMSSql)MSSqlRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }
 

        #endregion

        #region Query
        /// <summary>
        /// Uses the server's host with the resource's own credentials, database and query; whatever
        /// CheckMSSQLDB returns is the result, and any exception is logged and turned into false,
        /// so an unreachable server counts as a failure.
        /// </summary>
        public bool IsDatabaseOK()
        {
            bool Result = true;
            try
            {
                Result = ServerInspector.SICore.CheckMSSQLDB(
                    Server.Host,
                    Database.Username,
                    Database.Password,
                    Database.Database,
                    Database.Query);                
            }
            catch (Exception ex)
            {
                ServerInspector.SICore.WriteDebugLog("IsDatabaseOK MSSql - ", ex);
                Result = false;
            }   

            return Result;
        }

        #endregion

       public void Check()
        {            
            // Only needed to read the server's day value when the resource inherits the server's
            // maintenance settings.
            Monitoring objMonitoring = new Monitoring();

            // Returns early without advancing the interval count.
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }

            bool blnIsRecovery = false;
            
            // True when the previous status was an unresolved problem (not OK, not blank, not
            // Maintenance) and recovery messages are enabled; this forces a check on every call.
            if (MainObject.Status != "OK" &&
                (MainObject.Status.Trim() != string.Empty) &&
                MainObject.Status != m_ResourceManager.GetString("Maintenance") &&
                MainObject.SendRecoveryMessage)
            {
                blnIsRecovery = true;
            }
            // Example: status OK at interval count 2 skips straight to advancing the count; status
            // Error with recovery messages on is checked at any count.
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
                
                // blnIsRecovery lets a pending recovery be confirmed even when the schedule does
                // not allow monitoring.
                if (blnLog || blnIsRecovery)
                {
                    if (IsDatabaseOK())
                    {
                        ServerInspector.SICore.WriteDebugLog("Check: MSSQL (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool blnRecovery = false;
                        // Read before Status is set to "OK", since afterwards the previous status
                        // is lost.
                        if ((MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty) && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                        {
                            blnRecovery = true;// recovery message will be sent later
                        }
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        // Log entry and flag resets are limited to scheduled time; a recovery
                        // found outside it only updates status and sends the recovery
                        // notification.
                        if (blnLog)
                        {
                            ServerInspector.Log objLogOk = new ServerInspector.Log();
                            objLogOk.Insert("MSSQL", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (blnRecovery) // send only when not inMaintenance
                        {
                            ServerInspector.Notifications objNot = new ServerInspector.Notifications(Server, "MSSql", ref MainObject, Database, "OK", null, false, false);
                            objNot.SendRecoveryNotifications(Server, "MSSql", ref MainObject, Database);
                        }
                    }
                    else if (GetIntervalCount(MainObject) == 1)
                    {
                        // Reached only at interval count 1, so a failing recovery-only check
                        // leaves status and counters untouched.
                        ServerInspector.SICore.WriteDebugLog("Check: MSSQL (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                        MainObject.Status = m_ResourceManager.GetString("Error");
                        MainObject.Alerts += 1;
                        MainObject.TotalAlerts += 1;

                        // Execute Resource-related action
                        ServerInspector.Actions objActions = new ServerInspector.Actions();
                        System.Collections.ArrayList Messages = new System.Collections.ArrayList();
                        // The Messages gathered by the actions go into the error notification
                        // built next.
                        objActions.ExecuteActions(ref MainObject, ref Messages);


                        ServerInspector.Notifications objNot2 = new ServerInspector.Notifications(Server, "MSSql", ref MainObject, Database, "Error", Messages, false, false);
                        objNot2.SendNotifications();

                        ServerInspector.Log objLog = new ServerInspector.Log();
                        objLog.WriteLogEntryMSSQL(Server.Host);
                        objLog.Insert("MSSQL", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, objNot2.GetExplanation(MainObject), Server.Description);
                    }

                }
                else
                {
                    // Not scheduled and no recovery pending: the database is not queried and the
                    // status is set to Maintenance.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
                
            }

            // Runs on every call that was not deactivated, whether or not the database was
            // queried, before WriteStatus persists the resource.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
     
    }
}
