/*
 * Fills the dialog from an existing constraint, or leaves it empty for a new one, then on OK
 * builds an ALTER TABLE ... ADD CONSTRAINT ... UNIQUE statement and hands it to
 * IndexDesignDialog.RunDesign together with the old constraint's commands.
 */
using System;
using System.Windows.Forms;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole
{
    /// <summary>
    /// Adds a unique constraint to a table, or changes one by dropping it and adding it anew.
    /// </summary>
    public partial class UniqueDesignDialog : Form
    {
        private SqlCeTable m_table;
        private SqlCeIndex m_constraint;

        public UniqueDesignDialog(SqlCeTable table, SqlCeIndex constraint)
        {
            InitializeComponent();

            m_table = table;
            m_constraint = constraint;
            // The column choices are the table's column names as IndexDesignDialog gives them.
            colColumn.Items.AddRange(IndexDesignDialog.GetColumnNames(table));

            if (constraint == null)
            {
                this.Text = "New Unique Constraint on " + table.Name;
            }
            else
            {
                this.Text = "Unique Constraint " + constraint.Name;
                txtName.Text = constraint.Name;
                foreach (SqlCeIndexColumn column in constraint.Columns)
                {
                    // Each column of the existing constraint fills one grid row, so editing starts
                    // from its current columns.
                    gridColumns.Rows.Add(column.Name);
                }
            }
        }

        /// <summary>
        /// With no name or no column the dialog stays open, as it does when the engine refuses.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string strColumns = IndexDesignDialog.JoinColumns(gridColumns, 0, -1);

            if (txtName.Text.Length == 0 || strColumns.Length == 0)
            {
                MessageBox.Show("Name the constraint and choose its columns.", "Unique Constraint", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string strCreate = "ALTER TABLE " + m_table.GetSqlTableName() + " ADD CONSTRAINT ["
                + txtName.Text + "] UNIQUE (" + strColumns + ")";

            // A new constraint passes null for both other commands; an existing one passes its
            // DropCommand before the new statement and its CreateCommand after it.
            if (IndexDesignDialog.RunDesign(m_table, m_constraint == null ? null : m_constraint.DropCommand,
                strCreate, m_constraint == null ? null : m_constraint.CreateCommand))
            {
                // OK closes the dialog only when RunDesign returns true.
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
