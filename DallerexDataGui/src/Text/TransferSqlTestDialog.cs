using System.Data;
using System.Windows.Forms;

namespace Dallerex.Data.Text.Gui
{
    /// <summary>
    /// Shows the rows that a table's WHERE clause selects from the transfer's source.
    /// </summary>
    public partial class TransferSqlTestDialog : Form
    {
        public TransferSqlTestDialog(DataTable table)
        {
            InitializeComponent();
            gridRows.DataSource = table;
            lblRows.Text = table.Rows.Count + " row(s)";
        }
    }
}
