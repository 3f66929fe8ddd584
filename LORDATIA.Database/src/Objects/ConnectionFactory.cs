/*
 * Keeps one process-wide list of named connections, read from an XML config file by the static
 * constructor, and one current connection; all state is static, so every caller shares them. A
 * load deserializes a ConnectionList; on a missing file or any other failure it shows message
 * boxes and keeps the previous list, which starts empty. Lookups match on Name.
 * SetCurrentConnection calls Open on the named connection when it isn't open, then makes it
 * current.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using log4net;
using LORDATIA.Shared;

namespace LORDATIA.Database.Objects
{
	using Connections;

	[XmlRoot]
	public static class ConnectionFactory
	{
		/// <summary>
		/// The config file is looked for next to the executable (the application's base folder,
		/// which is the test assembly's folder when a test host runs the code).
		/// </summary>
		private static readonly string config = AppDomain.CurrentDomain.BaseDirectory + "/Database.config";
		public static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		[XmlIgnore]
		public static Connection CurrentConnection {
			get { return current; }
		}

		private static readonly XmlSerializer serializer = new XmlSerializer(typeof(ConnectionList));
		private static ConnectionList connections = new ConnectionList();
		private static Connection current = null;

		static ConnectionFactory()
		{
			LoadConnectionsConfiguration();
		}

		public static void LoadConnectionsConfiguration()
		{
			try
			{
				using (var stream = File.OpenRead(config))
					connections = (ConnectionList)serializer.Deserialize(stream);
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show(config);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Exception handled: " + ex);
				MessageBox.Show("Application configuration file is corrupted.");
			}
			// Runs after a failed load as well, so an empty list from a missing or bad file also
			// brings up this message.
			if (connections.Connections.Count == 0)
			{
				MessageBox.Show("Database configuration file is corrupted  or database server doesn't run" );
			}
		}

		public static void SaveConnections()
		{}

		public static Connection[] GetConnections()
		{
			return connections.Connections.ToArray();
		}

		public static Connection GetConnection(string name)
		{
			return connections.Connections.Find((arg) => arg.Name == name);
		}

		public static bool SetConnection(string name, Connection conn)
		{
			// An existing name returns false and leaves the list alone; conn is added as it is, so
			// it is later found by its own Name, not by the name argument.
			var index = connections.Connections.FindIndex((arg) => arg.Name == name);
			if (index == -1)
			{
				connections.Connections.Add(conn);
				return true;
			}
			return false;
		}

		public static void SetCurrentConnection(string name)
		{
			var conn = GetConnection(name);
			// An unknown name leaves the current connection unchanged.
			if (conn != null)
			{
				if (!conn.IsOpened)
				{
					conn.Open();
				}
				current = conn;
			}
		}

	}
}
