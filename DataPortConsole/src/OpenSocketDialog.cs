/*
 * Lets the user pick a server by IP address or by host name, plus a port, with the address text
 * and port bound to application settings. The constructor restores the address mode from settings
 * and hooks the shared validation handler to mode changes. Load runs that handler once so the OK
 * button starts in the right state. Closing saves the mode back, and the OK click re-parses the
 * text so Address holds either a parsed IP or IPAddress.None.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

namespace DataPortConsole
{
    /// <summary>
    /// Dialog to select the host address and port of a socket.
    /// </summary>
    public partial class OpenSocketDialog : Form
    {
        public OpenSocketDialog()
        {
            InitializeComponent();
            // The mode is set before the handler is attached, so no validation runs here; Load
            // performs it instead.
            cbxMode.SelectedIndex = Properties.Settings.Default.ServerAddressType;
            // Reusing the text handler makes switching back to IP mode re-check the current text.
            cbxMode.SelectedIndexChanged += txtIpAddress_TextChanged;
        }

        private IPAddress m_ipAddress = IPAddress.None;
        private void txtIpAddress_TextChanged(object sender,EventArgs e)
        {
            // Index 0 is the "IP Address:" item, so in host-name mode any text is accepted.
            if( cbxMode.SelectedIndex != 0 ) // if mode is not IP Address then return; this is valid value
            {
                txtIpAddress.BackColor = Color.White;
                btnOk.Enabled = true;
                return;
            }

            if (IPAddress.TryParse(txtIpAddress.Text, out m_ipAddress) )
            {
                txtIpAddress.BackColor = Color.White;
                btnOk.Enabled = true;
                return;
            }

            // TryParse leaves its output unset on failure, so it is reset to None explicitly.
            m_ipAddress = IPAddress.None;
            txtIpAddress.BackColor = Color.LightGoldenrodYellow;
            btnOk.Enabled = false;
        }

        public IPAddress Address
        {
            get { return m_ipAddress; }
        }

        public int Port
        {
            get { return (int)numPort.Value; }
        }

        public string HostName
        {
            get { return txtIpAddress.Text;}
        }

        public bool UseHostName
        {
            get { return cbxMode.SelectedIndex == 1; }
        }

        private void OpenSocketDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.ServerAddressType = cbxMode.SelectedIndex;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // In host-name mode, text that is not an IP literal leaves Address as IPAddress.None,
            // so UseHostName and HostName carry the choice.
            if (!IPAddress.TryParse(txtIpAddress.Text, out m_ipAddress))
                m_ipAddress = IPAddress.None;
        }

        private void OpenSocketDialog_Load(object sender, EventArgs e)
        {
            txtIpAddress_TextChanged(sender, e);
        }
    }
}
