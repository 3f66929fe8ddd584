using Synero.Generator.Model;
using LORDATIA.Shared;

namespace Synero.Generator
{
    /// <summary>
    /// Builds cache dependency lists from an entity's foreign keys.
    /// </summary>
    public static class CacheManager
    {
        /// <summary>
        /// Returns the distinct table names of referenced entities, space separated, e.g. "orders
        /// customers"; empty when there is no model entity.
        /// </summary>
        public static string BuildDependencies(SyneroEntity ee)
        {
            string dependencies = "";

            if (ee.Entity == null)
            {
                return dependencies;
            }
            foreach (LORDATIA.Shared.Model.Attribute attr in ee.Entity.Attributes)
            {
                // "Status" and "VfsFile" keys are never listed as dependencies.
                if (string.IsNullOrEmpty(attr.ForeignKey) || attr.ForeignKey == "Status" || attr.ForeignKey == "VfsFile")
                {
                    continue;
                }
                var foreignEntity = ProjectManager.GetEntityByName(attr.ForeignKey);
                // Each listed table ends with a space, so a table whose name is part of a listed
                // one is not taken for it.
                if (foreignEntity==null || 
                    (" " + dependencies).Contains(" " + foreignEntity.Table + " "))
                {
                    continue;
                }
                dependencies += $"{foreignEntity.Table} ";
            }
            return dependencies.Trim();
        }
    }
}
