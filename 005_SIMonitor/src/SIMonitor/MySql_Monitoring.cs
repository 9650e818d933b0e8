/*
 * Runs a query against a MySQL database on a monitored server and records the outcome on the
 * shared resource and servers objects. Check gates the test on the deactivated flag, the interval
 * count, a pending recovery and the day schedule before calling IsDatabaseOK. A pass resets the
 * alert count and may send a recovery notification; a failure at interval count 1 increments
 * counters, runs actions, notifies and logs. The interval count is then advanced and the status
 * written.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections;
using ActiveUp.Net.Mail;

namespace SIMonitor
{
    class MySql_Monitoring : Monitoring
    {
        #region Variables

        string Hostname = string.Empty;

        #endregion

        /// <summary>
        /// MySQL detail record with credentials, database name and query, cast from the first
        /// detail entry.
        /// </summary>
        ServerInspector.ResourceMySql Database;
        ServerInspector.Resource MainObject;
        ServerInspector.Server Server;
        ServerInspector.Servers MainSrvObject;

        #region Constructor

        public MySql_Monitoring(
            ServerInspector.Server ServerObject, 
            ServerInspector.Resource MySqlRes, 
            string MachineName,
            ref ServerInspector.Servers MainServersObject)
        {   
            Server = ServerObject;
            MainObject = MySqlRes;
            // A first detail entry of any other type makes this cast throw, so construction fails.
            Database = (ServerInspector.ResourceMySql)MySqlRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        #endregion

        #region Query
       /// <summary>
       /// The host comes from the server, while credentials, database and query come from the
       /// resource detail; CheckMySQLDB's result is returned as-is, and any exception is logged and
       /// yields false.
       /// </summary>
       public bool IsDatabaseOK()
        {
            bool Result = true;
            try
            {
                Result = ServerInspector.SICore.CheckMySQLDB(
                    Server.Host,
                    Database.Username,
                    Database.Password,
                    Database.Database,
                    Database.Query);                
            }
            catch (Exception ex)
            {
                ServerInspector.SICore.WriteDebugLog("IsDatabaseOK MySql - ", ex);
                Result = false;
            }   

            return Result;
        }

        #endregion

        public void Check()
        {            
            // Base instance used only for the server's day value when maintenance is inherited.
            Monitoring objMonitoring = new Monitoring();
            // Writes the localized Deactivated status and stops without touching the interval
            // count.
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }
            bool blnIsRecovery = false;
            // Pending recovery: previous status is a problem state other than blank or Maintenance
            // and recovery messages are on; it makes the block below run on every call.
            if (MainObject.Status != "OK" &&
                (MainObject.Status.Trim() != string.Empty) &&
                MainObject.Status != m_ResourceManager.GetString("Maintenance") &&
                MainObject.SendRecoveryMessage)
            {
                blnIsRecovery = true;
            }
            // Otherwise the check runs only when the interval count is 1.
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

                // A pending recovery is tested even outside the allowed schedule so that recovery
                // can still be detected.
                if (blnLog || blnIsRecovery)
                {
                    if (IsDatabaseOK())
                    {
                        ServerInspector.SICore.WriteDebugLog("Check: MySQL (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool blnRecovery = false;
                        // Depends on the old status, so it has to run before Status becomes "OK".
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
                            objLogOk.Insert("MYSQL", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (blnRecovery) // send only when not inMaintenance
                        {
                            ServerInspector.Notifications objNot = new ServerInspector.Notifications(Server, "MySql", ref MainObject, Database, "OK", null, false, false);
                            objNot.SendRecoveryNotifications(Server, "MySql", ref MainObject, Database);
                        }
                        
                    }
                    else if (GetIntervalCount(MainObject) == 1)
                    {
                        // Only at interval count 1: a failure found during a recovery-only check
                        // at another count does nothing here.
                        ServerInspector.SICore.WriteDebugLog("Check: MySQL (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                        MainObject.Status = m_ResourceManager.GetString("Error");
                        MainObject.Alerts += 1;
                        MainObject.TotalAlerts += 1;

                        // Execute Resource-related action
                        ServerInspector.Actions objActions = new ServerInspector.Actions();
                        System.Collections.ArrayList Messages = new System.Collections.ArrayList();
                        // Actions run first so their Messages can be included in the error
                        // notification.
                        objActions.ExecuteActions(ref MainObject, ref Messages);

                        ServerInspector.Notifications objNot2 = new ServerInspector.Notifications(Server, "MySql", ref MainObject, Database, "Error", Messages, false, false);
                        objNot2.SendNotifications();

                        ServerInspector.Log objLog = new ServerInspector.Log();
                        objLog.WriteLogEntryMySql(Server.Host);
                        objLog.Insert("MYSQL", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, objNot2.GetExplanation(MainObject), Server.Description);
                    }
                }
                else
                {
                    // No check and no pending recovery: status becomes Maintenance, which also
                    // stops later calls treating it as a recovery.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            // Advanced on every non-deactivated call before the status is persisted.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
