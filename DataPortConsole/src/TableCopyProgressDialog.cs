using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole
{
    /// <summary>
    /// Copies the rows of a table into another on a worker thread while it is shown, and closes
    /// itself with OK when the copy succeeded, or with Cancel after showing why it failed.
    /// </summary>
    public partial class TableCopyProgressDialog : Form
    {
        private SqlCeTableCopy m_tableCopy;

        public TableCopyProgressDialog(SqlCeTableCopy tableCopy)
        {
            InitializeComponent();
            m_tableCopy = tableCopy;
            lblCopy.Text = "Copying the rows of " + tableCopy.SourceName + " into " + tableCopy.TargetName + "...";
        }

        private void TableCopyProgressDialog_Shown(object sender, EventArgs e)
        {
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = m_tableCopy.Copy();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }

            if (e.Error is DbException)
                new DbExceptionDialog((DbException)e.Error).ShowDialog();
            else
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
