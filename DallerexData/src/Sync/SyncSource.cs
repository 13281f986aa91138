using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Win32;
using Dallerex.Data.Jet;
using Dallerex.Data.OleDb;
using Dallerex.Data.SqlCe.Core;

namespace Dallerex.Data.Sync
{
    /// <summary>
    /// The one kind of sync source, an Access database, under the names its callers use.
    /// </summary>
    public enum SyncSourceType
    {
        Database,
        Jet = Database,
        JetAccess = Database
    }

    /// <summary>
    /// A database that clients synchronize with: its settings are kept with the source list (a
    /// key of its own), its clients in the database's MSysSyncClients (see DatabaseTracker).
    /// </summary>
    public class SyncSource
    {
        private SyncSourceList m_list;
        private string m_strId;
        private string m_strName = "";
        private string m_strFileName = "";
        private string m_strPassword = "";
        private string m_strFilePassword = "";
        private string m_strUserName = "";
        private string m_strWorkgroup = "";
        private bool m_bSelected;
        private SyncSourceType m_type;
        private List<SyncClient> m_clients = new List<SyncClient>();
        private JetDatabase m_database;

        internal SyncSource(SyncSourceList list, string strId)
        {
            m_list = list;
            m_strId = strId;
        }

        internal SyncSource(SyncSourceList list, string strId, RegistryKey key)
            : this(list, strId)
        {
            m_strName = (string)key.GetValue("Name", "");
            m_strFileName = (string)key.GetValue("FileName", "");
            m_strPassword = (string)key.GetValue("Password", "");
            m_strFilePassword = (string)key.GetValue("FilePassword", "");
            m_strUserName = (string)key.GetValue("UserName", "");
            m_strWorkgroup = (string)key.GetValue("Workgroup", "");
            m_bSelected = (int)key.GetValue("Selected", 0) != 0;
            m_type = (SyncSourceType)(int)key.GetValue("Type", 0);
        }

        #region Settings

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value; }
        }

        public string FilePassword
        {
            get { return m_strFilePassword; }
            set { m_strFilePassword = value; }
        }

        public string UserName
        {
            get { return m_strUserName; }
            set { m_strUserName = value; }
        }

        public string Workgroup
        {
            get { return m_strWorkgroup; }
            set { m_strWorkgroup = value; }
        }

        public bool IsSelected
        {
            get { return m_bSelected; }
            set { m_bSelected = value; }
        }

        public SyncSourceType SyncSourceType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Writes the settings into the source's key.
        /// </summary>
        public void Save()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_list.KeyName + "\\" + m_strId))
            {
                key.SetValue("Name", m_strName);
                key.SetValue("FileName", m_strFileName);
                key.SetValue("Password", m_strPassword);
                key.SetValue("FilePassword", m_strFilePassword);
                key.SetValue("UserName", m_strUserName);
                key.SetValue("Workgroup", m_strWorkgroup);
                key.SetValue("Selected", m_bSelected ? 1 : 0);
                key.SetValue("Type", (int)m_type);
            }
        }

        /// <summary>
        /// Removes the source's key; the database is left as it is.
        /// </summary>
        public void Delete()
        {
            Registry.CurrentUser.DeleteSubKeyTree(m_list.KeyName + "\\" + m_strId, false);
        }

        #endregion

        #region Database and clients

        /// <summary>
        /// The source database (closed until used), made from the settings when first asked for.
        /// </summary>
        public OleDbDatabase Database
        {
            get
            {
                if (m_database == null)
                {
                    m_database = new JetDatabase(m_strFileName);
                    m_database.FilePassword = m_strFilePassword;
                    m_database.Password = m_strPassword;
                    m_database.UserName = m_strUserName;
                    m_database.SystemDatabase = m_strWorkgroup;
                    m_database.License = m_list.License;
                }
                return m_database;
            }
        }

        public List<SyncClient> Clients
        {
            get { return m_clients; }
        }

        /// <summary>
        /// Reads the clients from the database, and its tables; a tracked table and its columns get
        /// UserInt 2 (the tree's "sync" images), the others 0.
        /// </summary>
        public void LoadClients()
        {
            JetDatabaseTracker tracker = new JetDatabaseTracker((JetDatabase)Database);
            bool bOpened = tracker.Open();
            try
            {
                m_clients.Clear();
                foreach (DataRow row in tracker.Select("SELECT * FROM MSysSyncClients ORDER BY c_name").Rows)
                {
                    m_clients.Add(new SyncClient(this, row));
                }
                m_database.LoadSchema();
                tracker.LoadTrackedTables();
                foreach (DbTable table in m_database.Tables)
                {
                    table.LoadSchema();
                    table.UserInt = tracker.Tables.Contains(table.Name) ? 2 : 0;
                    foreach (DbColumn column in table.Columns)
                    {
                        column.UserInt = table.UserInt;
                    }
                }
            }
            finally
            {
                if (bOpened)
                    tracker.Close();
            }
        }

        /// <summary>
        /// The index in Clients of the client with this GUID, or -1.
        /// </summary>
        public int FindClient(Guid guid)
        {
            return m_clients.FindIndex(c => c.Guid == guid);
        }

        /// <summary>
        /// Registers a client (again, when its GUID is known) with its database, the IDENTITY
        /// seed its tables get and the source's generation now, and returns it.
        /// </summary>
        public SyncClient UpdateClient(Guid guid, string strName, SqlCeDatabase db, int nSeed)
        {
            JetDatabaseTracker tracker = new JetDatabaseTracker((JetDatabase)Database);
            bool bOpened = tracker.Open();
            try
            {
                tracker.Execute("DELETE FROM MSysSyncClients WHERE c_guid = ?", guid);
                tracker.Execute("INSERT INTO MSysSyncClients (c_guid, c_name, c_file, c_connect, c_seed, c_gen, c_time) VALUES (?, ?, ?, ?, ?, ?, ?)",
                    guid, strName, db.FileName, db.GetConnectionString(), nSeed, tracker.LastGeneration(), DateTime.Now);
                SyncClient client = new SyncClient(this, tracker.Select("SELECT * FROM MSysSyncClients WHERE c_guid = ?", guid).Rows[0]);
                int index = FindClient(guid);
                if (index == -1)
                    m_clients.Add(client);
                else
                    m_clients[index] = client;
                return client;
            }
            finally
            {
                if (bOpened)
                    tracker.Close();
            }
        }

        /// <summary>
        /// Removes the client from the database's client list; false when it was not in it.
        /// </summary>
        public bool DeleteClient(SyncClient client)
        {
            bool bDeleted = ExecuteOnClients("DELETE FROM MSysSyncClients WHERE c_guid = ?", client.Guid) > 0;
            m_clients.Remove(client);
            return bDeleted;
        }

        internal int ExecuteOnClients(string strSql, params object[] values)
        {
            JetDatabaseTracker tracker = new JetDatabaseTracker((JetDatabase)Database);
            bool bOpened = tracker.Open();
            try
            {
                return tracker.Execute(strSql, values);
            }
            finally
            {
                if (bOpened)
                    tracker.Close();
            }
        }

        #endregion
    }

    /// <summary>
    /// The sync sources of a desktop, each a key under the list's key (HKEY_CURRENT_USER\key\
    /// device id; under Mono the registry is a folder of files beside the user's settings).
    /// </summary>
    public class SyncSourceList : List<SyncSource>
    {
        private string m_strKey;
        private ProductLicense m_license;

        public SyncSourceList(string strKey, string strDeviceId, ProductLicense license)
        {
            m_strKey = strKey + "\\" + strDeviceId;
            m_license = license;
        }

        internal string KeyName
        {
            get { return m_strKey; }
        }

        internal ProductLicense License
        {
            get { return m_license; }
        }

        /// <summary>
        /// Reads the sources saved under the list's key.
        /// </summary>
        public void Load()
        {
            Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_strKey))
            {
                if (key == null)
                    return;
                foreach (string strId in key.GetSubKeyNames())
                {
                    using (RegistryKey keySource = key.OpenSubKey(strId))
                    {
                        Add(new SyncSource(this, strId, keySource));
                    }
                }
            }
        }

        /// <summary>
        /// A new source with a key of its own, saved by its Save.
        /// </summary>
        public SyncSource NewSyncSource()
        {
            return new SyncSource(this, Guid.NewGuid().ToString("B"));
        }
    }
}
