using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace LORDATIA.Shared.Model
{
    /// <summary>
    /// The project file: its name, template version and the names of its packages; the packages
    /// themselves live in their own files beside it.
    /// </summary>
    [System.Serializable()]
    public class Project
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string TemplateVersion { get; set; }
        public List<string> PackageNames { get; set; }
        [XmlIgnore]
        public BindingList<Package> Packages { get; set; }
        [XmlIgnore]
        public FileInfo ProjectFile { get; set; }

        public Project()
        {
            PackageNames = new List<string>();
            Packages = new BindingList<Package>();
        }

        public void UpdatePackageNames()
        {
            PackageNames = Packages.Select(p => p.Name).ToList();
        }
    }
}
