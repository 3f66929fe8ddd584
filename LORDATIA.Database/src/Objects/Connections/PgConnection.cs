/*
 * Implements Connection for PostgreSQL through Npgsql and reads metadata from the pg_catalog
 * tables. Each object keeps one NpgsqlConnection and one NpgsqlCommand and reuses them for every
 * query, so each method overwrites the command text and, where it binds parameters, clears them
 * first. Open builds both objects again after Close has dropped them and refreshes the connection
 * string before opening; Reconnect and SetDatabase both go through Close and Open. GetTables,
 * GetFields and GetReferencedTables feed DatabaseTable, and GenerateView turns such a table and
 * its loaded relations into a CREATE OR REPLACE VIEW statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Npgsql;
using System.Xml.Serialization;
using System.Windows.Forms;
using LORDATIA.Shared.Helpers;

namespace LORDATIA.Database.Objects.Connections
{
    [XmlRoot("PgConnection")]
    [XmlInclude(typeof(Connection))]
    public class PgConnection : Connection
    {
        #region private members

        /// <summary>
        /// Null until the constructor or Open creates it, and null again after Close; IsOpened and
        /// Reconnect treat null as closed.
        /// </summary>
        private NpgsqlConnection connection;
        /// <summary>
        /// Every query method uses this command and assumes an open connection, because after Close
        /// it is null until Open runs.
        /// </summary>
        private NpgsqlCommand cmd = new NpgsqlCommand();

        #endregion private members

        [XmlIgnore()]
        public override bool IsOpened
        {
            get
            {
                if (connection == null)
                {
                    return false;
                }

                return connection.State == System.Data.ConnectionState.Open;
            }
        }

        protected PgConnection()
        {
        }

        public PgConnection(string name, string user, string password, string server, string port, string description)
            : base(name, user, password, server, port, description)
        {
            // The base constructor leaves database null, so the Database part of this string is
            // empty; Open rewrites the connection string before it opens.
            connection = new NpgsqlConnection(string.Format("Server={0};Port={1};User Id={2};Password={3};Database={4};", server, port, user, password, database));
            cmd.Connection = connection;
        }
        public override string GetConnectionString()
        {
            return string.Format("Server={0};Port={1};User Id={2};Password={3};Database={4};", server, port, user, password, database);
        }


        public override void Close()
        {
            // Only an open connection is torn down, and both objects are then set to null so the
            // next Open creates fresh ones.
            if (connection != null && connection.State == System.Data.ConnectionState.Open)
            {
                connection.Close();
                cmd.Dispose();
                connection.Dispose();
                connection = null;
                cmd = null;
            }
        }

        public override void Reconnect()
        {
            if (connection == null)
            {
                return;
            }

            // A closed or never-opened connection is left alone, and the next Open picks up the
            // changed settings.
            if (connection.State == System.Data.ConnectionState.Open)
            {
                Close();
                Open();
            }
        }

        public override bool Open()
        {
            try
            {
                if (connection == null)
                {
                    connection = new NpgsqlConnection(string.Format("Server={0};Port={1};User Id={2};Password={3};Database={4};", server, port, user, password, database));
                    cmd = new NpgsqlCommand();
                    cmd.Connection = connection;
                }

                if (connection.State != System.Data.ConnectionState.Open)
                {
                    // A connection that is not open takes the settings changed since it was built.
                    connection.ConnectionString = GetConnectionString();
                    connection.Open();
                }
            }
            catch (Exception e)
            {
                // Any failure is shown in a message box and reported as false instead of being
                // thrown.
                MessageBox.Show(e.ToString());
                return false;
            }

            return true;
        }

        protected override void SetDatabase(string db)
        {
            // A null or empty name falls back to the Database of the default PostgreSQL connection
            // in DefaultConnections.
            if (string.IsNullOrEmpty(db))
            {
                database = DefaultConnections.DefaultPgSQLConnection.Database;
            }
            else
            {
                database = db;
            }

            // Close then Open applies the new database; Open recreates the connection that Close
            // dropped, so after this call the connection is open unless Open failed.
            Close();
            Open();
        }


        public override string[] GetDatabases()
        {
            List<string> result = new List<string>();

            cmd.CommandText = "SELECT datname FROM pg_database WHERE datallowconn=true";
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add(reader.GetString(0));
                }
            }
            return result.ToArray();
        }

        public override DatabaseTable[] GetTables()
        {
            List<DatabaseTable> result = new List<DatabaseTable>();

            // The inner join on pg_index limits the list to ordinary tables (relkind 'r') outside
            // pg_catalog that have at least one index, and DISTINCT collapses the
            // one-row-per-index result to one row per table. The name is schema-qualified, as in
            // public.book, and the oid becomes the table id that GetFields later parses.
            cmd.CommandText = "SELECT DISTINCT n.nspname || '.' || c.relname AS tablename, c.oid" +
                              " FROM pg_index i" +
                              " INNER JOIN pg_class c ON i.indrelid = c.oid " +
                              " INNER JOIN pg_class ic ON i.indexrelid = ic.oid " +
                              " INNER JOIN pg_namespace n ON c.relnamespace = n.oid" +
                              " WHERE c.relkind = 'r'" +
                              " AND nspname != 'pg_catalog'" +
                              " ORDER BY tablename";

            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add(new DatabaseTable(reader.GetString(0), reader.GetValue(1).ToString(), this, false));
                }
            }

            return result.ToArray();
        }

        public override DatabaseField[] GetFields(string tableId)
        {
            List<DatabaseField> result = new List<DatabaseField>();

            // Returns one row per live user column (attnum > 0, not dropped), in column order. For
            // types such as varchar, atttypmod holds the declared length plus 4, so varchar(50)
            // gives 54 - 4 = 50, while a type without a modifier has -1 and gives -5. The left
            // joins on pg_index and pg_constraint can return a column once for each matching index
            // or foreign key, and LoadFields collapses these rows by column number.
            cmd.CommandText = @"SELECT attname AS name
                                , attnum AS index
                                , COALESCE( i.indisprimary, false ) AS primary
                                , COALESCE( i.indisunique, false ) AS unique
                                , ( CASE WHEN(cn.conkey IS NULL) THEN FALSE ELSE TRUE END) as foreign
                                , typname AS type
                                , atttypmod-4 as length
                                , attnotnull AS notnull
                                , pg_get_expr(d.adbin, d.adrelid) AS defval
                                , ds.description
                            FROM pg_attribute a 	
                                INNER JOIN pg_class c ON a.attrelid = c.oid
                                INNER JOIN pg_type t ON a.atttypid = t.oid
                                LEFT OUTER JOIN pg_attrdef d ON d.adrelid = c.oid
                                	AND d.adnum = a.attnum
                                LEFT OUTER JOIN pg_description ds ON ds.objoid = c.oid
                                	AND ds.objsubid = a.attnum 			
                                LEFT OUTER JOIN pg_index i ON 	
                                	i.indrelid = c.oid 	
                                	AND attnum  = ANY (i.indkey::""int4""[])
                                LEFT OUTER JOIN pg_constraint cn ON 
                                	c.oid = cn.conrelid 
                                	AND attnum = ANY (cn.conkey)
                                	AND cn.contype = 'f'
                            WHERE attnum > 0 
                            	AND attisdropped <> 't' 
                                AND c.oid = @table
                            ORDER BY a.attnum;";

            // The shared command may still carry parameters from an earlier query, so they are
            // cleared before the table oid is bound; Int64.Parse throws on an id that is not
            // numeric.
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new NpgsqlParameter("@table", Int64.Parse(tableId)));

            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // defval and description can be database NULL, and GetValue(...).ToString()
                    // turns DBNull into an empty string.
                    result.Add(new DatabaseField(reader.GetInt16(reader.GetOrdinal("index")),
                                                reader.GetString(reader.GetOrdinal("name")),
                                                reader.GetString(reader.GetOrdinal("type")),
                                                reader.GetInt32(reader.GetOrdinal("length")),
                                                reader.GetBoolean(reader.GetOrdinal("notnull")),
                                                reader.GetBoolean(reader.GetOrdinal("primary")),
                                                reader.GetBoolean(reader.GetOrdinal("unique")),
                                                reader.GetBoolean(reader.GetOrdinal("foreign")),
                                                reader.GetValue(reader.GetOrdinal("defval")).ToString(),
                                                reader.GetValue(reader.GetOrdinal("description")).ToString()));
                }
            }

            return result.ToArray();
        }

        public override DatabaseTable[] GetReferencedTables(string tableId)
        {
            List<DatabaseTable> result = new List<DatabaseTable>();

            // Lists each table that a foreign key of the given table points to, using only the
            // first column of each key: conkey[1] is the column in the given table and confkey[1]
            // the column in the referenced table, since PostgreSQL arrays start at 1. As in
            // GetTables, a referenced table appears only if it has an index, and DISTINCT removes
            // the rows repeated per index.
            cmd.CommandText = @"SELECT DISTINCT n.nspname || '.' || c.relname AS tablename 
                                 , c.oid 
                                 , conkey[1] 
                                 , confkey[1]
                            FROM pg_index i
	                            INNER JOIN pg_class c ON i.indrelid = c.oid
	                            INNER JOIN pg_class ic ON i.indexrelid = ic.oid
	                            INNER JOIN pg_namespace n ON c.relnamespace = n.oid
	                            INNER JOIN (
		                            SELECT confrelid
			                            , conkey
			                            , confkey
			                        FROM pg_constraint c 
			                            INNER JOIN pg_class t ON t.oid = c.conrelid
			                        WHERE c.contype = 'f'
				                        AND t.oid = @tableId
	                            ) s ON 
		                            c.oid = s.confrelid
                            WHERE c.relkind = 'r'
	                            AND nspname != 'pg_catalog'";

            cmd.Parameters.Clear();
            cmd.Parameters.Add(new NpgsqlParameter("tableId", Int64.Parse(tableId)));

            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Fields are loaded after the reader is closed (GetAllFields and the view
                    // need the referenced table's columns), since LoadFields runs another query
                    // on the same command.
                    var table = new DatabaseTable(
                        reader.GetString(0),
                        reader.GetValue(1).ToString(),
                        this, false);

                    // ReferencedFieldIndex is the given table's own column number and becomes the
                    // relation's key in LoadReferences; InnerFieldIndex points into the referenced
                    // table's columns.
                    table.ReferencedFieldIndex = reader.GetInt16(2);
                    table.InnerFieldIndex = reader.GetInt16(3);
                    result.Add(table);
                }
            }

            foreach (DatabaseTable table in result)
            {
                table.LoadFields();
            }
            return result.ToArray();
        }

        public override IDataReader ExecuteReader(string command)
        {
            // The returned reader occupies the shared command and connection, so the caller must
            // dispose it before the next query on this object.
            cmd.CommandText = command;
            return cmd.ExecuteReader();
        }

        public override bool ExecuteNonQuery(string command)
        {
            // Any exception is swallowed and reported only as false, so the caller gets no error
            // detail.
            try
            {
                cmd.Parameters.Clear();
                cmd.CommandText = command;
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        #region generate

        #region View

        public override string Quote(string str)
        {
            // Each dot-separated part is quoted on its own with inner double quotes doubled, so
            // public.book becomes "public"."book".
            string[] elements = str.Split('.');

            string res = "";
            foreach (var el in elements)
            {
                res += string.Format("\"{0}\".", el.Replace("\"", "\"\""));
            }

            return res.TrimEnd('.');
        }

        public override string QuoteData(string str)
        {
            // Single quotes are doubled, so O'Brien becomes 'O''Brien', and a null string formats
            // as the empty literal ''.
            return string.Format("'{0}'", str == null ? null : str.Replace("'", "''"));
        }

        public override string GenerateView(DatabaseTable table)
        {
            string command = "CREATE OR REPLACE VIEW \"@view\" AS\nSELECT @fields FROM @tableName\n\t@joins@withDeleted";
            string filter = "";
            List<string> prefixes = new List<string>();
            var tableFields = new List<DatabaseField>(table.GetAllFields());

            var viewNameSplitted = table.Name.Split('.');
            string viewName = viewNameSplitted[viewNameSplitted.Length-1];
            // The last part of the table name is capitalized and prefixed, so public.book gives
            // the view name getBook; an empty last part makes Substring throw.
            viewName = viewName.Substring(0, 1).ToUpper() + viewName.Remove(0, 1);
            string view = "get" + viewName;
            string fields = "";
            string tableName = Quote(table.Name);
            string joins = "";

            foreach (var field in tableFields)
            {
                string f = field.Name;

                // An own column is qualified with the table name, as in
                // "public"."book"."statusId"; the first such column whose text contains statusId
                // sets a WHERE filter that excludes the value 3.
                if (!f.Contains("."))
                {
                    f = Quote(table.Name) + "." + Quote(f);
                    if (f.Contains("statusId") && string.IsNullOrEmpty(filter))
                    {
                        filter = string.Format("WHERE {0} != 3", f);
                    }
                }
                else
                {
                    // A related column named author.name becomes "author"."name" AS "author.name",
                    // with any public. prefix dropped from the alias. The first dot is at index 8,
                    // so Substring(1, 6) records author as a prefix in use.
                    f = Quote(f);
                    f = f + " AS \"" + field.Name.Replace("public.", "") + "\"";
                    prefixes.Add(f.Substring(1, f.IndexOf(".") - 2));
                }

                fields += string.Format("\t, {0}\n", f);
            }

            foreach (var rel in table.Relations.Values)
            {
                // A join is added only when the referencing column belongs to this table, one of
                // its related columns was selected (its prefix is in prefixes), and the referenced
                // column is loaded on the relation. LoadReferences must therefore have run on this
                // table first.
                if (table.Fields.ContainsKey(rel.ReferencedFieldIndex.Value) &&
                    prefixes.Contains(Inflector.GetInnerFieldPrefix(table.Fields[rel.ReferencedFieldIndex.Value].Name)) &&
                    rel.Fields.ContainsKey(rel.InnerFieldIndex.Value))
                {
                    var tableSplited = rel.Name.Split('.');
                    string innerTable = "";
                    // Nullable holds attnotnull here: a NOT NULL foreign key column gets INNER
                    // JOIN and a nullable one LEFT JOIN, which keeps rows without a reference.
                    string joinType = table.Fields[rel.ReferencedFieldIndex.Value].Nullable ? "INNER" : "LEFT";

                    foreach (var t in tableSplited)
                    {
                        innerTable += "\"" + t + "\".";
                    }

                    innerTable = innerTable.Substring(0, innerTable.Length - 1);

                    // The alias is the referencing column's prefix, the same prefix used in the
                    // selected column names, so authorId gives LEFT or INNER JOIN
                    // "public"."author" "author" ON "author"."id" = "public"."book"."authorId".
                    // The related column's name may already carry that prefix from GetAllFields,
                    // so only its last part is used.
                    string newAlias = Inflector.GetInnerFieldPrefix(table.Fields[rel.ReferencedFieldIndex.Value].Name);
                    var splited = rel.Fields[rel.InnerFieldIndex.Value].Name.Split('.');

                    string innerField = splited[splited.Length - 1];
                    string referencedField = Quote(table.Name + "." + table.Fields[rel.ReferencedFieldIndex.Value].Name);
                    joins += string.Format("{4} JOIN {0} \"{1}\" ON\n\t\t\"{1}\".\"{2}\" = {3}\n\t",
                        innerTable, newAlias, innerField, referencedField, joinType);
                }
            }

            // The placeholders are replaced in this order: view, fields, table, joins, filter. The
            // final TrimEnd removes the trailing tabs, newlines, spaces and commas left by empty
            // joins or an empty filter before the semicolon is added.
            command = command.Replace("@view", view);
            command = command.Replace("@fields", fields.TrimStart("\t, ".ToCharArray()));
            command = command.Replace("@tableName", tableName);
            command = command.Replace("@joins", joins);
            command = command.Replace("@withDeleted", filter);
            command = command.TrimEnd("\t\n ,".ToCharArray()) + ";";

            return command;
        }

        #endregion View

        #endregion generate
    }
}
