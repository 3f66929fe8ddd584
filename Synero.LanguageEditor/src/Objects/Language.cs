/*
 * A language's name and text encoding; GetFullName joins them, so "English" with UTF-8 gives
 * "English (utf-8)".
 */
using System.Text;


namespace Synero.LanguageEditor.Objects
{
    public class Language
    {
        #region properties
        public string Name { get; set; }
        public Encoding Encoding { get; set; }

        public string GetFullName
        {
            get { return string.Format("{0} ({1})", Name, Encoding.WebName); }
        }
        #endregion
    }
}
