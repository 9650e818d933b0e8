/*
 * Holds one URL action, whose Url ExecuteActions passes to SICore.InvokeUrl.
 */
using System;

namespace ServerInspector
{
    class Action_Url
    {
        public Guid Id { get; set; }
        public string Url { get; set; }
    }
}
