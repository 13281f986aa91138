namespace DataPortConsole.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// List view for large virtual lists; double buffering keeps scrolling through the rows from
    /// flickering, as in DataGridViewEx.
    /// </summary>
    public class ListViewEx : ListView
    {
        public ListViewEx()
        {
            this.DoubleBuffered = true;
        }
    }
}
