/*
 * Holds the settings and state of one monitored host as a serializable data object; the
 * constructor gives it an empty resource list, and every other property starts at its type
 * default.
 */
using System.Collections;

namespace ServerInspector
{
    /// <summary>
    /// Lets the runtime's formatters serialize instances, including the resource ArrayList, whose
    /// elements must be serializable too.
    /// </summary>
    [System.Serializable]
    public class Server
    {
        private ArrayList _resources;

        public string ExeOutput { get; set; }

        public int Interval { get; set; }

        public string IntervalType { get; set; }

        public string Domain { get; set; }

        public string Status { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public ArrayList Resources
        {
            get
            {
                return _resources;
            }
            set
            {
                _resources = value;
            }
        }

        public string Description { get; set; }

        public string Host { get; set; }

        public string Monday { get; set; }

        public string Tuesday { get; set; }

        public string Wednesday { get; set; }

        public string Thursday { get; set; }

        public string Friday { get; set; }

        public string Saturday { get; set; }

        public string Sunday { get; set; }

        public System.Guid Id { get; set; }

        public string Group { get; set; }

        public bool Deactivated { get; set; }

        /// <summary>
        /// Starting with an empty list lets callers add resources without a null check; the setter
        /// can still replace it.
        /// </summary>
        public Server()
        {
            Resources = new ArrayList();
        }
    }
}
