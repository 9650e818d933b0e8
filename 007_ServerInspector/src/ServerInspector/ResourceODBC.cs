/*
 * Resource subtype holding a data source name, ODBC credentials and a query, all strings.
 */
using System;

namespace ServerInspector
{
    [
    Serializable()
    ]
    internal class ResourceODBC : Resource
    {
        public string DSN {get;set;}
        public string ODBCUsername {get;set;}
        public string ODBCPassword {get;set;}
        public string Query {get;set;}
    }
}
