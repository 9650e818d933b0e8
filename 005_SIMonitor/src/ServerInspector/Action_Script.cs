using System;

namespace ServerInspector
{
    /// <summary>
    /// Defines a script action
    /// </summary>
    class Action_Script
    {
        /// <summary>
        /// Gets or sets the id of the action
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the action
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the script source
        /// </summary>
        public string Script { get; set; }
    }
}
