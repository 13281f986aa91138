using System;
using System.Windows.Forms;
using Dallerex.Data.SqlCe.Core;

namespace Dallerex.Data.Gui.SqlCe
{
    /// <summary>
    /// Edits a database through its connection string: the string starts as the database's own,
    /// and OK parses the edited string back into the database (file, password, encryption, ...).
    /// </summary>
    public partial class ConnectionStringDialog : Form
    {
        private SqlCeDatabase m_database;

        public ConnectionStringDialog(SqlCeDatabase database)
        {
            InitializeComponent();
            m_database = database;
            txtConnection.Text = database.GetConnectionString();
        }

        /// <summary>
        /// A string that does not parse keeps the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                new SqlCeConnectionString().Parse(txtConnection.Text, m_database);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
