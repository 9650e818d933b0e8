/*
 * Resource subtype naming a service by display or internal name, with a flag for each choice.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceService : Resource
	{
        public bool UseDisplayName {get;set;}
        public bool UseInternalName {get;set;}
        public string ServiceDisplayName {get;set;}
        public string ServiceInternalName {get;set;}
	}
}
