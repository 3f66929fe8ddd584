/*
 * Hosts one package generator control that fills the window, and passes the package name and
 * selected entity through to it. The package name is also added to the window title.
 */
using System.Windows.Forms;
using log4net;
using Synero.Generator.Forms;

namespace Synero.Generator.Forms
{
    public partial class GeneratorForm : Form
    {
        public GeneratorForm()
        {
            InitializeComponent();
        }

        public void SetPackageName(string name)
        {
            syneroPackageGenerator1.PackageName = name;
            // Appends rather than replaces, so each further call adds another suffix.
            Text = Text + ": " + name;
        }

        public void SetEntityName(string name)
        {
            syneroPackageGenerator1.SelectedEntity = name;
        }
    }
}
