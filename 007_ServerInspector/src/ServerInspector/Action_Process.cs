/*
 * Holds one process action, whose Filename, Parameters and CheckRunning go to
 * SICore.ExecuteProcess.
 */
using System;

namespace ServerInspector
{
    class Action_Process
    {
        public Guid Id { get; set; }
        public string Parameters { get; set; }
        public string Filename { get; set; }
        public bool CheckRunning { get; set; }
    }
}
