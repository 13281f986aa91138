/*
 * Adapts a SQL Compact client database to DatabaseTracker, sending data queries to the main
 * database and tracking queries to the tracking database, which is the same database unless a
 * second one is given. Open opens whichever of the two is closed and remembers what it opened, so
 * Close touches only those, and callers close only when Open returned true. PrepareClient builds
 * on these to turn a fresh client copy into a tracked one. Statements run through a command that
 * gets one parameter per value, in the order given.
 */
using System.Data;
using Dallerex.Data.SqlCe;
using Dallerex.Data.Sync.Core;

namespace Dallerex.Data.SqlCe.Core
{
    /// <summary>
    /// Tracks the changes of a SQL Compact client database (see DatabaseTracker); its tracking
    /// tables are in the database itself or in a companion database of their own.
    /// </summary>
    public class SqlCeDatabaseTracker : DatabaseTracker
    {
        private SqlCeDatabase m_db;
        private SqlCeDatabase m_dbTracking;
        private bool m_bOpenedDb;
        private bool m_bOpenedTracking;

        public SqlCeDatabaseTracker(SqlCeDatabase db)
            : this(db, db)
        {
        }

        public SqlCeDatabaseTracker(SqlCeDatabase db, SqlCeDatabase dbTracking)
        {
            m_db = db;
            m_dbTracking = dbTracking;
        }

        public SqlCeDatabase Database
        {
            get { return m_db; }
        }

        /// <summary>
        /// The data side, never the tracking database, even when that is a separate one.
        /// </summary>
        internal override DbDatabase Db
        {
            get { return m_db; }
        }

        internal override bool UsesIdentityInsert
        {
            get { return true; }
        }

        internal override bool Open()
        {
            bool bOpened = false;
            // When both databases are opened here the second assignment also yields true, so the
            // result means this call opened at least one.
            if (!m_db.IsOpen)
                bOpened = m_bOpenedDb = OpenDatabase(m_db);
            if (!m_dbTracking.IsOpen)
                bOpened = m_bOpenedTracking = OpenDatabase(m_dbTracking);
            return bOpened;
        }

        private static bool OpenDatabase(SqlCeDatabase db)
        {
            // A failed open throws, so the helper returns only true; the exception is built from
            // the database's pipe.
            if (!db.Open())
                throw SqlCeException.FromPipe(db.GetPipe(), "DbOpen");
            return true;
        }

        internal override void Close()
        {
            if (m_bOpenedDb)
                m_db.Close();
            if (m_bOpenedTracking)
                m_dbTracking.Close();
            // Reset so a repeated Close does not close a database again.
            m_bOpenedDb = m_bOpenedTracking = false;
        }

        internal override DataTable Select(string strSql, params object[] values)
        {
            return m_db.Select(strSql, values);
        }

        internal override int Execute(string strSql, params object[] values)
        {
            return Execute(m_db, strSql, values);
        }

        /// <summary>
        /// Tracking reads and writes go to the companion database when one was given.
        /// </summary>
        internal override DataTable SelectTracking(string strSql, params object[] values)
        {
            return m_dbTracking.Select(strSql, values);
        }

        internal override int ExecuteTracking(string strSql, params object[] values)
        {
            return Execute(m_dbTracking, strSql, values);
        }

        /// <summary>
        /// Makes a copy of the source's tracked tables (JetSyncExport) a tracked client: creates
        /// its tracking tables and records its rows in the source's generation. A table left out
        /// of the copy, or copied without its row GUIDs (s_guid), is not tracked.
        /// </summary>
        internal static void PrepareClient(DatabaseTracker source, SqlCeDatabase target)
        {
            // Rows are recorded at the source's last generation, the same number UpdateClient
            // stores as the client's generation.
            int nGeneration = source.LastGeneration();
            source.LoadTrackedTables();
            SqlCeDatabaseTracker tracker = new SqlCeDatabaseTracker(target);
            bool bOpened = tracker.Open();
            try
            {
                tracker.CreateTrackingTables();
                foreach (string strTable in source.Tables)
                {
                    DbTable table = tracker.GetTable(strTable);
                    // A null table means the copy lacks it.
                    if (table != null && table.Columns.Contains(GuidColumn))
                        tracker.PrepareTable(strTable, nGeneration);
                }
            }
            finally
            {
                if (bOpened)
                    tracker.Close();
            }
        }

        private static int Execute(SqlCeDatabase db, string strSql, object[] values)
        {
            using (SqlCeCmd2 cmd = new SqlCeCmd2(db, strSql))
            {
                foreach (object value in values)
                {
                    // Parameters are added in the order of the values, one for each ? in the
                    // statement.
                    cmd.Parameters.Add(new SqlCeParameter(value));
                }
                return cmd.Execute();
            }
        }
    }
}
