/*
 * Holds one monitored host's settings as a serializable bag of public properties: address, domain
 * and credentials, check interval and its type, a string per weekday, group, status and an untyped
 * list of resources. Only the constructor sets a value, so every other property starts at its
 * default.
 */
using System;
using System.Collections;

namespace ServerInspector
{
    [Serializable()]
    public class Server
    {
        #region -- Constructor --
        public Server()
        {
            // Starting with an empty list lets callers add resources at once; assigning null
            // through the setter brings back the null case.
            Resources = new ArrayList();
        }
        #endregion

        #region -- Constants --
        #endregion

        #region -- Members --

        public string ExeOutput { get; set; }

        public int Interval { get; set; }

        public string IntervalType { get; set; }

        public string Domain { get; set; }

        public string Status { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        private ArrayList _resources;
        public ArrayList Resources
        {
            get { return _resources; }
            set { _resources = value; }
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

        public Guid Id { get; set; }

        public string Group { get; set; }

        public bool Deactivated { get; set; }

        #endregion

        #region -- Methods --
        #endregion

        #region -- Events --
        #endregion
    }
}
