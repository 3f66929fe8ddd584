/*
 * Modal dialog for a project's settings. The caller fills ProjectName, TemplateVersions and
 * TemplateVersion, shows the dialog, and after OK reads ProjectName and TemplateVersion back. The
 * version box is a drop-down list, so only one of the given names can be chosen.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CALRIRO.Devenv.Forms
{
    /// <summary>
    /// Project settings: its name and the template version, one of the Templates folders.
    /// </summary>
    public class EditProjectForm : Form
    {
        private IContainer components = null;

        public EditProjectForm()
        {
            InitializeComponent();
        }

        public string ProjectName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        /// <summary>
        /// The last version asked for, kept so that TemplateVersions can select it again after
        /// refilling the list.
        /// </summary>
        private string m_templateVersion;

        public string TemplateVersion
        {
            // Null while nothing is selected, as when the list is empty.
            get { return (string)cmbTemplateVersion.SelectedItem; }
            set
            {
                m_templateVersion = value;
                cmbTemplateVersion.SelectedItem = value;
            }
        }

        /// <summary>
        /// Set before TemplateVersion: the version is picked from this list.
        /// </summary>
        public List<string> TemplateVersions
        {
            set
            {
                cmbTemplateVersion.Items.Clear();
                cmbTemplateVersion.Items.AddRange(value.ToArray());
                // Falls back to the first item when the stored version is not in the list: stored
                // "2.0" with items "1.0" and "1.1" selects "1.0".
                cmbTemplateVersion.SelectedItem = m_templateVersion;
                if (cmbTemplateVersion.SelectedIndex < 0 && cmbTemplateVersion.Items.Count > 0)
                    cmbTemplateVersion.SelectedIndex = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private Label lblName;
        private TextBox txtName;
        private Label lblTemplateVersion;
        private ComboBox cmbTemplateVersion;
        private Button btnOk;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblTemplateVersion = new System.Windows.Forms.Label();
            this.cmbTemplateVersion = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Project:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(120, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblTemplateVersion
            // 
            this.lblTemplateVersion.AutoSize = true;
            this.lblTemplateVersion.Location = new System.Drawing.Point(12, 43);
            this.lblTemplateVersion.Name = "lblTemplateVersion";
            this.lblTemplateVersion.Text = "Template version:";
            // 
            // cmbTemplateVersion
            // 
            this.cmbTemplateVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemplateVersion.Location = new System.Drawing.Point(120, 40);
            this.cmbTemplateVersion.Name = "cmbTemplateVersion";
            this.cmbTemplateVersion.Size = new System.Drawing.Size(200, 21);
            this.cmbTemplateVersion.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(164, 75);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(245, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // EditProjectForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(334, 110);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblName, this.txtName, this.lblTemplateVersion, this.cmbTemplateVersion, this.btnOk, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "EditProjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
