using System;

namespace ServerInspector
{
    /// <summary>
    /// Defines a URL action. ExecuteActions passes Url unchanged to the invoke helper and records
    /// URL:OK or URL:FAILED.
    /// </summary>
    class Action_Url
    {
        /// <summary>
        /// Gets or sets the id of the action
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the url to be invoked
        /// </summary>
        public string Url { get; set; }
    }
}
