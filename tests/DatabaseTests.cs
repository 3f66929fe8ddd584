/*
 * Tests drive the dialog for picking a database table against a live database server, once for
 * each kind of connection in Database.config. xUnit makes a new instance for each test, so the
 * constructor gives every test its own database, built from the subclass's Schema and filled with
 * two authors and one post, and Dispose drops it again. Subclasses supply everything that differs
 * between servers: the connection name the dialog lists, a plain ADO.NET connection for setup, the
 * table DDL, the qualified posts table name and the query that reads the generated view. Setup and
 * checks go through Run and Scalar, which open a fresh connection per call, while the tests work
 * the dialog's own controls through Apply.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LORDATIA.Database.Controls;
using LORDATIA.Database.Forms;
using LORDATIA.Database.Objects;
using LORDATIA.Database.Objects.Connections;
using LORDATIA.Shared.Model;
using MySql.Data.MySqlClient;
using Npgsql;
using Xunit;

namespace LORDATIA.Tests
{
    /// <summary>
    /// Add entity from database through SelectTableForm and its DataViewControl, once for each
    /// connection of Database.config. Each test makes its own database with an "authors" table
    /// and a "posts" table whose authorId points at it.
    /// </summary>
    public abstract class DatabaseTests : IDisposable
    {
        /// <summary>
        /// The "N" format has no hyphens, so the name is the prefix plus eight hex digits, such as
        /// lordatia_test_3f2a9c1b, which is a valid bare identifier when concatenated unquoted into
        /// CREATE and DROP DATABASE.
        /// </summary>
        protected readonly string database = "lordatia_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly SelectTableForm form = new SelectTableForm();

        protected abstract string ConnectionName { get; }
        /// <summary>
        /// A null db means a connection with no database chosen, which CREATE DATABASE and DROP
        /// DATABASE need because the test database does not exist yet or is about to go.
        /// </summary>
        protected abstract DbConnection ServerConnection(string db);
        protected abstract string[] Schema { get; }
        /// <summary>
        /// Written as the table combo shows it; tests call Replace("posts", ...) on it to address
        /// other tables with the same schema prefix.
        /// </summary>
        protected abstract string PostsTable { get; }

        protected DatabaseTests()
        {
            // Created from a connection without a database, since this database does not exist
            // before this statement.
            Run(null, "CREATE DATABASE " + database);
            // Statements run in array order, so authors must come before posts, whose foreign key
            // references it.
            foreach (string sql in Schema)
                Run(database, sql);
            // These INSERTs give no column list, so they depend on the column order in Schema:
            // authors (id, name) and posts (id, title, authorId).
            Run(database, "INSERT INTO authors VALUES (1, 'Ann'), (2, 'Bob')");
            // Post 1 points at author 2, so the view test later expects the author name Bob, not
            // Ann.
            Run(database, "INSERT INTO posts VALUES (1, 'Hello', 2)");
        }

        public void Dispose()
        {
            form.Dispose();
            // Only connections the dialog actually opened are reset and closed.
            foreach (Connection c in ConnectionFactory.GetConnections())
                if (c.IsOpened)
                {
                    c.Database = null;
                    c.Close();
                }
            // Pooled physical connections can stay attached to the test database after Close, so
            // both client pools are emptied before the database is dropped.
            NpgsqlConnection.ClearAllPools();
            MySqlConnection.ClearAllPools();
            Run(null, "DROP DATABASE " + database);
        }

        /// <summary>
        /// Returns the first column of the first row; the connection is disposed on leaving the
        /// using block, even when the command throws.
        /// </summary>
        protected object Scalar(string db, string sql)
        {
            using (DbConnection c = ServerConnection(db))
            {
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        protected void Run(string db, string sql)
        {
            using (DbConnection c = ServerConnection(db))
            {
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Looked up again on every access rather than cached, and read from the dialog by its
        /// control name.
        /// </summary>
        private DataViewControl View { get { return TestHelper.Field<DataViewControl>(form, "dataViewControl1"); } }

        /// <summary>
        /// Fetches a named child control of the DataViewControl, such as a combo box or button.
        /// </summary>
        private T Part<T>(string name)
        {
            return TestHelper.Field<T>(View, name);
        }

        /// <summary>
        /// Picks connection, database and the posts table as a user does, then Apply.
        /// </summary>
        private void ApplyPosts()
        {
            Apply(PostsTable);
        }

        private void Apply(string table)
        {
            // Shown first so the dialog's controls exist before their selections are set.
            form.Show();
            var connections = Part<ComboBox>("cmbConnection");
            // Single throws unless exactly one listed connection has this name, so a missing or
            // duplicated entry in Database.config fails here.
            connections.SelectedItem = connections.Items.Cast<Connection>().Single(c => c.Name == ConnectionName);
            // Connection, database and table are chosen in this order, as a user would, and each
            // combo must already list the value being selected.
            Part<ComboBox>("cmbDatabase").SelectedItem = database;
            var tables = Part<ComboBox>("cmbTable");
            tables.DroppedDown = false;
            // Table items are DatabaseTable objects, so they are matched on ToString, e.g. "posts"
            // or "public.posts".
            tables.SelectedItem = tables.Items.Cast<object>().Single(t => t.ToString() == table);
            Part<Button>("btnApply").PerformClick();
        }

        [Fact]
        public void ApplyListsFieldsOfTableAndReferencedTableAndViewRuns()
        {
            ApplyPosts();
            var grid = Part<DataGridView>("dataFields");
            var names = grid.Rows.Cast<DataGridViewRow>().Select(r => ((DatabaseField)r.DataBoundItem).Name).ToList();
            // The posts columns come first, followed by the referenced authors columns under the
            // "author." prefix taken from the foreign key.
            Assert.Equal(new[] { "id", "title", "authorId", "author.id", "author.name" }, names);
            Assert.True(TestHelper.Field<Button>(form, "btnOK").Enabled);
            Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells["clnToView"].Value));
            // Row 1 is "title"; unchecking it must drop that column from the generated view.
            grid.Rows[1].Cells["clnToView"].Value = false;

            Part<Button>("btnToView").PerformClick();
            var sql = Part<RichTextBox>("txtSql");
            Assert.StartsWith("CREATE OR REPLACE VIEW", sql.Text);
            Assert.DoesNotContain("title", sql.Text);
            Assert.Equal(Color.Green, sql.ForeColor);

            // Creates the view in the test database, then reads it back through the subclass's
            // ViewQuery.
            TestHelper.AnsweringMessageBoxes(() => { Part<Button>("btnIntoDatabase").PerformClick(); return 0; });
            // Post 1 has authorId 2, so the joined author.name column must be Bob.
            Assert.Equal("Bob", Scalar(database, ViewQuery));
        }

        protected abstract string ViewQuery { get; }

        protected abstract Connection NewConnection(string password);

        [Fact]
        public void ReferencedTablesForeignKeyAndDoubleColumnsMakeAnEntity()
        {
            // DOUBLE PRECISION and CHAR(2) check type mapping, and post_id references posts, which
            // in turn references authors.
            Run(database, "CREATE TABLE reviews (id INT PRIMARY KEY, score DOUBLE PRECISION, grade CHAR(2), post_id INT NOT NULL REFERENCES posts(id))");
            // On PostgreSQL the name becomes "public.reviews"; on MariaDB it is just "reviews".
            TestHelper.AnsweringMessageBoxes(() => { Apply(PostsTable.Replace("posts", "reviews")); return 0; });

            Entity entity = ((DatabaseTable)Part<ComboBox>("cmbTable").SelectedItem).GenerateEntity();
            // A DOUBLE PRECISION column maps to TYPE_FLOAT.
            Assert.Equal(EFieldType.TYPE_FLOAT, entity.Attributes.Single(a => a.Name == "score").FieldType);
            // The foreign key to table posts yields the entity name Post.
            Assert.Equal("Post", entity.Attributes.Single(a => a.Name == "post_id").ForeignKey);
            // Columns pulled through the join from the referenced table, such as post_id.authorId,
            // carry no foreign key of their own.
            Assert.Null(entity.Attributes.Single(a => a.Name == "post_id.authorId").ForeignKey);
        }

        [Fact]
        public void ConnectionTakesSettingsChangedBeforeItOpensAndQuotesLiterals()
        {
            // The wrong password must make the first Open report failure instead of throwing out
            // of the test.
            Connection connection = NewConnection("wrong");
            Assert.False(TestHelper.AnsweringMessageBoxes(() => connection.Open()));
            // The corrected password is set after the failed attempt; the following database
            // selection must connect with it.
            connection.Password = "lordatia";
            TestHelper.AnsweringMessageBoxes(() => connection.Database = database);
            try
            {
                // PostgreSQL lists tables with a "public." prefix, which is stripped so both
                // servers compare against the same names.
                Assert.Equal(new[] { "authors", "posts" }, connection.GetTables().Select(t => t.Name.Replace("public.", "")));
                // The literal holds double quotes, a backslash and a single quote; QuoteData must
                // escape all of them so the value comes back unchanged from SELECT.
                const string literal = "say \"hi\" \\ 'x'";
                using (var reader = connection.ExecuteReader("SELECT " + connection.QuoteData(literal)))
                {
                    reader.Read();
                    Assert.Equal(literal, reader.GetString(0));
                }
            }
            finally
            {
                // Closed in finally so a failed assertion still leaves no open session on the test
                // database.
                connection.Close();
            }
        }

        [Fact]
        public void ForeignKeyNotEndingInIdGetsItsJoin()
        {
            // The column is author_id, ending in "_id" rather than "Id", and the generated view
            // must still join authors for it.
            Run(database, "CREATE TABLE invoices (id INT PRIMARY KEY, author_id INT NOT NULL REFERENCES authors(id))");
            Apply(PostsTable.Replace("posts", "invoices"));
            Part<Button>("btnToView").PerformClick();
            var sql = Part<RichTextBox>("txtSql");
            Assert.Contains("JOIN", sql.Text);
            Assert.Equal(Color.Green, sql.ForeColor);
        }

        [Fact]
        public void EntityFollowsGenerateEntityRules()
        {
            ApplyPosts();
            var grid = Part<DataGridView>("dataFields");
            // Moves the grid's current cell to row 1 before the entity is read from the form.
            grid.CurrentCell = grid.Rows[1].Cells[1];
            Entity entity = form.Entity;

            // Worked example: table "posts" gives entity Post and view getPosts.
            Assert.Equal("Post", entity.Name);
            Assert.Equal("posts", entity.Table);
            Assert.Equal("getPosts", entity.View);
            var id = entity.Attributes.Single(a => a.Name == "id");
            Assert.True(id.Key);
            Assert.Equal(ENullableType.No, id.Nullable);
            Assert.Equal(EFieldType.TYPE_INTEGER, id.FieldType);
            var title = entity.Attributes.Single(a => a.Name == "title");
            Assert.Equal(EFieldType.TYPE_STRING, title.FieldType);
            // The maximum comes from title VARCHAR(200).
            Assert.Equal(200, title.MaxValue);
            // NOT NULL columns that are not the key get CheckEmpty, while the key id gets No.
            Assert.Equal(ENullableType.CheckEmpty, title.Nullable);
            var author = entity.Attributes.Single(a => a.Name == "authorId");
            // For authorId the expected DbName is "author", the same prefix the field grid uses
            // for the joined columns.
            Assert.Equal("author", author.DbName);
            Assert.Equal("Author", author.ForeignKey);
            Assert.False(author.Key);
            Assert.Equal(ENullableType.CheckEmpty, author.Nullable);
        }
    }

    public class MariaDbTests : DatabaseTests
    {
        protected override string ConnectionName { get { return "MariaDB"; } }
        protected override string PostsTable { get { return "posts"; } }
        /// <summary>
        /// The column name contains a dot, so it is quoted with backticks.
        /// </summary>
        protected override string ViewQuery { get { return "SELECT `author.name` FROM getPosts"; } }

        protected override Connection NewConnection(string password)
        {
            return Connection.CreateConnection<MyConnection>("new", "lordatia", password, "127.0.0.1", "3306", "");
        }

        protected override DbConnection ServerConnection(string db)
        {
            // With db null no Database entry is added, so setup connects to the server alone.
            return new MySqlConnection("Server=127.0.0.1;Port=3306;User Id=lordatia;Password=lordatia;" + (db == null ? "" : "Database=" + db));
        }

        protected override string[] Schema
        {
            get
            {
                return new[]
                {
                    "CREATE TABLE authors (id INT NOT NULL PRIMARY KEY, name VARCHAR(100) NOT NULL)",
                    "CREATE TABLE posts (id INT NOT NULL PRIMARY KEY, title VARCHAR(200) NOT NULL, authorId INT NOT NULL, FOREIGN KEY (authorId) REFERENCES authors(id))"
                };
            }
        }

        /// <summary>
        /// Loads Database.config with these connections, runs the test, then puts the file back.
        /// </summary>
        private static void WithConnections(string connections, Action test)
        {
            // Each WithConnections call overwrites the real Database.config in the test output
            // directory; the saved text is restored in finally.
            string config = AppDomain.CurrentDomain.BaseDirectory + "/Database.config";
            string saved = File.ReadAllText(config);
            try
            {
                // The connections are wrapped in two nested Connections elements.
                File.WriteAllText(config, "<Connections><Connections>" + connections + "</Connections></Connections>");
                TestHelper.AnsweringMessageBoxes(() => { ConnectionFactory.LoadConnectionsConfiguration(); return 0; });
                test();
            }
            finally
            {
                File.WriteAllText(config, saved);
                // Reloaded after restoring so later tests see the original connections again.
                ConnectionFactory.LoadConnectionsConfiguration();
            }
        }

        [Fact]
        public void ConfigConnectionWithADatabaseLoadsAndOpensOnIt()
        {
            // The connection names its own database, so GetTables works without one being chosen
            // in the dialog.
            WithConnections("<MyConnection><Name>withdb</Name><User>lordatia</User><Server>127.0.0.1</Server><Port>3306</Port><Password>lordatia</Password><Database>" + database + "</Database></MyConnection>", () =>
            {
                Connection connection = ConnectionFactory.GetConnection("withdb");
                Assert.Equal(new[] { "authors", "posts" }, connection.GetTables().Select(t => t.Name));
                connection.Close();
            });
        }

        [Fact]
        public void RefusedConnectionOffersTheListAgainOrReachesError()
        {
            // Port 1 is used so that no server accepts the connection; {0} takes each connection's
            // name.
            const string refused = "<MyConnection><Name>{0}</Name><User>lordatia</User><Server>127.0.0.1</Server><Port>1</Port><Password>x</Password></MyConnection>";
            // Runs once with two refused connections and once with one.
            foreach (int count in new[] { 2, 1 })
            {
                var items = Enumerable.Range(1, count).Select(i => string.Format(refused, "down" + i));
                WithConnections(string.Concat(items), () =>
                {
                    using (var dialog = new SelectTableForm())
                    {
                        dialog.Show();
                        var control = TestHelper.Field<DataViewControl>(dialog, "dataViewControl1");
                        var connections = TestHelper.Field<ComboBox>(control, "cmbConnection");
                        // Selects the last entry: index 1 when there are two, index 0 when there
                        // is one.
                        connections.SelectedIndex = count - 1;

                        Assert.Equal(count, connections.Items.Count);
                        // The error text is expected only in the single-connection case; with two,
                        // the list is offered again instead.
                        Assert.Equal(count == 1, TestHelper.Field<RichTextBox>(control, "txtDescription").Text == "Couldn't connect to database!");
                        Assert.Empty(TestHelper.Field<ComboBox>(control, "cmbDatabase").Items);
                        Assert.False(TestHelper.Field<Button>(dialog, "btnOK").Enabled);
                    }
                });
            }
        }
    }

    public class PostgreSqlTests : DatabaseTests
    {
        protected override string ConnectionName { get { return "PostgreSQL"; } }
        protected override string PostsTable { get { return "public.posts"; } }
        /// <summary>
        /// Both names are quoted because PostgreSQL folds unquoted identifiers to lower case and
        /// "author.name" contains a dot.
        /// </summary>
        protected override string ViewQuery { get { return "SELECT \"author.name\" FROM \"getPosts\""; } }

        protected override Connection NewConnection(string password)
        {
            return Connection.CreateConnection<PgConnection>("new", "lordatia", password, "127.0.0.1", "5432", "");
        }

        protected override DbConnection ServerConnection(string db)
        {
            // Npgsql always connects to some database, so setup uses the one named lordatia when
            // db is null, which is not the database being created or dropped.
            return new NpgsqlConnection("Server=127.0.0.1;Port=5432;User Id=lordatia;Password=lordatia;Database=" + (db ?? "lordatia"));
        }

        protected override string[] Schema
        {
            get
            {
                return new[]
                {
                    "CREATE TABLE authors (id int4 PRIMARY KEY, name varchar(100) NOT NULL)",
                    "CREATE TABLE posts (id int4 PRIMARY KEY, title varchar(200) NOT NULL, \"authorId\" int4 NOT NULL REFERENCES authors(id))"
                };
            }
        }
    }
}
