using Dallerex.Data.Editing;
using Dallerex.Data.OleDb;
using Dallerex.Data.SqlCe.Core;

namespace Dallerex.Data.Jet
{
    /// <summary>
    /// Copies an Access database into a SQL Compact database; Access's system tables (MSys*)
    /// stay behind.
    /// </summary>
    public class JetExport : OleDbExport
    {
        public JetExport(JetDatabase source)
            : base(source)
        {
        }

        protected override bool IsSkipped(DbTable table)
        {
            return table.Name.StartsWith("MSys", System.StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// The copy of an Access database that a desktop sync client starts with: the identity
    /// columns of the tables it creates count from the client's own seed, so rows added on the
    /// device don't take keys that Access gives. The copy then gets its own tracking tables
    /// (SqlCeDatabaseTracker.PrepareClient), at the source's generation.
    /// </summary>
    public class JetSyncExport : JetExport
    {
        private int m_nSeed;
        private int m_nIncrement;

        public JetSyncExport(JetDatabase source)
            : base(source)
        {
        }

        public void OverrideIdentity(int nSeed, int nIncrement)
        {
            m_nSeed = nSeed;
            m_nIncrement = nIncrement;
        }

        public override void ExportDatabase(SqlCeDatabase target)
        {
            SqlPort port = new SqlPort(target);
            if (m_nIncrement != 0)
                port.OverrideIdentity(m_nSeed, m_nIncrement);
            if (Transfer(Database, port))
                SqlCeDatabaseTracker.PrepareClient(new JetDatabaseTracker((JetDatabase)Database), target);
        }
    }
}
