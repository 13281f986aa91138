using System;
using System.Collections.Generic;
using System.Data;

namespace Dallerex.Data.SqlCe.Core
{
    public class SqlCeRowLoadedEventArgs : EventArgs
    {
        private int m_nRowNumber;
        private bool m_bCancel;

        public SqlCeRowLoadedEventArgs(int nRowNumber)
        {
            m_nRowNumber = nRowNumber;
        }

        /// <summary>
        /// Number of rows loaded so far.
        /// </summary>
        public int RowNumber
        {
            get { return m_nRowNumber; }
        }

        /// <summary>
        /// Set to stop loading after this row.
        /// </summary>
        public bool Cancel
        {
            get { return m_bCancel; }
            set { m_bCancel = value; }
        }
    }

    public delegate void SqlCeRowLoadedEventHandler(object sender, SqlCeRowLoadedEventArgs e);

    /// <summary>
    /// The rows of a query or of a table (then column 0 is the bookmark), read forward from a
    /// server cursor in batches: GetRows fetches a batch, GetNextRow steps through it.
    /// </summary>
    public class SqlCeRowset : IDisposable
    {
        private const int BatchSize = 100;

        private SqlCeDatabase m_database;
        private int m_hCursor;
        private List<SqlCeColumn> m_columns = new List<SqlCeColumn>();
        private bool m_bHasBookmark;
        private object[] m_batch;
        private int m_iBatch;
        private object[] m_row;
        private int m_nRowCount;
        private int m_nReportFrequency = 1;

        public event SqlCeRowLoadedEventHandler RowLoaded;

        /// <summary>
        /// From the server's answer: { cursor, columns[, rows affected] }.
        /// </summary>
        internal SqlCeRowset(SqlCeDatabase database, object[] results, bool bHasBookmark)
        {
            m_database = database;
            m_hCursor = Convert.ToInt32(results[0]);
            m_bHasBookmark = bHasBookmark;
            object[] columns = (object[])results[1];
            for (int i = 0; i < columns.Length; i++)
            {
                m_columns.Add(new SqlCeColumn((object[])columns[i], i));
            }
            if (results.Length > 2)
                m_nRowCount = Convert.ToInt32(results[2]);
        }

        public List<SqlCeColumn> Columns
        {
            get { return m_columns; }
        }

        public bool HasBookmark
        {
            get { return m_bHasBookmark; }
        }

        /// <summary>
        /// Rows read so far; for a statement without rows, the rows it affected.
        /// </summary>
        public int RowCount
        {
            get { return m_nRowCount; }
        }

        /// <summary>
        /// RowLoaded is raised every so many rows loaded into a data table.
        /// </summary>
        public int RowLoadReportFrequency
        {
            get { return m_nReportFrequency; }
            set { m_nReportFrequency = value; }
        }

        /// <summary>
        /// Rows of the cursor, within its range.
        /// </summary>
        public int GetRowCount()
        {
            if (m_hCursor == 0)
                return 0;
            return Convert.ToInt32(m_database.Request("RowCount", m_hCursor)[0]);
        }

        /// <summary>
        /// Goes back before the first row; false when the server refused (its errors stay
        /// queued on the pipe).
        /// </summary>
        public bool MoveFirst()
        {
            m_batch = null;
            m_row = null;
            return m_hCursor != 0 && m_database.GetPipe().Request("Rewind", m_hCursor) != null;
        }

        /// <summary>
        /// Fetches the next nRows rows (fewer at the end) for GetNextRow.
        /// </summary>
        public void GetRows(int nRows)
        {
            m_batch = m_hCursor == 0 ? new object[0] : (object[])m_database.Request("Fetch", m_hCursor, nRows)[0];
            m_iBatch = -1;
            m_row = null;
        }

        /// <summary>
        /// Moves to the next fetched row; false past the last.
        /// </summary>
        public bool GetNextRow()
        {
            if (m_batch == null || m_iBatch + 1 >= m_batch.Length)
            {
                m_row = null;
                return false;
            }
            m_row = (object[])m_batch[++m_iBatch];
            m_nRowCount++;
            return true;
        }

        public object GetObject(int iColumn)
        {
            return m_row[iColumn];
        }

        public bool IsNull(int iColumn)
        {
            return m_row[iColumn] == null || m_row[iColumn] is DBNull;
        }

        /// <summary>
        /// Limits a table rowset opened on an index to a range of key values; the rowset starts
        /// again before its first row.
        /// </summary>
        public void SetRange(DbRangeOptions options, object[] startValues, object[] endValues)
        {
            m_database.Request("SetRange", m_hCursor, (int)options, startValues, endValues);
            m_batch = null;
            m_row = null;
        }

        /// <summary>
        /// An empty table with a column per rowset column, of the column's .NET type.
        /// </summary>
        public DataTable BuildDataTable(string strName)
        {
            DataTable table = new DataTable(strName);
            foreach (SqlCeColumn column in m_columns)
            {
                string strColumn = column.Name.Length > 0 ? column.Name : (column.Ordinal == 0 && m_bHasBookmark ? "Bookmark" : "Column" + column.Ordinal);
                string strUnique = strColumn;
                for (int i = 1; table.Columns.Contains(strUnique); i++)
                {
                    strUnique = strColumn + i;
                }
                DataColumn dataColumn = table.Columns.Add(strUnique, column.Type.NetType);
                dataColumn.AllowDBNull = column.IsNullable;
            }
            return table;
        }

        public void LoadDataTable(DataTable table)
        {
            LoadDataTable(table, int.MaxValue);
        }

        /// <summary>
        /// Loads up to nMaxRows of the remaining rows into the table, raising RowLoaded every
        /// RowLoadReportFrequency rows; a handler that sets Cancel stops the load.
        /// </summary>
        public void LoadDataTable(DataTable table, int nMaxRows)
        {
            int nLoaded = 0;
            table.BeginLoadData();
            try
            {
                while (nLoaded < nMaxRows)
                {
                    int nWanted = Math.Min(BatchSize, nMaxRows - nLoaded);
                    GetRows(nWanted);
                    while (GetNextRow())
                    {
                        table.LoadDataRow(m_row, true);
                        nLoaded++;
                        if (RowLoaded != null && m_nReportFrequency > 0 && nLoaded % m_nReportFrequency == 0)
                        {
                            SqlCeRowLoadedEventArgs e = new SqlCeRowLoadedEventArgs(nLoaded);
                            RowLoaded(this, e);
                            if (e.Cancel)
                                return;
                        }
                    }
                    if (m_batch.Length < nWanted)
                        break;
                }
            }
            finally
            {
                table.EndLoadData();
            }
        }

        /// <summary>
        /// The columns as the provider describes them, a row per column.
        /// </summary>
        public DataTable GetSchemaTable()
        {
            DataTable schema = new DataTable("Schema");
            schema.Columns.Add("COLUMN_NAME", typeof(string));
            schema.Columns.Add("COLUMN_ORDINAL", typeof(int));
            schema.Columns.Add("DATA_TYPE", typeof(int));
            schema.Columns.Add("TYPE_NAME", typeof(string));
            schema.Columns.Add("COLUMN_SIZE", typeof(int));
            schema.Columns.Add("NUMERIC_PRECISION", typeof(int));
            schema.Columns.Add("NUMERIC_SCALE", typeof(int));
            schema.Columns.Add("IS_NULLABLE", typeof(bool));
            schema.Columns.Add("IS_LONG", typeof(bool));
            schema.Columns.Add("BASE_TABLE_NAME", typeof(string));
            schema.Columns.Add("BASE_COLUMN_NAME", typeof(string));
            foreach (SqlCeColumn column in m_columns)
            {
                schema.Rows.Add(column.Name, column.Ordinal, (int)column.Type.OleDbType, column.Type.SqlTypeName,
                    column.Size, column.Precision, column.Scale, column.IsNullable, column.IsLong,
                    column.BaseTable, column.BaseColumn);
            }
            return schema;
        }

        /// <summary>
        /// Releases the server's cursor.
        /// </summary>
        public void Close()
        {
            if (m_hCursor != 0)
            {
                int hCursor = m_hCursor;
                m_hCursor = 0;
                m_database.GetPipe().Request("CloseCursor", hCursor);
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
