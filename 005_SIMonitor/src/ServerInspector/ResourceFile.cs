/*
 * File resource settings: the file name, a search string, a stored hash, parameters, and flags
 * choosing which file conditions raise alerts and whether matching is case sensitive.
 */
using System;
using ServerInspector;

namespace ServerInspector
{

	[Serializable]
	class ResourceFile : Resource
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

        public ResourceFile()
        {
        
            // FileHash starts empty; the other strings start null.
            this.FileHash = string.Empty;
        }
	}
}
