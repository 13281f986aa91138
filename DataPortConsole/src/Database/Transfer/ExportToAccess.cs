/*
 * Exports a SQL Server Compact database into a Microsoft Access (Jet) file by wrapping a JetImport
 * that reads from the SQL CE source. The caller first calls OpenTarget or CreateTarget, which asks
 * for the Access file and its credentials through a dialog, opens it, and builds the importer.
 * Only after that may it subscribe to the progress events, read Errors or call TransferData,
 * because all of these go straight to the importer. The option properties are stored here and
 * copied onto the importer each time TransferData runs. Close disposes only the Access database.
 */
using System.Collections.ObjectModel;
using Dallerex;
using Dallerex.Data.SqlCe.Core;
using System.Windows.Forms;
using Dallerex.Data.Gui;
using Dallerex.Data.Gui.Jet;
using Dallerex.Data.Jet;
using System.Data;
using Dallerex.Data;
using Dallerex.Data.OleDb;

namespace DataPortConsole.Database.Transfer
{
    public class ExportToAccess : IExportEngine, ITransferEngine
    {
        /// <summary>
        /// The Access database and the importer stay null until OpenTarget or CreateTarget reaches
        /// the point where it assigns them.
        /// </summary>
        private SqlCeDatabase m_dbSqlCe = null;
        private JetDatabase m_dbAccess = null;
        private JetImport m_import = null;
        private ProductLicense m_license = null;

        /// <summary>
        /// Defaults: export schema and data, replace rather than append, stop at the first error,
        /// and count source rows.
        /// </summary>
        private bool m_bSchemaOnly = false;
        private bool m_bAppendMode = false;
        private bool m_bStopOnError = true;
        private bool m_countRows = true;

        public ExportToAccess(SqlCeDatabase dbSqlCe, ProductLicense license)
        {
            m_dbSqlCe = dbSqlCe;
            m_license = license;
        }

        #region ITransferEngine Members

        public bool CanCreateTarget
        {
            get { return true; }
        }

        public bool CanOpenTarget
        {
            get { return true; }
        }

        /// <summary>
        /// Returns true only if the chosen file opened. Cancelling the dialog returns false and
        /// leaves the fields as they were. On a DbException the error is shown and false is
        /// returned, but m_dbAccess already points to the unopened database.
        /// </summary>
        public bool OpenTarget(Form parentForm)
        {
            JetDatabaseDialog dlg = new JetDatabaseDialog(TransferType.Import);
            bool bRetVal = false;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_dbAccess = new JetDatabase(dlg.FileName);
                m_dbAccess.License = m_license;
                m_dbAccess.ProviderVersion = dlg.JetProviderVersion;
                m_dbAccess.UserName = dlg.UserName;
                m_dbAccess.Password = dlg.Password;
                m_dbAccess.FilePassword = dlg.FilePassword;
                m_dbAccess.SystemDatabase = dlg.WorkgroupFile;
                try
                {
                    parentForm.Cursor = Cursors.WaitCursor;
                    m_dbAccess.Open();
                    m_import = new JetImport(m_dbAccess);
                    bRetVal = true;
                }
                catch (DbException e)
                {
                    DbExceptionDialog errDlg = new DbExceptionDialog(e);
                    // The cursor is reset before the modal error dialog so it doesn't show a wait
                    // cursor; finally resets it again on every path.
                    parentForm.Cursor = Cursors.Default;
                    errDlg.ShowDialog();
                }
                finally
                {
                    parentForm.Cursor = Cursors.Default;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Same flow as OpenTarget, except that Create builds the new file before Open. A failure
        /// in either call is reported and returns false.
        /// </summary>
        public bool CreateTarget(Form parentForm)
        {
            JetDatabaseDialog dlg = new JetDatabaseDialog(TransferType.Export);
            bool bRetVal = false;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_dbAccess = new JetDatabase(dlg.FileName);
                m_dbAccess.License = m_license;
                m_dbAccess.ProviderVersion = dlg.JetProviderVersion;
                m_dbAccess.UserName = dlg.UserName;
                m_dbAccess.Password = dlg.Password;
                m_dbAccess.FilePassword = dlg.FilePassword;
                m_dbAccess.SystemDatabase = dlg.WorkgroupFile;
                try
                {
                    m_dbAccess.Create();
                    m_dbAccess.Open();
                    m_import = new JetImport(m_dbAccess);
                    bRetVal = true;
                }
                catch (DbException e)
                {
                    DbExceptionDialog errDlg = new DbExceptionDialog(e);
                    parentForm.Cursor = Cursors.Default;
                    errDlg.ShowDialog();
                }
                finally
                {
                    parentForm.Cursor = Cursors.Default;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Handlers attach directly to the importer's event, so subscribing before a successful
        /// OpenTarget or CreateTarget throws a NullReferenceException.
        /// </summary>
        public event DataTransferEventHandler TransferProgress
        {
            add { m_import.ImportProgress += value; }
            remove { m_import.ImportProgress -= value; }
        }

        public event RowTransferEventHandler RowProgress
        {
            add { m_import.RowImported += value; }
            remove { m_import.RowImported -= value; }
        }

        /// <summary>
        /// Options changed after this call take effect only on the next call, since they are copied
        /// here just before the import starts.
        /// </summary>
        public void TransferData()
        {
            m_import.AppendMode = m_bAppendMode;
            m_import.SchemaOnly = m_bSchemaOnly;
            m_import.StopOnError = m_bStopOnError;
            m_import.CountSourceRows = m_countRows;

            m_import.ImportDatabase(m_dbSqlCe);
        }

        /// <summary>
        /// Returns the SQL CE source, not the Access target.
        /// </summary>
        public DbDatabase DbDatabase
        {
            get { return m_dbSqlCe; }
        }

        public DbTransfer DbTransfer
        {
            get { return m_import; }
        }

        public string Name
        {
            get { return "Export to Microsoft Access"; }
        }

        /// <summary>
        /// Safe to call when no target was chosen; the SQL CE source passed to the constructor is
        /// never disposed here.
        /// </summary>
        public void Close()
        {
            if (m_dbAccess != null)
                m_dbAccess.Dispose();
        }

        #endregion

        // Public properties

        public bool SchemaOnly
        {
            get { return m_bSchemaOnly; }
            set { m_bSchemaOnly = value; }
        }

        public bool StopOnError
        {
            get { return m_bStopOnError; }
            set { m_bStopOnError= value; }
        }

        public bool AppendMode
        {
            get { return m_bAppendMode; }
            set { m_bAppendMode = value; }
        }

        public bool CountSourceRows
        {
            get { return m_countRows; }
            set { m_countRows = value; }
        }

        /// <summary>
        /// Runs a command against the SQL CE source. BuildDataTable makes a table named "Command"
        /// from the rowset's columns, and LoadDataTable then fills it with the rows.
        /// </summary>
        public DataTable GetSourceCommandData(string strCommand)
        {
            DataTable tblResult = null;
            SqlCeCmd2 cmd = new SqlCeCmd2(m_dbSqlCe, strCommand);
            SqlCeRowset rowResult = cmd.ExecuteQuery();
            tblResult = rowResult.BuildDataTable("Command");
            rowResult.LoadDataTable(tblResult);
            return tblResult;
        }

        #region ITransferEngine Members

        /// <summary>
        /// Reads the importer, so it also needs a target to have been opened or created.
        /// </summary>
        public ReadOnlyCollection<TransferError> Errors
        {
            get { return m_import.Errors; }
        }

        #endregion

        /// <summary>
        /// Returns the display name, so lists of engines show the same text as Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
