/*
 * Describes a rowset's columns as a DataTable with one row per column, in the rowset's order,
 * using the column names ADO.NET schema tables use. The table is filled in the constructor and
 * handed out unchanged through DataTable.
 */
using System;
using System.Data;
using Dallerex.Data.SqlCe.Core;

namespace Dallerex.Data.SqlCe.Types
{
    /// <summary>
    /// The columns of a rowset described as an ADO.NET data reader describes them (the columns
    /// of DbDataReader.GetSchemaTable), a row per column.
    /// </summary>
    public class SqlCeSchemaTable
    {
        /// <summary>
        /// Built once per instance; the property returns this same object, so any change a caller
        /// makes is shared.
        /// </summary>
        private DataTable m_table = new DataTable("SchemaTable");

        public SqlCeSchemaTable(SqlCeRowset rowset)
        {
            // Rows.Add below fills values by position, so the order of these Add calls must match
            // its argument list.
            m_table.Columns.Add("ColumnName", typeof(string));
            m_table.Columns.Add("ColumnOrdinal", typeof(int));
            m_table.Columns.Add("ColumnSize", typeof(int));
            m_table.Columns.Add("NumericPrecision", typeof(short));
            m_table.Columns.Add("NumericScale", typeof(short));
            m_table.Columns.Add("DataType", typeof(Type));
            m_table.Columns.Add("ProviderType", typeof(int));
            m_table.Columns.Add("IsLong", typeof(bool));
            m_table.Columns.Add("AllowDBNull", typeof(bool));
            m_table.Columns.Add("IsKey", typeof(bool));
            m_table.Columns.Add("IsAutoIncrement", typeof(bool));
            m_table.Columns.Add("BaseTableName", typeof(string));
            m_table.Columns.Add("BaseColumnName", typeof(string));
            foreach (SqlCeColumn column in rowset.Columns)
            {
                // Precision and Scale are narrowed to short, the SqlDbType goes out as its int
                // value, IsNullable feeds AllowDBNull, and IsIdentity feeds IsAutoIncrement.
                m_table.Rows.Add(column.Name, column.Ordinal, column.Size, (short)column.Precision, (short)column.Scale,
                    column.Type.NetType, (int)column.Type.SqlDbType, column.IsLong, column.IsNullable,
                    column.IsKey, column.IsIdentity, column.BaseTable, column.BaseColumn);
            }
        }

        public DataTable DataTable
        {
            get { return m_table; }
        }
    }
}
