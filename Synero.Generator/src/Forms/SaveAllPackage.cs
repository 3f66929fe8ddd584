/*
 * Shows the files generated for a package as a checkable tree, with one branch per entity plus an
 * actions.xml entry, and writes the files left checked. Draw must run first: it fills m_containers
 * and the tree, and the other methods find each container's node by entity name and file name.
 * CheckedCount tracks how many checked nodes have a true Tag, which marks file nodes; the root and
 * entity nodes carry false. Files go under the static TargetDirectory, which every instance of the
 * dialog shares, and SaveContainers may end by writing actions.xml for the package.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Synero.Generator.Generators;
using Synero.Generator.Model;
using LORDATIA.Shared;
using System.IO;
using LORDATIA.Shared.Model;

namespace Synero.Generator.Forms
{
    public partial class SaveAllPackage : Form
    {
        /// <summary>
        /// Cached after the first read; from then on it changes only through the setter, even if
        /// the current project changes.
        /// </summary>
        private static string m_targetDirectory;
        /// <summary>
        /// Number of checked file nodes, kept in step by Draw, the check handlers and the link, and
        /// shown in the status bar.
        /// </summary>
        public int CheckedCount = 0;

        public static string TargetDirectory
        {
            get
            {
                // Resolves lazily to a web folder under the project directory's grandparent: a
                // project file in C:\site\src\app gives C:\site\web.
                if (m_targetDirectory == null)
                {
                    if (ProjectManager.CurrentProject != null && ProjectManager.CurrentProject.ProjectFile != null && ProjectManager.CurrentProject.ProjectFile.Directory!=null)
                    {
                        var dinfo = ProjectManager.CurrentProject.ProjectFile.Directory;
                        try
                        {
                            m_targetDirectory = Path.Combine(dinfo.Parent.Parent.FullName, "web");
                        }
                        catch (Exception)
                        {
                            // A directory too close to the drive root has no grandparent, so the
                            // Parent chain throws and the working directory is used instead.
                            m_targetDirectory = Environment.CurrentDirectory;
                        }
                    }
                    else
                    {
                        m_targetDirectory = Environment.CurrentDirectory;
                    }
                }
                return m_targetDirectory;
            }
            set { m_targetDirectory = value; }
        }

        /// <summary>
        /// Mirrors the Rewrite Old Files box, which SaveContainers also reads to skip its overwrite
        /// prompts.
        /// </summary>
        public bool ReplaceAll
        {
            get { return cbRewrite.Checked; }
        }

        /// <summary>
        /// Every container passed to Draw, including those filtered out of the tree; filtered ones
        /// have no node, which the lookups check for.
        /// </summary>
        readonly List<CodeContainer> m_containers = new List<CodeContainer>();

        public SaveAllPackage()
        {
            InitializeComponent();
        }

        public void Draw(List<CodeContainer> containerList)
        {
            // Resets the count and the container list before collapse refills the list.
            CheckedCount = 0;
            m_containers.Clear();
            var entities = collapse(containerList); 
            TreeNode root = new TreeNode("Package") { Name = "root", Tag=false };
            foreach (var syneroEntity in entities)
            {
                var node = new TreeNode(syneroEntity.Key.Name) { Name = syneroEntity.Key.Name, Tag=false };
                // Check for "unsupported" code types.
                foreach (var codeContainer in syneroEntity.Value)
                {
                    // A continue inside these switches moves on to the next container, so that
                    // file gets no node and can never be saved from this dialog.
                    if(codeContainer.Entity.Entity.Flags.Contains(EFlag.WithoutTemplates))
                    {
                        switch (codeContainer.CodeType)
                        {
                            case ECodeType.SaveAction:
                            case ECodeType.GetListAction:
                            case ECodeType.AddTemplate:
                            case ECodeType.EditTemplate:
                            case ECodeType.ListTemplate:
                            case ECodeType.DataTemplate:
                                continue;
                        }
                    }
                    else if (codeContainer.Entity.Entity.Flags.Contains(EFlag.ReadOnlyTemplates))
                    {
                        // Reached only when WithoutTemplates is absent; read-only entities keep
                        // their GetListAction and ListTemplate files.
                        switch (codeContainer.CodeType)
                        {
                            case ECodeType.SaveAction:
                            case ECodeType.AddTemplate:
                            case ECodeType.EditTemplate:
                            case ECodeType.DataTemplate:
                                continue;
                        }
                    }
                    // Page and action templates are never listed, whatever the entity flags.
                    if (codeContainer.CodeType == ECodeType.PageTemplate || codeContainer.CodeType == ECodeType.ActionTemplate)
                    {
                        continue;
                    }
                    // ExcludeObjectSupport drops only the Class file; the Factory and the other
                    // types stay.
                    if(codeContainer.Entity.Entity.Flags.Contains(EFlag.ExcludeObjectSupport) && codeContainer.CodeType==ECodeType.Class)
                    {
                        continue;
                    }
                    // Setting the directory lets FileExists test the real target path. It also
                    // marks the container as shown, which SaveContainers filters on.
                    codeContainer.SaveDirectory = TargetDirectory;

                    // Existing files are red and unchecked, so they are not overwritten by
                    // default; new files are green and pre-checked. Tag true marks a countable
                    // file node.
                    var treeNode = new TreeNode
                                       {
                                           Text = codeContainer.FileName,
                                           Name = codeContainer.FileName,
                                           ForeColor = codeContainer.FileExists() ? System.Drawing.Color.Red : System.Drawing.Color.Green,
                                           Checked = !codeContainer.FileExists(),
                                           Tag=true
                                       };
                    node.Nodes.Add(treeNode);
                    if (treeNode.Checked) CheckedCount++;
                }
                // An entity whose files were all filtered still gets an empty branch.
                root.Nodes.Add(node);
            }

            // Starts unchecked and uncounted, so actions.xml is written only if the user ticks it.
            var actionsNode = new TreeNode("actions.xml") { Name = "actions", Tag=true };
            
            root.Nodes.Add(actionsNode);

            trFiles.Nodes.Add(root);
            lblFiles.Text = "Total Files: " + CheckedCount;
            // Only the root is expanded; the entity branches open collapsed.
            trFiles.Nodes["root"].Expand();
        }

        /// <summary>
        /// Groups the containers by entity, so containers of a repeated entity go into one list. It
        /// also records every container in m_containers, including ones Draw later filters out.
        /// </summary>
        private Dictionary<SyneroEntity, List<CodeContainer>> collapse(IEnumerable<CodeContainer> containerList)
        {
            var list = new Dictionary<SyneroEntity, List<CodeContainer>>();
            foreach (var codeContainer in containerList)
            {
                if (!list.ContainsKey(codeContainer.Entity))
                {
                    list.Add(codeContainer.Entity, new List<CodeContainer>());
                }
                list[codeContainer.Entity].Add(codeContainer);
            }
            m_containers.AddRange(containerList);
            return list;
        }

        /// <summary>
        /// Returns the containers whose file node is checked. A filtered container has no node
        /// under its entity, so the lookup yields null and it is skipped; nodes are matched by
        /// name, so if two files share a name only the first node decides.
        /// </summary>
        private List<CodeContainer> generateContainerList()
        {
            var containers = new List<CodeContainer>();
            foreach (var codeContainer in m_containers)
            {
                if (trFiles.Nodes["root"].Nodes[codeContainer.Entity.Name].Nodes[codeContainer.FileName] != null && trFiles.Nodes["root"].Nodes[codeContainer.Entity.Name].Nodes[codeContainer.FileName].Checked)
                {
                    containers.Add(codeContainer);
                }
            }
            return containers;
        }

        /// <summary>
        /// Pushes a check state down a subtree and adjusts CheckedCount only for file nodes whose
        /// state actually changes: checking an entity with three files, one already checked, adds
        /// 2.
        /// </summary>
        private void CheckAllChildNodes(System.Windows.Forms.TreeNode treeNode, bool nodeChecked)
        {
            if ((bool)treeNode.Tag)
            {
                CheckedCount += nodeChecked?1:-1;
            }
            foreach (System.Windows.Forms.TreeNode node in treeNode.Nodes)
            {
                if ((bool) node.Tag && node.Checked != nodeChecked)
                {
                    CheckedCount += nodeChecked ? 1 : -1;
                }
                // Setting Checked raises AfterCheck with action Unknown, which the handler
                // ignores, so the counting happens only in this method.
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    // If the current node has child nodes, call the CheckAllChildsNodes method recursively.
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// Handles only toggles made by mouse or keyboard; programmatic changes arrive with action
        /// Unknown and are skipped, which avoids re-entry and double counting.
        /// </summary>
        private void trFiles_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (e.Action != System.Windows.Forms.TreeViewAction.Unknown)
            {
                if ((bool) e.Node.Tag)
                {
                    CheckedCount += e.Node.Checked ? 1 : -1;
                }

                // Only root and entity nodes have children, so toggling a file's checkbox changes
                // just its own count.
                if (e.Node.Nodes.Count > 0)
                {
                    /* Calls the CheckAllChildNodes method, passing in the current 
                     * Checked value of the TreeNode whose checked state changed. */
                    this.CheckAllChildNodes(e.Node, e.Node.Checked);
                }

                lblFiles.Text = "Total Files: " + CheckedCount;
            }
        }   

        /// <summary>
        /// packageDirectory ends up as the package directory of the last file the user agreed to write.
        /// actions.xml is written only if at least one such file exists and its node is checked.
        /// </summary>
        public void SaveContainers()
        {
            string packageDirectory = "";
            var containers = generateContainerList();
           
            foreach (var codeContainer in containers)
            {
                // Set again so that a TargetDirectory changed since Draw is used for the save.
                codeContainer.SaveDirectory = TargetDirectory;
                // The conditions short-circuit: with the rewrite box checked or the file missing,
                // it saves without asking, so only existing files prompt.
                if (cbRewrite.Checked || !codeContainer.FileExists() || DialogResult.Yes == MessageBox.Show(string.Format("File {0} already exists.\nRewrite?", codeContainer.FileName), codeContainer.FileName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    if(!codeContainer.Save())
                    {
                        MessageBox.Show(string.Format("Couldn't save file {0}", codeContainer.FileName), codeContainer.FileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Set even when Save fails, so a failed file still counts towards writing
                    // actions.xml.
                    packageDirectory = codeContainer.PackageDirectory;
                }
            }

            if (!string.IsNullOrEmpty(packageDirectory) && trFiles.Nodes["root"].Nodes["actions"].Checked)
            {
                // For example, a TargetDirectory of C:\site\web and a packageDirectory of news give
                // C:\site\web\lib\news\news.xml.
                string actionsPath = string.Format("{0}\\lib\\{1}\\{1}.xml", TargetDirectory, packageDirectory);
                bool doSave = true;               
                    
                if (!cbRewrite.Checked && File.Exists(actionsPath))
                {
                    // OK overwrites the file; Cancel skips actions.xml but keeps the files already
                    // saved.
                    DialogResult answer = MessageBox.Show(packageDirectory + ".xml Already exists, rewrite?", "", MessageBoxButtons.OKCancel);

                    doSave = answer == DialogResult.OK;
                    
                }
                if (doSave)
                {
                    // Built from the containers shown in the dialog whose file is there now: those
                    // just saved and those written before. Filtered ones have no save directory.
                    ActionGeneratorHelper.GenerateActionsXml(actionsPath, m_containers.FindAll(c => c.SaveDirectory != null && c.FileExists()));
                }
            }
        }

        private void llModelOnly_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Recomputes the count from scratch, because the handler does not count the
            // programmatic Checked changes below.
            CheckedCount = 0;
            foreach (var codeContainer in m_containers)
            {
                bool isChecked = false;
                // Filtered containers have no node and are left alone; the root, entity and
                // actions.xml nodes keep their current state.
                if (trFiles.Nodes["root"].Nodes[codeContainer.Entity.Name].Nodes[codeContainer.FileName]!=null)
                {
                    // Only Class and Factory files end up checked; every other listed file is
                    // unchecked, whether or not it exists.
                    if (codeContainer.CodeType == ECodeType.Class || codeContainer.CodeType == ECodeType.Factory)
                    {
                        isChecked = true;
                        CheckedCount++;
                    }
                    trFiles.Nodes["root"].Nodes[codeContainer.Entity.Name].Nodes[codeContainer.FileName].Checked = isChecked;
                }
            }
            lblFiles.Text = "Total Files: " + CheckedCount;
        }
    }
}
