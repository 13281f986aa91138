using System;
using System.Windows.Forms;
using Dallerex.Data.OleDb;

namespace Dallerex.Data.Gui
{
    /// <summary>
    /// Lists what keeps the selected tables of a source from going to SQL Compact as they are.
    /// Ignoring an error accepts its consequence: a column without a SQL Compact type is left out
    /// of the transfer, a foreign key to a table that is not selected is not created.
    /// </summary>
    public partial class TransferSourceErrorsDialog : Form
    {
        public TransferSourceErrorsDialog(OleDbDatabase database)
        {
            InitializeComponent();
            Text = "Source Errors - " + database;
        }

        public void AddError(OleDbExportError error)
        {
            ListViewItem item = new ListViewItem(error.Description);
            item.Tag = error;
            listErrors.Items.Add(item);
        }

        /// <summary>
        /// The errors not ignored.
        /// </summary>
        public int ErrorCount
        {
            get { return listErrors.Items.Count; }
        }

        private void btnIgnore_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listErrors.SelectedItems)
            {
                OleDbExportError error = (OleDbExportError)item.Tag;
                if (error.Column != null)
                    error.Column.UserInt = 0;
                listErrors.Items.Remove(item);
            }
        }

        private void listErrors_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnIgnore.Enabled = listErrors.SelectedItems.Count > 0;
        }
    }
}
