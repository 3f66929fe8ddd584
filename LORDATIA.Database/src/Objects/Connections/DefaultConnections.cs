/*
 * Default MySQL and PostgreSQL connection settings, kept as compile-time string constants in one
 * nested class per server type; ports are strings too.
 */
namespace LORDATIA.Database.Objects.Connections
{
    public class DefaultConnections
    {
        public class DefaultMySQLConnection
        {
            public const string Database = "information_schema";
            public const string Port = "3306";
            public const string Host = "localhost";
            public const string User = "root";
            public const string Password = "";
        }

        public class DefaultPgSQLConnection
        {
            /// <summary>
            /// template1 is built into every PostgreSQL install, as information_schema is in MySQL.
            /// </summary>
            public const string Database = "template1";
            public const string Port = "5432";
            public const string Host = "localhost";
            public const string User = "postgres";
            public const string Password = "";
        }
    }
}
