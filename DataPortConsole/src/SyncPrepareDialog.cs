using System.Windows.Forms;
using Dallerex.Data.Jet;

namespace DataPortConsole
{
    /// <summary>
    /// Asks before an Access database is prepared for Desktop Sync, saying what Prepare adds.
    /// </summary>
    public partial class SyncPrepareDialog : Form
    {
        public SyncPrepareDialog(JetDatabase db)
        {
            InitializeComponent();
            lblFile.Text = db.FileName;
        }
    }
}
