namespace SIMonitor
{
    /// <summary>
    /// Defines the app resource states
    /// </summary>
    public enum AppServerStatus
    {
        /// <summary>
        /// Normal status
        /// </summary>
        Green = 0,

        /// <summary>
        /// Warning status
        /// </summary>
        Yellow = 1,

        /// <summary>
        /// Error status
        /// </summary>
        Red = 2
    }
}
