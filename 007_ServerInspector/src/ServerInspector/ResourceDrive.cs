/*
 * Resource subtype holding a drive letter and a space limit with its unit, all strings.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceDrive : Resource
	{
        public string DriveLetter {get;set;}
        public string DriveSpace {get;set;}
        public string DriveSpaceUnit {get;set;}
	}
}
