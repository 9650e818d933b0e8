/*
 * Resource subtype adding only an integer Temperature value.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceSensor : Resource
	{
        public int Temperature { get; set; }
	}
}
