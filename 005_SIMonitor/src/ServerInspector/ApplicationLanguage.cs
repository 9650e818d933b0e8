namespace ServerInspector
{
    /// <summary>
    /// Defines the user interface language types
    /// </summary>
    public enum ApplicationLanguage
    {
        /// <summary>
        /// Englisch
        /// </summary>
        AlEnglish = 0,

        /// <summary>
        /// Deutsch
        /// </summary>
        AlGerman = 1
    }
}
