/*
 * A sizable tool window, centred on its parent, that holds only a cache manager control docked to
 * fill it. The form adds no behaviour of its own beyond disposing its designer container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Synero.Generator.Forms
{
    public class CacheManagerForm : Form
    {
        #region Private Fields

        private IContainer components = null;

        #endregion Private Fields

        #region Constructors

        public CacheManagerForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Releases the designer container only on an explicit dispose, then lets the base form
        /// dispose its child controls.
        /// </summary>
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

        /// <summary>
        /// Docked to fill, so it follows the form's size; the designer size of 882 by 514 only sets
        /// the starting size.
        /// </summary>
        private Controls.CacheManagerControl cacheManagerControl1;

        private void InitializeComponent()
        {
            this.cacheManagerControl1 = new Synero.Generator.Controls.CacheManagerControl();
            this.SuspendLayout();
            // 
            // cacheManagerControl1
            // 
            this.cacheManagerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cacheManagerControl1.Location = new System.Drawing.Point(0, 0);
            this.cacheManagerControl1.Name = "cacheManagerControl1";
            this.cacheManagerControl1.Size = new System.Drawing.Size(882, 514);
            this.cacheManagerControl1.TabIndex = 0;
            // 
            // CacheManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 514);
            this.Controls.Add(this.cacheManagerControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "CacheManagerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synero Cache Manager";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
