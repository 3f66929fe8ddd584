/*
 * A dialog that asks for a package name. PackageName reads and writes the text box directly, and
 * OK or Cancel sets the dialog result.
 */
namespace CALRIRO.Devenv.Forms
{
    using System;
    using System.Windows.Forms;

    public partial class NewPackageForm : Form
    {
        public NewPackageForm()
        {
            InitializeComponent();
        }

        public string PackageName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
        }
    }
}
