using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.ObjectModel;

using Dallerex;

using Dallerex.Data;
using Dallerex.Data.Sql;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.OleDb;
using Dallerex.Data.Gui;
using Dallerex.Data.Gui.Sql;
using Dallerex.Data.Editing;

namespace DataPortConsole.Database.Transfer
{
  /// <summary>
  /// Handles importing data from a SQL Server database.
  /// </summary>
  public class ImportFromSql : IImportEngine
  {
    SqlCeDatabase m_dbSqlCe;
    SqlDatabase m_dbSql;
    OleDbExport m_export;
    ProductLicense m_license;
    bool m_bAppendMode;
    /// <summary>
    /// Row counting defaults to on; append mode defaults to off, so existing data is deleted unless
    /// changed.
    /// </summary>
    bool m_countRows = true;


    /// <summary>
    /// Creates the ImportFromSql object.
    /// </summary>
    /// <param name="dbSqlCe">The database to import into.</param>
    /// <param name="license">The product license.</param>
    public ImportFromSql(SqlCeDatabase dbSqlCe, ProductLicense license)
    {
      m_dbSqlCe = dbSqlCe;
      m_license = license;
      StandIn.OleDb.OleDbDataSource.SqlServerFolder = DataPortConsole.Properties.Settings.Default.SqlSrvDataFolder;
    }

    /// <summary>
    /// Opens the source SQL Server database.
    /// </summary>
    /// <param name="parentForm">The parent form.</param>
    /// <returns>True on success, false otherwise.</returns>
    public bool OpenSource(Form parentForm)
    {
      SqlServerDatabaseDialog dialog = new SqlServerDatabaseDialog();
      bool bRet  = false;

      // read values from the settings
      dialog.Version = (SqlServerVersion)DataPortConsole.Properties.Settings.Default.SqlSrvVersion;
      dialog.Server = DataPortConsole.Properties.Settings.Default.SqlSrvServerName;
      dialog.Database = DataPortConsole.Properties.Settings.Default.SqlSrvDatabase;
      dialog.UserName = DataPortConsole.Properties.Settings.Default.SqlSrvUserName;
      dialog.Authentication = (SqlAuthentication)DataPortConsole.Properties.Settings.Default.SqlSrvAuthentication;

      if (dialog.ShowDialog() == DialogResult.OK)
      {
        // The connection is created before the settings are written, and the settings are written
        // even if opening fails below.
        m_dbSql = new SqlDatabase(dialog.Server, dialog.Database, dialog.AttachFilename);
        m_dbSql.License = m_license;

        m_dbSql.Authentication = dialog.Authentication;
        m_dbSql.Version = dialog.Version;

        // write values to the settings
        DataPortConsole.Properties.Settings.Default.SqlSrvServerName = dialog.Server;
        DataPortConsole.Properties.Settings.Default.SqlSrvDatabase = dialog.Database;
        DataPortConsole.Properties.Settings.Default.SqlSrvUserName = dialog.UserName;
        DataPortConsole.Properties.Settings.Default.SqlSrvVersion = (int)dialog.Version;
        DataPortConsole.Properties.Settings.Default.SqlSrvAuthentication = (int)dialog.Authentication;

        // User name and password go to the connection only for user-name/password authentication;
        // the password is never stored in the settings.
        if (dialog.Authentication == SqlAuthentication.UserNamePassword)
        {
          m_dbSql.UserName = dialog.UserName;
          m_dbSql.Password = dialog.Password;
        }

        try
        {
          parentForm.Cursor = Cursors.WaitCursor;
          m_dbSql.Open();

          // The exporter exists only after a successful open; the events and most properties below
          // dereference it and need OpenSource to have returned true.
          m_export = new OleDbExport(m_dbSql);

          bRet = true;
        }
        catch (DbException e)
        {
          DbExceptionDialog dialogErr = new DbExceptionDialog(e);
          // The cursor is reset before the error dialog so the dialog does not show a wait cursor;
          // finally resets it again on every path.
          parentForm.Cursor = Cursors.Default;
          dialogErr.ShowDialog();
        }
        finally
        {
          parentForm.Cursor = Cursors.Default;
        }
      }

      return bRet;
    }

    /// <summary>
    /// Handlers are attached straight to the exporter, so subscribing before OpenSource succeeds
    /// throws.
    /// </summary>
    public event DataTransferEventHandler TransferProgress
    {
      add { m_export.ExportProgress += value; }
      remove { m_export.ExportProgress -= value; }
    }

    public event RowTransferEventHandler RowProgress
    {
      add { m_export.RowExported += value; }
      remove { m_export.RowExported -= value; }
    }

    /// <summary>
    /// Transfers the source data to SQL CE.
    /// </summary>
    public void TransferData()
    {
      // Append mode and row counting are stored here and copied to the exporter just before the
      // export, unlike SchemaOnly and StopOnError, which go straight to the exporter.
      m_export.AppendMode = m_bAppendMode;
      m_export.CountSourceRows = m_countRows;
      m_export.ExportDatabase(m_dbSqlCe);
    }

    /// <summary>
    /// Returns the open DbDatabase.
    /// </summary>
    public DbDatabase DbDatabase
    {
      get { return m_dbSql; }
    }

    public DbTransfer DbTransfer
    {
      get { return m_export; }
    }

    public string Name
    {
      get { return "Import from Microsoft SQL Server"; }
    }
    
    /// <summary>
    /// Closes the database managed by the import process.
    /// </summary>
    public void Close()
    {
      // Safe to call when OpenSource was cancelled, because the connection is then still null.
      if (m_dbSql != null)
        m_dbSql.Dispose();
    }
    
    /// <summary>
    /// If true, only schema (structure) should be imported.
    /// </summary>
    public bool SchemaOnly
    {
      get { return m_export.SchemaOnly; }
      set { m_export.SchemaOnly = value; }
    }

    /// <summary>
    /// If true, the transfer process is stopped when an error is reported.
    /// </summary>
    public bool StopOnError
    {
      get { return m_export.StopOnError; }
      set { m_export.StopOnError = value; }
    }

    /// <summary>
    /// If true, data being transferred is appended to each table. If false,
    /// existing data is deleted.
    /// </summary>
    public bool AppendMode
    {
      get { return m_bAppendMode; }
      set { m_bAppendMode = value; }
    }

    /// <summary>
    /// If true, the source table(s) are scanned to obtain a row count.
    /// </summary>
    public bool CountSourceRows
    {
      get { return m_countRows; }
      set { m_countRows = value; }
    }

    /// <summary>
    /// Executes a command on the source database and returns its data.
    /// </summary>
    /// <param name="strCommand">The command to execute.</param>
    /// <returns>The command data.</returns>
    public DataTable GetSourceCommandData(string strCommand)
    {
      DataTable dt = null;

      // Runs against the source connection and loads the whole result into memory as a table named
      // "Command".
      OleDbCommand command = new OleDbCommand(m_dbSql, strCommand);
      OleDbRowset rowset = command.ExecuteRowset();
      dt = rowset.BuildDataTable("Command");
      rowset.LoadDataTable(dt);

      return dt;
    }

    public ReadOnlyCollection<TransferError> Errors
    {
      get { return m_export.Errors; }
    }

    public override string ToString()
    {
      return "Import from Microsoft SQL Server";
    }
  }
}
