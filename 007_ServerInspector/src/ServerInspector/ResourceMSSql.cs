/*
 * Resource subtype holding a host, credentials, a database name and a query, all as strings.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
    internal class ResourceMSSql : Resource
	{
        public string Hostname {get;set;}
        public string Username {get;set;}
        public string Password {get;set;}
        public string Database {get;set;}
        public string Query {get;set;}
	}
}
