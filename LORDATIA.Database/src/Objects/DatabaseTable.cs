/*
 * Holds one table's columns, keyed by column number, and the tables its foreign keys point to,
 * keyed by the number of the referencing column; both are loaded through its Connection.
 * GetAllFields merges the table's own columns with the columns of its related tables, renamed to
 * prefix.column, and GenerateEntity turns that list into an Entity model. GenerateView hands the
 * table to the connection's view generator. LoadFields and LoadReferences must run before these
 * methods for relations to appear, and LoadTableFromControl rebuilds both collections from an
 * edited field list.
 */
using System;
using System.Collections.Generic;
using LORDATIA.Shared.Helpers;
using LORDATIA.Shared.Model;

namespace LORDATIA.Database.Objects
{
    /// <summary>
    /// Simple representation of database table
    /// </summary>
    public class DatabaseTable
    {
        #region private members

        private readonly string tableId;
        private readonly string name;

        private readonly Dictionary<int, DatabaseField> fields = new Dictionary<int, DatabaseField>();
        /// <summary>
        /// The key is the related table's ReferencedFieldIndex, which is this table's own
        /// foreign-key column, so there is at most one relation per column.
        /// </summary>
        private readonly Dictionary<int, DatabaseTable> relations = new Dictionary<int, DatabaseTable>();
        private readonly Connection connection;

        #endregion private members

        #region properties

        public Dictionary<int, DatabaseField> Fields
        {
            get
            {
                return fields;
            }
        }

        public Dictionary<int, DatabaseTable> Relations
        {
            get
            {
                return relations;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        #endregion properties

        /// <summary>
        /// Null for tables loaded directly; GetReferencedTables fills them on related tables, the
        /// first with the referencing table's column and the second with this table's column.
        /// </summary>
        public int? ReferencedFieldIndex = null;
        public int? InnerFieldIndex = null;

        public DatabaseTable(string name, string id, Connection conn, bool withFieldsLoad)
        {
            this.name = name;
            this.tableId = id;
            this.connection = conn;

            if (withFieldsLoad)
            {
                LoadFields();
            }
        }

        public void LoadFields()
        {
            // When the query returns a column more than once, only its first row is kept.
            var result = connection.GetFields(tableId);

            fields.Clear();

            foreach (var field in result)
            {
                if (!fields.ContainsKey(field.FieldId))
                {
                    fields.Add(field.FieldId, field);
                }
            }
        }

        public void LoadReferences()
        {
            relations.Clear();

            // GetReferencedTables has already loaded each related table's fields; Dictionary.Add
            // throws ArgumentException when two foreign keys start at the same column of this
            // table.
            var result = connection.GetReferencedTables(tableId);
            
            foreach (var table in result)
            {
                relations.Add(table.ReferencedFieldIndex.Value, table);
            }
        }

        public List<DatabaseField> GetAllFields()
        {
            List<DatabaseField> list = new List<DatabaseField>();

            foreach(var field in fields.Values)
            {
                list.Add(field);
            }

            foreach(var table in relations.Values)
            {
                // Finds the own column this relation hangs on; a relation whose column is not
                // among the loaded fields contributes nothing.
                IEnumerator<DatabaseField> field = fields.Values.GetEnumerator();
                DatabaseField f = null;
                bool exists = false;

                while (!exists && field.MoveNext())
                {
                    f = field.Current;
                    if (table.ReferencedFieldIndex == f.FieldId)
                    {
                        exists = true;
                    }
                }

                if (exists)
                {
                    // Removes an "Id" suffix from the column name: "authorId" becomes "author".
                    // "Id." is also removed from the middle of a name.
                    string prefix = Inflector.GetInnerFieldPrefix(f.Name);

                    foreach (var tableField in table.Fields.Values)
                    {
                        // This renames the related table's own field object; a field that already
                        // has the prefix keeps it, so a second call gives no "author.author.name".
                        if (!tableField.Name.StartsWith(prefix + "."))
                            tableField.Name = prefix + "." + tableField.Name;
                        list.Add(tableField);
                    }
                }
            }
            return list;
        }

        public static DatabaseTable LoadTableFromControl(DatabaseTable table, List<DatabaseField> fieldList)
        {
            // Loads fields and relations fresh from the database, then discards the loaded column
            // lists and keeps only the relation tables with their column indexes.
            table.LoadFields();
            table.LoadReferences();

            // The relations are copied so that the table's own dictionary can be cleared now and
            // refilled from the copy at the end.
            Dictionary<int, DatabaseTable> copyRelations = new Dictionary<int, DatabaseTable>();
            foreach (var pair in table.Relations)
            {
                copyRelations.Add(pair.Key, pair.Value);
            }

            foreach(var r in copyRelations.Values)
            {
                r.Fields.Clear();
            }

            table.Relations.Clear();
            table.fields.Clear();
            foreach (var field in fieldList)
            {
                // Names without a dot are this table's own columns; Add throws if the list holds
                // two such fields with the same FieldId.
                if (!field.Name.Contains("."))
                {
                    table.fields.Add(field.FieldId, field);
                }
            }

            foreach (var field in fieldList)
            {
                // A name such as author.name goes to the relation whose referencing column has the
                // prefix author (for example authorId) and is renamed back to name. Only the first
                // two dot-separated parts are used, and a field that matches no relation is
                // dropped.
                if (field.Name.Contains("."))
                {
                    var fieldNames = field.Name.Split('.');
                    foreach (var r in copyRelations.Values)
                    {
                        int fieldId = r.ReferencedFieldIndex.Value;

                        if (table.fields.ContainsKey(fieldId) && fieldNames[0].Equals(Inflector.GetInnerFieldPrefix(table.fields[r.ReferencedFieldIndex.Value].Name)))
                        {
                            field.Name = fieldNames[1];
                            r.fields.Add(field.FieldId, field);
                        }
                    }
                }
            }

            foreach(KeyValuePair<int, DatabaseTable> r in copyRelations)
            {
                table.relations.Add(r.Key, r.Value);
            }

            return table;
        }

        public Entity GenerateEntity()
        {
            Entity entity = new Entity();

            // Takes the name part after the schema (public.books gives books), capitalizes it to
            // Books and passes it to Inflector.Singularize.
            entity.Name = Inflector.Singularize((name.Split('.').Length != 1 ? name.Split('.')[1] : name).Substring(0, 1).ToUpper() + (name.Split('.').Length != 1 ? name.Split('.')[1] : name).Remove(0, 1));
            // Only the public schema is stripped, as the 7 characters of "public."; any other
            // schema name stays.
            entity.Table = name.StartsWith("public.") ? name.Substring(7) : name;
            entity.PackageName = "." + entity.Name;
            entity.View = "get" + Inflector.Pluralize(entity.Name);

            List<DatabaseField> fields = GetAllFields();

            foreach (var f in fields)
            {
                Shared.Model.Attribute stAttribute = new Shared.Model.Attribute();

                // A related table's field keeps its "prefix.column" name, even when it is a foreign
                // key of that table: its column number is not one of this table's relations.
                if (!f.ForeignKey || f.Name.Contains("."))
                {
                    stAttribute.DbName = f.Name;
                }
                else
                {
                    // The same prefix as the field list: "authorId" gives "author", "paidId" "paid".
                    stAttribute.DbName = Inflector.GetInnerFieldPrefix(f.Name);
                    // Throws KeyNotFoundException when a foreign key column has no entry in
                    // relations, for example after LoadReferences wasn't called.
                    string name = relations[f.FieldId].Name.Contains(".") ? relations[f.FieldId].Name.Split('.')[1] : relations[f.FieldId].Name;

                    // The related table's name without its schema is capitalized and singularized
                    // the same way as the entity name.
                    stAttribute.ForeignKey = Inflector.Singularize(name.Substring(0, 1).ToUpper() + name.Remove(0, 1));
                }

                stAttribute.Name = f.Name;
                stAttribute.Key = f.Key;
                stAttribute.FieldType = f.FieldType;
                stAttribute.ComplexType = f.ComplexType;

                // MaxValue is set only for positive lengths of string, integer or float columns,
                // so the -5 from an integer column leaves it unset.
                if (f.Max > 0)
                {
                    switch (f.FieldType)
                    {
                        case EFieldType.TYPE_STRING:
                        case EFieldType.TYPE_INTEGER:
                        case EFieldType.TYPE_FLOAT:
                            stAttribute.MaxValue = f.Max;
                            break;
                    }
                }

                stAttribute.Nullable = f.Nullable ? ENullableType.Yes : ENullableType.No;

                // A nullable foreign key or string is reported as CheckEmpty instead of Yes, and
                // a key is always reported as No whatever came before.
                if (f.ForeignKey && stAttribute.Nullable.Equals(ENullableType.Yes))
                {
                    stAttribute.Nullable = ENullableType.CheckEmpty;
                }

                if (stAttribute.FieldType == EFieldType.TYPE_STRING && stAttribute.Nullable == ENullableType.Yes)
                {
                    stAttribute.Nullable = ENullableType.CheckEmpty;
                }

                if (stAttribute.Key)
                {
                    stAttribute.Nullable = ENullableType.No;
                }

                entity.Attributes.Add(stAttribute);
            }

            return entity;
        }

        public string GenerateView()
        {
            // The SQL dialect belongs to the connection, and PgConnection expects this table's
            // fields and references to be loaded.
            return connection.GenerateView(this);
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// The id given at construction; for PostgreSQL it is the table's oid as text, which
        /// GetFields parses as a number.
        /// </summary>
        public string TableId
        {
            get
            {
                return tableId;
            }
        }
    }
}
