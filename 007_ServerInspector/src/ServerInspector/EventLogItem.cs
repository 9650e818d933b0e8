/*
 * Plain data holder for one event log entry, with no logic of its own; every field except LogTime
 * is a string.
 */
using System;


namespace ServerInspector {
    public class EventLogItem {
        
        private string _eventType;

        /// <summary>
        /// Backed by its own field, declared further down, so it is separate from EventType and
        /// setting one leaves the other unchanged.
        /// </summary>
        public string EventTypeString {
            get { return _eventTypeString; }
            set { _eventTypeString = value; }
        }
        public string EventType {
            get { return _eventType; }
            set { _eventType = value; }
        }
        private string _eventID;

        public string EventID {
            get { return _eventID; }
            set { _eventID = value; }
        }
        private string _eventSource;

        public string EventSource {
            get { return _eventSource; }
            set { _eventSource = value; }
        }
        private string _eventCategory;

        public string EventCategory {
            get { return _eventCategory; }
            set { _eventCategory = value; }
        }
        private string _eventUser;

        public string EventUser {
            get { return _eventUser; }
            set { _eventUser = value; }
        }
        private string _description;

        public string Description {
            get { return _description; }
            set { _description = value; }
        }
        private DateTime _logTime;
        private string _eventTypeString;

        /// <summary>
        /// Stays at DateTime.MinValue until it is set, because the constructor assigns nothing.
        /// </summary>
        public DateTime LogTime {
            get { return _logTime; }
            set { _logTime = value; }
        }
        /// <summary>
        /// Leaves every string property null.
        /// </summary>
        public EventLogItem() {
           
        }
    }
}
