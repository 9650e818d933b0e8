namespace ServerInspector
{
    /// <summary>
    /// Defines program constants
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// The current inspector version
        /// </summary>
        public const string IXIInspectorVersion = "3.0.3";

        /// <summary>
        /// The major version number
        /// </summary>
        public const string ServerInspectorMajorVersion = "3.3";

        /// <summary>
        /// The minor version number
        /// </summary>
        public const string ServerInspectorMinorVersion = "4";

        /// <summary>
        /// Defines the minimum update interval in seconds
        /// </summary>
        public const int AppUpdateInterval = 2;

        /// <summary>
        /// Static key for encrypting passwords
        /// </summary>
        public const string EncryptPW = "<ENCRYPTION_KEY>";
    }
}
