using System;

namespace SIMonitor
{
	/// <summary>
	/// Model of the application server object
	/// </summary>
	[Serializable]
	public class AppServer 
	{
		/// <summary>
		/// Public fields rather than properties; Status takes AppServerStatus values.
		/// </summary>
		public string ServerId;
		public string Host;
		public string Description;
		public AppServerStatus Status;
	}
}
