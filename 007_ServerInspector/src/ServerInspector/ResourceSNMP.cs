/*
 * Resource subtype with an OID, a reference value, a community string and an integer operator.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceSNMP : Resource
	{
        public int OIDOperator { get; set; }
        public string OID { get; set; }
        public string OIDReferenceValue { get; set; }
        public string CommunityString { get; set; }
	}
}
