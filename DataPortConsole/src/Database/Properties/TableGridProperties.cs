using System.ComponentModel;

namespace DataPortConsole.Database.Properties
{
    /// <summary>
    /// What the property pane shows for a loaded table grid: how long the load took and how many
    /// rows it brought.
    /// </summary>
    public class TableGridProperties
    {
        private long m_nLoadTime;
        private int m_nRowCount;

        public TableGridProperties(long nLoadTime, int nRowCount)
        {
            m_nLoadTime = nLoadTime;
            m_nRowCount = nRowCount;
        }

        [DisplayName("Load time (ms)")]
        [Description("Time taken to load the rows, in milliseconds.")]
        [Category("Grid")]
        public long LoadTime
        {
            get { return m_nLoadTime; }
        }

        [DisplayName("Row count")]
        [Description("Number of rows loaded in the grid.")]
        [Category("Grid")]
        public int RowCount
        {
            get { return m_nRowCount; }
        }
    }
}
