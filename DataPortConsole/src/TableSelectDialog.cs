/*
 * Shows the tables of a database as check boxes and gives back the checked ones. The constructor
 * fills m_tables and listTables in step, so an item's index in the list is the index of its
 * DbTable in m_tables. SelectedTables maps the checked indices back through that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
    /// <summary>
    /// Picks tables of a database, in the database's order.
    /// </summary>
    public partial class TableSelectDialog : Form
    {
        /// <summary>
        /// Kept index-aligned with listTables.Items, so any add or remove must change both at the
        /// same index.
        /// </summary>
        private List<DbTable> m_tables = new List<DbTable>();

        public TableSelectDialog(SqlCeDatabase database)
        {
            InitializeComponent();
            foreach (DbTable table in database.Tables)
            {
                m_tables.Add(table);
                listTables.Items.Add(table.Name);
            }
        }

        /// <summary>
        /// For a diagram: the tables already on it are not offered again.
        /// </summary>
        public TableSelectDialog(SqlCeDatabase database, DiagramProperties diagProps)
            : this(database)
        {
            // The loop walks backwards so that RemoveAt does not shift the indices still to be
            // checked. For example, with three tables, removing index 2 leaves indices 0 and 1
            // where they were.
            for (int i = m_tables.Count - 1; i >= 0; i--)
            {
                if (diagProps.HasTable(m_tables[i].Name))
                {
                    m_tables.RemoveAt(i);
                    listTables.Items.RemoveAt(i);
                }
            }
        }

        public DbTableList SelectedTables
        {
            get
            {
                DbTableList tables = new DbTableList();
                foreach (int nIndex in listTables.CheckedIndices)
                {
                    tables.Add(m_tables[nIndex]);
                }
                return tables;
            }
        }

        /// <summary>
        /// Checking items this way updates CheckedIndices, which SelectedTables reads.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listTables.Items.Count; i++)
            {
                listTables.SetItemChecked(i, true);
            }
        }
    }
}
