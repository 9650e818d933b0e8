/*
 * Resource subtype with a process name, an instance count string and an AlertAtLease flag.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceProcess : Resource
	{
        public string ProcessName {get;set;}
        public bool AlertAtLease { get; set; }
        public string Instances { get; set; }
	}
}
