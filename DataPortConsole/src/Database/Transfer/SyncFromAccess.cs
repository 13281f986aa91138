/*
 * Import engine that copies an Access database into a SQL CE database through a JetSyncExport.
 * Callers set options such as SchemaOnly, StopOnError, CountSourceRows and the identity override,
 * then call OpenSource, which opens both databases and creates the exporter, and then
 * TransferData. The two events, DbTransfer and Errors all go through the exporter, so they need
 * OpenSource to have succeeded first. Close disposes only the Access database.
 */
using Dallerex.Data;
using Dallerex.Data.Jet;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using System.Windows.Forms;
using System.Data;

namespace DataPortConsole.Database.Transfer
{
    public class SyncFromAccess : IImportEngine
    {
        private SqlCeDatabase m_dbSqlCe;
        private JetDatabase m_dbAccess;
        private JetSyncExport m_export;
        private Dallerex.ProductLicense m_license;

        private bool m_bSchemaOnly;
        private int m_nSeed;
        private int m_nIncrement;
        private bool m_bStopOnError = true;
        private bool m_countRows = true;

        public SyncFromAccess(JetDatabase dbAccess, SqlCeDatabase dbSqlCe, Dallerex.ProductLicense license)
        {
            m_dbAccess = dbAccess;
            m_dbSqlCe = dbSqlCe;
            m_license = license;
        }

        /// <summary>
        /// The values are stored so OpenSource can apply them to an exporter created later, and
        /// they are also passed at once to any existing exporter.
        /// </summary>
        public void OverrideIdentity(int nSeed, int nIncrement)
        {
            m_nSeed = nSeed;
            m_nIncrement = nIncrement;

            if(m_export != null)
                m_export.OverrideIdentity(nSeed, nIncrement);
        }

        /// <summary>
        /// If SQL CE fails to open, the first error in its pipe is thrown as a SqlCeException, and
        /// false is returned only when the pipe holds no errors. Each successful call replaces the
        /// exporter, dropping handlers attached to the previous one.
        /// </summary>
        public bool OpenSource(Form parentForm)
        {
            if (!m_dbAccess.IsOpen)
            {
                m_dbAccess.License = m_license;
                m_dbAccess.Open();
            }

            if (m_dbSqlCe.IsOpen == false)
            {
                if (m_dbSqlCe.Open() == false)
                {
                    Pipe p = m_dbSqlCe.GetPipe();

                    if (p.ErrorCount > 0)
                    {
                        PipeMessage pm = p.GetError();
                        SqlCeException exc = new SqlCeException(pm);
                        throw exc;
                    }

                    return false;
                }
            }

            m_export = new JetSyncExport(m_dbAccess);
            // Reapplied because a fresh exporter has no earlier settings, and both values are 0 if
            // OverrideIdentity was never called.
            m_export.OverrideIdentity(m_nSeed, m_nIncrement);

            return true;
        }

        public event Dallerex.Data.DataTransferEventHandler TransferProgress
        {
            // Handlers are attached to the current exporter itself, not kept here.
            add { m_export.ExportProgress += value; }
            remove { m_export.ExportProgress -= value; }
        }

        public event RowTransferEventHandler RowProgress
        {
            add { m_export.RowExported += value; }
            remove { m_export.RowExported -= value; }
        }

        public void TransferData()
        {
            // Options are copied at transfer time, so changes made after OpenSource still take
            // effect.
            m_export.SchemaOnly = m_bSchemaOnly;
            m_export.StopOnError = m_bStopOnError;
            m_export.CountSourceRows = m_countRows;
            m_export.ExportDatabase(m_dbSqlCe);
        }

        public void Close()
        {
            // The SQL CE target is left open for its owner to close.
            if(m_dbAccess != null)
                m_dbAccess.Dispose();
        }

        public DbDatabase DbDatabase
        {
            get { return m_dbAccess; }
        }

        public DbTransfer DbTransfer
        {
            get { return m_export; }
        }

        public string Name
        {
            get
            {
                return "Synchronization import from Microsoft Access";
            }
        }

        public bool SchemaOnly
        {
            get
            {
                return m_bSchemaOnly;
            }
            set
            {
                m_bSchemaOnly = value;
            }
        }

        public bool StopOnError
        {
            get { return m_bStopOnError; }
            set { m_bStopOnError = value; }
        }

        public bool AppendMode
        {
            // Always false, and assignments are ignored.
            get { return false; }
            set { }
        }

        public bool CountSourceRows
        {
            get
            {
                return m_countRows;
            }
            set
            {
                m_countRows = value;
            }
        }

        /// <summary>
        /// Runs the command against the Access database and returns a table named "Command", whose
        /// schema comes from the rowset before the rows are loaded.
        /// </summary>
        public DataTable GetSourceCommandData(string strCommand)
        {
            DataTable dt = null;

            Dallerex.Data.OleDb.OleDbCommand iCommand = new Dallerex.Data.OleDb.OleDbCommand(m_dbAccess, strCommand);
            Dallerex.Data.OleDb.OleDbRowset iRowset = iCommand.ExecuteRowset();
            dt = iRowset.BuildDataTable("Command");
            iRowset.LoadDataTable(dt);

            return dt;
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<TransferError> Errors
        {
            get
            {
                // Each read wraps the exporter's current error list in a new read-only view.
                return new System.Collections.ObjectModel.ReadOnlyCollection<TransferError>(m_export.Errors);
            }
        }
    }
}
