/*
 * Runs periodic health checks on server resources, one class per probe: a TCP connect with a
 * greeting check, an SNMP GET compared to a reference value, remote free memory against a minimum,
 * and several conditions on a directory reached over a network path. Each Check skips deactivated
 * resources, runs its probe when the interval count is 1 or a recovery is pending, and honours the
 * allowed monitoring times. A pass sets Status to "OK" and may send recovery notifications; a
 * failure raises alert counters, runs actions, notifies and logs. Each run then advances the
 * interval count and writes the Resource back through Servers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ServerInspector;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Collections;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using MySql.Data.MySqlClient;

namespace SIMonitor
{
    /// <summary>
    /// Checks that a TCP port on the target host accepts connections and, except on port 389, that
    /// the first data the server sends does not contain "-ERR".
    /// </summary>
    class TCP_Monitoring : Monitoring
    {
        /// <summary>
        /// The first entry of the Resource's detail list, cast to the TCP settings that supply the
        /// port and the timeout in seconds.
        /// </summary>
        ResourceTCP TCP;
        /// <summary>
        /// The Resource whose Status, alert counters and notification flags Check reads and
        /// updates; this same object is handed to WriteStatus at the end of each call.
        /// </summary>
        Resource MainObject;
        Server Server;
        /// <summary>
        /// The name the probe connects to; log entries and debug messages use Server.Host instead.
        /// </summary>
        string Hostname = string.Empty;
        Servers MainSrvObject;
        public TCP_Monitoring(Server ServerObject, Resource TCPRes, string MachineName, ref Servers MainServersObject)
        {
            this.Server = ServerObject;
            this.MainObject = TCPRes;
            // Only ResourceDetails[0] is used; a detail of another type makes this cast throw,
            // before any check can run.
            this.TCP = (ResourceTCP)TCPRes.ResourceDetails[0];
            this.Hostname = MachineName;
            this.MainSrvObject = MainServersObject;
        }
        /// <summary>
        /// Checks if the tcp port is available
        /// </summary>
        /// <returns></returns>
        public bool IsTCPOK()
        {
            // Starts as true, so only a caught exception or a greeting containing "-ERR" turns the
            // result false.
            bool Result = true;
            try
            {
                TcpClient client = new TcpClient();
                // Timeout is in seconds: a Timeout of 5 gives 5000 ms here and 5,000,000
                // microseconds for the Poll below.
                client.SendTimeout = TCP.Timeout * 1000;
                // A refused or unreachable connection throws, and the catch below turns that into
                // a failed check.
                client.Connect(Hostname, TCP.Port);
                // For port 389 an accepted connection alone counts as success; no data is read
                // from the stream.
                if (TCP.Port != 389)
                {
                    Stream s = client.GetStream();
                    // Room for at most 1000 bytes of greeting; anything beyond that stays unread.
                    byte[] dataRecieved = new byte[1000];
                    // Reads at most 1000 bytes of the greeting. A server that sends nothing within
                    // the timeout gives no greeting, and the open port is enough, as on port 389.
                    int recv = client.Client.Poll(TCP.Timeout * 1000000, SelectMode.SelectRead) ? s.Read(dataRecieved, 0, 1000) : 0;
                    string info = string.Empty;
                    // Each received byte becomes one char, so the greeting text can be searched as
                    // a string below.
                    for (int i = 0; i < recv; i++)
                    {
                        info = info + Convert.ToChar(dataRecieved[i]);
                    }
                    if (client.Connected)
                    {
                        client.Close();
                    }
                    // The match is case-sensitive and may occur anywhere in the received text; an
                    // empty greeting never matches, so it passes.
                    if (info.Contains("-ERR"))
                    {
                        Result = false;
                    }
                }
                else
                {
                    if (client.Connected)
                    {
                        client.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in connecting, polling or reading lands here and reports the port as
                // not OK.
                SICore.WriteDebugLog("IsTCPOK - ", ex);
                Result = false;
            }
            return Result;
        }
        /// <summary>
        /// performs a portcheck if the specified port is open
        /// </summary>
        public void Check()
        {
            // Used only to read the server's day value when the Resource inherits its schedule
            // from the server.
            Monitoring mon = new Monitoring();
            // A deactivated Resource only gets its status written; on this path the interval count
            // is not advanced.
            if (MainObject.Deactivated == true)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
            }
            else
            {
                bool WasNotOK = false;
                // A recovery is pending when the last status was a real failure: not "OK", not
                // blank, not the Maintenance text, and recovery messages are enabled. For example
                // a Status equal to the Error text with SendRecoveryMessage true sets WasNotOK.
                if ((MainObject.Status != "OK") &&
                    (MainObject.Status.Trim() != string.Empty) &&
                    (MainObject.Status != m_ResourceManager.GetString("Maintenance")) &&
                    MainObject.SendRecoveryMessage == true)
                {
                    WasNotOK = true;
                }
                // The probe runs only when the interval count is 1, except that a pending recovery
                // makes it run on every call, so a return to OK is noticed between scheduled runs.
                if (GetIntervalCount(MainObject) == 1 || WasNotOK == true)
                {
                    bool ok = true;
                    // The allowed-times schedule comes from the Server when InhertMaintenance is
                    // set, otherwise from the Resource itself.
                    if (MainObject.InhertMaintenance == true)
                    {
                        ok = SICore.MonitoringAllowed(mon.GetDayValue(Server));
                    }
                    else
                    {
                        ok = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                    }
                    // A pending recovery overrides the schedule, so a failed resource is still
                    // probed outside the allowed times; ok keeps its value and controls the
                    // logging further down.
                    if (ok == true || WasNotOK == true)
                    {
                        if (IsTCPOK() == true)
                        {
                            SICore.WriteDebugLog("Check: TCP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                            bool SendRecoveryNotifications = false;
                            // Same test as WasNotOK, taken before Status is overwritten; placed
                            // after the assignment to "OK" it would always be false and no
                            // recovery notification would go out.
                            if ((MainObject.Status != "OK") &&
                                (MainObject.Status.Trim() != string.Empty) &&
                                (MainObject.Status != m_ResourceManager.GetString("Maintenance")) &&
                                MainObject.SendRecoveryMessage == true)
                            {
                                SendRecoveryNotifications = true;
                            }
                            //if TCP was ok we assume that no other action needed to be done in case of failure
                            //we set everything to false and continue checking..
                            MainObject.Status = "OK";
                            // Alerts counts consecutive failures and is cleared on a pass;
                            // TotalAlerts is left untouched as a running total.
                            MainObject.Alerts = 0;
                            // When the pass came only through a pending recovery outside the
                            // allowed times, no OK log entry is written and the action and
                            // notification flags keep their values.
                            if (ok == true)
                            {
                                Log LogData = new Log();
                                LogData.Insert("TCP", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "",Server.Description);
                                // Clearing these flags after a logged pass means the next failure
                                // starts with all three reset.
                                MainObject.ActionsExecuted = false;
                                MainObject.FirstEMailNotificationSend = false;
                                MainObject.FirstSMSNotificationSend = false;
                            }
                            if (SendRecoveryNotifications == true)
                            {
                                // Recovery notifications get no variables list, unlike the error
                                // path, which passes the list filled by the actions.
                                Notifications n = new Notifications(Server, "TCP", ref MainObject, (object)TCP, "OK", null, false, false);
                                n.SendRecoveryNotifications(Server, "TCP", ref MainObject, TCP);
                            }
                        }
                        else
                        {
                            // Failures are handled only when the interval count is 1; a failing
                            // probe that ran only because a recovery is pending leaves Status and
                            // counters as they were.
                            if (GetIntervalCount(MainObject) == 1)
                            {
                                SICore.WriteDebugLog("Check: TCP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                                MainObject.Status = m_ResourceManager.GetString("Error");
                                MainObject.Alerts = MainObject.Alerts + 1;
                                MainObject.TotalAlerts = MainObject.TotalAlerts + 1;
                                // Actions run before the Notifications object is built because
                                // they fill Variables, which the notification then receives.
                                Actions actions = new Actions();
                                ArrayList Variables = new ArrayList();
                                actions.ExecuteActions(ref MainObject, ref Variables);
                                Notifications n = new Notifications(Server, "TCP", ref MainObject, (object)TCP, "Error", Variables, false, false);
                                n.SendNotifications();
                                // Logging comes last so the database entry can carry the
                                // explanation text produced by the Notifications object.
                                Log LogData = new Log();
                                LogData.WriteLogEntryTCP(Server.Host, TCP.Port.ToString());
                                LogData.Insert("TCP", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, n.GetExplanation(MainObject),Server.Description);
                            }
                        }
                    }
                    else
                    {
                        // Reached only when the schedule disallows monitoring and no recovery is
                        // pending; the probe is not run at all on this path.
                        MainObject.Status = m_ResourceManager.GetString("Maintenance");
                    }
                }
                // Runs on every call for an active Resource, including maintenance and skipped
                // intervals, so the count keeps moving toward the next probe run.
                UpdateIntervalCount(ref MainObject);
                MainSrvObject.WriteStatus(MainObject);
            }
        }
    }
    /// <summary>
    /// Reads one OID from the host's SNMP agent using version 1 and compares the returned value
    /// with a reference value, using the configured operator code.
    /// </summary>
    class SNMP_Monitoring : Monitoring
    {
       /// <summary>
       /// First detail entry, supplying the community string, OID, operator code and reference
       /// value.
       /// </summary>
       ResourceSNMP SNMP;
       Resource MainObject;
       Server Server;
       Servers MainSrvObject;
       string Hostname = string.Empty;
       public SNMP_Monitoring(Server ServerObject, Resource SNMPRes, string MachineName, ref Servers MainServersObject)
        {
            this.Server = ServerObject;
            this.MainObject = SNMPRes;
            this.SNMP = (ResourceSNMP)SNMPRes.ResourceDetails[0];
            this.Hostname = MachineName;
            this.MainSrvObject = MainServersObject;
        }
        /// <summary>
        /// Checks if the specified value of the SNMP OID is within the legths.
        /// </summary>
        /// <returns></returns>
        public bool IsSNMPOK()
        {
            bool Result = true;
            try
            {
                string Community = SNMP.CommunityString;
                VersionCode Version = VersionCode.V1;
                // Fixed at 5000 ms; the per-resource Timeout used by the TCP check plays no part
                // here.
                int timeout = 5000;//5 sec by default

                IPAddress ipadress;
                // A host name that is not an IP literal is resolved to its first address.
                if (!IPAddress.TryParse(Hostname, out ipadress))
                {
                    // GetHostAddresses can return IPv4 and IPv6 addresses, and whichever comes
                    // first is used; an empty result makes the index throw, which fails the check.
                    ipadress = Dns.GetHostAddresses(Hostname)[0];
                }
                List<Variable> vList = new List<Variable>();
                Variable v = new Variable(new ObjectIdentifier(SNMP.OID));
                vList.Add(v);
                // Port 161 is the standard SNMP agent port.
                IPEndPoint endpoint = new IPEndPoint(ipadress, 161);
                // Only one OID is requested, so the loop normally runs once; if several variables
                // came back, the last comparison would decide, and if none come back Result stays
                // true.
                foreach (Variable variable in Messenger.Get(Version, endpoint, new OctetString(Community), vList, timeout))
                {
                    // Operator codes 0 to 7 select the comparison and any other code leaves Result
                    // true; codes 0 to 3 compare text ordinally and case-sensitively.
                    if (SNMP.OIDOperator == 0)//if value is equal
                    {
                        Result = SNMP.OIDReferenceValue == variable.Data.ToString();
                    }
                    if (SNMP.OIDOperator == 1)//if value is not equal
                    {
                        Result = SNMP.OIDReferenceValue != variable.Data.ToString();
                    }
                    if (SNMP.OIDOperator == 2)//if value contains
                    {
                        Result = variable.Data.ToString().Contains(SNMP.OIDReferenceValue);
                    }
                    if (SNMP.OIDOperator == 3)//if value contains not
                    {
                        Result = !variable.Data.ToString().Contains(SNMP.OIDReferenceValue);
                    }
                    if (SNMP.OIDOperator == 4)//if value is less
                    {
                        // Codes 4 to 7 parse both sides as 32-bit integers; a value such as "12.5"
                        // or one beyond Int32 range throws and the catch fails the check. Example:
                        // data "80", reference "90", code 4 gives 80 < 90, so true.
                        Result = Convert.ToInt32(variable.Data.ToString()) < Convert.ToInt32(SNMP.OIDReferenceValue);
                    }
                    if (SNMP.OIDOperator == 5)//if value is less or equal
                    {
                        Result = Convert.ToInt32(variable.Data.ToString()) <= Convert.ToInt32(SNMP.OIDReferenceValue);
                    }
                    if (SNMP.OIDOperator == 6)//if value is more
                    {
                        Result = Convert.ToInt32(variable.Data.ToString()) > Convert.ToInt32(SNMP.OIDReferenceValue);
                    }
                    if (SNMP.OIDOperator == 7)//if value is more or equal
                    {
                        Result = Convert.ToInt32(variable.Data.ToString()) >= Convert.ToInt32(SNMP.OIDReferenceValue);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from name resolution, the GET request or number parsing ends here
                // as a failed check.
                SICore.WriteDebugLog("IsSNMPOK - ", ex);
                Result = false;
            }
            return Result;
        }
        public void Check()
        {
            // As in the TCP check, this instance is used only for the server's day value.
            Monitoring mon = new Monitoring();
            if (MainObject.Deactivated == true)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
            }
            else
            {
                bool WasNotOK = false;
                if ((MainObject.Status != "OK") &&
                            (MainObject.Status.Trim() != string.Empty) &&
                            (MainObject.Status != m_ResourceManager.GetString("Maintenance")) &&
                            MainObject.SendRecoveryMessage == true)
                {
                    WasNotOK = true;
                }
                // Same gating as the TCP check: probe on interval count 1, or on every call while
                // a recovery is pending.
                if (GetIntervalCount(MainObject) == 1 || WasNotOK == true)
                {
                    bool ok = true;
                    if (MainObject.InhertMaintenance == true)
                    {
                        ok = SICore.MonitoringAllowed(mon.GetDayValue(Server));
                    }
                    else
                    {
                        ok = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                    }
                    if (ok == true || WasNotOK == true)
                    {
                        if (IsSNMPOK() == true)
                        {
                            SICore.WriteDebugLog("Check: SNMP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                            bool SendRecoveryNotifications = false;
                            // Must be computed before Status becomes "OK" just below, or a
                            // recovery would never be detected.
                            if ((MainObject.Status != "OK") &&
                                (MainObject.Status.Trim() != string.Empty) &&
                                (MainObject.Status != m_ResourceManager.GetString("Maintenance")) &&
                                MainObject.SendRecoveryMessage == true)
                            {
                                SendRecoveryNotifications = true;
                            }
                            MainObject.Status = "OK";
                            MainObject.Alerts = 0;
                            // Skipped when the pass happened outside the allowed times during a
                            // pending recovery, so no OK log entry is written then.
                            if (ok == true)
                            {
                                Log LogData = new Log();
                                LogData.Insert("SNMP", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                                MainObject.ActionsExecuted = false;
                                MainObject.FirstEMailNotificationSend = false;
                                MainObject.FirstSMSNotificationSend = false;
                            }
                            if (SendRecoveryNotifications == true)
                            {
                                Notifications n = new Notifications(Server, "SNMP", ref MainObject, (object)SNMP, "OK", null, false, false);
                                n.SendRecoveryNotifications(Server, "SNMP", ref MainObject, SNMP);
                            }
                        }
                        else
                        {
                            // Error handling again happens only on interval count 1.
                            if (GetIntervalCount(MainObject) == 1)
                            {
                                SICore.WriteDebugLog("Check: SNMP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                                MainObject.Status = m_ResourceManager.GetString("Error");
                                MainObject.Alerts = MainObject.Alerts + 1;
                                MainObject.TotalAlerts = MainObject.TotalAlerts + 1;
                                Actions actions = new Actions();
                                ArrayList Variables = new ArrayList();
                                actions.ExecuteActions(ref MainObject, ref Variables);
                                Notifications n = new Notifications(Server, "SNMP", ref MainObject, (object)SNMP, "Error", Variables, false, false);
                                n.SendNotifications();
                                Log LogData = new Log();
                                // The file log records the queried OID, not the value the agent
                                // returned.
                                LogData.WriteLogEntrySNMP(Server.Host, SNMP.OID.ToString());
                                LogData.Insert("SNMP", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, n.GetExplanation(MainObject), Server.Description);
                            }
                        }
                    }
                    else
                    {
                        MainObject.Status = m_ResourceManager.GetString("Maintenance");
                    }
                }
                // Advances the interval count on every call for an active Resource, whether or not
                // the probe ran.
                UpdateIntervalCount(ref MainObject);
                MainSrvObject.WriteStatus(MainObject);
            }
        }
    }
    /// <summary>
    /// Compares the free memory reported for the remote host, in MB, with a configured minimum.
    /// </summary>
    class RAM_Monitoring : Monitoring
    {
        ResourceRAM RAM;
        Resource MainObject;
        Server Server;
        Servers MainSrvObject;
        string Hostname = string.Empty;
        public RAM_Monitoring(Server ServerObject, Resource RAMRes, string MachineName, ref Servers MainServersObject)
        {
            this.Server = ServerObject;
            this.MainObject = RAMRes;
            this.RAM = (ResourceRAM)RAMRes.ResourceDetails[0];
            this.Hostname = MachineName;
            this.MainSrvObject = MainServersObject;
        }
        /// <summary>
        /// Checks if the free memory is above the configured minimum
        /// </summary>
        /// <returns></returns>
        public bool IsRAMOK()
        {
            // Starts false, unlike the TCP and SNMP checks, but every path that completes assigns
            // it.
            bool Result = false;
            try
            {
                long RemoteFreeSpaceInMB = 0;
                long FreeSpaceInMB = 0;
                // Queries the host named by Hostname with the server's stored username, password
                // and domain.
                RemoteFreeSpaceInMB = SICore.GetFreeRamInMB(Hostname, Server.Username, Server.Password, Server.Domain);
                // The unit test is case-insensitive; "GB" multiplies by 1024 and any other unit,
                // including "MB", is taken as MB. Example: FreeMem 2 in GB gives 2048.
                if (RAM.FreeMemUnit.ToUpper() == "GB")
                {
                    FreeSpaceInMB = RAM.FreeMem * 1024;
                }
                else
                {
                    FreeSpaceInMB = RAM.FreeMem;
                }
                // Strictly greater: with a 2048 MB minimum, exactly 2048 MB free fails.
                Result = RemoteFreeSpaceInMB > FreeSpaceInMB;
            }
            catch (Exception ex)
            {
                // A failed remote query lands here and counts as not enough free memory.
                SICore.WriteDebugLog("IsRAMOK - ", ex);
                Result = false;
            }
            return Result;
        }
        public void Check()
        {
            Monitoring mon = new Monitoring();
            if (MainObject.Deactivated == true)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
            }
            else
            {
                bool WasNotOK = false;
                if ((MainObject.Status != "OK") &&
                            (MainObject.Status.Trim() != string.Empty) &&
                            (MainObject.Status != m_ResourceManager.GetString("Maintenance")) &&
                            MainObject.SendRecoveryMessage == true)
                {
                    WasNotOK = true;
                }
                // Same gating as the other checks: probe on interval count 1, or on every call
                // while a recovery is pending.
                if (GetIntervalCount(MainObject) == 1 || WasNotOK == true)
                {
                    bool ok = true;
                    if (MainObject.InhertMaintenance == true)
                    {
                        ok = SICore.MonitoringAllowed(mon.GetDayValue(Server));
                    }
                    else
                    {
                        ok = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                    }
                    if (ok == true || WasNotOK == true)
                    {
                        // Each probe queries the remote host, so a pending recovery makes that
                        // query run on every call.
                        if (IsRAMOK() == true)
                        {
                            SICore.WriteDebugLog("Check: RAM (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                            bool SendRecoveryNotifications = false;
                            if ((MainObject.Status != "OK") &&
                                            (MainObject.Status.Trim() != string.Empty) &&
                                            (MainObject.Status != m_ResourceManager.GetString("Maintenance")) &&
                                            MainObject.SendRecoveryMessage == true)
                            {
                                SendRecoveryNotifications = true;
                            }
                            MainObject.Status = "OK";
                            MainObject.Alerts = 0;
                            if (ok == true)
                            {
                                Log LogData = new Log();
                                LogData.Insert("RAM", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                                MainObject.ActionsExecuted = false;
                                MainObject.FirstEMailNotificationSend = false;
                                MainObject.FirstSMSNotificationSend = false;
                            }
                            if (SendRecoveryNotifications == true)
                            {
                                Notifications n = new Notifications(Server, "RAM", ref MainObject, (object)RAM, "OK", null, false, false);
                                n.SendRecoveryNotifications(Server, "RAM", ref MainObject, RAM);
                            }
                        }
                        else
                        {
                            // Failures found while only a recovery is pending change nothing here
                            // unless the interval count is also 1.
                            if (GetIntervalCount(MainObject) == 1)
                            {
                                SICore.WriteDebugLog("Check: RAM (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                                MainObject.Status = m_ResourceManager.GetString("Error");
                                MainObject.Alerts = MainObject.Alerts + 1;
                                MainObject.TotalAlerts = MainObject.TotalAlerts + 1;
                                Actions actions = new Actions();
                                ArrayList Variables = new ArrayList();
                                actions.ExecuteActions(ref MainObject, ref Variables);
                                Notifications n = new Notifications(Server, "RAM", ref MainObject, (object)RAM, "Error", Variables, false, false);
                                n.SendNotifications();
                                Log LogData = new Log();
                                // The file log records the configured minimum and its unit, not
                                // the measured free memory.
                                LogData.WriteLogEntryRAM(Server.Host, RAM.FreeMem.ToString(), RAM.FreeMemUnit);
                                LogData.Insert("RAM", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, n.GetExplanation(MainObject), Server.Description);
                            }
                        }
                    }
                    else
                    {
                        MainObject.Status = m_ResourceManager.GetString("Maintenance");
                    }
                }
                UpdateIntervalCount(ref MainObject);
                MainSrvObject.WriteStatus(MainObject);
            }
        }
    }
    /// <summary>
    /// Evaluates up to six optional conditions on a directory and fails if any enabled one is met,
    /// also recording which conditions fired as a string of 0 and 1 characters.
    /// </summary>
    class Directory_Monitoring : Monitoring
    {
        /// <summary>
        /// Detail entry holding the condition switches and thresholds; it also keeps the size seen
        /// on the previous run and the last flag string, so it carries state from one run to the
        /// next.
        /// </summary>
        ResourceDirectory Directory;
        Resource MainObject;
        Server Server;
        Servers MainSrvObject;
        string Hostname = string.Empty;
        /// <summary>
        /// Rebuilt on each IsDirectoryOK call with one character per condition in this order:
        /// exists, file count, size, text match, changes, old files.
        /// </summary>
        string Parameters = string.Empty;
        public Directory_Monitoring(Server ServerObject, Resource DirectoryRes, string MachineName, ref Servers MainServersObject)
        {
            this.Server = ServerObject;
            this.MainObject = DirectoryRes;
            this.Directory = (ResourceDirectory)DirectoryRes.ResourceDetails[0];
            this.Hostname = MachineName;
            this.MainSrvObject = MainServersObject;
        }
        /// <summary>
        /// Checks the configured directory conditions
        /// </summary>
        /// <returns></returns>
        public bool IsDirectoryOK()
        {
            bool Result = true;
            // Cleared first so a new call does not append to the previous run's flags.
            Parameters = string.Empty;
            try
            {
                string FullPath = string.Empty;
                // UNC paths are used as given; a local path such as C:\Logs becomes the
                // administrative share \\host\C$\Logs, built from the drive letter and everything
                // from the third character on. A path shorter than two characters makes Substring
                // throw, which fails the check.
                if (Directory.DirectoryPath.StartsWith(@"\\"))
                {
                    FullPath = Directory.DirectoryPath;
                }
                else
                {
                    FullPath = @"\\" + Hostname + @"\" + Directory.DirectoryPath.Substring(0, 1) + @"$" + Directory.DirectoryPath.Substring(2);
                }

                // Here the alert is that the directory exists; if it is absent this condition
                // records 0 and the result still passes.
                if (Directory.AlertIfExists)
                {
                    if (System.IO.Directory.Exists(FullPath) == true)
                    {
                        Result = false;
                        Parameters = Parameters + "1";
                    }
                    else
                    {
                        Parameters = Parameters + "0";
                    }
                }
                else
                {
                    Parameters = Parameters + "0";
                }
                if (Directory.AlertIfContainsMoreThanXFiles)
                {
                    // For this and most later conditions a missing directory records 0 instead of
                    // failing.
                    if (System.IO.Directory.Exists(FullPath) == true)
                    {
                        // Counts only files directly in the directory; files in subdirectories and
                        // the subdirectories themselves are not counted.
                        string[] files = System.IO.Directory.GetFiles(FullPath);
                        // Strictly more: with AlertFileCount 10, ten files pass and eleven fail.
                        if (files.Length > Directory.AlertFileCount)
                        {
                            Result = false;
                            Parameters = Parameters + "1";
                        }
                        else
                        {
                            Parameters = Parameters + "0";
                        }
                    }
                    else
                    {
                        Parameters = Parameters + "0";
                    }
                }
                else
                {
                    Parameters = Parameters + "0";
                }
                if (Directory.AlertIfSizeAboveX)
                {
                    if (System.IO.Directory.Exists(FullPath) == true)
                    {
                        System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(FullPath);
                        long FullDirectorySizeInBytes = 0;
                        // GetDirectorySize returns bytes; the unit conversions below divide with
                        // integer truncation.
                        FullDirectorySizeInBytes = SICore.GetDirectorySize(directoryInfo);
                        // Example: 1,572,864 bytes becomes 1 in MB after truncation, so a
                        // threshold of 2 MB passes; an unrecognised unit leaves the value in
                        // bytes.
                        if (Directory.AlertSizeAboveUnit.ToUpper() == "KB")
                        {
                            FullDirectorySizeInBytes = FullDirectorySizeInBytes / 1024;
                        }
                        if (Directory.AlertSizeAboveUnit.ToUpper() == "MB")
                        {
                            FullDirectorySizeInBytes = FullDirectorySizeInBytes / 1024 / 1024;
                        }
                        if (Directory.AlertSizeAboveUnit.ToUpper() == "GB")
                        {
                            FullDirectorySizeInBytes = FullDirectorySizeInBytes / 1024 / 1024 / 1024;
                        }
                        // At or above the threshold fails, so 1 MB against a threshold of 1 fails.
                        if (FullDirectorySizeInBytes >= Directory.AlertSizeAboveValue)
                        {
                            Result = false;
                            Parameters = Parameters + "1";
                        }
                        else
                        {
                            Parameters = Parameters + "0";
                        }
                    }
                    else
                    {
                        Parameters = Parameters + "0";
                    }
                }
                else
                {
                    Parameters = Parameters + "0";
                }
                if (Directory.AlertIfContainsXString)
                {
                    if (System.IO.Directory.Exists(FullPath) == true)
                    {
                        // FileExtensionFilter acts as a search pattern on the top level only, and
                        // each matching file is read whole into memory.
                        string[] files = System.IO.Directory.GetFiles(FullPath,Directory.FileExtensionFilter);
                        string Found = "0";
                        foreach (string file in files)
                        {
                            // FileShare.ReadWrite lets the file be opened while other processes
                            // still hold it open for reading or writing.
                            FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            try
                            {
                                StreamReader sr = new StreamReader(fs);
                                string content = sr.ReadToEnd();
                                sr.Close();
                                // The search is ordinal and ignores case.
                                if (content.IndexOf(Directory.AlertString, 0, StringComparison.OrdinalIgnoreCase) > -1)
                                {
                                    Result = false;
                                    Found = "1";
                                    // Stops at the first match.
                                    break;
                                }
                            }
                            finally
                            {
                                fs.Close();
                            }
                        }
                        // Appends 1 if any filtered file matched, otherwise 0; an empty file list
                        // gives 0.
                        Parameters = Parameters + Found;
                    }
                    else
                    {
                        Parameters = Parameters + "0";
                    }
                }
                else
                {
                    Parameters = Parameters + "0";
                }
                if (Directory.AlertIfChanges)
                {
                    if (System.IO.Directory.Exists(FullPath) == true)
                    {
                        System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(FullPath);
                        long FullDirectorySizeInBytes = -1;
                        FullDirectorySizeInBytes = SICore.GetDirectorySize(directoryInfo);
                        // The size stored on the previous run; -1 means no earlier size is known,
                        // so that run records 0 without failing.
                        long DirectorySizeInBytesBefore = -1;
                        try
                        {
                            // If the stored value cannot be converted to a number, the empty catch
                            // skips both the flag character and the update of the stored size.
                            DirectorySizeInBytesBefore = Convert.ToInt64(Directory.DirectoryTempSize);
                            if (DirectorySizeInBytesBefore != -1)
                            {
                                if (DirectorySizeInBytesBefore != FullDirectorySizeInBytes)
                                {
                                    Result = false;
                                    Parameters = Parameters + "1";
                                }
                                else
                                {
                                    Parameters = Parameters + "0";
                                }
                            }
                            else
                            {
                                Parameters = Parameters + "0";
                            }
                            // Stored for the next run whether or not a change was found, so a
                            // single change fails only one run and the following unchanged run
                            // passes.
                            Directory.DirectoryTempSize = FullDirectorySizeInBytes;
                        }
                        catch (Exception) { }

                    }
                    else
                    {
                        // A missing directory records 1 for this condition but leaves Result
                        // unchanged.
                        Parameters = Parameters + "1";
                    }
                }
                else
                {
                    Parameters = Parameters + "0";
                }
                if (Directory.AlertIfContainsFilesOlderThanX)
                {
                    if (System.IO.Directory.Exists(FullPath) == true)
                    {
                        int count = 0;
                        string[] files = null;
                        // IncludeSubdirectories widens the file search to the whole directory
                        // tree.
                        if (Directory.IncludeSubdirectories)
                        {
                            files = System.IO.Directory.GetFiles(FullPath,"*",System.IO.SearchOption.AllDirectories);
                        }
                        else
                        {
                            files = System.IO.Directory.GetFiles(FullPath, "*", System.IO.SearchOption.TopDirectoryOnly);
                        }
                        string[] dirs = null;
                        if (Directory.TreatDirsLikeFiles)
                        {
                            // Directories are always collected from the whole tree, independent of
                            // IncludeSubdirectories.
                            dirs = System.IO.Directory.GetDirectories(FullPath, "*", System.IO.SearchOption.AllDirectories);
                        }
                        // AlertFileDateType picks the timestamp: 0 creation, 1 last write, 2 last
                        // access; any other value leaves the count at 0.
                        if (Directory.AlertFileDateType == 0)
                        {
                            foreach (string file in files)
                            {
                                // The absolute difference in minutes is compared, so with
                                // AlertFilesOlderValue 60 a file created 90 minutes ago counts
                                // (|-90| > 60) and one created exactly 60 minutes ago does not.
                                TimeSpan timeSpan = System.IO.File.GetCreationTime(file) - DateTime.Now;
                                if (Math.Abs(timeSpan.TotalMinutes) > Directory.AlertFilesOlderValue)
                                {
                                    count = count + 1;
                                }
                            }
                            if (Directory.TreatDirsLikeFiles)
                            {
                                foreach (string dir in dirs)
                                {
                                    // Only directories with no files directly inside them are
                                    // counted, and the directory's own timestamp is used.
                                    if (System.IO.Directory.GetFiles(dir, "*", System.IO.SearchOption.TopDirectoryOnly).Length == 0)
                                    {
                                        TimeSpan timeSpan = System.IO.File.GetCreationTime(dir) - DateTime.Now;
                                        if (Math.Abs(timeSpan.TotalMinutes) > Directory.AlertFilesOlderValue)
                                        {
                                            count = count + 1;
                                        }
                                    }
                                }
                            }
                        }

                        if (Directory.AlertFileDateType == 1)
                        {
                            foreach (string file in files)
                            {
                                TimeSpan timeSpan = System.IO.File.GetLastWriteTime(file) - DateTime.Now;
                                if (Math.Abs(timeSpan.TotalMinutes) > Directory.AlertFilesOlderValue)
                                {
                                    count = count + 1;
                                }
                            }
                            if (Directory.TreatDirsLikeFiles)
                            {
                                foreach (string dir in dirs)
                                {
                                    if (System.IO.Directory.GetFiles(dir, "*", System.IO.SearchOption.TopDirectoryOnly).Length == 0)
                                    {
                                        TimeSpan timeSpan = System.IO.File.GetLastWriteTime(dir) - DateTime.Now;
                                        if (Math.Abs(timeSpan.TotalMinutes) > Directory.AlertFilesOlderValue)
                                        {
                                            count = count + 1;
                                        }
                                    }
                                }
                            }
                        }

                        if (Directory.AlertFileDateType == 2)
                        {
                            foreach (string file in files)
                            {
                                TimeSpan timeSpan = System.IO.File.GetLastAccessTime(file) - DateTime.Now;
                                if (Math.Abs(timeSpan.TotalMinutes) > Directory.AlertFilesOlderValue)
                                {
                                    count = count + 1;
                                }
                            }
                            if (Directory.TreatDirsLikeFiles)
                            {
                                foreach (string dir in dirs)
                                {
                                    if (System.IO.Directory.GetFiles(dir, "*", System.IO.SearchOption.TopDirectoryOnly).Length == 0)
                                    {
                                        TimeSpan timeSpan = System.IO.File.GetLastAccessTime(dir) - DateTime.Now;
                                        if (Math.Abs(timeSpan.TotalMinutes) > Directory.AlertFilesOlderValue)
                                        {
                                            count = count + 1;
                                        }
                                    }
                                }
                            }
                        }

                        // With the minimum enabled the check fails once at least that many items
                        // are old; without it a single old item fails it. Example: minimum 3 and a
                        // count of 2 records 0.
                        if (Directory.AlertIfContainsFilesOlderThanCheckMinimum)
                        {
                            if (count >= Directory.AlertIfContainsFilesOlderThanCheckMinimumValue)
                            {
                                Result = false;
                                Parameters = Parameters + "1";
                            }
                            else
                            {
                                Parameters = Parameters + "0";
                            }
                        }
                        else
                        {
                            if (count > 0)
                            {
                                Result = false;
                                Parameters = Parameters + "1";
                            }
                            else
                            {
                                Parameters = Parameters + "0";
                            }
                        }
                    }
                    else
                    {
                        Parameters = Parameters + "0";
                    }
                }
                else
                {
                    Parameters = Parameters + "0";
                }
                // Stored on the detail object only when every condition completes without an
                // exception.
                Directory.Parameters = Parameters;
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("IsDirectoryOK - ", ex);
                // As in the TCP, SNMP and RAM checks, an exception here fails the check.
                Result = false;
            }
            return Result;
        }
        public void Check()
        {
            // As in the other checks, this instance only supplies the server's day value.
            Monitoring mon = new Monitoring();
            if (MainObject.Deactivated == true)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
            }
            else
            {
                bool WasNotOK = false;
                if ((MainObject.Status != "OK") &&
                    (MainObject.Status.Trim() != string.Empty) &&
                    (MainObject.Status != m_ResourceManager.GetString("Maintenance")) &&
                    MainObject.SendRecoveryMessage == true)
                {
                    WasNotOK = true;
                }
                if (GetIntervalCount(MainObject) == 1 || WasNotOK == true)
                {
                    bool ok = true;
                    if (MainObject.InhertMaintenance == true)
                    {
                        ok = SICore.MonitoringAllowed(mon.GetDayValue(Server));
                    }
                    else
                    {
                        ok = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                    }
                    if (ok == true || WasNotOK == true)
                    {
                        // The probe also rewrites the stored size and flag string on the detail
                        // object, even on a run whose failing result is not acted on.
                        if (IsDirectoryOK() == true)
                        {
                            SICore.WriteDebugLog("Check: Directory (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                            bool SendRecoveryNotifications = false;
                            if ((MainObject.Status != "OK") &&
                                (MainObject.Status.Trim() != string.Empty) &&
                                (MainObject.Status != m_ResourceManager.GetString("Maintenance")) &&
                                MainObject.SendRecoveryMessage == true)
                            {
                                SendRecoveryNotifications = true;
                            }
                            MainObject.Status = "OK";
                            MainObject.Alerts = 0;
                            if (ok == true)
                            {
                                Log LogData = new Log();
                                LogData.Insert("Directory", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);
                                MainObject.ActionsExecuted = false;
                                MainObject.FirstEMailNotificationSend = false;
                                MainObject.FirstSMSNotificationSend = false;
                            }
                            if (SendRecoveryNotifications == true)
                            {
                                Notifications n = new Notifications(Server, "Directory", ref MainObject, (object)Directory, "OK", null, false, false);
                                n.SendRecoveryNotifications(Server, "Directory", ref MainObject, Directory);
                            }
                        }
                        else
                        {
                            // A failure seen while only a recovery is pending is ignored unless
                            // the interval count is also 1.
                            if (GetIntervalCount(MainObject) == 1)
                            {
                                SICore.WriteDebugLog("Check: Directory (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                                MainObject.Status = m_ResourceManager.GetString("Error");
                                MainObject.Alerts = MainObject.Alerts + 1;
                                MainObject.TotalAlerts = MainObject.TotalAlerts + 1;
                                Actions actions = new Actions();
                                ArrayList Variables = new ArrayList();
                                actions.ExecuteActions(ref MainObject, ref Variables);
                                Notifications n = new Notifications(Server, "Directory", ref MainObject, (object)Directory, "Error", Variables, false, false);
                                n.SendNotifications();
                                Log LogData = new Log();
                                // The file log records the configured path as entered, not the
                                // expanded share path.
                                LogData.WriteLogEntryDirectory(Directory.DirectoryPath);
                                LogData.Insert("Directory", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, n.GetExplanation(MainObject), Server.Description);
                            }
                        }
                    }
                    else
                    {
                        MainObject.Status = m_ResourceManager.GetString("Maintenance");
                    }
                }
                // Advances the interval count on every call for an active Resource, whether or not
                // the probe ran.
                UpdateIntervalCount(ref MainObject);
                MainSrvObject.WriteStatus(MainObject);
            }
        }
    }
}
