/*
 * Resource subtype adding a host string and integer timeout and port.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceTCP : Resource
	{
        public string Host {get;set;}
        public int Timeout {get;set;}
        public int Port {get;set;}
	}
}
