using System;

namespace ServerInspector
{
    /// <summary>
    /// Defines a process action. ExecuteActions passes Filename, Parameters and CheckRunning
    /// unchanged to the process helper.
    /// </summary>
    class Action_Process
    {
        /// <summary>
        /// Gets or sets the id of the action
        /// </summary>
        public Guid Id { get; set; }
        
        /// <summary>
        /// Gets or sets the process parameters
        /// </summary>
        public string Parameters { get; set; }

        /// <summary>
        /// Gets or sets the process filename
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets if the process is allowed to run
        /// only once, or if multiple instances are allowed
        /// </summary>
        public bool CheckRunning { get; set; }
    }
}
