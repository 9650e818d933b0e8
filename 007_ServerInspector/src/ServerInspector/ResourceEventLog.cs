/*
 * Resource subtype holding event log filters: a log name, match strings for text, ID, source,
 * category and user, each with an Ignore twin, flags for the five event types, and a time span
 * switch.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceEventLog : Resource
	{
        public string LogFileName { get; set; }
        public string EventString { get; set; }
        public string EventStringIgnore { get; set; }
        public string EventID { get; set; }
        public string EventIDIgnore { get; set; }
        public string EventSource { get; set; }
        public string EventCategory { get; set; }
        public string EventUser { get; set; }
        public string EventSourceIgnore { get; set; }
        public string EventCategoryIgnore { get; set; }
        public string EventUserIgnore { get; set; }
        /// <summary>
        /// A string, not System.TimeSpan; inside this class the bare name TimeSpan binds to this
        /// property, so the system type needs its full name here.
        /// </summary>
        public string TimeSpan { get; set; }
        public bool EventTypeInformation { get; set; }
        public bool EventTypeWarning { get; set; }
        public bool EventTypeError { get; set; }
        public bool EventTypeSuccessAudit { get; set; }
        public bool EventTypeFailureAudit { get; set; }
        public bool EventContainsString { get; set; }
        public bool EventContainsStringIgnore { get; set; }        
        public bool UseTimeSpan { get; set; }
        public bool AttachLogsToMail { get; set; }
	}
}
