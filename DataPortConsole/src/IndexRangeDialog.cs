/*
 * Lets the user enter start and end values for each column of a SQL CE index and turns them into
 * typed range bounds. The constructor adds one grid row per index column, showing its name and SQL
 * type. Each finished cell edit goes to gridRange_CellEndEdit, which parses the text by the
 * column's SqlDbType into IniValues or EndValues at the same position, or puts error text on the
 * row. The OK button is disabled while any row has error text, and RangeOptions combines the five
 * checkboxes into DbRangeOptions flags for the caller to read after the dialog closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole {
	public partial class IndexRangeDialog : Form {
		private SqlCeTable m_table;
		private SqlCeIndex m_index;
		private PersistWindowState m_windowState;
		/// <summary>
		/// Slot i holds the typed start bound for index column i. It stays null until a value
		/// parses or when Initial NULL is checked, so null means either no value or an explicit
		/// NULL.
		/// </summary>
		private object[] m_iniValues;
		private object[] m_endValues;

		public IndexRangeDialog(SqlCeTable table, SqlCeIndex index) {
			InitializeComponent();

			m_table = table;
			m_index = index;

			// Sized to the index column count so that grid row indices map directly to array
			// slots; PopulateList adds rows in the same order.
			m_iniValues = new object[index.Columns.Count];
			m_endValues = new object[index.Columns.Count];

			PopulateList();

			m_windowState = new PersistWindowState();
			m_windowState.Parent = this;
			m_windowState.RegistryPath = @"Software\Dallerex\DataPortConsole\IndexRangeDialog";
		}

		public object[] IniValues {
			get { return m_iniValues; }
		}

		public object[] EndValues {
			get { return m_endValues; }
		}

		public DbRangeOptions RangeOptions {
			get {
				// Starts with no flags and ORs in one per checked box, so Exclude start plus
				// Prefix gives ExcludeStart | Prefix.
				DbRangeOptions options = 0;
				if (chkExcludeStart.Checked)
					options |= DbRangeOptions.ExcludeStart;
				if (chkExcludeEnd.Checked)
					options |= DbRangeOptions.ExcludeEnd;
				if (chkExcludeNulls.Checked)
					options |= DbRangeOptions.ExcludeNulls;
				if (chkPrefix.Checked)
					options |= DbRangeOptions.Prefix;
				if (chkMatch.Checked)
					options |= DbRangeOptions.Match;

				return options;
			}
		}


		private void PopulateList() {
			for (int i = 0; i < m_index.Columns.Count; ++i) {
				SqlCeIndexColumn icol = m_index.Columns[i] as SqlCeIndexColumn;
				// Finds the table column by the index column's name to get its SQL type text. The
				// null flags in each new row start false from the DataColumn default.
				SqlCeColumn col = m_table.Columns[icol.Name] as SqlCeColumn;

				DataRow row = dtRange.NewRow();
				row[0] = col.Name;
				row[1] = col.FullSqlType;

				dtRange.Rows.Add(row);
			}
		}



		/// <summary>
		/// Error text is cleared first so that a corrected entry removes the row's old error. On a
		/// failed parse, value stays null and the row gets an error, which HasErrors reads. A
		/// SqlDbType with no case here leaves value null and sets no error.
		/// </summary>
		private void ValidateInput(DataGridViewRow row, string strVal, SqlCeColumn column, out object value) {
			value = null;
			row.ErrorText = "";

			switch (column.Type.SqlDbType) {
				case System.Data.SqlDbType.Bit:
					bool bOption;

					if (bool.TryParse(strVal, out bOption)) {
						value = bOption;
					} else {
						// try to convert int to bool
						int i;
						// Any nonzero integer maps to true, so "5" becomes true and "0" false.
						// Text that is neither a bool nor an int leaves null with no error.
						if (int.TryParse(strVal, out i)) {
							bOption = i == 0 ? false : true;
							value = bOption;
						}
					}
					break;
				case System.Data.SqlDbType.Float:
					double d;
					if (double.TryParse(strVal, out d))
						value = d;
					else
						row.ErrorText = "Invalid number format.";
					break;
				case System.Data.SqlDbType.Real:
					float f;
					if (float.TryParse(strVal, out f))
						value = f;
					else
						row.ErrorText = "Invalid number format.";
					break;
				case System.Data.SqlDbType.DateTime:
					DateTime date = new DateTime();
					if (DateTime.TryParse(strVal, out date))
						value = date;
					else
						row.ErrorText = "Invalid date time format.";
					break;
				case System.Data.SqlDbType.NChar:
				case System.Data.SqlDbType.NVarChar:
					// A column with Size 10 accepts 10 characters and rejects 11.
					if (strVal.Length <= column.Size)
						value = strVal;
					else
						row.ErrorText = "Maximum string size exceeded: " + column.Size.ToString();
					break;
				case System.Data.SqlDbType.NText:
					value = strVal;
					break;
				case System.Data.SqlDbType.BigInt:
					long l;
					if (long.TryParse(strVal, out l))
						value = l;
					else
						row.ErrorText = "Invalid integer format.";
					break;
				case System.Data.SqlDbType.Int:
					int n;
					if (int.TryParse(strVal, out n))
						value = n;
					else
						row.ErrorText = "Invalid integer format.";
					break;
				case System.Data.SqlDbType.SmallInt:
					short si;
					if (short.TryParse(strVal, out si))
						value = si;
					else
						row.ErrorText = "Invalid integer format.";
					break;
				case System.Data.SqlDbType.TinyInt:
					byte bi;
					if (byte.TryParse(strVal, out bi))
						value = bi;
					else
						row.ErrorText = "Invalid integer format.";
					break;
				case System.Data.SqlDbType.UniqueIdentifier:
					// The Guid constructor throws on bad text, and the exception message becomes
					// the row error.
					try{
						Guid gu = new Guid(strVal);
						value = gu;
					} catch(Exception ex) {
						row.ErrorText = ex.Message;
					}
					break;
				case System.Data.SqlDbType.Decimal:
				case System.Data.SqlDbType.Money:
					decimal de;
					if (decimal.TryParse(strVal, out de))
						value = de;
					else
						row.ErrorText = "Invalid decimal format.";
					break;
			}
		}

		bool HasErrors {
			get {
				foreach (DataGridViewRow row in gridRange.Rows)
					if (row.ErrorText.Length > 0)
						return true;

				return false;
			}
		}

		private void gridRange_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			// validation
			SqlCeIndexColumn icol = m_index.Columns[e.RowIndex] as SqlCeIndexColumn;
			SqlCeColumn column = m_table.Columns[icol.Name] as SqlCeColumn;

			DataGridViewRow row = gridRange.Rows[e.RowIndex];

			if (e.ColumnIndex == colIniNullDataGridViewCheckBoxColumn.Index || e.ColumnIndex == colEndNullDataGridViewCheckBoxColumn.Index) {
				// Unchecking the box leaves the array slot as it was, which is null if the box had
				// been checked; the slot only changes again when the value cell is edited.
				bool bNull = (bool)gridRange[e.ColumnIndex, e.RowIndex].Value;
				if (bNull) {
					if (e.ColumnIndex == colIniNullDataGridViewCheckBoxColumn.Index)
						m_iniValues[e.RowIndex] = null;
					else
						m_endValues[e.RowIndex] = null;

					// Clears the value cell to the right of the checked box, which depends on each
					// value column coming directly after its null column.
					gridRange[e.ColumnIndex + 1, e.RowIndex].Value = "";
				}
			} else if (e.ColumnIndex == colIniValueDataGridViewTextBoxColumn.Index || e.ColumnIndex == colEndValueDataGridViewTextBoxColumn.Index) {
				string str = gridRange[e.ColumnIndex, e.RowIndex].Value.ToString();

				if (e.ColumnIndex == colIniValueDataGridViewTextBoxColumn.Index) {
					ValidateInput(row, str, column, out m_iniValues[e.RowIndex]);
				} else {
					ValidateInput(row, str, column, out m_endValues[e.RowIndex]);
				}
			}

			// Recomputed after every edit, so OK turns back on once no row has error text.
			btnOK.Enabled = !HasErrors;
		}
	}
}
