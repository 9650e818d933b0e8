using System;

namespace ServerInspector
{
    /// <summary>
    /// Settings for shutting down a computer, or restarting it when Restart is set.
    /// </summary>
    class Action_Computer
    {
        public Guid Id { get; set; }
        public string Domain { get; set; }
        public string Hostname { get; set; }
        public bool Restart { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
