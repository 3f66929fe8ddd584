/*
 * Generates source for the checked entities of one package and the checked code types, shows each
 * result read-only in its own tab, and passes the results to the SaveAllPackage dialog. Setting
 * PackageName fills the entity list from the current project and ticks the entity named by
 * SelectedEntity; setting SelectedEntity afterwards ticks only that entity. Generate clears
 * m_containers and runs a CodeGenerator for each checked entity and code type. It then adds
 * package-wide action and page XML built from the containers already made. The same list is
 * exposed through Containers and handed to the save dialog, so it holds the output of the last
 * Generate call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using Synero.Generator.Forms;
using Synero.Generator.Generators;
using Synero.Generator.Model;

namespace Synero.Generator.Controls
{
    /// <summary>
    /// Lists a package's entities, generates the chosen code types for the chosen entities, shows
    /// the result one tab a file, and saves it through SaveAllPackage.
    /// </summary>
    public class SyneroPackageGenerator : UserControl
    {
        private string m_packageName;
        private string m_selectedEntity;
        /// <summary>
        /// Filled only by generate and cleared at its start: one container per entity and code
        /// type, then at most one action and one page container.
        /// </summary>
        private readonly List<CodeContainer> m_containers = new List<CodeContainer>();

        public SyneroPackageGenerator()
        {
            InitializeComponent();
            // Every code type starts checked.
            foreach (ECodeType codeType in Enum.GetValues(typeof(ECodeType)))
                clbCodeTypes.Items.Add(codeType, true);
        }

        public string PackageName
        {
            get { return m_packageName; }
            set
            {
                m_packageName = value;
                // Cleared before the checks, so a null name or no open project leaves the list
                // empty.
                clbEntities.Items.Clear();
                if (value == null || ProjectManager.CurrentProject == null)
                    return;
                // The second argument ticks the entity whose name matches m_selectedEntity, so
                // setting SelectedEntity before PackageName keeps that entity ticked.
                foreach (Package package in ProjectManager.CurrentProject.Packages.Where(p => p.Name == value))
                    foreach (Entity entity in package.Entities)
                        clbEntities.Items.Add(SyneroEntityManager.GetSyneroEntityByName(entity), entity.Name == m_selectedEntity);
            }
        }

        /// <summary>
        /// The entity checked alone; null checks none.
        /// </summary>
        public string SelectedEntity
        {
            get { return m_selectedEntity; }
            set
            {
                m_selectedEntity = value;
                // Compares each item's ToString with the value, so a null or unmatched name
                // unticks every item.
                for (int i = 0; i < clbEntities.Items.Count; i++)
                    clbEntities.SetItemChecked(i, clbEntities.Items[i].ToString() == value);
            }
        }

        public List<CodeContainer> Containers
        {
            get { return m_containers; }
        }

        public void Generate()
        {
            // The T4 engine waits for its compiler's task; under the window's synchronization
            // context that wait would never end.
            SynchronizationContext context = SynchronizationContext.Current;
            // The old context is put back in the finally block even when a template throws, so the
            // window keeps its context for later UI work.
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                generate();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        private void generate()
        {
            m_containers.Clear();
            string version = ProjectManager.CurrentProject.TemplateVersion;
            // Read once, so every entity gets the same code types in the same order.
            var codeTypes = clbCodeTypes.CheckedItems.Cast<ECodeType>().ToList();
            foreach (SyneroEntity ee in clbEntities.CheckedItems)
            {
                // One generator per entity, built with the project's template version.
                var generator = new CodeGenerator(ee, version);
                foreach (ECodeType codeType in codeTypes)
                {
                    string source;
                    switch (codeType)
                    {
                        case ECodeType.Class: source = generator.Class(); break;
                        case ECodeType.Factory: source = generator.Factory(); break;
                        case ECodeType.SaveAction: source = generator.GetSaveAction(); break;
                        case ECodeType.GetListAction: source = generator.GetListAction(); break;
                        case ECodeType.AddTemplate: source = generator.AddTemplate(); break;
                        case ECodeType.EditTemplate: source = generator.EditTemplate(); break;
                        case ECodeType.ListTemplate: source = generator.ListTemplate(); break;
                        case ECodeType.DataTemplate: source = generator.DataTemplate(); break;
                        // ActionTemplate, PageTemplate and any other type without a case make
                        // nothing here; the two XML types are built once below.
                        default: continue;
                    }
                    m_containers.Add(new CodeContainer(codeType, ee, source));
                }
            }
            // The actions and pages XML cover the whole package, under its first entity.
            var first = m_containers.Select(c => c.Entity).FirstOrDefault();
            if (first != null && codeTypes.Contains(ECodeType.ActionTemplate))
                m_containers.Add(new CodeContainer(ECodeType.ActionTemplate, first, ActionGeneratorHelper.GenerateActionsXml(m_containers)));
            if (first != null && codeTypes.Contains(ECodeType.PageTemplate))
                m_containers.Add(new CodeContainer(ECodeType.PageTemplate, first, PageGenerator.GeneratePagesXml(m_containers)));

            // Old tabs are dropped so the tabs match the new containers one for one.
            tcCode.TabPages.Clear();
            foreach (CodeContainer container in m_containers)
            {
                var page = new TabPage(container.Entity.Name + ": " + container.ShortName);
                // Line endings are made uniform before the swap to Environment.NewLine: CRLF first
                // becomes LF so it is not doubled, and "a\r\nb" and "a\nb" both end with one
                // break.
                page.Controls.Add(new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, ReadOnly = true, Dock = DockStyle.Fill, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9), Text = container.Source.Replace("\r\n", "\n").Replace("\n", Environment.NewLine) });
                tcCode.TabPages.Add(page);
            }
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Generate();
            Cursor = Cursors.Default;
        }

        private void btnSaveAll_Click(object sender, EventArgs e)
        {
            // The dialog is disposed on leaving the block; the containers are saved only when it
            // closes with OK.
            using (var form = new SaveAllPackage())
            {
                form.Draw(m_containers);
                if (form.ShowDialog() == DialogResult.OK)
                    form.SaveContainers();
            }
        }

        #region Windows Form Designer generated code

        private SplitContainer splitContainer1;
        private CheckedListBox clbEntities;
        private CheckedListBox clbCodeTypes;
        private Panel pnlButtons;
        private Button btnGenerate;
        private Button btnSaveAll;
        private TabControl tcCode;

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.clbEntities = new System.Windows.Forms.CheckedListBox();
            this.clbCodeTypes = new System.Windows.Forms.CheckedListBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.btnSaveAll = new System.Windows.Forms.Button();
            this.tcCode = new System.Windows.Forms.TabControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.clbEntities);
            this.splitContainer1.Panel1.Controls.Add(this.clbCodeTypes);
            this.splitContainer1.Panel1.Controls.Add(this.pnlButtons);
            this.splitContainer1.Panel2.Controls.Add(this.tcCode);
            this.splitContainer1.Size = new System.Drawing.Size(930, 568);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 0;
            // 
            // clbEntities
            // 
            this.clbEntities.CheckOnClick = true;
            this.clbEntities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbEntities.Name = "clbEntities";
            this.clbEntities.TabIndex = 0;
            // 
            // clbCodeTypes
            // 
            this.clbCodeTypes.CheckOnClick = true;
            this.clbCodeTypes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.clbCodeTypes.Name = "clbCodeTypes";
            this.clbCodeTypes.Size = new System.Drawing.Size(220, 170);
            this.clbCodeTypes.TabIndex = 1;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnGenerate);
            this.pnlButtons.Controls.Add(this.btnSaveAll);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(220, 36);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new System.Drawing.Point(5, 7);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(100, 23);
            this.btnGenerate.TabIndex = 0;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // btnSaveAll
            // 
            this.btnSaveAll.Location = new System.Drawing.Point(111, 7);
            this.btnSaveAll.Name = "btnSaveAll";
            this.btnSaveAll.Size = new System.Drawing.Size(100, 23);
            this.btnSaveAll.TabIndex = 1;
            this.btnSaveAll.Text = "Save all";
            this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAll_Click);
            // 
            // tcCode
            // 
            this.tcCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcCode.Name = "tcCode";
            this.tcCode.TabIndex = 0;
            // 
            // SyneroPackageGenerator
            // 
            this.Controls.Add(this.splitContainer1);
            this.Name = "SyneroPackageGenerator";
            this.Size = new System.Drawing.Size(930, 568);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
