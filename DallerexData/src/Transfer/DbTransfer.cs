using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Text;
using Dallerex.Data.OleDb;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Transfer;

namespace Dallerex.Data
{
    /// <summary>
    /// What the target dialog of a transfer asks for: a target to import into, a new target to
    /// export to, or a source to read.
    /// </summary>
    public enum TransferType
    {
        Import,
        Export,
        Source
    }

    /// <summary>
    /// The steps of a transfer in the order they come. The second names are those of the older
    /// progress dialog (OleDbProgressDialog); each stands for the same step.
    /// </summary>
    public enum DataTransferAction
    {
        Start,
        ProgressBarBeginEmptyTables = Start,
        CreateTable,
        ExportingTableSchema = CreateTable,
        CreateIndex,
        SchemaTransferred = CreateIndex,
        Transfer,
        ExportingTableData = Transfer,
        CreateForeignKey,
        ExportingRelation = CreateForeignKey,
        Stop,
        ProgressBarCompleted = Stop,
        Error
    }

    public delegate void DataTransferEventHandler(object sender, DataTransferCancelEventArgs e);
    public delegate void RowTransferEventHandler(object sender, RowTransferCancelEventArgs e);
    public delegate void TableTransferEventHandler(object sender, TableTransferEventArgs e);

    /// <summary>
    /// A step of a transfer; Description names the table or key, or says how it ended. A handler
    /// that sets Cancel stops the transfer.
    /// </summary>
    public class DataTransferCancelEventArgs : CancelEventArgs
    {
        private DataTransferAction m_action;
        private string m_strDescription;
        private TransferError m_error;

        public DataTransferCancelEventArgs(DataTransferAction action, string strDescription, TransferError error)
        {
            m_action = action;
            m_strDescription = strDescription;
            m_error = error;
        }

        public DataTransferAction Action
        {
            get { return m_action; }
        }

        public string Description
        {
            get { return m_strDescription; }
        }

        /// <summary>
        /// The error of an Error step, else null.
        /// </summary>
        public TransferError Error
        {
            get { return m_error; }
        }
    }

    /// <summary>
    /// A row copied: its number in the table (from 1), the table's row count (0 when the source
    /// rows were not counted) and the errors so far.
    /// </summary>
    public class RowTransferCancelEventArgs : CancelEventArgs
    {
        private int m_nRowIndex;
        private int m_nRowCount;
        private int m_nErrorCount;

        public RowTransferCancelEventArgs(int nRowIndex, int nRowCount, int nErrorCount)
        {
            m_nRowIndex = nRowIndex;
            m_nRowCount = nRowCount;
            m_nErrorCount = nErrorCount;
        }

        public int RowIndex
        {
            get { return m_nRowIndex; }
        }

        public int RowCount
        {
            get { return m_nRowCount; }
        }

        public int ErrorCount
        {
            get { return m_nErrorCount; }
        }
    }

    public class TableTransferEventArgs : EventArgs
    {
        private DbTable m_table;

        public TableTransferEventArgs(DbTable table)
        {
            m_table = table;
        }

        public DbTable Table
        {
            get { return m_table; }
        }
    }

    /// <summary>
    /// The options of one table, kept in its UserData by the transfer wizard. WhereClause is
    /// appended to the source query as written (with its WHERE); OrderByClause follows ORDER BY;
    /// IndexName sorts by that index's columns.
    /// </summary>
    public class TableTransferOptions
    {
        private string m_strWhere = "";
        private string m_strOrderBy = "";
        private string m_strIndex = "";
        private bool m_bAppendMode;

        public string WhereClause
        {
            get { return m_strWhere; }
            set { m_strWhere = value ?? ""; }
        }

        public string OrderByClause
        {
            get { return m_strOrderBy; }
            set { m_strOrderBy = value ?? ""; }
        }

        public string IndexName
        {
            get { return m_strIndex; }
            set { m_strIndex = value ?? ""; }
        }

        public bool AppendMode
        {
            get { return m_bAppendMode; }
            set { m_bAppendMode = value; }
        }
    }

    /// <summary>
    /// What went wrong with a table, a key or a row: the statement the target refused and the
    /// exception it gave.
    /// </summary>
    public class TransferError
    {
        private string m_strDescription;
        private string m_strTable;
        private string m_strCommand;
        private Exception m_exception;

        public TransferError(string strDescription, string strTable, string strCommand, Exception exception)
        {
            m_strDescription = strDescription;
            m_strTable = strTable;
            m_strCommand = strCommand;
            m_exception = exception;
        }

        public string Description
        {
            get { return m_strDescription; }
        }

        public string Table
        {
            get { return m_strTable; }
        }

        public string Command
        {
            get { return m_strCommand; }
        }

        public Exception Exception
        {
            get { return m_exception; }
        }
    }

    /// <summary>
    /// A copy of the selected tables and columns (UserInt != 0) of a source database into a
    /// target: each table is created (or emptied, or appended to) and filled, then its indexes
    /// and the foreign keys between the copied tables are created. Errors are collected; with
    /// StopOnError the first one ends the transfer by its exception.
    /// </summary>
    public abstract class DbTransfer
    {
        private bool m_bSchemaOnly;
        private bool m_bAppendMode;
        private bool m_bStopOnError;
        private bool m_bCountSourceRows = true;
        private List<TransferError> m_errors = new List<TransferError>();
        private StringBuilder m_log = new StringBuilder();

        protected DataTransferEventHandler m_progress;
        protected RowTransferEventHandler m_rowProgress;
        protected TableTransferEventHandler m_tableProgress;

        public bool SchemaOnly
        {
            get { return m_bSchemaOnly; }
            set { m_bSchemaOnly = value; }
        }

        /// <summary>
        /// Rows go into a target table that exists already; without it the table's rows are
        /// deleted first.
        /// </summary>
        public bool AppendMode
        {
            get { return m_bAppendMode; }
            set { m_bAppendMode = value; }
        }

        public bool StopOnError
        {
            get { return m_bStopOnError; }
            set { m_bStopOnError = value; }
        }

        /// <summary>
        /// The source rows of each table are counted first, so progress can be told in percent.
        /// </summary>
        public bool CountSourceRows
        {
            get { return m_bCountSourceRows; }
            set { m_bCountSourceRows = value; }
        }

        /// <summary>
        /// The errors of the last transfer; the collection follows the transfer as it runs.
        /// </summary>
        public ReadOnlyCollection<TransferError> Errors
        {
            get { return m_errors.AsReadOnly(); }
        }

        /// <summary>
        /// The steps and errors of the last transfer, a line each.
        /// </summary>
        public string EventLog
        {
            get { return m_log.ToString(); }
        }

        /// <summary>
        /// Copies the selected tables of source into target; false when a handler cancelled.
        /// </summary>
        internal bool Transfer(DbDatabase source, DataPort target)
        {
            m_errors.Clear();
            m_log.Length = 0;
            try
            {
                return Run(source, target);
            }
            finally
            {
                target.Close();
            }
        }

        private bool Run(DbDatabase source, DataPort target)
        {
            List<DbTable> tables = DbTableList.ParentsFirst(source.Tables.FindAll(delegate(DbTable t) { return t.UserInt != 0 && !IsSkipped(t); }));
            List<DbTable> created = new List<DbTable>();
            List<DbTable> failed = new List<DbTable>();

            if (!Progress(DataTransferAction.Start, ""))
                return Cancelled();

            // Existing tables are emptied before any is filled, a table before those it references,
            // so that the target's foreign keys between them let the rows go.
            for (int i = tables.Count - 1; i >= 0; i--)
            {
                TableTransferOptions options = tables[i].UserData as TableTransferOptions ?? new TableTransferOptions();
                try
                {
                    if (!m_bAppendMode && !options.AppendMode && target.HasTable(tables[i].Name))
                        target.ClearTable(tables[i].Name);
                }
                catch (Exception e)
                {
                    failed.Add(tables[i]);
                    if (Fail("Table " + tables[i].Name + ": " + e.Message, tables[i].Name, target.Command, e))
                        throw;
                }
            }

            foreach (DbTable table in tables)
            {
                List<DbColumn> columns = SelectedColumns(table);
                TableTransferOptions options = table.UserData as TableTransferOptions ?? new TableTransferOptions();

                if (!Progress(DataTransferAction.CreateTable, table.Name))
                    return Cancelled();
                if (m_tableProgress != null)
                    m_tableProgress(this, new TableTransferEventArgs(table));
                if (failed.Contains(table))
                    continue;

                try
                {
                    if (!target.HasTable(table.Name))
                    {
                        target.CreateTable(table, columns);
                        created.Add(table);
                    }
                }
                catch (Exception e)
                {
                    if (Fail("Table " + table.Name + ": " + e.Message, table.Name, target.Command, e))
                        throw;
                    continue;
                }

                if (!m_bSchemaOnly)
                {
                    if (!Progress(DataTransferAction.Transfer, table.Name))
                        return Cancelled();
                    if (!CopyRows(source, table, columns, options, target))
                        return Cancelled();
                }
            }

            foreach (DbTable table in created)
            {
                if (!Progress(DataTransferAction.CreateIndex, table.Name))
                    return Cancelled();
                List<DbColumn> columns = SelectedColumns(table);
                foreach (DbIndex index in DataPort.GetIndexes(table))
                {
                    if (DataPort.IsPrimaryKey(index) || !DataPort.Covers(columns, DataPort.GetIndexColumns(index)))
                        continue;
                    try
                    {
                        target.CreateIndex(table, index);
                    }
                    catch (Exception e)
                    {
                        if (Fail("Index " + index.Name + " of " + table.Name + ": " + e.Message, table.Name, target.Command, e))
                            throw;
                    }
                }
            }

            foreach (DbTable table in created)
            {
                foreach (DbForeignKey fk in table.ForeignKeys)
                {
                    DbTable refTable = created.Find(delegate(DbTable t) { return t.Name == fk.RefTable.Name; });
                    if (refTable == null || !DataPort.Covers(SelectedColumns(table), DataPort.GetColumns(fk)) ||
                        !DataPort.Covers(SelectedColumns(refTable), DataPort.GetRefColumns(fk)))
                    {
                        Log("Foreign key " + fk.Name + " skipped: table " + fk.RefTable.Name + " or a column of the key is not created by this transfer");
                        continue;
                    }
                    if (!Progress(DataTransferAction.CreateForeignKey, fk.Name))
                        return Cancelled();
                    try
                    {
                        target.CreateForeignKey(fk);
                    }
                    catch (Exception e)
                    {
                        if (Fail("Foreign key " + fk.Name + " of " + table.Name + ": " + e.Message, table.Name, target.Command, e))
                            throw;
                    }
                }
            }

            Progress(DataTransferAction.Stop, m_errors.Count == 0 ? "Transfer completed." : "Transfer completed with " + m_errors.Count + " error(s).");
            return true;
        }

        private static List<DbColumn> SelectedColumns(DbTable table)
        {
            return table.Columns.FindAll(delegate(DbColumn c) { return c.UserInt != 0; });
        }

        /// <summary>
        /// A table this transfer leaves out whatever the selection; none for most transfers.
        /// </summary>
        protected virtual bool IsSkipped(DbTable table)
        {
            return false;
        }

        private bool CopyRows(DbDatabase source, DbTable table, List<DbColumn> columns, TableTransferOptions options, DataPort target)
        {
            StringBuilder sbFrom = new StringBuilder(" FROM ").Append(table.GetSqlTableName());
            if (options.WhereClause.Trim().Length > 0)
                sbFrom.Append(" ").Append(options.WhereClause.Trim());

            string strCount = "SELECT COUNT(*)" + sbFrom;
            int nRowCount = 0;
            try
            {
                target.Command = strCount;
                if (m_bCountSourceRows)
                    nRowCount = Convert.ToInt32(Select(source, strCount).Rows[0][0]);
                target.BeginRows(table, columns);
            }
            catch (Exception e)
            {
                if (Fail("Table " + table.Name + ": " + e.Message, table.Name, target.Command, e))
                    throw;
                return true;
            }

            StringBuilder sb = new StringBuilder("SELECT ");
            for (int i = 0; i < columns.Count; i++)
            {
                sb.Append(i > 0 ? ", " : "").Append(columns[i].GetSqlColumnName());
            }
            sb.Append(sbFrom).Append(OrderBy(table, options));

            try
            {
                int nRow = 0;
                foreach (object[] values in Read(source, sb.ToString()))
                {
                    nRow++;
                    try
                    {
                        target.AddRow(values);
                    }
                    catch (Exception e)
                    {
                        if (Fail("Row " + nRow + " of " + table.Name + ": " + e.Message, table.Name, target.Command, e))
                            throw;
                    }
                    if (m_rowProgress != null)
                    {
                        RowTransferCancelEventArgs e = new RowTransferCancelEventArgs(nRow, nRowCount, m_errors.Count);
                        m_rowProgress(this, e);
                        if (e.Cancel)
                            return false;
                    }
                }
                Log("Table " + table.Name + ": " + nRow + " row(s)");
            }
            finally
            {
                target.EndRows();
            }
            return true;
        }

        private static string OrderBy(DbTable table, TableTransferOptions options)
        {
            if (options.IndexName.Length > 0 && table.Indexes.Contains(options.IndexName))
            {
                List<string> keys = new List<string>();
                foreach (SqlCeIndexColumn column in DataPort.GetIndexColumns(table.Indexes[options.IndexName]))
                {
                    keys.Add("[" + column.Name + "]" + (column.Collation == SqlCeIndexCollation.Descending ? " DESC" : ""));
                }
                return " ORDER BY " + string.Join(", ", keys.ToArray());
            }
            if (options.OrderByClause.Trim().Length > 0)
                return " ORDER BY " + options.OrderByClause.Trim();
            return "";
        }

        /// <summary>
        /// The rows of a query on the source, SQL Compact or OLE DB.
        /// </summary>
        private static IEnumerable<object[]> Read(DbDatabase source, string strSql)
        {
            SqlCeDatabase dbSqlCe = source as SqlCeDatabase;
            if (dbSqlCe == null)
            {
                foreach (DataRow row in ((OleDbDatabase)source).Select(strSql).Rows)
                {
                    yield return row.ItemArray;
                }
                yield break;
            }

            using (SqlCeRowset rowset = new SqlCeCmd2(dbSqlCe, strSql).ExecuteQuery())
            {
                int nColumns = rowset.Columns.Count;
                while (true)
                {
                    rowset.GetRows(100);
                    int nRead = 0;
                    while (rowset.GetNextRow())
                    {
                        object[] values = new object[nColumns];
                        for (int i = 0; i < nColumns; i++)
                        {
                            values[i] = rowset.GetObject(i);
                        }
                        nRead++;
                        yield return values;
                    }
                    if (nRead < 100)
                        break;
                }
            }
        }

        private static DataTable Select(DbDatabase source, string strSql)
        {
            SqlCeDatabase dbSqlCe = source as SqlCeDatabase;
            return dbSqlCe != null ? dbSqlCe.Select(strSql) : ((OleDbDatabase)source).Select(strSql);
        }

        /// <summary>
        /// Records an error and tells the new count in a row event (row 0), where the wizard reads it,
        /// also for an error outside the rows; true when it ends the transfer (StopOnError).
        /// </summary>
        private bool Fail(string strDescription, string strTable, string strCommand, Exception e)
        {
            TransferError error = new TransferError(strDescription, strTable, strCommand, e);
            m_errors.Add(error);
            Log("Error: " + strDescription);
            DataTransferCancelEventArgs args = new DataTransferCancelEventArgs(DataTransferAction.Error, strDescription, error);
            if (m_progress != null)
                m_progress(this, args);
            if (m_rowProgress != null)
                m_rowProgress(this, new RowTransferCancelEventArgs(0, 0, m_errors.Count));
            return m_bStopOnError;
        }

        private bool Progress(DataTransferAction action, string strDescription)
        {
            // The actions have two names each; the log says what they do.
            string[] steps = { "Start", "Creating table", "Indexing", "Transferring table", "Creating foreign key", "End:", "Error:" };
            Log(steps[(int)action] + " " + strDescription);
            if (m_progress == null)
                return true;
            DataTransferCancelEventArgs e = new DataTransferCancelEventArgs(action, strDescription, null);
            m_progress(this, e);
            return !e.Cancel;
        }

        private bool Cancelled()
        {
            Progress(DataTransferAction.Stop, "Transfer cancelled.");
            return false;
        }

        private void Log(string strLine)
        {
            m_log.Append(DateTime.Now.ToString("HH:mm:ss")).Append(' ').Append(strLine).AppendLine();
        }
    }
}
