namespace Synero.Generator.Controls {
	partial class EditSyneroEntity {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.templateAttributes = new Synero.Generator.Controls.EditSyneroTemplateAttributes();
			this.searchAttributes = new Synero.Generator.Controls.EditSyneroTemplateAttributes();
			this.gbSettings = new System.Windows.Forms.GroupBox();
			this.txtCacheTime = new System.Windows.Forms.TextBox();
			this.lblCacheTime = new System.Windows.Forms.Label();
			this.txtTerminalPath = new System.Windows.Forms.TextBox();
			this.lblTerminalPath = new System.Windows.Forms.Label();
			this.txtCacheDependencies = new System.Windows.Forms.TextBox();
			this.lblCacheDependencies = new System.Windows.Forms.Label();
			this.tlpMain.SuspendLayout();
			this.gbSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			this.tlpMain.ColumnCount = 1;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.templateAttributes, 0, 1);
			this.tlpMain.Controls.Add(this.searchAttributes, 0, 2);
			this.tlpMain.Controls.Add(this.gbSettings, 0, 0);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 3;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65.99099F));
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34.00901F));
			this.tlpMain.Size = new System.Drawing.Size(872, 537);
			this.tlpMain.TabIndex = 0;
			// 
			// templateAttributes
			// 
			this.templateAttributes.Attributes = null;
			this.templateAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.templateAttributes.Location = new System.Drawing.Point(3, 96);
			this.templateAttributes.Mode = Synero.Generator.Controls.EHTMLTemplateMode.Entity;
			this.templateAttributes.Name = "templateAttributes";
			this.templateAttributes.Size = new System.Drawing.Size(866, 286);
			this.templateAttributes.TabIndex = 0;
			// 
			// searchAttributes
			// 
			this.searchAttributes.Attributes = null;
			this.searchAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.searchAttributes.Location = new System.Drawing.Point(3, 388);
			this.searchAttributes.Mode = Synero.Generator.Controls.EHTMLTemplateMode.Search;
			this.searchAttributes.Name = "searchAttributes";
			this.searchAttributes.Size = new System.Drawing.Size(866, 146);
			this.searchAttributes.TabIndex = 1;
			// 
			// gbSettings
			// 
			this.gbSettings.Controls.Add(this.txtCacheDependencies);
			this.gbSettings.Controls.Add(this.lblCacheDependencies);
			this.gbSettings.Controls.Add(this.txtCacheTime);
			this.gbSettings.Controls.Add(this.lblCacheTime);
			this.gbSettings.Controls.Add(this.txtTerminalPath);
			this.gbSettings.Controls.Add(this.lblTerminalPath);
			this.gbSettings.Location = new System.Drawing.Point(3, 3);
			this.gbSettings.Name = "gbSettings";
			this.gbSettings.Size = new System.Drawing.Size(657, 87);
			this.gbSettings.TabIndex = 2;
			this.gbSettings.TabStop = false;
			this.gbSettings.Text = "Synero Entity Settings";
			// 
			// txtCacheTime
			// 
			this.txtCacheTime.Location = new System.Drawing.Point(112, 49);
			this.txtCacheTime.Name = "txtCacheTime";
			this.txtCacheTime.Size = new System.Drawing.Size(147, 20);
			this.txtCacheTime.TabIndex = 3;
			// 
			// lblCacheTime
			// 
			this.lblCacheTime.AutoSize = true;
			this.lblCacheTime.Location = new System.Drawing.Point(6, 52);
			this.lblCacheTime.Name = "lblCacheTime";
			this.lblCacheTime.Size = new System.Drawing.Size(104, 13);
			this.lblCacheTime.TabIndex = 2;
			this.lblCacheTime.Text = "Default Cache Time:";
			// 
			// txtTerminalPath
			// 
			this.txtTerminalPath.Location = new System.Drawing.Point(112, 23);
			this.txtTerminalPath.Name = "txtTerminalPath";
			this.txtTerminalPath.Size = new System.Drawing.Size(147, 20);
			this.txtTerminalPath.TabIndex = 1;
			// 
			// lblTerminalPath
			// 
			this.lblTerminalPath.AutoSize = true;
			this.lblTerminalPath.Location = new System.Drawing.Point(6, 26);
			this.lblTerminalPath.Name = "lblTerminalPath";
			this.lblTerminalPath.Size = new System.Drawing.Size(49, 13);
			this.lblTerminalPath.TabIndex = 0;
			this.lblTerminalPath.Text = "VT Path:";
			// 
			// txtCacheDependencies
			// 
			this.txtCacheDependencies.Location = new System.Drawing.Point(384, 23);
			this.txtCacheDependencies.Name = "txtCacheDependencies";
			this.txtCacheDependencies.Size = new System.Drawing.Size(258, 20);
			this.txtCacheDependencies.TabIndex = 5;
			// 
			// lblCacheDependencies
			// 
			this.lblCacheDependencies.AutoSize = true;
			this.lblCacheDependencies.Location = new System.Drawing.Point(265, 26);
			this.lblCacheDependencies.Name = "lblCacheDependencies";
			this.lblCacheDependencies.Size = new System.Drawing.Size(113, 13);
			this.lblCacheDependencies.TabIndex = 4;
			this.lblCacheDependencies.Text = "Cache Dependencies:";
			// 
			// EditSyneroEntity
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tlpMain);
			this.Name = "EditSyneroEntity";
			this.Size = new System.Drawing.Size(872, 537);
			this.tlpMain.ResumeLayout(false);
			this.gbSettings.ResumeLayout(false);
			this.gbSettings.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private EditSyneroTemplateAttributes templateAttributes;
		private EditSyneroTemplateAttributes searchAttributes;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.TextBox txtCacheTime;
        private System.Windows.Forms.Label lblCacheTime;
        private System.Windows.Forms.TextBox txtTerminalPath;
        private System.Windows.Forms.Label lblTerminalPath;
        private System.Windows.Forms.TextBox txtCacheDependencies;
        private System.Windows.Forms.Label lblCacheDependencies;
	}
}
