/*
 * Resource subtype with ResourceMSSql's host, credentials, database and query strings, plus an
 * integer Port.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
    internal class ResourceOracle : Resource
	{
        public string Hostname {get;set;}
        public string Username {get;set;}
        public string Password {get;set;}
        public string Database { get; set; }
        public string Query {get;set;}
        public int Port { get; set; }
	}
}
