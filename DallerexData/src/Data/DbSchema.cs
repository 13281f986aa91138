using System;
using System.Collections.Generic;
using System.Text;

namespace Dallerex.Data
{
    /// <summary>
    /// A named object of a database schema: table, column, index or key.
    /// </summary>
    public abstract class DbSchemaItem
    {
        protected string m_strName = "";
        protected string m_strSchema = "";
        private object m_userData;
        private int m_nUserInt;

        public string Name
        {
            get { return m_strName; }
        }

        /// <summary>
        /// Owner schema; empty for engines without schemas, as SQL Compact.
        /// </summary>
        public string Schema
        {
            get { return m_strSchema; }
        }

        /// <summary>
        /// Free slot for the caller's own data.
        /// </summary>
        public object UserData
        {
            get { return m_userData; }
            set { m_userData = value; }
        }

        public int UserInt
        {
            get { return m_nUserInt; }
            set { m_nUserInt = value; }
        }

        public override string ToString()
        {
            return m_strName;
        }
    }

    /// <summary>
    /// List of schema items that can also be searched by name, ignoring case as the engines do.
    /// </summary>
    public class DbSchemaItemList<T> : List<T> where T : DbSchemaItem
    {
        public T this[string strName]
        {
            get
            {
                int index = IndexOf(strName);
                return index == -1 ? null : this[index];
            }
        }

        public int IndexOf(string strName)
        {
            return FindIndex(delegate(T item) { return string.Equals(item.Name, strName, StringComparison.OrdinalIgnoreCase); });
        }

        public bool Contains(string strName)
        {
            return IndexOf(strName) != -1;
        }
    }

    /// <summary>
    /// Tables in name order, as LoadSchema reads them: the explorer groups them by first letter,
    /// one group for each run of names, so a table added at the end (a copy, a new table) must
    /// take its place in the order.
    /// </summary>
    public class DbTableList : DbSchemaItemList<DbTable>
    {
        public new void Add(DbTable table)
        {
            int index = FindIndex(delegate(DbTable item) { return string.Compare(item.Name, table.Name, StringComparison.OrdinalIgnoreCase) > 0; });
            Insert(index == -1 ? Count : index, table);
        }

        /// <summary>
        /// The tables given, each after the tables of the list that its foreign keys refer to
        /// (tables that refer to each other: the rest in their order).
        /// </summary>
        internal static List<DbTable> ParentsFirst(List<DbTable> tables)
        {
            List<DbTable> ordered = new List<DbTable>();
            while (ordered.Count < tables.Count)
            {
                int nOrdered = ordered.Count;
                foreach (DbTable table in tables)
                {
                    if (!ordered.Contains(table) && table.ForeignKeys.TrueForAll(delegate(DbForeignKey fk)
                        {
                            string strRef = fk.RefTable == null ? table.Name : fk.RefTable.Name;
                            return strRef == table.Name || ordered.Exists(delegate(DbTable t) { return t.Name == strRef; }) ||
                                !tables.Exists(delegate(DbTable t) { return t.Name == strRef; });
                        }))
                        ordered.Add(table);
                }
                if (ordered.Count == nOrdered)
                    ordered.AddRange(tables.FindAll(delegate(DbTable t) { return !ordered.Contains(t); }));
            }
            return ordered;
        }
    }

    /// <summary>
    /// The delimiters that enclose names in generated SQL.
    /// </summary>
    public enum ColumnDelimiter
    {
        DoubleQuote,
        SquareBrace
    }

    /// <summary>
    /// Options of an index range; the values are those of the OLE DB range flags.
    /// </summary>
    [Flags]
    public enum DbRangeOptions
    {
        Inclusive = 0,
        ExcludeStart = 1,
        ExcludeEnd = 2,
        ExcludeNulls = 4,
        Prefix = 8,
        Match = 16
    }

    /// <summary>
    /// OLE DB type codes of the columns.
    /// </summary>
    public enum OleDbType
    {
        SmallInt = 2,
        Integer = 3,
        Single = 4,
        Double = 5,
        Currency = 6,
        Boolean = 11,
        TinyInt = 17,
        BigInt = 20,
        Guid = 72,
        Binary = 128,
        WChar = 130,
        Numeric = 131,
        DBTimeStamp = 135,
        DbTimeStamp = 135
    }

    public enum DbForeignKeyRule
    {
        NoAction,
        Cascade,
        SetNull,
        SetDefault
    }

    public static class DbVersion
    {
        public const SqlCe.Core.SqlCeVersion Version20 = SqlCe.Core.SqlCeVersion.SqlCe20;
    }

    public class TableRenamedEventArgs : EventArgs
    {
        private string m_strNewName;

        public TableRenamedEventArgs(string strNewName)
        {
            m_strNewName = strNewName;
        }

        public string NewName
        {
            get { return m_strNewName; }
        }
    }

    /// <summary>
    /// A database and its list of tables.
    /// </summary>
    public abstract class DbDatabase
    {
        protected DbTableList m_tables = new DbTableList();
        private string m_strDefaultSchema = "";

        public DbTableList Tables
        {
            get { return m_tables; }
        }

        /// <summary>
        /// Schema whose tables are named without it in generated SQL.
        /// </summary>
        public string DefaultSchema
        {
            get { return m_strDefaultSchema; }
            set { m_strDefaultSchema = value; }
        }

        /// <summary>
        /// Loads the list of tables; each table loads its own schema.
        /// </summary>
        public abstract void LoadSchema();
    }

    public abstract class DbTable : DbSchemaItem
    {
        protected DbDatabase m_database;
        protected DbSchemaItemList<DbColumn> m_columns = new DbSchemaItemList<DbColumn>();
        protected DbSchemaItemList<DbIndex> m_indexes = new DbSchemaItemList<DbIndex>();
        protected DbSchemaItemList<DbIndex> m_uniqueConstraints = new DbSchemaItemList<DbIndex>();
        protected DbSchemaItemList<DbForeignKey> m_foreignKeys = new DbSchemaItemList<DbForeignKey>();
        protected DbIndex m_primaryKey;

        public event EventHandler<EventArgs> Dropped;
        public event EventHandler<TableRenamedEventArgs> Renamed;

        protected DbTable(DbDatabase database, string strName)
        {
            m_database = database;
            m_strName = strName;
        }

        public DbSchemaItemList<DbColumn> Columns
        {
            get { return m_columns; }
        }

        /// <summary>
        /// Indexes of the table, the primary key's included; unique constraints are listed apart.
        /// </summary>
        public DbSchemaItemList<DbIndex> Indexes
        {
            get { return m_indexes; }
        }

        public DbSchemaItemList<DbIndex> UniqueConstraints
        {
            get { return m_uniqueConstraints; }
        }

        public DbSchemaItemList<DbForeignKey> ForeignKeys
        {
            get { return m_foreignKeys; }
        }

        /// <summary>
        /// The primary key index, or null.
        /// </summary>
        public DbIndex PrimaryKey
        {
            get { return m_primaryKey; }
        }

        public abstract string CreateCommand { get; }

        public abstract string DropCommand { get; }

        public abstract void LoadSchema();

        public abstract void Rename(string strNewName);

        /// <summary>
        /// The bracketed name, qualified by its schema unless that is the database's default.
        /// </summary>
        public string GetSqlTableName()
        {
            StringBuilder sb = new StringBuilder();
            if (m_strSchema.Length > 0 && m_strSchema != m_database.DefaultSchema)
            {
                sb.Append("[").Append(m_strSchema).Append("].");
            }
            return sb.Append("[").Append(m_strName).Append("]").ToString();
        }

        public void OnDropped()
        {
            if (Dropped != null)
                Dropped(this, EventArgs.Empty);
        }

        protected void OnRenamed(string strNewName)
        {
            m_strName = strNewName;
            // The table moves to its place in the database's name order.
            if (m_database.Tables.Remove(this))
                m_database.Tables.Add(this);
            if (Renamed != null)
                Renamed(this, new TableRenamedEventArgs(strNewName));
        }
    }

    public abstract class DbColumn : DbSchemaItem
    {
        protected SqlCe.Core.SqlCeColumnType m_type;
        protected int m_nOrdinal;
        protected int m_nSize;
        protected int m_nPrecision;
        protected int m_nScale;
        protected bool m_bIsIdentity;
        protected bool m_bIsKey;
        protected string m_strDefault = "";

        public SqlCe.Core.SqlCeColumnType Type
        {
            get { return m_type; }
        }

        public int Ordinal
        {
            get { return m_nOrdinal; }
        }

        public int Size
        {
            get { return m_nSize; }
        }

        /// <summary>
        /// The default expression as declared, empty when the column has none.
        /// </summary>
        public string Default
        {
            get { return m_strDefault; }
            set { m_strDefault = value ?? ""; }
        }

        public bool IsIdentity
        {
            get { return m_bIsIdentity; }
        }

        /// <summary>
        /// True for a column of the primary key.
        /// </summary>
        public bool IsKey
        {
            get { return m_bIsKey; }
        }

        /// <summary>
        /// The type with its arguments, as "nvarchar(50)" or "numeric(18,2)".
        /// </summary>
        public string FullSqlType
        {
            get
            {
                switch (m_type.NumArgs)
                {
                    case 1: return m_type.SqlTypeName + "(" + m_nSize + ")";
                    case 2: return m_type.SqlTypeName + "(" + m_nPrecision + "," + m_nScale + ")";
                    default: return m_type.SqlTypeName;
                }
            }
        }

        public string GetSqlColumnName()
        {
            return "[" + m_strName + "]";
        }
    }

    public abstract class DbIndex : DbSchemaItem
    {
        protected DbTable m_table;

        public DbTable Table
        {
            get { return m_table; }
        }
    }

    public abstract class DbForeignKey : DbSchemaItem
    {
        protected DbTable m_table;
        protected DbTable m_refTable;
        protected DbForeignKeyRule m_updateRule;
        protected DbForeignKeyRule m_deleteRule;

        public DbTable Table
        {
            get { return m_table; }
        }

        public DbTable RefTable
        {
            get { return m_refTable; }
        }

        public DbForeignKeyRule UpdateRule
        {
            get { return m_updateRule; }
        }

        public DbForeignKeyRule DeleteRule
        {
            get { return m_deleteRule; }
        }

        public abstract string CreateCommand { get; }

        public abstract string DropCommand { get; }

        /// <summary>
        /// The rule as SQL writes it: NO ACTION, CASCADE, SET NULL or SET DEFAULT.
        /// </summary>
        public static string RuleToString(DbForeignKeyRule rule)
        {
            switch (rule)
            {
                case DbForeignKeyRule.Cascade: return "CASCADE";
                case DbForeignKeyRule.SetNull: return "SET NULL";
                case DbForeignKeyRule.SetDefault: return "SET DEFAULT";
                default: return "NO ACTION";
            }
        }

        internal static DbForeignKeyRule ParseRule(string strRule)
        {
            switch ((strRule ?? "").Trim().ToUpperInvariant())
            {
                case "CASCADE": return DbForeignKeyRule.Cascade;
                case "SET NULL": return DbForeignKeyRule.SetNull;
                case "SET DEFAULT": return DbForeignKeyRule.SetDefault;
                default: return DbForeignKeyRule.NoAction;
            }
        }
    }
}
