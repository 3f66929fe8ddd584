/*
 * Tests drive the code generators and their forms without the IDE window. The constructor
 * initialises SyneroEntityManager, installs the sample project as current and clears the static
 * template cache, so each test builds its SyneroEntity objects afresh from the project, then adds
 * a float and a date attribute to Post. Synero maps an entity name to its SyneroEntity through
 * that cache. The tests render single templates, generate whole packages, write files through
 * SaveAllPackage into a fresh directory and round-trip settings through files; Dispose resets
 * SaveAllPackage.TargetDirectory because Draw sets that static value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using Synero.Generator;
using Synero.Generator.Controls;
using Synero.Generator.Forms;
using Synero.Generator.Generators;
using Synero.Generator.Helpers;
using Synero.Generator.Model;
using Xunit;
using Attribute = LORDATIA.Shared.Model.Attribute;

namespace LORDATIA.Tests
{
    public class GeneratorTests : IDisposable
    {
        private readonly string dir = TestHelper.NewDirectory();

        public GeneratorTests()
        {
            SyneroEntityManager.Init();
            ProjectManager.CurrentProject = TestHelper.SampleProject();
            // Cleared after the project is replaced so no SyneroEntity built by an earlier test
            // for the old project is returned.
            SyneroEntityManager.Cache.Clear();
            Entity post = ProjectManager.GetEntityByName("Post");
            // Rating and PublishedOn must render as float and DateTimeWrapper in the class
            // template below.
            post.Attributes.Add(new Attribute { Name = "Rating", DbName = "rating", FieldType = EFieldType.TYPE_FLOAT });
            post.Attributes.Add(new Attribute { Name = "PublishedOn", DbName = "publishedOn", FieldType = EFieldType.TYPE_DATE });
        }

        public void Dispose()
        {
            SaveAllPackage.TargetDirectory = null;
            Directory.Delete(dir, true);
        }

        private static SyneroEntity Synero(string name)
        {
            return SyneroEntityManager.GetSyneroEntityByName(ProjectManager.GetEntityByName(name));
        }

        [Fact]
        public void EachTemplateRendersTheEntityAndItsFields()
        {
            SyneroEntity post = Synero("Post");
            // Uses the project's template version, while the read-only Tag case below passes "1.0"
            // directly.
            var generator = new CodeGenerator(post, ProjectManager.CurrentProject.TemplateVersion);

            string classCode = generator.Class();
            Assert.Contains("class Post {", classCode);
            Assert.Contains("/** @var string */", classCode);
            Assert.Contains("/** @var float */", classCode);
            // AuthorId is a foreign key, so its property is typed as the Author class.
            Assert.Contains("/** @var Author */", classCode);
            Assert.Contains("/** @var DateTimeWrapper */", classCode);
            Assert.Contains("public $Rating;", classCode);

            string factory = generator.Factory();
            Assert.Contains("class PostFactory", factory);
            Assert.Contains("'AuthorId' => array(", factory);
            Assert.Contains("'foreignKey'  => 'Author'", factory);
            Assert.Contains("'type'        => TYPE_FLOAT", factory);
            Assert.Contains("'CanPages' => 'CanPages'", factory);
            // The dependency comes from AuthorId's foreign key, rendered as the authors table.
            Assert.Contains("'cacheDeps' => array( 'authors' )", factory);

            Assert.Contains("class SavePostAction", generator.GetSaveAction());
            Assert.Contains("class GetPostListAction", generator.GetListAction());
            Assert.Contains("BaseGetAction::Paging", generator.GetListAction());
            Assert.Contains("FormHelper::FormInput( array( 'name' => 'post[Rating]', 'value' => $object->Rating", generator.AddTemplate());
            Assert.Contains("'Rating'", generator.GetSaveAction());
            Assert.Contains("FormHelper::FormSelect", generator.EditTemplate());
            Assert.Contains("'nullValue' => false", generator.EditTemplate());
            Assert.Contains("vt.post.rating", generator.ListTemplate());
            Assert.Contains("data.tmpl.php", generator.ListTemplate());
            Assert.Contains("$object->Rating", generator.DataTemplate());
            // The foreign key is displayed through the referenced object's title field.
            Assert.Contains("$object->AuthorId->title ?>", generator.DataTemplate());

            SyneroEntity tag = Synero("Tag");
            // With ReadOnlyTemplates the list template must have no data template include and no
            // add link, but still loop over the list.
            tag.Entity.Flags.Add(EFlag.ReadOnlyTemplates);
            string readOnlyList = new CodeGenerator(tag, "1.0").ListTemplate();
            Assert.DoesNotContain("data.tmpl.php", readOnlyList);
            Assert.DoesNotContain("/add", readOnlyList);
            Assert.Contains("foreach ( $list as $object )", readOnlyList);
            foreach (string template in new[] { "Class.tt", "Factory.tt", "List.tmpl.tt" })
            {
                string code;
                // Each template file under Templates/1.0 is processed directly for Post, with the
                // test directory as output.
                Assert.True(T4TemplateProcessor.ProcessTemplate(post, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "1.0", template), dir, out code));
                // The output must be plain ASCII: every character below 128.
                Assert.True(code.All(c => c < 128));
            }
        }

        [Fact]
        public void PackageGeneratorGeneratesTheCheckedEntitiesWithActionsAndPages()
        {
            // SelectedEntity makes Author the only checked entity, so only its code is generated.
            using (var generator = new SyneroPackageGenerator { PackageName = "blog", SelectedEntity = "Author" })
            {
                var entities = TestHelper.Field<CheckedListBox>(generator, "clbEntities");
                Assert.Equal(new[] { "Post", "Author", "Tag" }, entities.Items.Cast<object>().Select(e => e.ToString()));
                Assert.Equal(new[] { "Author" }, entities.CheckedItems.Cast<object>().Select(e => e.ToString()));

                generator.Generate();

                // One entity gives ten containers and ten code tabs, with exactly one Factory,
                // ActionTemplate and PageTemplate among them.
                Assert.Equal(10, generator.Containers.Count);
                Assert.Contains("class AuthorFactory", generator.Containers.Single(c => c.CodeType == ECodeType.Factory).Source);
                Assert.Contains("GetAuthorList", generator.Containers.Single(c => c.CodeType == ECodeType.ActionTemplate).Source);
                Assert.Contains("vt://authors/edit/", generator.Containers.Single(c => c.CodeType == ECodeType.PageTemplate).Source);
                Assert.Equal(10, TestHelper.Field<TabControl>(generator, "tcCode").TabPages.Count);
            }
        }

        [Fact]
        public void BrokenTemplateLeavesItsFileEmptyAndLogsItsLine()
        {
            string templates = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");
            string broken = Path.Combine(templates, "broken");
            Directory.CreateDirectory(broken);
            // Copies every 1.0 template into a new "broken" version so only Class.tt differs.
            foreach (string file in Directory.GetFiles(Path.Combine(templates, "1.0")))
                File.Copy(file, Path.Combine(broken, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(broken, "Class.tt"), "<#@ include file=\"Base.tt\" #>\nline two\n<#= EE.NoSuchMember #>\n");
            ProjectManager.CurrentProject.TemplateVersion = "broken";
            var log = new MemoryAppender();
            // The MemoryAppender is attached to the log4net repository of the template processor's
            // assembly, so its error events are captured.
            ILoggerRepository repository = LogManager.GetRepository(typeof(T4TemplateProcessor).Assembly);
            BasicConfigurator.Configure(repository, log);
            try
            {
                using (var generator = new SyneroPackageGenerator { PackageName = "blog", SelectedEntity = "Author" })
                {
                    generator.Generate();

                    // The broken Class template yields an empty source, while the Factory template
                    // is still generated.
                    Assert.Equal("", generator.Containers.Single(c => c.CodeType == ECodeType.Class).Source);
                    Assert.Contains("class AuthorFactory", generator.Containers.Single(c => c.CodeType == ECodeType.Factory).Source);
                }
                // The error message must start with "At 3:", the failing line of the template, and
                // name the missing member.
                Assert.Contains(log.GetEvents(), e => e.Level == Level.Error && e.RenderedMessage.StartsWith("At 3:") && e.RenderedMessage.Contains("NoSuchMember"));
            }
            finally
            {
                // Logging is reset and the broken version deleted even when an assertion fails.
                repository.ResetConfiguration();
                Directory.Delete(broken, true);
            }
        }

        private SaveAllPackage Draw(List<CodeContainer> containers)
        {
            // The static target directory is set first, so the form writes under the test
            // directory; the caller owns and disposes the form.
            SaveAllPackage.TargetDirectory = dir;
            var form = new SaveAllPackage();
            form.Draw(containers);
            return form;
        }

        [Fact]
        public void SaveAllWritesCheckedFilesAndFollowsTemplateFlags()
        {
            SyneroEntity post = Synero("Post"), author = Synero("Author"), tag = Synero("Tag");
            author.TerminalPath = "authors";
            tag.TerminalPath = "tags";
            // Author gets no templates at all, while Tag's are read-only.
            author.Entity.Flags.Add(EFlag.WithoutTemplates);
            tag.Entity.Flags.Add(EFlag.ReadOnlyTemplates);
            var types = new[] { ECodeType.Class, ECodeType.Factory, ECodeType.SaveAction, ECodeType.GetListAction, ECodeType.AddTemplate, ECodeType.ListTemplate };
            // Six code types for three entities gives 18 containers, each with a short source such
            // as "<?php // Post Class".
            var containers = new[] { post, author, tag }.SelectMany(ee => types.Select(t => new CodeContainer(t, ee, "<?php // " + ee.Name + " " + t))).ToList();

            using (SaveAllPackage form = Draw(containers))
            {
                var tree = TestHelper.Field<TreeView>(form, "trFiles");
                // Checks the actions node of the file tree, so action files are written too.
                tree.Nodes["root"].Nodes["actions"].Checked = true;
                form.SaveContainers();
            }

            // Paths are made relative with forward slashes and sorted, so the comparison does not
            // depend on the platform or file order.
            string[] written = Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(f => f.Substring(dir.Length + 1).Replace('\\', '/')).OrderBy(f => f).ToArray();
            // Worked example: Post gets add and index templates with both actions, Tag only index
            // and GetTagList, and Author only its class and factory.
            Assert.Equal(new[]
            {
                "etc/templates/vt/tags/index.tmpl.php",
                "etc/templates/vt/posts/add.tmpl.php",
                "etc/templates/vt/posts/index.tmpl.php",
                "lib/blog.content/Author.php",
                "lib/blog.content/AuthorFactory.php",
                "lib/blog.content/Post.php",
                "lib/blog.content/PostFactory.php",
                "lib/blog.content/Tag.php",
                "lib/blog.content/TagFactory.php",
                "lib/blog.content/actions/posts/GetPostListAction.php",
                "lib/blog.content/actions/posts/SavePostAction.php",
                "lib/blog.content/actions/tags/GetTagListAction.php",
                "lib/blog.content/blog.content.xml",
            }.OrderBy(f => f), written);
            // Each file holds exactly its container's source.
            Assert.Equal("<?php // Post Class", File.ReadAllText(Path.Combine(dir, "lib/blog.content/Post.php")));
            string actions = File.ReadAllText(Path.Combine(dir, "lib/blog.content/blog.content.xml"));
            Assert.Contains("SavePost", actions);
            Assert.Contains("GetTagList", actions);
            Assert.DoesNotContain("SaveTag", actions);
            // The action list names neither SaveTag nor anything for Author.
            Assert.DoesNotContain("Author", actions);
        }

        [Fact]
        public void TemplateSettingsAreSavedBesideTheProjectAndReadBack()
        {
            string file = Path.Combine(dir, "sample.lordatia");
            SyneroEntity post = Synero("Post");
            post.TerminalPath = "news";
            post.CacheTime = 300;

            Assert.True(ProjectManager.SaveToFile(ProjectManager.CurrentProject, file));
            // Template settings are saved beside the project file, in a package-named SyneroEntity
            // file.
            Assert.True(File.Exists(Path.Combine(dir, "blog.SyneroEntity.xml")));
            // Clearing the cache forces the reloaded values to come from the file rather than the
            // objects still in memory.
            SyneroEntityManager.Cache.Clear();
            ProjectManager.LoadFromFile(file);

            SyneroEntity loaded = Synero("Post");
            Assert.NotSame(post, loaded);
            Assert.Equal("news", loaded.TerminalPath);
            Assert.Equal(300, loaded.CacheTime);
            Assert.Equal(post.Attributes.Select(a => a.Name), loaded.Attributes.Select(a => a.Name));
        }

        [Fact]
        public void TitlesComeFromTheDefaultLanguageOfTranslationsXml()
        {
            // Translations.xml is written beside the assembly of TranslationHelper.
            string file = Path.Combine(Path.GetDirectoryName(typeof(TranslationHelper).Assembly.Location), "Translations.xml");
            File.WriteAllText(file, "<translations><language default=\"true\"><!-- titles --><item key=\"Rating\" value=\"Score\" /></language></translations>");
            try
            {
                // Initialized is reset so Load reads the new file instead of keeping earlier
                // translations.
                TranslationHelper.Initialized = false;
                Assert.True(TranslationHelper.Load());
                Assert.Equal("Score", Synero("Post").Attributes.Single(a => a.Name == "Rating").TitleValue);
            }
            finally
            {
                File.Delete(file);
                // The file and loaded translations are removed so other tests do not see the Score
                // title.
                TranslationHelper.Translations.Clear();
            }
        }

        [Fact]
        public void CacheManagerBuildsDependenciesFromForeignKeysOnce()
        {
            Entity post = ProjectManager.GetEntityByName("Post");
            // EditorId points at Author a second time, beside AuthorId.
            post.Attributes.Add(new Attribute { Name = "EditorId", DbName = "editorId", ForeignKey = "Author", FieldType = EFieldType.TYPE_INTEGER });
            post.Attributes.Add(new Attribute { Name = "StatusId", DbName = "statusId", ForeignKey = "Status", FieldType = EFieldType.TYPE_INTEGER });
            post.Attributes.Add(new Attribute { Name = "ImageId", DbName = "imageId", ForeignKey = "VfsFile", FieldType = EFieldType.TYPE_INTEGER });
            post.Attributes.Add(new Attribute { Name = "OrderId", DbName = "orderId", ForeignKey = "Order", FieldType = EFieldType.TYPE_INTEGER });
            post.Attributes.Add(new Attribute { Name = "TagId", DbName = "tagId", ForeignKey = "Tag", FieldType = EFieldType.TYPE_INTEGER });
            // Tag now uses table "author", distinct from Author's table "authors".
            ProjectManager.GetEntityByName("Tag").Table = "author";

            using (var control = new CacheManagerControl())
            {
                // Order joins the list; Status and VfsFile do not.
                Assert.Equal(new[] { "Post", "Author", "Tag", "Order" }, control.Entities.Select(e => e.Name));
                // Post's dependencies are emptied so BuildDependencies recomputes them from
                // scratch.
                control.Entities[0].CacheDependencies = "";
                control.BuildDependencies();
                // Row 1 is Author; column 1 is its cache check box.
                TestHelper.Field<DataGridView>(control, "dgvEntities").Rows[1].Cells[1].Value = true;
            }

            Assert.Contains(EFlag.CanCache, ProjectManager.GetEntityByName("Author").Flags);

            // Worked example: authors appears once despite AuthorId and EditorId, then orders from
            // Order and author from Tag; Status and VfsFile add nothing.
            Assert.Equal("authors orders author", SyneroEntityManager.Cache["Post"].CacheDependencies);
        }

        [Fact]
        public void CacheManagerKeepsTheLastCheckBoxClickWhenItsWindowCloses()
        {
            var form = new CacheManagerForm();
            form.Show();
            var grid = TestHelper.Field<DataGridView>(TestHelper.Field<CacheManagerControl>(form, "cacheManagerControl1"), "dgvEntities");
            DataGridViewCell author = grid.Rows[1].Cells[1];
            grid.CurrentCell = author;
            grid.BeginEdit(true);
            ((IDataGridViewEditingCell)author).EditingCellFormattedValue = true;
            grid.NotifyCurrentCellDirty(true);

            // Closing the window must still apply the pending click.
            form.Close();

            Assert.Contains(EFlag.CanCache, ProjectManager.GetEntityByName("Author").Flags);
        }

        [Fact]
        public void ParametersOfASelectAreEditedAndReturned()
        {
            // The first HTML select attribute of Post.
            TemplateAttribute author = Synero("Post").Attributes.First(a => a.Type == EHTMLControlType.HTML_SELECT);
            using (var form = new HTMLControlProperties())
            {
                form.LoadParameters(author);
                var grid = TestHelper.Field<DataGridView>(form, "dgvParameters");
                // Parameter rows in the order the form lists them.
                Assert.Equal(new[] { "name", "values", "dataKey", "dataValue", "value", "nullValue" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                // Row 1 is "values"; column 2 holds its value.
                Assert.Equal("$authors", grid.Rows[1].Cells[2].Value);
                grid.Rows[1].Cells[2].Value = "$writers";

                var parameters = form.GetParameters();
                Assert.Equal("$writers", parameters.Single(p => p.Key == "values").Value);
                // Values not edited come back unchanged, such as dataValue title.
                Assert.Equal("title", parameters.Single(p => p.Key == "dataValue").Value);
            }
            TemplateAttribute title = Synero("Post").Attributes.Single(a => a.Name == "author.title");
            // A joined field uses its own name for both the name and value parameters, and has no
            // values parameter.
            Assert.Equal(new[] { "author.title", "author.title" }, new[] { title.GetParamValue("name"), title.GetParamValue("value") });
            Assert.False(title.ContainsParamKey("values"));
        }
    }
}
