/*
 * Names the translations file and the XML node names used in it: languages, language, name,
 * default, key and value.
 */
namespace Synero.Generator.Helpers
{
    public static class TranslationConstants
    {
        public const string File = "Translations.xml";

        public struct XML
        {
            public const string Languages = "languages";
            public const string Language = "language";

            public const string Name = "name";
            public const string Default = "default";

            public const string Key = "key";
            public const string Value = "value";
        }
    }
}
