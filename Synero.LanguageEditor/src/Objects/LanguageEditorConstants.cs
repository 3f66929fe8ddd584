/*
 * Holds string constants for localized text: dotted key patterns whose {0} takes an object name,
 * each paired with default Russian and English values whose {0} takes a word to insert. The
 * constants are only format patterns and are never filled in here.
 */
using System.Collections.Generic;

namespace Synero.LanguageEditor.Objects
{
    public class LanguageEditorConstants
    {
        public const string ObjectPrefixString = "objects";
        /// <summary>
        /// The five object keys start with the root kept in ObjectPrefixString; for example,
        /// formatting with "task" gives "objects.task.single".
        /// </summary>
        public const string SingleObjectString = "objects.{0}.single";
        public const string PluralObjectString = "objects.{0}.plural";
        public const string PluralGenitiveObjectString = "objects.{0}.pluralGenitive";
        public const string SingleGenitiveObjectString = "objects.{0}.singleGenitive";
        public const string SingleAccusativeObjectString = "objects.{0}.singleAccusative"; 

        public const string DeleteString = "vt.{0}.deleteString";
        public const string DeleteRusStringValue = @"Вы действительно хотите удалить {0}?";
        public const string DeleteEngStringValue = @"Do you really want to delete selected {0}?";

        public const string HeaderString = "vt.{0}.header";
        /// <summary>
        /// Both header values are only the placeholder, so formatting returns the inserted word
        /// unchanged.
        /// </summary>
        public const string HeaderRusStringValue = "{0}";
        public const string HeaderEngStringValue = "{0}";

        public const string ListTitleString = "vt.screens.{0}.list";
        public const string ListTitleRusStringValue = "Список {0}";
        public const string ListTitleEngStringValue = "List of {0}";

        public const string AddTitleString = "vt.screens.{0}.addTitle";
        public const string AddTitleRusStringValue = @"Добавление {0}";
        public const string AddTitleEngStringValue = @"Add {0}";

        public const string EditTitleString = "vt.screens.{0}.editTitle";
        public const string EditTitleRusStringValue = @"Редактирование {0}";
        public const string EditTitleEngStringValue = @"Edit {0}";
       
        public const string CSVDelimiter = ";";
    }
}
