using System;
using System.Collections.Generic;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Sync;

namespace Dallerex.Data.Jet
{
    /// <summary>
    /// Synchronizes an Access source and a SQL Compact client from the changes their trackers
    /// found since the client's generation (see DatabaseTracker).
    /// </summary>
    public class JetDatabaseSync
    {
        private JetDatabaseTracker m_trackerJet;
        private SqlCeDatabaseTracker m_trackerSqlCe;
        private int m_nGeneration;

        /// <summary>
        /// Raised once for each row changed in Access, before it is written into the client (or
        /// left, when the client does not track its table).
        /// </summary>
        public event SyncEventHandler SynchronizingJetRow;

        /// <summary>
        /// Raised once for each row changed in the client, before it is written into Access (or
        /// left, when the Access row changed too or Access does not track its table).
        /// </summary>
        public event SyncEventHandler SynchronizingSqlCeRow;

        public JetDatabaseSync(JetDatabaseTracker trackerJet, SqlCeDatabaseTracker trackerSqlCe, int nGeneration)
        {
            m_trackerJet = trackerJet;
            m_trackerSqlCe = trackerSqlCe;
            m_nGeneration = nGeneration;
        }

        /// <summary>
        /// Writes each side's changed rows into the other, parents before children (deletions
        /// children first); a row changed on both sides takes the Access row. Then every row
        /// touched is recorded on both sides in a new generation, which the client's entry in the
        /// source's client list gets with the time.
        /// </summary>
        public void Synchronize()
        {
            bool bOpenedJet = m_trackerJet.Open();
            bool bOpenedSqlCe = m_trackerSqlCe.Open();
            try
            {
                ChangedRowCollection rowsJet = m_trackerJet.Rows;
                ChangedRowCollection rowsSqlCe = m_trackerSqlCe.Rows;
                int nNew = Math.Max(m_nGeneration, Math.Max(m_trackerJet.LastGeneration(), m_trackerSqlCe.LastGeneration())) + 1;

                // The tables both sides track; changes in the others wait for a client that has them.
                m_trackerJet.LoadTrackedTables();
                m_trackerSqlCe.LoadTrackedTables();
                List<string> order = m_trackerSqlCe.OrderByReferences(m_trackerJet.Tables.FindAll(s => m_trackerSqlCe.Tables.Contains(s)));
                foreach (string strTable in order)
                {
                    Apply(strTable, false);
                }
                order.Reverse();
                foreach (string strTable in order)
                {
                    Apply(strTable, true);
                }

                foreach (ChangedRowCollection rows in new ChangedRowCollection[] { rowsJet, rowsSqlCe })
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        if (order.Contains(rows[i].TableName))
                        {
                            m_trackerJet.Record(rows[i].TableName, rows[i].RowGuid, nNew);
                            m_trackerSqlCe.Record(rows[i].TableName, rows[i].RowGuid, nNew);
                        }
                        else
                        {
                            // Left as it is, and reported all the same: one report for each row.
                            OnSynchronizing(rows == rowsJet);
                        }
                    }
                }
                m_trackerJet.ExecuteTracking("UPDATE MSysSyncTables SET s_gen = ?", nNew);
                m_trackerSqlCe.ExecuteTracking("UPDATE MSysSyncTables SET s_gen = ?", nNew);

                SqlCeSyncClient client = new SqlCeSyncClient(m_trackerSqlCe.Database.GetPipe());
                if (client.HasGuid)
                {
                    m_trackerJet.Execute("UPDATE MSysSyncClients SET c_gen = ?, c_time = ? WHERE c_guid = ?", nNew, DateTime.Now, client.Guid);
                }
            }
            finally
            {
                if (bOpenedSqlCe)
                    m_trackerSqlCe.Close();
                if (bOpenedJet)
                    m_trackerJet.Close();
            }
        }

        /// <summary>
        /// Writes the changed rows of one table into the other side: the deletions, or the rest.
        /// </summary>
        private void Apply(string strTable, bool bDeletions)
        {
            ChangedRowCollection rowsJet = m_trackerJet.Rows;
            ChangedRowCollection rowsSqlCe = m_trackerSqlCe.Rows;
            for (int i = 0; i < rowsJet.Count; i++)
            {
                ChangedRow row = rowsJet[i];
                if (row.TableName == strTable && (row.Status == ChangeStatus.Deleted) == bDeletions)
                {
                    OnSynchronizing(true);
                    m_trackerSqlCe.Apply(row);
                }
            }
            for (int i = 0; i < rowsSqlCe.Count; i++)
            {
                ChangedRow row = rowsSqlCe[i];
                if (row.TableName == strTable && (row.Status == ChangeStatus.Deleted) == bDeletions)
                {
                    OnSynchronizing(false);
                    if (rowsJet.Find(row.RowGuid) == -1)
                        m_trackerJet.Apply(row);
                }
            }
        }

        private void OnSynchronizing(bool bJetRow)
        {
            SyncEventHandler handler = bJetRow ? SynchronizingJetRow : SynchronizingSqlCeRow;
            if (handler != null)
                handler(this, new SyncEventArgs());
        }
    }
}
