/*
 * Main window that links the project tree to the workspace and drives loading, creating and saving
 * projects through ProjectManager and ConfigManager. On load it picks the project to start with.
 * Save and Save As go through the workspace, so open entities are written before the project file.
 * A successful open or Save As records the file as the last project and refreshes the title.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CALRIRO.Devenv.Controls;
using CALRIRO.Devenv.Properties;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using Synero.Generator;

namespace CALRIRO.Devenv.Forms
{
    /// <summary>
    /// The IDE window: the project tree beside the workspace of open entities, with the project
    /// menu and the tools.
    /// </summary>
    public class MainForm : Form
    {
        private const string ProjectFilter = "LORDATIA Project (*.lordatia)|*.lordatia";
        private const string NewProjectName = "NewProject";

        /// <summary>
        /// The project file to open at start, instead of the last one.
        /// </summary>
        public string AutoOpenFile { get; set; }

        public MainForm()
        {
            InitializeComponent();
            // Hands the tree the workspace created by InitializeComponent, so this must follow
            // that call.
            projectTreeView.Workspace = workspace;
        }

        public void UpdateTitle(string projectName)
        {
            Project project = ProjectManager.CurrentProject;
            // The name comes from the argument and the path from the current project: name Shop
            // gives "CALRIRO.Devenv - Shop" without a file, with " [" full path "]" appended when
            // there is one.
            string file = project != null && project.ProjectFile != null ? " [" + project.ProjectFile.FullName + "]" : "";
            Text = "CALRIRO.Devenv - " + projectName + file;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            SyneroEntityManager.Init();
            // The config is loaded before its LastProjectFile is read below.
            ConfigManager.Load();
            projectTreeView.Init(this);

            // A file given at start wins, then the last project if that file still exists, else a
            // new project named NewProject.
            if (!string.IsNullOrEmpty(AutoOpenFile))
                openProject(AutoOpenFile);
            else if (!string.IsNullOrEmpty(ConfigManager.LastProjectFile) && File.Exists(ConfigManager.LastProjectFile))
                ProjectManager.LoadFromFile(ConfigManager.LastProjectFile);
            else
                ProjectManager.CreateProject(NewProjectName);
        }

        private void openProject(string file)
        {
            ProjectManager.LoadFromFile(file);
            rememberProjectFile();
        }

        /// <summary>
        /// Keeps the project's file as the last one in the config file when it changed.
        /// </summary>
        private void rememberProjectFile()
        {
            Project project = ProjectManager.CurrentProject;
            // The config file is written only when the path differs; without a project file
            // nothing is stored, but the title still updates.
            if (project.ProjectFile != null && project.ProjectFile.FullName != ConfigManager.LastProjectFile)
            {
                ConfigManager.LastProjectFile = project.ProjectFile.FullName;
                ConfigManager.Save();
            }
            UpdateTitle(project.Name);
        }

        private void tsmiNew_Click(object sender, EventArgs e)
        {
            ProjectManager.CreateProject(NewProjectName);
        }

        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = ProjectFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    openProject(dialog.FileName);
            }
        }

        private void tsmiSave_Click(object sender, EventArgs e)
        {
            // A project never saved has no file, so Save asks for one through Save As.
            if (ProjectManager.CurrentProject.ProjectFile == null)
                tsmiSaveAs_Click(sender, e);
            else
                workspace.SaveAll();
        }

        private void tsmiSaveAs_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = ProjectFilter, FileName = ProjectManager.CurrentProject.Name + ".lordatia" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The file is set before SaveAll, which writes the project only when it has a
                // file.
                ProjectManager.CurrentProject.ProjectFile = new FileInfo(dialog.FileName);
                workspace.SaveAll();
                rememberProjectFile();
            }
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsmiLanguageEditor_Click(object sender, EventArgs e)
        {
            ExternalTools.RunLanguageEditor();
        }

        private void tsmiCacheManager_Click(object sender, EventArgs e)
        {
            // RunTool hands open edits to the project before the cache manager runs and reloads
            // the editors after it; the tree is then redrawn to show what the tool changed.
            workspace.RunTool(ExternalTools.RunCacheManager);
            projectTreeView.Draw();
        }

        #region Windows Form Designer generated code

        private MenuStrip msMain;
        private ToolStripMenuItem tsmiFile;
        private ToolStripMenuItem tsmiNew;
        private ToolStripMenuItem tsmiOpen;
        private ToolStripMenuItem tsmiSave;
        private ToolStripMenuItem tsmiSaveAs;
        private ToolStripMenuItem tsmiExit;
        private ToolStripMenuItem tsmiTools;
        private ToolStripMenuItem tsmiLanguageEditor;
        private ToolStripMenuItem tsmiCacheManager;
        private ToolStrip tsMain;
        private SplitContainer splitContainer1;
        private ProjectTreeView projectTreeView;
        private Workspace workspace;

        /// <summary>
        /// Menu items and toolbar buttons share the same click handlers. The split container is
        /// added before the tool strip and the menu, so the menu docks at the top, the tool strip
        /// under it, and the split fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem("&File");
            this.tsmiNew = new System.Windows.Forms.ToolStripMenuItem("&New Project", Resources.project_open_16x16, this.tsmiNew_Click);
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem("&Open Project...", Resources.open_16x16, this.tsmiOpen_Click);
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem("&Save", Resources.save_16x16, this.tsmiSave_Click);
            this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem("Save &As...", null, this.tsmiSaveAs_Click);
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem("E&xit", null, this.tsmiExit_Click);
            this.tsmiTools = new System.Windows.Forms.ToolStripMenuItem("&Tools");
            this.tsmiLanguageEditor = new System.Windows.Forms.ToolStripMenuItem("&Language Editor", Resources.gear_16x16, this.tsmiLanguageEditor_Click);
            this.tsmiCacheManager = new System.Windows.Forms.ToolStripMenuItem("&Cache Manager", Resources.database_add_16x16, this.tsmiCacheManager_Click);
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.projectTreeView = new CALRIRO.Devenv.Controls.ProjectTreeView();
            this.workspace = new CALRIRO.Devenv.Controls.Workspace();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.tsmiNew.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.tsmiOpen.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.tsmiSave.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNew, this.tsmiOpen, this.tsmiSave, this.tsmiSaveAs, new System.Windows.Forms.ToolStripSeparator(), this.tsmiExit});
            this.tsmiTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsmiLanguageEditor, this.tsmiCacheManager });
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsmiFile, this.tsmiTools });
            this.msMain.Name = "msMain";
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripButton("New Project", Resources.project_open_16x16, this.tsmiNew_Click) { DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image },
            new System.Windows.Forms.ToolStripButton("Open Project", Resources.open_16x16, this.tsmiOpen_Click) { DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image },
            new System.Windows.Forms.ToolStripButton("Save", Resources.save_16x16, this.tsmiSave_Click) { DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image },
            new System.Windows.Forms.ToolStripSeparator(),
            new System.Windows.Forms.ToolStripButton("Language Editor", Resources.gear_16x16, this.tsmiLanguageEditor_Click) { DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image },
            new System.Windows.Forms.ToolStripButton("Cache Manager", Resources.database_add_16x16, this.tsmiCacheManager_Click) { DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image }});
            this.tsMain.Name = "tsMain";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.projectTreeView);
            this.splitContainer1.Panel2.Controls.Add(this.workspace);
            this.splitContainer1.Size = new System.Drawing.Size(1024, 660);
            this.splitContainer1.SplitterDistance = 260;
            // 
            // projectTreeView
            // 
            this.projectTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectTreeView.Name = "projectTreeView";
            // 
            // workspace
            // 
            this.workspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workspace.Name = "workspace";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1024, 710);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CALRIRO.Devenv";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
