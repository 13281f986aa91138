using System;
using System.Windows.Forms;

namespace Dallerex.Data.Gui
{
    /// <summary>
    /// Shows the properties of a database that failed to open (e.g. a file of another version),
    /// so they can be changed before the open is tried again with OK.
    /// </summary>
    public partial class DatabasePropertiesDialog : Form
    {
        public DatabasePropertiesDialog()
        {
            InitializeComponent();
        }

        public object SelectedObject
        {
            set { propGrid.SelectedObject = value; }
        }
    }
}
