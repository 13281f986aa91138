/*
 * Works with a database through an OLE DB data source that Open creates from the subclass's
 * ConnectionString. Every provider call goes through Call, which turns an OleDbError into a
 * DbException holding one DbError. Source throws that same exception while the database is closed.
 * LoadSchema lists tables from the TABLES schema rowset, and OleDbTable.LoadSchema fills
 * OleDbColumn, OleDbIndex and OleDbForeignKey objects from the COLUMNS, INDEXES and FOREIGN_KEYS
 * rowsets. The tables and foreign keys then write SQL Compact statements from those objects, with
 * each column's type taken from OleDbTypes.ToSqlCe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Dallerex.Data.OleDb.Core;
using Dallerex.Data.SqlCe.Core;
using StandIn.OleDb;

namespace Dallerex.Data.OleDb
{
    /// <summary>
    /// A database reached through an OLE DB provider (Access, SQL Server); the schema is read
    /// from the provider's schema rowsets. Failures throw DbException.
    /// </summary>
    public abstract class OleDbDatabase : DbDatabase, IDisposable
    {
        /// <summary>
        /// Null while closed; IsOpen, Open, Close and Source all depend on this.
        /// </summary>
        private OleDbDataSource m_source;
        private ProductLicense m_license;

        public ProductLicense License
        {
            get { return m_license; }
            set { m_license = value; }
        }

        public bool IsOpen
        {
            get { return m_source != null; }
        }

        /// <summary>
        /// The provider and its properties, as OLE DB takes them.
        /// </summary>
        internal abstract string ConnectionString { get; }

        /// <summary>
        /// Opens the data source; nothing happens when it is open.
        /// </summary>
        public void Open()
        {
            // A second Open keeps the existing source rather than opening another.
            if (m_source == null)
                m_source = Call(delegate { return OleDbDataSource.Open(ConnectionString); });
        }

        public void Close()
        {
            if (m_source != null)
            {
                // Disposing and then clearing the field means a repeated Close does nothing, and a
                // later Open opens a fresh source.
                m_source.Dispose();
                m_source = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Has the provider create the database the connection string names.
        /// </summary>
        protected void CreateDatabase()
        {
            // Call needs a result, so the delegate returns 0, which is discarded.
            Call(delegate { OleDbDataSource.Create(ConnectionString); return 0; });
        }

        /// <summary>
        /// Reads the table list; tables already listed keep their objects.
        /// </summary>
        public override void LoadSchema()
        {
            // The list is built apart from m_tables, so m_tables stays as it was if GetSchema
            // throws. Tables no longer reported by the provider drop out of m_tables.
            List<DbTable> tables = new List<DbTable>();
            foreach (DataRow row in GetSchema("TABLES", null).Rows)
            {
                string strName = (string)row["TABLE_NAME"];
                // A DBNull TABLE_SCHEMA becomes null through "as string", and the OleDbTable
                // constructor turns that into "".
                tables.Add(m_tables[strName] ?? new OleDbTable(this, row["TABLE_SCHEMA"] as string, strName));
            }
            m_tables.Clear();
            m_tables.AddRange(tables);
        }

        internal DataTable GetSchema(string strRowset, string strTable)
        {
            // LoadSchema passes null for strTable and the table loaders pass a table name; either
            // way it goes to the source unchanged.
            return Call(delegate { return Source.GetSchema(strRowset, strTable); });
        }

        /// <summary>
        /// Every row of a query with positional '?' values.
        /// </summary>
        internal DataTable Select(string strSql, params object[] values)
        {
            return Call(delegate { return Source.Query(strSql, values); });
        }

        /// <summary>
        /// Runs a statement with positional '?' values; the count of rows changed.
        /// </summary>
        internal int Execute(string strSql, params object[] values)
        {
            return Call(delegate { return Source.Execute(strSql, values); });
        }

        internal int BeginTransaction()
        {
            return Call(delegate { return Source.BeginTransaction(); });
        }

        internal void Commit(int nTransaction)
        {
            Call(delegate { Source.Commit(nTransaction); return 0; });
        }

        private OleDbDataSource Source
        {
            get
            {
                // The unchecked cast lets the HRESULT 0x80004005 (E_FAIL), which is above
                // int.MaxValue, become a negative int.
                if (m_source == null)
                    throw new DbException(new DbError[] { new DbError(unchecked((int)0x80004005), 0, "The database is not open.", GetType().Name, new string[0]) });
                return m_source;
            }
        }

        /// <summary>
        /// Only OleDbError is translated; any other exception passes out unchanged.
        /// </summary>
        private static T Call<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (OleDbError e)
            {
                // The DbError copies the HRESULT, native error, message and source, with an empty
                // string array.
                throw new DbException(new DbError[] { new DbError(e.HResult, e.NativeError, e.Message, e.Source, new string[0]) });
            }
        }
    }

    public class OleDbTable : DbTable
    {
        internal OleDbTable(OleDbDatabase database, string strSchema, string strName)
            : base(database, strName)
        {
            m_strSchema = strSchema ?? "";
        }

        internal OleDbDatabase Database
        {
            get { return (OleDbDatabase)m_database; }
        }

        /// <summary>
        /// The table as SQL Compact would create it, of the types its columns map to.
        /// </summary>
        public override string CreateCommand
        {
            get
            {
                // With columns Id (int, not nullable) and Note (ntext), the result is "CREATE
                // TABLE <table> (<Id> int NOT NULL, <Note> ntext)". Nullability is the only
                // constraint written. The cast assumes every column is an OleDbColumn, which
                // LoadSchema ensures.
                StringBuilder sb = new StringBuilder("CREATE TABLE ").Append(GetSqlTableName()).Append(" (");
                for (int i = 0; i < m_columns.Count; i++)
                {
                    OleDbColumn column = (OleDbColumn)m_columns[i];
                    sb.Append(i > 0 ? ", " : "").Append(column.GetSqlColumnName()).Append(" ").Append(column.SqlCeType());
                    if (!column.IsNullable)
                        sb.Append(" NOT NULL");
                }
                return sb.Append(")").ToString();
            }
        }

        public override string DropCommand
        {
            get { return "DROP TABLE " + GetSqlTableName(); }
        }

        public override void Rename(string strNewName)
        {
            // The current and new names go in as the two positional values, and OnRenamed then
            // receives the new name.
            Database.Execute("sp_rename ?, ?", m_strName, strNewName);
            OnRenamed(strNewName);
        }

        /// <summary>
        /// Reads the columns, indexes (the primary key's among them) and foreign keys.
        /// </summary>
        public override void LoadSchema()
        {
            OleDbDatabase db = Database;
            // Everything is cleared first, so a repeated LoadSchema does not append duplicates.
            m_columns.Clear();
            m_indexes.Clear();
            m_foreignKeys.Clear();
            m_primaryKey = null;

            foreach (DataRow row in db.GetSchema("COLUMNS", m_strName).Rows)
            {
                m_columns.Add(new OleDbColumn(row));
            }

            OleDbIndex index = null;
            // The rowset gives one row per index column. A row whose INDEX_NAME equals the current
            // index's name adds a column to it; any other name starts a new index. This relies on
            // an index's rows arriving together.
            foreach (DataRow row in db.GetSchema("INDEXES", m_strName).Rows)
            {
                string strIndex = (string)row["INDEX_NAME"];
                if (index == null || index.Name != strIndex)
                {
                    index = new OleDbIndex(this, strIndex, (bool)row["PRIMARY_KEY"], (bool)row["UNIQUE"]);
                    m_indexes.Add(index);
                    if (index.IsPrimaryKey)
                        m_primaryKey = index;
                }
                // An integer COLLATION of 2 (descending in OLE DB) gives Descending; null or any
                // other value gives Ascending.
                index.Columns.Add(new SqlCeIndexColumn((string)row["COLUMN_NAME"],
                    row["COLLATION"] is int && (int)row["COLLATION"] == 2 ? SqlCeIndexCollation.Descending : SqlCeIndexCollation.Ascending));
            }
            // Key columns are found by name, and a name not among m_columns is skipped.
            if (m_primaryKey != null)
            {
                foreach (SqlCeIndexColumn key in ((OleDbIndex)m_primaryKey).Columns)
                {
                    OleDbColumn column = m_columns[key.Name] as OleDbColumn;
                    if (column != null)
                        column.SetKey();
                }
            }

            OleDbForeignKey fk = null;
            foreach (DataRow row in db.GetSchema("FOREIGN_KEYS", m_strName).Rows)
            {
                string strName = (string)row["FK_NAME"];
                if (fk == null || fk.Name != strName)
                {
                    string strRefTable = (string)row["PK_TABLE_NAME"];
                    // A referenced table is taken from db.Tables, or else a new object is made
                    // that is not added there. Its schema is loaded only when it has no columns. A
                    // self-reference finds this table with columns already read, so it does not
                    // reload.
                    OleDbTable refTable = db.Tables[strRefTable] as OleDbTable ?? new OleDbTable(db, row["PK_TABLE_SCHEMA"] as string, strRefTable);
                    if (refTable.Columns.Count == 0)
                        refTable.LoadSchema();
                    fk = new OleDbForeignKey(this, strName, refTable, DbForeignKey.ParseRule(row["UPDATE_RULE"] as string), DbForeignKey.ParseRule(row["DELETE_RULE"] as string));
                    m_foreignKeys.Add(fk);
                }
                // As with indexes, rows sharing FK_NAME are expected together. Columns and
                // RefColumns are added in step, so they pair by position.
                fk.Columns.Add(m_columns[(string)row["FK_COLUMN_NAME"]]);
                fk.RefColumns.Add(fk.RefTable.Columns[(string)row["PK_COLUMN_NAME"]]);
            }
        }
    }

    /// <summary>
    /// A column as the provider describes it, with the SQL Compact type its OLE DB type maps to.
    /// </summary>
    public class OleDbColumn : DbColumn
    {
        private bool m_bIsNullable;
        private bool m_bMapped;
        private int m_nDataType;
        private int m_nSeed;
        private int m_nIncrement;

        internal OleDbColumn(DataRow row)
        {
            m_strName = (string)row["COLUMN_NAME"];
            m_nOrdinal = (int)row["ORDINAL_POSITION"];
            m_nDataType = (int)row["DATA_TYPE"];
            m_bIsNullable = (bool)row["IS_NULLABLE"];
            // A null default becomes "".
            m_strDefault = row["COLUMN_DEFAULT"] as string ?? "";
            m_nPrecision = row.IsNull("NUMERIC_PRECISION") ? 0 : Convert.ToInt32(row["NUMERIC_PRECISION"]);
            m_nScale = row.IsNull("NUMERIC_SCALE") ? 0 : Convert.ToInt32(row["NUMERIC_SCALE"]);
            m_nIncrement = row.IsNull("AUTOINC_INCREMENT") ? 0 : Convert.ToInt32(row["AUTOINC_INCREMENT"]);
            m_nSeed = row.IsNull("AUTOINC_SEED") ? 0 : Convert.ToInt32(row["AUTOINC_SEED"]);
            // A column counts as identity exactly when the provider gives a nonzero
            // AUTOINC_INCREMENT.
            m_bIsIdentity = m_nIncrement != 0;

            int nLength = row.IsNull("CHARACTER_MAXIMUM_LENGTH") ? 0 : Convert.ToInt32(row["CHARACTER_MAXIMUM_LENGTH"]);
            // For DBTYPE_UI8, ToSqlCe overwrites precision and scale with 20 and 0 through ref.
            string strType = OleDbTypes.ToSqlCe(m_nDataType, ((int)row["COLUMN_FLAGS"] & OleDbTypes.IsLongFlag) != 0, nLength, ref m_nPrecision, ref m_nScale);
            m_bMapped = strType != null;
            // An unmapped type still gets ntext so the column stays usable, while IsMapped stays
            // false.
            m_type = SqlCeColumnType.FromName(strType ?? "ntext");
            // For example, DBTYPE_WSTR (130), length 50 and no long flag give nvarchar with size
            // 50. A null length reads as 0, which gives ntext and its FixedSize.
            m_nSize = m_type.NumArgs == 1 ? nLength : m_type.FixedSize;
        }

        internal bool IsNullable
        {
            get { return m_bIsNullable; }
        }

        internal int Precision
        {
            get { return m_nPrecision; }
        }

        internal int Scale
        {
            get { return m_nScale; }
        }

        internal int Seed
        {
            get { return m_nSeed; }
        }

        internal int Increment
        {
            get { return m_nIncrement; }
        }

        /// <summary>
        /// The OLE DB type code (DBTYPE_*) the provider gives.
        /// </summary>
        internal int DataType
        {
            get { return m_nDataType; }
        }

        /// <summary>
        /// False when SQL Compact has no type for the column's OLE DB type.
        /// </summary>
        internal bool IsMapped
        {
            get { return m_bMapped; }
        }

        /// <summary>
        /// The SQL Compact type the column becomes, as "nvarchar(50)".
        /// </summary>
        public string SqlCeType()
        {
            return FullSqlType;
        }

        internal void SetKey()
        {
            m_bIsKey = true;
        }
    }

    public class OleDbIndex : DbIndex
    {
        private bool m_bIsPrimaryKey;
        private bool m_bIsUnique;
        private List<SqlCeIndexColumn> m_columns = new List<SqlCeIndexColumn>();

        internal OleDbIndex(OleDbTable table, string strName, bool bIsPrimaryKey, bool bIsUnique)
        {
            m_table = table;
            m_strName = strName;
            m_bIsPrimaryKey = bIsPrimaryKey;
            // A primary key is treated as unique even when the provider reports UNIQUE false.
            m_bIsUnique = bIsUnique || bIsPrimaryKey;
        }

        internal bool IsPrimaryKey
        {
            get { return m_bIsPrimaryKey; }
        }

        internal bool IsUnique
        {
            get { return m_bIsUnique; }
        }

        internal List<SqlCeIndexColumn> Columns
        {
            get { return m_columns; }
        }
    }

    public class OleDbForeignKey : DbForeignKey
    {
        private List<DbColumn> m_columns = new List<DbColumn>();
        private List<DbColumn> m_refColumns = new List<DbColumn>();

        internal OleDbForeignKey(OleDbTable table, string strName, OleDbTable refTable, DbForeignKeyRule updateRule, DbForeignKeyRule deleteRule)
        {
            m_table = table;
            m_strName = strName;
            m_refTable = refTable;
            m_updateRule = updateRule;
            m_deleteRule = deleteRule;
        }

        internal List<DbColumn> Columns
        {
            get { return m_columns; }
        }

        internal List<DbColumn> RefColumns
        {
            get { return m_refColumns; }
        }

        public override string CreateCommand
        {
            get
            {
                // For example: "ALTER TABLE <t> ADD CONSTRAINT [name] FOREIGN KEY (<a>, <b>)
                // REFERENCES <r> (<x>, <y>) ON UPDATE … ON DELETE …". Columns pair with RefColumns
                // by position.
                return "ALTER TABLE " + m_table.GetSqlTableName() + " ADD CONSTRAINT [" + m_strName + "] FOREIGN KEY (" + Names(m_columns) +
                    ") REFERENCES " + m_refTable.GetSqlTableName() + " (" + Names(m_refColumns) + ") ON UPDATE " + RuleToString(m_updateRule) +
                    " ON DELETE " + RuleToString(m_deleteRule);
            }
        }

        public override string DropCommand
        {
            get { return "ALTER TABLE " + m_table.GetSqlTableName() + " DROP CONSTRAINT [" + m_strName + "]"; }
        }

        private static string Names(List<DbColumn> columns)
        {
            // Each column's SQL name is joined with ", "; an empty list gives "".
            return string.Join(", ", columns.ConvertAll(delegate(DbColumn c) { return c.GetSqlColumnName(); }).ToArray());
        }
    }
}
