using System.Data.Common;
using Dallerex.Data.OleDb;

namespace Dallerex.Data.Sql
{
    /// <summary>
    /// How a SQL Server login is made: the Windows account, or a SQL Server user name and
    /// password (the second name is the same choice).
    /// </summary>
    public enum SqlAuthentication
    {
        Windows,
        SqlServer,
        UserNamePassword = SqlServer
    }

    /// <summary>
    /// The server's version: it picks the OLE DB provider and whether long values are declared
    /// with (max).
    /// </summary>
    public enum SqlServerVersion
    {
        SqlServer2000,
        SqlServer2005,
        SqlServer2008
    }

    /// <summary>
    /// A database of a SQL Server, or a database file attached to it.
    /// </summary>
    public class SqlDatabase : OleDbDatabase
    {
        private string m_strServer;
        private string m_strDatabase;
        private string m_strAttachFilename;
        private SqlAuthentication m_authentication = SqlAuthentication.Windows;
        private SqlServerVersion m_version = SqlServerVersion.SqlServer2005;
        private string m_strUserName = "";
        private string m_strPassword = "";

        public SqlDatabase(string strServer, string strDatabase)
            : this(strServer, strDatabase, "")
        {
        }

        public SqlDatabase(string strServer, string strDatabase, string strAttachFilename)
        {
            m_strServer = strServer;
            m_strDatabase = strDatabase;
            m_strAttachFilename = strAttachFilename ?? "";
        }

        public SqlAuthentication Authentication
        {
            get { return m_authentication; }
            set { m_authentication = value; }
        }

        public SqlServerVersion Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public string UserName
        {
            get { return m_strUserName; }
            set { m_strUserName = value ?? ""; }
        }

        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value ?? ""; }
        }

        /// <summary>
        /// Creates the database on the server.
        /// </summary>
        public void Create()
        {
            CreateDatabase();
        }

        internal override string ConnectionString
        {
            get
            {
                DbConnectionStringBuilder cs = new DbConnectionStringBuilder();
                cs["Provider"] = m_version == SqlServerVersion.SqlServer2000 ? "SQLOLEDB" : m_version == SqlServerVersion.SqlServer2005 ? "SQLNCLI" : "SQLNCLI10";
                cs["Data Source"] = m_strServer;
                cs["Initial Catalog"] = m_strDatabase;
                if (m_strAttachFilename.Length > 0)
                    cs["AttachDBFileName"] = m_strAttachFilename;
                if (m_authentication == SqlAuthentication.Windows)
                {
                    cs["Integrated Security"] = "SSPI";
                }
                else
                {
                    cs["User ID"] = m_strUserName;
                    cs["Password"] = m_strPassword;
                }
                return cs.ConnectionString;
            }
        }

        public override string ToString()
        {
            return m_strServer + "." + m_strDatabase;
        }
    }
}
