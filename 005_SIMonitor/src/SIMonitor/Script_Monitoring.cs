/*
 * Runs a script file through the PaxScript engine and treats its boolean result as the health of
 * one resource. IsScriptOK loads the file named in the resource details into a fresh scripter and
 * invokes Monitoring.Check in it. A missing file, an exception or a false result all count as
 * failure. Check wraps this in the same deactivation, interval, recovery and schedule handling as
 * the other monitors. It updates status, alerts, actions, notifications and logs, then writes the
 * status through the shared Servers object.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using ServerInspector;

using System.IO;
using PaxScript.Net;

namespace SIMonitor
{
    class Script_Monitoring : Monitoring
    {
        /// <summary>
        /// Script details from the first entry of ResourceDetails; ScriptFile is the path that is
        /// loaded on every check.
        /// </summary>
        ResourceScript Script;
        Resource MainObject;
        Server Server;
        String Hostname = String.Empty;
        Servers MainSrvObject;

        public Script_Monitoring(Server ServerObject, Resource ScriptRes, String MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = ScriptRes;
            // Assumes the first detail is a ResourceScript; any other type makes this cast throw.
            Script = (ResourceScript)ScriptRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        public Boolean IsScriptOK()
        {
            Boolean OK = true;

            try
            {
                // A missing file fails without a debug log entry, unlike an exception thrown while
                // running the script.
                if (System.IO.File.Exists(Script.ScriptFile))
                {
                    // A new scripter is created on each call, so no script state carries over
                    // between checks.
                    PaxScripter ps = new PaxScripter();
                    ps.DebugMode = false;
                    // The module name "1" must match the name passed to AddCodeFromFile on the
                    // next line, which puts the file's code into that module.
                    ps.AddModule("1");
                    ps.AddCodeFromFile("1", Script.ScriptFile);

                    object returnObj = null;
                    // The script must define Monitoring.Check taking no arguments; it is invoked
                    // in run mode with no target object.
                    returnObj = ps.Invoke(RunMode.Run, null, "Monitoring.Check", new Object[] { });
                    // Convert.ToBoolean returns false for null and accepts strings such as "True".
                    // A value it cannot convert throws and is caught below as a failure.
                    OK = Convert.ToBoolean(returnObj);
                }
                else
                {
                    OK = false;
                }
            }
            catch (Exception e)
            {
                SICore.WriteDebugLog("IsScriptOK - ", e);
                // Load or runtime errors in the script count as a failed check, so a broken script
                // raises an alert.
                OK = false;
            }
            
            return OK;
        }

        public void Check()
        {
            Monitoring NotWorkingMonitor = new Monitoring();
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }
            Boolean SendRecovery = false;
            // Pending recovery: the previous status is a real problem and recovery messages are
            // on, so the script runs on every pass until it succeeds.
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
                if (MonitoringAllowed || SendRecovery)
                {
                    // On a forced pass outside the schedule the script still runs, so it must
                    // tolerate being called at those times.
                    if (IsScriptOK())
                    {
                        SICore.WriteDebugLog("Check: Script (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        Boolean SendRecoveryNotification = false;
                        // Evaluated before the status is overwritten with OK.
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                            SendRecoveryNotification = true;
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        if (MonitoringAllowed)
                        {
                            Log LogObject = new Log();
                            LogObject.Insert("Script", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, String.Empty, Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (SendRecoveryNotification)
                        {
                            Notifications NotificationsObject = new Notifications(Server, "Script", ref MainObject, Script, "OK", null, false, false);
                            NotificationsObject.SendRecoveryNotifications(Server, "Script", ref MainObject, Script);
                        }
                    }
                    else
                    {
                        // Only a due interval records a failure; a failing forced pass changes
                        // nothing.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: Script (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            MainObject.Status = m_ResourceManager.GetString("Error");
                            MainObject.Alerts += 1;
                            MainObject.TotalAlerts += 1;
                            Actions ActionsObject = new Actions();
                            ArrayList CommandOutputStrings = new ArrayList();
                            ActionsObject.ExecuteActions(ref MainObject, ref CommandOutputStrings);
                            Notifications NotificationsObject = new Notifications(Server, "Script", ref MainObject, Script, "Error", CommandOutputStrings, false, false);
                            NotificationsObject.SendNotifications();
                            Log LogObject = new Log();
                            // Records the script path in the plain log before the detailed row is
                            // inserted.
                            LogObject.WriteLogEntryScript(Server.Host, Script.ScriptFile);
                            LogObject.Insert("Script", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, NotificationsObject.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            // Reached by every path except deactivation, including maintenance and skipped passes.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
