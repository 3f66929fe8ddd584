using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Synero.Generator;
using LORDATIA.Shared.Helpers;
using LORDATIA.Shared.Model;
using Synero.LanguageEditor.Forms;
using Synero.LanguageEditor.Factories;

namespace Synero.LanguageEditor.Objects
{
    public static class LanguageManager
    {
        public static Language SelectedLanguage;
        /// <summary>
        /// "ru" appears twice with different encodings, so a language is identified by name and
        /// encoding together, not by name alone.
        /// </summary>
        public static readonly List<Language> Languages = new List<Language>
        {
            new Language { Name = "en",    Encoding = Encoding.UTF8 },
            new Language { Name = "ru",    Encoding = Encoding.UTF8 },
            new Language { Name = "ru_u",  Encoding = Encoding.UTF8 },
            new Language { Name = "ru",    Encoding = Encoding.GetEncoding("windows-1251") },
            new Language { Name = "it",    Encoding = Encoding.GetEncoding("windows-1251") }
        };

        private static string m_directory;

        /// <summary>
        /// Sets the directory used later by the parameterless Save, then initialises both factories
        /// from it.
        /// </summary>
        public static void Load(string directory)
        {
            m_directory = directory;
            LanguageFactory.Init(directory);
            WordTranslationFactory.Init(directory);
        }

        /// <summary>
        /// Returns entity names with a lower-case first letter, skipping entities flagged as not
        /// translated; these names become the {0} in the object key templates.
        /// </summary>
        public static List<string> Preload(Project project)
        {
            var entityNames = new List<string>();
            BindingList<Package> packages = project.Packages;

            foreach (Package package in packages)
            {
                List<Generator.Model.SyneroEntity> syneroEntities = SyneroEntityManager.GetSyneroEntitiesByPackageName(package.Name);

                foreach (Generator.Model.SyneroEntity syneroEntity in syneroEntities)
                {
                    if (syneroEntity.Entity.Flags.Contains(EFlag.NoTranslationInLanguageEditor))
                        continue;
                    entityNames.Add(syneroEntity.Name.LoFirst());
                }
            }
            return entityNames;
        }

        /// <summary>
        /// Registers each non-empty attribute and search title under its title key for the given
        /// language only; entities flagged as not translated are skipped.
        /// </summary>
        public static void Load(Project project, Language language)
        {
            List<Generator.Model.SyneroEntity> syneroEntities = new List<Generator.Model.SyneroEntity>();
            BindingList<Package> packages = project.Packages;

            foreach (Package package in packages)
            {
                syneroEntities.AddRange(SyneroEntityManager.GetSyneroEntitiesByPackageName(package.Name));
            }

            foreach (Generator.Model.SyneroEntity syneroEntity in syneroEntities)
            {
                if (syneroEntity.Entity.Flags.Contains(EFlag.NoTranslationInLanguageEditor))
                    continue;

                foreach (Generator.Model.TemplateAttribute attribute in syneroEntity.Attributes)
                {
                    if (!string.IsNullOrEmpty(attribute.TitleValue))
                    {
                        WordTranslation word = new WordTranslation { Code = attribute.TitleKey };
                        word.Translations.Add(language.Name, attribute.TitleValue);
                        WordTranslationFactory.LoadWordFromProject(word);
                    }
                }

                foreach (Generator.Model.TemplateAttribute attribute in syneroEntity.Search)
                {
                    if (!string.IsNullOrEmpty(attribute.TitleValue))
                    {
                        WordTranslation word = new WordTranslation { Code = attribute.TitleKey };
                        word.Translations.Add(language.Name, attribute.TitleValue);
                        WordTranslationFactory.LoadWordFromProject(word);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the remembered directory, so later calls to Save() also write here.
        /// </summary>
        public static bool Save(string directory)
        {
            m_directory = directory;
            return Save();
        }

        /// <summary>
        /// Returns false without saving when no directory has been set by Load or Save(directory).
        /// </summary>
        public static bool Save()
        {
            if (!string.IsNullOrEmpty(m_directory))
            {
                return LanguageFactory.Save(m_directory);
            }
            return false;
        }

        public static void Init()
        {
            WordTranslationFactory.Init();
        }

        /// <summary>
        /// A null list is ignored, so callers may pass the dialog result directly.
        /// </summary>
        public static void LoadObjects(List<WordTranslation> words)
        {
            if (words == null)
                return;

            foreach(WordTranslation word in words)
            {
                WordTranslationFactory.LoadWordFromProject(word);
            }
        }

        /// <summary>
        /// Languages are added before words, so words that refer to those languages find them
        /// registered; nothing is added when the CSV load fails.
        /// </summary>
        internal static void Load(string fileName, string delimiter)
        {
            List<Language> languages;
            List<WordTranslation> objects;

            if (CSVHelper.Load(fileName, delimiter, out languages, out objects))
            {
                foreach(Language language in languages)
                    LanguageFactory.AddLanguage(language);

                foreach (var word in objects)
                {
                    // Passes true to AddWord for every word from the CSV.
                    WordTranslationFactory.AddWord(word, true);
                }
            }
        }

        /// <summary>
        /// Exports a snapshot of all words currently held by the factory.
        /// </summary>
        public static bool SaveCSV(string fileName)
        {
            var words = new List<WordTranslation>(WordTranslationFactory.GetWords(null).Values.ToArray());
            return CSVHelper.Save(words, fileName);
        }
    }
}
