/*
 * Attaches the grid filter manager to a DataGridView but replaces its cell-click handler with an
 * empty one.
 */
using System.Windows.Forms;

namespace DataPortConsole
{
    class ConsoleFilterManager : DgvFilterPopup.DgvFilterManager
    {
        public ConsoleFilterManager(DataGridView gridView)
            : base(gridView)
        {

        }

        protected override void mDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
    }
}
