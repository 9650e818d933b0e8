/*
 * Resource subtype with ten independent boolean flags, Controller1 to Controller10, all false
 * until set; it adds no other settings.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceISDN : Resource
	{
		public bool Controller1 { get; set; }
		public bool Controller2 { get; set; }
		public bool Controller3 { get; set; }
		
		public bool Controller4 { get; set; }
		public bool Controller5 { get; set; }
		public bool Controller6 { get; set; }

		public bool Controller7 { get; set; }
		public bool Controller8 { get; set; }
		public bool Controller9 { get; set; }
		public bool Controller10 { get; set; }
	}
}
