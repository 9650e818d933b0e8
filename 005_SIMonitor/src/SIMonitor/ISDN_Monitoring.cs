/*
 * Checks ISDN controllers by running an external CAPI tool and feeds the verdict into the same
 * status, alert and notification cycle as the other resource monitors. IsISDNOK turns ten
 * controller flags into a string of ones and zeros and converts it with SICore.ToDecimal. It
 * passes that value to the tool and compares the tool's exit code with the same value. Check gates
 * the test on deactivation, the check interval, a pending recovery and the maintenance schedule.
 * It then updates the resource and writes its status through the shared Servers object.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using ServerInspector;

using System.Diagnostics;

namespace SIMonitor
{
    class ISDN_Monitoring : Monitoring
    {
        /// <summary>
        /// Controller flags for this resource, taken from the first entry of ResourceDetails in the
        /// constructor.
        /// </summary>
        ResourceISDN ISDN;
        Resource MainObject;
        Server Server;
        String Hostname = String.Empty;
        /// <summary>
        /// Receives the resource through WriteStatus at the end of every Check call.
        /// </summary>
        Servers MainSrvObject;
        
        public ISDN_Monitoring(Server ServerObject, Resource ISDNRes, String MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = ISDNRes;
            // Assumes the first detail is a ResourceISDN; any other type makes the cast throw
            // here.
            ISDN = (ResourceISDN)ISDNRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        public Boolean IsISDNOK()
        {
            Boolean OK = true;
            // Starts at -1 and is replaced only after the tool has exited.
            int ExitCode = -1;

            try
            {
                // Builds one character per controller, with Controller10 first and Controller1
                // last: '1' when the flag is set, otherwise '0'. For example, with only
                // Controller1 and Controller3 set the result is "0000000101".
                string strCheckNumberController = String.Empty;
                if (ISDN.Controller10)
                    strCheckNumberController += "1"; 
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller9)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller8)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller7)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller6)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller5)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller4)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller3)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller2)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";
                if (ISDN.Controller1)
                    strCheckNumberController += "1";
                else
                    strCheckNumberController += "0";

                // The process runs without the shell and without a window. The tool's path is
                // built from SICore.getBasePath plus a fixed relative path.
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = SICore.getBasePath() + @"bin\capi\ChkConnCAPI.exe";
                // The converted controller value is both the argument after /auto and, below, the
                // expected result.
                p.StartInfo.Arguments = "/auto " + SICore.ToDecimal(strCheckNumberController);
                p.Start();
                // WaitForExit has no timeout, so a tool that never exits blocks this check and the
                // Check call that made it.
                p.WaitForExit();
                ExitCode = p.ExitCode;
                // Passes only when the exit code equals the converted value exactly; any other
                // code fails.
                OK = (ExitCode == SICore.ToDecimal(strCheckNumberController));
            }
            catch (Exception e)
            {
                SICore.WriteDebugLog("IsISDNOK - ", e);
                // A missing tool or a process that fails to start lands here and counts as an ISDN
                // failure.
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
            // A recovery is pending when the previous status is neither OK, blank nor Maintenance
            // and recovery messages are enabled for the resource.
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                SendRecovery = true;
            // The test runs when the interval count is 1, or on any pass while a recovery is
            // pending.
            if (GetIntervalCount(MainObject) == 1 || SendRecovery)
            {
                bool MonitoringAllowed = true;
                if (MainObject.InhertMaintenance)
                {
                    // NotWorkingMonitor is a fresh Monitoring instance used only to read the
                    // server's day value for the schedule check.
                    MonitoringAllowed = SICore.MonitoringAllowed(NotWorkingMonitor.GetDayValue(Server));
                }
                else
                {
                    MonitoringAllowed = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }
                // A pending recovery overrides the schedule, so a recovery can still be detected
                // and reported during maintenance hours.
                if (MonitoringAllowed || SendRecovery)
                {
                    if (IsISDNOK())
                    {
                        SICore.WriteDebugLog("Check: ISDN (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        Boolean SendRecoveryNotification = false;
                        // Recomputed from the old status before it is replaced with OK on the next
                        // line; moving it after that line would suppress every recovery notice.
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                            SendRecoveryNotification = true;
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        // When the test ran only because of a pending recovery outside the
                        // schedule, no OK log row is written and the action and first-notification
                        // flags keep their values.
                        if (MonitoringAllowed)
                        {
                            Log LogObject = new Log();
                            LogObject.Insert("ISDN", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, String.Empty, Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (SendRecoveryNotification)
                        {
                            Notifications NotificationsObject = new Notifications(Server, "ISDN", ref MainObject, ISDN, "OK", null, false, false);
                            NotificationsObject.SendRecoveryNotifications(Server, "ISDN", ref MainObject, ISDN);
                        }
                    }
                    else
                    {
                        // On a forced pass where the interval is not due, a failure leaves status
                        // and alert counts untouched.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: ISDN (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            MainObject.Status = m_ResourceManager.GetString("Error");
                            MainObject.Alerts += 1;
                            MainObject.TotalAlerts += 1;
                            Actions ActionsObject = new Actions();
                            ArrayList CommandOutputStrings = new ArrayList();
                            ActionsObject.ExecuteActions(ref MainObject, ref CommandOutputStrings);
                            Notifications NotificationsObject = new Notifications(Server, "ISDN", ref MainObject, ISDN, "Error", CommandOutputStrings, false, false);
                            NotificationsObject.SendNotifications();
                            Log LogObject = new Log();
                            // A plain log entry with just the host comes first, then the detailed
                            // row, which includes the explanation built by the Notifications
                            // object.
                            LogObject.WriteLogEntryISDN(Server.Host);
                            LogObject.Insert("ISDN", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, NotificationsObject.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            // Runs on every path except deactivation, so the interval count advances even on
            // skipped and maintenance passes.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
