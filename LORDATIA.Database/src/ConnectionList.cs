using System.Collections.Generic;
using System.Xml.Serialization;
using LORDATIA.Database.Objects;
using LORDATIA.Database.Objects.Connections;

namespace LORDATIA.Database
{
    /// <summary>
    /// Contains list of connections to DBMS
    /// </summary>
    [XmlRoot("Connections")]
    public class ConnectionList
    {
        // Use System.Xml.Serialization.XmlArrayItemAttribute to specify Child Classes
        [XmlArrayItem(typeof(MyConnection))]
        [XmlArrayItem(typeof(PgConnection))]
        public List<Connection> Connections { get { return m_connections; } }
		
		/// <summary>
		/// Read-only with a getter only; XmlSerializer fills the existing list while loading.
		/// </summary>
		readonly List<Connection> m_connections = new List<Connection>();
    }
}
