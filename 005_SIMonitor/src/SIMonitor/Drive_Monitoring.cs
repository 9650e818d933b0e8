/*
 * Checks one drive resource on a server against a free-space threshold and records the outcome on
 * the shared resource and servers objects. Check is the entry point: it skips deactivated
 * resources, runs only when the resource's interval count is 1 or a recovery is pending, consults
 * the day schedule and then calls IsDriveOK. A pass resets alert state and may send a recovery
 * notification; a failure raises counters, runs the resource's actions, notifies and logs.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections;
using ActiveUp.Net.Mail;

namespace SIMonitor
{
    class Drive_Monitoring : Monitoring
    {
        ServerInspector.ResourceDrive Drive;
        /// <summary>
        /// The monitored resource; Check reads and rewrites its Status, alert counters and flags,
        /// and passes it by ref to actions and notifications.
        /// </summary>
        ServerInspector.Resource MainObject;
        ServerInspector.Server Server;
        ServerInspector.Servers MainSrvObject;

        #region Variables

        string Hostname = string.Empty;

        #endregion

        #region Constructor

        public Drive_Monitoring(
            ServerInspector.Server ServerObject, 
            ServerInspector.Resource DriveRes, 
            string MachineName,
            ref ServerInspector.Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = DriveRes;
            // The first ResourceDetails entry must be a ResourceDrive, otherwise the cast throws
            // and construction fails.
            Drive = (ServerInspector.ResourceDrive)DriveRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }
 

        #endregion

        #region Query
        /// <summary>
        /// Passes when the free space reported for the drive is at least the configured limit, e.g.
        /// limit 10 with 10 free passes and 9 free fails. Any exception, such as a DriveSpace that
        /// cannot be converted to an integer or a failed remote query, is logged and reported as
        /// false, so errors count as a failed check.
        /// </summary>
        public bool IsDriveOK()
        {
            bool Result = true;
            try
            {
                int iLimit = 0;
                iLimit = Convert.ToInt32(Drive.DriveSpace);
                // Only the exact, case-sensitive string "GB" selects the true flag; any other
                // unit, such as "MB" or "gb", queries with false and is compared with the same
                // integer limit.
                if (Drive.DriveSpaceUnit == "GB")
                {                    
                    if (ServerInspector.SICore.GetFreeDriveSpace(
                        Server.Host, Server.Username, Server.Password, 
                        Server.Domain, Drive.DriveLetter, true) >= iLimit)
                    {
                        Result = true;
                    }
                    else
                    {
                        Result = false;
                    }
                }
                else
                {                    
                    if (ServerInspector.SICore.GetFreeDriveSpace(
                        Server.Host, Server.Username, Server.Password, Server.Domain, 
                        Drive.DriveLetter, false) >= iLimit)
                    {
                        Result = true;
                    }
                    else
                    {
                        Result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ServerInspector.SICore.WriteDebugLog("IsDriveOK (" + Server.Host + ") - ", ex);
                return false;
            }
            
            return Result;
        }

        #endregion




        public void Check()
        {            
            // Separate base instance used only to read the server's day value when the resource
            // inherits the server's schedule.
            Monitoring objMonitoring = new Monitoring();

            // Deactivated resources only get the localized status written out; the interval count
            // is not advanced.
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }

            // A recovery is pending when the last status was not OK, blank or Maintenance and
            // recovery messages are wanted; such a resource is checked on every call, e.g. status
            // Error at interval count 3 still enters below.
            bool blnIsRecovery = false;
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
                // blnLog is what MonitoringAllowed returns for the day value of either the server
                // or the resource itself, chosen by InhertMaintenance.
                if (MainObject.InhertMaintenance)
                {
                    blnLog = ServerInspector.SICore.MonitoringAllowed(objMonitoring.GetDayValue(Server));
                }
                else
                {
                    blnLog = ServerInspector.SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }
                
                // A pending recovery is checked even when blnLog is false, so a return to OK is
                // still noticed; then only the status and the recovery notification change.
                if (blnLog || blnIsRecovery)
                {
                    if (IsDriveOK())
                    {                        
                        ServerInspector.SICore.WriteDebugLog("Check: Drive (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool blnRecovery = false;
                        // Must be evaluated before Status is overwritten with "OK" just below,
                        // because it reads the previous status.
                        if ((MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty) && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                        {
                            blnRecovery = true;// recovery message will be sent later
                        }
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        // Logging and resetting the action and first-notification flags happen
                        // only when blnLog is true, so a recovery seen outside the schedule leaves
                        // those flags as they were.
                        if (blnLog)
                        {
                            ServerInspector.Log objLogOk = new ServerInspector.Log();                        
                            objLogOk.Insert("DRIVE", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (blnRecovery) // send only when not inMaintenance
                        {
                            ServerInspector.Notifications objNot = new ServerInspector.Notifications(Server, "Drive", ref MainObject, Drive, "OK", null, false, false);
                            objNot.SendRecoveryNotifications(Server, "Drive", ref MainObject, Drive);
                        }
                    }
                    else if (GetIntervalCount(MainObject) == 1)
                    {
                        // A failure is acted on only at interval count 1; a failing check entered
                        // only because of a pending recovery changes nothing, so actions and
                        // notifications are not repeated between intervals.
                        ServerInspector.SICore.WriteDebugLog("Check: Drive (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                        MainObject.Status = m_ResourceManager.GetString("Error");
                        MainObject.Alerts += 1;
                        MainObject.TotalAlerts += 1;

                        // Execute Resource-related action
                        ServerInspector.Actions objActions = new ServerInspector.Actions();
                        System.Collections.ArrayList Messages = new System.Collections.ArrayList();
                        // Actions run before notifying so that the Messages they collect can be
                        // handed to the Notifications object.
                        objActions.ExecuteActions(ref MainObject, ref Messages);


                        ServerInspector.Notifications objNot2 = new ServerInspector.Notifications(Server, "Drive", ref MainObject, Drive, "Error", Messages, false, false);
                        objNot2.SendNotifications();

                        ServerInspector.Log objLog = new ServerInspector.Log();
                        objLog.WriteLogEntryDrive(MainObject.Name, Server.Host);
                        objLog.Insert("DRIVE", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, objNot2.GetExplanation(MainObject), Server.Description);
                    }
                }
                else
                {
                    // Outside the schedule with no pending recovery, no check runs and the status
                    // becomes Maintenance, which also keeps the resource from counting as a
                    // pending recovery on later calls.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
                
            }

            // Advanced on every non-deactivated call, including ones that skipped the check,
            // before the status is written.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
