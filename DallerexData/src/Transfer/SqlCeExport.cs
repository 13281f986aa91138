using Dallerex.Data.Editing;

namespace Dallerex.Data.SqlCe.Core
{
    /// <summary>
    /// Copies a SQL Compact database into another one (on this or another connection).
    /// </summary>
    public class SqlCeExport : DbTransfer
    {
        private SqlCeDatabase m_source;

        public SqlCeExport(SqlCeDatabase source)
        {
            m_source = source;
        }

        public event DataTransferEventHandler ExportProgress
        {
            add { m_progress += value; }
            remove { m_progress -= value; }
        }

        public event RowTransferEventHandler RowExported
        {
            add { m_rowProgress += value; }
            remove { m_rowProgress -= value; }
        }

        /// <summary>
        /// Copies the selected tables into target, which is open.
        /// </summary>
        public void ExportTo(SqlCeDatabase target)
        {
            Transfer(m_source, new SqlPort(target));
        }
    }
}
