/*
 * Shows each entity of the current project in a grid with its cache flag, cache time and cache
 * dependencies, and sends edits back to SyneroEntityManager. The name, time and dependency columns
 * are bound to a BindingList of SyneroEntity objects. The cache flag column has no bound property:
 * drawCacheFlags copies it in, and dgvEntities_CellValueChanged reads it back. LoadEntities fills
 * the list from every package of ProjectManager.CurrentProject, the grid events commit each edit
 * and pass the changed entity to SyneroEntityManager.UpdateSyneroEntity, and BuildDependencies
 * recomputes dependency text through CacheManager for the chosen rows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using Synero.Generator.Model;

namespace Synero.Generator.Controls
{
    /// <summary>
    /// The current project's entities with their cache flag, time and dependencies; edits go back
    /// to SyneroEntityManager, so the project save writes them.
    /// </summary>
    public class CacheManagerControl : UserControl
    {
        /// <summary>
        /// Grid data source; grid row i is taken to show entry i here, which the cell event
        /// handlers rely on when they index it by row.
        /// </summary>
        private readonly BindingList<SyneroEntity> m_entities = new BindingList<SyneroEntity>();

        public CacheManagerControl()
        {
            InitializeComponent();
            clnName.DataPropertyName = "Name";
            clnCacheTime.DataPropertyName = "CacheTime";
            clnCacheDependencies.DataPropertyName = "CacheDependencies";
            // Without this the grid would add a column for each public property of SyneroEntity
            // beside the four designer columns.
            dgvEntities.AutoGenerateColumns = false;
            dgvEntities.DataSource = m_entities;
            LoadEntities();
        }

        public BindingList<SyneroEntity> Entities
        {
            get { return m_entities; }
        }

        public void LoadEntities()
        {
            // Clearing first means a call with no open project leaves an empty grid rather than
            // the previous project's entities.
            m_entities.Clear();
            if (ProjectManager.CurrentProject == null)
                return;
            foreach (Package package in ProjectManager.CurrentProject.Packages)
                foreach (Entity entity in package.Entities)
                    m_entities.Add(SyneroEntityManager.GetSyneroEntityByName(entity));
            drawCacheFlags();
        }

        /// <summary>
        /// The check box column is filled and read by hand: Mono's check box cell does not write
        /// to a bound property. The grid makes its rows anew once it is shown.
        /// </summary>
        private void drawCacheFlags()
        {
            // Bounded by both counts because the grid may hold fewer rows than the list before it
            // is shown; OnLoad calls this again once the rows exist.
            for (int i = 0; i < m_entities.Count && i < dgvEntities.Rows.Count; i++)
                dgvEntities.Rows[i].Cells[clnCanCache.Index].Value = m_entities[i].CanCache;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            drawCacheFlags();
            // Under Mono a check box's value is handed on only when its cell is left, so the last
            // click is ended here before the window closes.
            if (ParentForm != null)
                ParentForm.FormClosing += (sender, args) => dgvEntities.EndEdit();
        }

        /// <summary>
        /// Builds the dependencies of the selected entities, or of all when none is selected.
        /// </summary>
        public void BuildDependencies()
        {
            // Commits a pending edit first, so a value still being typed is in the entity before
            // it is rebuilt and saved.
            dgvEntities.EndEdit();
            foreach (DataGridViewRow row in dgvEntities.Rows)
            {
                // With no selection every row is rebuilt; with, say, two of five rows selected,
                // only those two are.
                if (dgvEntities.SelectedRows.Count > 0 && !row.Selected)
                    continue;
                var ee = (SyneroEntity)row.DataBoundItem;
                ee.CacheDependencies = CacheManager.BuildDependencies(ee);
                SyneroEntityManager.UpdateSyneroEntity(ee);
            }
            // Repaints the grid so the new dependency text shows.
            dgvEntities.Refresh();
        }

        private void btnBuild_Click(object sender, EventArgs e)
        {
            BuildDependencies();
        }

        private void dgvEntities_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a check box edit at once; Mono hands the value on only when the cell is left.
            if (dgvEntities.IsCurrentCellDirty)
                dgvEntities.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dgvEntities_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index is the header; true.Equals turns a null or false cell value
            // into false, so only a ticked box sets CanCache.
            if (e.RowIndex >= 0 && e.ColumnIndex == clnCanCache.Index)
                m_entities[e.RowIndex].CanCache = true.Equals(dgvEntities.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
        }

        private void dgvEntities_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Saves the entity of the row whose edit ended, whatever column was edited.
            SyneroEntityManager.UpdateSyneroEntity(m_entities[e.RowIndex]);
        }

        #region Windows Form Designer generated code

        private DataGridView dgvEntities;
        private DataGridViewTextBoxColumn clnName;
        private DataGridViewCheckBoxColumn clnCanCache;
        private DataGridViewTextBoxColumn clnCacheTime;
        private DataGridViewTextBoxColumn clnCacheDependencies;
        private Panel pnlButtons;
        private Button btnBuild;

        private void InitializeComponent()
        {
            this.dgvEntities = new System.Windows.Forms.DataGridView();
            this.clnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnCanCache = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clnCacheTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnCacheDependencies = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnBuild = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvEntities
            // 
            this.dgvEntities.AllowUserToAddRows = false;
            this.dgvEntities.AllowUserToDeleteRows = false;
            this.dgvEntities.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clnName,
            this.clnCanCache,
            this.clnCacheTime,
            this.clnCacheDependencies});
            this.dgvEntities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvEntities.Name = "dgvEntities";
            this.dgvEntities.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvEntities.TabIndex = 0;
            this.dgvEntities.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvEntities_CellEndEdit);
            this.dgvEntities.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvEntities_CellValueChanged);
            this.dgvEntities.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvEntities_CurrentCellDirtyStateChanged);
            // 
            // clnName
            // 
            this.clnName.HeaderText = "Entity";
            this.clnName.Name = "clnName";
            this.clnName.ReadOnly = true;
            this.clnName.Width = 150;
            // 
            // clnCanCache
            // 
            this.clnCanCache.HeaderText = "Cache";
            this.clnCanCache.Name = "clnCanCache";
            this.clnCanCache.Width = 60;
            // 
            // clnCacheTime
            // 
            this.clnCacheTime.HeaderText = "Cache time";
            this.clnCacheTime.Name = "clnCacheTime";
            this.clnCacheTime.Width = 80;
            // 
            // clnCacheDependencies
            // 
            this.clnCacheDependencies.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clnCacheDependencies.HeaderText = "Cache dependencies";
            this.clnCacheDependencies.Name = "clnCacheDependencies";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnBuild);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(882, 36);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnBuild
            // 
            this.btnBuild.Location = new System.Drawing.Point(7, 7);
            this.btnBuild.Name = "btnBuild";
            this.btnBuild.Size = new System.Drawing.Size(160, 23);
            this.btnBuild.TabIndex = 0;
            this.btnBuild.Text = "Build dependencies";
            this.btnBuild.Click += new System.EventHandler(this.btnBuild_Click);
            // 
            // CacheManagerControl
            // 
            this.Controls.Add(this.dgvEntities);
            this.Controls.Add(this.pnlButtons);
            this.Name = "CacheManagerControl";
            this.Size = new System.Drawing.Size(882, 514);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
