using System;
using System.Collections.Generic;
using System.Data;
using Dallerex.Remote;
using Dallerex.Data.SqlCe;

namespace Dallerex.Data.SqlCe.Core
{
    /// <summary>
    /// Engine versions; the value is the version code the server keeps with the file. The several
    /// names of one version are those the callers use.
    /// </summary>
    public enum SqlCeVersion
    {
        SqlCe20 = 20, SqlServerCe20 = 20, Ver2_0 = 20, SqlCe200 = 20,
        SqlCe30 = 30, SQLCE30 = 30, SqlServerCe30 = 30, Ver3_0 = 30, SqlCe300 = 30,
        SqlCe35 = 35, SQLCE35 = 35, SqlServerCe35 = 35, Ver3_5 = 35, SqlCe350 = 35,
        SqlCe356 = 36,
        SqlCe40 = 40, Ver4_0 = 40, SqlCe400 = 40
    }

    /// <summary>
    /// Encryption of a new database file, in the order of the database dialog's list.
    /// </summary>
    public enum SqlCeEncryptionMode
    {
        None,
        Encrypted_AES_128,
        Encrypted_AES_256,
        Encrypted_XOE
    }

    /// <summary>
    /// Open mode of the file (the connection string's Mode).
    /// </summary>
    public enum SqlCeDatabaseInitMode
    {
        ReadWrite,
        ReadOnly,
        Exclusive,
        SharedRead
    }

    /// <summary>
    /// How a commit reaches the file: deferred (flushed later) or immediate.
    /// </summary>
    public enum SqlCeTransactionCommitMode
    {
        Deferred,
        Immediate
    }

    public class SqlCeTableCreatedEventArgs : EventArgs
    {
        private SqlCeTable m_table;

        public SqlCeTableCreatedEventArgs(SqlCeTable table)
        {
            m_table = table;
        }

        public SqlCeTable Table
        {
            get { return m_table; }
        }
    }

    public delegate void SqlCeTableCreatedEventHandler(object sender, SqlCeTableCreatedEventArgs e);

    /// <summary>
    /// A SQL Compact database file reached through a pipe: it is created, opened and closed on
    /// the pipe's server, and its schema is read from the INFORMATION_SCHEMA views.
    /// </summary>
    public class SqlCeDatabase : DbDatabase, IDisposable
    {
        private Pipe m_pipe;
        private string m_strFileName = "";
        private string m_strPassword = "";
        private string m_strTempPath = "";
        private int m_nLocale;
        private SqlCeVersion m_version = SqlCeVersion.SqlCe35;
        private SqlCeEncryptionMode m_encryptionMode = SqlCeEncryptionMode.None;
        private SqlCeTransactionCommitMode m_commitMode = SqlCeTransactionCommitMode.Deferred;
        private Dictionary<string, object> m_options = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private int m_hDb;
        private SqlCeTransaction m_transaction;

        public event EventHandler Opened;
        public event EventHandler Closed;
        public event SqlCeTableCreatedEventHandler TableCreated;

        public SqlCeDatabase(Pipe pipe)
        {
            m_pipe = pipe;
        }

        public SqlCeDatabase(Pipe pipe, string strFileName)
        {
            m_pipe = pipe;
            FileName = strFileName;
        }

        /// <summary>
        /// A second, closed database object with the settings of another: same pipe, file,
        /// password, version and open options.
        /// </summary>
        public SqlCeDatabase(SqlCeDatabase database)
        {
            m_pipe = database.m_pipe;
            m_strFileName = database.m_strFileName;
            m_strPassword = database.m_strPassword;
            m_strTempPath = database.m_strTempPath;
            m_nLocale = database.m_nLocale;
            m_version = database.m_version;
            m_encryptionMode = database.m_encryptionMode;
            m_commitMode = database.m_commitMode;
            m_options = new Dictionary<string, object>(database.m_options, StringComparer.OrdinalIgnoreCase);
        }

        #region Properties

        public Pipe GetPipe()
        {
            return m_pipe;
        }

        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value ?? ""; }
        }

        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value ?? ""; }
        }

        public string TempPath
        {
            get { return m_strTempPath; }
            set { m_strTempPath = value ?? ""; }
        }

        /// <summary>
        /// Locale identifier (LCID) of a new database; 0 is the engine's default.
        /// </summary>
        public int Locale
        {
            get { return m_nLocale; }
            set { m_nLocale = value; }
        }

        /// <summary>
        /// The version to create; after Open, the version of the file as the server reports it.
        /// </summary>
        public SqlCeVersion Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public SqlCeEncryptionMode EncryptionMode
        {
            get { return m_encryptionMode; }
            set { m_encryptionMode = value; }
        }

        /// <summary>
        /// Setting true picks the first encryption mode unless one is chosen already.
        /// </summary>
        public bool Encrypted
        {
            get { return m_encryptionMode != SqlCeEncryptionMode.None; }
            set
            {
                if (!value)
                    m_encryptionMode = SqlCeEncryptionMode.None;
                else if (m_encryptionMode == SqlCeEncryptionMode.None)
                    m_encryptionMode = SqlCeEncryptionMode.Encrypted_AES_128;
            }
        }

        internal SqlCeTransactionCommitMode CommitMode
        {
            get { return m_commitMode; }
            set { m_commitMode = value; }
        }

        public bool IsOpen
        {
            get { return m_hDb != 0; }
        }

        /// <summary>
        /// The server's handle of the open database; 0 while closed.
        /// </summary>
        public int ServerIndex
        {
            get { return m_hDb; }
        }

        internal int Handle
        {
            get { return m_hDb; }
        }

        internal int TransactionHandle
        {
            get { return m_transaction == null ? 0 : m_transaction.Handle; }
        }

        #endregion

        #region Open options

        /// <summary>
        /// An open option by its connection string keyword, or the default when not set.
        /// </summary>
        internal object GetOption(string strKeyword, object defaultValue)
        {
            object value;
            return m_options.TryGetValue(strKeyword, out value) ? value : defaultValue;
        }

        internal void SetOption(string strKeyword, object value)
        {
            m_options[strKeyword] = value;
        }

        /// <summary>
        /// The connection string of the file with the options set on this object.
        /// </summary>
        public string GetConnectionString()
        {
            System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder();
            builder["Data Source"] = m_strFileName;
            if (m_strPassword.Length > 0)
                builder["Password"] = m_strPassword;
            if (m_encryptionMode != SqlCeEncryptionMode.None)
                builder["Encryption Mode"] = m_encryptionMode.ToString();
            if (m_strTempPath.Length > 0)
                builder["Temp File Directory"] = m_strTempPath;
            if (m_nLocale != 0)
                builder["Locale Identifier"] = m_nLocale;
            foreach (KeyValuePair<string, object> option in m_options)
            {
                builder[option.Key] = option.Value;
            }
            return builder.ConnectionString;
        }

        private object[] GetOpenProperties()
        {
            List<object> properties = new List<object>();
            if (m_strTempPath.Length > 0)
                properties.Add(new object[] { "Temp File Directory", m_strTempPath });
            foreach (KeyValuePair<string, object> option in m_options)
            {
                properties.Add(new object[] { option.Key, option.Value });
            }
            return properties.ToArray();
        }

        #endregion

        #region Requests

        /// <summary>
        /// Sends a request and returns its results; a failed request throws the errors the pipe
        /// queued for it.
        /// </summary>
        internal object[] Request(string strCommand, params object[] args)
        {
            object[] results = m_pipe.Request(strCommand, args);
            if (results == null)
                throw SqlCeException.FromPipe(m_pipe, strCommand);
            return results;
        }

        /// <summary>
        /// Runs a query of new SQL with positional parameters and returns all its rows.
        /// </summary>
        internal DataTable Select(string strSql, params object[] values)
        {
            SqlCeCmd2 cmd = new SqlCeCmd2(this, strSql);
            foreach (object value in values)
            {
                cmd.Parameters.Add(new SqlCeParameter(value));
            }
            using (SqlCeRowset rowset = cmd.ExecuteQuery())
            {
                DataTable table = rowset.BuildDataTable("Schema");
                rowset.LoadDataTable(table);
                return table;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the file on the server, and opens it when bOpen is set. False when the server
        /// refused; its errors stay queued on the pipe for the caller.
        /// </summary>
        public bool Create(bool bOpen)
        {
            object[] results = m_pipe.Request("DbCreate", m_strFileName, (int)m_version, m_strPassword,
                (int)m_encryptionMode, m_nLocale, false);
            if (results == null)
                return false;
            return bOpen ? Open() : true;
        }

        /// <summary>
        /// Opens the file; true when it is open. On failure the server's errors stay queued on
        /// the pipe for the caller.
        /// </summary>
        public bool Open()
        {
            if (IsOpen)
                return true;

            object[] results = m_pipe.Request("DbOpen", m_strFileName, m_strPassword, GetOpenProperties());
            if (results == null)
                return false;

            m_hDb = Convert.ToInt32(results[0]);
            m_version = (SqlCeVersion)Convert.ToInt32(results[1]);
            if (Opened != null)
                Opened(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Closes an open database, rolling back a pending transaction. False when it was not
        /// open or the server refused.
        /// </summary>
        public bool Close()
        {
            if (!IsOpen)
                return false;

            if (m_transaction != null)
                m_transaction.Rollback();

            if (m_pipe.Request("DbClose", m_hDb) == null)
                return false;

            m_hDb = 0;
            if (Closed != null)
                Closed(this, EventArgs.Empty);
            return true;
        }

        public void Dispose()
        {
            if (IsOpen)
                Close();
        }

        /// <summary>
        /// Reads the table list. Tables already listed keep their objects, so references held
        /// elsewhere stay valid; new ones are added and dropped ones removed, in name order.
        /// </summary>
        public override void LoadSchema()
        {
            DataTable names = Select("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = ? ORDER BY TABLE_NAME", "TABLE");
            List<DbTable> tables = new List<DbTable>();
            foreach (DataRow row in names.Rows)
            {
                string strName = row[0].ToString();
                DbTable table = m_tables[strName];
                tables.Add(table ?? new SqlCeTable(this, strName));
            }
            m_tables.Clear();
            m_tables.AddRange(tables);
        }

        /// <summary>
        /// The names of the tables now in the file, or null when they can't be read.
        /// </summary>
        public string[] GetTableNames()
        {
            try
            {
                DataTable names = Select("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = ? ORDER BY TABLE_NAME", "TABLE");
                string[] result = new string[names.Rows.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = names.Rows[i][0].ToString();
                }
                return result;
            }
            catch (DbException)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a table created outside the schema objects (by a query) and announces it.
        /// </summary>
        public void OnNewTable(string strName)
        {
            if (m_tables.Contains(strName))
                return;

            SqlCeTable table = new SqlCeTable(this, strName);
            m_tables.Add(table);
            if (TableCreated != null)
                TableCreated(this, new SqlCeTableCreatedEventArgs(table));
        }

        /// <summary>
        /// Starts a transaction; the database's commands run in it until it ends.
        /// </summary>
        public SqlCeTransaction BeginTransaction()
        {
            object[] results = Request("BeginTx", m_hDb, (int)IsolationLevel.ReadCommitted);
            m_transaction = new SqlCeTransaction(this, Convert.ToInt32(results[0]), m_transaction);
            return m_transaction;
        }

        internal void EndTransaction(SqlCeTransaction transaction, SqlCeTransaction parent)
        {
            if (m_transaction == transaction)
                m_transaction = parent;
        }

        /// <summary>
        /// Drops what ties the table to others so it can be altered or rebuilt: the foreign keys
        /// of other tables that refer to it, its own foreign keys, unique constraints, indexes and
        /// primary key. The schema objects stay listed for ReconnectTable.
        /// </summary>
        public void DisconnectTable(SqlCeTable table)
        {
            if (table.Columns.Count == 0)
                table.LoadSchema();

            SqlCeCmd cmd = new SqlCeCmd(this);
            try
            {
                foreach (SqlCeForeignKey fk in GetReferences(table))
                {
                    cmd.CommandText = fk.DropCommand;
                    cmd.Execute();
                }
                foreach (SqlCeForeignKey fk in table.ForeignKeys)
                {
                    cmd.CommandText = fk.DropCommand;
                    cmd.Execute();
                }
                foreach (SqlCeIndex index in table.UniqueConstraints)
                {
                    cmd.CommandText = index.DropCommand;
                    cmd.Execute();
                }
                foreach (SqlCeIndex index in table.Indexes)
                {
                    if (!index.IsPrimaryKey)
                    {
                        cmd.CommandText = index.DropCommand;
                        cmd.Execute();
                    }
                }
                if (table.PrimaryKey != null)
                {
                    cmd.CommandText = ((SqlCeIndex)table.PrimaryKey).DropCommand;
                    cmd.Execute();
                }
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Creates again what DisconnectTable dropped, from the schema objects the table and the
        /// other tables still list.
        /// </summary>
        public void ReconnectTable(SqlCeTable table)
        {
            SqlCeCmd cmd = new SqlCeCmd(this);
            try
            {
                if (table.PrimaryKey != null)
                {
                    cmd.CommandText = ((SqlCeIndex)table.PrimaryKey).CreateCommand;
                    cmd.Execute();
                }
                foreach (SqlCeIndex index in table.Indexes)
                {
                    if (!index.IsPrimaryKey)
                    {
                        cmd.CommandText = index.CreateCommand;
                        cmd.Execute();
                    }
                }
                foreach (SqlCeIndex index in table.UniqueConstraints)
                {
                    cmd.CommandText = index.CreateCommand;
                    cmd.Execute();
                }
                foreach (SqlCeForeignKey fk in GetReferences(table))
                {
                    cmd.CommandText = fk.CreateCommand;
                    cmd.Execute();
                }
                foreach (SqlCeForeignKey fk in table.ForeignKeys)
                {
                    cmd.CommandText = fk.CreateCommand;
                    cmd.Execute();
                }
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// The foreign keys of the other tables that refer to the table.
        /// </summary>
        private List<SqlCeForeignKey> GetReferences(SqlCeTable table)
        {
            List<SqlCeForeignKey> references = new List<SqlCeForeignKey>();
            foreach (SqlCeTable other in m_tables)
            {
                if (other == table)
                    continue;
                if (other.Columns.Count == 0)
                    other.LoadSchema();
                foreach (SqlCeForeignKey fk in other.ForeignKeys)
                {
                    if (fk.RefTable == table)
                        references.Add(fk);
                }
            }
            return references;
        }

        #endregion
    }

    /// <summary>
    /// A transaction of a database; disposing one still pending rolls it back.
    /// </summary>
    public class SqlCeTransaction : IDisposable
    {
        private SqlCeDatabase m_database;
        private SqlCeTransaction m_parent;
        private int m_hTx;

        internal SqlCeTransaction(SqlCeDatabase database, int hTx, SqlCeTransaction parent)
        {
            m_database = database;
            m_hTx = hTx;
            m_parent = parent;
        }

        internal int Handle
        {
            get { return m_hTx; }
        }

        /// <summary>
        /// Commits with the database's commit mode.
        /// </summary>
        public void Commit()
        {
            End("Commit", m_hTx, (int)m_database.CommitMode);
        }

        /// <summary>
        /// Rolls back; a transaction that has already ended is left as it is.
        /// </summary>
        public void Rollback()
        {
            if (m_hTx != 0)
                End("Rollback", m_hTx);
        }

        public void Dispose()
        {
            Rollback();
        }

        private void End(string strCommand, params object[] args)
        {
            if (m_hTx == 0)
                throw new InvalidOperationException("The transaction has already ended.");

            m_hTx = 0;
            m_database.EndTransaction(this, m_parent);
            m_database.Request(strCommand, args);
        }
    }
}
