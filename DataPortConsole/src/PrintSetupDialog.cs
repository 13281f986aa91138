using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DataPortConsole
{
    /// <summary>
    /// Page setup of a diagram: the header and footer texts (left, center, right) and the page
    /// orientation, which is read from and written back to the print document's default page
    /// settings.
    /// </summary>
    public partial class PrintSetupDialog : Form
    {
        private PrintDocument m_printDoc;

        public PrintSetupDialog(PrintDocument printDoc)
        {
            InitializeComponent();
            m_printDoc = printDoc;
        }

        public string HeaderLeft
        {
            get { return txtHeaderLeft.Text; }
            set { txtHeaderLeft.Text = value; }
        }

        public string HeaderCenter
        {
            get { return txtHeaderCenter.Text; }
            set { txtHeaderCenter.Text = value; }
        }

        public string HeaderRight
        {
            get { return txtHeaderRight.Text; }
            set { txtHeaderRight.Text = value; }
        }

        public string FooterLeft
        {
            get { return txtFooterLeft.Text; }
            set { txtFooterLeft.Text = value; }
        }

        public string FooterCenter
        {
            get { return txtFooterCenter.Text; }
            set { txtFooterCenter.Text = value; }
        }

        public string FooterRight
        {
            get { return txtFooterRight.Text; }
            set { txtFooterRight.Text = value; }
        }

        /// <summary>
        /// The orientation is read when the dialog is shown, as the caller sets it on the print
        /// document after constructing the dialog.
        /// </summary>
        private void PrintSetupDialog_Load(object sender, EventArgs e)
        {
            bool bLandscape = m_printDoc.DefaultPageSettings.Landscape;
            rbLandscape.Checked = bLandscape;
            rbPortrait.Checked = !bLandscape;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_printDoc.DefaultPageSettings.Landscape = rbLandscape.Checked;
        }
    }
}
