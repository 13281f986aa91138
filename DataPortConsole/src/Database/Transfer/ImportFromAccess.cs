/*
 * Imports a Microsoft Access (Jet) database into the SQL CE database passed to the constructor.
 * OpenSource must succeed first: it asks for the file and credentials, opens the Jet connection
 * and creates the JetExport that does the transfer. The option properties only store flags until
 * TransferData copies them onto that export and runs ExportDatabase. The Errors, TransferProgress,
 * RowProgress and DbTransfer members all go through the export, so they need a successful
 * OpenSource. Close disposes the opened Jet database.
 */
namespace DataPortConsole.Database.Transfer
{
    using Dallerex;
    using Dallerex.Data;
    using Dallerex.Data.Gui;
    using Dallerex.Data.Gui.Jet;
    using Dallerex.Data.Jet;
    using Dallerex.Data.OleDb;
    using Dallerex.Data.SqlCe.Core;
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Windows.Forms;

    public class ImportFromAccess : IImportEngine, ITransferEngine
    {
        /// <summary>
        /// Default options: source rows are counted and the transfer stops on error, while
        /// schema-only and append mode are off until set.
        /// </summary>
        private bool m_countRows = true;
        private JetExport m_export;
        private JetDatabase m_dbAccess;
        private SqlCeDatabase m_dbSqlCe;
        private ProductLicense m_license;
        private bool m_bSchemaOnly;
        private bool m_bStopOnError = true;
        private bool m_bAppendMode;

        public ImportFromAccess(SqlCeDatabase dbSqlCe, ProductLicense license)
        {
            this.m_dbSqlCe = dbSqlCe;
            this.m_license = license;
        }

        public void Close()
        {
            if (this.m_dbAccess != null)
            {
                this.m_dbAccess.Dispose();
            }
        }

        public ReadOnlyCollection<TransferError> Errors
        {
            get
            {
                // Wraps the export's error list rather than copying it, so errors added by a later
                // transfer also show through this collection.
                return new ReadOnlyCollection<TransferError>(this.m_export.Errors);
            }
        }

        public string Name
        {
            get
            {
                return "Import from Microsoft Access";
            }
        }

        /// <summary>
        /// Returns true only when the dialog is confirmed and the database opens. On cancel it
        /// returns false and changes nothing. On failure the error is shown (a DbException in its
        /// own dialog, anything else in a message box) and false is returned.
        /// </summary>
        public bool OpenSource(Form parentForm)
        {
            JetDatabaseDialog dlg = new JetDatabaseDialog(TransferType.Source);
            bool bRetVal = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Every connection setting from the dialog is applied before Open, since Open uses
                // the file, provider version, credentials, file password and workgroup file.
                this.m_dbAccess = new JetDatabase(dlg.FileName);
                this.m_dbAccess.License = this.m_license;
                this.m_dbAccess.ProviderVersion = dlg.JetProviderVersion;
                this.m_dbAccess.UserName = dlg.UserName;
                this.m_dbAccess.Password = dlg.Password;
                this.m_dbAccess.FilePassword = dlg.FilePassword;
                this.m_dbAccess.SystemDatabase = dlg.WorkgroupFile;
                try
                {
                    parentForm.Cursor = Cursors.WaitCursor;
                    this.m_dbAccess.Open();
                    // The export is created only after Open succeeds, so it always wraps an opened
                    // source.
                    this.m_export = new JetExport(this.m_dbAccess);
                    bRetVal = true;
                }
                catch (DbException e)
                {
                    DbExceptionDialog errDlg = new DbExceptionDialog(e);
                    // The cursor is reset before the modal error dialog so the user does not see a
                    // wait cursor while reading it. The finally block resets it again on success.
                    parentForm.Cursor = Cursors.Default;
                    errDlg.ShowDialog();
                }
                catch (Exception ex)
                {
                    parentForm.Cursor = Cursors.Default;
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    parentForm.Cursor = Cursors.Default;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Handlers are attached directly to the current export. They must therefore be added after
        /// OpenSource, and a later OpenSource creates a new export without them.
        /// </summary>
        public event DataTransferEventHandler TransferProgress
        {
            add
            {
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

        public override string ToString()
        {
            return this.Name;
        }

        public void TransferData()
        {
            // The flags are copied just before the run, so option changes made after OpenSource
            // still take effect.
            this.m_export.SchemaOnly = this.m_bSchemaOnly;
            this.m_export.AppendMode = this.m_bAppendMode;
            this.m_export.StopOnError = this.m_bStopOnError;
            this.m_export.CountSourceRows = this.m_countRows;
            this.m_export.ExportDatabase(this.m_dbSqlCe);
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

        /// <summary>
        /// Runs the given command text against the Access source. It builds a table named "Command"
        /// from the rowset's columns, then loads the rows into it.
        /// </summary>
        public DataTable GetSourceCommandData(string strCommand)
        {
            DataTable table = null;
            OleDbCommand command = new OleDbCommand(this.m_dbAccess, strCommand);
            OleDbRowset rowset = command.ExecuteRowset();
            table = rowset.BuildDataTable("Command");
            rowset.LoadDataTable(table);
            return table;
        }

        public DbDatabase DbDatabase
        {
            get
            {
                return this.m_dbAccess;
            }
        }

        public DbTransfer DbTransfer
        {
            get
            {
                return this.m_export;
            }
        }
    }
}
