using System;

namespace SIMonitor
{
	/// <summary>
	/// Model of the application resource object
	/// </summary>
	[Serializable]
	public class AppResource
	{
		/// <summary>
		/// Public fields; CheckOnce, CheckXChecks and SendRecovery are ints, not bools.
		/// </summary>
		public string Id;
		public string ServerId;
		public string Type;
		public string Description;
		public AppServerStatus Status;
		public int Interval;
		public AppResourceIntervalType IntervalUnit;
		public int CheckOnce;
		public int CheckXChecks;
		public int SendRecovery;
	}
}
