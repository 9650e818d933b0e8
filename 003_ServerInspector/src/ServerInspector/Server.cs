/*
 * Holds one monitored host's settings: address, credentials, domain, per-weekday schedule values,
 * check interval, status and its list of resources. It is marked serializable, so anything stored
 * in Resources must be serializable too.
 */
using System;
using System.Collections;

namespace ServerInspector
{
    [Serializable]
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

        /// <summary>
        /// Resources is an untyped ArrayList. The constructor starts it empty rather than null, but
        /// the setter accepts any value, including null.
        /// </summary>
        public ArrayList Resources { get { return _resources; } set { _resources = value; } } public string Description { get; set; }
        public string Host { get; set; }
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public Guid Id { get; set; }

        public Server()
        {
            Resources = new ArrayList();
        }
    }
}
