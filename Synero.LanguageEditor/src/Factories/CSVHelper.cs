/*
 * Reads and writes word translations as delimited text. Load parses the whole file into rows of
 * cells with parse, takes the language names from the header and builds one WordTranslation per
 * data row. Save writes the header and rows back, passing every cell through quote. Save uses
 * LanguageEditorConstants.CSVDelimiter while Load takes the delimiter as an argument, so a saved
 * file reads back only when that same delimiter is passed. Both return false rather than throw
 * when reading, parsing or writing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Synero.LanguageEditor.Objects;

namespace Synero.LanguageEditor.Factories
{
    /// <summary>
    /// Words as CSV: a header "code;en;ru", then one line a word; a value holding the delimiter,
    /// a quote or a line break is quoted, with inner quotes doubled.
    /// </summary>
    public static class CSVHelper
    {
        public static bool Load(string file, string delimiter, out List<Language> languages, out List<WordTranslation> words)
        {
            languages = new List<Language>();
            words = new List<WordTranslation>();
            // Any failure, including a missing file or an empty one where rows[0] does not exist,
            // returns false; the out lists may then hold what was added before the failure.
            try
            {
                List<List<string>> rows = parse(File.ReadAllText(file, Encoding.UTF8), delimiter);
                List<string> header = rows[0];
                foreach (string name in header.Skip(1))
                {
                    // A header name matching a known language reuses it; an unknown name gets a
                    // new UTF-8 language.
                    languages.Add(LanguageManager.Languages.FirstOrDefault(l => l.Name == name)
                                  ?? new Language { Name = name, Encoding = Encoding.UTF8 });
                }
                // Rows with an empty first cell, such as a blank line parsed as one empty cell,
                // are skipped.
                foreach (List<string> row in rows.Skip(1).Where(r => r.Count > 0 && r[0] != ""))
                {
                    var word = new WordTranslation { Code = row[0] };
                    for (int i = 1; i < header.Count; i++)
                        word.Translations.Add(header[i], i < row.Count ? row[i] : "");
                    words.Add(word);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Save(List<WordTranslation> words, string file)
        {
            string delimiter = LanguageEditorConstants.CSVDelimiter;
            // The language columns are every key of any word, in first-seen order, so a word
            // lacking one writes an empty cell.
            List<string> languages = words.SelectMany(w => w.Translations.Keys).Distinct().ToList();
            var text = new StringBuilder();
            text.AppendLine(string.Join(delimiter, new[] { "code" }.Concat(languages).Select(v => quote(v, delimiter))));
            // Words are written sorted by code.
            foreach (WordTranslation word in words.OrderBy(w => w.Code))
            {
                IEnumerable<string> values = languages.Select(l => word.Translations.ContainsKey(l) ? word.Translations[l] : "");
                text.AppendLine(string.Join(delimiter, new[] { word.Code }.Concat(values).Select(v => quote(v, delimiter))));
            }
            try
            {
                File.WriteAllText(file, text.ToString(), Encoding.UTF8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string quote(string value, string delimiter)
        {
            // Example with ";": a;b becomes "a;b", and say "hi" becomes "say ""hi"""; a plain
            // value is left as it is.
            if (value.Contains(delimiter) || value.Contains("\"") || value.Contains("\n") || value.Contains("\r"))
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            return value;
        }

        private static List<List<string>> parse(string text, string delimiter)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var value = new StringBuilder();
            // True between an opening and a closing quote, where the delimiter and line breaks are
            // kept as text.
            bool quoted = false;
            // Example with ";": the line a;"b;""c""" gives the cells a and b;"c".
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    // A doubled quote inside quotes is one literal quote, and the second one is
                    // skipped.
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        value.Append('"');
                        i++;
                    }
                    else if (c == '"')
                        quoted = false;
                    else
                        value.Append(c);
                }
                else if (c == '"')
                    quoted = true;
                else if (string.CompareOrdinal(text, i, delimiter, 0, delimiter.Length) == 0)
                {
                    row.Add(value.ToString());
                    value.Clear();
                    // The delimiter may be several characters; CompareOrdinal matches it at i, and
                    // this skips the rest of it.
                    i += delimiter.Length - 1;
                }
                else if (c == '\n' || c == '\r')
                {
                    // CRLF is taken as one break; a lone CR or LF also ends the row.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    row.Add(value.ToString());
                    value.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                    value.Append(c);
            }
            // Adds a last row not ended by a line break; a file ending with a break adds no empty
            // row.
            if (value.Length > 0 || row.Count > 0)
            {
                row.Add(value.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
