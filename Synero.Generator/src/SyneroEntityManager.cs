/*
 * Keeps a static, name-keyed cache of SyneroEntity settings in step with ProjectManager. Init
 * hooks the project loaded, project saved and package loaded events. Loading a project clears the
 * cache and refills it from each package's XML file, loading a package adds that package's file,
 * and saving a project writes the cache back one file per package. Init must run before these
 * events fire. Lookups attach the live Entity to the cached settings; GetSyneroEntityByName also
 * merges them and creates settings for entities the cache has not seen yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using Synero.Generator.Model;
using Synero.Generator.Helpers;
using log4net;

namespace Synero.Generator
{
    /// <summary>
    /// Keeps the generator settings of each entity, keyed by entity name across all packages, and
    /// stores them per package in "&lt;package&gt;.SyneroEntity.xml" beside the project file.
    /// </summary>
    public static class SyneroEntityManager
    { 
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One serializer for List&lt;SyneroEntity&gt; is used for both reading and writing the
        /// package files.
        /// </summary>
        private static readonly XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<SyneroEntity>));
        /// <summary>
        /// Entities with the same name in different packages share a single entry.
        /// </summary>
        private static readonly Dictionary<string, SyneroEntity> m_syneroEntityCache = new Dictionary<string, SyneroEntity>();
        public static ILog Logger
        {
            get { return logger; }
        }
        public static void Init()
        {
            // Removing the handlers first means a second Init does not register them twice;
            // removing a handler that was never added does nothing.
            ProjectManager.ProjectLoaded -= new EventHandler(ProjectManager_ProjectLoaded);
            ProjectManager.ProjectSaved -= new EventHandler(ProjectManager_ProjectSaved);
            ProjectManager.PackageLoaded -= new EventHandler(ProjectManager_PackageLoaded);

            ProjectManager.ProjectLoaded += new EventHandler(ProjectManager_ProjectLoaded);
            ProjectManager.ProjectSaved += new EventHandler(ProjectManager_ProjectSaved);
            ProjectManager.PackageLoaded += new EventHandler(ProjectManager_PackageLoaded);
        }

        static void ProjectManager_PackageLoaded(object sender, EventArgs e)
        {
            // The sender must be a Package, or the cast throws.
            Package p = (Package)sender;
            // Adds to the cache without clearing it; settings read for entities already cached
            // replace the cached ones.
            loadPackage(p.Name);
        }

        static void ProjectManager_ProjectSaved(object sender, EventArgs e)
        {
            Save();
        }

        static void ProjectManager_ProjectLoaded(object sender, EventArgs e)
        {
            Load();
        }

        public static Dictionary<string, SyneroEntity> Cache
        {
            get
            {
                return m_syneroEntityCache;
            }
        }

        /// <summary>
        /// Returns the cached settings for the entities of the first package with this name, in
        /// that package's entity order; entities with no cached settings are skipped, and an
        /// unknown name gives an empty list.
        /// </summary>
        public static List<SyneroEntity> GetSyneroEntitiesByPackageName(string name)
        {
            List<SyneroEntity> retList = new List<SyneroEntity>(); 
            foreach (Package pkg in ProjectManager.CurrentProject.Packages)
            {
                if (pkg.Name != name)
                    continue;
                foreach (Entity entity in pkg.Entities)
                {
                    if (m_syneroEntityCache.ContainsKey(entity.Name))
                    {
                        SyneroEntity ee = m_syneroEntityCache[entity.Name];
                        // Name and Entity are written onto the cached object itself, so every
                        // holder of it sees the change.
                        ee.Name = entity.Name;
                        ee.Entity = entity;
                        retList.Add(ee);
                    }
                }
                break;
            }
            return retList;
        }

        public static bool Save()
        {
            Logger.Debug("Saving Synero Entity Project");
            bool result = true;
            foreach (Package pkg in ProjectManager.CurrentProject.Packages)
            {
                // A package with no cached entities gets no file, so a file already on disk for it
                // is left as it was.
                List<SyneroEntity> entities = new List<SyneroEntity>();
                foreach (Entity entity in pkg.Entities)
                {
                    if (m_syneroEntityCache.ContainsKey(entity.Name))
                    {
                        SyneroEntity ee = m_syneroEntityCache[entity.Name];
                        // The name is refreshed from the project entity before serialising, in
                        // case it differs from the cached value.
                        ee.Name = entity.Name;
                        entities.Add(ee);
                    }
                }

                if (entities.Count > 0)
                {
                    // Save comes first so an earlier failure does not skip later packages, and a
                    // later success does not hide it.
                    result = savePackage(entities, string.Format("{0}\\{1}.SyneroEntity.xml", ProjectManager.CurrentProject.ProjectFile.Directory.FullName, pkg.Name)) && result;
                }
            }

            return result;
        }

        private static bool savePackage(List<SyneroEntity> package, string filename)
        {
            // File.Create replaces any existing file; a failure is logged at debug level only and
            // reported as false.
            Logger.DebugFormat("Saving SyneroEntityPackage to {0}", filename);
            bool result = true;
            try
            {
                // The stream is closed also when Serialize throws.
                using (Stream fileStream = File.Create(filename))
                    xmlSerializer.Serialize(fileStream, package);
            }
            catch (Exception ex)
            {
                logger.Debug("Save Error", ex);
                result = false;
            }
            return result;
        }

        public static bool Load()
        {
            bool retVal = true;

            // Clearing first drops entries created only in memory since the last load.
            m_syneroEntityCache.Clear();

            foreach (Package pkg in ProjectManager.CurrentProject.Packages)
            {
                // Returns only the outcome of the last package.
                retVal = loadPackage(pkg.Name);
            }
            return retVal;
        }

        private static bool loadPackage(string packageName)
        {
            Logger.DebugFormat("Load SyneroEntityPackage to {0}", packageName);

            bool result = true;

            // With no project file nothing is read and the result stays true.
            if (ProjectManager.CurrentProject.ProjectFile != null)
            {
                string filename =
                    string.Format("{0}\\{1}.SyneroEntity.xml", ProjectManager.CurrentProject.ProjectFile.Directory.FullName, packageName);

                if (!File.Exists(filename))
                {
                    // A package without a settings file gives false without logging anything.
                    return false;
                }

                try
                {
                    using (FileStream fs = new FileStream(filename, FileMode.Open))
                    {
                        // The stream is closed by the using block also when Deserialize throws;
                        // the cache is filled only after the whole list has been read.
                        List<SyneroEntity> syneroEntities = (List<SyneroEntity>) xmlSerializer.Deserialize(fs);
                        foreach (SyneroEntity entity in syneroEntities)
                        {
                            // All packages share one cache keyed by name; the settings read last
                            // replace an entity already cached.
                            m_syneroEntityCache[entity.Name] = entity;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Debug("Load error {0}", ex);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// A cached entry gets the live entity attached and is passed through
        /// MergeSyneroEntityWithEntity, and the merged result is stored back in the cache. An
        /// unknown entity gets fresh settings built from it, which are added to the cache.
        /// </summary>
        public static SyneroEntity GetSyneroEntityByName(Entity entity)
        {
            if (m_syneroEntityCache.ContainsKey(entity.Name))
            {
                SyneroEntity ee = m_syneroEntityCache[entity.Name];
                ee.Entity = entity;
                ee = SyneroEntityHelper.MergeSyneroEntityWithEntity(ee);
                m_syneroEntityCache[entity.Name] = ee;
                return ee;
            }

            SyneroEntity newSyneroEntity = SyneroEntityHelper.GetSyneroEntityFromEntity(entity);

            if (!m_syneroEntityCache.ContainsKey(entity.Name))
            {
                m_syneroEntityCache.Add(entity.Name, newSyneroEntity);
            }

            return newSyneroEntity;
        }

        /// <summary>
        /// Replaces the SyneroEntity object in the cache
        /// </summary>
        /// <param name="entity">SyneroEntity</param>
        public static void UpdateSyneroEntity(SyneroEntity entity)
        {
            SyneroEntity ret;
            // Only replaces an existing entry; a name that is not cached is ignored and not added.
            if (m_syneroEntityCache.TryGetValue(entity.Name, out ret))
            {
                m_syneroEntityCache[entity.Name] = entity;
            }
        }
    }
}
