/*
 * Implements Connection for MySQL: it owns one MySqlConnection and one MySqlCommand, both built
 * from the server, port, user, password and database fields. Open creates them lazily and rewrites
 * the connection string before opening. Close disposes and nulls them only while open. The schema
 * queries reuse that single command, clear its parameters first, and map information_schema rows
 * to DatabaseTable and DatabaseField objects; GenerateView turns a table with its relations into a
 * view statement. Because the command is shared, calls must not overlap, and each reader has to be
 * disposed before the next command runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using MySql.Data.MySqlClient;
using LORDATIA.Shared.Helpers;

namespace LORDATIA.Database.Objects.Connections
{
	[XmlRoot("MySQL")]
	public class MyConnection : Connection
	{
		[XmlIgnore]
		private MySqlConnection connection;

		[XmlIgnore]
		public override bool IsOpened {
			// False when no connection object exists, as after XML deserialization or after Close.
			get { return this.connection != null && this.connection.State == ConnectionState.Open; }
		}
		[XmlIgnore]
		private MySqlCommand cmd = new MySqlCommand();

		/// <summary>
		/// Used by XmlSerializer; connection stays null until Open builds it from the deserialized
		/// settings.
		/// </summary>
		public MyConnection()
		{}

		public MyConnection(string name, string user, string password, string server, string port, string description)
			: base(name, user, password, server, port, description)
		{
			// Uses whatever database value the base constructor leaves; it gives the same string
			// as GetConnectionString.
			this.connection = new MySqlConnection(string.Format("Server={0};Port={1};User Id={2};Password={3};Database={4};", this.server, this.port, this.user, this.password, this.database));
			this.cmd.Connection = connection;
		}

		public override string GetConnectionString()
		{
			return string.Format("Server={0};Port={1};User Id={2};Password={3};Database={4};", this.server, this.port, this.user, this.password, this.database);
		}

		public override void Close()
		{
			// Only an open connection is disposed and nulled; a closed one keeps its objects and
			// Open reuses them with the current settings.
			if (this.connection != null && this.connection.State == ConnectionState.Open)
			{
				this.connection.Close();
				this.cmd.Dispose();
				this.connection.Dispose();
				this.connection = null;
				// After this, cmd is null, so Open must run again before any query method.
				this.cmd = null;
			}
		}

		/// <summary>
		/// Reports failure only through the return value, because every exception is caught here.
		/// </summary>
		public override bool Open()
		{
			try
			{
				if (this.connection == null)
				{
					this.connection =
						new MySqlConnection(this.GetConnectionString());
					// Recreated along with the connection, since Close nulls both.
					this.cmd = new MySqlCommand();
					this.cmd.Connection = this.connection;
				}
				if (this.connection.State != ConnectionState.Open)
				{
					// A connection that is not open takes the settings changed since it was built.
					this.connection.ConnectionString = this.GetConnectionString();
					this.connection.Open();
				}
			}
			catch (Exception ex)
			{
				// The logged settings leave out the password.
				ConnectionFactory.Logger.Error("Unable to open connection: " + string.Format("Server={0};Port={1};User Id={2};Database={3};", this.server, this.port, this.user, this.database), ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Does nothing unless a connection exists and is open; an open one is closed and reopened,
		/// so it picks up the current settings.
		/// </summary>
		public override void Reconnect()
		{
			if (this.connection == null)
			{
				return;
			}

			if (this.connection.State == ConnectionState.Open)
			{
				this.Close();
				this.Open();
			}
		}

		/// <summary>
		/// A null or empty name falls back to the default MySQL database. On an open connection,
		/// Close nulls it and Open builds a new one with the new database. On a closed one, Close
		/// does nothing and Open rewrites the string and opens it. Open's result is not checked
		/// here.
		/// </summary>
		protected override void SetDatabase(string db)
		{
			if (string.IsNullOrEmpty(db))
			{
				this.database = DefaultConnections.DefaultMySQLConnection.Database;
			}
			else
			{
				this.database = db;
			}
			this.Close();
			this.Open();
		}

		public override string[] GetDatabases()
		{
			// Clears parameters left over from an earlier schema query; SHOW DATABASES takes none.
			this.cmd.Parameters.Clear();
			var dbs = new List<string>();
			this.cmd.CommandText = "SHOW DATABASES";
			using (MySqlDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr.Read())
				{
					dbs.Add(rdr.GetString(0));
				}
			}
			return dbs.ToArray();
		}

		public override DatabaseTable[] GetTables()
		{
			this.cmd.Parameters.Clear();
			var tables = new List<DatabaseTable>();
			// Only base tables, so views are left out, sorted by name; each name is passed as both
			// the id and the name of DatabaseTable.
			this.cmd.CommandText = "SELECT tb.TABLE_NAME " +
			                       "FROM information_schema.TABLES tb " +
								   "WHERE tb.TABLE_TYPE = 'BASE TABLE' " +
			                           "AND tb.TABLE_SCHEMA = @dbName " +
			                       "ORDER BY tb.TABLE_NAME ";
			// Uses the database the server session is on (connection.Database), not the database
			// field.
			this.cmd.Parameters.AddWithValue("@dbName", this.connection.Database);
			using (MySqlDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr.Read())
				{
					tables.Add(new DatabaseTable(
						rdr.GetString(0),
						rdr.GetString(0),
						this,
						false
					));
				}
			}
			return tables.ToArray();
		}

		/// <summary>
		/// Parameters from an earlier schema query stay attached; the caller owns the reader and
		/// must dispose it before the next command.
		/// </summary>
		public override IDataReader ExecuteReader(string command)
		{
			this.cmd.CommandText = command;
			return cmd.ExecuteReader();
		}

		public override DatabaseField[] GetFields(string tableId)
		{
			var fields = new List<DatabaseField>();
			this.cmd.Parameters.Clear();
			// IS_NULLABLE here is true when the column is declared NOT NULL, and GenerateView
			// reads Nullable that way when it picks INNER joins. IS_UNIQUE covers primary and
			// unique keys, and IS_FOREIGN is true when key_column_usage shows the column
			// referencing another table.
			this.cmd.CommandText = "SELECT "+
									"cl.COLUMN_NAME "+
									", cl.ORDINAL_POSITION "+
									", cl.COLUMN_DEFAULT "+
									", CASE WHEN ( cl.IS_NULLABLE = 'NO' ) THEN true ELSE false END as IS_NULLABLE "+
									", cl.DATA_TYPE " +
									" , cl.CHARACTER_MAXIMUM_LENGTH "+
									", CASE WHEN ( cl.COLUMN_KEY = 'PRI' ) THEN true ELSE false END as IS_KEY " +
									" , CASE WHEN ( cl.COLUMN_KEY = 'PRI' OR cl.COLUMN_KEY = 'UNI' ) THEN true ELSE false END as IS_UNIQUE "+
									", cl.COLUMN_COMMENT " +
									", EXISTS "+
									" ( "+
									"  SELECT " +
									"   cl.COLUMN_NAME " +
									"  FROM `information_schema`.`key_column_usage` kcu " +
									"  WHERE " +
									"     kcu.`table_name` = cl.TABLE_NAME " +
									"     AND kcu.`table_schema` = cl.TABLE_SCHEMA " +
									"     AND kcu.`COLUMN_NAME` = cl.COLUMN_NAME " +
									"     AND kcu.referenced_table_name IS NOT NULL "+
									"  ) as `IS_FOREIGN` "+
									"FROM information_schema.COLUMNS cl "+
									"WHERE TABLE_SCHEMA = @dbName " +
									"   AND TABLE_NAME = @tableId;";
			this.cmd.Parameters.AddWithValue("@dbName", this.connection.Database);
			this.cmd.Parameters.AddWithValue("@tableId", tableId);
			using (MySqlDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr.Read()) {
					var position = rdr.GetInt32(rdr.GetOrdinal("ORDINAL_POSITION"));
					var name = rdr.GetString(rdr.GetOrdinal("COLUMN_NAME"));
					var type = rdr.GetString(rdr.GetOrdinal("DATA_TYPE"));
					// NULL for types without a character length, such as int, which gives 0.
					var length = DBNull.Value == rdr.GetValue(rdr.GetOrdinal("CHARACTER_MAXIMUM_LENGTH")) ? 0 : rdr.GetInt32(rdr.GetOrdinal("CHARACTER_MAXIMUM_LENGTH"));
					var isNull = rdr.GetBoolean(rdr.GetOrdinal("IS_NULLABLE"));
					var isKey = rdr.GetBoolean(rdr.GetOrdinal("IS_KEY"));
					var isUnique = rdr.GetBoolean(rdr.GetOrdinal("IS_UNIQUE"));
					var isForeign = rdr.GetBoolean(rdr.GetOrdinal("IS_FOREIGN"));
					// A NULL default or comment becomes an empty string through DBNull.ToString().
					var def = rdr.GetValue(rdr.GetOrdinal("COLUMN_DEFAULT")).ToString();
					var comment = rdr.GetValue(rdr.GetOrdinal("COLUMN_COMMENT")).ToString();
					fields.Add(new DatabaseField(
						position,
						name,
						type,
						length,
						isNull,
						isKey,
						isUnique,
						isForeign,
						def,
						comment
					));
				}
			}
			return fields.ToArray();
		}

		public override DatabaseTable[] GetReferencedTables(string tableId)
		{
			var tables = new List<DatabaseTable>();
			// One row per foreign-key column of tableId. Columns 0 and 1 both hold the referenced
			// table's name. Column 2 is the local column's position and column 3 the referenced
			// column's position.
			this.cmd.CommandText = "SELECT "+
									"  kcu.`referenced_table_name` "+
									"  , ref_cl.`TABLE_NAME` "+
									"  , cl.`ORDINAL_POSITION` "+
									"  , ref_cl.`ORDINAL_POSITION` " +
									"FROM `information_schema`.`key_column_usage` kcu " +
									"INNER JOIN information_schema.COLUMNS cl ON cl.`table_name` = kcu.`table_name` "+
									"    AND cl.`table_schema` = kcu.`table_schema` "+
									"    AND cl.`column_name` = kcu.`column_name` "+
									"INNER JOIN information_schema.COLUMNS ref_cl ON ref_cl.table_name = `referenced_table_name` "+
									"    AND ref_cl.`table_schema` = kcu.`referenced_table_schema` "+
									"    AND ref_cl.`column_name` = kcu.`referenced_column_name` " +
									"WHERE `referenced_table_name` IS NOT NULL AND kcu.`table_name` = @tableId AND kcu.`table_schema` = @dbName;";
			this.cmd.Parameters.Clear();
			var param = new MySqlParameter();
			param.DbType = DbType.String;
			param.Value = tableId;
			param.ParameterName = "@tableId";
			this.cmd.Parameters.Add(param);
			param = new MySqlParameter();
			param.DbType = DbType.String;
			param.Value = this.connection.Database;
			param.ParameterName = "@dbName";
			this.cmd.Parameters.Add(param);
			using (MySqlDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr.Read())
				{
					var table = new DatabaseTable(
						rdr.GetString(0),
						rdr.GetString(1),
						this,
						false
					);
					// Used by GenerateView: the local field is table.Fields[ReferencedFieldIndex]
					// and the target field is relTable.Fields[InnerFieldIndex].
					table.ReferencedFieldIndex = rdr.GetInt16(2);
					table.InnerFieldIndex = rdr.GetInt16(3);
					tables.Add(table);
				}
			}
			// Fields are loaded in a second pass, after the reader is disposed, so any query a
			// table runs through this connection does not meet an open reader.
			foreach (DatabaseTable table in tables)
			{
				table.LoadFields();
			}
			return tables.ToArray();
		}

		public override string GenerateView(DatabaseTable table)
		{
			var str = "CREATE OR REPLACE VIEW `@view` AS\n" +
							"SELECT @fields FROM @tableName\n" +
							"\t@joins@withDeleted";
			var wDeleted = "";
			var joinedTables = new List<string>();
			var fields = new List<DatabaseField>(table.GetAllFields());

			// Example: "shop.order" gives view name "getOrder". The last segment must not be
			// empty, or Substring throws.
			var split = table.Name.Split('.');
			var viewName = split[split.Length - 1];
			viewName = viewName.Substring(0, 1).ToUpper() + viewName.Remove(0,1);
			var getter = "get" + viewName;
			var columns = "";
			var joins = "";
			var mainTable = this.Quote(table.Name);
			
			foreach (DatabaseField field in fields)
			{
				var fieldName = field.Name;
				string column;
				if (!fieldName.Contains(".")) {
					column = this.Quote(table.Name) + "." + this.Quote(fieldName);
					// Only the first column whose quoted text contains "statusId" sets the filter;
					// later matches are ignored.
					if (column.Contains("statusId") && string.IsNullOrEmpty(wDeleted)) {
						wDeleted = string.Format("WHERE {0} != 3", column);
					}
				}
				else
				{
					// "customer.name" becomes `customer`.`name` AS `customer.name`, and a
					// "public." prefix is dropped from the alias.
					column = this.Quote(fieldName);
					column += string.Format(" AS `{0}`", fieldName.Replace("public.", ""));
					joinedTables.Add(column.Substring(1, column.IndexOf(".") - 2));
				}
				// Each column starts with "\t, "; the first one's leading separator is trimmed off
				// at the @fields replacement.
				columns += string.Format("\t, {0}\n", column);
			}
			foreach(DatabaseTable relTable in table.Relations.Values)
			{
				// A relation is skipped when either field position is missing from the loaded
				// field maps.
				if (table.Fields.ContainsKey((int)relTable.ReferencedFieldIndex)
					&& relTable.Fields.ContainsKey((int)relTable.InnerFieldIndex))
				{
					var split1 = relTable.TableId.Split('.');
					var fromTable = "";
					// A non-nullable local field gives INNER, any other gives LEFT.
					var joinType = table.Fields[(int) relTable.ReferencedFieldIndex].Nullable ? "INNER" : "LEFT";
					foreach (string s in split1)
					{
						fromTable += "`" + s + "`.";
					}
					fromTable = fromTable.Substring(0, fromTable.Length - 1);
					// The prefix the field list gives: "customerId" gives "customer".
					var tableAlias = Inflector.GetInnerFieldPrefix(table.Fields[(int) relTable.ReferencedFieldIndex].Name);
					var split2 = relTable.Fields[(int) relTable.InnerFieldIndex].Name.Split('.');
					var toColumn = split2[split2.Length - 1];
					var fromColumn = this.Quote(table.Name + "." + table.Fields[(int)relTable.ReferencedFieldIndex].Name);
					// Example: INNER JOIN `shop`.`customer` `customer` ON `customer`.`id` =
					// `shop`.`order`.`customerId`.
					joins +=
						string.Format("{4} JOIN {0} `{1}` ON\n\t\t`{1}`.`{2}` = {3}\n\t",
									  fromTable,
									  tableAlias,
									  toColumn,
									  fromColumn,
									  joinType);
				}
			}

			str = str.Replace("@view", getter);
			str = str.Replace("@fields", columns.TrimStart("\t, ".ToCharArray()));
			str = str.Replace("@tableName", mainTable);
			str = str.Replace("@joins", joins);
			str = str.Replace("@withDeleted", wDeleted);
			// Strips the trailing tabs, newlines, spaces or commas that remain when there are no
			// joins or WHERE clause, then ends the statement with ";".
			str = str.TrimEnd("\t\n ,".ToCharArray()) + ";";
			return str;
		}

		/// <summary>
		/// Any failure, including a null command after Close, returns false and is not logged.
		/// </summary>
		public override bool ExecuteNonQuery(string command)
		{
			try
			{
				this.cmd.Parameters.Clear();
				this.cmd.CommandText = command;
				this.cmd.ExecuteNonQuery();
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// "shop.order" gives `shop`.`order`; a name without dots gives `name`.
		/// </summary>
		public override string Quote(string str)
		{
			var arr = str.Split('.');
			var res = "";
			foreach (string s in arr)
			{
				res += string.Format("`{0}`.", s);
			}
			return res.TrimEnd('.');
		}

		public override string QuoteData(string str)
		{
			// The value is escaped with MySqlHelper.EscapeString and wrapped in double quotes;
			// null gives an empty quoted string, since string.Format prints a null argument as
			// empty.
			return string.Format("\"{0}\"", str == null ? null : MySqlHelper.EscapeString(str));
		}

	}
}
