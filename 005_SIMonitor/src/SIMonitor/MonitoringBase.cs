using System;
using System.Reflection;
using System.Resources;
using ServerInspector;

namespace SIMonitor
{
    /// <summary>
    /// Base of every check: the engine's strings, the interval counter of a check and the
    /// maintenance hours of a server.
    /// </summary>
    class Monitoring
    {
        /// <summary>
        /// The engine's strings (status texts, explanations), in the thread's UI culture.
        /// </summary>
        protected static ResourceManager m_ResourceManager = new ResourceManager("SIMonitor.SIMonitor", Assembly.GetExecutingAssembly());

        /// <summary>
        /// The pass of the check's interval the engine is in: a check runs when it is 1.
        /// </summary>
        protected int GetIntervalCount(Resource ResourceObject)
        {
            return ResourceObject.IntervalCounter;
        }

        /// <summary>
        /// Moves the counter on by one pass (a pass is a minute) and back to 1 once the check's
        /// interval has passed; an interval in hours counts 60 passes an hour.
        /// </summary>
        protected void UpdateIntervalCount(ref Resource ResourceObject)
        {
            int passes = ResourceObject.Interval;
            if (ResourceObject.IntervalUnit == Resource.IntervalType.itHours)
            {
                passes = passes * 60;
            }
            ResourceObject.IntervalCounter = ResourceObject.IntervalCounter + 1;
            if (ResourceObject.IntervalCounter > passes)
            {
                ResourceObject.IntervalCounter = 1;
            }
        }

        /// <summary>
        /// Today's maintenance hours of a server: a character per hour, null when not set.
        /// </summary>
        public string GetDayValue(Server ServerObject)
        {
            switch (DateTime.Now.DayOfWeek)
            {
                case DayOfWeek.Monday: return ServerObject.Monday;
                case DayOfWeek.Tuesday: return ServerObject.Tuesday;
                case DayOfWeek.Wednesday: return ServerObject.Wednesday;
                case DayOfWeek.Thursday: return ServerObject.Thursday;
                case DayOfWeek.Friday: return ServerObject.Friday;
                case DayOfWeek.Saturday: return ServerObject.Saturday;
                default: return ServerObject.Sunday;
            }
        }
    }
}
