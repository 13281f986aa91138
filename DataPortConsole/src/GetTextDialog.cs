using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataPortConsole
{
    /// <summary>
    /// Asks for one line of text; OK stays disabled while the text is empty.
    /// </summary>
    public partial class GetTextDialog : Form
    {
        public GetTextDialog()
        {
            InitializeComponent();
        }

        public string Label
        {
            set { lblText.Text = value; }
        }

        public string EditText
        {
            get { return txtText.Text; }
        }

        private void txtText_TextChanged(object sender, EventArgs e)
        {
            txtText.BackColor = txtText.Text.Length > 0 ? SystemColors.Window : Color.Yellow;
            btnOK.Enabled = txtText.Text.Length > 0;
        }
    }
}
