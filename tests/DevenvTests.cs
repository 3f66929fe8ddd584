/*
 * Tests run the IDE window on a sample project saved to a fresh directory, with MainForm opening
 * it through AutoOpenFile as it would from a command-line file. They reach inner editors through
 * the form's workspace field and OpenModel, change text boxes and grids as a user would, then call
 * Workspace.SaveAll and read the files written beside the project: blog.xml for entities and
 * blog.SyneroEntity.xml for template settings. One test instead starts the program in a separate
 * process to check its install registration. Dispose closes the form before deleting the
 * directory, because the window works on files inside it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CALRIRO.Devenv.Controls;
using CALRIRO.Devenv.Forms;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using Microsoft.Win32;
using Synero.Generator;
using Synero.Generator.Controls;
using Xunit;

namespace LORDATIA.Tests
{
    /// <summary>
    /// The IDE window opened on a saved sample project, as the program starts it with a file.
    /// </summary>
    public class DevenvTests : IDisposable
    {
        /// <summary>
        /// A new directory for each test instance, deleted recursively in Dispose.
        /// </summary>
        private readonly string dir = TestHelper.NewDirectory();
        private readonly MainForm form;

        public DevenvTests()
        {
            string file = Path.Combine(dir, "sample.lordatia");
            ProjectManager.SaveToFile(TestHelper.SampleProject(), file);
            // AutoOpenFile is set before Show so the project is open by the time the window is
            // shown.
            form = new MainForm { AutoOpenFile = file };
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private Workspace Workspace { get { return TestHelper.Field<Workspace>(form, "workspace"); } }

        private EditEntityModel OpenModel(string entity)
        {
            // The editor is taken from the selected tab, so this relies on OpenEntity leaving the
            // entity's tab selected.
            Workspace.OpenEntity(ProjectManager.GetEntityByName(entity));
            var editor = (EditEntityControl)Workspace.SelectedTab.Controls[0];
            return TestHelper.Field<EditEntityModel>(editor, "m_editEntityModel");
        }

        [Fact]
        public void OpensTheProjectFileIntoTheTreeAndTitle()
        {
            var tree = TestHelper.Field<ProjectTreeView>(form, "projectTreeView");
            // Single also asserts that the tree holds exactly one project root.
            TreeNode root = tree.Nodes.Cast<TreeNode>().Single();

            Assert.Equal("sample", root.Text);
            Assert.Equal(new[] { "blog", "shop" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The entities of the first package, in the order the sample project defines them.
            Assert.Equal(new[] { "Post", "Author", "Tag" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Contains("sample", form.Text);
        }

        [Fact]
        public void InstallRegistersTheQuotedOpenCommand()
        {
            // Mono keeps the machine registry in files, under this folder for the program and this test.
            string registry = Path.Combine(dir, "registry");
            // Child processes inherit this process's environment, so the started program and
            // Registry.GetValue below both use the same registry folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            string program = typeof(MainForm).Assembly.Location;
            // The values file the program writes for the open command's default value; its
            // appearance marks that /install has finished writing.
            string values = Path.Combine(registry, "LocalMachine", "software", "classes", "lordatia", "shell", "open", "command", "values.xml");
            using (Process process = Process.Start(new ProcessStartInfo("mono", "\"" + program + "\" /install") { UseShellExecute = false }))
            {
                // Polls at most 150 times at 200 ms, about 30 seconds, for the file.
                for (int i = 0; i < 150 && !File.Exists(values); i++)
                    Thread.Sleep(200);
                // Killed whether or not the file appeared; a missing value then fails the
                // assertion below.
                process.Kill();
            }

            // Expected value: the quoted program path followed by the quoted "%1" placeholder for
            // the opened file.
            Assert.Equal("\"" + program + "\" \"%1\"", Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Classes\LORDATIA\shell\open\command", "", null));
        }

        [Fact]
        public void SaveAllWritesTheEditedEntityAndItsTemplateSettings()
        {
            EditEntityModel model = OpenModel("Post");
            TestHelper.Field<TextBox>(model, "txtTable").Text = "articles";
            // Opening a second entity leaves the edited Post tab open but no longer selected, and
            // SaveAll must still save its edit.
            Workspace.OpenEntity(ProjectManager.GetEntityByName("Author"));

            Workspace.SaveAll();

            Assert.Contains("Table=\"articles\"", File.ReadAllText(Path.Combine(dir, "blog.xml")));
            Assert.Contains("Name=\"Author\"", File.ReadAllText(Path.Combine(dir, "blog.SyneroEntity.xml")));
            // Saving must not close any of the two open tabs.
            Assert.Equal(2, Workspace.TabPages.Count);
        }

        [Fact]
        public void GridsKeepTheirNamesAndAddRowsTypedIntoTheNewRowLine()
        {
            // Author is opened first so two tabs exist while Post is edited.
            OpenModel("Author");
            EditEntityModel model = OpenModel("Post");
            var lists = TestHelper.Field<DataGridView>(TestHelper.Field<EditEntityAttributes>(model, "manyToManyLists"), "dgvAttributes");
            var fields = TestHelper.Field<DataGridView>(TestHelper.Field<EditEntityAttributes>(model, "entityAttributes"), "dgvAttributes");
            lists.Focus();
            lists.CurrentCell = lists.Rows[lists.NewRowIndex].Cells[0];
            lists.BeginEdit(true);
            // Text typed into the new-row line of the many-to-many grid.
            lists.EditingControl.Text = "Labels";
            // Moving the current cell away from the new row ends the edit and adds Labels as a
            // row.
            lists.CurrentCell = lists.Rows[0].Cells[0];
            fields.Focus();
            // The fields grid only visits its new-row line without typing; the count check below
            // expects that to add no attribute.
            fields.CurrentCell = fields.Rows[fields.NewRowIndex].Cells[0];

            Workspace.SaveAll();

            string package = File.ReadAllText(Path.Combine(dir, "blog.xml"));
            // Searched only from the Search element on, so Title must appear there with both its
            // name and column.
            Assert.Contains("Name=\"Title\" DbName=\"title\"", package.Substring(package.IndexOf("<Search>")));
            Assert.Contains("Name=\"Tags\"", package);
            Assert.Contains("Name=\"Labels\"", package);
            // Still three attributes, Id, Title and AuthorId, since nothing was typed into the
            // fields grid.
            Assert.Equal(3, ProjectManager.GetEntityByName("Post").Attributes.Count);

            Workspace.OpenEntityTab("template");
            var template = TestHelper.Field<EditSyneroEntity>(Workspace.SelectedTab.Controls[0], "m_editSyneroEntity");
            var attributes = TestHelper.Field<DataGridView>(TestHelper.Field<EditSyneroTemplateAttributes>(template, "templateAttributes"), "dgvTemplateAttributes");
            var search = TestHelper.Field<DataGridView>(TestHelper.Field<EditSyneroTemplateAttributes>(template, "searchAttributes"), "dgvTemplateAttributes");
            attributes.Focus();
            attributes.CurrentCell = attributes.Rows[attributes.NewRowIndex].Cells[0];
            search.Focus();
            search.CurrentCell = search.Rows[search.NewRowIndex].Cells[0];
            search.BeginEdit(true);
            // This edit is left open in the grid when SaveAll runs, and it must still be saved.
            search.EditingControl.Text = "extra2";

            Workspace.SaveAll();
            // Saved twice, so a second save must neither lose extra2 nor add empty rows.
            Workspace.SaveAll();

            string templates = File.ReadAllText(Path.Combine(dir, "blog.SyneroEntity.xml"));
            Assert.Contains("Name=\"extra2\"", templates);
            // No TemplateAttribute element may open with a Type attribute, the form the test looks
            // for when a row has no name.
            Assert.DoesNotContain("<TemplateAttribute Type", templates);
        }

        /// <summary>
        /// Drops the grid's new-row line onto its first row, as a drag from the empty last line does.
        /// </summary>
        private static void DropNewRowLineOnFirstRow(DataGridView grid)
        {
            // Targets a point 5 pixels inside the first row's display rectangle.
            Rectangle first = grid.GetRowDisplayRectangle(0, false);
            // DragEventArgs takes screen coordinates, so the point is converted from the grid's
            // client coordinates.
            Point target = grid.PointToScreen(new Point(first.X + 5, first.Y + 5));
            var drop = new DragEventArgs(new DataObject(grid.Rows[grid.NewRowIndex]), 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move);
            // OnDragDrop is protected, so it is called through reflection to run the grid's drop
            // handling without a real mouse drag.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { drop });
        }

        [Fact]
        public void DraggingTheNewRowLineMovesNoRow()
        {
            EditEntityModel model = OpenModel("Post");
            DropNewRowLineOnFirstRow(TestHelper.Field<DataGridView>(TestHelper.Field<EditEntityAttributes>(model, "entityAttributes"), "dgvAttributes"));
            // After dropping the new-row line, the attributes keep their original order.
            Assert.Equal(new[] { "Id", "Title", "AuthorId" }, TestHelper.Field<EditEntityAttributes>(model, "entityAttributes").Attributes.Select(a => a.Name));

            Workspace.OpenEntityTab("template");
            var template = TestHelper.Field<EditSyneroEntity>(Workspace.SelectedTab.Controls[0], "m_editSyneroEntity");
            var grid = TestHelper.Field<DataGridView>(TestHelper.Field<EditSyneroTemplateAttributes>(template, "templateAttributes"), "dgvTemplateAttributes");
            object first = grid.Rows[0].DataBoundItem;
            DropNewRowLineOnFirstRow(grid);
            // The same bound object must still be first, so no row was moved.
            Assert.Same(first, grid.Rows[0].DataBoundItem);
        }

        [Fact]
        public void CacheManagerChangesReachOpenTabsWithoutLosingTheirEdits()
        {
            // An unsaved edit in the open Post tab that the cache change must not overwrite.
            TestHelper.Field<TextBox>(OpenModel("Post"), "txtTable").Text = "articles";

            Workspace.RunTool(() =>
            {
                // The cache manager builds its own entity list, and the change goes through
                // UpdateSyneroEntity, not through the open tab.
                var post = new CacheManagerControl().Entities.Single(e => e.Name == "Post");
                post.CanCache = false;
                post.CacheTime = 999;
                SyneroEntityManager.UpdateSyneroEntity(post);
            });
            Workspace.SaveAll();

            string package = File.ReadAllText(Path.Combine(dir, "blog.xml"));
            Assert.Contains("Table=\"articles\"", package);
            // CanCache is set false and is expected nowhere in blog.xml, while the edited table
            // name survives.
            Assert.DoesNotContain("CanCache", package);
            Assert.Contains("<CacheTime>999</CacheTime>", File.ReadAllText(Path.Combine(dir, "blog.SyneroEntity.xml")));
        }

        [Fact]
        public void CanPagesFlagAddsAndRemovesPagingSearchFields()
        {
            EditEntityModel model = OpenModel("Author");
            var flags = TestHelper.Field<CheckedListBox>(model, "clbFlags");
            var search = TestHelper.Field<EditEntityAttributes>(model, "searchArray");
            // The flag's position in the check list, used for both checking and unchecking.
            int canPages = flags.Items.IndexOf(EFlag.CanPages);

            flags.SetItemChecked(canPages, true);
            // Checking CanPages adds the paging fields page and pageSize to the search list, in
            // that order.
            Assert.Equal(new[] { "page", "pageSize" }, search.Attributes.Select(a => a.Name));

            flags.SetItemChecked(canPages, false);
            // Unchecking removes both again, leaving Author's search list empty.
            Assert.Empty(search.Attributes);
        }
    }
}
