/*
 * Checks project persistence and entity editing on the sample project from TestHelper. Saving
 * writes one XML file per package next to the project file, and loading restores packages,
 * entities, attributes, search fields, lists, flags and each entity's link back to its package.
 * UpdateEntity swaps an edited clone in for its original and adds a derived array search field,
 * and a project file that is not XML loads as an empty project named corrupted. Every test sets or
 * reads the static CurrentProject, so the tests depend on running one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using Xunit;
using Attribute = LORDATIA.Shared.Model.Attribute;

namespace LORDATIA.Tests
{
    public class ProjectManagerTests : IDisposable
    {
        private readonly string dir = TestHelper.NewDirectory();

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SavedProjectLoadsBackWithPackagesEntitiesAndAttributes()
        {
            Project project = TestHelper.SampleProject();
            string file = Path.Combine(dir, "sample.lordatia");

            Assert.True(ProjectManager.SaveToFile(project, file));
            // Package files take the package name and sit in the project file's folder.
            Assert.True(File.Exists(Path.Combine(dir, "blog.xml")));
            Assert.True(File.Exists(Path.Combine(dir, "shop.xml")));

            ProjectManager.LoadFromFile(file);
            Project loaded = ProjectManager.CurrentProject;

            Assert.Equal("sample", loaded.Name);
            Assert.Equal("1.0", loaded.TemplateVersion);
            Assert.Equal(file, loaded.ProjectFile.FullName);
            Assert.Equal(new[] { "blog", "shop" }, loaded.Packages.Select(p => p.Name));
            Entity post = loaded.Packages[0].Entities.Single(e => e.Name == "Post");
            // The back-reference must be the very Package object in the loaded list, not an equal
            // copy.
            Assert.Same(loaded.Packages[0], post.Package);
            Assert.Equal(new[] { "id", "title", "author" }, post.Attributes.Select(a => a.DbName));
            Attribute author = post.Attributes[2];
            Assert.Equal("Author", author.ForeignKey);
            Assert.Equal(EFieldType.TYPE_INTEGER, author.FieldType);
            Assert.Equal(ENullableType.No, author.Nullable);
            Assert.True(post.Attributes[0].Key);
            Assert.False(post.Attributes[0].Addable);
            Assert.Equal(ESearchType.SEARCHTYPE_LIKE, post.Search.Single().SearchType);
            Assert.Equal("tags", post.Lists.Single().DbName);
            // Flags come back in the order they were added.
            Assert.Equal(new[] { EFlag.CanPages, EFlag.CanCache }, post.Flags.ToArray());
            Assert.Equal("Order", loaded.Packages[1].Entities.Single().Name);
        }

        [Fact]
        public void UpdateEntityReplacesOriginalAndAddsArraySearchFieldOnce()
        {
            ProjectManager.CurrentProject = TestHelper.SampleProject();
            Package blog = ProjectManager.CurrentProject.Packages[0];
            Entity post = blog.Entities[0];

            // Edits go to a clone, so the original post keeps Title while UpdateEntity puts the
            // clone at the original's index.
            Entity edited = (Entity)post.Clone();
            edited.Attributes[1].Name = "Headline";
            Assert.Same(edited, ProjectManager.UpdateEntity(edited));
            Assert.Same(edited, blog.Entities[0]);
            Assert.Equal("Title", post.Attributes[1].Name);

            // Post's Tags list refers to Tag through ForeignKey, so the update gives Tag a search
            // field named _ plus the list's DbName, with array search type; Single fails if this
            // second update added another one.
            ProjectManager.UpdateEntity((Entity)edited.Clone());

            Attribute added = ProjectManager.GetEntityByName("Tag").Search.Single();
            Assert.Equal("_tags", added.Name);
            Assert.Equal("tags", added.DbName);
            Assert.Equal(ESearchType.SEARCHTYPE_ARRAY, added.SearchType);
        }

        [Fact]
        public void UpdateEntityLeavesAnEntityThatIsNoCloneAlone()
        {
            ProjectManager.CurrentProject = TestHelper.SampleProject();
            Package blog = ProjectManager.CurrentProject.Packages[0];
            // Built fresh rather than cloned, so it has no original in blog; any modal form the
            // call opens is closed by the helper's timer.
            var stranger = new Entity { Name = "Post", Package = blog };

            Entity result = TestHelper.AnsweringMessageBoxes(() => ProjectManager.UpdateEntity(stranger));

            Assert.Same(stranger, result);
            Assert.DoesNotContain(stranger, blog.Entities);
        }

        [Fact]
        public void ProjectFileThatIsNotXmlGivesCorruptedProject()
        {
            string file = Path.Combine(dir, "broken.lordatia");
            // The stray < makes XML parsing fail.
            File.WriteAllText(file, "this is < not xml");

            ProjectManager.LoadFromFile(file);

            Assert.Equal("corrupted", ProjectManager.CurrentProject.Name);
            Assert.Empty(ProjectManager.CurrentProject.Packages);
        }
    }
}
