/*
 * Samples remote CPU usage for one resource and runs the shared alert cycle on the result. Check
 * first handles a deactivated resource. It then decides whether this pass is due (interval count
 * of 1) or forced by a pending recovery, and whether the schedule allows monitoring; IsCPUOK
 * supplies the pass or fail. A pass resets the resource's status, alert count and notification
 * flags and may send a recovery notice. A failure runs actions, sends notifications and writes log
 * rows. Every path except deactivation advances the interval count and writes the status through
 * the shared Servers object.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using ServerInspector;
using System.Threading;


namespace SIMonitor
{
    class CPU_Monitoring : Monitoring
    {
        /// <summary>
        /// Details record for this resource, taken from the first entry of ResourceDetails; its
        /// AverageUsage is the threshold IsCPUOK compares against.
        /// </summary>
        ResourceCPU CPU;
        Resource MainObject;
        Server Server;
        /// <summary>
        /// Machine name sent to the usage query, while debug logs, log rows and notifications use
        /// Server.Host.
        /// </summary>
        String Hostname = String.Empty;
        Servers MainSrvObject;

        public CPU_Monitoring(Server ServerObject, Resource CPURes, String MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = CPURes;
            // Assumes the first detail is a ResourceCPU; any other type makes this cast throw in
            // the constructor, before any check can run.
            CPU = (ResourceCPU)CPURes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        public Boolean IsCPUOK()
        {
            Boolean OK = true;
            int ReachedCPUUsage = 0;

            try
            {
                // Takes three samples with a 15 second pause after each, including the last one,
                // so a call blocks for about 45 seconds.
                for (int i = 0; i < 3; i++)
                {
                    ReachedCPUUsage += SICore.GetCPUUsage(Hostname, Server.Username, Server.Password, Server.Domain);
                    Thread.Sleep(15000);
                }
                // Integer division truncates the average: 40, 41 and 43 sum to 124 and give 41.
                // The check passes only when this is strictly below AverageUsage, so an average
                // equal to the threshold fails.
                ReachedCPUUsage = ReachedCPUUsage / 3;
                OK = (ReachedCPUUsage < CPU.AverageUsage);
            }
            catch (Exception e)
            {
                SICore.WriteDebugLog("IsCPUOK (" + Hostname + ") - ", e);
                // Any failure of the remote query counts as a CPU failure, so an unreachable host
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
            // A recovery is pending when the last status names a real problem (not OK, blank or
            // Maintenance) and recovery messages are enabled. Such a resource is checked on every
            // pass, not only when its interval comes round.
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                SendRecovery = true;
            if (GetIntervalCount(MainObject) == 1 || SendRecovery)
            {
                bool MonitoringAllowed = true;
                // A resource that inherits maintenance follows the server's day schedule;
                // otherwise it follows its own.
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
                    if (IsCPUOK())
                    {
                        SICore.WriteDebugLog("Check: CPU (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        Boolean SendRecoveryNotification = false;
                        // Evaluated before Status is overwritten with OK below, because it must
                        // read the previous status.
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                            SendRecoveryNotification = true;
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        if (MonitoringAllowed)
                        {
                            Log LogObject = new Log();
                            LogObject.Insert("CPU", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, String.Empty, Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (SendRecoveryNotification)
                        {
                            Notifications NotificationsObject = new Notifications(Server, "CPU", ref MainObject, CPU, "OK", null, false, false);
                            NotificationsObject.SendRecoveryNotifications(Server, "CPU", ref MainObject, CPU);
                        }
                    }
                    else
                    {
                        // A failure found on a forced, off-interval pass changes nothing, so
                        // alerts are only counted once per interval.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: CPU (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            MainObject.Status = m_ResourceManager.GetString("Error");
                            MainObject.Alerts += 1;
                            MainObject.TotalAlerts += 1;
                            Actions ActionsObject = new Actions();
                            ArrayList CommandOutputStrings = new ArrayList();
                            ActionsObject.ExecuteActions(ref MainObject, ref CommandOutputStrings);
                            Notifications NotificationsObject = new Notifications(Server, "CPU", ref MainObject, CPU, "Error", CommandOutputStrings, false, false);
                            NotificationsObject.SendNotifications();
                            Log LogObject = new Log();
                            LogObject.WriteLogEntryCPU(Server.Host, CPU.AverageUsage.ToString());
                            LogObject.Insert("CPU", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, NotificationsObject.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    // Outside the allowed schedule the status becomes Maintenance, which also
                    // keeps SendRecovery false on later passes.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
