namespace LORDATIA.Database.Controls
{
    partial class DataViewControl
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbSQL = new System.Windows.Forms.GroupBox();
            this.txtSql = new System.Windows.Forms.RichTextBox();
            this.pnlDB = new System.Windows.Forms.Panel();
            this.btnIntoDatabase = new System.Windows.Forms.Button();
            this.lblConnection = new System.Windows.Forms.Label();
            this.cmbConnection = new System.Windows.Forms.ComboBox();
            this.btnToView = new System.Windows.Forms.Button();
            this.txtDescription = new System.Windows.Forms.RichTextBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.cmbDatabase = new System.Windows.Forms.ComboBox();
            this.cmbTable = new System.Windows.Forms.ComboBox();
            this.lblTable = new System.Windows.Forms.Label();
            this.dataFields = new LORDATIA.Shared.Helpers.BindingGridView();
            this.clnToModel = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clnToView = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnNotNull = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clnPrimaryKey = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clnUnique = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clnForeignKey = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clnDefaultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.svViewSql = new System.Windows.Forms.SaveFileDialog();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbSQL.SuspendLayout();
            this.pnlDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataFields)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gbSQL);
            this.splitContainer1.Panel1.Controls.Add(this.pnlDB);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataFields);
            this.splitContainer1.Size = new System.Drawing.Size(807, 603);
            this.splitContainer1.SplitterDistance = 295;
            this.splitContainer1.TabIndex = 0;
            // 
            // gbSQL
            // 
            this.gbSQL.Controls.Add(this.txtSql);
            this.gbSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSQL.Location = new System.Drawing.Point(280, 0);
            this.gbSQL.Name = "gbSQL";
            this.gbSQL.Size = new System.Drawing.Size(527, 295);
            this.gbSQL.TabIndex = 11;
            this.gbSQL.TabStop = false;
            this.gbSQL.Text = "Текст SQL";
            // 
            // txtSql
            // 
            this.txtSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSql.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSql.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.txtSql.Location = new System.Drawing.Point(3, 16);
            this.txtSql.Name = "txtSql";
            this.txtSql.Size = new System.Drawing.Size(521, 276);
            this.txtSql.TabIndex = 0;
            this.txtSql.Text = "";
            // 
            // pnlDB
            // 
            this.pnlDB.Controls.Add(this.btnIntoDatabase);
            this.pnlDB.Controls.Add(this.lblConnection);
            this.pnlDB.Controls.Add(this.cmbConnection);
            this.pnlDB.Controls.Add(this.btnToView);
            this.pnlDB.Controls.Add(this.txtDescription);
            this.pnlDB.Controls.Add(this.lblDatabase);
            this.pnlDB.Controls.Add(this.btnApply);
            this.pnlDB.Controls.Add(this.cmbDatabase);
            this.pnlDB.Controls.Add(this.cmbTable);
            this.pnlDB.Controls.Add(this.lblTable);
            this.pnlDB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDB.Location = new System.Drawing.Point(0, 0);
            this.pnlDB.Name = "pnlDB";
            this.pnlDB.Size = new System.Drawing.Size(280, 295);
            this.pnlDB.TabIndex = 12;
            // 
            // btnIntoDatabase
            // 
            this.btnIntoDatabase.Location = new System.Drawing.Point(11, 236);
            this.btnIntoDatabase.Name = "btnIntoDatabase";
            this.btnIntoDatabase.Size = new System.Drawing.Size(262, 23);
            this.btnIntoDatabase.TabIndex = 12;
            this.btnIntoDatabase.Text = "Создать представление в БД";
            this.btnIntoDatabase.UseVisualStyleBackColor = true;
            this.btnIntoDatabase.Click += new System.EventHandler(this.btnIntoDatabase_Click);
            // 
            // lblConnection
            // 
            this.lblConnection.AutoSize = true;
            this.lblConnection.Location = new System.Drawing.Point(8, 20);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(99, 13);
            this.lblConnection.TabIndex = 1;
            this.lblConnection.Text = "Соединение с БД:";
            // 
            // cmbConnection
            // 
            this.cmbConnection.DisplayMember = "Name";
            this.cmbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConnection.FormattingEnabled = true;
            this.cmbConnection.Location = new System.Drawing.Point(110, 17);
            this.cmbConnection.Name = "cmbConnection";
            this.cmbConnection.Size = new System.Drawing.Size(164, 21);
            this.cmbConnection.TabIndex = 0;
            this.cmbConnection.SelectedValueChanged += new System.EventHandler(this.cmbConnection_SelectedValueChanged);
            // 
            // btnToView
            // 
            this.btnToView.Location = new System.Drawing.Point(11, 207);
            this.btnToView.Name = "btnToView";
            this.btnToView.Size = new System.Drawing.Size(262, 23);
            this.btnToView.TabIndex = 10;
            this.btnToView.Text = "Создать представление";
            this.btnToView.UseVisualStyleBackColor = true;
            this.btnToView.Click += new System.EventHandler(this.btnToView_Click);
            // 
            // txtDescription
            // 
            this.txtDescription.Enabled = false;
            this.txtDescription.Location = new System.Drawing.Point(11, 44);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(263, 38);
            this.txtDescription.TabIndex = 2;
            this.txtDescription.Text = "Описание:";
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(9, 91);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(98, 13);
            this.lblDatabase.TabIndex = 3;
            this.lblDatabase.Text = "Имя базы данных";
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(11, 151);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(263, 23);
            this.btnApply.TabIndex = 8;
            this.btnApply.Text = "Применить";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // cmbDatabase
            // 
            this.cmbDatabase.DisplayMember = "Name";
            this.cmbDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatabase.Enabled = false;
            this.cmbDatabase.FormattingEnabled = true;
            this.cmbDatabase.Location = new System.Drawing.Point(110, 88);
            this.cmbDatabase.MaxDropDownItems = 20;
            this.cmbDatabase.Name = "cmbDatabase";
            this.cmbDatabase.Size = new System.Drawing.Size(164, 21);
            this.cmbDatabase.Sorted = true;
            this.cmbDatabase.TabIndex = 4;
            this.cmbDatabase.SelectedValueChanged += new System.EventHandler(this.cmbDatabase_SelectedValueChanged);
            // 
            // cmbTable
            // 
            this.cmbTable.DisplayMember = "Name";
            this.cmbTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTable.Enabled = false;
            this.cmbTable.FormattingEnabled = true;
            this.cmbTable.Items.AddRange(new object[] {
            "qwe",
            "qwe",
            "qwe",
            "qwe"});
            this.cmbTable.Location = new System.Drawing.Point(110, 115);
            this.cmbTable.MaxDropDownItems = 20;
            this.cmbTable.Name = "cmbTable";
            this.cmbTable.Size = new System.Drawing.Size(164, 21);
            this.cmbTable.TabIndex = 6;
            this.cmbTable.SelectedValueChanged += new System.EventHandler(this.cmbTable_SelectedValueChanged);
            // 
            // lblTable
            // 
            this.lblTable.AutoSize = true;
            this.lblTable.Location = new System.Drawing.Point(9, 118);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(75, 13);
            this.lblTable.TabIndex = 5;
            this.lblTable.Text = "Имя таблицы";
            // 
            // dataFields
            // 
            this.dataFields.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clnToModel,
            this.clnToView,
            this.clnName,
            this.clnType,
            this.clnMax,
            this.clnNotNull,
            this.clnPrimaryKey,
            this.clnUnique,
            this.clnForeignKey,
            this.clnDefaultValue,
            this.clnDescription});
            this.dataFields.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataFields.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataFields.Location = new System.Drawing.Point(0, 0);
            this.dataFields.Name = "dataFields";
            this.dataFields.Size = new System.Drawing.Size(807, 304);
            this.dataFields.TabIndex = 7;
            // 
            // clnToModel
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "True";
            this.clnToModel.DefaultCellStyle = dataGridViewCellStyle1;
            this.clnToModel.HeaderText = "Add to model";
            this.clnToModel.Name = "clnToModel";
            this.clnToModel.Width = 75;
            // 
            // clnToView
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = "True";
            this.clnToView.DefaultCellStyle = dataGridViewCellStyle2;
            this.clnToView.HeaderText = "Add to view";
            this.clnToView.Name = "clnToView";
            this.clnToView.Width = 69;
            // 
            // clnName
            // 
            this.clnName.HeaderText = "Name";
            this.clnName.Name = "clnName";
            this.clnName.ReadOnly = true;
            this.clnName.Width = 60;
            // 
            // clnType
            // 
            this.clnType.HeaderText = "Type";
            this.clnType.Name = "clnType";
            this.clnType.ReadOnly = true;
            this.clnType.Width = 56;
            // 
            // clnMax
            // 
            this.clnMax.HeaderText = "Max value";
            this.clnMax.Name = "clnMax";
            this.clnMax.ReadOnly = true;
            this.clnMax.Width = 81;
            // 
            // clnNotNull
            // 
            this.clnNotNull.HeaderText = "NOT NULL";
            this.clnNotNull.Name = "clnNotNull";
            this.clnNotNull.ReadOnly = true;
            this.clnNotNull.Width = 67;
            // 
            // clnPrimaryKey
            // 
            this.clnPrimaryKey.HeaderText = "Primary key";
            this.clnPrimaryKey.Name = "clnPrimaryKey";
            this.clnPrimaryKey.ReadOnly = true;
            this.clnPrimaryKey.Width = 67;
            // 
            // clnUnique
            // 
            this.clnUnique.HeaderText = "Unique";
            this.clnUnique.Name = "clnUnique";
            this.clnUnique.ReadOnly = true;
            this.clnUnique.Width = 47;
            // 
            // clnForeignKey
            // 
            this.clnForeignKey.HeaderText = "Foreign key";
            this.clnForeignKey.Name = "clnForeignKey";
            this.clnForeignKey.ReadOnly = true;
            this.clnForeignKey.Width = 68;
            // 
            // clnDefaultValue
            // 
            this.clnDefaultValue.HeaderText = "Default value";
            this.clnDefaultValue.Name = "clnDefaultValue";
            this.clnDefaultValue.ReadOnly = true;
            this.clnDefaultValue.Width = 95;
            // 
            // clnDescription
            // 
            this.clnDescription.HeaderText = "Description";
            this.clnDescription.Name = "clnDescription";
            this.clnDescription.ReadOnly = true;
            this.clnDescription.Width = 85;
            // 
            // svViewSql
            // 
            this.svViewSql.Filter = "SQL Files|*.sql";
            // 
            // DataViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DataViewControl";
            this.Size = new System.Drawing.Size(807, 603);
            this.Load += new System.EventHandler(this.DataViewControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DataViewControl_Paint);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.gbSQL.ResumeLayout(false);
            this.pnlDB.ResumeLayout(false);
            this.pnlDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataFields)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lblConnection;
        private System.Windows.Forms.ComboBox cmbConnection;
        private System.Windows.Forms.ComboBox cmbDatabase;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.RichTextBox txtDescription;
        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.DataGridView dataFields;
        private System.Windows.Forms.ComboBox cmbTable;
        private System.Windows.Forms.Button btnToView;
        private System.Windows.Forms.RichTextBox txtSql;
        private System.Windows.Forms.GroupBox gbSQL;
        private System.Windows.Forms.Panel pnlDB;
        private System.Windows.Forms.Button btnIntoDatabase;
        private System.Windows.Forms.SaveFileDialog svViewSql;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clnToModel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clnToView;
        private System.Windows.Forms.DataGridViewTextBoxColumn clnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn clnMax;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clnNotNull;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clnPrimaryKey;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clnUnique;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clnForeignKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn clnDefaultValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn clnDescription;
    }
}
