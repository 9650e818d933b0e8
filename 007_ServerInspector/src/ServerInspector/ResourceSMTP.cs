/*
 * Resource subtype with SMTP settings: host, port and timeout as strings, credentials with a
 * UseAuthentication flag, a sender and recipients.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceSMTP : Resource
	{
        public string Hostname {get;set;}
        public string Port {get;set;}
        public string SMTPServerUsername {get;set;}
        public string SMTPServerPassword {get;set;}
        public string SMTPRecipients {get;set;}
        public string SenderAddress {get;set;}
        public string TimeOut {get;set;}
        public bool UseAuthentication { get; set; }
    }
}
