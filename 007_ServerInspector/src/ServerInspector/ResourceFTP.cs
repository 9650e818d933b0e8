/*
 * Resource subtype with FTP connection settings: host, port and timeout as strings, credentials,
 * and a passive mode flag.
 */
using System;

namespace ServerInspector
{
    [
    Serializable()
    ]
    internal class ResourceFTP : Resource
    {
        public string Host {get;set;}
        public string Port {get;set;}
        public string FTPTimeout {get;set;}
        public string Username {get;set;}
        public string Password {get;set;}
        public bool PassiveFTP {get;set;}
    }
}
