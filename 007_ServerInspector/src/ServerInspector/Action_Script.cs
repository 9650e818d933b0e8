/*
 * Holds one script action; its Script text is run through the WScript executable.
 */
using System;

namespace ServerInspector
{
    class Action_Script
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Script { get; set; }
    }
}
