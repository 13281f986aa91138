/*
 * Shows a command's parameters in an editable grid and writes each typed value straight into the
 * matching parameter. The constructor copies every parameter into a row of an in-memory table that
 * the grid is bound to, one row per parameter in collection order. When a cell edit ends, the
 * handler finds the parameter behind the row, parses the text by the parameter's SQL type and
 * stores the result, or sets an error on the row; OK stays disabled while any row shows an error.
 * Because values are written during editing, closing with Cancel does not undo edits already made.
 */
namespace DataPortConsole
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Globalization;
	using System.Data;

	using Dallerex.Data.SqlCe;

	public class ParameterDialog : System.Windows.Forms.Form
	{
		#region Controls

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private DataSet dsParams;
		private DataTable dtParam;
		private DataColumn dataColumn1;
		private DataColumn dataColumn2;
		private DataColumn dataColumn3;
		private DataColumn dataColumn4;

		private DataGridView gridParam;
		private DataGridViewTextBoxColumn paramNameDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn paramTypeDataGridViewTextBoxColumn;
		private DataGridViewCheckBoxColumn paramIsNullDataGridViewCheckBoxColumn;
		private DataGridViewTextBoxColumn paramValueDataGridViewTextBoxColumn;

		#endregion

		/// <summary>
		/// Edited in place: the edit handler assigns Value on the entries of this collection.
		/// </summary>
		private SqlCeParameterCollection m_parameters;
		private PersistWindowState m_windowState;

		/// <summary>
		/// Releases the designer components only when called through Dispose, not from the
		/// finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The grid is bound to table dtParam inside dsParams, and its four
		/// columns map by DataPropertyName to the four data columns.
		/// </summary>
		private void InitializeComponent ()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterDialog));
			this.lblHead = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dsParams = new System.Data.DataSet();
			this.dtParam = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.gridParam = new System.Windows.Forms.DataGridView();
			this.paramNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.paramTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.paramIsNullDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.paramValueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dsParams)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtParam)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridParam)).BeginInit();
			this.SuspendLayout();
			// 
			// lblHead
			// 
			this.lblHead.AutoSize = true;
			this.lblHead.Location = new System.Drawing.Point(13, 13);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(186, 13);
			this.lblHead.TabIndex = 0;
			this.lblHead.Text = "Enter the command parameter values:";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(216, 229);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 229);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// dsParams
			// 
			this.dsParams.DataSetName = "Parameters";
			this.dsParams.Locale = new System.Globalization.CultureInfo("");
			this.dsParams.Tables.AddRange(new System.Data.DataTable[] {
            this.dtParam});
			// 
			// dtParam
			// 
			this.dtParam.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4});
			this.dtParam.TableName = "dtParam";
			// 
			// dataColumn1
			// 
			this.dataColumn1.Caption = "Parameter";
			this.dataColumn1.ColumnName = "paramName";
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "Data Type";
			this.dataColumn2.ColumnName = "paramType";
			// 
			// dataColumn3
			// 
			this.dataColumn3.AllowDBNull = false;
			this.dataColumn3.Caption = "Null";
			this.dataColumn3.ColumnName = "paramIsNull";
			this.dataColumn3.DataType = typeof(bool);
			this.dataColumn3.DefaultValue = false;
			// 
			// dataColumn4
			// 
			this.dataColumn4.AllowDBNull = false;
			this.dataColumn4.Caption = "Value";
			this.dataColumn4.ColumnName = "paramValue";
			// 
			// gridParam
			// 
			this.gridParam.AllowUserToAddRows = false;
			this.gridParam.AllowUserToDeleteRows = false;
			this.gridParam.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			// Turned off so only the four columns below appear. Their order (name, type, null,
			// value) gives the column indexes 2 and 3 that the edit handler tests.
			this.gridParam.AutoGenerateColumns = false;
			this.gridParam.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridParam.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.paramNameDataGridViewTextBoxColumn,
            this.paramTypeDataGridViewTextBoxColumn,
            this.paramIsNullDataGridViewCheckBoxColumn,
            this.paramValueDataGridViewTextBoxColumn});
			this.gridParam.DataMember = "dtParam";
			this.gridParam.DataSource = this.dsParams;
			// Editing starts as soon as a cell gets focus, so one click is enough to start typing.
			this.gridParam.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.gridParam.Location = new System.Drawing.Point(12, 29);
			this.gridParam.Name = "gridParam";
			this.gridParam.Size = new System.Drawing.Size(360, 194);
			this.gridParam.TabIndex = 7;
			// The only event that pushes grid edits back into the parameters.
			this.gridParam.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridParam_CellEndEdit);
			// 
			// paramNameDataGridViewTextBoxColumn
			// 
			this.paramNameDataGridViewTextBoxColumn.DataPropertyName = "paramName";
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Silver;
			this.paramNameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
			this.paramNameDataGridViewTextBoxColumn.HeaderText = "Parameter";
			this.paramNameDataGridViewTextBoxColumn.Name = "paramNameDataGridViewTextBoxColumn";
			// Name and type are read-only and grey; only the Null and Value columns can be edited.
			this.paramNameDataGridViewTextBoxColumn.ReadOnly = true;
			this.paramNameDataGridViewTextBoxColumn.Width = 120;
			// 
			// paramTypeDataGridViewTextBoxColumn
			// 
			this.paramTypeDataGridViewTextBoxColumn.DataPropertyName = "paramType";
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Silver;
			this.paramTypeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
			this.paramTypeDataGridViewTextBoxColumn.HeaderText = "Data Type";
			this.paramTypeDataGridViewTextBoxColumn.Name = "paramTypeDataGridViewTextBoxColumn";
			this.paramTypeDataGridViewTextBoxColumn.ReadOnly = true;
			this.paramTypeDataGridViewTextBoxColumn.Width = 80;
			// 
			// paramIsNullDataGridViewCheckBoxColumn
			// 
			this.paramIsNullDataGridViewCheckBoxColumn.DataPropertyName = "paramIsNull";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.Silver;
			// Shows an unchecked box when the cell value is null.
			dataGridViewCellStyle3.NullValue = false;
			this.paramIsNullDataGridViewCheckBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
			this.paramIsNullDataGridViewCheckBoxColumn.HeaderText = "Null";
			this.paramIsNullDataGridViewCheckBoxColumn.Name = "paramIsNullDataGridViewCheckBoxColumn";
			this.paramIsNullDataGridViewCheckBoxColumn.Width = 40;
			// 
			// paramValueDataGridViewTextBoxColumn
			// 
			this.paramValueDataGridViewTextBoxColumn.DataPropertyName = "paramValue";
			this.paramValueDataGridViewTextBoxColumn.HeaderText = "Value";
			this.paramValueDataGridViewTextBoxColumn.Name = "paramValueDataGridViewTextBoxColumn";
			this.paramValueDataGridViewTextBoxColumn.Width = 120;
			// 
			// ParameterDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 264);
			this.Controls.Add(this.gridParam);
			this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblHead);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "ParameterDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Parameters";
			((System.ComponentModel.ISupportInitialize)(this.dsParams)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtParam)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridParam)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Constructor

		/// <summary>
		/// InitializeComponent must run first so that dtParam exists, and the collection must be
		/// stored before PopulateList reads it.
		/// </summary>
		public ParameterDialog(SqlCeParameterCollection parameters)
		{
			InitializeComponent();

			m_parameters = parameters;
			PopulateList ();

			// Window state handling is set up after the grid is filled; the helper gets this form
			// and a registry key path.
			m_windowState = new PersistWindowState ();
			m_windowState.Parent = this;
			m_windowState.RegistryPath = "Software\\ExampleSoft\\DataPortConsole\\ParameterDialog";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds rows in collection order, and the edit handler relies on that order to map a row
		/// back to its parameter by index. Column 2 is true when Value is null or DBNull, and
		/// column 3 gets an empty string for a null value because that column rejects DBNull.
		/// </summary>
		private void PopulateList ()
		{
			for (int i = 0; i < m_parameters.Count; i++)
			{
				SqlCeParameter param = m_parameters[i];

				DataRow dr = dtParam.NewRow ();
				dr[0] = param.ParameterName;
				dr[1] = param.SqlCeColumnType.SqlTypeName;
				dr[2] = param.Value == null || param.Value == DBNull.Value;

				if (param.Value != null)
					dr[3] = param.Value.ToString ();
				else
					dr[3] = "";

				dtParam.Rows.Add (dr);
			}
		}

		/// <summary>
		/// Checks every grid row, not just the edited one, so an old error keeps OK disabled until
		/// that row's value is edited again.
		/// </summary>
		private bool HasErrors
		{
			get
			{
				foreach (DataGridViewRow dgvr in gridParam.Rows)
				{
					if (dgvr.ErrorText.Length > 0)
						return true;
				}

				return false;
			}
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Fires once per finished cell edit and acts only on the Null column (index 2) and the
		/// Value column (index 3).
		/// </summary>
		private void gridParam_CellEndEdit (object sender, DataGridViewCellEventArgs e)
		{
			// The grid row is mapped through its bound DataRow to that row's index in dtParam,
			// which equals the parameter index; this still finds the right parameter after the
			// user sorts the grid by a column header.
			SqlCeParameter sqlp = m_parameters[dtParam.Rows.IndexOf (((DataRowView)gridParam.Rows[e.RowIndex].DataBoundItem).Row)];
			DataGridViewRow dgvr = gridParam.Rows[e.RowIndex];

			if (e.ColumnIndex == 2)
			{
				// Checking Null sets the parameter to null and empties the Value cell. Unchecking
				// leaves the parameter as it is until a value is typed.
				bool bIsNull = (bool)gridParam[2, e.RowIndex].Value;

				if (bIsNull)
				{
					sqlp.Value = null;
					gridParam[3, e.RowIndex].Value = "";
				}
			}
			else if (e.ColumnIndex == 3)
			{
				string strValue = gridParam[e.ColumnIndex, e.RowIndex].Value.ToString ();
				// Cleared first, so that a valid entry removes an error set by an earlier edit of
				// this row.
				dgvr.ErrorText = "";

				// Parsing follows the parameter's SqlDbType. A type without a case below leaves
				// the value unchanged and sets no error.
				switch (sqlp.SqlDbType)
				{
					// Accepts true or false in any letter case, or an integer where any nonzero
					// value means true: "5" gives true and "0" gives false.
					case SqlDbType.Bit:
						bool b;
						if (Boolean.TryParse (strValue, out b))
							sqlp.Value = b;
						else
						{
							int i;
							if (Int32.TryParse (strValue, out i))
							{
								b = i != 0;
								sqlp.Value = b;
							}
						}

						break;

					// Float is stored as double and Real as float; the text is read using the
					// current culture's number format.
					case SqlDbType.Float:
						double dbl;
						if (double.TryParse (strValue, out dbl))
							sqlp.Value = dbl;
						else
							dgvr.ErrorText = "Invalid number format.";

						break;

					case SqlDbType.Real:
						float flt;
						if (float.TryParse (strValue, out flt))
							sqlp.Value = flt;
						else
							dgvr.ErrorText = "Invalid number format.";

						break;

					// Uses the current culture's date formats.
					case SqlDbType.DateTime:
						DateTime dt = new DateTime ();
						if (DateTime.TryParse (strValue, out dt))
							sqlp.Value = dt;
						else
							dgvr.ErrorText = "Invalid date time format.";

						break;

					case SqlDbType.NChar:
					case SqlDbType.NVarChar:
						// Size is the declared length: with Size 10, a 12-character entry sets
						// "Maximum string size exceeded: 10" and keeps the old value.
						if (strValue.Length <= sqlp.Size)
							sqlp.Value = strValue;
						else
							dgvr.ErrorText = "Maximum string size exceeded: " + sqlp.Size;

						break;

					// No length check is made for this type.
					case SqlDbType.NText:
						sqlp.Value = strValue;
						break;

					// The integer cases reject out-of-range text as well as non-numbers, so
					// "3000000000" fits BigInt but fails for Int.
					case SqlDbType.BigInt:
						long lvalue;
						if (long.TryParse (strValue, out lvalue))
							sqlp.Value = lvalue;
						else
							dgvr.ErrorText = "Invalid integer format.";

						break;

					case SqlDbType.Int:
						int ivalue;
						if (int.TryParse (strValue, out ivalue))
							sqlp.Value = ivalue;
						else
							dgvr.ErrorText = "Invalid integer format.";

						break;

					case SqlDbType.SmallInt:
						short svalue;
						if (short.TryParse (strValue, out svalue))
							sqlp.Value = svalue;
						else
							dgvr.ErrorText = "Invalid integer format.";

						break;

					// TinyInt is stored as a byte, so "255" is accepted while "300" or "-1" sets
					// the error.
					case SqlDbType.TinyInt:
						byte bvalue;
						if (byte.TryParse (strValue, out bvalue))
							sqlp.Value = bvalue;
						else
							dgvr.ErrorText = "Invalid integer format.";

						break;

					// The Guid constructor throws on text it cannot read, and the exception
					// message becomes the row error.
					case SqlDbType.UniqueIdentifier:
						try
						{
							Guid guid = new Guid (strValue);
							sqlp.Value = guid;
						}
						catch (Exception eguid)
						{
							dgvr.ErrorText = eguid.Message;
						}

						break;

					// Both types are parsed as decimal.
					case SqlDbType.Decimal:
					case SqlDbType.Money:
						decimal dec;

						if (decimal.TryParse (strValue, out dec))
							sqlp.Value = dec;
						else
							dgvr.ErrorText = "Invalid decimal format.";

						break;
				}
			}

			// Recomputed after every edit from all rows.
			btnOK.Enabled = ! HasErrors;
		}

		#endregion
	}
}
