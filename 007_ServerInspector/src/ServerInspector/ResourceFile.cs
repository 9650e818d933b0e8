/*
 * Resource subtype for one file: its name, a search string, a stored hash, and flags choosing
 * which conditions raise an alert.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceFile : Resource
	{
        public string Filename { get; set; }
        public string FileString { get; set; }
        public string FileHash { get; set; }
        public string Parameters { get; set; }
		public bool AlertIfExists { get; set; }
		public bool AlertIfNotExists { get; set; }
		public bool AlertIfChanges { get; set; }
		public bool AlertIfContainsString { get; set; }
		public bool CaseSensitive { get; set; }

        /// <summary>
        /// FileHash starts empty, not null, unlike the other strings.
        /// </summary>
        public ResourceFile()
        {
            this.FileHash = String.Empty;
        }
	}
}
