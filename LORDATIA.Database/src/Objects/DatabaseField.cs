/*
 * Holds the metadata of one column as read by a Connection: column number, name, length, null,
 * key, unique and foreign-key flags, default expression and comment. The constructor maps the
 * database type name onto EFieldType and sets ComplexType for arrays and hstore. The name is
 * writable because DatabaseTable rewrites it into prefix.column form for the columns of related
 * tables.
 */
using System;
using System.Windows.Forms;
using LORDATIA.Shared.Helpers;
using LORDATIA.Shared.Model;

namespace LORDATIA.Database.Objects
{
    public class DatabaseField
    {
        #region private members

        /// <summary>
        /// The column number (attnum for PostgreSQL), which DatabaseTable uses as the key of its
        /// Fields dictionary.
        /// </summary>
        private readonly int fieldId;
        private string name;
        private EFieldType type;
        /// <summary>
        /// The declared length, which is zero or negative when the type has none, as in -5 from
        /// PgConnection for an integer column.
        /// </summary>
        private int max;
        private bool nullable;
        private bool key;
        private bool unique;
        private string defaultValue;
        private bool foreignKey;
        private string description;
        /// <summary>
        /// Set only for TYPE_ARRAY columns, to int[], string[] or hstore; it stays null for every
        /// other type.
        /// </summary>
        public string ComplexType { get; set; }

        #endregion private members

        #region properties

        public int FieldId
        {
            get
            {
                return fieldId;
            }
        }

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

        public EFieldType FieldType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public int Max
        {
            get
            {
                return max;
            }
            set
            {
                max = value;
            }
        }

        public bool Nullable
        {
            get
            {
                return nullable;
            }
            set
            {
                nullable = value;
            }
        }

        public bool Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public bool Unique
        {
            get
            {
                return unique;
            }
            set
            {
                unique = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }

        public bool ForeignKey
        {
            get
            {
                return foreignKey;
            }
            set
            {
                foreignKey = value;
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

        #endregion properties

        /// <summary>
        /// type is the raw type name from the query, such as varchar; every other argument is
        /// stored as given.
        /// </summary>
        public DatabaseField(int fieldId, string name, string type, int max, bool nullable, bool key, bool unique, bool foreignKey, string defaultValue, string description)
        {
            this.fieldId = fieldId;
            this.name = name;
            this.max = max;
            this.nullable = nullable;
            this.key = key;
            this.unique = unique;
            this.foreignKey = foreignKey;
            this.defaultValue = defaultValue;
            this.description = description;

            // Matching is exact and case-sensitive on the type name, so varchar, int4 and float8
            // are recognised, while names such as numeric, date or uuid fall to the default
            // branch.
            switch (type)
            {
                case "text":
                case "varchar":
                case "char":
                case "bpchar":
                    // bpchar is the catalog name for char(n) columns.
                    this.type = EFieldType.TYPE_STRING;
                    return;

                case "int":
                case "int4":
                case "int8":
                case "int2":
                case "bigint":
                    this.type = EFieldType.TYPE_INTEGER;
                    return;

                case "timestamp":
                case "interval":
                    this.type = EFieldType.TYPE_TIME;
                    return;

                case "bool":
                case "tinyint":
                    this.type = EFieldType.TYPE_BOOLEAN;
                    return;

                case "float":
                case "float4":
                case "float8":
                case "double":
                case "double precision":
                    this.type = EFieldType.TYPE_FLOAT;
                    return;

                // PostgreSQL names array types with a leading underscore, so _int4 is int4[] and
                // _varchar is varchar[].
                case "_int4":
                    this.type = EFieldType.TYPE_ARRAY;
                    this.ComplexType = "int[]";
                    return;

                case "_varchar":
                    this.type = EFieldType.TYPE_ARRAY;
                    this.ComplexType = "string[]";
                    return;

                case "hstore":
                    this.type = EFieldType.TYPE_ARRAY;
                    this.ComplexType = "hstore";
                    return;

                // An unrecognised type only shows a message; FieldType stays at
                // default(EFieldType), the enum's zero value, and ComplexType stays null.
                default:
                    MessageBox.Show("Unknown type: " + type);
                    return;
            }
        }
    }
}
