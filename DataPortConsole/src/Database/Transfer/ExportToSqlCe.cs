/*
 * Copies the source compact database, through one SqlCeExport built in the constructor, into a
 * target database that the user creates or opens through a dialog on the pipe connection's Pipe. A
 * caller picks a target with CreateTarget or OpenTarget, sets the four option properties, then
 * calls TransferData, which pushes those options onto the export and runs ExportTo against the
 * target. Close disposes only the target, never the source passed to the constructor.
 * GetSourceCommandData reads from the source alone and needs no target.
 */
namespace DataPortConsole.Database.Transfer
{
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Windows.Forms;
    using Dallerex.Data;
    using Dallerex.Data.Gui.SqlCe;
    using Dallerex.Data.SqlCe.Core;

    /// <summary>
    /// Copies the source compact database into a target database on the device reached through the
    /// pipe connection.
    /// </summary>
    public class ExportToSqlCe : IExportEngine, ITransferEngine
    {
        /// <summary>
        /// Options start with row counting and StopOnError on, and with schema-only and append mode
        /// off.
        /// </summary>
        private bool m_countRows = true;
        /// <summary>
        /// The same export instance serves every TransferData call, every event subscription and
        /// every Errors read for the life of this object.
        /// </summary>
        private SqlCeExport m_export;
        private PipeConnection m_pipeConn;
        private SqlCeDatabase m_dbSqlCeSrc;
        /// <summary>
        /// Null until CreateTarget or OpenTarget runs; TransferData hands it to ExportTo as it
        /// stands.
        /// </summary>
        private SqlCeDatabase m_dbSqlCeTgt;
        private bool m_bSchemaOnly;
        private bool m_bStopOnError = true;
        private bool m_bAppendMode;

        public ExportToSqlCe(SqlCeDatabase dbSqlCeSrc, PipeConnection pipeConn)
        {
            this.m_dbSqlCeSrc = dbSqlCeSrc;
            // The export is built here, so events and Errors are usable before a target exists,
            // unlike the Access import.
            this.m_export = new SqlCeExport(dbSqlCeSrc);
            this.m_pipeConn = pipeConn;
        }

        /// <summary>
        /// Returns false if the dialog is cancelled or if creating or opening the database fails.
        /// In every case m_dbSqlCeTgt has already been replaced by a new instance.
        /// </summary>
        public bool CreateTarget(Form parentForm)
        {
            this.m_dbSqlCeTgt = new SqlCeDatabase(this.m_pipeConn.Pipe);
            SqlCeDatabaseDialog dlg = new SqlCeDatabaseDialog(this.m_dbSqlCeTgt, this.m_pipeConn.Pipe);
            dlg.CreateMode = true;
            // && short-circuits here: Create runs only after OK, and Open only when Create
            // returned true, so a cancelled dialog creates nothing.
            if ((dlg.ShowDialog() == DialogResult.OK) && (this.m_dbSqlCeTgt.Create(true) && this.m_dbSqlCeTgt.Open()))
            {
                return true;
            }
            return false;
        }

        public void Close()
        {
            // The null check covers a Close with no target ever chosen.
            if (this.m_dbSqlCeTgt != null)
            {
                this.m_dbSqlCeTgt.Dispose();
            }
        }

        public DataTable GetSourceCommandData(string strCommand)
        {
            DataTable table = null;
            // The table is built from the rowset and then filled from that same rowset, so these
            // two calls must stay in this order; the result is named "Command".
            SqlCeCmd2 cmd = new SqlCeCmd2(this.m_dbSqlCeSrc, strCommand);
            SqlCeRowset rowset = cmd.ExecuteQuery();
            table = rowset.BuildDataTable("Command");
            rowset.LoadDataTable(table);
            return table;
        }

        public bool OpenTarget(Form parentForm)
        {
            // Each call replaces the target without disposing an earlier one. Close disposes only
            // the last.
            this.m_dbSqlCeTgt = new SqlCeDatabase(this.m_pipeConn.Pipe);
            SqlCeDatabaseDialog dlg = new SqlCeDatabaseDialog(this.m_dbSqlCeTgt, this.m_pipeConn.Pipe);
            dlg.CreateMode = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The result of Open is returned, so true means the target is open.
                return this.m_dbSqlCeTgt.Open();
            }
            return false;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public void TransferData()
        {
            // The options are copied onto the export on each run, so changes made between runs
            // still take effect.
            this.m_export.SchemaOnly = this.m_bSchemaOnly;
            this.m_export.StopOnError = this.m_bStopOnError;
            this.m_export.AppendMode = this.m_bAppendMode;
            this.m_export.CountSourceRows = this.m_countRows;
            // A target must have been chosen first, or a null target reaches ExportTo.
            this.m_export.ExportTo(this.m_dbSqlCeTgt);
        }

        public bool CanCreateTarget
        {
            get
            {
                return true;
            }
        }

        public bool CanOpenTarget
        {
            get
            {
                return true;
            }
        }

        public ReadOnlyCollection<TransferError> Errors
        {
            get
            {
                // Each read wraps the export's current list in a new read-only view.
                return new ReadOnlyCollection<TransferError>(this.m_export.Errors);
            }
        }

        public string Name
        {
            get
            {
                // A fixed display text, which ToString also returns.
                return "Export to Microsoft SQL Compact Edition";
            }
        }

        public bool SchemaOnly
        {
            get
            {
                return this.m_bSchemaOnly;
            }
            set
            {
                this.m_bSchemaOnly = value;
            }
        }

        public bool StopOnError
        {
            get
            {
                return this.m_bStopOnError;
            }
            set
            {
                this.m_bStopOnError = value;
            }
        }

        public bool AppendMode
        {
            get
            {
                return this.m_bAppendMode;
            }
            set
            {
                this.m_bAppendMode = value;
            }
        }

        public bool CountSourceRows
        {
            get
            {
                return this.m_countRows;
            }
            set
            {
                this.m_countRows = value;
            }
        }

        public event DataTransferEventHandler TransferProgress
        {
            add
            {
                // TransferProgress maps to ExportProgress and RowProgress to RowExported, so
                // handlers live on the export object itself.
                this.m_export.ExportProgress += value;
            }
            remove
            {
                this.m_export.ExportProgress -= value;
            }
        }

        public event RowTransferEventHandler RowProgress
        {
            add
            {
                this.m_export.RowExported += value;
            }
            remove
            {
                this.m_export.RowExported -= value;
            }
        }

        /// <summary>
        /// Returns the source database, not the target.
        /// </summary>
        public DbDatabase DbDatabase
        {
            get
            {
                return this.m_dbSqlCeSrc;
            }
        }

        public DbTransfer DbTransfer
        {
            get
            {
                // Exposes the export object itself, but any of the four options set on it directly
                // are overwritten by the next TransferData.
                return this.m_export;
            }
        }
    }
}
