/*
 * Resource subtype with POP3 settings: host, port and timeout as strings, credentials, an SSL flag
 * and a flag for checking messages.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourcePOP3 : Resource
	{
        public string Hostname {get;set;}
        public string Port {get;set;}
        public string POP3ServerUsername {get;set;}
        public string POP3ServerPassword {get;set;}
        public string POP3TimeOut {get;set;}
        public bool UseSSL {get;set;}
        public bool CheckForMessages { get; set; }
	}
}
