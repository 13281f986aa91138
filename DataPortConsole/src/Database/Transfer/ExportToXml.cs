namespace DataPortConsole.Database.Transfer
	{
	using System.Data;
    using System.Collections.ObjectModel;
	using System.Windows.Forms;
	using Dallerex.Data;
	using Dallerex.Data.SqlCe;
	using SqlCeCore = Dallerex.Data.SqlCe.Core;
	using Dallerex.Data.Xml;

	/// <summary>
	/// Summary description for ExportToXml.
	/// </summary>
	public class ExportToXml : IExportEngine, ITransferEngine
		{
        SqlCeCore.SqlCeDatabase m_dbSqlCe;
        XmlExport m_xmlExport;
		bool m_bSchemaOnly = false;
		bool m_bStopOnError = true;
		bool m_countRows = true;
		string m_strXmlFileName;
		
		public ExportToXml(SqlCeCore.SqlCeDatabase dbSqlCe)
			{
			m_dbSqlCe = dbSqlCe;
			// The exporter is created here, so the events can be subscribed before CreateTarget.
			// ImportFromSqlCe differs, because it has no exporter until OpenSource succeeds.
			m_xmlExport = new XmlExport(dbSqlCe);
			}

	#region IExportEngine and ITransferEngine Members
		/// <summary>
		/// Gets a value indicates whether the component can open the target using Open target method.
		/// </summary>
		public bool CanOpenTarget
			{
			// The target is always a new file chosen in CreateTarget, so OpenTarget always returns
			// false.
			get { return false; }
			}

		/// <summary>
		/// Gets a value indicates whether the component can create the target using Create target method.
		/// </summary>
		public bool CanCreateTarget
			{
			get { return true; }
			}

		/// <summary>
		/// Called to open a target (for import only).
		/// </summary>
		/// <param name="parentFonr">The parent form</param>
		public bool OpenTarget(Form parentFonr)
			{
			return false;
			}

		/// <summary>
		/// Called to create a target (for export only).
		/// </summary>
		/// <param name="parentForm">The parent form</param>
		public bool CreateTarget(Form parentForm)
			{
			// Create the output file:
			SaveFileDialog dlgSave = new SaveFileDialog();
			// CreatePrompt asks before creating a file that does not exist yet. SaveFileDialog's
			// OverwritePrompt, true by default, asks before replacing an existing one.
			dlgSave.CreatePrompt = true;
			dlgSave.DefaultExt = "xml";
			dlgSave.Filter = "XML files|*.xml|All files|*.*";
			dlgSave.FilterIndex = 1;			
			if ( dlgSave.ShowDialog() != DialogResult.OK )
				return false;
			// m_strXmlFileName stays null until a file is chosen here, and TransferData passes it
			// to ExportTo.
			m_strXmlFileName = dlgSave.FileName;
			return true;
			}

        /// <summary>
        /// Add event to be fired when data transfer about to start, in progress or completed.
        /// </summary>
        public event DataTransferEventHandler TransferProgress
            {
            add { m_xmlExport.ExportProgress += value; }
            remove { m_xmlExport.ExportProgress -= value; }
            }

        /// <summary>
        /// Add event to be fired when data transfer about to start, in progress or completed.
        /// </summary>
        public event RowTransferEventHandler RowProgress
            {
            add { m_xmlExport.RowExported += value; }
            remove { m_xmlExport.RowExported -= value; }
            }

        /// <summary>
        /// Called to transfer data from Microsoft SQL server compact edition to an XML file.
        /// </summary>
        public void TransferData()
            {
            // SchemaOnly, StopOnError and CountSourceRows are copied at every transfer. No append
            // setting is passed to the XML exporter.
            m_xmlExport.SchemaOnly = this.SchemaOnly;
            m_xmlExport.StopOnError = m_bStopOnError;
			m_xmlExport.CountSourceRows = m_countRows;
            m_xmlExport.ExportTo(m_strXmlFileName);
            }

		public DbDatabase DbDatabase
			{
			get { return m_dbSqlCe; }
			}
		
		public DbTransfer DbTransfer
			{
			get { return m_xmlExport; }
			}

		public string Name
			{
			get { return "Export to Microsoft DataSet XML"; }
			}

		/// <summary>
		/// Close the target; nothing to release.
		/// </summary>
        public void Close()
            {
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
			// The getter always returns false, and the setter ignores the value it is given.
			get { return false; }
			set { }
			}

		public bool CountSourceRows
			{
			get { return m_countRows; }
			set { m_countRows = value; }
			}

		public DataTable GetSourceCommandData(string strCommand)
			{
			DataTable dataTable = null;
			// Queries run against the database given to the constructor, which is also the export
			// source.
			SqlCeCore.SqlCeCmd2 sqlCeCmd = new SqlCeCore.SqlCeCmd2(m_dbSqlCe, strCommand);
			SqlCeCore.SqlCeRowset sqlCeRowset = sqlCeCmd.ExecuteQuery();
			dataTable = sqlCeRowset.BuildDataTable("Command");
			sqlCeRowset.LoadDataTable(dataTable);
			return dataTable;
			}

        public ReadOnlyCollection<TransferError> Errors
			{
			// The exporter's collection is returned as is, whereas ImportFromSqlCe wraps its
			// errors in a new view on each read.
			get { return m_xmlExport.Errors; }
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
