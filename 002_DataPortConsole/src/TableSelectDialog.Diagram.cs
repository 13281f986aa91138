using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
    public partial class TableSelectDialog
    {
        /// <summary>
        /// For a diagram: the tables already on it are not offered again.
        /// </summary>
        public TableSelectDialog(SqlCeDatabase database, DiagramProperties diagProps)
            : this(database)
        {
            for (int i = m_tables.Count - 1; i >= 0; i--)
            {
                if (diagProps.HasTable(m_tables[i].Name))
                {
                    m_tables.RemoveAt(i);
                    listTables.Items.RemoveAt(i);
                }
            }
        }
    }
}
