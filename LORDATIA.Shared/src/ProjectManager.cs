/*
 * Keeps the one open project in static state and moves it between memory and disk. On disk a
 * project is an XML file plus one XML file per package in the same directory. Loading, creating
 * and saving raise static events for subscribers. Entity edits work on a copy from Entity.Clone.
 * UpdateEntity puts that copy in place of its source and adds any missing many-to-many search
 * fields to the referenced entities.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using LORDATIA.Shared.Model;
using System.Linq;
using Attribute = LORDATIA.Shared.Model.Attribute;

namespace LORDATIA.Shared
{
    public static class ProjectManager
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static log4net.ILog Logger { get { return logger; } }
        /// <summary>
        /// One serializer for Project, shared by LoadFromFile and SaveToFile.
        /// </summary>
        private static readonly XmlSerializer xmlSerializer = new XmlSerializer(typeof(Project));
        private static Project m_currentProject = null;
        public static Project CurrentProject
        {
            get { return m_currentProject; }
            // Every assignment raises ProjectChanged, including the one during loading that comes
            // before packages are attached.
            set
            {
                m_currentProject = value;
                onProjectChanged();
            }
        }


        #region events

        /// <summary>
        /// Senders differ: the entity or package for the loaded events, CurrentProject for change
        /// and update, and null for project load and save; EventArgs is always null.
        /// </summary>
        public static event EventHandler ProjectLoaded;
        public static event EventHandler ProjectSaved;
        public static event EventHandler ProjectChanged;
        public static event EventHandler EntityAdded;
        public static event EventHandler EntityUpdated;
        public static event EventHandler EntityDeleted;
        public static event EventHandler EntityLoaded;
        public static event EventHandler PackageLoaded;

        public static void FireEntityLoadedEvent(Entity entity)
        {
            if (EntityLoaded != null)
            {
                EntityLoaded(entity, null);
            }
        }
        private static void onProjectLoaded()
        {
            if (ProjectLoaded != null)
            {
                ProjectLoaded(null, null);
            }
        }

        public static void FirePackageLoadedEvent(Package p)
        {
            if (PackageLoaded != null)
            {
                PackageLoaded(p, null);
            }
        }

        private static void onProjectSaved()
        {
            if (ProjectSaved != null)
            {
                ProjectSaved(null, null);
            }
        }

        private static void onProjectChanged()
        {
            if (ProjectChanged != null)
            {
                ProjectChanged(CurrentProject, null);
            }
        }

        private static void onEntityUpdated()
        {
            if (EntityUpdated != null)
            {
                EntityUpdated(CurrentProject, null);
            }
        }

        #endregion
        public static Entity UpdateEntity(Entity entity)
        {


            // Only copies from Entity.Clone carry this link; without it the entity is returned
            // untouched and no event fires.
            if (entity.OriginalEntity == null)
            {
                MessageBox.Show("Link corrupted");
                return entity;
            }

            Package pkg = entity.OriginalEntity.Package;
            int index = pkg.Entities.IndexOf(entity.OriginalEntity);
            // Clearing the link keeps the stored entity from holding on to the object it replaces.
            entity.OriginalEntity = null;
            // If the original is no longer in its package, nothing is replaced, yet EntityUpdated
            // still fires below.
            if (index != -1)
            {
                pkg.Entities[index] = entity;
                updateEntityManyToManyReferences(entity);
            }


            onEntityUpdated();
            return entity;
        }

        private static void updateEntityManyToManyReferences(Entity entity)
        {
            foreach (Attribute list in entity.Lists)
            {
                if (!string.IsNullOrEmpty(list.ForeignKey))
                {
                    Entity targetEntity = GetEntityByName(list.ForeignKey);
                    if (targetEntity != null)
                    {
                        var targetSearch = targetEntity.Search;
                        // Checking by name keeps repeated updates from adding the same field
                        // twice; a list with DbName "tags" gives the target a search field
                        // "_tags".
                        int found = targetSearch.Count(a => a.Name == "_" + list.DbName);
                        if (found == 0)
                        {

                            targetEntity.Search.Add(new Attribute()
                            {
                                Name = "_" + list.DbName,
                                DbName = list.DbName,
                                SearchType = ESearchType.SEARCHTYPE_ARRAY,
                                FieldType = EFieldType.TYPE_INTEGER
                            });
                        }
                    }
                }
            }
        }
        public static void LoadFromFile(string filename)
        {

            try
            {
                using (var fileStream = new FileStream(filename, FileMode.Open))

                {
                    CurrentProject = (Project)xmlSerializer.Deserialize(fileStream);

                }

                CurrentProject.ProjectFile = new FileInfo(filename);

                foreach (var packagename in CurrentProject.PackageNames)
                {
                    // Package files are read from the project's directory as "<name>.xml"; names
                    // for which Open returns null are skipped.
                    Package p = PackageManager.Open(string.Format("{0}\\{1}.xml", CurrentProject.ProjectFile.Directory.FullName, packagename));
                    if (p != null)
                        CurrentProject.Packages.Add(p);
                }
                onProjectLoaded();

            }
            catch (Exception)
            {
                // Any failure, including one while opening a package, replaces the current project
                // with an empty one named "corrupted", which raises ProjectChanged and then
                // ProjectLoaded.
                CreateProject("corrupted");
            }
        }
        public static void CreateProject(string name)
        {
            CurrentProject = new Project
            {
                Name = name,
                Packages = new System.ComponentModel.BindingList<Package>()
            };

            onProjectLoaded();

        }

        /// <summary>
        /// Opens a package file without adding it to the current project; PackageLoaded fires only
        /// when Open returns a package.
        /// </summary>
        public static Package OpenCustomPackage(string filename)
        {
            Package p = PackageManager.Open(filename);
            if (p != null)
            {
                FirePackageLoadedEvent(p);
            }
            return p;
        }

        /// <summary>
        /// Searches every package in order and returns the first case-sensitive name match, or
        /// null; CurrentProject must be set.
        /// </summary>
        public static Entity GetEntityByName(string entityName)
        {
            foreach (var package in CurrentProject.Packages)
                foreach (var entity in package.Entities)
                    if (entity.Name.Equals(entityName))
                        return entity;
            return null;
        }
        public static bool SaveToFile(Project project, string filename)
        {
            bool allSaved = true;

            try
            {
                // Runs before serializing, so whatever it updates on the project is written to the
                // file.
                project.UpdatePackageNames();
                // The stream is closed also when Serialize throws.
                using (Stream stream = File.Create(filename))
                    xmlSerializer.Serialize(stream, project);
                project.ProjectFile = new FileInfo(filename);
                foreach (Package p in project.Packages)
                {
                    // Save is evaluated before &&, so every package is still saved after an
                    // earlier one fails; allSaved then stays false.
                    allSaved = PackageManager.Save(p, string.Format("{0}\\{1}.xml", project.ProjectFile.Directory.FullName, p.Name)) && allSaved;
                }

                // Raised even when a package save returned false, but not after an exception.
                onProjectSaved();
            }
            catch (Exception)
            {
                // Any exception, such as an I/O failure writing the project file, makes the result
                // false.
                allSaved = false;
            }

            return allSaved;
        }


    }
}
