/*
 * ISDN resource with ten independent on/off switches, one per numbered controller, held on top of
 * the base resource fields.
 */
using System;
using ServerInspector;

namespace ServerInspector
{

	[Serializable]
	class ResourceISDN : Resource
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
		
		public ResourceISDN()
		{
			
		}
	}
}
