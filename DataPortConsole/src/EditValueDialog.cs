using System;
using System.Windows.Forms;

namespace DataPortConsole
{
    /// <summary>
    /// Edits a long text value of one grid cell in a multi-line box titled with the column name.
    /// </summary>
    public partial class EditValueDialog : Form
    {
        public EditValueDialog(string strColumnName)
        {
            InitializeComponent();
            this.Text = "Edit " + strColumnName;
        }

        public string ValueText
        {
            get { return txtValue.Text; }
            set { txtValue.Text = value; }
        }
    }
}
