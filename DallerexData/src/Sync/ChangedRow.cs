using System;
using System.Collections.Generic;
using System.Data;

namespace Dallerex.Data
{
    public enum ChangeStatus
    {
        Unchanged,
        Inserted,
        Updated,
        Deleted
    }

    /// <summary>
    /// Which rows a tracker reads: all of them (their values are compared with the recorded
    /// ones), or only those an application marked (s_gen NULL or 0).
    /// </summary>
    public enum DatabaseTrackOption
    {
        AllRows,
        MarkedOnly
    }

    /// <summary>
    /// A row of a tracked table as a tracker found it: its row GUID, its status since the
    /// generation tracked from, and its values (null for a deleted row).
    /// </summary>
    public class ChangedRow
    {
        private string m_strTable;
        private Guid m_guid;
        private ChangeStatus m_status;
        private DataRow m_row;

        internal ChangedRow(string strTable, Guid guid, ChangeStatus status, DataRow row)
        {
            m_strTable = strTable;
            m_guid = guid;
            m_status = status;
            m_row = row;
        }

        public string TableName
        {
            get { return m_strTable; }
        }

        public Guid RowGuid
        {
            get { return m_guid; }
        }

        public ChangeStatus Status
        {
            get { return m_status; }
        }

        internal DataRow Values
        {
            get { return m_row; }
        }
    }

    /// <summary>
    /// The changed rows a tracker found, found by row GUID, with a count of each kind of change.
    /// </summary>
    public class ChangedRowCollection
    {
        private List<ChangedRow> m_rows = new List<ChangedRow>();
        private Dictionary<Guid, int> m_index = new Dictionary<Guid, int>();
        private int[] m_counts = new int[4];

        public int Count
        {
            get { return m_rows.Count; }
        }

        public ChangedRow this[int index]
        {
            get { return m_rows[index]; }
        }

        public int InsertCount
        {
            get { return m_counts[(int)ChangeStatus.Inserted]; }
        }

        public int UpdateCount
        {
            get { return m_counts[(int)ChangeStatus.Updated]; }
        }

        public int DeleteCount
        {
            get { return m_counts[(int)ChangeStatus.Deleted]; }
        }

        /// <summary>
        /// The index of the row with this GUID, or -1.
        /// </summary>
        public int Find(Guid guid)
        {
            int index;
            return m_index.TryGetValue(guid, out index) ? index : -1;
        }

        internal void Add(ChangedRow row)
        {
            m_index[row.RowGuid] = m_rows.Count;
            m_rows.Add(row);
            m_counts[(int)row.Status]++;
        }

        internal void Clear()
        {
            m_rows.Clear();
            m_index.Clear();
            m_counts = new int[4];
        }
    }

    public enum TrackProgressState
    {
        StartTable,
        TrackRow,
        FinishedTable,
        FinishedTracking
    }

    public class TrackProgressEventArgs : EventArgs
    {
        private TrackProgressState m_state;
        private ChangedRow m_row;

        public TrackProgressEventArgs(TrackProgressState state, ChangedRow row)
        {
            m_state = state;
            m_row = row;
        }

        public TrackProgressState State
        {
            get { return m_state; }
        }

        /// <summary>
        /// The row tracked (TrackRow), otherwise null.
        /// </summary>
        public ChangedRow Row
        {
            get { return m_row; }
        }
    }

    public delegate void TrackProgressEventHandler(object sender, TrackProgressEventArgs e);
}
