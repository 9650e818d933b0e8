/*
 * Resource subtype adding an integer timeout and an echo request count.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourcePing : Resource
	{
        public int Timeout {get;set;}  
        public int EchoRequestsCount { get; set; }
    }
}
