/*
 * Resource subtype for a URL check: flags choosing availability, text or content-change tests,
 * optional credentials and user agent, and a stored hash.
 */
using System;

namespace ServerInspector
{
    [
    Serializable()
    ]
    internal class ResourceHTTP : Resource
    {
        public bool UseAuthentication {get;set;}
        public bool CheckAvailability {get;set;}
        public bool CheckContainsString {get;set;}
        public bool CheckContentChanges {get;set;}
        public bool StringContains {get;set;}
        public bool StringNotContains {get;set;}
        public string URL {get;set;}
        public string HttpTimeout {get;set;}
        public string HttpUsername {get;set;}
        public string UserAgent { get; set; }
        public string HttpPassword {get;set;}
        public string CheckString {get;set;}
        public bool AttachScreenshot { get; set; }
        public string FileHash { get; set; }

        /// <summary>
        /// FileHash starts as an empty string rather than null; every other string here starts
        /// null.
        /// </summary>
        public ResourceHTTP()
        {
            this.FileHash = String.Empty;
        }
    }
}
