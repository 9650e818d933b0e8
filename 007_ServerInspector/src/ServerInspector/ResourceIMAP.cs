/*
 * Resource subtype with IMAP settings: host, port and timeout as strings, credentials, SSL, a
 * mailbox name and a flag for checking messages.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceIMAP : Resource
	{
        public string Port {get;set;}
        public string Hostname {get;set;}
        public string IMAPServerUsername {get;set;}
        public string IMAPServerPassword {get;set;}
        public string IMAPTimeOut {get;set;}
        public bool UseSSL {get;set;}
        public bool CheckForMessages { get; set; }
        public string ImapMailbox { get; set; }
	}
}
