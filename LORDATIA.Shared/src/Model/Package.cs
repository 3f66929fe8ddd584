using System.Collections.Generic;
using System.Xml.Serialization;

namespace LORDATIA.Shared.Model
{
    /// <summary>
    /// Root of a package file: the entities of one package.
    /// </summary>
    [System.Serializable()]
    public class Package
    {
        [XmlAttribute]
        public string Name { get; set; }
        public List<Entity> Entities { get; set; }

        public Package()
        {
            Entities = new List<Entity>();
        }
    }
}
