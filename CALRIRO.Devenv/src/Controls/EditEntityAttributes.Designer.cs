namespace CALRIRO.Devenv.Controls
{
    partial class EditEntityAttributes
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMode = new System.Windows.Forms.Label();
            this.dgvAttributes = new LORDATIA.Shared.Helpers.BindingGridView();
            this.FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FieldType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.PrimaryKey = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Addable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Updatable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DbName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ForeignKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Min = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Max = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DefaultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nullable = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.SearchType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ComplexType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttributes)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMode
            // 
            this.lblMode.BackColor = System.Drawing.Color.Gray;
            this.lblMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMode.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblMode.ForeColor = System.Drawing.Color.White;
            this.lblMode.Location = new System.Drawing.Point(0, 0);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(753, 18);
            this.lblMode.TabIndex = 0;
            this.lblMode.Text = ":: Entity Attributes Mode";
            // 
            // dgvAttributes
            // 
            this.dgvAttributes.AllowDrop = true;
            this.dgvAttributes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAttributes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvAttributes.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvAttributes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAttributes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FieldName,
            this.FieldType,
            this.PrimaryKey,
            this.Addable,
            this.Updatable,
            this.DbName,
            this.ForeignKey,
            this.Min,
            this.Max,
            this.DefaultValue,
            this.Nullable,
            this.SearchType,
            this.ComplexType});
            this.dgvAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAttributes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvAttributes.Location = new System.Drawing.Point(0, 18);
            this.dgvAttributes.Name = "dgvAttributes";
            this.dgvAttributes.Size = new System.Drawing.Size(753, 290);
            this.dgvAttributes.TabIndex = 1;
            this.dgvAttributes.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAttributes_CellEndEdit);
            this.dgvAttributes.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvAttributes_CellValidating);
            this.dgvAttributes.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvAttributes_DragDrop);
            this.dgvAttributes.DragOver += new System.Windows.Forms.DragEventHandler(this.dgvAttributes_DragOver);
            this.dgvAttributes.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvAttributes_MouseClick);
            this.dgvAttributes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvAttributes_MouseDown);
            this.dgvAttributes.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgvAttributes_MouseMove);
            // 
            // FieldName
            // 
            this.FieldName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.FieldName.FillWeight = 130F;
            this.FieldName.Frozen = true;
            this.FieldName.HeaderText = "Field Name";
            this.FieldName.Name = "FieldName";
            this.FieldName.Width = 170;
            // 
            // FieldType
            // 
            this.FieldType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.FieldType.FillWeight = 130F;
            this.FieldType.HeaderText = "Field Type";
            this.FieldType.Name = "FieldType";
            this.FieldType.Width = 130;
            // 
            // PrimaryKey
            // 
            this.PrimaryKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PrimaryKey.FillWeight = 55F;
            this.PrimaryKey.HeaderText = "Primary Key";
            this.PrimaryKey.Name = "PrimaryKey";
            this.PrimaryKey.Width = 55;
            // 
            // Addable
            // 
            this.Addable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Addable.FillWeight = 55F;
            this.Addable.HeaderText = "Addable";
            this.Addable.Name = "Addable";
            this.Addable.Width = 55;
            // 
            // Updatable
            // 
            this.Updatable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Updatable.FillWeight = 55F;
            this.Updatable.HeaderText = "Updatable";
            this.Updatable.Name = "Updatable";
            this.Updatable.Width = 55;
            // 
            // DbName
            // 
            this.DbName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DbName.FillWeight = 130F;
            this.DbName.HeaderText = "DB Name";
            this.DbName.Name = "DbName";
            this.DbName.Width = 160;
            // 
            // ForeignKey
            // 
            this.ForeignKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ForeignKey.FillWeight = 150F;
            this.ForeignKey.HeaderText = "Foreign Key";
            this.ForeignKey.Name = "ForeignKey";
            this.ForeignKey.Width = 150;
            // 
            // Min
            // 
            this.Min.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Min.FillWeight = 35F;
            this.Min.HeaderText = "Min";
            this.Min.Name = "Min";
            this.Min.Width = 35;
            // 
            // Max
            // 
            this.Max.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Max.FillWeight = 35F;
            this.Max.HeaderText = "Max";
            this.Max.Name = "Max";
            this.Max.Width = 35;
            // 
            // DefaultValue
            // 
            this.DefaultValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DefaultValue.HeaderText = "Default Value";
            this.DefaultValue.Name = "DefaultValue";
            // 
            // Nullable
            // 
            this.Nullable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Nullable.FillWeight = 70F;
            this.Nullable.HeaderText = "Nullable";
            this.Nullable.Name = "Nullable";
            this.Nullable.Width = 70;
            // 
            // SearchType
            // 
            this.SearchType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SearchType.FillWeight = 200F;
            this.SearchType.HeaderText = "Search Type";
            this.SearchType.Name = "SearchType";
            this.SearchType.Width = 200;
            // 
            // ComplexType
            // 
            this.ComplexType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ComplexType.FillWeight = 130F;
            this.ComplexType.HeaderText = "Complex Type";
            this.ComplexType.MinimumWidth = 100;
            this.ComplexType.Name = "ComplexType";
            this.ComplexType.Width = 160;
            // 
            // EditEntityAttributes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvAttributes);
            this.Controls.Add(this.lblMode);
            this.Name = "EditEntityAttributes";
            this.Size = new System.Drawing.Size(753, 308);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttributes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.DataGridView dgvAttributes;
        private System.Windows.Forms.DataGridViewTextBoxColumn FieldName;
        private System.Windows.Forms.DataGridViewComboBoxColumn FieldType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn PrimaryKey;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Addable;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Updatable;
        private System.Windows.Forms.DataGridViewTextBoxColumn DbName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ForeignKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn Min;
        private System.Windows.Forms.DataGridViewTextBoxColumn Max;
        private System.Windows.Forms.DataGridViewTextBoxColumn DefaultValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn Nullable;
        private System.Windows.Forms.DataGridViewComboBoxColumn SearchType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ComplexType;
    }
}
