namespace Synero.Generator.Controls
{
	partial class EditSyneroTemplateAttributes
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.lblMode = new System.Windows.Forms.Label();
			this.dgvTemplateAttributes = new LORDATIA.Shared.Helpers.BindingGridView();
			this.FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.TitleKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.TitleValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ShowInList = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ShowInEdit = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ShowInSearch = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ControlType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.Properties = new System.Windows.Forms.DataGridViewLinkColumn();
			this.Parameters = new System.Windows.Forms.DataGridViewTextBoxColumn();
			( (System.ComponentModel.ISupportInitialize)( this.dgvTemplateAttributes ) ).BeginInit();
			this.SuspendLayout();
			// 
			// lblMode
			// 
			this.lblMode.BackColor = System.Drawing.Color.Gray;
			this.lblMode.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblMode.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.lblMode.ForeColor = System.Drawing.Color.White;
			this.lblMode.Location = new System.Drawing.Point( 0, 0 );
			this.lblMode.Name = "lblMode";
			this.lblMode.Size = new System.Drawing.Size( 902, 19 );
			this.lblMode.TabIndex = 0;
			this.lblMode.Text = ":: Please Select Mode";
			// 
			// dgvTemplateAttributes
			// 
			this.dgvTemplateAttributes.AllowDrop = true;
			this.dgvTemplateAttributes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvTemplateAttributes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dgvTemplateAttributes.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dgvTemplateAttributes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvTemplateAttributes.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
			this.FieldName,
			this.TitleKey,
			this.TitleValue,
			this.ShowInList,
			this.ShowInEdit,
			this.ShowInSearch,
			this.ControlType,
			this.Properties,
			this.Parameters} );
			this.dgvTemplateAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvTemplateAttributes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dgvTemplateAttributes.Location = new System.Drawing.Point( 0, 19 );
			this.dgvTemplateAttributes.Name = "dgvTemplateAttributes";
			this.dgvTemplateAttributes.Size = new System.Drawing.Size( 902, 487 );
			this.dgvTemplateAttributes.TabIndex = 1;
			this.dgvTemplateAttributes.MouseDown += new System.Windows.Forms.MouseEventHandler( this.dgvTemplateAttributes_MouseDown );
			this.dgvTemplateAttributes.MouseMove += new System.Windows.Forms.MouseEventHandler( this.dgvTemplateAttributes_MouseMove );
			this.dgvTemplateAttributes.MouseClick += new System.Windows.Forms.MouseEventHandler( this.dgvTemplateAttributes_MouseClick );
			this.dgvTemplateAttributes.DragOver += new System.Windows.Forms.DragEventHandler( this.dgvTemplateAttributes_DragOver );
			this.dgvTemplateAttributes.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler( this.dgvTemplateAttributes_CellValidating );
			this.dgvTemplateAttributes.DragDrop += new System.Windows.Forms.DragEventHandler( this.dgvTemplateAttributes_DragDrop );
			this.dgvTemplateAttributes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler( this.dgvTemplateAttributes_CellContentClick );
			// 
			// FieldName
			// 
			this.FieldName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.FieldName.FillWeight = 180F;
			this.FieldName.Frozen = true;
			this.FieldName.HeaderText = "Field Name";
			this.FieldName.Name = "FieldName";
			this.FieldName.Width = 180;
			// 
			// TitleKey
			// 
			this.TitleKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.TitleKey.FillWeight = 200F;
			this.TitleKey.Frozen = true;
			this.TitleKey.HeaderText = "Title";
			this.TitleKey.Name = "TitleKey";
			this.TitleKey.Width = 200;
			// 
			// TitleValue
			// 
			this.TitleValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.TitleValue.FillWeight = 200F;
			this.TitleValue.Frozen = true;
			this.TitleValue.HeaderText = "Translation";
			this.TitleValue.Name = "TitleValue";
			this.TitleValue.Width = 200;
			// 
			// ShowInList
			// 
			this.ShowInList.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ShowInList.FillWeight = 60F;
			this.ShowInList.Frozen = true;
			this.ShowInList.HeaderText = "List";
			this.ShowInList.Name = "ShowInList";
			this.ShowInList.Width = 60;
			// 
			// ShowInEdit
			// 
			this.ShowInEdit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ShowInEdit.FillWeight = 60F;
			this.ShowInEdit.Frozen = true;
			this.ShowInEdit.HeaderText = "Edit Form";
			this.ShowInEdit.Name = "ShowInEdit";
			this.ShowInEdit.Width = 60;
			// 
			// ShowInSearch
			// 
			this.ShowInSearch.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ShowInSearch.FillWeight = 60F;
			this.ShowInSearch.Frozen = true;
			this.ShowInSearch.HeaderText = "Search";
			this.ShowInSearch.Name = "ShowInSearch";
			this.ShowInSearch.Width = 60;
			// 
			// ControlType
			// 
			this.ControlType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ControlType.FillWeight = 150F;
			this.ControlType.Frozen = true;
			this.ControlType.HeaderText = "Control Type";
			this.ControlType.Name = "ControlType";
			this.ControlType.Width = 150;
			// 
			// Properties
			// 
			this.Properties.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.Properties.Frozen = true;
			this.Properties.HeaderText = "Properties";
			this.Properties.Name = "Properties";
			this.Properties.Text = "Edit";
			this.Properties.UseColumnTextForLinkValue = true;
			this.Properties.Width = 95;
			// 
			// Parameters
			// 
			this.Parameters.HeaderText = "Parameters";
			this.Parameters.Name = "Parameters";
			// 
			// EditSyneroTemplateAttributes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.dgvTemplateAttributes );
			this.Controls.Add( this.lblMode );
			this.Name = "EditSyneroTemplateAttributes";
			this.Size = new System.Drawing.Size( 902, 506 );
			( (System.ComponentModel.ISupportInitialize)( this.dgvTemplateAttributes ) ).EndInit();
			this.ResumeLayout( false );
		}

		#endregion

		private System.Windows.Forms.Label lblMode;
		private System.Windows.Forms.DataGridView dgvTemplateAttributes;
		private System.Windows.Forms.DataGridViewTextBoxColumn FieldName;
		private System.Windows.Forms.DataGridViewTextBoxColumn TitleKey;
		private System.Windows.Forms.DataGridViewTextBoxColumn TitleValue;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ShowInList;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ShowInEdit;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ShowInSearch;
		private System.Windows.Forms.DataGridViewComboBoxColumn ControlType;
		private System.Windows.Forms.DataGridViewLinkColumn Properties;
		private System.Windows.Forms.DataGridViewTextBoxColumn Parameters;
	}
}
