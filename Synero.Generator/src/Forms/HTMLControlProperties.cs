/*
 * Dialog that lists the parameters defined for a template attribute's control type and lets the
 * user edit their values. LoadParameters writes one row per parameter from
 * HTMLControlTypeParameters for the attribute's type. GetParameters reads the rows back as
 * AttributeParameter key and value pairs; the title column is for display only. The OK and Cancel
 * buttons set the DialogResult, which the caller checks before reading the values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Synero.Generator.Model;

namespace Synero.Generator.Forms
{
    /// <summary>
    /// Edits the parameters of a template attribute's control type: one row a parameter, with its
    /// title and its current value (the type's default where the attribute has none).
    /// </summary>
    public class HTMLControlProperties : Form
    {
        #region Private Fields

        private IContainer components = null;

        #endregion Private Fields

        #region Constructors

        public HTMLControlProperties()
        {
            InitializeComponent();
        }

        #endregion Constructors

        public void LoadParameters(TemplateAttribute attribute)
        {
            // Rows are cleared so a second call does not append to the previous attribute's
            // parameters.
            dgvParameters.Rows.Clear();
            Text = "Parameters: " + attribute.Name + " (" + attribute.Type + ")";
            foreach (HTMLControlTypeParameter parameter in HTMLControlTypeParameters.Parameters[attribute.Type])
            {
                // The cell order must follow the column order clnKey, clnTitle, clnValue.
                dgvParameters.Rows.Add(parameter.Name, parameter.Title, attribute.GetParamValue(parameter.Name, parameter.Value));
            }
        }

        public List<AttributeParameter> GetParameters()
        {
            // Ends a pending edit so a value typed but not yet left is read.
            dgvParameters.EndEdit();
            var parameters = new List<AttributeParameter>();
            foreach (DataGridViewRow row in dgvParameters.Rows)
            {
                if (row.IsNewRow)
                    continue;
                // Keys come from the read-only column; a null value cell becomes an empty string.
                parameters.Add(new AttributeParameter
                {
                    Key = (string)row.Cells[clnKey.Index].Value,
                    Value = row.Cells[clnValue.Index].Value == null ? "" : row.Cells[clnValue.Index].Value.ToString()
                });
            }
            return parameters;
        }

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Windows Form Designer generated code

        private DataGridView dgvParameters;
        private DataGridViewTextBoxColumn clnKey;
        private DataGridViewTextBoxColumn clnTitle;
        private DataGridViewTextBoxColumn clnValue;
        private Panel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.dgvParameters = new System.Windows.Forms.DataGridView();
            this.clnKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvParameters
            // 
            this.dgvParameters.AllowUserToAddRows = false;
            this.dgvParameters.AllowUserToDeleteRows = false;
            this.dgvParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clnKey,
            this.clnTitle,
            this.clnValue});
            this.dgvParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvParameters.Name = "dgvParameters";
            this.dgvParameters.TabIndex = 0;
            // 
            // clnKey
            // 
            this.clnKey.HeaderText = "Parameter";
            this.clnKey.Name = "clnKey";
            this.clnKey.ReadOnly = true;
            // 
            // clnTitle
            // 
            this.clnTitle.HeaderText = "Title";
            this.clnTitle.Name = "clnTitle";
            this.clnTitle.ReadOnly = true;
            this.clnTitle.Width = 150;
            // 
            // clnValue
            // 
            this.clnValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clnValue.HeaderText = "Value";
            this.clnValue.Name = "clnValue";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(500, 36);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(332, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(413, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // HTMLControlProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(500, 260);
            this.Controls.Add(this.dgvParameters);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "HTMLControlProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameters";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
