using System.Linq;
using System.Windows.Forms;
using LORDATIA.Shared.Model;

namespace CALRIRO.Devenv
{
    /// <summary>
    /// Provides various methods for interacting with external tools
    /// </summary>
    public static class ExternalTools
    {
        /// <summary>
        /// Runs the Synero Generator with the provided package
        /// </summary>
        /// <param name="package">package</param>
        public static void RunSyneroGenerator(Package package)
        {
            RunSyneroGenerator(package, null);
        }

        /// <summary>
        /// Runs the Synero Generator with the provided package, and entity.
        /// </summary>
        /// <param name="package">package</param>
        /// <param name="entity">entity (optional)</param>
        public static void RunSyneroGenerator(Package package, Entity entity)
        {
            using (Synero.Generator.Forms.GeneratorForm form = new Synero.Generator.Forms.GeneratorForm())
            {
                // Only names are passed; the generator form works from names rather than the model
                // objects.
                form.SetPackageName(package.Name);
                // Without an entity the generator opens with only the package selected.
                if (entity != null)
                    form.SetEntityName(entity.Name);

                form.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the Synero Language Editor
        /// </summary>
        public static void RunLanguageEditor()
        {
            using (Synero.LanguageEditor.Forms.MainForm form = new Synero.LanguageEditor.Forms.MainForm(true))
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the add entity from db feature (Model Data Designer)
        /// </summary>
        /// <param name="package">package to add entity to</param>
        /// <returns>added entity</returns>
        public static Entity RunAddEntityFromDB(Package package)
        {
            using (LORDATIA.Database.Forms.SelectTableForm form = new LORDATIA.Database.Forms.SelectTableForm())
            {
                // The package name is appended to the form caption so the user sees which package
                // receives the table.
                form.Text = form.Text + ": " + package.Name;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The imported entity is linked to the package both by reference and by name,
                    // then added to its entity list.
                    Entity en = form.Entity;
                    en.Package = package;
                    en.PackageName = package.Name;
                    package.Entities.Add(en);

                    return en;
                }
            }

            // Null means the dialog was cancelled and nothing was added to the package.
            return null;
        }

        /// <summary>
        /// Runs the Synero Cachemanager
        /// </summary>
        public static void RunCacheManager()
        {
            using (Synero.Generator.Forms.CacheManagerForm form = new Synero.Generator.Forms.CacheManagerForm())
            {
                form.ShowDialog();
            }
        }
    }
}
