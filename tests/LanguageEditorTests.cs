/*
 * Exercises the language editor against a temporary folder that holds two language files, one in
 * UTF-8 and one in windows-1251. The constructor writes and loads these files into the shared
 * static factories for each test instance. The tests check that loading and then saving back keeps
 * each file's own encoding, the rules for adding and deleting words, a CSV round trip, and the
 * form that builds per-object Russian texts from declined forms supplied by an in-process service.
 * Snapshot flattens every translation into a code/language=text string, so two loads can be
 * compared as sets of keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Synero.LanguageEditor.Factories;
using Synero.LanguageEditor.Forms;
using Synero.LanguageEditor.Objects;
using Xunit;

namespace LORDATIA.Tests
{
    public class LanguageEditorTests : IDisposable
    {
        /// <summary>
        /// Unique temporary folder per test instance; Dispose deletes it recursively, together with
        /// the copy subfolder and the CSV file the tests write into it.
        /// </summary>
        private readonly string dir = TestHelper.NewDirectory();
        /// <summary>
        /// Static because xUnit creates a fresh instance for each test, so an instance field would
        /// start the service again on every run of the test.
        /// </summary>
        private static Thread stub;

        public LanguageEditorTests()
        {
            // The file name differs from the language name inside it (english.xml holds
            // name="en"), and the save test later reads copy/ru.xml, so saved files are expected
            // to be named after the language.
            File.WriteAllText(Path.Combine(dir, "english.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<language name=\"en\"><menu><file><open><![CDATA[Open]]></open><close><![CDATA[Close]]></close></file></menu><common><yes><![CDATA[Yes]]></yes></common></language>", Encoding.UTF8);
            // Written in the windows-1251 encoding that its declaration names, so the Cyrillic
            // texts read back as asserted only if the loader honours the declared encoding.
            File.WriteAllText(Path.Combine(dir, "russian.xml"), "<?xml version=\"1.0\" encoding=\"windows-1251\"?>\n<language name=\"ru\"><menu><file><open><![CDATA[Открыть]]></open><close><![CDATA[Закрыть]]></close></file></menu><common><yes><![CDATA[Да]]></yes></common></language>", Encoding.GetEncoding("windows-1251"));
            // Fills static factories that every test reads and changes, which is why the tests
            // must not run in parallel.
            LanguageManager.Load(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static Dictionary<string, string> Snapshot()
        {
            // Each key looks like menu.file.open/ru=Открыть, so comparing key sets checks codes,
            // languages and texts together.
            return WordTranslationFactory.GetWords(null).Values.SelectMany(w => w.Translations.Select(t => w.Code + "/" + t.Key + "=" + t.Value)).ToDictionary(s => s);
        }

        [Fact]
        public void FolderLoadsAndSavesBackInEachLanguagesEncoding()
        {
            // Groups are the prefixes of each word code: menu.file.open yields menu and menu.file,
            // and common.yes yields common, in the order asserted here.
            Assert.Equal(new[] { "common", "menu", "menu.file" }, WordGroupFactory.Groups);
            Assert.Equal("Открыть", WordTranslationFactory.GetWord("menu.file.open").Translations["ru"]);
            Assert.Equal("windows-1251", LanguageFactory.Languages.Single(l => l.Name == "ru").Encoding.WebName);
            // The count is 2 although menu holds no word directly: the open and close words sit
            // under menu.file, so a group's words include those of its subgroups.
            Assert.Equal(2, WordTranslationFactory.GetWords("menu").Count);
            var before = Snapshot();

            string copy = Path.Combine(dir, "copy");
            // The copy folder does not exist yet, so Save has to create it.
            Assert.True(LanguageManager.Save(copy));
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"windows-1251\"?>", File.ReadAllText(Path.Combine(copy, "ru.xml"), Encoding.GetEncoding("windows-1251")));
            Assert.Contains("Закрыть", File.ReadAllText(Path.Combine(copy, "ru.xml"), Encoding.GetEncoding("windows-1251")));
            LanguageManager.Load(copy);

            // Reloading the copy must give exactly the same keys, which shows that the round trip
            // kept both encodings intact.
            Assert.Equal(before.Keys.OrderBy(k => k), Snapshot().Keys.OrderBy(k => k));
            Assert.Equal(new[] { "en", "ru" }, LanguageFactory.Languages.Select(l => l.Name).OrderBy(n => n));
        }

        [Fact]
        public void AddWordRulesAndDeletingTheLastWordOfAGroup()
        {
            var duplicate = new WordTranslation { Code = "menu.file.open" };
            // Traced rules: an existing word code gives WordDuplicated, a code that equals an
            // existing group gives GroupDuplicated, a code with no group part such as orphan gives
            // WordCodeInvalid, and the new help.about.title is accepted and creates both
            // help.about and help.
            Assert.Equal(EWordErrors.WordDuplicated, WordTranslationFactory.AddWord(duplicate, true));
            Assert.Equal(EWordErrors.GroupDuplicated, WordTranslationFactory.AddWord(new WordTranslation { Code = "menu.file" }, true));
            Assert.Equal(EWordErrors.WordCodeInvalid, WordTranslationFactory.AddWord(new WordTranslation { Code = "orphan" }, true));
            Assert.Equal(EWordErrors.None, WordTranslationFactory.AddWord(new WordTranslation { Code = "help.about.title" }, true));
            Assert.True(WordGroupFactory.IsGroupExists("help.about"));
            Assert.True(WordGroupFactory.IsGroupExists("help"));

            // common.yes is the only word in common, so its deletion drops the emptied group,
            // while menu.file keeps its two words and stays.
            WordTranslationFactory.DeleteWord(WordTranslationFactory.GetWord("common.yes"));

            Assert.False(WordGroupFactory.IsGroupExists("common"));
            Assert.True(WordGroupFactory.IsGroupExists("menu.file"));
        }

        [Fact]
        public void CsvExportThenImportGivesTheSameWords()
        {
            // Quotes and a semicolon inside a value make the round trip check that the export
            // escapes them rather than splitting the field.
            WordTranslationFactory.GetWord("common.yes").Translations["en"] = "Yes; \"sure\"";
            var before = Snapshot();
            string csv = Path.Combine(dir, "words.csv");
            Assert.True(LanguageManager.SaveCSV(csv));

            // Resets the factories so that everything compared afterwards comes only from the CSV
            // file.
            LanguageManager.Init();
            LanguageFactory.Languages.Clear();
            List<Language> languages;
            List<WordTranslation> words;
            Assert.True(CSVHelper.Load(csv, LanguageEditorConstants.CSVDelimiter, out languages, out words));
            foreach (Language language in languages)
                LanguageFactory.AddLanguage(language);
            foreach (WordTranslation word in words)
                WordTranslationFactory.AddWord(word, true);

            Assert.Equal(before.Keys.OrderBy(k => k), Snapshot().Keys.OrderBy(k => k));
            Assert.Equal(new[] { "en", "ru" }, LanguageFactory.Languages.Select(l => l.Name).OrderBy(n => n));
        }

        [Fact]
        public void LoadFromProjectDeclinesRussianThroughTheServiceAndCopiesOtherLanguages()
        {
            // Started once per process on a background thread, so it does not keep the test run
            // alive; the half-second sleep gives it time to come up before the form's first
            // request.
            if (stub == null)
            {
                stub = new Thread(() => MorpherService.Program.Main(new[] { "18731" })) { IsBackground = true };
                stub.Start();
                Thread.Sleep(500);
            }
            // The grid gets one row per object name in list order, so row 0 is order and row 1 is
            // category.
            using (var form = new LoadFromProjectForm { ObjectNames = new List<string> { "order", "category" } })
            {
                // The form is shown before the test reaches its controls through their private
                // designer fields.
                form.Show();
                var languages = TestHelper.Field<ComboBox>(form, "cmbLanguage");
                var grid = TestHelper.Field<DataGridView>(form, "dgvWords");
                var decline = TestHelper.Field<Button>(form, "btnLoadDeclination");

                languages.SelectedItem = LanguageManager.Languages.First(l => l.Name == "ru");
                grid.Rows[0].Cells["chSingle"].Value = "заказ";
                grid.Rows[0].Cells["chPlural"].Value = "заказы";
                grid.Rows[1].Cells["chSingle"].Value = "категория";
                grid.Rows[1].Cells["chPlural"].Value = "категории";
                decline.PerformClick();
                // Traced for заказ: the genitive is заказа, the accusative is unchanged, and the
                // genitive plural is заказов; категория changes to категорию in the accusative.
                Assert.Equal("заказа", grid.Rows[0].Cells["chGenitive"].Value);
                Assert.Equal("заказ", grid.Rows[0].Cells["chAccusative"].Value);
                Assert.Equal("заказов", grid.Rows[0].Cells["chGenitivePlural"].Value);
                Assert.Equal("категорию", grid.Rows[1].Cells["chAccusative"].Value);

                // GetObjects fills templates under vt.<object> and vt.screens.<object> with the
                // declined forms: the list title uses the genitive plural заказов, the add and
                // edit titles use the genitive заказа, and the delete question uses the accusative
                // заказ.
                var objects = form.GetObjects().ToDictionary(w => w.Code, w => w.Translations["ru"]);
                Assert.Equal("Вы действительно хотите удалить заказ?", objects["vt.order.deleteString"]);
                Assert.Equal("заказы", objects["vt.order.header"]);
                Assert.Equal("Список заказов", objects["vt.screens.order.list"]);
                Assert.Equal("Добавление заказа", objects["vt.screens.order.addTitle"]);
                Assert.Equal("Редактирование заказа", objects["vt.screens.order.editTitle"]);

                // Switching to English and declining again must give forms equal to the inputs:
                // the genitive copies the single form and the genitive plural copies the plural.
                languages.SelectedItem = LanguageManager.Languages.First(l => l.Name == "en");
                grid.Rows[0].Cells["chSingle"].Value = "order";
                grid.Rows[0].Cells["chPlural"].Value = "orders";
                decline.PerformClick();
                Assert.Equal("order", grid.Rows[0].Cells["chGenitive"].Value);
                Assert.Equal("orders", grid.Rows[0].Cells["chGenitivePlural"].Value);
                // The English header is the plural with its first letter upper-cased, so orders
                // becomes Orders, whereas the Russian header above kept заказы as typed.
                Assert.Equal("Orders", form.GetObjects().Single(w => w.Code == "vt.order.header").Translations["en"]);
            }
        }
    }
}
