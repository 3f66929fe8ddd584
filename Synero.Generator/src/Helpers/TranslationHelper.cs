/*
 * Loads translation key/value pairs once into a shared static dictionary, from an XML file in the
 * folder of the executing assembly. The static constructor creates the dictionary and calls Load,
 * so the first use of the class triggers loading. Because Initialized is set at the start of Load,
 * any later call returns false. processTranslations reads only the first language element whose
 * default attribute parses as true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Synero.Generator.Helpers
{
    public static class TranslationHelper
    {
        public static bool Initialized;
        public static Dictionary<string, string> Translations;

        static TranslationHelper()
        {
            Translations = new Dictionary<string, string>();
            Load();
        }

        public static bool Load()
        {
            if (Initialized)
            {
                return false;
            }

            // Set before reading, so a missing or unreadable file is not tried again and the
            // dictionary simply stays empty.
            Initialized = true;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources such as DTDs are not fetched while the file is
            // parsed.
            doc.XmlResolver = null;
            try
            {
                FileInfo assemblyInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                string translationFile = assemblyInfo.DirectoryName + "\\" + TranslationConstants.File;
                if (File.Exists(translationFile))
                {
                    doc.Load(translationFile);
                    processTranslations(doc);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Any failure while reading or parsing gives false; pairs already added before the
                // failure stay in Translations.
                return false;
            }
            return true;
        }

        static void processTranslations(XmlDocument doc)
        {
            XmlNodeList languages = doc.GetElementsByTagName(TranslationConstants.XML.Language);
            foreach (XmlNode language in languages)
            {
                bool isDefault = false;
                if (language.Attributes[TranslationConstants.XML.Default] != null)
                {
                    bool.TryParse(language.Attributes[TranslationConstants.XML.Default].Value, out isDefault);
                }

                if (isDefault)
                {
                    // Only elements with both key and value attributes count; other child nodes,
                    // such as text and comments, whose Attributes is null, are skipped.
                    foreach (XmlNode node in language.ChildNodes)
                    {
                        if (node.Attributes != null && node.Attributes[TranslationConstants.XML.Key] != null && node.Attributes[TranslationConstants.XML.Value] != null)
                        {
                            string key = node.Attributes[TranslationConstants.XML.Key].Value;
                            string val = node.Attributes[TranslationConstants.XML.Value].Value;

                            // The first occurrence of a key wins; later duplicates in the same
                            // language are ignored.
                            if (!Translations.ContainsKey(key))
                            {
                                Translations.Add(key, val);
                            }
                        }
                    }
                    // Stops after the first default language, so any later language marked as
                    // default is not read.
                    break;
                }
            }
        }
    }
}
