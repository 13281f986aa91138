using System.Data;

namespace Dallerex.Data.OleDb
{
    /// <summary>
    /// A statement run on an OLE DB database; failures throw DbException.
    /// </summary>
    public class OleDbCommand
    {
        private OleDbDatabase m_database;
        private string m_strCommandText;

        public OleDbCommand(OleDbDatabase database, string strCommandText)
        {
            m_database = database;
            m_strCommandText = strCommandText;
        }

        /// <summary>
        /// Runs the statement and returns its rows.
        /// </summary>
        public OleDbRowset ExecuteRowset()
        {
            return new OleDbRowset(m_database.Select(m_strCommandText));
        }
    }

    /// <summary>
    /// The rows of a statement, read whole from the provider.
    /// </summary>
    public class OleDbRowset
    {
        private DataTable m_rows;

        internal OleDbRowset(DataTable rows)
        {
            m_rows = rows;
        }

        /// <summary>
        /// An empty table with the rowset's columns and their .NET types.
        /// </summary>
        public DataTable BuildDataTable(string strName)
        {
            DataTable table = m_rows.Clone();
            table.TableName = strName;
            return table;
        }

        public void LoadDataTable(DataTable table)
        {
            table.BeginLoadData();
            foreach (DataRow row in m_rows.Rows)
            {
                table.LoadDataRow(row.ItemArray, true);
            }
            table.EndLoadData();
        }
    }
}
