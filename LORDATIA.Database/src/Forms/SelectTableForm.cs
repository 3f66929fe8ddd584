/*
 * Dialog around a DataViewControl that lets the user confirm an entity built from a database
 * table. OK turns on and off as the control raises ReadyToAdd, and the caller reads Entity after
 * OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LORDATIA.Shared.Model;

namespace LORDATIA.Database.Forms
{
    /// <summary>
    /// Dialog that hosts a DataViewControl; OK is enabled while the control is ready to add its
    /// table as an entity.
    /// </summary>
    public class SelectTableForm : Form
    {
        #region Private Fields

        private IContainer components = null;

        #endregion Private Fields

        #region Constructors

        public SelectTableForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        /// <summary>
        /// The entity generated from the fields selected for the model.
        /// </summary>
        public Entity Entity
        {
            // Asked of the control on each read; the form keeps no copy.
            get { return dataViewControl1.GetEntity(); }
        }

        /// <summary>
        /// A sender that is not a bool makes the cast throw.
        /// </summary>
        private void dataViewControl1_ReadyToAdd(object sender, EventArgs e)
        {
            // The control sends its readiness as the sender.
            btnOK.Enabled = (bool)sender;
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

        private Controls.DataViewControl dataViewControl1;
        private Panel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// OK starts disabled until the first ReadyToAdd. The button panel is added after the data
        /// view, so it docks at the bottom first and the view fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataViewControl1 = new LORDATIA.Database.Controls.DataViewControl();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataViewControl1
            // 
            this.dataViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataViewControl1.Location = new System.Drawing.Point(0, 0);
            this.dataViewControl1.Name = "dataViewControl1";
            this.dataViewControl1.Size = new System.Drawing.Size(807, 603);
            this.dataViewControl1.TabIndex = 0;
            this.dataViewControl1.ReadyToAdd += new System.EventHandler(this.dataViewControl1_ReadyToAdd);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 603);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(807, 36);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(639, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(720, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // SelectTableForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(807, 639);
            this.Controls.Add(this.dataViewControl1);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "SelectTableForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add entity from database";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
