/*
 * Resource subtype with two groups: SMTP values for sending a message, and a second host group
 * (Hostname, Port, Timeout, credentials, UseSSL) alongside CheckIMAP, MinutesToWait and
 * DeleteMessage.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceEmailRoute : Resource
	{
        public string SMTPHostname {get;set;}
        /// <summary>
        /// Ports and timeouts here are strings and must be parsed before use as numbers.
        /// </summary>
        public string SMTPPort {get;set;}
        public string SMTPTimeout {get;set;}
        public string SMTPUsername {get;set;}
        public string SMTPPassword {get;set;}
        public string SMTPRecipient {get;set;}
        public string SMTPSender {get;set;}
        public bool UseSMTPAuthentication {get;set;}

        public bool CheckIMAP {get;set;}
        public bool UseSSL {get;set;}
        public string Hostname {get;set;}
        public string Port {get;set;}
        public string Timeout {get;set;}
        public string Username { get; set; }
        public string Password { get; set; }
        public int MinutesToWait { get; set; }
        public bool DeleteMessage {get;set;}
	}
}
