namespace SIMonitor
{
    /// <summary>
    /// Defines the app resource interval types
    /// </summary>
    public enum AppResourceIntervalType
    {
        /// <summary>
        /// Interval in steps of minutes
        /// </summary>
        Minutes = 0,

        /// <summary>
        /// Interval in steps of hours
        /// </summary>
        Hours = 1
    }
}
