namespace Synero.Generator.Forms
{
    partial class SaveAllPackage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlControls;
        private System.Windows.Forms.TreeView trFiles;
        private System.Windows.Forms.CheckBox cbRewrite;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.ToolStripStatusLabel lblFiles;
        private System.Windows.Forms.LinkLabel llModelOnly;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlControls = new System.Windows.Forms.Panel();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.lblFiles = new System.Windows.Forms.ToolStripStatusLabel();
            this.cbRewrite = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.trFiles = new System.Windows.Forms.TreeView();
            this.llModelOnly = new System.Windows.Forms.LinkLabel();
            this.pnlControls.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.llModelOnly);
            this.pnlControls.Controls.Add(this.statusBar);
            this.pnlControls.Controls.Add(this.cbRewrite);
            this.pnlControls.Controls.Add(this.btnCancel);
            this.pnlControls.Controls.Add(this.btnOK);
            this.pnlControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlControls.Location = new System.Drawing.Point(0, 507);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(492, 58);
            this.pnlControls.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblFiles});
            this.statusBar.Location = new System.Drawing.Point(0, 36);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(492, 22);
            this.statusBar.TabIndex = 3;
            this.statusBar.Text = "statusStrip1";
            // 
            // lblFiles
            // 
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Size = new System.Drawing.Size(0, 17);
            // 
            // cbRewrite
            // 
            this.cbRewrite.AutoSize = true;
            this.cbRewrite.Location = new System.Drawing.Point(213, 10);
            this.cbRewrite.Name = "cbRewrite";
            this.cbRewrite.Size = new System.Drawing.Size(105, 17);
            this.cbRewrite.TabIndex = 2;
            this.cbRewrite.Text = "Rewrite Old Files";
            this.cbRewrite.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(405, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(324, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Save";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // trFiles
            // 
            this.trFiles.CheckBoxes = true;
            this.trFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trFiles.Location = new System.Drawing.Point(0, 0);
            this.trFiles.Name = "trFiles";
            this.trFiles.ShowRootLines = false;
            this.trFiles.Size = new System.Drawing.Size(492, 507);
            this.trFiles.TabIndex = 1;
            this.trFiles.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trFiles_AfterCheck);
            // 
            // llModelOnly
            // 
            this.llModelOnly.AutoSize = true;
            this.llModelOnly.Location = new System.Drawing.Point(3, 10);
            this.llModelOnly.Name = "llModelOnly";
            this.llModelOnly.Size = new System.Drawing.Size(143, 13);
            this.llModelOnly.TabIndex = 4;
            this.llModelOnly.TabStop = true;
            this.llModelOnly.Text = "Check only objects & factories";
            this.llModelOnly.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llModelOnly_LinkClicked);
            // 
            // SaveAllPackage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 565);
            this.Controls.Add(this.trFiles);
            this.Controls.Add(this.pnlControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(500, 591);
            this.Name = "SaveAllPackage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Package";
            this.pnlControls.ResumeLayout(false);
            this.pnlControls.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
