using System;
using System.Collections.Generic;
using Dallerex.Data.Sync.Core;

namespace Dallerex.Data.Jet
{
    public enum PrepareState
    {
        Begin,
        Progress,
        Done
    }

    /// <summary>
    /// Progress of Prepare and Unprepare: nState is a PrepareState, nData the number of steps
    /// (one for each table).
    /// </summary>
    public delegate void PrepareProgressCallback(int nState, int nData);

    /// <summary>
    /// Preparing an Access database for Desktop Sync and undoing it (the tracking is described in
    /// DatabaseTracker). Both open the database when it is closed, and close it again.
    /// </summary>
    public partial class JetDatabase
    {
        /// <summary>
        /// Adds the tracking tables and the clients' table when they are missing, and starts
        /// tracking each table not tracked yet (names starting with "MSys" aside), in the
        /// database's generation (1 for a database new to sync).
        /// </summary>
        public void Prepare(PrepareProgressCallback callback)
        {
            JetDatabaseTracker tracker = new JetDatabaseTracker(this);
            bool bOpened = tracker.Open();
            try
            {
                LoadSchema();
                if (Tables[DatabaseTracker.TablesTable] == null)
                {
                    tracker.CreateTrackingTables();
                    tracker.Execute("CREATE TABLE MSysSyncClients (c_guid uniqueidentifier NOT NULL PRIMARY KEY, c_name nvarchar(128), "
                        + "c_file nvarchar(255), c_connect nvarchar(255), c_seed int, c_gen int, c_time datetime)");
                }
                int nGeneration = Math.Max(tracker.LastGeneration(), 1);
                tracker.LoadTrackedTables();

                List<string> tables = new List<string>();
                foreach (DbTable table in Tables)
                {
                    if (!table.Name.StartsWith("MSys") && !tracker.Tables.Contains(table.Name))
                        tables.Add(table.Name);
                }
                callback((int)PrepareState.Begin, tables.Count);
                foreach (string strTable in tables)
                {
                    tracker.PrepareTable(strTable, nGeneration);
                    callback((int)PrepareState.Progress, tables.Count);
                }
                LoadSchema();
                callback((int)PrepareState.Done, tables.Count);
            }
            finally
            {
                if (bOpened)
                    tracker.Close();
            }
        }

        /// <summary>
        /// Drops the columns s_guid and s_gen of the tracked tables and the tracking and clients'
        /// tables.
        /// </summary>
        public void Unprepare(PrepareProgressCallback callback)
        {
            JetDatabaseTracker tracker = new JetDatabaseTracker(this);
            bool bOpened = tracker.Open();
            try
            {
                int nTables = tracker.LoadTrackedTables();
                callback((int)PrepareState.Begin, nTables);
                foreach (string strTable in tracker.Tables)
                {
                    tracker.Execute("ALTER TABLE " + DatabaseTracker.Quote(strTable) + " DROP COLUMN [s_guid]");
                    tracker.Execute("ALTER TABLE " + DatabaseTracker.Quote(strTable) + " DROP COLUMN [s_gen]");
                    callback((int)PrepareState.Progress, nTables);
                }
                tracker.Execute("DROP TABLE MSysSyncRows");
                tracker.Execute("DROP TABLE MSysSyncTables");
                tracker.Execute("DROP TABLE MSysSyncClients");
                LoadSchema();
                callback((int)PrepareState.Done, nTables);
            }
            finally
            {
                if (bOpened)
                    tracker.Close();
            }
        }
    }
}
