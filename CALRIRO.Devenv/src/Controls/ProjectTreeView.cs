/*
 * Shows the current project as a three-level tree (project root, its packages, each package's
 * entities) and offers context menus to add, rename and remove them. After construction, Init must
 * be called: it stores the main form, wires the menu handlers and subscribes to the static
 * ProjectManager events, so any load, change or entity update rebuilds the tree through Draw.
 * Edits change ProjectManager.CurrentProject in place and then call Draw, which rebuilds every
 * node from that model. Package and entity nodes carry their model object in Tag, and the menu
 * handlers cast it back. Workspace must be assigned before the entity and generator menus are
 * used.
 */
using System;
using System.Windows.Forms;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using System.Collections.Generic;
using CALRIRO.Devenv.Forms;
using System.ComponentModel;
using CALRIRO.Devenv.Properties;
using log4net;
using LORDATIA.Database;
using Synero.Generator.Generators;

namespace CALRIRO.Devenv.Controls
{
    public class ProjectTreeView : TreeView
    {
        #region UI Load And Draw

        private IContainer components;
        private ContextMenuStrip cmProject;
        private ToolStripMenuItem tsmiNewPackage;
        private ContextMenuStrip cmEntity;
        private ContextMenuStrip cmPackage;
        private ToolStripMenuItem tsmiExistingPackage;
        private ToolStripMenuItem tsmiRemoveEntity;
        private ToolStripMenuItem tsmiAddEntity;
        private ToolStripMenuItem tsmiAddEntityFromDB;
        private ImageList ilProjectTreeView;
        private ToolStripMenuItem tsmiSyneroGenerator;
        private ToolStripSeparator tsmsPackageTools;
        private ToolStripMenuItem tsmiRenamePackage;
        private ToolStripMenuItem tsmiRemovePackage;
        private ToolStripMenuItem tsmiEditProject;
        /// <summary>
        /// May stay null, because Init takes it as an optional argument; Draw checks for null
        /// before updating the title.
        /// </summary>
        public Forms.MainForm MainForm;

        protected override void Dispose(bool disposing)
        {
            // The container owns the three context menus and the image list, so disposing it frees
            // them too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The static events would otherwise keep this control alive and drawing.
                ProjectManager.ProjectLoaded -= ProjectManager_ProjectChanged;
                ProjectManager.ProjectChanged -= ProjectManager_ProjectChanged;
                ProjectManager.EntityUpdated -= ProjectManager_ProjectChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the project, package and entity context menus and the image list. The image keys
        /// project, package and entity sit at indexes 0, 1 and 2, and Draw refers to those indexes
        /// directly, so their order must not change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTreeView));
            this.cmProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiNewPackage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExistingPackage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditProject = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEntity = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiRemoveEntity = new System.Windows.Forms.ToolStripMenuItem();
            this.cmPackage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddEntity = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddEntityFromDB = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSyneroGenerator = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmsPackageTools = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiRenamePackage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRemovePackage = new System.Windows.Forms.ToolStripMenuItem();
            this.ilProjectTreeView = new System.Windows.Forms.ImageList(this.components);
            this.cmProject.SuspendLayout();
            this.cmEntity.SuspendLayout();
            this.cmPackage.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmProject
            // 
            this.cmProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNewPackage,
            this.tsmiExistingPackage,
            this.tsmiEditProject});
            this.cmProject.Name = "cmProject";
            this.cmProject.Size = new System.Drawing.Size(212, 70);
            // 
            // tsmiNewPackage
            // 
            this.tsmiNewPackage.Name = "tsmiNewPackage";
            this.tsmiNewPackage.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.tsmiNewPackage.Size = new System.Drawing.Size(211, 22);
            this.tsmiNewPackage.Text = "Add New Package";
            // 
            // tsmiExistingPackage
            // 
            this.tsmiExistingPackage.Name = "tsmiExistingPackage";
            this.tsmiExistingPackage.Size = new System.Drawing.Size(211, 22);
            this.tsmiExistingPackage.Text = "Add Existing Package";
            // 
            // tsmiEditProject
            // 
            this.tsmiEditProject.Name = "tsmiEditProject";
            this.tsmiEditProject.Size = new System.Drawing.Size(211, 22);
            this.tsmiEditProject.Text = "Project Settings";
            // 
            // cmEntity
            // 
            this.cmEntity.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRemoveEntity});
            this.cmEntity.Name = "cmEntity";
            this.cmEntity.Size = new System.Drawing.Size(151, 26);
            // 
            // tsmiRemoveEntity
            // 
            this.tsmiRemoveEntity.Image = global::CALRIRO.Devenv.Properties.Resources.remove_16x16;
            this.tsmiRemoveEntity.Name = "tsmiRemoveEntity";
            this.tsmiRemoveEntity.Size = new System.Drawing.Size(150, 22);
            this.tsmiRemoveEntity.Text = "Remove Entity";
            // 
            // cmPackage
            // 
            this.cmPackage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddEntity,
            this.tsmiAddEntityFromDB,
            this.tsmiSyneroGenerator,
            this.tsmsPackageTools,
            this.tsmiRenamePackage,
            this.tsmiRemovePackage});
            this.cmPackage.Name = "cmPackage";
            this.cmPackage.Size = new System.Drawing.Size(250, 120);
            // 
            // tsmiAddEntity
            // 
            this.tsmiAddEntity.Name = "tsmiAddEntity";
            this.tsmiAddEntity.Size = new System.Drawing.Size(249, 22);
            this.tsmiAddEntity.Text = "Add Entity";
            // 
            // tsmiAddEntityFromDB
            // 
            this.tsmiAddEntityFromDB.Image = global::CALRIRO.Devenv.Properties.Resources.database_add_16x16;
            this.tsmiAddEntityFromDB.Name = "tsmiAddEntityFromDB";
            this.tsmiAddEntityFromDB.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Alt)));
            this.tsmiAddEntityFromDB.Size = new System.Drawing.Size(249, 22);
            this.tsmiAddEntityFromDB.Text = "Add Entity From Database";
            // 
            // tsmiSyneroGenerator
            // 
            this.tsmiSyneroGenerator.Image = global::CALRIRO.Devenv.Properties.Resources.gear_16x16;
            this.tsmiSyneroGenerator.Name = "tsmiSyneroGenerator";
            this.tsmiSyneroGenerator.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Alt)));
            this.tsmiSyneroGenerator.Size = new System.Drawing.Size(249, 22);
            this.tsmiSyneroGenerator.Text = "Run Synero.Generator";
            // 
            // tsmsPackageTools
            // 
            this.tsmsPackageTools.Name = "tsmsPackageTools";
            this.tsmsPackageTools.Size = new System.Drawing.Size(246, 6);
            // 
            // tsmiRenamePackage
            // 
            this.tsmiRenamePackage.Name = "tsmiRenamePackage";
            this.tsmiRenamePackage.Size = new System.Drawing.Size(249, 22);
            this.tsmiRenamePackage.Text = "Rename Package";
            // 
            // tsmiRemovePackage
            // 
            this.tsmiRemovePackage.Image = global::CALRIRO.Devenv.Properties.Resources.remove_16x16;
            this.tsmiRemovePackage.Name = "tsmiRemovePackage";
            this.tsmiRemovePackage.Size = new System.Drawing.Size(249, 22);
            this.tsmiRemovePackage.Text = "Remove Package";
            // 
            // ilProjectTreeView
            // 
            this.ilProjectTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilProjectTreeView.ImageStream")));
            this.ilProjectTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.ilProjectTreeView.Images.SetKeyName(0, "project");
            this.ilProjectTreeView.Images.SetKeyName(1, "package");
            this.ilProjectTreeView.Images.SetKeyName(2, "entity");
            // 
            // ProjectTreeView
            // 
            this.FullRowSelect = true;
            this.HideSelection = false;
            this.ImageIndex = 0;
            this.ImageList = this.ilProjectTreeView;
            this.LineColor = System.Drawing.Color.Black;
            this.SelectedImageIndex = 0;
            this.ShowRootLines = false;
            this.Size = new System.Drawing.Size(206, 289);
            this.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ProjectTreeView_NodeMouseClick);
            this.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ProjectTreeView_NodeMouseDoubleClick);
            this.cmProject.ResumeLayout(false);
            this.cmEntity.ResumeLayout(false);
            this.cmPackage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds only the UI; menus and project events stay unwired until Init runs.
        /// </summary>
        public ProjectTreeView()
        {
            InitializeComponent();
        }

        public void Init(Forms.MainForm mainForm = null)
        {
            // Passing null here makes Draw skip the title update.
            this.MainForm = mainForm;

            initMenu();

            // ProjectManager events are static, so they keep this control alive and calling Draw
            // until the handlers are removed, which Dispose does.
            ProjectManager.ProjectLoaded -= ProjectManager_ProjectChanged;
            ProjectManager.ProjectChanged -= ProjectManager_ProjectChanged;
            ProjectManager.EntityUpdated -= ProjectManager_ProjectChanged;
            // Because the same handlers were removed just above, calling Init again leaves one
            // subscription per event instead of adding a second.
            ProjectManager.ProjectLoaded += ProjectManager_ProjectChanged;
            ProjectManager.ProjectChanged += ProjectManager_ProjectChanged;
            ProjectManager.EntityUpdated += ProjectManager_ProjectChanged;
        }

        /// <summary>
        /// Each Click handler is removed before it is added, so repeated calls leave exactly one
        /// handler per item; removing a handler that is not attached does nothing.
        /// </summary>
        private void initMenu()
        {
            // Clean if there is some event
            tsmiExistingPackage.Click -= tsmiExistingPackage_Click;
            tsmiAddEntityFromDB.Click -= tsmiAddEntityFromDB_Click;
            tsmiNewPackage.Click -= tsmiNewPackage_Click;
            tsmiSyneroGenerator.Click -= tsmiSyneroGenerator_Click;

            tsmiAddEntity.Click -= tsmiAddEntity_Click;
            tsmiRenamePackage.Click -= tsmiRenamePackage_Click;
            tsmiRemovePackage.Click -= tsmiRemovePackage_Click;

            tsmiRemoveEntity.Click -= tsmiRemoveEntity_Click;
            tsmiEditProject.Click -= tsmiEditProject_Click;

            // Set new events
            tsmiExistingPackage.Click += tsmiExistingPackage_Click;
            tsmiAddEntityFromDB.Click += tsmiAddEntityFromDB_Click;
            tsmiNewPackage.Click += tsmiNewPackage_Click;
            tsmiSyneroGenerator.Click += tsmiSyneroGenerator_Click;

            tsmiAddEntity.Click += tsmiAddEntity_Click;
            tsmiRenamePackage.Click += tsmiRenamePackage_Click;
            tsmiRemovePackage.Click += tsmiRemovePackage_Click;

            tsmiRemoveEntity.Click += tsmiRemoveEntity_Click;
            tsmiEditProject.Click += tsmiEditProject_Click;
        }

        /// <summary>
        /// Not assigned by this control. The add-entity, add-from-database, generator and
        /// double-click paths call it directly, so those paths throw if it is still null.
        /// </summary>
        public Workspace Workspace
        {
            get;
            set;
        }

        /// <summary>
        /// All three project events lead here, and each one rebuilds the whole tree.
        /// </summary>
        void ProjectManager_ProjectChanged(object sender, EventArgs e)
        {
            Draw();
        }

        /// <summary>
        /// A package node yields its own package, and an entity node yields its owning package
        /// through Entity.Package. The root node has no Tag, so it yields null, as does having no
        /// selection.
        /// </summary>
        public Package SelectedPackage
        {
            get
            {
                if (this.SelectedNode == null)
                    return null;

                if (this.SelectedNode.Tag is Package)
                    return (Package)this.SelectedNode.Tag;

                if (this.SelectedNode.Tag is Entity)
                    return ((Entity)this.SelectedNode.Tag).Package;

                return null;
            }
        }

        /// <summary>
        /// Create new package.
        /// </summary>
        public void CreateNewPackage()
        {
            using (NewPackageForm form = new NewPackageForm())
            {
                // Pre-fills the project name followed by a dot; for a project named "Shop" the
                // dialog starts with "Shop.".
                form.PackageName = ProjectManager.CurrentProject.Name + ".";

                // Cancelling or leaving the name empty adds nothing and skips the redraw.
                if (form.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(form.PackageName))
                {
                    ProjectManager.CurrentProject.Packages.Add(new Package()
                        {
                            Name = form.PackageName,
                            Entities = new List<Entity>()
                        }
                    );

                    this.Draw();
                }
            }
        }

        public void RenamePackage(Package package)
        {
            using (NewPackageForm form = new NewPackageForm())
            {
                form.PackageName = package.Name;
                form.Text = "Rename Package";

                if (form.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(form.PackageName))
                {
                    package.Name = form.PackageName;
                    this.Draw();
                }
            }
        }

        public void RemovePackage(Package package)
        {
            DialogResult result = MessageBox.Show(package.Name + " will be removed.", "CALRIRO.Devenv", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK)
            {
                ProjectManager.CurrentProject.Packages.Remove(package);
                package = null;
                this.Draw();
            }
        }

        public void RemoveEntity(Entity entity)
        {
            DialogResult result = MessageBox.Show(entity.Name + " will be removed.", "CALRIRO.Devenv", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK)
            {
                // Looks up the entity's owning package in the current project. If it is not found
                // (index -1), nothing is removed and the tree is not redrawn.
                int ind = ProjectManager.CurrentProject.Packages.IndexOf(entity.Package);
                if (ind != -1)
                {
                    ProjectManager.CurrentProject.Packages[ind].Entities.Remove(entity);
                    entity = null;
                    this.Draw();
                }
            }
        }

        private void tsmiAddEntity_Click(object sender, EventArgs e)
        {
            // This menu hangs only on package nodes, and NodeMouseClick selects the clicked node,
            // so Tag is a Package here.
            Package package = (Package)this.SelectedNode.Tag;

            Entity newEntity = new Entity() 
            { 
                Name = "NewEntity",
                Package = package,
                PackageName = package.Name
            };

            package.Entities.Add(newEntity);

            // Opens the new entity on its "model" tab before the tree is redrawn.
            Workspace.OpenEntity(newEntity);
            Workspace.OpenEntityTab("model");

            Draw();
        }

        private void tsmiSyneroGenerator_Click(object sender, EventArgs e)
        {
            // If no template version is set, project settings open first. The second check reads
            // the value again, so cancelling the dialog or leaving it empty means the generator
            // does not run.
            if (string.IsNullOrEmpty(ProjectManager.CurrentProject.TemplateVersion))
            {
                this.EditProject();
            }

            if(!string.IsNullOrEmpty(ProjectManager.CurrentProject.TemplateVersion))
            {
                Package package = (Package)this.SelectedNode.Tag;
                // Saves all open work before the external generator is started for the package.
                Workspace.SaveAll();
                ExternalTools.RunSyneroGenerator(package);
            }
        }

        private void tsmiNewPackage_Click(object sender, EventArgs e)
        {
            CreateNewPackage();
        }

        private void tsmiAddEntityFromDB_Click(object sender, EventArgs e)
        {
            Package package = (Package)this.SelectedNode.Tag;
            Entity ent = ExternalTools.RunAddEntityFromDB(package);
            // A null result leaves both the workspace and the tree unchanged.
            if (ent != null)
            {
                Workspace.OpenEntity(ent);
                Workspace.OpenEntityTab("model");

                Draw();
            }
        }

        private void tsmiExistingPackage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Package Files (*.xml)|*.xml";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    Package pack = ProjectManager.OpenCustomPackage(ofd.FileName);

                    if (pack == null)
                    {
                        // A null result from OpenCustomPackage is reported as a corrupted package,
                        // and nothing is added.
                        MessageBox.Show("Corrupted Package");
                        return;
                    }

                    bool found = false;
                    foreach (Package package in ProjectManager.CurrentProject.Packages)
                    {
                        // Names are compared case-sensitively, so "Shop.Core" and "shop.core"
                        // count as different packages.
                        if (string.Equals(pack.Name, package.Name))
                        {
                            found = true;
                            break;
                        }
                    }

                    // If a package with the same name is already in the project, the file is not
                    // added and no message is shown.
                    if (!found)
                    {
                        ProjectManager.CurrentProject.Packages.Add(pack);
                        Draw();
                    }

                }
            }
        }

        public void Draw()
        {
            if (this.MainForm != null)
            {
                this.MainForm.UpdateTitle(ProjectManager.CurrentProject.Name);
            }

            // Remembers the selected node by its text only, because Nodes.Clear below throws away
            // the old node objects.
            string selectedName = null;
            TreeNode selectedNode = null;
            if (this.SelectedNode != null)
            {
                selectedName = this.SelectedNode.Text;
            }

            TreeNode projectNode = new TreeNode()
            {
                ContextMenuStrip = cmProject,
                ImageIndex = 0,
                StateImageIndex = 0,
                SelectedImageIndex = 0,
                Text = ProjectManager.CurrentProject.Name
            };

            // Matches are checked in build order (root, then each package's entities, then the
            // package itself), and a later match overwrites an earlier one. If an entity and its
            // package share a name, the package wins; across packages, the last one wins.
            if (projectNode.Text == selectedName)
            {
                selectedNode = projectNode;
            }

            foreach (Package package in ProjectManager.CurrentProject.Packages)
            {
                TreeNode packageNode = new TreeNode()
                {
                    ContextMenuStrip = cmPackage,
                    ImageIndex = 1,
                    StateImageIndex = 1,
                    SelectedImageIndex = 1,
                    Text = package.Name,
                    Tag = package
                };

                foreach (Entity entity in package.Entities)
                {
                    TreeNode entityNode = new TreeNode()
                    {
                        ContextMenuStrip = cmEntity,
                        ImageIndex = 2,
                        StateImageIndex = 2,
                        SelectedImageIndex = 2,
                        Text = entity.Name,
                        Tag = entity
                    };

                    if (entityNode.Text == selectedName)
                    {
                        selectedNode = entityNode;
                    }

                    packageNode.Nodes.Add(entityNode);
                }

                if (packageNode.Text == selectedName)
                {
                    selectedNode = packageNode;
                }

                projectNode.Nodes.Add(packageNode);
            }

            // Expands the whole tree before it is attached, so every package is shown open after
            // each redraw.
            projectNode.ExpandAll();

            this.SuspendLayout();
            // The new tree is built off-screen and swapped in between BeginUpdate and EndUpdate,
            // so the control repaints once instead of once per node.
            this.BeginUpdate();
            this.Nodes.Clear();
            this.Nodes.Add(projectNode);

            // If no node's text matches the remembered name, for example after a removal or
            // rename, the control keeps its own default selection.
            if (selectedNode != null)
            {
                this.SelectedNode = selectedNode;
            }

            this.EndUpdate();
            this.ResumeLayout();
        }

        private void ProjectTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Level 0 is the project and level 1 holds packages, so level 2 holds only entity
            // nodes.
            if (e.Node.Level == 2)
            {
                Workspace.OpenEntity(e.Node.Tag as Entity);
            }
        }

        private void ProjectTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // TreeView does not change its selection on a right-click by itself. Setting it here
            // makes the context-menu handlers, which read SelectedNode.Tag, act on the node that
            // was clicked.
            this.SelectedNode = e.Node;
        }

        private void tsmiRenamePackage_Click(object sender, EventArgs e)
        {
            Package package = (Package)this.SelectedNode.Tag;
            RenamePackage(package);
        }

        private void tsmiRemovePackage_Click(object sender, EventArgs e)
        {
            Package package = (Package)this.SelectedNode.Tag;
            RemovePackage(package);
        }

        private void tsmiRemoveEntity_Click(object sender, EventArgs e)
        {
            // The entity menu is attached only to entity nodes, so Tag is an Entity.
            Entity entity = (Entity)this.SelectedNode.Tag;
            RemoveEntity(entity);
        }

        private void tsmiEditProject_Click(object sender, EventArgs e)
        {
            this.EditProject();
        }

        public void EditProject()
        {
            using (EditProjectForm form = new EditProjectForm())
            {
                form.ProjectName = ProjectManager.CurrentProject.Name;
                form.TemplateVersion = ProjectManager.CurrentProject.TemplateVersion;
                // The dropdown lists whatever template versions CodeGenerator reports.
                form.TemplateVersions = CodeGenerator.GetTemplateVersions();

                // The project changes only when the dialog returns OK with both a name and a
                // template version; otherwise nothing changes.
                if (form.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(form.ProjectName) && !string.IsNullOrEmpty(form.TemplateVersion))
                {
                    ProjectManager.CurrentProject.Name = form.ProjectName;
                    ProjectManager.CurrentProject.TemplateVersion = form.TemplateVersion;
                    this.Draw();
                }
            }
        }
        #endregion
        #region WndProc
        protected override void WndProc(ref Message m)
        {

            //reference: http://support.microsoft.com/kb/q183114/  
            if (m.Msg == 0x0014) // WM_ERASEBKGND   
                m.Msg = 0x0000; // WM_NULL   


            base.WndProc(ref m);
        }


        #endregion
    }
}
