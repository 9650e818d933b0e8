/*
 * Drive resource data: a drive letter, a space value and its unit, all kept as strings on top of
 * the base resource.
 */
using System;
using ServerInspector;

namespace ServerInspector
{

	[Serializable]
	class ResourceDrive : Resource
	{
		public string DriveLetter { get; set; }
		public string DriveSpace { get; set; }
		public string DriveSpaceUnit { get; set; }

		public ResourceDrive()
		{
			
		}
	}
}
