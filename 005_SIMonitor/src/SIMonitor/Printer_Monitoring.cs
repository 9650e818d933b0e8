/*
 * Checks one printer through SICore.CheckPrinter. That call takes the printer name, host
 * credentials and ten condition flags, and returns pass or fail plus a status code by reference.
 * Check runs the shared cycle: it skips deactivated resources, runs when the interval is due or a
 * recovery is pending, and respects the maintenance schedule. It then resets the resource on
 * success or records the failure. On failure the status code is copied onto the printer details
 * before notifications are built, and the event goes to both log calls.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using ServerInspector;


namespace SIMonitor
{
    class Printer_Monitoring : Monitoring
    {
        /// <summary>
        /// Printer details from the first entry of ResourceDetails; they hold the printer name, the
        /// condition flags and the last failing status code.
        /// </summary>
        ResourcePrinter Printer;
        Resource MainObject;
        Server Server;
        String Hostname = String.Empty;
        Servers MainSrvObject;

        public Printer_Monitoring(Server ServerObject, Resource PrinterRes, String MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = PrinterRes;
            // Assumes the first detail is a ResourcePrinter; any other type makes this cast throw.
            Printer = (ResourcePrinter)PrinterRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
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
            // A recovery is pending when the last status is not OK, blank or Maintenance and
            // recovery messages are enabled; this forces a check on every pass.
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                SendRecovery = true;
            if (GetIntervalCount(MainObject) == 1 || SendRecovery)
            {
                bool MonitoringAllowed = true;
                if (MainObject.InhertMaintenance)
                {
                    // Inherited maintenance follows the server's day schedule through a fresh
                    // Monitoring instance; otherwise the resource's own schedule applies.
                    MonitoringAllowed = SICore.MonitoringAllowed(NotWorkingMonitor.GetDayValue(Server));
                }
                else
                {
                    MonitoringAllowed = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }
                if (MonitoringAllowed || SendRecovery)
                {
                    // Filled by CheckPrinter through its ref parameter and read only in the
                    // failure branch.
                    string StatusCode = String.Empty;
                    // Queries Hostname, the machine name given to the constructor, while logs use
                    // Server.Host. The flags must stay in the order of CheckPrinter's parameters:
                    // general error, offline, low paper, low toner, no paper, no toner, door open,
                    // jammed, service requested, output bin full.
                    if (SICore.CheckPrinter(Printer.Printer, Hostname, Server.Username, Server.Password, Server.Domain, Printer.GeneralError,
                            Printer.Offline, Printer.LowPaper, Printer.LowToner, Printer.NoPaper, Printer.NoToner, Printer.DoorOpen, 
                            Printer.Jammed, Printer.ServiceRequested, Printer.OutputBinFull, ref StatusCode))
                    {
                        SICore.WriteDebugLog("Check: Printer (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        Boolean SendRecoveryNotification = false;
                        // Read before Status is set to OK on the next line, since it tests the
                        // earlier status.
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                            SendRecoveryNotification = true;
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        if (MonitoringAllowed)
                        {
                            Log LogObject = new Log();
                            // The log category here is upper-case PRINTER, while notifications use
                            // Printer.
                            LogObject.Insert("PRINTER", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, String.Empty, Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (SendRecoveryNotification)
                        {
                            Notifications NotificationsObject = new Notifications(Server, "Printer", ref MainObject, Printer, "OK", null, false, false);
                            NotificationsObject.SendRecoveryNotifications(Server, "Printer", ref MainObject, Printer);
                        }
                    }
                    else
                    {
                        // Off-interval failures on forced recovery passes leave the resource
                        // unchanged.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: Printer (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            MainObject.Status = m_ResourceManager.GetString("Error");
                            // Stored before the Notifications object is created with Printer, so
                            // the code is on the details object it receives. A later success
                            // leaves the stored code as it is.
                            Printer.StatusCode = StatusCode;
                            MainObject.Alerts += 1;
                            MainObject.TotalAlerts += 1;
                            Actions ActionsObject = new Actions();
                            ArrayList CommandOutputStrings = new ArrayList();
                            ActionsObject.ExecuteActions(ref MainObject, ref CommandOutputStrings);
                            Notifications NotificationsObject = new Notifications(Server, "Printer", ref MainObject, Printer, "Error", CommandOutputStrings, false, false);
                            NotificationsObject.SendNotifications();
                            Log LogObject = new Log();
                            LogObject.WriteLogEntryPrinter(Printer.Printer, Server.Host);
                            LogObject.Insert("PRINTER", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, NotificationsObject.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    // Outside the schedule, with no recovery pending, the status becomes
                    // Maintenance and the printer is not queried.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
