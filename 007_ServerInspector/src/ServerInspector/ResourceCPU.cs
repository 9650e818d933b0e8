/*
 * Resource subtype adding only the integer AverageUsage to the shared settings.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceCPU : Resource
	{
        public int AverageUsage {get;set;}
	}
}
