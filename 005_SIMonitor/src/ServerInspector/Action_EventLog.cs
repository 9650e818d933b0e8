using System;

namespace ServerInspector
{
    /// <summary>
    /// Defines an event log action
    /// </summary>
    class Action_EventLog
    {
        /// <summary>
        /// Unique id of the action
        /// </summary>
        public Guid Id { get; set; }
        
        /// <summary>
        /// Hostname of the computer the action is executed on
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// Gets or sets the log source
        /// </summary>
        public string EventLogSource { get; set; }

        /// <summary>
        /// Gets or sets the category of the event log entry
        /// </summary>
        public int EventLogCategory { get; set; }

        /// <summary>
        /// Gets or sets the message of the event log entry
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets event log type: application, system, etc.
        /// </summary>
        public int EventLog { get; set; }

        /// <summary>
        /// Gets or sets the id of the event log entry
        /// </summary>
        public int EventLogId { get; set; }

        /// <summary>
        /// Gets or sets the event log entry type: error, informational...
        /// </summary>
        public int EventLogType { get; set; }
    }
}
