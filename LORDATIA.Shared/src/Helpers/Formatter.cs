namespace LORDATIA.Shared.Helpers
{
    /// <summary>
    /// Text helpers for generated code.
    /// </summary>
    public static class Formatter
    {
        /// <summary>
        /// Four spaces a level, so the generators' trimming of trailing blanks takes it too.
        /// </summary>
        public static string GetIndentString(int level)
        {
            return new string(' ', 4 * level);
        }

        public static string LoFirst(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return text.Substring(0, 1).ToLower() + text.Remove(0, 1);
        }

        public static string UcFirst(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return text.Substring(0, 1).ToUpper() + text.Remove(0, 1);
        }
    }
}
