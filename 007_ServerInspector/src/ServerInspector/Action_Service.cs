using System;

namespace ServerInspector
{
    /// <summary>
    /// Settings for starting, stopping or restarting a service; CtrlType is "START", "STOP" or
    /// "RESTART".
    /// </summary>
    class Action_Service
    {
        public Guid Id { get; set; }
        public string Hostname { get; set; }
        public string Name { get; set; }
        public string CtrlType { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
    }
}
