using System;
using System.Windows.Forms;

namespace Dallerex.Data.Gui
{
    /// <summary>
    /// Asks for the password of a database, and whether the database is encrypted.
    /// </summary>
    public partial class DatabasePasswordDialog : Form
    {
        public DatabasePasswordDialog()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public bool Encrypted
        {
            get { return chkEncrypted.Checked; }
        }

        /// <summary>
        /// Hides the encryption choice where only the password matters, e.g. when opening.
        /// </summary>
        public bool EncryptedVisible
        {
            set { chkEncrypted.Visible = value; }
        }
    }
}
