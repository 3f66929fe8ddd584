using System;
using System.Linq;
using System.Windows.Forms;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;

namespace CALRIRO.Devenv.Controls
{
    /// <summary>
    /// One tab an open entity, each holding its EditEntityControl; a new project closes them all.
    /// </summary>
    public class Workspace : TabControl
    {
        public Workspace()
        {
            ProjectManager.ProjectChanged -= ProjectManager_ProjectChanged;
            ProjectManager.ProjectChanged += ProjectManager_ProjectChanged;
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add("Close", null, (s, e) => CloseEntity(SelectedTab));
        }

        private void ProjectManager_ProjectChanged(object sender, EventArgs e)
        {
            CloseAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ProjectManager.ProjectChanged -= ProjectManager_ProjectChanged;
            base.Dispose(disposing);
        }

        private static EditEntityControl editor(TabPage page)
        {
            return (EditEntityControl)page.Controls[0];
        }

        /// <summary>
        /// Brings the entity's tab forward, opening one when there is none.
        /// </summary>
        public void OpenEntity(Entity entity)
        {
            TabPage page = TabPages.Cast<TabPage>().FirstOrDefault(p => editor(p).Get() == entity);
            if (page == null)
            {
                page = new TabPage(entity.Name);
                var control = new EditEntityControl { Dock = DockStyle.Fill };
                page.Controls.Add(control);
                TabPages.Add(page);
                control.Init(entity);
            }
            SelectedTab = page;
        }

        /// <summary>
        /// Shows the "model" or "template" tab of the current entity.
        /// </summary>
        public void OpenEntityTab(string name)
        {
            if (SelectedTab != null)
                editor(SelectedTab).SelectedTab = editor(SelectedTab).TabPages[name];
        }

        /// <summary>
        /// Saves every open entity, then the project to its file when it has one.
        /// </summary>
        public void SaveAll()
        {
            foreach (TabPage page in TabPages)
                editor(page).SaveEntity();
            Project project = ProjectManager.CurrentProject;
            if (project != null && project.ProjectFile != null)
                ProjectManager.SaveToFile(project, project.ProjectFile.FullName);
        }

        /// <summary>
        /// Hands the open entities' edits to the project, runs a tool that changes the project,
        /// then shows in each open entity what the tool left.
        /// </summary>
        public void RunTool(Action tool)
        {
            foreach (TabPage page in TabPages)
                editor(page).SaveEntity();
            tool();
            foreach (TabPage page in TabPages)
                editor(page).Set(editor(page).Get());
        }

        public void CloseEntity(TabPage page)
        {
            if (page == null)
                return;
            editor(page).Finish();
            TabPages.Remove(page);
            page.Dispose();
        }

        public void CloseAll()
        {
            foreach (TabPage page in TabPages.Cast<TabPage>().ToList())
                CloseEntity(page);
        }
    }
}
