/*
 * Lets the user choose which tables and which content sections go into database documentation. The
 * constructor loads the schema if needed, fills the checked list with SqlCeTable objects, and
 * restores the checkboxes from AppSettings. Settings builds a DocumentationSettings from the
 * current control state, and the OK handler writes the checkbox states back to AppSettings; the
 * table selection is not stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;
using AppSettings = DataPortConsole.Properties.Settings;

namespace DataPortConsole
{
    public partial class DocumentationDialog : Form
    {
        public DocumentationDialog(SqlCeDatabase db)
        {
            InitializeComponent();

            // The schema is loaded only when no tables are present. A database that truly has zero
            // tables is reloaded each time the dialog opens.
            if (db.Tables.Count == 0)
            {
                db.LoadSchema();
            }

            listTable.Font = SystemInformation.MenuFont;

            foreach (SqlCeTable table in db.Tables)
            {
                // The items are the SqlCeTable objects themselves, so Settings can read them back
                // directly; the displayed text comes from their ToString.
                listTable.Items.Add(table);
            }

            chkDbProps.Checked = AppSettings.Default.DocShowDatabaseProperties;
            chkForeignKeys.Checked = AppSettings.Default.DocShowForeignKeys;
            chkIndexes.Checked = AppSettings.Default.DocShowIndexes;
            chkPrimaryKey.Checked = AppSettings.Default.DocShowPrimaryKey;
            chkRowCount.Checked = AppSettings.Default.DocShowRowCount;
            chkUnique.Checked = AppSettings.Default.DocShowUniqueConstraints;
            chkSqlCreate.Checked = AppSettings.Default.DocShowSqlCreate;
        }

        /// <summary>
        /// Sets every item to the chkAll state. Checking items individually never updates chkAll.
        /// </summary>
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int index = 0; index < listTable.Items.Count; index++)
            {
                listTable.SetItemChecked(index, chkAll.Checked);
            }
        }

        /// <summary>
        /// Builds a new object on each read, keeping only checked items that are SqlCeTable
        /// instances.
        /// </summary>
        public DocumentationSettings Settings
        {
            get 
            {
                DocumentationSettings docSettings = new DocumentationSettings();

                docSettings.SelectedTables = new DbTableList();
                foreach (object item in listTable.CheckedItems)
                {
                    SqlCeTable table = item as SqlCeTable;
                    if (table != null)
                    {
                        docSettings.SelectedTables.Add(table);
                    }
                }

                docSettings.CountRows = chkRowCount.Checked;
                docSettings.ShowPrimaryKey = chkPrimaryKey.Checked;
                docSettings.ShowForeignKeys = chkForeignKeys.Checked;
                docSettings.ShowUniqueConstraints = chkUnique.Checked;
                docSettings.ShowIndexes = chkIndexes.Checked;
                docSettings.ShowDatabaseProperties = chkDbProps.Checked;
                docSettings.ShowSqlCreate = chkSqlCreate.Checked;

                return docSettings;
            }
        }

        /// <summary>
        /// btnOK has DialogResult.OK, so the dialog closes after this handler. Only the in-memory
        /// Default instance is updated here, and no Save call is made.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            AppSettings.Default.DocShowDatabaseProperties = chkDbProps.Checked;
            AppSettings.Default.DocShowForeignKeys = chkForeignKeys.Checked;
            AppSettings.Default.DocShowIndexes = chkIndexes.Checked;
            AppSettings.Default.DocShowPrimaryKey = chkPrimaryKey.Checked;
            AppSettings.Default.DocShowRowCount = chkRowCount.Checked;
            AppSettings.Default.DocShowUniqueConstraints = chkUnique.Checked;
            AppSettings.Default.DocShowSqlCreate = chkSqlCreate.Checked;
        }
    }
}
