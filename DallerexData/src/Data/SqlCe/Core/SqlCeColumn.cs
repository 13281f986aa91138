/*
 * Models one column, either of a stored table or of a query result. One constructor reads a row of
 * the INFORMATION_SCHEMA.COLUMNS view through SqlCeTable's GetString, GetInt and GetBool helpers.
 * The other unpacks the positional array the server sends for a rowset. Only table columns get a
 * table, so DropCommand and Rename rely on m_table, while rowset columns carry BaseTable and
 * BaseColumn instead. Definition turns the stored fields back into CREATE TABLE text, and Rename
 * keeps the table's index and constraint lists in step with the server.
 */
using System.Data;
using System.Text;

namespace Dallerex.Data.SqlCe.Core
{
    /// <summary>
    /// A column of a table, read from INFORMATION_SCHEMA.COLUMNS, or a column of a rowset.
    /// </summary>
    public class SqlCeColumn : DbColumn
    {
        /// <summary>
        /// Left unset by the rowset constructor.
        /// </summary>
        private SqlCeTable m_table;
        private bool m_bIsNullable = true;
        private bool m_bIsLong;
        private bool m_bRowGuid;
        private int m_nSeed;
        private int m_nIncrement;
        private string m_strBaseTable = "";
        private string m_strBaseColumn = "";

        /// <summary>
        /// A table column from its row of the COLUMNS view.
        /// </summary>
        internal SqlCeColumn(SqlCeTable table, DataRow row)
        {
            m_table = table;
            m_strName = SqlCeTable.GetString(row, "COLUMN_NAME");
            m_nOrdinal = SqlCeTable.GetInt(row, "ORDINAL_POSITION", 0);
            m_type = SqlCeColumnType.FromName(SqlCeTable.GetString(row, "DATA_TYPE"));
            // The type's FixedSize is passed as the fallback for CHARACTER_MAXIMUM_LENGTH, which
            // gives an int column the value 4 and a bigint column the value 8.
            m_nSize = SqlCeTable.GetInt(row, "CHARACTER_MAXIMUM_LENGTH", m_type.FixedSize);
            m_nPrecision = SqlCeTable.GetInt(row, "NUMERIC_PRECISION", 0);
            m_nScale = SqlCeTable.GetInt(row, "NUMERIC_SCALE", 0);
            m_bIsNullable = SqlCeTable.GetBool(row, "IS_NULLABLE");
            m_bIsLong = m_type.IsLong;
            // Bit 0x100 of COLUMN_FLAGS is the bit read as the row-GUID mark.
            m_bRowGuid = (SqlCeTable.GetInt(row, "COLUMN_FLAGS", 0) & 0x100) != 0;
            m_strDefault = SqlCeTable.GetString(row, "COLUMN_DEFAULT");
            // A column counts as identity when its increment is nonzero. Seed and increment are
            // kept for Definition's IDENTITY clause.
            m_bIsIdentity = SqlCeTable.GetInt(row, "AUTOINC_INCREMENT", 0) != 0;
            m_nSeed = SqlCeTable.GetInt(row, "AUTOINC_SEED", 0);
            m_nIncrement = SqlCeTable.GetInt(row, "AUTOINC_INCREMENT", 0);
            // A table column is its own base column, which matches what the rowset constructor
            // reads from the server.
            m_strBaseTable = table.Name;
            m_strBaseColumn = m_strName;
        }

        /// <summary>
        /// A rowset column from the server's description:
        /// { name, typeName, size, precision, scale, allowNull, baseTable, baseColumn, isKey,
        ///   isIdentity, isLong }.
        /// </summary>
        internal SqlCeColumn(object[] info, int nOrdinal)
        {
            m_strName = (info[0] as string) ?? "";
            m_nOrdinal = nOrdinal;
            m_type = SqlCeColumnType.FromName(info[1] as string);
            m_nSize = System.Convert.ToInt32(info[2]);
            m_nPrecision = System.Convert.ToInt32(info[3]);
            m_nScale = System.Convert.ToInt32(info[4]);
            m_bIsNullable = System.Convert.ToBoolean(info[5]);
            m_strBaseTable = (info[6] as string) ?? "";
            m_strBaseColumn = (info[7] as string) ?? "";
            m_bIsKey = System.Convert.ToBoolean(info[8]);
            m_bIsIdentity = System.Convert.ToBoolean(info[9]);
            // The column is long when the server says so or when the named type is image or ntext.
            m_bIsLong = System.Convert.ToBoolean(info[10]) || m_type.IsLong;
        }

        /// <summary>
        /// The column's table; null for a rowset column.
        /// </summary>
        public SqlCeTable Table
        {
            get { return m_table; }
        }

        public bool IsNullable
        {
            get { return m_bIsNullable; }
        }

        /// <summary>
        /// True for a long value type (ntext, image) that has no fixed size.
        /// </summary>
        public bool IsLong
        {
            get { return m_bIsLong; }
        }

        public int Precision
        {
            get { return m_nPrecision; }
        }

        public int Scale
        {
            get { return m_nScale; }
        }

        public int Seed
        {
            get { return m_nSeed; }
        }

        public int Increment
        {
            get { return m_nIncrement; }
        }

        public bool RowGuid
        {
            get { return m_bRowGuid; }
        }

        public bool PrimaryKey
        {
            get { return m_bIsKey; }
        }

        internal string BaseTable
        {
            get { return m_strBaseTable; }
        }

        internal string BaseColumn
        {
            get { return m_strBaseColumn; }
        }

        internal void SetKey(bool bIsKey)
        {
            m_bIsKey = bIsKey;
        }

        public string DropCommand
        {
            get
            {
                return "ALTER TABLE " + SqlCeTable.Quote(m_table.Name, ColumnDelimiter.DoubleQuote) +
                    " DROP COLUMN " + SqlCeTable.Quote(m_strName, ColumnDelimiter.DoubleQuote);
            }
        }

        /// <summary>
        /// The column as CREATE TABLE declares it.
        /// </summary>
        internal string Definition
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // For example, a not-null identity int with seed 1 and increment 1 gives the
                // quoted name followed by "int IDENTITY (1,1) NOT NULL". FullSqlType supplies the
                // size, or the precision and scale.
                sb.Append(SqlCeTable.Quote(m_strName, ColumnDelimiter.DoubleQuote)).Append(" ").Append(FullSqlType);
                if (m_bIsIdentity)
                    sb.Append(" IDENTITY (").Append(m_nSeed).Append(",").Append(m_nIncrement).Append(")");
                if (m_bRowGuid)
                    sb.Append(" ROWGUIDCOL");
                // The default is appended as stored, without quoting, because it already holds the
                // expression as declared.
                if (m_strDefault.Length > 0)
                    sb.Append(" DEFAULT ").Append(m_strDefault);
                if (!m_bIsNullable)
                    sb.Append(" NOT NULL");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Renames the column in its table; the table's indexes and keys name it anew, as the
        /// engine's do.
        /// </summary>
        public void Rename(string strNewName)
        {
            // sp_rename receives three parameters: the old name qualified as table.column, the new
            // name, and the object kind.
            using (SqlCeCmd2 cmd = new SqlCeCmd2(m_table.SqlCeDatabase, "sp_rename ?, ?, ?"))
            {
                cmd.Parameters.Add(new SqlCe.SqlCeParameter(m_table.Name + "." + m_strName));
                cmd.Parameters.Add(new SqlCe.SqlCeParameter(strNewName));
                cmd.Parameters.Add(new SqlCe.SqlCeParameter("COLUMN"));
                cmd.Execute();
            }
            // The lists are updated only after the server has accepted the rename. They are still
            // passed the old name, because m_strName changes last. If Execute throws, nothing here
            // changes.
            foreach (SqlCeIndex index in m_table.Indexes)
                index.RenameColumn(m_strName, strNewName);
            foreach (SqlCeIndex index in m_table.UniqueConstraints)
                index.RenameColumn(m_strName, strNewName);
            m_strName = strNewName;
        }
    }
}
