/*
 * Adapts a JetDatabase to DatabaseTracker: Db returns it, and Select, Execute, Open and Close pass
 * through to it.
 */
using System.Data;
using Dallerex.Data.Sync.Core;

namespace Dallerex.Data.Jet
{
    /// <summary>
    /// Tracks the changes of an Access database prepared for sync (see DatabaseTracker).
    /// </summary>
    public class JetDatabaseTracker : DatabaseTracker
    {
        private JetDatabase m_db;

        public JetDatabaseTracker(JetDatabase db)
        {
            m_db = db;
        }

        public JetDatabase Database
        {
            get { return m_db; }
        }

        internal override DbDatabase Db
        {
            get { return m_db; }
        }

        /// <summary>
        /// Returns true only when this call opened the database; callers such as Synchronize and
        /// LoadClients close it in their finally blocks only then, leaving an already open database
        /// open.
        /// </summary>
        internal override bool Open()
        {
            if (m_db.IsOpen)
                return false;
            m_db.Open();
            return true;
        }

        internal override void Close()
        {
            m_db.Close();
        }

        internal override DataTable Select(string strSql, params object[] values)
        {
            return m_db.Select(strSql, values);
        }

        internal override int Execute(string strSql, params object[] values)
        {
            return m_db.Execute(strSql, values);
        }
    }
}
