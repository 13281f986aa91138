/*
 * Copies tables from a SQL Server Compact source database, picked by the user in a dialog, into a
 * target SQL Server Compact database given at construction. OpenSource creates and opens the
 * source over the shared pipe and only then builds the exporter. The event accessors,
 * TransferData, DbTransfer and Errors all go through that exporter, so OpenSource must return true
 * before any of them are used. The option properties only store values until TransferData copies
 * them onto the exporter, and Close disposes the source database.
 */
namespace DataPortConsole.Database.Transfer
	{
	using System.Data;
    using System.Collections.ObjectModel;
	using System.Windows.Forms;
	using Dallerex.Data;
	using Dallerex.Data.Gui;
	using Dallerex.Data.Gui.SqlCe;
	using Dallerex.Data.SqlCe.Core;
	using Dallerex.Data.OleDb.Core;

	/// <summary>
	/// Summary description for ImportFromSqlCe.
	/// </summary>
	public class ImportFromSqlCe : IImportEngine, ITransferEngine
		{
        /// <summary>
        /// Null until OpenSource runs, and kept even when opening fails, so Close can still dispose
        /// it.
        /// </summary>
        SqlCeDatabase m_dbSqlCeSrc;
        SqlCeDatabase m_dbSqlCeTgt;
        /// <summary>
        /// Created only after the source database opens successfully.
        /// </summary>
        SqlCeExport m_export;
		PipeConnection m_pipeConn;
		/// <summary>
		/// Defaults are full schema and data, no append, stop at the first error, and count source
		/// rows.
		/// </summary>
		bool m_bSchemaOnly = false;
		bool m_bAppendMode = false;
		bool m_bStopOnError = true;
		bool m_countRows = true;

		public ImportFromSqlCe(SqlCeDatabase dbSqlCeTgt, PipeConnection pipeConn)
			{
			m_dbSqlCeTgt = dbSqlCeTgt;
			m_pipeConn = pipeConn;
			}

	#region IImportEngine and ITransferEngine Members

		public bool OpenSource(Form parentForm)
			{
			m_dbSqlCeSrc = new SqlCeDatabase(m_pipeConn.Pipe);
			SqlCeDatabaseDialog dlg = new SqlCeDatabaseDialog(m_dbSqlCeSrc, m_pipeConn.Pipe);
            dlg.CreateMode = false;
			if ( dlg.ShowDialog() == DialogResult.OK )
				{
				// A cancelled dialog or a failed Open returns false and leaves m_export unset.
				if ( m_dbSqlCeSrc.Open() )
					{
					m_export = new SqlCeExport(m_dbSqlCeSrc);
					return true;
					}
				}
			return false;
			}

        /// <summary>
        /// Add event to be fired when data transfer about to start, in progress or completed.
        /// </summary>
        public event DataTransferEventHandler TransferProgress
            {
            add { m_export.ExportProgress += value; }
            remove { m_export.ExportProgress -= value; }
            }

        /// <summary>
        /// Add event to be fired when data transfer about to start, in progress or completed.
        /// </summary>
        public event RowTransferEventHandler RowProgress
            {
            add { m_export.RowExported += value; }
            remove { m_export.RowExported -= value; }
            }

        /// <summary>
        /// Called to transfer data from Microsoft SQL server compact edition to another database engine.
        /// </summary>
        public void TransferData()
            {
            // The stored options are copied onto the exporter on every call, so changes made
            // between transfers take effect on the next one.
            m_export.SchemaOnly = this.SchemaOnly;
            m_export.AppendMode = m_bAppendMode;
            m_export.StopOnError = m_bStopOnError;
			m_export.CountSourceRows = m_countRows;
            m_export.ExportTo(m_dbSqlCeTgt);
            }

		public DbDatabase DbDatabase
			{
			get { return m_dbSqlCeSrc; }
			}
	
		public DbTransfer DbTransfer
			{
			get { return m_export; }
			}
					
		public string Name
			{
			get { return "Import from Microsoft SQL Compact Edition"; }
			}
	
		public void Close()
			{
            if (m_dbSqlCeSrc != null)
                m_dbSqlCeSrc.Dispose();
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
		/// Runs strCommand against the source database, builds a DataTable named "Command" from the
		/// rowset's columns, and then fills it with the rows.
		/// </summary>
		public DataTable GetSourceCommandData(string strCommand)
			{
			DataTable dataTable = null;
			SqlCeCmd2 sqlCeCmd = new SqlCeCmd2(m_dbSqlCeSrc, strCommand);
			SqlCeRowset sqlCeRowset = sqlCeCmd.ExecuteQuery();
			dataTable = sqlCeRowset.BuildDataTable("Command");
			sqlCeRowset.LoadDataTable(dataTable);
			return dataTable;
			}

        public ReadOnlyCollection<TransferError> Errors
			{
			// Each read builds a new read-only wrapper around the exporter's error list.
			get { return new ReadOnlyCollection<TransferError>(m_export.Errors); }
			}
	
		#endregion
	
		/// <summary>
		/// Returns the name of the object.
		/// </summary>
		public override string ToString()
			{
			return this.Name;
			}
		}
	}
