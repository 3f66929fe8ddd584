/*
 * Builds, once in the static constructor, a fixed table that maps each HTML control type to its
 * list of parameters with default values. Each parameter carries a name, a default value kept as a
 * string (often empty) and a Russian display title. Nine control types have entries. Reading
 * Parameters with the indexer for any other EHTMLControlType throws KeyNotFoundException. The
 * table and its lists are shared objects, so a change made by one caller is seen by every later
 * reader.
 */
using System.Collections.Generic;

namespace Synero.Generator.Model
{
    /// <summary>
    /// Plain holder with public, writable fields; nothing checks or copies the values.
    /// </summary>
    public class HTMLControlTypeParameter
    {
        /// <summary>
        /// Name is the parameter key, Value its default and Title the text shown for it.
        /// </summary>
        public string Name;
        public string Value;
        public string Title;

        public HTMLControlTypeParameter(string name, string value, string title)
        {
            Name = name;
            Value = value;
            Title = title;
        }
    }
    
    public static class HTMLControlTypeParameters
    {
        /// <summary>
        /// readonly fixes only the reference; entries in the dictionary and in each list can still
        /// be changed.
        /// </summary>
        public static readonly Dictionary<EHTMLControlType, List<HTMLControlTypeParameter>> Parameters;

        static HTMLControlTypeParameters()
        {
            // Text input: only size has a non-empty default, 80.
            List<HTMLControlTypeParameter> inputParams = new List<HTMLControlTypeParameter>
                                                             {
                                                                 new HTMLControlTypeParameter("name", "", "Имя"),
                                                                 new HTMLControlTypeParameter("value", "", "Значение"),
                                                                 new HTMLControlTypeParameter("size", "80", "Размер"),
                                                                 new HTMLControlTypeParameter("controlId", "", "Идентификатор"),
                                                             };

            // Select box: unlike the other lists, name defaults to "$", value to "1" and nullValue
            // to the text "false", since every default is a string rather than a typed value.
            List<HTMLControlTypeParameter> selectBoxParams = new List<HTMLControlTypeParameter>
                                                                 {
                                                                     new HTMLControlTypeParameter("name", "$", "Имя"),
                                                                     new HTMLControlTypeParameter("values", "", "Источник данных"),
                                                                     new HTMLControlTypeParameter("dataKey", "", "Title Key"),
                                                                     new HTMLControlTypeParameter("dataValue", "", "Title Value"),
                                                                     new HTMLControlTypeParameter("value", "1", "По умолчанию"),
                                                                     new HTMLControlTypeParameter("nullValue", "false", "Добавлять пустое поле")
                                                                 };

            // The datetime, date and time lists hold the same three parameters and differ only in
            // the default of format.
            List<HTMLControlTypeParameter> dateTimeParams = new List<HTMLControlTypeParameter>
                                                                {
                                                                    new HTMLControlTypeParameter("name", "", "Имя контрола"),
                                                                    new HTMLControlTypeParameter("value", "", "Значение"),
                                                                    new HTMLControlTypeParameter("format", "d.m.Y G:i", "Формат вывода")
                                                                };
            List<HTMLControlTypeParameter> dateParams = new List<HTMLControlTypeParameter>
                                                                {
                                                                    new HTMLControlTypeParameter("name", "", "Имя контрола"),
                                                                    new HTMLControlTypeParameter("value", "", "Значение"),
                                                                    new HTMLControlTypeParameter("format", "d.m.Y", "Формат вывода")
                                                                };
            List<HTMLControlTypeParameter> timeParams = new List<HTMLControlTypeParameter>
                                                            {
                                                                new HTMLControlTypeParameter("name", "", "Имя контрола"),
                                                                new HTMLControlTypeParameter("value", "", "Значение"),
                                                                new HTMLControlTypeParameter("format", "G:i", "Формат вывода")
                                                            };
            // Check box: value holds the checked state and defaults to empty.
            List<HTMLControlTypeParameter> checkBoxParams = new List<HTMLControlTypeParameter>
                                                                {
                                                                    new HTMLControlTypeParameter("name", "", "Имя контрнола"),
                                                                    new HTMLControlTypeParameter("value", "", "Отмечен?"),
                                                                    new HTMLControlTypeParameter("controlId", "", "Идентификатор")
                                                                };

            // The text area and rich editor lists have the same contents but are separate objects,
            // so changing one does not affect the other.
            List<HTMLControlTypeParameter> textAreaParams = new List<HTMLControlTypeParameter>{
                                                                    new HTMLControlTypeParameter("name", "", "Имя контрола"),
                                                                    new HTMLControlTypeParameter("value", "", "Текст"),
                                                                    new HTMLControlTypeParameter("rows", "5", "Кол-во строк"),
                                                                    new HTMLControlTypeParameter("cols", "80", "Кол-во колонок"),
                                                                    new HTMLControlTypeParameter("controlId", "", "Идентификатор")
                                                                };

            List<HTMLControlTypeParameter> richTextAreaParams = new List<HTMLControlTypeParameter>{
                                                                       new HTMLControlTypeParameter("name", "", "Имя контрола"),
                                                                       new HTMLControlTypeParameter("value", "", "Текст"),
                                                                       new HTMLControlTypeParameter("rows", "5", "Кол-во строк"),
                                                                       new HTMLControlTypeParameter("cols", "80", "Кол-во колонок"),
                                                                       new HTMLControlTypeParameter("controlId", "", "Идентификатор")
                                                                   };
            // File control: the preview type defaults to "image".
            List<HTMLControlTypeParameter> fileParams = new List<HTMLControlTypeParameter>{
                                                                       new HTMLControlTypeParameter("name", "", "Имя"),
                                                                       new HTMLControlTypeParameter("controlId", "", "Идентификатор"),
                                new HTMLControlTypeParameter("value", "", "Источник"),
                                new HTMLControlTypeParameter("type", "image", "Тип предпросмотра")
                                                                   };
            // HTML_TEXT gets the text area list and HTML_EDITOR the rich text list; a duplicate
            // key here would throw while the type is initialised.
            Parameters = new Dictionary<EHTMLControlType, List<HTMLControlTypeParameter>>
                             {
                                 {EHTMLControlType.HTML_INPUT, inputParams},
                                 {EHTMLControlType.HTML_SELECT, selectBoxParams},
                                 {EHTMLControlType.HTML_DATETIME, dateTimeParams},
                                 {EHTMLControlType.HTML_CHECKBOX, checkBoxParams},
                                 {EHTMLControlType.HTML_TEXT, textAreaParams},
                                 {EHTMLControlType.HTML_DATE, dateParams},
                                 {EHTMLControlType.HTML_TIME, timeParams},
                                 {EHTMLControlType.HTML_EDITOR, richTextAreaParams},
                                 {EHTMLControlType.HTML_FILE, fileParams}
                             };
        }
    }
}
