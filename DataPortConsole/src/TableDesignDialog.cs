/*
 * Lets a user design the columns of a SQL CE table in a grid bound to the in-memory DataTable
 * dtColumn, then turns those rows into DDL. With no table given it issues one CREATE TABLE. In
 * Transform mode it creates a new table and copies data into it through SqlCeTableCopy. In Alter
 * mode it either sends per-column ALTER TABLE statements inside a transaction or, once a row has
 * been inserted or dragged, rebuilds the table under a temporary name and renames it back. Row
 * states and the Original/Current row versions decide which statements are emitted, so loaded rows
 * must be accepted before the user edits them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;

using Dallerex.Data;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Gui;

using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
	public class TableDesignDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Table being altered or copied; null means a new table is being created, and
		/// UpdateControls, btnOK_Click and the Insert-key handler all branch on that.
		/// </summary>
		private SqlCeTable m_table;
		private SqlCeTransaction m_transaction;
		private DatabaseProperties m_dbProps;
		private PersistWindowState m_windowState;
		/// <summary>
		/// Set when a row is inserted with the Insert key on an existing table, or when a row is
		/// dragged to a new position; OK then rebuilds the whole table instead of sending ALTER
		/// statements.
		/// </summary>
		private bool m_rebuildRequired;
		/// <summary>
		/// Cleared by Cancel so that CellValidating does no type checks while the form closes.
		/// </summary>
		private bool m_validateGrid = true;
		
		/// <summary>
		/// Drag and drop support
		/// </summary>
		private Rectangle m_rectDrag;
		/// <summary>
		/// Grid row index under the mouse at MouseDown; -1 when the press was not on a row or after
		/// a drop has completed.
		/// </summary>
		private int m_iDragRow = -1;
		/// <summary>
		/// Row currently under the cursor during a drag; CellPainting draws the drop marker on it,
		/// and -1 means no marker.
		/// </summary>
		private int m_iDragCurrent = -1;
		
		private TableDesignMode m_mode;
		private System.Windows.Forms.Label lblTableName;
		private System.Windows.Forms.TextBox txtTableName;
		private System.Data.DataSet dsTable;
		private System.Data.DataTable dtColumn;
		private System.Data.DataColumn dataColumn1;
		private DataPortConsole.Controls.DataGridViewEx gridTable;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Windows.Forms.Label lblIncrement;
		private System.Windows.Forms.TextBox txtSeed;
		private System.Windows.Forms.Label lblSeed;
		private System.Windows.Forms.CheckBox chkIdentity;
		private System.Windows.Forms.TextBox txtIncrement;
		private System.Windows.Forms.TextBox txtDefault;
		private System.Windows.Forms.Label lblDefault;
		private System.Windows.Forms.CheckBox chkRowGuid;
		private System.Windows.Forms.GroupBox groupIdentity;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Data.DataColumn dataColumn5;
		private System.Windows.Forms.DataGridViewTextBoxColumn colNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn colTypeDataGridViewComboBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colNullDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colPKDataGridViewCheckBoxColumn;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn7;
		private System.Data.DataColumn dataColumn8;
		private System.Data.DataColumn dataColumn9;
		private System.Data.DataColumn dataColumn10;
		
		//Reference to the main forms
		private ConsoleForm m_mainForm;
		
		//Wraps the internal table copy operation
		private SqlCeTableCopy m_tableCopy;
		
		
		
		public TableDesignDialog(ConsoleForm mainForm, 
														 Database.Properties.DatabaseProperties dbProps, 
														 SqlCeTable table,
														 TableDesignMode mode)
		{
			// Must run first: it creates the grid, the data set and the type column that the lines
			// below fill.
			InitializeComponent();
			
			m_table = table;
			m_dbProps = dbProps;
			m_mode = mode;
			m_mainForm = mainForm;
			m_windowState = new PersistWindowState();
			m_windowState.Parent = this;
			m_windowState.RegistryPath = 
				@"Software\Dallerex\DataPortConsole\TableDesignDialog";
			
			// The default type list must exist before FillTable, which adds only the loaded types
			// that are missing from it.
			InitializeTypeComboBox();
			
			if(table != null)
			{
				// Filled without the grid's new-row line: Mono's grid otherwise starts a new row
				// of its own for each row added and commits it empty.
				gridTable.AllowUserToAddRows = false;
				FillTable();
				gridTable.AllowUserToAddRows = true;
				
				if(m_mode == TableDesignMode.Alter)
				{
					txtTableName.Text = table.Name;
					
					// In Alter mode the identity box stays disabled, because UpdateControls only
					// changes its Enabled state when m_table is null.
					chkIdentity.Enabled = false;
				}
				else
				{
					chkIdentity.Enabled = true;
					
					this.Text = "Copy Table " + m_table.Name;
					
					// Setting the name box also fires txtTableName_TextChanged, which enables the
					// grid and OK for the copy.
					txtTableName.Text = table.Name + "_Copy";
				}
			}
			else
			{
				// Create mode: the grid and OK stay disabled until a non-blank name is typed.
				chkIdentity.Enabled = true;
				gridTable.Enabled = false;
				btnOK.Enabled = false;
			}
		}

		/// <summary>
		/// Reads the name box live, so after the dialog closes it gives the name the user entered
		/// for the new, copied or altered table.
		/// </summary>
		public string TableName
		{
			get
			{
				return txtTableName.Text;
			}
		}

		/// <summary>
		/// Fills the Type combo column with the default type texts, with sized types carrying a
		/// default size; the column is Sorted, so the list shows in alphabetical order whatever the
		/// order of this array.
		/// </summary>
		private void InitializeTypeComboBox()
		{
		  //Sqlce supported data types
		  //bigint
			//binary (maximum length = 8000)
			//bit
			//datetime
			//decimal, dec (maximum precision = 38)
			//float (maximum precision = 15)
			//image
			//int
			//money
			//nchar (maximum length = 4000)
			//ntext
			//numeric (maximum precision = 38)
			//nvarchar (maximum length = 4000)
			//real
			//rowversion (automatic, not user-definable)
			//smallint
			//tinyint
			//timestamp (synonym for rowversion)
			//uniqueidentifier
			//varbinary (maximum length = 8000)
			
			string[] types = new string[]{"",
																		"bigint",
																		"binary(50)",
																		"bit", 
																		"datetime",
																		"float",
																		"image",
																		"int",  
																		"money",
																		"nchar(50)",
																		"ntext",
																		"numeric(18,0)",
																		"nvarchar(50)",
																		"real",
																		"rowversion",
																		"smallint",
																		"tinyint",
																		"timestamp",
																		"uniqueidentifier", 
																		"varbinary(50)"};
			
			foreach(string type in types)
			{
				this.colTypeDataGridViewComboBoxColumn.Items.Add(type); 
			}
		}

		/// <summary>
		/// Linear, case-insensitive scan of the combo items in the current culture; for example
		/// "INT" matches "int".
		/// </summary>
		private bool TypeExistsInCombo(string strType)
		{	
			StringComparer comparer = StringComparer.CurrentCultureIgnoreCase;
			
			foreach(object item in this.colTypeDataGridViewComboBoxColumn.Items)
			{
				if(comparer.Compare(item.ToString(), strType) == 0)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Builds the type text from the lower-cased SQL type name plus arguments chosen by
		/// NumArgs: 1 gives the size, so nvarchar with Size 100 becomes "nvarchar(100)"; 2 gives
		/// precision and scale, so numeric 18,2 becomes "numeric(18,2)"; any other count gives the
		/// bare name, such as "int".
		/// </summary>
		private string SqlTypeName(SqlCeColumn column)
		{	
			    StringBuilder sb = new StringBuilder();
					sb.Append(column.Type.SqlTypeName.ToLower());
					switch(column.Type.NumArgs)
					{
						case 1: 
							{
								sb.Append("(");
								sb.Append(column.Size);
								sb.Append(")");
								break;
							}
						case 2:
							{
								sb.Append("(");
								sb.Append(column.Precision);
								sb.Append(",");
								sb.Append(column.Scale);
								sb.Append(")");
								break;
							}
					}
					
				    string strType = sb.ToString();
					return strType;
		}
		
		/// <summary>
		/// Escapes a name so that it can be placed inside a quoted identifier.
		/// </summary>
		private static string EscapeName(string name)
		{
			// Doubles each double quote, so my"col becomes my""col, which reads as a single
			// identifier when placed between quotes.
			return name.Replace("\"", "\"\"");
		}
		
		/// <summary>
		/// Populate the dataset with the column defintion of the given table.
		/// </summary>
		private void FillTable()
		{
			// The schema is loaded before Columns is read.
			m_table.LoadSchema();
			
			for(int i=0; i<m_table.Columns.Count; i++)
			{
				SqlCeColumn col = 			m_table.Columns[i] as SqlCeColumn;
				
				// Values below are set by position, in the column order given to dtColumn in
				// InitializeComponent; reordering those columns would shift every index here.
				DataRow row = dtColumn.NewRow();
					//colName, colType, colNull, colPK, 
					//colIdentity, colSeed, colIncrement, colRowGuid, colDefault
				    
				    string strType = SqlTypeName(col);
				    
				    // A loaded type such as nvarchar(100) is added to the list so that the combo
				    // cell can display it.
				    if(!TypeExistsInCombo(strType))
				    {
						this.colTypeDataGridViewComboBoxColumn.Items.Add(strType); 
				    }
				    
					row[0] = col.Name;
					row[1] = strType;
					row[2] = col.IsNullable;
					row[3] = col.PrimaryKey;
					row[4] = col.IsIdentity;
					row[5] = col.Seed;
					row[6] = col.Increment;
					row[7] = col.RowGuid;
					row[8] = col.Default;
					
					//Store the original column which is stored in the added 
					//colOriginal column
					row[9] = col;
					
					dtColumn.Rows.Add(row);
				// Accepting each row marks it Unchanged with Original equal to Current, so later
				// edits make it Modified and AlterRow can compare the two versions, while rows
				// typed into the grid stay Added.
				row.AcceptChanges();
			}
			
			dtColumn.AcceptChanges();
		}

		/// <summary>
		/// Called on row entry: seed and increment are enabled only for an int or bigint row whose
		/// identity flag is set, and Row GUID only for a uniqueidentifier row; sized or other types
		/// enable neither.
		/// </summary>
		private void UpdateControls(DataRow row)
		{
			bool bIntegral = false;
			bool bIdentityProperty = false;
			bool bIdentity = (bool) row["colIdentity"];
			
			string type = row["colType"].ToString();
			
			switch(type.ToLower())
			{
				case "bigint":
				case "int":
					{
						bIntegral = true;
						break;
					}
				case "uniqueidentifier":
					{
						bIdentityProperty = true;
						break;
					}
			}
			
			// Only in create mode does the identity box follow the row's type.
			if(m_table == null) 
			{
				chkIdentity.Enabled = bIntegral;
			}
			
			lblSeed.Enabled = (bIntegral) ? bIdentity : false;
			txtSeed.Enabled = (bIntegral) ? bIdentity : false;
			
			lblIncrement.Enabled = (bIntegral) ? bIdentity : false;
			txtIncrement.Enabled = (bIntegral) ? bIdentity : false;
			
			chkRowGuid.Enabled = bIdentityProperty;
		}

		/// <summary>
		/// Builds one column definition: the quoted name, the type text, IDENTITY(seed,increment)
		/// for an int or bigint identity, ROWGUIDCOL for a flagged uniqueidentifier, any default,
		/// then NOT NULL. For example, Id as int identity 1,1 that is not nullable gives "Id" int
		/// IDENTITY(1,1).
		/// </summary>
		private string RowToSQL(DataRow row)
		{
			StringComparer comparer = StringComparer.CurrentCultureIgnoreCase;
			StringBuilder sb = new StringBuilder();
			
			bool allowNull = (bool) row["colNull", DataRowVersion.Current];
			bool identity = (bool) row["colIdentity", DataRowVersion.Current];
			string type = row["colType", DataRowVersion.Current].ToString();
			string defValue = row["colDefault", DataRowVersion.Current].ToString();
			
			sb.Append("\"");
			sb.Append(EscapeName(row[0].ToString()));
			sb.Append("\" ");
			// The type and default texts go in verbatim, so a default such as 0 or 'abc' has to be
			// written as SQL.
			sb.Append(type);
			
			switch(type.ToLower())
			{
				case "int":
				case "bigint":
					{
						if((bool) row["colIdentity"])
						{
							sb.Append(" IDENTITY(");
							sb.Append(row["colSeed"].ToString());
							sb.Append(",");
							sb.Append(row["colIncrement"].ToString());
							sb.Append(")");
						}
						break;
					}
				case "uniqueidentifier":
					{
						if((bool) row["colRowGuid"])
						{
							sb.Append(" ROWGUIDCOL");
						}
						break;
					}
			} 
			
			if(defValue.Length > 0)
			{
				sb.Append(" DEFAULT ").Append(defValue);
			}
			
			// An identity column never gets NOT NULL, even with Nullable unchecked.
			if(!allowNull && !identity)
			{
				sb.Append(" NOT NULL");
			}
			
			return sb.ToString();
		}
		
		/// <summary>
		/// For a Modified row, compares the Original and Current values and sends only the
		/// statements for the groups that changed: rename, default, type with nullability, then
		/// seed with increment. The rename runs first so that the later statements can use the
		/// current name.
		/// </summary>
		private void AlterRow(DataRow row)
		{
			SqlCeDatabase db = m_dbProps.Database;
			SqlCeCmd cmd = new SqlCeCmd(db);
			
			StringComparer comparer = StringComparer.CurrentCultureIgnoreCase;
			StringBuilder sb = new StringBuilder();
			
			// The comparison ignores case, so renaming id to ID sends no rename.
			if(comparer.Compare(
				row["colName", DataRowVersion.Original].ToString(), 
				row["colName", DataRowVersion.Current]) != 0)
			{
				// The column is looked up by its original name, because the table still has that
				// name at this point.
				SqlCeColumn col = m_table.Columns[row["colName", DataRowVersion.Original].ToString()] 
					as SqlCeColumn;
				col.Rename(row["colName", DataRowVersion.Current].ToString());
			}
			
			if(comparer.Compare(
				row["colDefault", DataRowVersion.Original].ToString(), 
				row["colDefault", DataRowVersion.Current]) != 0)
			{
				sb.Length = 0;
				sb.Append("ALTER TABLE \"").Append(EscapeName(m_table.Name)).Append("\" ALTER COLUMN \"");
				sb.Append(EscapeName(row["colName", DataRowVersion.Current].ToString())).Append("\" ");
				
					if(row["colDefault", DataRowVersion.Current].ToString().Length > 0)
					{
						sb.Append("SET DEFAULT ").Append(row["colDefault", DataRowVersion.Current].ToString());
					}
					else
					{
						// A cleared default box removes the existing default.
						sb.Append("DROP DEFAULT ");
					}
				    
					cmd.CommandText = sb.ToString();
					cmd.Execute();
			}
			
			if(comparer.Compare(
				row["colType", DataRowVersion.Original].ToString(), 
				row["colType", DataRowVersion.Current]) != 0
				||
				(bool)row["colNull", DataRowVersion.Original] != 
				(bool)row["colNull", DataRowVersion.Current])
			{
				// Type and nullability are always sent together; unchecking Nullable on
				// nvarchar(50) sends ALTER COLUMN "c" nvarchar(50) NOT NULL.
				sb.Length = 0;
				sb.Append("ALTER TABLE \"").Append(EscapeName(m_table.Name)).Append("\" ALTER COLUMN \"");
				sb.Append(EscapeName(row["colName", DataRowVersion.Current].ToString())).Append("\" ");
				sb.Append(row["colType", DataRowVersion.Current].ToString());	
				
				if((bool)row["colNull", DataRowVersion.Current])
				{
					sb.Append(" NULL");
				}
				else
				{
					sb.Append(" NOT NULL");
				}
					
				cmd.CommandText = sb.ToString();
				cmd.Execute();
			}
			
			if((int)row["colSeed", DataRowVersion.Original] != 
				(int)row["colSeed", DataRowVersion.Current] 
				||	
				(int)row["colIncrement", DataRowVersion.Original] != 
				(int)row["colIncrement", DataRowVersion.Current])
			{
				sb.Length = 0;
				sb.Append("ALTER TABLE \"").Append(EscapeName(m_table.Name)).Append("\" ALTER COLUMN \"");
				sb.Append(EscapeName(row["colName", DataRowVersion.Current].ToString())).Append("\" IDENTITY(");
				sb.Append(row["colSeed", DataRowVersion.Current].ToString()).Append(",");
				sb.Append(row["colIncrement", DataRowVersion.Current].ToString()).Append(")");
				
				cmd.CommandText = sb.ToString();
				cmd.Execute();
			}
			
			cmd.Dispose();
		}

		/// <summary>
		/// Uses the name in the dialog and includes the primary key constraint.
		/// </summary>
		private string CreateTableCommand()
		{
			return CreateTableCommand(txtTableName.Text, true);
		}
		
		/// <summary>
		/// Writes one line per row that is not deleted, then, if asked and at least one row has PK
		/// set, a CONSTRAINT "PK_&lt;name&gt;" PRIMARY KEY clause listing those columns in grid
		/// order. For rows Id (PK, int) and Name (nullable nvarchar(50)) it gives CREATE TABLE "T"
		/// ( "Id" int NOT NULL, "Name" nvarchar(50), CONSTRAINT "PK_T" PRIMARY KEY ("Id")).
		/// </summary>
		private string CreateTableCommand(string tableName, bool createPK)
		{
				StringBuilder sb = new StringBuilder();
				sb.Append("CREATE TABLE \"");
				sb.Append(EscapeName(tableName));
				sb.Append("\" (");
				
				int count = 0;
				int written = 0;
				
				for(int i=0; i<dtColumn.Rows.Count; i++)
				{
					DataRow row = dtColumn.Rows[i];

					// A deleted row's current values cannot be read, so it is skipped.
					if(row.RowState == DataRowState.Deleted)
					{
						continue;
					}

					// written counts only the emitted columns, so the comma separators stay right
					// when deleted rows are skipped.
					if(written++ > 0)
					{
						sb.Append(","); 
					} 

					sb.Append("\n");

					sb.Append(RowToSQL(row));

					//Examine column to see if it is part of the primary key
					bool bPK = (bool) row["colPK"];
							
					if(bPK)
					{
						count++;
					}
				}
						
				if(createPK && count > 0)
				{
					// The constraint name comes from the name box, not from tableName.
					sb.Append(",\nCONSTRAINT \"PK_");
					sb.Append(EscapeName(txtTableName.Text));
					sb.Append("\" PRIMARY KEY (");
							
					count = 0;
							
					for(int i=0; i<dtColumn.Rows.Count; i++)
					{
						DataRow row = dtColumn.Rows[i];
								
						//Examine column to see if it is part of the primary key
						bool bPK = row.RowState != DataRowState.Deleted && (bool) row["colPK"];
							
						if(bPK)
						{
							if(count++ > 0)
							{
								sb.Append(",\n");
							}
							
							sb.Append("\"");
							sb.Append(EscapeName(row["colName"].ToString()));
							sb.Append("\"");
								
						}
					}
							
					sb.Append(")");
				}
				
				sb.Append(")");
				
				return sb.ToString();
		}
		private bool CreateTable()
		{
			return CreateTable(txtTableName.Text, true);
		}
		
		/// <summary>
		/// Runs the CREATE in its own transaction and returns true only after a commit; a
		/// DbException is shown in DbExceptionDialog and any other error in a message box, and both
		/// roll back.
		/// </summary>
		private bool CreateTable(string tableName, bool createPK)
		{
			SqlCeDatabase db = m_dbProps.Database;
			
			
			SqlCeCmd cmd = 
				new SqlCeCmd(db, 
										 CreateTableCommand(tableName, createPK)
					);
			
			
			
			SqlCeTransaction tran = db.BeginTransaction();
			bool bReturn = false;
			
			
			
			this.Cursor = Cursors.WaitCursor;
				try
				{
					cmd.Execute();
					tran.Commit();
					
					bReturn = true;
					
					this.Cursor = Cursors.Default;
				}
				catch(DbException db_ex)
				{
					DbExceptionDialog dlg = new DbExceptionDialog(db_ex);
					this.Cursor = Cursors.Default;
					dlg.ShowDialog();
					
					tran.Rollback();
				}
				catch(Exception ex)
				{
					this.Cursor = Cursors.Default;
					tran.Rollback();
					MessageBox.Show(ex.Message, "Error", 
													MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				finally
				{
					tran.Dispose();
		  			cmd.Dispose();	
				}
				
				return bReturn; 
		}
		
		/// <summary>
		/// Re-runs the stored CreateCommand of each non-primary-key index, each unique constraint,
		/// each foreign key in another table whose RefTable is this table object, and each of this
		/// table's own foreign keys. The primary key is left out because AlterTable adds it.
		/// </summary>
		private void ReconnectTable (SqlCeTable table)
		{
				SqlCeCmd cmd = new SqlCeCmd(m_dbProps.Database);
				
				//Create any indexes that were on the table
				foreach(SqlCeIndex index in table.Indexes)
				{
					if(!index.IsPrimaryKey)
					{
						cmd.CommandText = index.CreateCommand;
						cmd.Execute();
					}
				}
				
				//Create any constraints that were on the table
				foreach(SqlCeIndex index in table.UniqueConstraints)
				{
					cmd.CommandText = index.CreateCommand;
					cmd.Execute();
				}
				  
				//Reconnect the dependent tables
				foreach(SqlCeTable dependentTable in m_dbProps.Database.Tables)
				{
					if(dependentTable != table)
					{
						foreach(SqlCeForeignKey fk in dependentTable.ForeignKeys)
						{
							if(fk.RefTable == table)
							{
								cmd.CommandText = fk.CreateCommand;
								cmd.Execute();
							}
						}
					}
				}
				
				//Reconnect the table's foreign keys
				foreach(SqlCeForeignKey fk in table.ForeignKeys)
				{
					cmd.CommandText = fk.CreateCommand;
					cmd.Execute();
				}
				
				cmd.Dispose();
		}
		
		/// <summary>
		/// Appends _1, _2 and so on until a name is free; for Orders, with Orders_1 already
		/// present, it returns Orders_2.
		/// </summary>
		private string GetUniqueTableName(SqlCeDatabase db, string baseTableName)
		{
			StringBuilder sb = new StringBuilder();
			int i=1;
			bool bName = true;
			
			while(bName)
			{
				sb.Length = 0;
				sb.Append(baseTableName).Append("_").Append(i++);
				
				bName = db.Tables.Contains(sb.ToString());
			}
			
			return sb.ToString();
		}
		
		/// <summary>
		/// Creates the target table with its primary key, maps each surviving original column from
		/// its old name to its current name, then shows TableCopyProgressDialog and passes its
		/// result out as this dialog's result. If CreateTable fails the dialog stays open.
		/// </summary>
		private void CopyTable()
		{
			SqlCeDatabase db = m_dbProps.Database;
			bool bReturn = false;
			
			bReturn = CreateTable(txtTableName.Text, true);
			
			if(bReturn)
			{
				m_tableCopy = new SqlCeTableCopy(db);
				m_tableCopy.SourceName = m_table.Name;
				m_tableCopy.TargetName = txtTableName.Text;
				
				//Add the column mappings
				foreach(DataRow row in this.dtColumn.Rows)
				{
					// Deleted rows cannot be read, and rows added in the grid have no colOriginal,
					// so neither gets a mapping.
					SqlCeColumn col = (row.RowState == DataRowState.Deleted) ? null : row["colOriginal"] as SqlCeColumn;
					if(col != null)
					{
		 				m_tableCopy.MapColumn(col.Name, row["colName"].ToString());
					}
				}
				
				TableCopyProgressDialog dlg = new TableCopyProgressDialog(m_tableCopy);
		 		this.DialogResult = dlg.ShowDialog();
		 		this.Close();
			}
		}
		
		/// <summary>
		/// Creates a copy under a unique name without a primary key and maps the columns as
		/// CopyTable does; only when the progress dialog returns OK is the original dropped and the
		/// copy renamed to the old name. Either way the dialog closes with the progress dialog's
		/// result.
		/// </summary>
		private bool RebuildTable()
		{
			
			SqlCeDatabase db = m_dbProps.Database;
			bool bReturn = false;
			
			//Create a new table with a unique name based on the original table
			string newTableName = GetUniqueTableName(db, m_table.Name);
			
			try
			{
					bReturn = CreateTable(newTableName, false);
					
					if(bReturn)
					{
						m_tableCopy = new SqlCeTableCopy(db);
						m_tableCopy.SourceName = m_table.Name;
						m_tableCopy.TargetName = newTableName;
						
						//Add the column mappings
						foreach(DataRow row in this.dtColumn.Rows)
						{
							SqlCeColumn col = (row.RowState == DataRowState.Deleted) ? null : row["colOriginal"] as SqlCeColumn;
							if(col != null)
							{
				 				m_tableCopy.MapColumn(col.Name, row["colName"].ToString());
							}
						}
						
						TableCopyProgressDialog dlg = new TableCopyProgressDialog(m_tableCopy);
				 		DialogResult result = dlg.ShowDialog();
				 		
				 		if(result == DialogResult.OK)
				 		{
					 		SqlCeCmd2 cmd = new SqlCeCmd2(db, m_table.DropCommand);
					 		string oldName;
					 		
					 		try
					 		{
							 		oldName = m_table.Name;
							 		
							 		// The drop runs between db.DisconnectTable and
							 		// db.ReconnectTable on the same table object.
							 		db.DisconnectTable(m_table); 
							 		cmd.Execute();
							 		
							 		//Temporarily rename the table so that the ALTER TABLE
							 		//command can be used to rename the table
							 		m_table.Name = newTableName;
							 		m_table.Rename(oldName);
							 		 
							 		db.ReconnectTable(m_table);
						 	 }
						 	 finally
						 	 {
						 	 	if(cmd != null)
						  		{
						 	 	 cmd.Dispose();
						 	 	}
						 	 }
					 	}
				 		
				 		this.DialogResult = result;
				 		 	
				 		this.Close();
					}
			}
			catch(Exception ex)
			{
				// Any exception from the create, copy or swap lands here; the main form's busy
				// flag is cleared, and the return value reflects only whether CreateTable
				// succeeded.
				m_mainForm.IsBusy = false;
				this.Cursor = Cursors.Default;
				MessageBox.Show(ex.Message, "Error", 
											  MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

			return bReturn;
		}
		
		/// <summary>
		/// Inside one transaction: disconnects the table, renames it if needed, applies ADD, DROP
		/// or AlterRow for each row according to its state, adds the primary key again, reconnects
		/// dependants and commits. Any failure rolls back and returns false.
		/// </summary>
		private bool AlterTable()
		{
			SqlCeDatabase db = m_dbProps.Database;
			
			SqlCeCmd cmd = new SqlCeCmd(db);
			SqlCeTransaction tran = db.BeginTransaction();
			
			StringBuilder sb = new StringBuilder();
			
			bool bReturn = false;
			int j=0;
			int pkCount = 0;
			
			this.Cursor = Cursors.WaitCursor;
				try
				{	
					//Disconnect all dependant tables
					db.DisconnectTable(m_table);
					
					//Rename the table if required
					if(txtTableName.Text.ToLower() != m_table.Name.ToLower())
					{
						m_table.Rename(txtTableName.Text);	
					}
					
					dtColumn.GetChanges ( 
										DataRowState.Added | 
										DataRowState.Deleted | 
										DataRowState.Modified);
					
					for(int i=0; i<dtColumn.Rows.Count; i++)
					{
						DataRow row = dtColumn.Rows[i];
						
						sb = new StringBuilder();
						
						// PK rows are counted only while not deleted, because a deleted row's
						// current values cannot be read.
						if(row.RowState != DataRowState.Deleted)
						{
							if((bool) row["colPK"])
							{
								pkCount++;
							}
						}
						
						switch(row.RowState)
						{
							case DataRowState.Added:
								{
									// The name box is used because the table has already been
									// renamed to it.
									sb.Append("ALTER TABLE \"");
									sb.Append(EscapeName(txtTableName.Text));
									sb.Append("\" ADD COLUMN ");
									sb.Append(RowToSQL(row));
									cmd.CommandText = sb.ToString();
									cmd.Execute();
									break;
								}
							case DataRowState.Deleted:
								{
									sb.Append("ALTER TABLE \"");
									sb.Append(EscapeName(txtTableName.Text));
									sb.Append("\" DROP COLUMN \"");
									// A deleted row has only its Original version, so its name is
									// read from there.
									sb.Append(EscapeName(row["colName", DataRowVersion.Original].ToString()));
									sb.Append("\"");
								
									cmd.CommandText = sb.ToString();
									cmd.Execute();
									break;
								}
							case DataRowState.Modified:
								{
									AlterRow(row);
									break;
								}
						}
					}
					
					
					// Whenever any row is marked PK, the constraint PK_<name> is added listing
					// those columns in grid order, separated by ", ".
					if(pkCount > 0)
					{
						sb = new StringBuilder();
						sb.Append("ALTER TABLE \"");
							sb.Append(EscapeName(txtTableName.Text));
							sb.Append("\" ADD CONSTRAINT \"PK_");
							sb.Append(EscapeName(txtTableName.Text));
							sb.Append("\" PRIMARY KEY (");
									
							j=0;
							
							for(int i=0; i<dtColumn.Rows.Count; i++)
							{
								DataRow row = dtColumn.Rows[i];
								
								if(row.RowState != DataRowState.Deleted)
								{
									//Examine column to see if it is part of the primary key
									bool bPK = (bool) row["colPK"];
												
									if(bPK)
									{
										if(j++ > 0)
										{
											sb.Append(", ");
										}
											
										sb.Append("\"");
										sb.Append(EscapeName(row["colName"].ToString()));
										sb.Append("\"");
									}
								}
							}
							
							sb.Append(")");
							
							cmd.CommandText = sb.ToString();
							cmd.Execute();
					}
				
					// Runs after the key is added, since ReconnectTable skips primary key indexes;
					// the commit follows.
					ReconnectTable(m_table);
					tran.Commit();
					bReturn = true;
					this.Cursor = Cursors.Default;
					
				}
				catch(DbException db_ex)
				{
					DbExceptionDialog dlg = new DbExceptionDialog(db_ex);
					this.Cursor = Cursors.Default;
					dlg.ShowDialog();
					
					tran.Rollback();
				}
				catch(Exception ex)
				{
					this.Cursor = Cursors.Default;
					MessageBox.Show(ex.Message, "Error", 
													MessageBoxButtons.OK, MessageBoxIcon.Stop);
					tran.Rollback();
				}
				finally
				{
					tran.Dispose();
		  			cmd.Dispose();			
				}
				
				return bReturn;
		}

		private void gridTable_RowEnter(object sender, 
																		DataGridViewCellEventArgs e)
		{
			// Rows without a DataRowView behind them are ignored.
			DataRowView view = gridTable.Rows[e.RowIndex].DataBoundItem as DataRowView;
			if(view != null)
			{
				 DataRow row = view.Row;
				 UpdateControls(row);
			}
		}

		/// <summary>
		/// Handling the event, even with an empty body, keeps the grid from showing its own
		/// data-error dialog.
		/// </summary>
		private void gridTable_DataError(object sender, 
																		 DataGridViewDataErrorEventArgs e)
		{
		}

		private void gridTable_EditingControlShowing(object sender,  
																								 DataGridViewEditingControlShowingEventArgs e)
		{
			if(e.Control is ComboBox)
			{
				ComboBox cmb = e.Control as ComboBox;
				
				if(cmb != null)
				{
					// The type editor becomes an editable box with append completion, so types not
					// in the list, such as nvarchar(200), can be typed.
					cmb.AutoCompleteMode = AutoCompleteMode.Append;
					cmb.DropDownStyle = ComboBoxStyle.DropDown;
					// Mono's grid leaves the type unselected, so a typed type went in front of it.
					cmb.SelectAll();
				}
			}
		}

		private void gridTable_CellValidating(object sender, 
																					DataGridViewCellValidatingEventArgs e)
		{
			if(!m_validateGrid)
			{
				return;
			}
			
			// Column 1 is the Type column, matching the order passed to the grid's
			// Columns.AddRange.
			if(e.ColumnIndex == 1) //Validate data type column
			{
				string strType = (string)e.FormattedValue;
				
				DataGridViewCell cell = gridTable[e.ColumnIndex, e.RowIndex];
				// The cell takes the typed text whether or not it is valid, so the error text
				// stays attached to the entered value.
				cell.Value = strType;
								
				if(!SqlCeColumnType.IsValidSqlTypeName(strType))
				{
					// A non-empty ErrorText makes HasErrors true, which blocks OK.
					cell.ErrorText = "Invalid data type: " + strType;
				}
				else
				{	
					if(!TypeExistsInCombo(strType))
				    {
						// Mono gives the open type box the column's items again and fails when
						// the box has no item selected, as for a typed type: the box gets it first.
						ComboBox editor = gridTable.EditingControl as ComboBox;
						if(editor != null && editor.SelectedItem == null)
						{
							editor.SelectedIndex = editor.Items.Add(strType);
						}
						// A valid new type joins the shared list, so other rows can pick it.
						this.colTypeDataGridViewComboBoxColumn.Items.Add(strType); 
				    }
					
					cell.ErrorText = "";
				}
			}
		}

		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Cleared before Close so no type check runs while the form closes.
			m_validateGrid = false;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Any cell with error text, in any row, counts.
		/// </summary>
		private bool HasErrors()
		{
			foreach(DataGridViewRow row in this.gridTable.Rows)
			{
				foreach(DataGridViewCell cell in row.Cells)
				{
					if(cell.ErrorText.Length > 0)
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			StringBuilder sb = new StringBuilder();
			
			CurrencyManager cm =
				(CurrencyManager) this.BindingContext[dsTable, "Column"];
				
			//Need to ensure that the current row has been updated in the data set
			cm.EndCurrentEdit();
			
			if(HasErrors())
			{
				MessageBox.Show("The table definition contains errors. " +
								"Please correct them before proceeding.",
								"Errors",
								MessageBoxButtons.OK,
								MessageBoxIcon.Stop);
				return;
			}
			
			if(m_table == null)
			{
				// With no rows, OK does nothing and the dialog stays open.
				if(dtColumn.Rows.Count == 0)
				{
					return;
				}
				
				if(CreateTable())
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			else
			{
				// CopyTable and RebuildTable set DialogResult and close the form themselves.
				if(m_mode == TableDesignMode.Transform)
				{
					CopyTable();
				}
				else
				{
					if(m_rebuildRequired)
					{
						RebuildTable();
					}
					else
					{
						if(AlterTable())
						{
							this.DialogResult = DialogResult.OK;
							this.Close();
						}
					}
				}
			}
		}

		private void chkIdentity_CheckedChanged(object sender, 
																						System.EventArgs e)
		{ 
			// Seed and increment follow the box directly here, without the type check that
			// UpdateControls applies.
			bool bEnabled = chkIdentity.Checked;
			
			lblSeed.Enabled = bEnabled;
			txtSeed.Enabled = bEnabled;
			
			lblIncrement.Enabled = bEnabled;
			txtIncrement.Enabled = bEnabled;
		}
		

		private void txtTableName_TextChanged(object sender, System.EventArgs e)
		{
			//If the text box is empty disable the table and define at least one column 
			//message.
			string strName = txtTableName.Text.Trim();
			
			// A blank name such as "   " trims to length 0, which disables the grid and OK.
			bool bEnable = strName.Length > 0;
			gridTable.Enabled = bEnable;
			btnOK.Enabled = bEnable;
		}

		private void gridTable_UserDeletedRow(object sender, 
																					DataGridViewRowEventArgs e)
		{
		}
		
		private void gridTable_PreviewKeyDown(object sender,  
																					PreviewKeyDownEventArgs e)
		{
			if(e.KeyCode == Keys.Insert)
			{
				if(gridTable.CurrentRow != null)
				{
					DataGridViewRow currentRow = gridTable.CurrentRow;
					
					// Inserts a blank int row with default values at the current grid index, so it
					// lands above the current row; on the new-row line the index equals the row
					// count, so the row goes to the end.
					DataRow row = dtColumn.NewRow();
					
					row["colName"] = "";
					row["colType"] = "int";
					row["colNull"] = false;
					row["colPK"] = false;
					row["colIdentity"] = false;
					row["colSeed"] = 1;
					row["colIncrement"] = 1;
					row["colRowGuid"] = false;
					row["colDefault"] = "";
					
				    //Insert the row in the data table
					dtColumn.Rows.InsertAt(row, currentRow.Index);
					
					// On an existing table this changes column order, so OK must rebuild.
					if(m_table != null)
					{
						m_rebuildRequired = true;
					}
				}
			}
		}
		 
		 private void gridTable_MouseMove(object sender, 
		 																	MouseEventArgs e)
		 {
			// A drag starts only once the left button moves outside m_rectDrag, and never from the
			// new-row line; the DataRow at the same index in dtColumn is passed as the drag data.
			if((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				if(m_rectDrag != Rectangle.Empty && 
					!m_rectDrag.Contains(e.X, e.Y))
				{
					//If user drag, Left, Rigt, Up or Down
					if(m_iDragRow != -1 && !gridTable.Rows[m_iDragRow].IsNewRow)
					{
						gridTable.DoDragDrop(dtColumn.Rows[m_iDragRow], 
															DragDropEffects.Move);
					}
				}
			}
		 }
		
		 private void gridTable_MouseDown(object sender, 
		 																MouseEventArgs e)
		 {
			//Mouse down event handling 
			m_iDragRow = gridTable.HitTest(e.X, e.Y).RowIndex;           
			 
			if(m_iDragRow != -1)            
			{                        
				Size dragSize = SystemInformation.DragSize;                                  
				// The drag box is centred on the press point; with a 4x4 DragSize, a press at
				// (100,50) gives a box starting at (98,48).
				m_rectDrag = new Rectangle(new Point(e.X - (dragSize.Width/2),                                        
																						 e.Y - (dragSize.Height/2)), dragSize);
			}            
			
			else            
			{                
				// An empty box means MouseMove never starts a drag.
				m_rectDrag = Rectangle.Empty;            
			}
		 }
		
		 private void gridTable_DragOver(object sender, 
		 																DragEventArgs e)
		 {
			// drag event handling            
			
			if(m_iDragRow != -1)
			{
				// Drag coordinates are screen-based, so they are converted to grid coordinates
				// before the hit test.
				Point p1 = gridTable.PointToClient(new Point(e.X, e.Y));			
				int iCurrentRow = gridTable.HitTest(p1.X, p1.Y).RowIndex;
			               
				//Set the drop effect of the mouse cursor
				e.Effect = DragDropEffects.Move;
				
				//If the drag over row has changed then trigger the control to repaint.
				if(iCurrentRow != m_iDragCurrent)
				{
				  m_iDragCurrent = iCurrentRow;
				  gridTable.Invalidate();
				}
			}
		 }
	
		 private void gridTable_DragDrop(object sender, 
		 																DragEventArgs e)
		 {
		 	Point p1 = gridTable.PointToClient(new Point(e.X, e.Y));			
			int iTargetRow = gridTable.HitTest(p1.X, p1.Y).RowIndex;
			
			//Do nothing if we are attempting to drop the 
			//row onto itself or the dropping effect is invalid
			if(iTargetRow == m_iDragRow)
			{
				return;
			}
			else if(iTargetRow == -1 || iTargetRow == gridTable.Rows.Count-1)
			{
				return;
			}
			
			if(e.Effect == DragDropEffects.Move)
			{
				try
				{
				  DataRow dataRow = e.Data.GetData(typeof(DataRow)) as DataRow;
				  
				  // The row is moved by copying its values into a new row; colOriginal is among
				  // them, so the column still maps to its source when the table is rebuilt.
				  object[] itemArray = dataRow.ItemArray;
				
				  //Insert the dragged data row at the drop row
				  DataRow newRow = this.dtColumn.NewRow();
				  newRow.ItemArray = itemArray;
				
				  // Removal happens before insertion, so the target index is applied to the
				  // shortened list. With rows A B C D, dragging D onto B gives A D B C; dragging A
				  // onto C gives B C A D.
				  this.dtColumn.Rows.RemoveAt(m_iDragRow);
				
				  this.dtColumn.Rows.InsertAt(newRow, iTargetRow);
			      gridTable.Rows[iTargetRow].Selected = true;
			      	
			      m_iDragRow = -1;
			      m_iDragCurrent  = -1;    
			      	
			      m_rebuildRequired = true;
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message );
				}
			}
		 }
		
		 private void gridTable_CellPainting(object sender, 
		 																	 DataGridViewCellPaintingEventArgs e)
		 {
		 	// Draws a 1-pixel red line just above each cell of the row under the drag cursor,
		 	// marking where the drop will go.
		 	if(m_iDragCurrent > -1 && e.RowIndex == m_iDragCurrent 
			   && m_iDragCurrent < this.gridTable.Rows.Count)
			{
				Pen p = new Pen(Color.Red, 1);
				e.Graphics.DrawLine(p, e.CellBounds.Left, e.CellBounds.Top - 1,  
																e.CellBounds.Right, e.CellBounds.Top - 1);              
				
			}
		 }
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableDesignDialog));
			this.lblTableName = new System.Windows.Forms.Label();
			this.txtTableName = new System.Windows.Forms.TextBox();
			this.dsTable = new System.Data.DataSet();
			this.dtColumn = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.dataColumn7 = new System.Data.DataColumn();
			this.dataColumn8 = new System.Data.DataColumn();
			this.dataColumn9 = new System.Data.DataColumn();
			this.gridTable = new DataPortConsole.Controls.DataGridViewEx();
			this.colNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colTypeDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.colNullDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colPKDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.lblIncrement = new System.Windows.Forms.Label();
			this.txtSeed = new System.Windows.Forms.TextBox();
			this.lblSeed = new System.Windows.Forms.Label();
			this.chkIdentity = new System.Windows.Forms.CheckBox();
			this.txtIncrement = new System.Windows.Forms.TextBox();
			this.txtDefault = new System.Windows.Forms.TextBox();
			this.lblDefault = new System.Windows.Forms.Label();
			this.chkRowGuid = new System.Windows.Forms.CheckBox();
			this.groupIdentity = new System.Windows.Forms.GroupBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dataColumn10 = new System.Data.DataColumn();
			((System.ComponentModel.ISupportInitialize)(this.dsTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtColumn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridTable)).BeginInit();
			this.groupIdentity.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTableName
			// 
			this.lblTableName.AutoSize = true;
			this.lblTableName.Location = new System.Drawing.Point(12, 15);
			this.lblTableName.Name = "lblTableName";
			this.lblTableName.Size = new System.Drawing.Size(66, 13);
			this.lblTableName.TabIndex = 0;
			this.lblTableName.Text = "Table name:";
			// 
			// txtTableName
			// 
			this.txtTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtTableName.Location = new System.Drawing.Point(84, 12);
			this.txtTableName.Name = "txtTableName";
			this.txtTableName.Size = new System.Drawing.Size(308, 20);
			this.txtTableName.TabIndex = 1;
			this.txtTableName.TextChanged += new System.EventHandler(this.txtTableName_TextChanged);
			// 
			// dsTable
			// 
			this.dsTable.DataSetName = "TableDesign";
			this.dsTable.Locale = new System.Globalization.CultureInfo("");
			this.dsTable.Tables.AddRange(new System.Data.DataTable[] {
            this.dtColumn});
			// 
			// dtColumn
			// 
			this.dtColumn.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10});
			this.dtColumn.MinimumCapacity = 128;
			this.dtColumn.TableName = "Column";
			// 
			// dataColumn1
			// 
			this.dataColumn1.AllowDBNull = false;
			this.dataColumn1.Caption = "Column";
			this.dataColumn1.ColumnName = "colName";
			this.dataColumn1.MaxLength = 128;
			// 
			// dataColumn2
			// 
			this.dataColumn2.AllowDBNull = false;
			this.dataColumn2.Caption = "Type";
			this.dataColumn2.ColumnName = "colType";
			this.dataColumn2.DefaultValue = "int";
			this.dataColumn2.MaxLength = 128;
			// 
			// dataColumn3
			// 
			this.dataColumn3.AllowDBNull = false;
			this.dataColumn3.Caption = "Nullable";
			this.dataColumn3.ColumnName = "colNull";
			this.dataColumn3.DataType = typeof(bool);
			this.dataColumn3.DefaultValue = false;
			// 
			// dataColumn4
			// 
			this.dataColumn4.AllowDBNull = false;
			this.dataColumn4.Caption = "PK";
			this.dataColumn4.ColumnName = "colPK";
			this.dataColumn4.DataType = typeof(bool);
			this.dataColumn4.DefaultValue = false;
			// 
			// dataColumn5
			// 
			this.dataColumn5.AllowDBNull = false;
			this.dataColumn5.ColumnName = "colIdentity";
			this.dataColumn5.DataType = typeof(bool);
			this.dataColumn5.DefaultValue = false;
			// 
			// dataColumn6
			// 
			this.dataColumn6.AllowDBNull = false;
			this.dataColumn6.ColumnName = "colSeed";
			this.dataColumn6.DataType = typeof(int);
			this.dataColumn6.DefaultValue = 1;
			// 
			// dataColumn7
			// 
			this.dataColumn7.AllowDBNull = false;
			this.dataColumn7.ColumnName = "colIncrement";
			this.dataColumn7.DataType = typeof(int);
			this.dataColumn7.DefaultValue = 1;
			// 
			// dataColumn8
			// 
			this.dataColumn8.AllowDBNull = false;
			this.dataColumn8.ColumnName = "colRowGuid";
			this.dataColumn8.DataType = typeof(bool);
			this.dataColumn8.DefaultValue = false;
			// 
			// dataColumn9
			// 
			this.dataColumn9.AllowDBNull = false;
			this.dataColumn9.ColumnName = "colDefault";
			this.dataColumn9.DefaultValue = "";
			// 
			// gridTable
			// 
			this.gridTable.AllowDrop = true;
			this.gridTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridTable.AutoGenerateColumns = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.gridTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNameDataGridViewTextBoxColumn,
            this.colTypeDataGridViewComboBoxColumn,
            this.colNullDataGridViewCheckBoxColumn,
            this.colPKDataGridViewCheckBoxColumn});
			this.gridTable.DataMember = "Column";
			this.gridTable.DataSource = this.dsTable;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridTable.DefaultCellStyle = dataGridViewCellStyle2;
			this.gridTable.Location = new System.Drawing.Point(12, 39);
			this.gridTable.Name = "gridTable";
			this.gridTable.RowTemplate.Height = 20;
			this.gridTable.Size = new System.Drawing.Size(380, 150);
			this.gridTable.TabIndex = 2;
			this.gridTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridTable_MouseDown);
			this.gridTable.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTable_RowEnter);
			this.gridTable.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridTable_MouseMove);
			this.gridTable.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridTable_PreviewKeyDown);
			this.gridTable.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.gridTable_UserDeletedRow);
			this.gridTable.DragOver += new System.Windows.Forms.DragEventHandler(this.gridTable_DragOver);
			this.gridTable.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gridTable_CellValidating);
			this.gridTable.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.gridTable_CellPainting);
			this.gridTable.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridTable_EditingControlShowing);
			this.gridTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridTable_DataError);
			this.gridTable.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridTable_DragDrop);
			// 
			// colNameDataGridViewTextBoxColumn
			// 
			this.colNameDataGridViewTextBoxColumn.DataPropertyName = "colName";
			this.colNameDataGridViewTextBoxColumn.HeaderText = "Column";
			this.colNameDataGridViewTextBoxColumn.MaxInputLength = 128;
			this.colNameDataGridViewTextBoxColumn.Name = "colNameDataGridViewTextBoxColumn";
			// 
			// colTypeDataGridViewComboBoxColumn
			// 
			this.colTypeDataGridViewComboBoxColumn.DataPropertyName = "colType";
			this.colTypeDataGridViewComboBoxColumn.DisplayStyleForCurrentCellOnly = true;
			this.colTypeDataGridViewComboBoxColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.colTypeDataGridViewComboBoxColumn.HeaderText = "Type";
			this.colTypeDataGridViewComboBoxColumn.Name = "colTypeDataGridViewComboBoxColumn";
			this.colTypeDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colTypeDataGridViewComboBoxColumn.Sorted = true;
			this.colTypeDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// colNullDataGridViewCheckBoxColumn
			// 
			this.colNullDataGridViewCheckBoxColumn.DataPropertyName = "colNull";
			this.colNullDataGridViewCheckBoxColumn.HeaderText = "Nullable";
			this.colNullDataGridViewCheckBoxColumn.Name = "colNullDataGridViewCheckBoxColumn";
			this.colNullDataGridViewCheckBoxColumn.Width = 60;
			// 
			// colPKDataGridViewCheckBoxColumn
			// 
			this.colPKDataGridViewCheckBoxColumn.DataPropertyName = "colPK";
			this.colPKDataGridViewCheckBoxColumn.HeaderText = "PK";
			this.colPKDataGridViewCheckBoxColumn.Name = "colPKDataGridViewCheckBoxColumn";
			this.colPKDataGridViewCheckBoxColumn.Width = 40;
			// 
			// lblIncrement
			// 
			this.lblIncrement.AutoSize = true;
			this.lblIncrement.Enabled = false;
			this.lblIncrement.Location = new System.Drawing.Point(6, 72);
			this.lblIncrement.Name = "lblIncrement";
			this.lblIncrement.Size = new System.Drawing.Size(57, 13);
			this.lblIncrement.TabIndex = 3;
			this.lblIncrement.Text = "Increment:";
			// 
			// txtSeed
			// 
			this.txtSeed.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dsTable, "Column.colSeed", true));
			this.txtSeed.Enabled = false;
			this.txtSeed.Location = new System.Drawing.Point(73, 43);
			this.txtSeed.Name = "txtSeed";
			this.txtSeed.Size = new System.Drawing.Size(100, 20);
			this.txtSeed.TabIndex = 2;
			// 
			// lblSeed
			// 
			this.lblSeed.AutoSize = true;
			this.lblSeed.Enabled = false;
			this.lblSeed.Location = new System.Drawing.Point(6, 46);
			this.lblSeed.Name = "lblSeed";
			this.lblSeed.Size = new System.Drawing.Size(35, 13);
			this.lblSeed.TabIndex = 1;
			this.lblSeed.Text = "Seed:";
			// 
			// chkIdentity
			// 
			this.chkIdentity.AutoSize = true;
			this.chkIdentity.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.dsTable, "Column.colIdentity", true));
			this.chkIdentity.Location = new System.Drawing.Point(7, 20);
			this.chkIdentity.Name = "chkIdentity";
			this.chkIdentity.Size = new System.Drawing.Size(60, 17);
			this.chkIdentity.TabIndex = 0;
			this.chkIdentity.Text = "Identity";
			this.chkIdentity.UseVisualStyleBackColor = true;
			this.chkIdentity.CheckedChanged += new System.EventHandler(this.chkIdentity_CheckedChanged);
			// 
			// txtIncrement
			// 
			this.txtIncrement.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dsTable, "Column.colIncrement", true));
			this.txtIncrement.Enabled = false;
			this.txtIncrement.Location = new System.Drawing.Point(73, 69);
			this.txtIncrement.Name = "txtIncrement";
			this.txtIncrement.Size = new System.Drawing.Size(100, 20);
			this.txtIncrement.TabIndex = 4;
			// 
			// txtDefault
			// 
			this.txtDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDefault.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dsTable, "Column.colDefault", true));
			this.txtDefault.Location = new System.Drawing.Point(220, 254);
			this.txtDefault.Name = "txtDefault";
			this.txtDefault.Size = new System.Drawing.Size(172, 20);
			this.txtDefault.TabIndex = 7;
			// 
			// lblDefault
			// 
			this.lblDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblDefault.AutoSize = true;
			this.lblDefault.Location = new System.Drawing.Point(220, 235);
			this.lblDefault.Name = "lblDefault";
			this.lblDefault.Size = new System.Drawing.Size(44, 13);
			this.lblDefault.TabIndex = 6;
			this.lblDefault.Text = "Default:";
			// 
			// chkRowGuid
			// 
			this.chkRowGuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkRowGuid.AutoSize = true;
			this.chkRowGuid.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.dsTable, "Column.colRowGuid", true));
			this.chkRowGuid.Enabled = false;
			this.chkRowGuid.Location = new System.Drawing.Point(220, 215);
			this.chkRowGuid.Name = "chkRowGuid";
			this.chkRowGuid.Size = new System.Drawing.Size(78, 17);
			this.chkRowGuid.TabIndex = 5;
			this.chkRowGuid.Text = "Row GUID";
			this.chkRowGuid.UseVisualStyleBackColor = true;
			// 
			// groupIdentity
			// 
			this.groupIdentity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupIdentity.Controls.Add(this.txtIncrement);
			this.groupIdentity.Controls.Add(this.lblIncrement);
			this.groupIdentity.Controls.Add(this.txtSeed);
			this.groupIdentity.Controls.Add(this.lblSeed);
			this.groupIdentity.Controls.Add(this.chkIdentity);
			this.groupIdentity.Location = new System.Drawing.Point(8, 195);
			this.groupIdentity.Name = "groupIdentity";
			this.groupIdentity.Size = new System.Drawing.Size(206, 108);
			this.groupIdentity.TabIndex = 4;
			this.groupIdentity.TabStop = false;
			this.groupIdentity.Text = "Identity";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(235, 279);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(316, 279);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// dataColumn10
			// 
			this.dataColumn10.ColumnName = "colOriginal";
			this.dataColumn10.DataType = typeof(object);
			// 
			// TableDesignDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(404, 316);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtDefault);
			this.Controls.Add(this.lblDefault);
			this.Controls.Add(this.chkRowGuid);
			this.Controls.Add(this.groupIdentity);
			this.Controls.Add(this.gridTable);
			this.Controls.Add(this.txtTableName);
			this.Controls.Add(this.lblTableName);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(420, 352);
			this.Name = "TableDesignDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Table Design";
			((System.ComponentModel.ISupportInitialize)(this.dsTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtColumn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridTable)).EndInit();
			this.groupIdentity.ResumeLayout(false);
			this.groupIdentity.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
