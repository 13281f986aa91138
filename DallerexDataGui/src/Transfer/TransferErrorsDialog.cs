/*
 * Lists a transfer's errors one row each, table then description, with the error kept in the row's
 * Tag; a double click on a selected row opens that error modally in a TransferErrorDialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Dallerex.Data.Gui
{
    /// <summary>
    /// Lists the errors of a transfer; a double click shows one in full.
    /// </summary>
    public partial class TransferErrorsDialog : Form
    {
        public TransferErrorsDialog(ReadOnlyCollection<TransferError> errors)
        {
            InitializeComponent();
            foreach (TransferError error in errors)
            {
                ListViewItem item = new ListViewItem(error.Table);
                item.SubItems.Add(error.Description);
                // The double-click handler reads the error back from Tag, so rows need no separate
                // lookup by index.
                item.Tag = error;
                listErrors.Items.Add(item);
            }
        }

        private void listErrors_DoubleClick(object sender, EventArgs e)
        {
            if (listErrors.SelectedItems.Count == 1)
            {
                TransferErrorDialog dlg = new TransferErrorDialog((TransferError)listErrors.SelectedItems[0].Tag);
                dlg.ShowDialog(this);
            }
        }
    }
}
