/*
 * Keeps all word translations in one static dictionary keyed by dotted code and kept in step with
 * WordGroupFactory. Init(directory) clears both stores, merges each XML file's text into words
 * with one entry per language, then builds the groups from the word codes. AddWord,
 * LoadWordFromProject and DeleteWord edit words and create or delete parent groups, and Save
 * writes one language into an XML template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Synero.LanguageEditor.Objects;


namespace Synero.LanguageEditor.Factories
{
    public static class WordTranslationFactory
    {
        #region fields
        /// <summary>
        /// Keyed by the word's dotted code; each value maps a language name to its text.
        /// </summary>
        private static readonly Dictionary<string, WordTranslation> m_words = new Dictionary<string, WordTranslation>();
        #endregion

        #region Methods
        private static string getXPathQuery(string code)
        {
            // Dots become path steps: "menu.file" gives "/language/menu/file/text()", and an empty
            // code gives "/language//text()", which matches text at any depth.
            return string.Format(FactoryConstants.XPATH_WORD, code.Replace('.', '/'));
        }

        private static string getWordTranslationCode(XmlNode node)
        {
            if (node == null || node.ParentNode == null) return "";
            string code = node.ParentNode.Name;
            node = node.ParentNode;

            // Prepends ancestor names until reaching the element directly under the root language
            // element, so text in /language/menu/file yields "menu.file"; a parentless node yields
            // "".
            while (node.ParentNode != null &&
                   (!"language".Equals(node.ParentNode.Name) || !node.ParentNode.ParentNode.Name.Equals("#document")))
            {
                code = node.ParentNode.Name + '.' + code;
                node = node.ParentNode;
            }

            return code;
        }

        public static void Init(string directory)
        {
            // Clears words and groups first so a reload does not keep words from an earlier load.
            Init();
            string[] files = Directory.GetFiles(directory, "*.xml");

            foreach (string file in files)
            {
                var doc = new XmlDocument();
                doc.Load(file);
                getWordTranslations(doc, string.Empty);
            }

            // Groups are built only after every file has been merged.
            WordGroupFactory.Init(m_words.Keys.ToList());
        }

        public static void Init()
        {
            m_words.Clear();
            WordGroupFactory.Init();
        }

        private static void getWordTranslations(XmlNode langFile, string groupCode)
        {
            string path = getXPathQuery(groupCode);

            XmlNodeList nodes = langFile.SelectNodes(path);
            // The language comes from the root's name attribute; the same code in several files
            // gathers one entry per language, and a repeat in one language keeps the text read
            // last.
            string lang = langFile.SelectSingleNode(FactoryConstants.XPATH_LANG).Value;
            if (nodes == null) return;

            foreach (XmlNode node in nodes)
            {
                string wordCode = getWordTranslationCode(node);
                var word = new WordTranslation();

                if (m_words.ContainsKey(wordCode))
                {
                    word = m_words[wordCode];
                }
                else
                {
                    word.Code = wordCode;
                    m_words.Add(wordCode, word);
                }

                if (word.Translations.ContainsKey(lang)) word.Translations.Remove(lang);
                word.Translations.Add(lang, node.Value);
            }
        }

        public static Dictionary<string, WordTranslation> GetWords(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                // Returns the live dictionary, not a copy, so edits through it change the
                // factory's state.
                return m_words;
            }

            return m_words.Values.Where(w => WordGroupFactory.IsDescendant(code, w.Code)).ToDictionary(w => w.Code);
        }

        public static bool Save(XDocument template, string lang)
        {
            try
            {
                // A missing translation for lang or a missing parent element throws, so the method
                // returns false with the elements already appended left in the template.
                m_words.Values.ToList().ForEach(word =>
                {
                    XElement parent = template.XPathSelectElement(WordGroupFactory.GetGroupXPath(WordGroupFactory.GetGroupParentCode(word.Code)));
                    var el = new XElement(XName.Get(WordGroupFactory.GetGroupName(word.Code)));
                    el.Add(new XCData(word.Translations[lang]));
                    parent.Add(el);
                });
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static WordTranslation GetWord(string code)
        {
            return m_words.ContainsKey(code) ? m_words[code] : null;
        }

        public static EWordErrors LoadWordFromProject(WordTranslation word)
        {
            WordTranslation dictWord = GetWord(word.Code);
            if (dictWord == null)
            {
                return AddWord(word, true);
            }

            // Copies only languages the stored word lacks, so existing translations are never
            // overwritten.
            foreach (KeyValuePair<string, string> pair in word.Translations)
            {
                if (!dictWord.Translations.ContainsKey(pair.Key))
                {
                    dictWord.Translations.Add(pair.Key, pair.Value);
                }
            }

            return EWordErrors.None;
        }

        /// <summary>
        /// Checks run in order: null code, duplicate when isNew, code already used by a group, then
        /// no parent group; with isNew false an existing word is replaced by the passed object.
        /// </summary>
        public static EWordErrors AddWord(WordTranslation word, bool isNew)
        {
            if (word.Code == null)
            {
                return EWordErrors.WordCodeInvalid;
            }

            if (m_words.ContainsKey(word.Code) && isNew)
            {
                return EWordErrors.WordDuplicated;
            }

            if (WordGroupFactory.IsGroupExists(word.Code))
            {
                return EWordErrors.GroupDuplicated;
            }

            string groupCode = WordGroupFactory.GetGroupParentCode(word.Code);
            if (string.IsNullOrEmpty(groupCode))
            {
                return EWordErrors.WordCodeInvalid;
            }

            if (m_words.ContainsKey(word.Code))
            {
                m_words.Remove(word.Code);
            }

            // Creates the parent group so it exists before the word is stored.
            if (!WordGroupFactory.IsGroupExists(groupCode))
            {
                WordGroupFactory.AddGroup(groupCode);
            }

            m_words.Add(word.Code, word);

            return EWordErrors.None;
        }

        public static void DeleteWord(WordTranslation word)
        {
            if (m_words.ContainsKey(word.Code))
            {
                m_words.Remove(word.Code);
            }

            string groupCode = WordGroupFactory.GetGroupParentCode(word.Code);
            // When the parent code is empty, GetWords returns every word, so that group goes only
            // once the dictionary is empty.
            if (GetWords(groupCode).Count == 0)
            {
                WordGroupFactory.DeleteGroup(groupCode);
            }
        }

        /// <summary>
        /// None and unknown values give an empty string.
        /// </summary>
        public static string GetErrorText(EWordErrors error)
        {
            switch (error)
            {
                case EWordErrors.None:
                    return string.Empty;
                case EWordErrors.WordDuplicated:
                    return "Word with the same key already exists!";
                case EWordErrors.GroupDuplicated:
                    return "Group with the same key already exists!";
                case EWordErrors.WordCodeInvalid:
                    return "Word cannot have specified code!";
                default:
                    return string.Empty;
            }
        }

        #endregion
    }
}
