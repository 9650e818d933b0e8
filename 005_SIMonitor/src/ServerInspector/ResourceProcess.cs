/*
 * Process resource: a process name, an instance count kept as a string, and the AlertAtLease flag,
 * on top of the base resource.
 */
using System;
using ServerInspector;

namespace ServerInspector
{

	[Serializable]
	class ResourceProcess : Resource
	{
		public string ProcessName { get; set; }
		public bool AlertAtLease { get; set; }
		public string Instances { get; set; }
		
		public ResourceProcess()
		{
			
		}
	}
}
