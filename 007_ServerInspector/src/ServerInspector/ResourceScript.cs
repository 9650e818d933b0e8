/*
 * Resource subtype adding only a script file path string.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceScript : Resource
	{
        public string ScriptFile { get; set; }
	}
}
