/*
 * Collects the settings for opening or creating a SQL Server database. Both combo boxes are read
 * and written by casting the selected index to and from an enum, so the items' order must match
 * the enum values. Create mode hides the attach-file controls, and OK stays disabled until a
 * server and a database name are entered.
 */
using System;
using System.Windows.Forms;
using Dallerex.Data.Sql;

namespace Dallerex.Data.Gui.Sql
{
    /// <summary>
    /// Asks for a SQL Server database: server, database (or a file to attach when one is
    /// opened), the server's version and the login.
    /// </summary>
    public partial class SqlServerDatabaseDialog : Form
    {
        public SqlServerDatabaseDialog()
        {
            InitializeComponent();
            // Index and enum value are the same number, so SqlServer2005 picks the item at its
            // enum position; reordering the items would change what Version returns.
            cbxVersion.SelectedIndex = (int)SqlServerVersion.SqlServer2005;
            cbxAuthentication.SelectedIndex = (int)SqlAuthentication.Windows;
        }

        /// <summary>
        /// A new database is asked for: no file can be attached.
        /// </summary>
        public bool CreateMode
        {
            // The mode is not kept in a field: it is read back from the attach box's visibility,
            // which the setter below controls.
            get { return !txtAttach.Visible; }
            set
            {
                txtAttach.Visible = lblAttach.Visible = btnBrowse.Visible = !value;
                Text = value ? "New SQL Server Database" : "Open SQL Server Database";
            }
        }

        public string Server
        {
            get { return txtServer.Text.Trim(); }
            set { txtServer.Text = value; }
        }

        public string Database
        {
            get { return txtDatabase.Text.Trim(); }
            set { txtDatabase.Text = value; }
        }

        public string AttachFilename
        {
            get { return txtAttach.Text.Trim(); }
        }

        public SqlServerVersion Version
        {
            // A SelectedIndex of -1 (no item) would cast to an enum value outside the defined
            // ones.
            get { return (SqlServerVersion)cbxVersion.SelectedIndex; }
            set { cbxVersion.SelectedIndex = (int)value; }
        }

        public SqlAuthentication Authentication
        {
            get { return (SqlAuthentication)cbxAuthentication.SelectedIndex; }
            set { cbxAuthentication.SelectedIndex = (int)value; }
        }

        public string UserName
        {
            get { return txtUserName.Text.Trim(); }
            set { txtUserName.Text = value; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        /// <summary>
        /// The user name and password count only with SQL Server authentication.
        /// </summary>
        private void cbxAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtUserName.Enabled = txtPassword.Enabled = Authentication == SqlAuthentication.SqlServer;
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Both names are trimmed first, so input that is only spaces keeps OK disabled; an
            // attach file is never required.
            btnOK.Enabled = Server.Length > 0 && Database.Length > 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "SQL Server database files|*.mdf|All files|*.*";
            // Cancelling the file dialog leaves any earlier attach path in place.
            if (dlg.ShowDialog(this) == DialogResult.OK)
                txtAttach.Text = dlg.FileName;
        }
    }
}
