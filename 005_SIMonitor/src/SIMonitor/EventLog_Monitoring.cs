/*
 * Decides whether one event-log resource on a server is healthy, and records the result. The
 * constructor takes the resource's first detail entry as the filter settings. IsEventLogOK reads
 * the remote log through SICore.GetEventLogItems with the server's credentials. It keeps entries
 * that fall inside the time window, have an enabled event type, pass the ID, source, category,
 * user and text filters, and hit no comma-separated ignore list, collecting them in MatchingLogs.
 * Check runs that test inside the scheduling shared with the other monitors, then updates Status
 * and alert counters, runs actions, sends notifications and writes log rows. It ends by handing
 * the resource to Servers.WriteStatus.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Collections;
using ServerInspector;
using System.Resources;

namespace SIMonitor
{
    /// <summary>
    /// Works on a single event-log resource. All status changes are made on MainObject, and
    /// MatchingLogs is the only state that IsEventLogOK and Check share inside the instance.
    /// </summary>
    class EventLog_Monitoring : Monitoring
    {
        /// <summary>
        /// Filter settings read in the constructor from ResourceDetails[0]. Every match rule and
        /// ignore rule in IsEventLogOK reads from it, and Check reads AttachLogsToMail and
        /// LogFileName from it.
        /// </summary>
        private ResourceEventLog EvtLog;
        /// <summary>
        /// The generic resource record. Check updates its Status, Alerts, TotalAlerts and
        /// notification flags, and passes it by ref to Actions and Notifications.
        /// </summary>
        private Resource MainObject;
        /// <summary>
        /// Supplies the host, username, password and domain used to read the log. Its Host and
        /// Description also go into the debug lines and log rows.
        /// </summary>
        private Server Server;
        /// <summary>
        /// Receives the resource through WriteStatus at the end of every Check, including the early
        /// return for a deactivated resource.
        /// </summary>
        private Servers MainSrvObject;
        private string Hostname = string.Empty;
        /// <summary>
        /// Holds the entries that passed every filter and no ignore rule. It is created here in the
        /// constructor and only appended to in IsEventLogOK, so on an instance that is checked more
        /// than once it still holds entries from earlier calls.
        /// </summary>
        private ArrayList MatchingLogs;

        /// <summary>
        /// Stores the references and takes the first ResourceDetails entry as the event-log
        /// settings. The resource therefore needs at least one detail entry, and that entry must be
        /// a ResourceEventLog.
        /// </summary>
        public EventLog_Monitoring(Server ServerObject, Resource EventLogRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = EventLogRes;
            EvtLog = (ResourceEventLog)EventLogRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
            MatchingLogs = new ArrayList();
        }

        /// <summary>
        /// Returns true while nothing has been kept. IsOK starts at true and turns false only in
        /// two cases: a kept entry leaves MatchingLogs non-empty, or any exception is thrown inside
        /// the try and handled by the catch at the end.
        /// </summary>
        public bool IsEventLogOK()
        {
            bool IsOK = true;
            try
            {
                // Fetches the configured log file from Server.Host and filters each returned entry
                // against EvtLog. An empty result never enters the loop, so IsOK stays true.
                foreach (EventLogItem evtItem in SICore.GetEventLogItems(Server.Host, Server.Username, Server.Password, Server.Domain, EvtLog.LogFileName))
                {
                    // The window is recomputed from the same settings for every entry, so all
                    // entries in one call are held to the same length of look-back.
                    int hours = 0;
                    try
                    {
                        hours = Convert.ToInt32(EvtLog.TimeSpan);
                    }
                    catch
                    {
                        // A TimeSpan value that Convert.ToInt32 rejects falls back to 9999999
                        // hours. That is about 416,666 days, so the cutoff moves more than a
                        // thousand years back and the time test below passes for any entry with a
                        // current timestamp.
                        hours = 9999999;
                    }

                    // With UseTimeSpan off, the same wide window replaces whatever value is
                    // configured, so the age of an entry no longer limits which entries are
                    // examined.
                    if (EvtLog.UseTimeSpan == false)
                    {
                        hours = 9999999;
                    }

                    // The count is passed as hours (first argument of TimeSpan), so a TimeSpan
                    // of 2 accepts entries newer than two hours ago.
                    if (evtItem.LogTime.CompareTo(DateTime.Now.Subtract(new TimeSpan(hours, 0, 0))) > 0)
                    {
                        // Type "0" is rewritten on the entry object itself. Such entries are
                        // judged by the Information rules, and they carry "3" if they are later
                        // attached to a notification.
                        if (evtItem.EventType == "0")
                        {
                            evtItem.EventType = "3";
                        }

                        // Only types "1" to "5" have a case, and entries of any other type are
                        // skipped without touching IsOK. The five cases differ only in which
                        // EventType flag they test.
                        switch (evtItem.EventType.ToUpper())
                        {
                            // The first gate needs Error entries enabled and an ID setting of "*"
                            // or an ID equal to the entry's ID once both are trimmed. For example,
                            // a setting of " 1000 " matches ID "1000".
                            case "1":   // Error
                                if ((EvtLog.EventTypeError == true) &&
                                    (EvtLog.EventID.Trim() == "*" || EvtLog.EventID.Trim() == evtItem.EventID.ToString().Trim()))
                                {
                                    // All remaining filters must hold together. Source must match
                                    // exactly, without trimming. Category is trimmed on both sides
                                    // and fails when the entry has none. The user setting is
                                    // trimmed but compared with the untrimmed entry user. When
                                    // EventContainsString is set, EventString must appear
                                    // somewhere in the description, ignoring case through ToUpper.
                                    // A "*" in the source, category or user setting accepts any
                                    // value.
                                    if ((EvtLog.EventSource.Trim() == "*" || EvtLog.EventSource == evtItem.EventSource) &&
                                        (EvtLog.EventCategory.Trim() == "*" || (evtItem.EventCategory != null && EvtLog.EventCategory.Trim() == evtItem.EventCategory.Trim())) &&
                                        (EvtLog.EventUser.Trim() == "*" || EvtLog.EventUser.Trim() == evtItem.EventUser) &&
                                        (EvtLog.EventContainsString == false || evtItem.Description.ToUpper().IndexOf(EvtLog.EventString.ToUpper()) > -1))
                                    {
                                        // Set to false as soon as any ignore rule hits, and true
                                        // means the entry is kept. Every ignore list is still
                                        // walked after a hit, which does not change the outcome.
                                        bool logContainsIgnoreString = true;
                                        char[] delimiterChars = { ',' };
                                        // Ignore lists are comma separated and empty pieces are
                                        // dropped, so "App,,Sys" gives two names. The pieces
                                        // themselves are not trimmed, so "App, Sys" yields " Sys",
                                        // which can never equal a trimmed category.
                                        string[] aCategoryIgnore = EvtLog.EventCategoryIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string category in aCategoryIgnore)
                                        {
                                            if (evtItem.EventCategory != null && evtItem.EventCategory.Trim() == category)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        // A user listed in EventUserIgnore drops the entry. An
                                        // entry with a null user matches no name in this list.
                                        string[] anevtItemIgnore = EvtLog.EventUserIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string user in anevtItemIgnore)
                                        {
                                            if (evtItem.EventUser != null && evtItem.EventUser.Trim() == user)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        // IDs are compared as trimmed strings against the split
                                        // pieces, so "1000,1001" ignores exactly those two IDs.
                                        string[] aEventIdIgnore = EvtLog.EventIDIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string eventId in aEventIdIgnore)
                                        {
                                            if (evtItem.EventID.Trim() == eventId)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        // Source ignores are compared with the trimmed source,
                                        // whereas the match test above compared the untrimmed
                                        // value.
                                        string[] aEventSourceIgnore = EvtLog.EventSourceIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string source in aEventSourceIgnore)
                                        {
                                            if (evtItem.EventSource.Trim() == source)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        // The ignore text works the same way as the match text: a
                                        // case-insensitive substring of the description, applied
                                        // only when EventContainsStringIgnore is set.
                                        if ((EvtLog.EventContainsStringIgnore == true) && (evtItem.Description.ToUpper().IndexOf(EvtLog.EventStringIgnore.ToUpper()) > -1))
                                        {
                                            logContainsIgnoreString = false;
                                        }

                                        if (logContainsIgnoreString)
                                        {
                                            // Kept entries are the ones Check attaches to the
                                            // error mail when AttachLogsToMail is on.
                                            MatchingLogs.Add(evtItem);
                                        }

                                        // Once the list holds any entry, IsOK is false and nothing
                                        // later in the call sets it back to true.
                                        if (MatchingLogs.Count > 0)
                                        {
                                            IsOK = false;
                                        }
                                    }
                                }
                                break;
                            // Warning case: the same tests as the Error case, gated by
                            // EventTypeWarning.
                            case "2":   // Warning
                                if ((EvtLog.EventTypeWarning == true) &&
                                    (EvtLog.EventID.Trim() == "*" || EvtLog.EventID.Trim() == evtItem.EventID.ToString().Trim()))
                                {
                                    // Source, category, user and text filters behave exactly as in
                                    // the Error case.
                                    if ((EvtLog.EventSource.Trim() == "*" || EvtLog.EventSource == evtItem.EventSource) &&
                                        (EvtLog.EventCategory.Trim() == "*" || (evtItem.EventCategory != null && EvtLog.EventCategory.Trim() == evtItem.EventCategory.Trim())) &&
                                        (EvtLog.EventUser.Trim() == "*" || EvtLog.EventUser.Trim() == evtItem.EventUser) &&
                                        (EvtLog.EventContainsString == false || evtItem.Description.ToUpper().IndexOf(EvtLog.EventString.ToUpper()) > -1))
                                    {
                                        bool logContainsIgnoreString = true;
                                        char[] delimiterChars = { ',' };
                                        // Ignore lists are split and compared as described in the
                                        // Error case.
                                        string[] aCategoryIgnore = EvtLog.EventCategoryIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string category in aCategoryIgnore)
                                        {
                                            if (evtItem.EventCategory != null && evtItem.EventCategory.Trim() == category)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] anevtItemIgnore = EvtLog.EventUserIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string user in anevtItemIgnore)
                                        {
                                            if (evtItem.EventUser != null && evtItem.EventUser.Trim() == user)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] aEventIdIgnore = EvtLog.EventIDIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string eventId in aEventIdIgnore)
                                        {
                                            if (evtItem.EventID.Trim() == eventId)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] aEventSourceIgnore = EvtLog.EventSourceIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string source in aEventSourceIgnore)
                                        {
                                            if (evtItem.EventSource.Trim() == source)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        if ((EvtLog.EventContainsStringIgnore == true) && (evtItem.Description.ToUpper().IndexOf(EvtLog.EventStringIgnore.ToUpper()) > -1))
                                        {
                                            logContainsIgnoreString = false;
                                        }

                                        if (logContainsIgnoreString)
                                        {
                                            MatchingLogs.Add(evtItem);
                                        }

                                        if (MatchingLogs.Count > 0)
                                        {
                                            IsOK = false;
                                        }
                                    }
                                }
                                break;
                            // Information case: it also receives the entries whose type was
                            // rewritten from "0".
                            case "3":   // Information
                                if ((EvtLog.EventTypeInformation == true) &&
                                    (EvtLog.EventID.Trim() == "*" || EvtLog.EventID.Trim() == evtItem.EventID.ToString().Trim()))
                                {
                                    if ((EvtLog.EventSource.Trim() == "*" || EvtLog.EventSource == evtItem.EventSource) &&
                                        (EvtLog.EventCategory.Trim() == "*" || (evtItem.EventCategory != null && EvtLog.EventCategory.Trim() == evtItem.EventCategory.Trim())) &&
                                        (EvtLog.EventUser.Trim() == "*" || EvtLog.EventUser.Trim() == evtItem.EventUser) &&
                                        (EvtLog.EventContainsString == false || evtItem.Description.ToUpper().IndexOf(EvtLog.EventString.ToUpper()) > -1))
                                    {
                                        // An entry is kept only if no ignore list and no ignore
                                        // text hits it.
                                        bool logContainsIgnoreString = true;
                                        char[] delimiterChars = { ',' };
                                        string[] aCategoryIgnore = EvtLog.EventCategoryIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string category in aCategoryIgnore)
                                        {
                                            if (evtItem.EventCategory != null && evtItem.EventCategory.Trim() == category)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] anevtItemIgnore = EvtLog.EventUserIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string user in anevtItemIgnore)
                                        {
                                            if (evtItem.EventUser != null && evtItem.EventUser.Trim() == user)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] aEventIdIgnore = EvtLog.EventIDIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string eventId in aEventIdIgnore)
                                        {
                                            if (evtItem.EventID.Trim() == eventId)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] aEventSourceIgnore = EvtLog.EventSourceIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string source in aEventSourceIgnore)
                                        {
                                            if (evtItem.EventSource.Trim() == source)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        if ((EvtLog.EventContainsStringIgnore == true) && (evtItem.Description.ToUpper().IndexOf(EvtLog.EventStringIgnore.ToUpper()) > -1))
                                        {
                                            logContainsIgnoreString = false;
                                        }

                                        if (logContainsIgnoreString)
                                        {
                                            MatchingLogs.Add(evtItem);
                                        }

                                        if (MatchingLogs.Count > 0)
                                        {
                                            IsOK = false;
                                        }
                                    }
                                }
                                break;
                            // SuccessAudit case, gated by EventTypeSuccessAudit.
                            case "4":   // SuccessAudit
                                if ((EvtLog.EventTypeSuccessAudit == true) &&
                                    (EvtLog.EventID.Trim() == "*" || EvtLog.EventID.Trim() == evtItem.EventID.ToString().Trim()))
                                {
                                    if ((EvtLog.EventSource.Trim() == "*" || EvtLog.EventSource == evtItem.EventSource) &&
                                        (EvtLog.EventCategory.Trim() == "*" || (evtItem.EventCategory != null && EvtLog.EventCategory.Trim() == evtItem.EventCategory.Trim())) &&
                                        (EvtLog.EventUser.Trim() == "*" || EvtLog.EventUser.Trim() == evtItem.EventUser) &&
                                        (EvtLog.EventContainsString == false || evtItem.Description.ToUpper().IndexOf(EvtLog.EventString.ToUpper()) > -1))
                                    {
                                        bool logContainsIgnoreString = true;
                                        char[] delimiterChars = { ',' };
                                        string[] aCategoryIgnore = EvtLog.EventCategoryIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string category in aCategoryIgnore)
                                        {
                                            if (evtItem.EventCategory != null && evtItem.EventCategory.Trim() == category)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] anevtItemIgnore = EvtLog.EventUserIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string user in anevtItemIgnore)
                                        {
                                            if (evtItem.EventUser != null && evtItem.EventUser.Trim() == user)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] aEventIdIgnore = EvtLog.EventIDIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string eventId in aEventIdIgnore)
                                        {
                                            if (evtItem.EventID.Trim() == eventId)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] aEventSourceIgnore = EvtLog.EventSourceIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string source in aEventSourceIgnore)
                                        {
                                            if (evtItem.EventSource.Trim() == source)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        if ((EvtLog.EventContainsStringIgnore == true) && (evtItem.Description.ToUpper().IndexOf(EvtLog.EventStringIgnore.ToUpper()) > -1))
                                        {
                                            logContainsIgnoreString = false;
                                        }

                                        // Kept audit entries join the same list as the other
                                        // types, so a single kept entry of any type makes the
                                        // whole resource fail.
                                        if (logContainsIgnoreString)
                                        {
                                            MatchingLogs.Add(evtItem);
                                        }

                                        if (MatchingLogs.Count > 0)
                                        {
                                            IsOK = false;
                                        }
                                    }
                                }
                                break;
                            // FailureAudit case, gated by EventTypeFailureAudit.
                            case "5":   // FailureAudit
                                if ((EvtLog.EventTypeFailureAudit == true) &&
                                    (EvtLog.EventID.Trim() == "*" || EvtLog.EventID.Trim() == evtItem.EventID.ToString().Trim()))
                                {
                                    if ((EvtLog.EventSource.Trim() == "*" || EvtLog.EventSource == evtItem.EventSource) &&
                                        (EvtLog.EventCategory.Trim() == "*" || (evtItem.EventCategory != null && EvtLog.EventCategory.Trim() == evtItem.EventCategory.Trim())) &&
                                        (EvtLog.EventUser.Trim() == "*" || EvtLog.EventUser.Trim() == evtItem.EventUser) &&
                                        (EvtLog.EventContainsString == false || evtItem.Description.ToUpper().IndexOf(EvtLog.EventString.ToUpper()) > -1))
                                    {
                                        bool logContainsIgnoreString = true;
                                        char[] delimiterChars = { ',' };
                                        string[] aCategoryIgnore = EvtLog.EventCategoryIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string category in aCategoryIgnore)
                                        {
                                            if (evtItem.EventCategory != null && evtItem.EventCategory.Trim() == category)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] anevtItemIgnore = EvtLog.EventUserIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string user in anevtItemIgnore)
                                        {
                                            if (evtItem.EventUser != null && evtItem.EventUser.Trim() == user)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] aEventIdIgnore = EvtLog.EventIDIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string eventId in aEventIdIgnore)
                                        {
                                            if (evtItem.EventID.Trim() == eventId)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        string[] aEventSourceIgnore = EvtLog.EventSourceIgnore.Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string source in aEventSourceIgnore)
                                        {
                                            if (evtItem.EventSource.Trim() == source)
                                            {
                                                logContainsIgnoreString = false;
                                            }
                                        }

                                        if ((EvtLog.EventContainsStringIgnore == true) && (evtItem.Description.ToUpper().IndexOf(EvtLog.EventStringIgnore.ToUpper()) > -1))
                                        {
                                            logContainsIgnoreString = false;
                                        }

                                        if (logContainsIgnoreString)
                                        {
                                            MatchingLogs.Add(evtItem);
                                        }

                                        // As in the other cases, a non-empty list makes the result
                                        // false.
                                        if (MatchingLogs.Count > 0)
                                        {
                                            IsOK = false;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch covers both reading the log and filtering it. A log that cannot be
                // read, or a null field used in a comparison, is therefore reported the same way
                // as a matching entry, and Check raises an error for it.
                SICore.WriteDebugLog("IsEventLogOK - ",ex);
                IsOK = false;
            }
            return IsOK;
        }

        /// <summary>
        /// Runs one scheduling cycle for the resource: it decides whether a check is due, tests the
        /// log, updates status and counters, notifies, and persists the status. Every path except
        /// the deactivated return ends in UpdateIntervalCount and WriteStatus.
        /// </summary>
        public void Check()
        {
            // A fresh Monitoring instance, used only to read the server's day value when the
            // resource inherits the server's maintenance schedule.
            Monitoring mon = new Monitoring();

            // Set the resource status to 'Deactivated' if so
            if (MainObject.Deactivated)
            {
                // A deactivated resource gets the localized Deactivated text and is written out at
                // once, and its interval count is not advanced.
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }

            // Is it only for recovery mail?
            bool RecoveryMail = false;
            // Recovery is pending when the stored status is a real problem (not "OK", not blank
            // and not the Maintenance text) and recovery messages are enabled. That forces a check
            // even when the interval has not come round.
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
            {
                RecoveryMail = true;
            }

            // Is it time to check the resource?
            if (GetIntervalCount(MainObject) == 1 || RecoveryMail)
            {
                // Set flag if in maintenance
                bool Maintenance = true;
                // Maintenance holds what MonitoringAllowed returns for a day value: the server's
                // when InhertMaintenance is set, otherwise the resource's own. When it is true,
                // the normal check runs.
                if (MainObject.InhertMaintenance)
                {
                    // Check if checking is allowed
                    Maintenance = SICore.MonitoringAllowed(mon.GetDayValue(Server));
                }
                else
                {
                    // Check if checking is allowed
                    Maintenance = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }
                
                // Negativ check for exception
                if (Maintenance || RecoveryMail)
                {
                    // Check if the event log is OK
                    if (IsEventLogOK())
                    {
                        // The debug line is written before any state changes, so it records the
                        // raw result of this check.
                        SICore.WriteDebugLog("Check: EventLog (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);

                        // Recovery
                        bool SendRecovery = false;
                        // This must be evaluated before Status is overwritten on the next lines;
                        // read afterwards it would always see "OK" and no recovery message would
                        // go out.
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                        {
                            SendRecovery = true;
                        }

                        // Success resets the consecutive alert count, while TotalAlerts keeps its
                        // value.
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;

                        // In a recovery-only run outside the allowed window, the status still
                        // becomes OK and the recovery message is sent. No OK row is logged,
                        // though, and the notification flags are left as they were.
                        if (Maintenance)    // Negativ check for exception
                        {
                            // Insert the log into the database
                            Log logs = new Log();
                            logs.Insert("EVENTLOG", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);

                            // Reset the notficiation flags
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }

                        // Send recovery message
                        if (SendRecovery)
                        {
                            // The recovery notification gets no contact list, and unlike the error
                            // path it does not run Actions first.
                            Notifications notificationRecovery = new Notifications(Server, "EVENTLOG", ref MainObject, EvtLog, "OK", null, true, false);
                            notificationRecovery.SendRecoveryNotifications(Server, "EVENTLOG", ref MainObject, EvtLog);
                        }
                    }
                    else
                    {
                        // Failures raise an alert only when the interval count is 1. A
                        // recovery-only run that fails again leaves Status, counters and
                        // notifications as they were.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: EventLog (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);

                            // Set Status
                            MainObject.Status = m_ResourceManager.GetString("Error");

                            // Set Alert-Count
                            MainObject.Alerts = MainObject.Alerts + 1;
                            MainObject.TotalAlerts = MainObject.TotalAlerts + 1;    // Raise the total alert count

                            // Execute actions after alert
                            Actions actions = new Actions();
                            ArrayList notificationContacts = new ArrayList();
                            // The list passed by ref to ExecuteActions is the one Notifications
                            // receives as its contacts, so the actions must run before the
                            // notification is built.
                            actions.ExecuteActions(ref MainObject, ref notificationContacts);

                            // Send Notifications
                            Notifications notification = new Notifications(Server, "EVENTLOG", ref MainObject, EvtLog, "Error", notificationContacts, EvtLog.AttachLogsToMail, false);
                            // With AttachLogsToMail set, the entries kept by IsEventLogOK during
                            // this check go into the mail. The same flag is also passed to the
                            // constructor above.
                            if (EvtLog.AttachLogsToMail)
                            {
                                notification.AttachEventLogs = true;
                                notification.MatchingEventLogs = MatchingLogs;
                            }
                            notification.SendNotifications();

                            // Write log
                            Log logs = new Log();
                            // The file log records which log file failed on which host. The
                            // database row stores GetExplanation, read after the notifications
                            // were sent.
                            logs.WriteLogEntryEventLog(Server.Host, EvtLog.LogFileName);
                            logs.Insert("EVENTLOG", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, notification.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    // Outside the allowed window with no recovery pending, the log is not read and
                    // Status shows the localized Maintenance text. The interval count still
                    // advances below.
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }

            // Update the interval count
            UpdateIntervalCount(ref MainObject);

            // Write the status
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
