using Humanizer;

namespace LORDATIA.Shared.Helpers
{
    /// <summary>
    /// English word forms for entity, view and field names.
    /// </summary>
    public static class Inflector
    {
        public static string Singularize(string word)
        {
            return word.Singularize(false);
        }

        public static string Pluralize(string word)
        {
            return word.Pluralize(false);
        }

        /// <summary>
        /// The prefix of the fields a foreign key column brings in: "authorId" gives "author".
        /// </summary>
        public static string GetInnerFieldPrefix(string fieldName)
        {
            string prefix = (fieldName + ".").Replace("Id.", "");
            if (prefix.EndsWith("."))
            {
                prefix = prefix.Remove(prefix.Length - 1);
            }
            return prefix;
        }
    }
}
