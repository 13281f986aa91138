using System;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole
{
    /// <summary>
    /// Adds a foreign key to a table, or changes one by dropping it and adding it anew: the
    /// referenced table, the column pairs, and the update and delete rules.
    /// </summary>
    public partial class ForeignKeyDesignDialog : Form
    {
        private SqlCeTable m_table;
        private SqlCeForeignKey m_foreignKey;

        public ForeignKeyDesignDialog(SqlCeTable table, SqlCeForeignKey foreignKey)
        {
            InitializeComponent();

            m_table = table;
            m_foreignKey = foreignKey;
            colColumn.Items.AddRange(IndexDesignDialog.GetColumnNames(table));
            foreach (DbTable refTable in table.SqlCeDatabase.Tables)
            {
                cbxRefTable.Items.Add(refTable.Name);
            }
            cbxUpdateRule.SelectedIndex = 0;
            cbxDeleteRule.SelectedIndex = 0;

            if (foreignKey == null)
            {
                this.Text = "New Foreign Key on " + table.Name;
            }
            else
            {
                this.Text = "Foreign Key " + foreignKey.Name;
                txtName.Text = foreignKey.Name;
                cbxRefTable.SelectedItem = foreignKey.RefTable.Name;
                cbxUpdateRule.SelectedItem = DbForeignKey.RuleToString(foreignKey.UpdateRule);
                cbxDeleteRule.SelectedItem = DbForeignKey.RuleToString(foreignKey.DeleteRule);
                for (int i = 0; i < foreignKey.Columns.Count; i++)
                {
                    gridColumns.Rows.Add(foreignKey.Columns[i].Name, foreignKey.RefColumns[i].Name);
                }
            }
        }

        /// <summary>
        /// The referenced columns offered are those of the chosen table; earlier choices of
        /// another table's columns are cleared.
        /// </summary>
        private void cbxRefTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            DbTable refTable = m_table.SqlCeDatabase.Tables[(string)cbxRefTable.SelectedItem];

            foreach (DataGridViewRow row in gridColumns.Rows)
            {
                row.Cells[1].Value = null;
            }
            colRefColumn.Items.Clear();
            colRefColumn.Items.AddRange(IndexDesignDialog.GetColumnNames(refTable));
        }

        /// <summary>
        /// With no name, no referenced table or no column pair the dialog stays open, as it does
        /// when the engine refuses.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string strColumns = IndexDesignDialog.JoinColumns(gridColumns, 0, -1);
            string strRefColumns = IndexDesignDialog.JoinColumns(gridColumns, 1, -1);

            if (txtName.Text.Length == 0 || cbxRefTable.SelectedItem == null || strColumns.Length == 0)
            {
                MessageBox.Show("Name the key, and choose the referenced table and the columns.", "Foreign Key", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string strCreate = "ALTER TABLE " + m_table.GetSqlTableName() + " ADD CONSTRAINT [" + txtName.Text
                + "] FOREIGN KEY (" + strColumns + ") REFERENCES [" + cbxRefTable.SelectedItem + "] ("
                + strRefColumns + ") ON UPDATE " + cbxUpdateRule.SelectedItem + " ON DELETE " + cbxDeleteRule.SelectedItem;

            if (IndexDesignDialog.RunDesign(m_table, m_foreignKey == null ? null : m_foreignKey.DropCommand,
                strCreate, m_foreignKey == null ? null : m_foreignKey.CreateCommand))
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
