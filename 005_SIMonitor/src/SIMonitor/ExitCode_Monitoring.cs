/*
 * Runs an executable check and tracks its result for one resource. IsExitCodeOK passes the
 * configured path, parameters, expected exit code and output, and their comparison operators to
 * SICore.CheckExeCode, and turns any exception into a failure. Check gates the test by the
 * interval counter and the allowed-monitoring schedule. It then updates the resource's status and
 * alert counts, writes log rows, runs actions and sends notifications, and finally advances the
 * counter and writes the status. The Resource, its ResourceExitCode details and the Servers object
 * come from the constructor and are changed in place.
 */
using System;
using System.Text;
using ServerInspector;
using System.Collections;

namespace SIMonitor
{
    class ExitCode_Monitoring : Monitoring
    {
        private ResourceExitCode ExitCode;
        private Resource MainObject;
        private Server Server;
        private Servers MainSrvObject;
        private string Hostname = string.Empty;
        public ExitCode_Monitoring(Server ServerObject, Resource ExitCodeRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = ExitCodeRes;
            // ResourceDetails[0] must be a ResourceExitCode, or this cast throws and construction
            // fails.
            ExitCode = (ResourceExitCode)ExitCodeRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        /// <summary>
        /// The initial true is always replaced by the result of CheckExeCode. Only an exception
        /// from that call produces false, after it is logged.
        /// </summary>
        public bool IsExitCodeOK()
        {
            bool RetValue = true;
            try
            {
                RetValue = SICore.CheckExeCode(ExitCode.ExePath,
                                                ExitCode.ExeParameters,
                                                ExitCode.CheckExitCode,
                                                ExitCode.ExitCodeOp,
                                                ExitCode.ExitOutputCodeOp,
                                                ExitCode.ExitCode,
                                                ExitCode.ExeOutput);
            }
            catch (Exception RetExc)
            {
                SICore.WriteDebugLog("IsExitCodeOK - ", RetExc);
                RetValue = false;
            }
            return RetValue;
        }

        /// <summary>
        /// A deactivated resource gets its Deactivated status written, and the method returns
        /// before the interval counter is advanced.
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
            // A prior error means a status that is not "OK", not blank and not Maintenance, while
            // recovery messages are enabled.
            if (this.MainObject.Status != "OK" &&
                this.MainObject.Status.Trim() != string.Empty &&
                this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                this.MainObject.SendRecoveryMessage)
            {
                LastEntryError = true;

            }
            // The test runs on the pass where the interval count is 1, or on any pass while a
            // prior error is pending. This way a recovery is noticed without waiting for the next
            // interval.
            if (this.GetIntervalCount(MainObject) == 1 || LastEntryError)
            {
                bool Send_Email = true;
                // InhertMaintenance uses the server's day value for the schedule instead of the
                // resource's own. A pending prior error still forces the test below even when the
                // schedule disallows it.
                if (MainObject.InhertMaintenance)
                    Send_Email = SICore.MonitoringAllowed(cMon.GetDayValue(Server));
                else
                    Send_Email = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));

                if (Send_Email || LastEntryError)
                {
                    if (this.IsExitCodeOK())
                    {
                        SICore.WriteDebugLog("Check: ExitCode (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool bRec = false;
                        // bRec is computed from the old status before it is replaced with "OK", so
                        // recovery notices are sent only when coming out of an error.
                        if (this.MainObject.Status != "OK" &&
                            this.MainObject.Status.Trim() != string.Empty &&
                            this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                            this.MainObject.SendRecoveryMessage)
                        {
                            bRec = true;
                        }

                        this.MainObject.Status = "OK";
                        this.MainObject.Alerts = 0;
                        // Logging an OK row and clearing the action and first-notification flags
                        // happen only within allowed monitoring time.
                        if (Send_Email)
                        {
                            Log cLog = new Log();
                            cLog.Insert("ExitCode",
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
                                                                    "ExitCode",
                                                                    ref MainObject,
                                                                    ExitCode,
                                                                    "OK",
                                                                    null,
                                                                    false
                                                                    ,false);
                            cNoti.SendRecoveryNotifications(Server, "ExitCode", ref MainObject, ExitCode);
                        }
                    }
                    else
                    {
                        // The count is read again here, before the counter is advanced at the end.
                        // A failure on an off-interval pass, which is reached only through a prior
                        // error, therefore raises no new alert, action or notification, and the
                        // existing error status stays.
                        if (this.GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: ExitCode (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Error");
                            // Alerts is reset to 0 on each pass, so it counts failures in a row;
                            // TotalAlerts keeps growing.
                            this.MainObject.Alerts += 1;
                            this.MainObject.TotalAlerts += 1;
                            Actions cAc = new Actions();
                            ArrayList ActExe = new ArrayList();
                            // Actions run first, and the ActExe list from that call goes to the
                            // Notifications constructor.
                            cAc.ExecuteActions(ref MainObject, ref ActExe);
                            Notifications cNoti = new Notifications(Server,
                                                                    "ExitCode",
                                                                    ref MainObject,
                                                                    ExitCode,
                                                                    "Error",
                                                                    ActExe,
                                                                    false
                                                                    ,false);
                            cNoti.SendNotifications();
                            Log cLog = new Log();
                            cLog.WriteLogEntryExitCode(Server.Host);
                            cLog.Insert("ExitCode",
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
                    // When the schedule disallows monitoring and no prior error is pending, the
                    // status becomes Maintenance and nothing is tested.
                    this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Maintenance");
                }
            }
            // The counter is advanced and the status written on every non-deactivated pass, after
            // any test.
            this.UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
