/*
 * A shared static list of strings that any code can read or change.
 */
using System.Collections.Generic;


namespace Synero.LanguageEditor.Forms
{
    public static class Messager
    {
        public static List<string> Items = new List<string>();
    }
}
