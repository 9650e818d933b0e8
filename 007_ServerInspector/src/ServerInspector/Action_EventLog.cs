/*
 * Holds the settings for one event-log action, which ExecuteActions passes to
 * SICore.WriteEventLogEntry before recording EVENTLOG:OK or EVENTLOG:FAILED.
 */
using System;
using System.Diagnostics;

namespace ServerInspector
{
    class Action_EventLog
    {
        public Guid Id { get; set; }
        public string HostName { get; set; }
        public string EventLogSource { get; set; }
        public int EventLogCategory { get; set; }
        public string Message { get; set; }
        public int EventLog { get; set; }
        public int EventLogId { get; set; }
        public int EventLogType { get; set; }
    }
}
