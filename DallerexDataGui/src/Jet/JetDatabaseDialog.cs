/*
 * Collects the settings for opening or creating an Access database, which the caller reads through
 * the properties once the dialog returns OK. OK starts disabled and is enabled only while the file
 * box holds a non-blank name. Typing or browsing to a name ending in .accdb switches the provider
 * to ACE. Names are trimmed on read; both passwords are returned exactly as typed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dallerex.Data.Jet;

namespace Dallerex.Data.Gui.Jet
{
    /// <summary>
    /// Asks for an Access database: its file (a new one for an export), the provider, the
    /// database password and the login of a workgroup file.
    /// </summary>
    public partial class JetDatabaseDialog : Form
    {
        private TransferType m_type;

        public JetDatabaseDialog(TransferType type)
        {
            InitializeComponent();
            m_type = type;
            // Selecting an item up front means the provider property never casts an index of -1,
            // even if the user leaves the combo untouched.
            cbxProvider.SelectedIndex = (int)JetProviderVersion.Jet40;
            Text = type == TransferType.Export ? "New Access Database" : "Open Access Database";
        }

        public string FileName
        {
            get { return txtFileName.Text.Trim(); }
        }

        public JetProviderVersion JetProviderVersion
        {
            // The enum's values must match the combo item positions: Jet40 for the .mdb item and
            // Ace12 for the .accdb item.
            get { return (JetProviderVersion)cbxProvider.SelectedIndex; }
        }

        public string FilePassword
        {
            get { return txtFilePassword.Text; }
        }

        public string UserName
        {
            get { return txtUserName.Text.Trim(); }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public string WorkgroupFile
        {
            get { return txtWorkgroup.Text.Trim(); }
        }

        /// <summary>
        /// An .accdb file needs the ACE provider; OK waits for a file name.
        /// </summary>
        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            // FileName trims, so a box holding only spaces ("   " gives length 0) keeps OK
            // disabled.
            btnOK.Enabled = FileName.Length > 0;
            // This only ever switches to ACE; changing the name back to .mdb leaves the chosen
            // provider as it is.
            if (string.Equals(Path.GetExtension(FileName), ".accdb", StringComparison.OrdinalIgnoreCase))
                cbxProvider.SelectedIndex = (int)JetProviderVersion.Ace12;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FileDialog dlg;
            if (m_type == TransferType.Export)
                dlg = new SaveFileDialog { OverwritePrompt = false };
            else
                dlg = new OpenFileDialog();
            dlg.Filter = "Access databases|*.mdb;*.accdb|All files|*.*";
            dlg.FileName = FileName;
            // Setting txtFileName.Text raises TextChanged, which enables OK and applies the .accdb
            // provider rule.
            if (dlg.ShowDialog(this) == DialogResult.OK)
                txtFileName.Text = dlg.FileName;
        }

        private void btnBrowseWorkgroup_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Workgroup information files|*.mdw|All files|*.*";
            if (dlg.ShowDialog(this) == DialogResult.OK)
                txtWorkgroup.Text = dlg.FileName;
        }
    }
}
