using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Synero.LanguageEditor.Objects;

namespace Synero.LanguageEditor.Factories
{
    /// <summary>
    /// The languages of the open folder, one file each, with the encoding of that file.
    /// </summary>
    public static class LanguageFactory
    {
        private static readonly List<Language> m_languages = new List<Language>();

        public static List<Language> Languages
        {
            get { return m_languages; }
        }

        /// <summary>
        /// Reads the name and the encoding of each language file in the folder; a known pair is
        /// taken from LanguageManager.Languages.
        /// </summary>
        public static void Init(string directory)
        {
            m_languages.Clear();
            foreach (string file in Directory.GetFiles(directory, "*.xml"))
            {
                using (var reader = new XmlTextReader(file))
                {
                    reader.MoveToContent();
                    string name = reader.GetAttribute("name");
                    Encoding encoding = reader.Encoding ?? Encoding.UTF8;
                    Language language = LanguageManager.Languages.FirstOrDefault(l => l.Name == name && l.Encoding.WebName == encoding.WebName)
                                        ?? new Language { Name = name, Encoding = encoding };
                    AddLanguage(language);
                }
            }
        }

        /// <summary>
        /// A language whose name is there already is not added again.
        /// </summary>
        public static void AddLanguage(Language language)
        {
            if (!m_languages.Any(l => l.Name == language.Name))
                m_languages.Add(language);
        }

        /// <summary>
        /// A usable name is letters and underscores, e.g. "en" or "ru_u", with an encoding.
        /// </summary>
        public static bool Validate(Language language)
        {
            return language != null && language.Encoding != null && !string.IsNullOrEmpty(language.Name)
                   && Regex.IsMatch(language.Name, "^[A-Za-z_]+$");
        }

        /// <summary>
        /// Writes "&lt;name&gt;.xml" for each language in its own encoding, groups as nested
        /// elements and words as CDATA.
        /// </summary>
        public static bool Save(string directory)
        {
            bool result = true;
            try
            {
                Directory.CreateDirectory(directory);
                foreach (Language language in m_languages)
                {
                    // A word not yet translated into this language is written empty.
                    foreach (WordTranslation word in WordTranslationFactory.GetWords(null).Values)
                        if (!word.Translations.ContainsKey(language.Name))
                            word.Translations.Add(language.Name, "");
                    var root = new XElement("language", new XAttribute("name", language.Name));
                    var template = new XDocument(root);
                    foreach (string group in WordGroupFactory.Groups)
                    {
                        XElement parent = root;
                        foreach (string part in group.Split('.'))
                        {
                            XElement child = parent.Element(part);
                            if (child == null)
                                parent.Add(child = new XElement(part));
                            parent = child;
                        }
                    }
                    result = WordTranslationFactory.Save(template, language.Name) && result;
                    var settings = new XmlWriterSettings { Encoding = language.Encoding, Indent = true };
                    using (XmlWriter writer = XmlWriter.Create(Path.Combine(directory, language.Name + ".xml"), settings))
                    {
                        template.Save(writer);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }
    }
}
