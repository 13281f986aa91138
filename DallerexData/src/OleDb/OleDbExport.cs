using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dallerex.Data.Editing;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Transfer;

namespace Dallerex.Data.OleDb
{
    /// <summary>
    /// A reason why a selected table or column of an OLE DB source can't go to SQL Compact as it
    /// is. Column is null for one about the table.
    /// </summary>
    public class OleDbExportError
    {
        private DbTable m_table;
        private DbColumn m_column;
        private string m_strDescription;

        internal OleDbExportError(DbTable table, DbColumn column, string strDescription)
        {
            m_table = table;
            m_column = column;
            m_strDescription = strDescription;
        }

        public DbTable Table
        {
            get { return m_table; }
        }

        public DbColumn Column
        {
            get { return m_column; }
        }

        public string Description
        {
            get { return m_strDescription; }
        }
    }

    /// <summary>
    /// Copies an OLE DB database (SQL Server or another provider's) into a SQL Compact database.
    /// </summary>
    public class OleDbExport : DbTransfer
    {
        private OleDbDatabase m_database;

        public OleDbExport(OleDbDatabase database)
        {
            m_database = database;
        }

        /// <summary>
        /// The source.
        /// </summary>
        public OleDbDatabase Database
        {
            get { return m_database; }
        }

        public event DataTransferEventHandler ExportProgress
        {
            add { m_progress += value; }
            remove { m_progress -= value; }
        }

        public event RowTransferEventHandler RowExported
        {
            add { m_rowProgress += value; }
            remove { m_rowProgress -= value; }
        }

        /// <summary>
        /// Raised as each table is begun.
        /// </summary>
        public event TableTransferEventHandler TableExporting
        {
            add { m_tableProgress += value; }
            remove { m_tableProgress -= value; }
        }

        /// <summary>
        /// Copies the selected tables into target, which is open.
        /// </summary>
        public virtual void ExportDatabase(SqlCeDatabase target)
        {
            Transfer(m_database, new SqlPort(target));
        }

        /// <summary>
        /// Checks the selected tables and columns: a column of a type SQL Compact lacks, or a
        /// foreign key to a table that is not selected (the key is then left out).
        /// </summary>
        public ReadOnlyCollection<OleDbExportError> Validate()
        {
            List<OleDbExportError> errors = new List<OleDbExportError>();
            foreach (DbTable table in m_database.Tables)
            {
                if (table.UserInt == 0 || IsSkipped(table))
                    continue;
                foreach (DbColumn column in table.Columns)
                {
                    OleDbColumn oleDbColumn = column as OleDbColumn;
                    if (column.UserInt != 0 && oleDbColumn != null && !oleDbColumn.IsMapped)
                        errors.Add(new OleDbExportError(table, column, "Column " + table.Name + "." + column.Name + ": SQL Compact has no type for OLE DB type " + oleDbColumn.DataType + "."));
                }
                foreach (DbForeignKey fk in table.ForeignKeys)
                {
                    DbTable refTable = m_database.Tables[fk.RefTable.Name];
                    if (refTable == null || refTable.UserInt == 0)
                        errors.Add(new OleDbExportError(table, null, "Foreign key " + fk.Name + " of " + table.Name + " refers to table " + fk.RefTable.Name + ", which is not selected."));
                }
            }
            return errors.AsReadOnly();
        }
    }
}
