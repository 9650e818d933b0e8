/*
 * Resource subtype for folder checks: a path, AlertIf flags each paired by name with a threshold
 * or text (file count, size with a string unit, search string, file age), plus an extension filter
 * and subdirectory options.
 */
using System;

namespace ServerInspector
{
	[
	Serializable()
	]
	internal class ResourceDirectory : Resource
	{
        public string DirectoryPath { get; set; }
        public string Parameters { get; set; }

		public bool AlertIfExists { get; set; }
		public bool AlertIfChanges { get; set; }
		public bool AlertIfContainsMoreThanXFiles { get; set; }
		public bool AlertIfSizeAboveX { get; set; }
		public bool AlertIfContainsXString { get; set; }
		public bool AlertIfContainsFilesOlderThanX { get; set; }
		public bool AlertIfContainsFilesOlderThanCheckMinimum { get; set; }
		public int AlertFileCount { get; set; }
		public int AlertSizeAboveValue { get; set; }
        public string AlertSizeAboveUnit { get; set; }
		public string AlertString { get; set; }
		public string FileExtensionFilter { get; set; }
		public int AlertFilesOlderValue { get; set; }
		public int AlertFileDateType { get; set; }
		public int AlertIfContainsFilesOlderThanCheckMinimumValue { get; set; }
		public long DirectoryTempSize { get; set; }
		public bool IncludeSubdirectories { get; set; }
		public bool TreatDirsLikeFiles { get; set; }

        /// <summary>
        /// DirectoryTempSize starts at -1 rather than long's default 0, so the starting value stays
        /// apart from any stored size of 0.
        /// </summary>
        public ResourceDirectory()
        {
            DirectoryTempSize = -1;
        }
	}
}
