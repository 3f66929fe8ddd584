/*
 * XPath patterns for a word's text by path and for the language name.
 */
namespace Synero.LanguageEditor.Factories
{
    public static class FactoryConstants
    {
        public const string XPATH_WORD = "/language/{0}/text()";
        public const string XPATH_LANG = "/language/@name";
    }
}
