/*
 * One word: its dotted code and a map from language name to text. The map starts empty, and its
 * setter replaces it outright.
 */
using System.Collections.Generic;


namespace Synero.LanguageEditor.Objects
{
    public class WordTranslation
    {
        private Dictionary<string, string> m_translations = new Dictionary<string, string>();

        #region properties
        public string Code { get; set; }

        public Dictionary<string, string> Translations
        {
            get { return m_translations; }
            set { m_translations = value; }
        }
        #endregion
    }
}
