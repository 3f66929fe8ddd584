/*
 * Loads and stores a Package as XML with one shared serializer. Errors are logged and turned into
 * a null package or a false result instead of being thrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using LORDATIA.Shared.Model;

namespace LORDATIA.Shared
{
    /// <summary>
    /// Reads and writes package files.
    /// </summary>
    public static class PackageManager
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Built once for the Package type and reused by every Open and Save.
        /// </summary>
        private static readonly XmlSerializer xmlSerializer = new XmlSerializer(typeof(Package));

        /// <summary>
        /// Returns null when the file cannot be read; each entity gets its Package set back.
        /// </summary>
        public static Package Open(string file)
        {
            try
            {
                Package package;
                // A missing or unreadable file, or bad XML, throws here and ends in the catch
                // below.
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    package = (Package)xmlSerializer.Deserialize(stream);
                }
                // The link from each entity back to its package is restored after reading.
                foreach (Entity entity in package.Entities)
                    entity.Package = package;
                return package;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        public static bool Save(Package package, string file)
        {
            try
            {
                // Creates the file, or truncates an existing one, before writing.
                using (var stream = File.Create(file))
                {
                    xmlSerializer.Serialize(stream, package);
                }
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }
    }
}
