/*
 * Resource subtype with a free memory amount and a string unit.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceRAM : Resource
	{
        public int FreeMem { get; set; }
        public string FreeMemUnit { get; set; }
	}
}
