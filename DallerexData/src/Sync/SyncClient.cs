using System;
using System.Data;
using System.Data.Common;

namespace Dallerex.Data.Sync
{
    /// <summary>
    /// A client of a sync source: a SQL Compact database on a device, known by the device's GUID,
    /// as the source's MSysSyncClients lists it.
    /// </summary>
    public class SyncClient
    {
        private SyncSource m_source;
        private Guid m_guid;
        private string m_strName;
        private string m_strFileName;
        private string m_strConnection;
        private int m_nSeed;
        private int m_nGeneration;
        private DateTime m_time;

        internal SyncClient(SyncSource source, DataRow row)
        {
            m_source = source;
            m_guid = (Guid)row["c_guid"];
            m_strName = Convert.ToString(row["c_name"]);
            m_strFileName = Convert.ToString(row["c_file"]);
            m_strConnection = Convert.ToString(row["c_connect"]);
            m_nSeed = Convert.ToInt32(row["c_seed"]);
            m_nGeneration = Convert.ToInt32(row["c_gen"]);
            m_time = Convert.ToDateTime(row["c_time"]);
        }

        public SyncSource Source
        {
            get { return m_source; }
        }

        public Guid Guid
        {
            get { return m_guid; }
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// The database's file on the device; the connection string opens this file.
        /// </summary>
        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        public string Connection
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = m_strConnection;
                builder["Data Source"] = m_strFileName;
                return builder.ConnectionString;
            }
        }

        /// <summary>
        /// The IDENTITY seed the client's tables were given, so its new keys differ from the
        /// source's and from the other clients'.
        /// </summary>
        public int Seed
        {
            get { return m_nSeed; }
        }

        /// <summary>
        /// The generation of the client's last synchronization.
        /// </summary>
        public int Generation
        {
            get { return m_nGeneration; }
        }

        public DateTime Time
        {
            get { return m_time; }
        }

        /// <summary>
        /// Writes the name and file name into the source's client list; false when the client
        /// is no longer in it.
        /// </summary>
        public bool Update()
        {
            return m_source.ExecuteOnClients("UPDATE MSysSyncClients SET c_name = ?, c_file = ? WHERE c_guid = ?",
                m_strName, m_strFileName, m_guid) > 0;
        }
    }
}
