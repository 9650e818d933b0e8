/*
 * Resource subtype naming a printer with a string status code and ten boolean conditions, from
 * general error to a full output bin, each false until set.
 */
using System;

namespace ServerInspector
{
    [
    Serializable()
    ]
    internal class ResourcePrinter : Resource
    {
        public string Printer { get; set; }
        public string StatusCode { get; set; }

        public bool GeneralError { get; set; }
        public bool Offline { get; set; }
        public bool NoPaper { get; set; }
        public bool LowPaper { get; set; }
        public bool NoToner { get; set; }
        public bool LowToner { get; set; }
        public bool DoorOpen { get; set; }
        public bool Jammed { get; set; }
        public bool ServiceRequested { get; set; }
        public bool OutputBinFull { get; set; }
    }
}
