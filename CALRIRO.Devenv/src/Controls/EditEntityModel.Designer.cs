namespace CALRIRO.Devenv.Controls
{
    partial class EditEntityModel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private EditEntityAttributes entityAttributes;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.GroupBox gbFlags;
        private System.Windows.Forms.CheckedListBox clbFlags;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.TextBox txtView;
        private System.Windows.Forms.Label lblView;
        private System.Windows.Forms.TextBox txtTable;
        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.TextBox txtPackage;
        private System.Windows.Forms.Label lblPackage;
        private System.Windows.Forms.TextBox txtObject;
        private System.Windows.Forms.Label lblObject;
        private EditEntityAttributes searchArray;
        private EditEntityAttributes manyToManyLists;
        private System.Windows.Forms.GroupBox gbOptions;
        private System.Windows.Forms.Label lblDefaultConnection;
        private System.Windows.Forms.TextBox txtDefaultConnection;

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
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.gbFlags = new System.Windows.Forms.GroupBox();
            this.clbFlags = new System.Windows.Forms.CheckedListBox();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.txtView = new System.Windows.Forms.TextBox();
            this.lblView = new System.Windows.Forms.Label();
            this.txtTable = new System.Windows.Forms.TextBox();
            this.lblTable = new System.Windows.Forms.Label();
            this.txtPackage = new System.Windows.Forms.TextBox();
            this.lblPackage = new System.Windows.Forms.Label();
            this.txtObject = new System.Windows.Forms.TextBox();
            this.lblObject = new System.Windows.Forms.Label();
            this.txtDefaultConnection = new System.Windows.Forms.TextBox();
            this.lblDefaultConnection = new System.Windows.Forms.Label();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.manyToManyLists = new CALRIRO.Devenv.Controls.EditEntityAttributes();
            this.searchArray = new CALRIRO.Devenv.Controls.EditEntityAttributes();
            this.entityAttributes = new CALRIRO.Devenv.Controls.EditEntityAttributes();
            this.tlpMain.SuspendLayout();
            this.pnlSettings.SuspendLayout();
            this.gbFlags.SuspendLayout();
            this.gbSettings.SuspendLayout();
            this.gbOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.pnlSettings, 0, 0);
            this.tlpMain.Controls.Add(this.manyToManyLists, 0, 3);
            this.tlpMain.Controls.Add(this.searchArray, 0, 2);
            this.tlpMain.Controls.Add(this.entityAttributes, 0, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.71674F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.53648F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.53219F));
            this.tlpMain.Size = new System.Drawing.Size(913, 621);
            this.tlpMain.TabIndex = 4;
            // 
            // pnlSettings
            // 
            this.pnlSettings.Controls.Add(this.gbOptions);
            this.pnlSettings.Controls.Add(this.gbFlags);
            this.pnlSettings.Controls.Add(this.gbSettings);
            this.pnlSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSettings.Location = new System.Drawing.Point(3, 3);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(913, 149);
            this.pnlSettings.TabIndex = 0;
            // 
            // gbFlags
            // 
            this.gbFlags.Controls.Add(this.clbFlags);
            this.gbFlags.Location = new System.Drawing.Point(286, 3);
            this.gbFlags.Name = "gbFlags";
            this.gbFlags.Size = new System.Drawing.Size(283, 136);
            this.gbFlags.TabIndex = 1;
            this.gbFlags.TabStop = false;
            this.gbFlags.Text = "Model Flags";
            // 
            // clbFlags
            // 
            this.clbFlags.CheckOnClick = true;
            this.clbFlags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbFlags.FormattingEnabled = true;
            this.clbFlags.Location = new System.Drawing.Point(3, 16);
            this.clbFlags.MultiColumn = true;
            this.clbFlags.Name = "clbFlags";
            this.clbFlags.Size = new System.Drawing.Size(277, 117);
            this.clbFlags.TabIndex = 0;
            this.clbFlags.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbFlags_ItemCheck);
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.txtView);
            this.gbSettings.Controls.Add(this.lblView);
            this.gbSettings.Controls.Add(this.txtTable);
            this.gbSettings.Controls.Add(this.lblTable);
            this.gbSettings.Controls.Add(this.txtPackage);
            this.gbSettings.Controls.Add(this.lblPackage);
            this.gbSettings.Controls.Add(this.txtObject);
            this.gbSettings.Controls.Add(this.lblObject);
            this.gbSettings.Location = new System.Drawing.Point(3, 3);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new System.Drawing.Size(262, 136);
            this.gbSettings.TabIndex = 0;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "Model Settings";
            // 
            // txtView
            // 
            this.txtView.Location = new System.Drawing.Point(99, 100);
            this.txtView.Name = "txtView";
            this.txtView.Size = new System.Drawing.Size(149, 20);
            this.txtView.TabIndex = 7;
            // 
            // lblView
            // 
            this.lblView.AutoSize = true;
            this.lblView.Location = new System.Drawing.Point(6, 103);
            this.lblView.Name = "lblView";
            this.lblView.Size = new System.Drawing.Size(33, 13);
            this.lblView.TabIndex = 6;
            this.lblView.Text = "View:";
            // 
            // txtTable
            // 
            this.txtTable.Location = new System.Drawing.Point(99, 74);
            this.txtTable.Name = "txtTable";
            this.txtTable.Size = new System.Drawing.Size(149, 20);
            this.txtTable.TabIndex = 5;
            // 
            // lblTable
            // 
            this.lblTable.AutoSize = true;
            this.lblTable.Location = new System.Drawing.Point(6, 77);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(68, 13);
            this.lblTable.TabIndex = 4;
            this.lblTable.Text = "Table Name:";
            // 
            // txtPackage
            // 
            this.txtPackage.Enabled = false;
            this.txtPackage.Location = new System.Drawing.Point(99, 48);
            this.txtPackage.Name = "txtPackage";
            this.txtPackage.Size = new System.Drawing.Size(149, 20);
            this.txtPackage.TabIndex = 3;
            // 
            // lblPackage
            // 
            this.lblPackage.AutoSize = true;
            this.lblPackage.Location = new System.Drawing.Point(6, 51);
            this.lblPackage.Name = "lblPackage";
            this.lblPackage.Size = new System.Drawing.Size(84, 13);
            this.lblPackage.TabIndex = 2;
            this.lblPackage.Text = "Package Name:";
            // 
            // txtObject
            // 
            this.txtObject.Location = new System.Drawing.Point(99, 23);
            this.txtObject.Name = "txtObject";
            this.txtObject.Size = new System.Drawing.Size(149, 20);
            this.txtObject.TabIndex = 1;
            // 
            // lblObject
            // 
            this.lblObject.AutoSize = true;
            this.lblObject.Location = new System.Drawing.Point(6, 26);
            this.lblObject.Name = "lblObject";
            this.lblObject.Size = new System.Drawing.Size(41, 13);
            this.lblObject.TabIndex = 0;
            this.lblObject.Text = "Object:";
            // 
            // txtDefaultConnection
            // 
            this.txtDefaultConnection.Location = new System.Drawing.Point(113, 19);
            this.txtDefaultConnection.Name = "txtDefaultConnection";
            this.txtDefaultConnection.Size = new System.Drawing.Size(149, 20);
            this.txtDefaultConnection.TabIndex = 2;
            // 
            // lblDefaultConnection
            // 
            this.lblDefaultConnection.AutoSize = true;
            this.lblDefaultConnection.Location = new System.Drawing.Point(6, 23);
            this.lblDefaultConnection.Name = "lblDefaultConnection";
            this.lblDefaultConnection.Size = new System.Drawing.Size(101, 13);
            this.lblDefaultConnection.TabIndex = 3;
            this.lblDefaultConnection.Text = "Default Connection:";
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.lblDefaultConnection);
            this.gbOptions.Controls.Add(this.txtDefaultConnection);
            this.gbOptions.Location = new System.Drawing.Point(575, 3);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(272, 136);
            this.gbOptions.TabIndex = 4;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // manyToManyLists
            // 
            this.manyToManyLists.Attributes = null;
            this.manyToManyLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.manyToManyLists.Location = new System.Drawing.Point(3, 518);
            this.manyToManyLists.Mode = CALRIRO.Devenv.Controls.EditAttributesMode.List;
            this.manyToManyLists.Name = "manyToManyLists";
            this.manyToManyLists.Size = new System.Drawing.Size(913, 100);
            this.manyToManyLists.TabIndex = 3;
            // 
            // searchArray
            // 
            this.searchArray.Attributes = null;
            this.searchArray.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchArray.Location = new System.Drawing.Point(3, 399);
            this.searchArray.Mode = CALRIRO.Devenv.Controls.EditAttributesMode.Search;
            this.searchArray.Name = "searchArray";
            this.searchArray.Size = new System.Drawing.Size(913, 113);
            this.searchArray.TabIndex = 2;
            // 
            // entityAttributes
            // 
            this.entityAttributes.Attributes = null;
            this.entityAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entityAttributes.Location = new System.Drawing.Point(3, 158);
            this.entityAttributes.Mode = CALRIRO.Devenv.Controls.EditAttributesMode.Field;
            this.entityAttributes.Name = "entityAttributes";
            this.entityAttributes.Size = new System.Drawing.Size(913, 235);
            this.entityAttributes.TabIndex = 1;
            // 
            // EditEntityModel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "EditEntityModel";
            this.Size = new System.Drawing.Size(913, 621);
            this.tlpMain.ResumeLayout(false);
            this.pnlSettings.ResumeLayout(false);
            this.gbFlags.ResumeLayout(false);
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
