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

        /// <summary>
        /// Mono refuses to clear the items of a list in virtual mode; the list leaves virtual mode
        /// first, and the caller turns it on again once the new rows are counted.
        /// </summary>
        public new void Clear()
        {
            this.VirtualMode = false;
            base.Clear();
        }
    }
}
