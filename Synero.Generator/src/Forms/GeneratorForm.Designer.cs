namespace Synero.Generator.Forms
{
    partial class GeneratorForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.syneroPackageGenerator1 = new Synero.Generator.Controls.SyneroPackageGenerator();
            this.SuspendLayout();
            // 
            // syneroPackageGenerator1
            // 
            this.syneroPackageGenerator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syneroPackageGenerator1.Location = new System.Drawing.Point(0, 0);
            this.syneroPackageGenerator1.Name = "syneroPackageGenerator1";
            this.syneroPackageGenerator1.PackageName = null;
            this.syneroPackageGenerator1.Size = new System.Drawing.Size(930, 568);
            this.syneroPackageGenerator1.TabIndex = 0;
            // 
            // GeneratorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(930, 568);
            this.Controls.Add(this.syneroPackageGenerator1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "GeneratorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synero.Generator";
            this.ResumeLayout(false);

        }

        #endregion

        private Synero.Generator.Controls.SyneroPackageGenerator syneroPackageGenerator1;
    }
}
