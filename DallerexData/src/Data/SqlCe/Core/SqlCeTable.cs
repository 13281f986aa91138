using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Dallerex.Data.SqlCe.Core
{
    /// <summary>
    /// A table of a SQL Compact database. Its schema (columns, keys, indexes) is read from the
    /// INFORMATION_SCHEMA views by LoadSchema.
    /// </summary>
    public class SqlCeTable : DbTable
    {
        public SqlCeTable(SqlCeDatabase database, string strName)
            : base(database, strName)
        {
        }

        public SqlCeDatabase SqlCeDatabase
        {
            get { return (SqlCeDatabase)m_database; }
        }

        /// <summary>
        /// Setting the name changes only this object; Rename renames the table in the file.
        /// </summary>
        public new string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public override string CreateCommand
        {
            get
            {
                // This builds only the column definitions. Keys, unique constraints and indexes
                // come from their own commands.
                StringBuilder sb = new StringBuilder();
                sb.Append("CREATE TABLE ").Append(Quote(m_strName, ColumnDelimiter.DoubleQuote)).Append(" (");
                for (int i = 0; i < m_columns.Count; i++)
                {
                    // Each column goes on its own indented line: CREATE TABLE "T" (\r\n  col1,\r\n
                    // col2).
                    sb.Append(i > 0 ? ",\r\n  " : "\r\n  ");
                    sb.Append(((SqlCeColumn)m_columns[i]).Definition);
                }
                return sb.Append(")").ToString();
            }
        }

        public override string DropCommand
        {
            get { return "DROP TABLE " + Quote(m_strName, ColumnDelimiter.DoubleQuote); }
        }

        /// <summary>
        /// Opens the table's rows in storage order.
        /// </summary>
        public SqlCeRowset Open()
        {
            return Open(null);
        }

        /// <summary>
        /// Opens the table's rows in the order of an index (none when the name is empty); column
        /// 0 of the rowset is the bookmark.
        /// </summary>
        public SqlCeRowset Open(string strIndex)
        {
            SqlCeDatabase db = SqlCeDatabase;
            // An empty or null index name is sent as null, which opens the rows with no index.
            object[] results = db.Request("OpenTable", db.Handle, db.TransactionHandle, m_strName,
                string.IsNullOrEmpty(strIndex) ? null : strIndex);
            return new SqlCeRowset(db, results, true);
        }

        public override void Rename(string strNewName)
        {
            using (SqlCeCmd2 cmd = new SqlCeCmd2(SqlCeDatabase, "sp_rename ?, ?"))
            {
                // The two-argument sp_rename renames the table; the column form also passes the
                // kind.
                cmd.Parameters.Add(new SqlCe.SqlCeParameter(m_strName));
                cmd.Parameters.Add(new SqlCe.SqlCeParameter(strNewName));
                cmd.Execute();
            }
            // The object takes the new name only after sp_rename has succeeded.
            OnRenamed(strNewName);
        }

        /// <summary>
        /// Reads the columns, indexes, unique constraints, primary key and foreign keys.
        /// </summary>
        public override void LoadSchema()
        {
            SqlCeDatabase db = SqlCeDatabase;
            // Columns load first because the key flags and foreign-key lookups below find columns
            // by name.
            LoadColumns();

            // These are cleared so a second load rebuilds the lists rather than appending to them.
            m_indexes.Clear();
            m_uniqueConstraints.Clear();
            m_foreignKeys.Clear();
            m_primaryKey = null;

            // Unique constraints are backed by indexes and are listed in INDEXES too. These names
            // decide which list each index goes into.
            DataTable constraints = db.Select("SELECT CONSTRAINT_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE TABLE_NAME = ? AND CONSTRAINT_TYPE = ?", m_strName, "UNIQUE");
            HashSet<string> uniqueNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in constraints.Rows)
            {
                uniqueNames.Add(row[0].ToString());
            }

            // The order keeps each index's rows together and in key order. The loop starts a new
            // index whenever the name changes, so unsorted rows would split one index into
            // several.
            DataTable indexes = db.Select("SELECT * FROM INFORMATION_SCHEMA.INDEXES WHERE TABLE_NAME = ? ORDER BY INDEX_NAME, ORDINAL_POSITION", m_strName);
            SqlCeIndex index = null;
            foreach (DataRow row in indexes.Rows)
            {
                string strIndex = GetString(row, "INDEX_NAME");
                // Names are compared case-sensitively, as the view returns them.
                if (index == null || index.Name != strIndex)
                {
                    // The primary-key and unique flags are taken from the index's first row.
                    index = new SqlCeIndex(this, strIndex, GetBool(row, "PRIMARY_KEY"), GetBool(row, "UNIQUE"), uniqueNames.Contains(strIndex));
                    if (index.IsUniqueConstraint)
                    {
                        m_uniqueConstraints.Add(index);
                    }
                    else
                    {
                        m_indexes.Add(index);
                    }
                    // The primary key is also kept in one of the two lists above.
                    if (index.IsPrimaryKey)
                        m_primaryKey = index;
                }
                // A COLLATION of 2 is descending; 1, null or any other value is ascending.
                index.Columns.Add(new SqlCeIndexColumn(GetString(row, "COLUMN_NAME"),
                    GetInt(row, "COLLATION", 1) == 2 ? SqlCeIndexCollation.Descending : SqlCeIndexCollation.Ascending));
            }

            foreach (SqlCeColumn column in m_columns)
            {
                // A column is a key column when the primary key names it, ignoring case. With no
                // primary key, every column is cleared.
                column.SetKey(m_primaryKey != null && ((SqlCeIndex)m_primaryKey).Columns.Exists(
                    delegate(SqlCeIndexColumn c) { return string.Equals(c.Name, column.Name, StringComparison.OrdinalIgnoreCase); }));
            }

            DataTable fks = db.Select("SELECT * FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_TABLE_NAME = ?", m_strName);
            foreach (DataRow row in fks.Rows)
            {
                string strRefTable = GetString(row, "UNIQUE_CONSTRAINT_TABLE_NAME");
                // The referenced table comes from the database's list, or is a new object outside
                // that list when the list lacks it.
                SqlCeTable refTable = db.Tables[strRefTable] as SqlCeTable ?? new SqlCeTable(db, strRefTable);
                // Only its columns are loaded, and only when it has none yet, so a table already
                // loaded isn't read again.
                if (refTable.Columns.Count == 0)
                    refTable.LoadColumns();

                SqlCeForeignKey fk = new SqlCeForeignKey(this, GetString(row, "CONSTRAINT_NAME"), refTable,
                    DbForeignKey.ParseRule(GetString(row, "UPDATE_RULE")), DbForeignKey.ParseRule(GetString(row, "DELETE_RULE")));
                // The key's own columns are listed under its name. The referenced ones are listed
                // under the unique constraint it points to in the other table.
                AddKeyColumns(fk.Columns, this, fk.Name);
                AddKeyColumns(fk.RefColumns, refTable, GetString(row, "UNIQUE_CONSTRAINT_NAME"));
                if (fk.RefColumns.Count == 0)
                {
                    // A key that names no constraint of its own refers to the primary key.
                    foreach (DbColumn column in refTable.Columns)
                    {
                        if (column.IsKey)
                            fk.RefColumns.Add(column);
                    }
                }
                m_foreignKeys.Add(fk);
            }
        }

        /// <summary>
        /// Takes a dropped index, unique constraint or primary key out of the table's schema.
        /// </summary>
        internal void RemoveIndex(SqlCeIndex index)
        {
            // Both lists are tried; List.Remove does nothing on a list that doesn't hold the
            // index.
            m_indexes.Remove(index);
            m_uniqueConstraints.Remove(index);
            if (m_primaryKey == index)
            {
                m_primaryKey = null;
                // Dropping the primary key leaves no key column.
                foreach (SqlCeColumn column in m_columns)
                    column.SetKey(false);
            }
        }

        internal void LoadColumns()
        {
            DataTable columns = SqlCeDatabase.Select("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = ? ORDER BY ORDINAL_POSITION", m_strName);
            // The list is cleared after the query, so a query that throws leaves the old columns.
            m_columns.Clear();
            foreach (DataRow row in columns.Rows)
            {
                m_columns.Add(new SqlCeColumn(this, row));
            }
        }

        /// <summary>
        /// Adds the table's columns of a key constraint, in the key's order.
        /// </summary>
        private void AddKeyColumns(List<DbColumn> list, SqlCeTable table, string strConstraint)
        {
            // Filtering by table too keeps the columns of that one table, including on the
            // referenced side.
            DataTable keys = SqlCeDatabase.Select("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE CONSTRAINT_NAME = ? AND TABLE_NAME = ? ORDER BY ORDINAL_POSITION", strConstraint, table.m_strName);
            foreach (DataRow row in keys.Rows)
            {
                DbColumn column = table.Columns[row[0].ToString()];
                // A name the table doesn't have is skipped, so the list can be shorter than the
                // key.
                if (column != null)
                    list.Add(column);
            }
        }

        #region Helpers

        /// <summary>
        /// Encloses a name in the delimiters, doubling a closing delimiter inside it.
        /// </summary>
        internal static string Quote(string strName, ColumnDelimiter delimiter)
        {
            // For example, a]b gives [a]]b] and a"b gives "a""b". Any delimiter other than
            // SquareBrace gives double quotes.
            if (delimiter == ColumnDelimiter.SquareBrace)
                return "[" + strName.Replace("]", "]]") + "]";
            return "\"" + strName.Replace("\"", "\"\"") + "\"";
        }

        internal static string GetString(DataRow row, string strColumn)
        {
            // A column the view lacks, or a null value, gives "" and never null.
            if (!row.Table.Columns.Contains(strColumn) || row.IsNull(strColumn))
                return "";
            return row[strColumn].ToString();
        }

        internal static int GetInt(DataRow row, string strColumn, int nDefault)
        {
            if (!row.Table.Columns.Contains(strColumn) || row.IsNull(strColumn))
                return nDefault;
            // A value that isn't a number, or is out of int range, throws.
            return Convert.ToInt32(row[strColumn]);
        }

        /// <summary>
        /// A flag of a view: a bit, a number or the text YES/NO.
        /// </summary>
        internal static bool GetBool(DataRow row, string strColumn)
        {
            if (!row.Table.Columns.Contains(strColumn) || row.IsNull(strColumn))
                return false;
            object value = row[strColumn];
            // Text counts as true only for YES or TRUE, ignoring case, so "1" or any other text is
            // false. Other values go to Convert.ToBoolean.
            if (value is string)
                return string.Equals((string)value, "YES", StringComparison.OrdinalIgnoreCase) || string.Equals((string)value, "TRUE", StringComparison.OrdinalIgnoreCase);
            return Convert.ToBoolean(value);
        }

        #endregion
    }

    public enum SqlCeIndexCollation
    {
        /// <summary>
        /// The values are the COLLATION codes of the INDEXES view.
        /// </summary>
        Ascending = 1,
        Descending = 2
    }

    public class SqlCeIndexColumn : DbSchemaItem
    {
        private SqlCeIndexCollation m_collation;

        internal SqlCeIndexColumn(string strName, SqlCeIndexCollation collation)
        {
            m_strName = strName;
            m_collation = collation;
        }

        public SqlCeIndexCollation Collation
        {
            get { return m_collation; }
        }

        /// <summary>
        /// This changes only this object; the file is changed by the column's Rename.
        /// </summary>
        internal void Rename(string strNewName)
        {
            m_strName = strNewName;
        }
    }

    /// <summary>
    /// An index, a primary key or a unique constraint of a table.
    /// </summary>
    public class SqlCeIndex : DbIndex
    {
        private bool m_bIsPrimaryKey;
        private bool m_bIsUnique;
        private bool m_bIsUniqueConstraint;
        private List<SqlCeIndexColumn> m_columns = new List<SqlCeIndexColumn>();

        internal SqlCeIndex(SqlCeTable table, string strName, bool bIsPrimaryKey, bool bIsUnique, bool bIsUniqueConstraint)
        {
            m_table = table;
            m_strName = strName;
            m_bIsPrimaryKey = bIsPrimaryKey;
            // A primary key is always unique.
            m_bIsUnique = bIsUnique || bIsPrimaryKey;
            m_bIsUniqueConstraint = bIsUniqueConstraint;
        }

        public SqlCeTable SqlCeTable
        {
            get { return (SqlCeTable)m_table; }
        }

        public List<SqlCeIndexColumn> Columns
        {
            get { return m_columns; }
        }

        public bool IsPrimaryKey
        {
            get { return m_bIsPrimaryKey; }
        }

        public bool IsUnique
        {
            get { return m_bIsUnique; }
        }

        public bool IsUniqueConstraint
        {
            get { return m_bIsUniqueConstraint; }
        }

        public string CreateCommand
        {
            get { return GetCreateCommand(m_strName, ColumnDelimiter.DoubleQuote); }
        }

        /// <summary>
        /// A primary key or unique constraint is added to its table by ALTER TABLE; an index is
        /// created by CREATE INDEX with each column's order.
        /// </summary>
        public string GetCreateCommand(string strName, ColumnDelimiter delimiter)
        {
            StringBuilder sb = new StringBuilder();
            string strTable = SqlCeTable.Quote(m_table.Name, delimiter);
            // Constraints take no column order; only an index gets ASC or DESC on each column.
            bool bConstraint = m_bIsPrimaryKey || m_bIsUniqueConstraint;

            if (bConstraint)
            {
                sb.Append("ALTER TABLE ").Append(strTable).Append(" ADD CONSTRAINT ").Append(SqlCeTable.Quote(strName, delimiter));
                sb.Append(m_bIsPrimaryKey ? " PRIMARY KEY (" : " UNIQUE (");
            }
            else
            {
                // For example: CREATE UNIQUE INDEX "IX" ON "T" ("A" ASC, "B" DESC).
                sb.Append(m_bIsUnique ? "CREATE UNIQUE INDEX " : "CREATE INDEX ").Append(SqlCeTable.Quote(strName, delimiter));
                sb.Append(" ON ").Append(strTable).Append(" (");
            }

            for (int i = 0; i < m_columns.Count; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(SqlCeTable.Quote(m_columns[i].Name, delimiter));
                if (!bConstraint)
                    sb.Append(m_columns[i].Collation == SqlCeIndexCollation.Descending ? " DESC" : " ASC");
            }
            return sb.Append(")").ToString();
        }

        public string DropCommand
        {
            get
            {
                if (m_bIsPrimaryKey || m_bIsUniqueConstraint)
                    return "ALTER TABLE " + SqlCeTable.Quote(m_table.Name, ColumnDelimiter.DoubleQuote) + " DROP CONSTRAINT " + SqlCeTable.Quote(m_strName, ColumnDelimiter.DoubleQuote);
                // An index is dropped as "T"."IX", qualified by its table.
                return "DROP INDEX " + SqlCeTable.Quote(m_table.Name, ColumnDelimiter.DoubleQuote) + "." + SqlCeTable.Quote(m_strName, ColumnDelimiter.DoubleQuote);
            }
        }

        internal void RenameColumn(string strOldName, string strNewName)
        {
            foreach (SqlCeIndexColumn column in m_columns)
            {
                // Column names are matched ignoring case.
                if (string.Equals(column.Name, strOldName, StringComparison.OrdinalIgnoreCase))
                    column.Rename(strNewName);
            }
        }

        /// <summary>
        /// The name a key or unique constraint has in the file after the explorer dropped it and
        /// created it again under a new name.
        /// </summary>
        internal void SetName(string strNewName)
        {
            m_strName = strNewName;
        }

        /// <summary>
        /// SQL Compact can't rename an index, so it is dropped and created under the new name in one
        /// transaction: a name that is refused leaves the index as it was.
        /// </summary>
        public void Rename(string strNewName)
        {
            // The command is created before the transaction begins. Both are disposed whether or
            // not the rename succeeds.
            SqlCeCmd cmd = new SqlCeCmd(SqlCeTable.SqlCeDatabase, DropCommand);
            SqlCeTransaction tran = SqlCeTable.SqlCeDatabase.BeginTransaction();
            try
            {
                cmd.Execute();
                // The new name is passed in because m_strName still holds the old one until the
                // commit.
                cmd.CommandText = GetCreateCommand(strNewName, ColumnDelimiter.DoubleQuote);
                cmd.Execute();
                tran.Commit();
                // The name changes only after the commit. If either statement throws, the object
                // keeps its old name.
                m_strName = strNewName;
            }
            finally
            {
                tran.Dispose();
                cmd.Dispose();
            }
        }
    }

    public class SqlCeForeignKey : DbForeignKey
    {
        private List<DbColumn> m_columns = new List<DbColumn>();
        private List<DbColumn> m_refColumns = new List<DbColumn>();

        internal SqlCeForeignKey(SqlCeTable table, string strName, SqlCeTable refTable, DbForeignKeyRule updateRule, DbForeignKeyRule deleteRule)
        {
            m_table = table;
            m_strName = strName;
            m_refTable = refTable;
            m_updateRule = updateRule;
            m_deleteRule = deleteRule;
        }

        /// <summary>
        /// The key's columns in its table.
        /// </summary>
        public List<DbColumn> Columns
        {
            get { return m_columns; }
        }

        /// <summary>
        /// The referenced columns, paired with Columns by position.
        /// </summary>
        public List<DbColumn> RefColumns
        {
            get { return m_refColumns; }
        }

        public override string CreateCommand
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("ALTER TABLE ").Append(SqlCeTable.Quote(m_table.Name, ColumnDelimiter.DoubleQuote));
                sb.Append(" ADD CONSTRAINT ").Append(SqlCeTable.Quote(m_strName, ColumnDelimiter.DoubleQuote));
                // Columns and referenced columns are joined in list order, so the two lists must
                // pair by position.
                sb.Append(" FOREIGN KEY (").Append(JoinNames(m_columns));
                sb.Append(") REFERENCES ").Append(SqlCeTable.Quote(m_refTable.Name, ColumnDelimiter.DoubleQuote));
                sb.Append(" (").Append(JoinNames(m_refColumns)).Append(")");
                sb.Append(" ON UPDATE ").Append(RuleToString(m_updateRule));
                sb.Append(" ON DELETE ").Append(RuleToString(m_deleteRule));
                return sb.ToString();
            }
        }

        public override string DropCommand
        {
            get
            {
                return "ALTER TABLE " + SqlCeTable.Quote(m_table.Name, ColumnDelimiter.DoubleQuote) + " DROP CONSTRAINT " + SqlCeTable.Quote(m_strName, ColumnDelimiter.DoubleQuote);
            }
        }

        private static string JoinNames(List<DbColumn> columns)
        {
            // Each name is quoted and joined with ", ", giving for example "A", "B".
            List<string> names = columns.ConvertAll(delegate(DbColumn c) { return SqlCeTable.Quote(c.Name, ColumnDelimiter.DoubleQuote); });
            return string.Join(", ", names.ToArray());
        }
    }
}
