/*
 * Exports a SQL Compact database into Microsoft SQL Server as an IExportEngine. The caller passes
 * in the source database and license, then calls OpenTarget or CreateTarget, which shows the
 * server dialog, opens the target SqlDatabase and builds the SqlImport that does the copying. The
 * progress events, TransferData, DbTransfer and Errors all go through that SqlImport, so they work
 * only after one of those calls succeeds. TransferData pushes the option properties into the
 * import and runs it, and Close disposes the target.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.ObjectModel;

using Dallerex;
using Dallerex.Data;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Sql;
using Dallerex.Data.Gui;
using Dallerex.Data.Gui.Sql;

namespace DataPortConsole.Database.Transfer
{
    public class ExportToSql : IExportEngine
    {
        /// <summary>
        /// The source of the export, also used by DbDatabase and GetSourceCommandData.
        /// </summary>
        private SqlCeDatabase m_dbSqlCe;
        /// <summary>
        /// The target; null until OpenTarget or CreateTarget gets as far as building it.
        /// </summary>
        private SqlDatabase m_dbSql;
        /// <summary>
        /// Null until a target is ready; the events, TransferData, DbTransfer and Errors all
        /// dereference it.
        /// </summary>
        private SqlImport m_import;
        private ProductLicense m_license;
        private bool m_bSchemaOnly;
        private bool m_bAppendMode;
        /// <summary>
        /// StopOnError and CountSourceRows start true and SchemaOnly and AppendMode false; all four
        /// reach the import only in TransferData.
        /// </summary>
        private bool m_bStopOnError = true;
        private bool m_countRows = true;

        public bool CanCreateTarget
        {
            get { return true; }
        }

        public bool CanOpenTarget
        {
            get { return true; }
        }

        public ExportToSql(SqlCeDatabase dbSqlCe, ProductLicense license)
        {
            m_dbSqlCe = dbSqlCe;
            m_license = license;
            // Sets OleDbDataSource's static SqlServerFolder from the settings, so the value
            // applies process-wide and not just to this engine.
            StandIn.OleDb.OleDbDataSource.SqlServerFolder = DataPortConsole.Properties.Settings.Default.SqlSrvDataFolder;
        }

        /// <summary>
        /// Prefills the dialog from the saved settings and, on OK, writes server, database, user
        /// name, version and authentication back to Settings.Default. The password goes only to the
        /// SqlDatabase, and only for SQL Server authentication. Returns true only when the target
        /// opened; Cancel or a DbException returns false.
        /// </summary>
        public bool OpenTarget(Form parentForm)
        {
            bool bResult = false;
            SqlServerDatabaseDialog dlg = new SqlServerDatabaseDialog();

            dlg.Version = (SqlServerVersion)DataPortConsole.Properties.Settings.Default.SqlSrvVersion;
            dlg.Server = DataPortConsole.Properties.Settings.Default.SqlSrvServerName;
            dlg.Database = DataPortConsole.Properties.Settings.Default.SqlSrvDatabase;
            dlg.UserName = DataPortConsole.Properties.Settings.Default.SqlSrvUserName;
            dlg.Authentication = (SqlAuthentication)DataPortConsole.Properties.Settings.Default.SqlSrvAuthentication;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_dbSql = new SqlDatabase(dlg.Server, dlg.Database);
                m_dbSql.License = m_license;
                m_dbSql.Authentication = dlg.Authentication;
                m_dbSql.Version = dlg.Version;
                DataPortConsole.Properties.Settings.Default.SqlSrvServerName = dlg.Server;
                DataPortConsole.Properties.Settings.Default.SqlSrvDatabase = dlg.Database;
                DataPortConsole.Properties.Settings.Default.SqlSrvUserName = dlg.UserName;
                DataPortConsole.Properties.Settings.Default.SqlSrvVersion = (int)dlg.Version;
                DataPortConsole.Properties.Settings.Default.SqlSrvAuthentication = (int)dlg.Authentication;
                if (dlg.Authentication == SqlAuthentication.SqlServer)
                {
                    m_dbSql.UserName = dlg.UserName;
                    m_dbSql.Password = dlg.Password;
                }
                try
                {
                    parentForm.Cursor = Cursors.WaitCursor;
                    m_dbSql.Open();
                    m_import = new SqlImport(m_dbSql);
                    bResult = true;
                }
                catch (DbException ex)
                {
                    DbExceptionDialog exceptDlg = new DbExceptionDialog(ex);
                    parentForm.Cursor = Cursors.Default;
                    exceptDlg.ShowDialog();
                }
                finally
                {
                    parentForm.Cursor = Cursors.Default;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Unlike OpenTarget, it neither reads nor writes the settings and sets no Version on the
        /// target. It creates the database and then opens it; if Open fails after Create, the new
        /// database remains while false is returned.
        /// </summary>
        public bool CreateTarget(Form parentForm)
        {
            bool bResult = false;

            SqlServerDatabaseDialog dlg = new SqlServerDatabaseDialog();

            dlg.CreateMode = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_dbSql = new SqlDatabase(dlg.Server, dlg.Database);
                m_dbSql.License = m_license;
                m_dbSql.Authentication = dlg.Authentication;
                if (dlg.Authentication == SqlAuthentication.SqlServer)
                {
                    m_dbSql.UserName = dlg.UserName;
                    m_dbSql.Password = dlg.Password;
                }
                try
                {
                    parentForm.Cursor = Cursors.WaitCursor;
                    m_dbSql.Create();
                    m_dbSql.Open();
                    m_import = new SqlImport(m_dbSql);
                    bResult = true;
                }
                catch (DbException ex)
                {
                    DbExceptionDialog exceptDlg = new DbExceptionDialog(ex);
                    parentForm.Cursor = Cursors.Default;
                    exceptDlg.ShowDialog();
                }
                finally
                {
                    parentForm.Cursor = Cursors.Default;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Subscribes directly to the import, so adding a handler before a target is open throws
        /// NullReferenceException.
        /// </summary>
        public event DataTransferEventHandler TransferProgress
        {
            add
            {
                m_import.ImportProgress += value;
            }
            remove
            {
                m_import.ImportProgress -= value;
            }
        }

        public event RowTransferEventHandler RowProgress
        {
            add
            {
                m_import.RowImported += value;
            }
            remove
            {
                m_import.RowImported -= value;
            }
        }
        /// <summary>
        /// Options are copied here, so changes made after the target opened still apply; call only
        /// after OpenTarget or CreateTarget has returned true.
        /// </summary>
        public void TransferData()
        {
            m_import.SchemaOnly = m_bSchemaOnly;
            m_import.AppendMode = m_bAppendMode;
            m_import.StopOnError = m_bStopOnError;
            m_import.CountSourceRows = m_countRows;
            m_import.ImportDatabase(m_dbSqlCe);
        }

        /// <summary>
        /// Disposes only the target and leaves the source SQL Compact database open; does nothing
        /// when no target was chosen.
        /// </summary>
        public void Close()
        {
            if (m_dbSql != null)
            {
                m_dbSql.Dispose();
            }
        }

        /// <summary>
        /// Returns the source database, not the SQL Server target.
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
            get { return "Export to Microsoft SQL Server"; }
        }

        public bool SchemaOnly
        {
            get { return m_bSchemaOnly; }
            set { m_bSchemaOnly = value; }
        }

        public bool StopOnError
        {
            get { return m_bStopOnError; }
            set { m_bStopOnError = value; }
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
        /// Runs strCommand against the source, builds a table named "Command" from the rowset's
        /// columns, then loads the rowset's rows into it.
        /// </summary>
        public DataTable GetSourceCommandData(string strCommand)
        {
            DataTable dt = null;
            SqlCeCmd2 cmd = new SqlCeCmd2(m_dbSqlCe, strCommand);
            SqlCeRowset rset = cmd.ExecuteQuery();

            dt = rset.BuildDataTable("Command");
            rset.LoadDataTable(dt);
            return dt;
        }

        /// <summary>
        /// Wraps the import's error list in a new read-only view on each call.
        /// </summary>
        public ReadOnlyCollection<TransferError> Errors
        {
            get { return new ReadOnlyCollection<TransferError>(m_import.Errors); }
        }

        /// <summary>
        /// Returns Name, so controls that display objects through ToString show the engine's name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
