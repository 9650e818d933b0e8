/*
 * Resource subtype with a server, a time zone string, a daylight saving flag and integer
 * differences in seconds and minutes.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceNTP : Resource
	{
        public string NTPServer {get;set;}
        public string TimeZone {get;set;}
        public bool DayLightSavingTime {get;set;}
        public int DifferenceSeconds {get;set;}
        public int DifferenceMinutes {get;set;}
	}
}
