using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;

namespace Dallerex.Data.SqlCe
{
    /// <summary>
    /// What a repair does with corrupted rows, in the order of the repair dialog's list.
    /// </summary>
    public enum RepairOption
    {
        DeleteCorruptedRows,
        RecoverCorruptedRows
    }

    /// <summary>
    /// File maintenance of the pipe server's SQL Compact engine.
    /// </summary>
    public class SqlCeEngine
    {
        private Pipe m_pipe;

        public SqlCeEngine(Pipe pipe)
        {
            m_pipe = pipe;
        }

        /// <summary>
        /// Repairs the source database into a new destination file with the given engine
        /// version; a failure throws SqlCeException.
        /// </summary>
        public void Repair(string strSource, string strDestination, RepairOption option, SqlCeVersion version)
        {
            if (m_pipe.Request("Repair", strSource, strDestination, (int)option, (int)version) == null)
                throw SqlCeException.FromPipe(m_pipe, "Repair");
        }
    }
}
