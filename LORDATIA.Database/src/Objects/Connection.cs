/*
 * Defines the common contract for a database connection: subclasses supply the connection string,
 * open and close, list databases, tables, columns and foreign-key targets, run commands, quote
 * names and values, and generate view SQL. The base class keeps the connection settings in
 * protected fields, and subclasses read those fields when they build their connection. Setting
 * User, Server, Port or Password calls Reconnect at once. Setting Database goes through the
 * subclass's SetDatabase instead, so each of these setters can reopen a live connection.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Data;

namespace LORDATIA.Database.Objects
{
    [XmlRoot]
    public abstract class Connection
    {
        #region private members

        protected string name;
        protected string description;
        protected string user;
        protected string password;
        protected string database;
        protected string port;
        protected string server;

        #endregion private members

        public abstract string GetConnectionString();
        public abstract bool Open();
        public abstract void Close();
        public abstract void Reconnect();

        /// <summary>
        /// The Database setter hands every value here, and only the subclass assigns the field, so
        /// it can substitute a default and reopen the connection.
        /// </summary>
        protected abstract void SetDatabase(string database);
        public abstract DatabaseTable[] GetTables();
        public abstract DatabaseField[] GetFields(string tableId);
        public abstract DatabaseTable[] GetReferencedTables(string tableId);

        public abstract string[] GetDatabases();
        public abstract IDataReader ExecuteReader(string command);
        public abstract bool ExecuteNonQuery(string command);

        public abstract string GenerateView(DatabaseTable table);

        /// <summary>
        /// Quote is for identifiers such as table and column names, and QuoteData is for literal
        /// values; each subclass picks the quoting syntax.
        /// </summary>
        public abstract string Quote(string str);
        public abstract string QuoteData(string str);

        #region properties

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public string Database
        {
            get
            {
                return database;
            }
            set
            {
                SetDatabase(value);
            }
        }

        public string User
        {
            get
            {
                return user;
            }
            // Each of these four setters stores the value before calling Reconnect, so a subclass
            // that reconnects from the fields uses the new value.
            set
            {
                user = value;
                Reconnect();
            }
        }

        public string Server
        {
            get
            {
                return server;
            }
            set
            {
                server = value;
                Reconnect();
            }
        }

        public string Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
                Reconnect();
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                Reconnect();
            }
        }

        /// <summary>
        /// The base class reports true, and subclasses that track a real connection override it;
        /// XmlIgnore keeps it out of serialized settings.
        /// </summary>
        [XmlIgnore()]
        public virtual bool IsOpened
        {
            get
            {
                return true;
            }
        }

        #endregion properties

        /// <summary>
        /// Activator picks T's constructor that takes six strings in this order; a T without such a
        /// constructor fails at runtime with MissingMethodException.
        /// </summary>
        public static Connection CreateConnection<T>(string name, string user, string password, string server, string port, string description) where T : Connection
        {
            return (T)Activator.CreateInstance(typeof(T), new object[] { name, user, password, server, port, description });
        }

        /// <summary>
        /// The database field is not set here and stays null until the Database property is
        /// assigned.
        /// </summary>
        protected Connection(string name, string user, string password, string server, string port, string description)
        {
            this.name = name;
            this.user = user;
            this.port = port;
            this.server = server;
            this.password = password;
            this.description = description;
        }

        protected Connection()
        {
        }

        public override string ToString()
        {
            return name;
        }
    }
}
