/*
 * Lists two application languages, English and German.
 */
namespace ServerInspector
{
    public enum ApplicationLanguage
    { 
        AlEnglish, 
        AlGerman
    };
}
