/*
 * Counts how many processes on a server carry a configured name and compares that count with a
 * configured limit, then records the outcome on the shared resource. IsProcessOK fetches the
 * remote process list and applies either an at-least or a fewer-than rule. Check gates the test on
 * the deactivated flag, the interval count, a pending recovery and the day schedule, then resets
 * or raises alert state, runs actions, notifies and logs. Each non-deactivated call ends by
 * advancing the interval count and writing the status.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections;
using ActiveUp.Net.Mail;

namespace SIMonitor
{
    class Process_Monitoring : Monitoring
    {
        /// <summary>
        /// Detail record with the process name, the instance limit and the AlertAtLease switch.
        /// </summary>
        ServerInspector.ResourceProcess Process;
        ServerInspector.Resource MainObject;
        ServerInspector.Server Server;
        ServerInspector.Servers MainSrvObject;

        #region Variables

        string Hostname = string.Empty;

        #endregion

        #region Constructor


        public Process_Monitoring(
            ServerInspector.Server ServerObject, 
            ServerInspector.Resource ProcessRes, 
            string MachineName,
            ref ServerInspector.Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = ProcessRes;
            // Fails with a cast exception if the first detail entry is not a ResourceProcess.
            Process = (ServerInspector.ResourceProcess)ProcessRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }
 

        #endregion

        #region CheckProcess
        /// <summary>
        /// Name matching ignores case through ToUpper, e.g. "notepad.exe" counts against
        /// "NOTEPAD.EXE". Any exception while fetching the list or converting Instances is logged
        /// and makes the check fail.
        /// </summary>
        private bool IsProcessOK()
        {
            bool Result = true;
            try
            {
                ArrayList ProcessList = new ArrayList();
                ProcessList = ServerInspector.SICore.GetProcessList(Server.Host, Server.Username, Server.Password, Server.Domain);
                string ProcessName = string.Empty;
                ProcessName = Process.ProcessName;
                int ProcessInstances = 0;                
                // Converted inside the try, so an Instances value that is not a valid integer ends
                // in the catch and a failed check.
                int iLimit = Convert.ToInt32(Process.Instances);    
                foreach(string Name in ProcessList)
                {
                    if(Name.ToUpper() == ProcessName.ToUpper())
                    {
                        ProcessInstances ++;
                    }
                }
                // With AlertAtLease the limit is a ceiling: limit 2 fails at 2 or more instances,
                // and limit 0 always fails. Without it the limit is a minimum: limit 2 fails at 0
                // or 1 instance, and limit 0 never fails.
                if (Process.AlertAtLease)
                {
                    if (ProcessInstances >= iLimit)
                    {
                        Result = false;
                    }
                }
                else
                {
                    if (ProcessInstances < iLimit)
                    {
                        Result = false;
                    }
                }                
            }
            catch (Exception ex)
            {
                ServerInspector.SICore.WriteDebugLog("IsProcessOK - ", ex);
                Result = false;

            }
            
            return Result;
        }
        #endregion

        public void Check()
        {            
            // Only used to read the server's day value when maintenance is inherited.
            Monitoring objMonitoring = new Monitoring();

            // Stops after writing the Deactivated status; the interval count is not advanced.
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }

           bool blnIsRecovery = false;
            // A previous problem status, not blank or Maintenance, together with enabled recovery
            // messages marks a pending recovery, which forces a test on every call.
            if (MainObject.Status != "OK" &&
                (MainObject.Status.Trim() != string.Empty) &&
                MainObject.Status != m_ResourceManager.GetString("Maintenance") &&
                MainObject.SendRecoveryMessage)
            {
                blnIsRecovery = true;
            }
            // Without a pending recovery the process list is fetched only at interval count 1.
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

                // A pending recovery is tested even when the schedule does not allow monitoring.
                if (blnLog || blnIsRecovery)
                {
                    if (IsProcessOK())
                    {
                        ServerInspector.SICore.WriteDebugLog("Check: Process (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool blnRecovery = false;
                        // Must read the old status before it is replaced with "OK".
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
                            objLogOk.Insert("PROCESS", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (blnRecovery) // send only when not inMaintenance
                        {
                            ServerInspector.Notifications objNot = new ServerInspector.Notifications(Server, "Process", ref MainObject, Process, "OK", null, false, false);
                            objNot.SendRecoveryNotifications(Server, "Process", ref MainObject, Process);
                        }
                    }
                    else if (GetIntervalCount(MainObject) == 1)
                    {
                        // Reached only at interval count 1; a failing recovery-only test between
                        // intervals changes nothing.
                        ServerInspector.SICore.WriteDebugLog("Check: Process (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                        MainObject.Status = m_ResourceManager.GetString("Error");
                        MainObject.Alerts += 1;
                        MainObject.TotalAlerts += 1;

                        // Execute Resource-related action
                        ServerInspector.Actions objActions = new ServerInspector.Actions();
                        System.Collections.ArrayList Messages = new System.Collections.ArrayList();
                        // Actions run before notifying so their Messages reach the error
                        // notification.
                        objActions.ExecuteActions(ref MainObject, ref Messages);

                        ServerInspector.Notifications objNot2 = new ServerInspector.Notifications(Server, "Process", ref MainObject, Process, "Error", Messages, false, false);
                        objNot2.SendNotifications();

                        ServerInspector.Log objLog = new ServerInspector.Log();
                        objLog.WriteLogEntryProcess(MainObject.Name, Server.Host);
                        objLog.Insert("PROCESS", MainObject.Name, MainObject.Id.ToString(), 
                            Server.Host, "Error", MainObject.Description, objNot2.GetExplanation(MainObject), Server.Description);

                    }
                }
                else
                {
                    // Not scheduled and no pending recovery: no test, status set to Maintenance.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            // Advanced on every non-deactivated call before the status is written.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
     
    }
}
