using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole
{
    /// <summary>
    /// Creates an index of a table, or changes one by dropping it and creating it anew: name,
    /// uniqueness, and the columns in order, each ascending or descending.
    /// </summary>
    public partial class IndexDesignDialog : Form
    {
        private SqlCeTable m_table;
        private SqlCeIndex m_index;

        public IndexDesignDialog(SqlCeTable table, SqlCeIndex index)
        {
            InitializeComponent();

            m_table = table;
            m_index = index;
            colColumn.Items.AddRange(GetColumnNames(table));
            colOrder.Items.AddRange(new object[] { "ASC", "DESC" });

            if (index == null)
            {
                this.Text = "New Index on " + table.Name;
            }
            else
            {
                this.Text = "Index " + index.Name;
                txtName.Text = index.Name;
                chkUnique.Checked = index.IsUnique;
                foreach (SqlCeIndexColumn column in index.Columns)
                {
                    gridColumns.Rows.Add(column.Name,
                        column.Collation == SqlCeIndexCollation.Descending ? "DESC" : "ASC");
                }
            }
        }

        internal static object[] GetColumnNames(DbTable table)
        {
            if (table.Columns.Count == 0)
                table.LoadSchema();

            List<object> names = new List<object>();
            foreach (DbColumn column in table.Columns)
            {
                names.Add(column.Name);
            }
            return names.ToArray();
        }

        /// <summary>
        /// The bracketed names of one grid column, over the rows where it is set; ASC or DESC is
        /// appended from nOrderCell when that is not -1.
        /// </summary>
        internal static string JoinColumns(DataGridView grid, int nCell, int nOrderCell)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string strName = row.Cells[nCell].Value as string;
                if (row.IsNewRow || string.IsNullOrEmpty(strName))
                    continue;

                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append("[").Append(strName).Append("]");
                if (nOrderCell != -1)
                    sb.Append(" ").Append((row.Cells[nOrderCell].Value as string) ?? "ASC");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs strCreate; with an old object (strDrop set) that one is dropped first, and created
        /// again by strRestore when strCreate fails. On success the table's schema is reloaded;
        /// on failure the errors are shown and false comes back.
        /// </summary>
        internal static bool RunDesign(SqlCeTable table, string strDrop, string strCreate, string strRestore)
        {
            SqlCeCmd cmd = new SqlCeCmd(table.SqlCeDatabase);
            try
            {
                if (strDrop != null)
                {
                    cmd.CommandText = strDrop;
                    cmd.Execute();
                }
                try
                {
                    cmd.CommandText = strCreate;
                    cmd.Execute();
                }
                catch (DbException)
                {
                    if (strDrop != null)
                    {
                        cmd.CommandText = strRestore;
                        cmd.Execute();
                    }
                    throw;
                }
                table.LoadSchema();
                return true;
            }
            catch (DbException ex)
            {
                new DbExceptionDialog(ex).ShowDialog();
                return false;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// With no name or no column the dialog stays open, as it does when the engine refuses.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string strColumns = JoinColumns(gridColumns, 0, 1);

            if (txtName.Text.Length == 0 || strColumns.Length == 0)
            {
                MessageBox.Show("Name the index and choose its columns.", "Index", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            StringBuilder sb = new StringBuilder(chkUnique.Checked ? "CREATE UNIQUE INDEX [" : "CREATE INDEX [");
            sb.Append(txtName.Text).Append("] ON ").Append(m_table.GetSqlTableName());
            sb.Append(" (").Append(strColumns).Append(")");

            if (RunDesign(m_table, m_index == null ? null : m_index.DropCommand, sb.ToString(),
                m_index == null ? null : m_index.CreateCommand))
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
