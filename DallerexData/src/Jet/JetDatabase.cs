using System.Data.Common;
using Dallerex.Data.OleDb;

namespace Dallerex.Data.Jet
{
    /// <summary>
    /// The OLE DB provider an Access database is opened with.
    /// </summary>
    public enum JetProviderVersion
    {
        Jet40,
        Ace12
    }

    /// <summary>
    /// An Access database file: its database password (FilePassword), and a user of the
    /// workgroup file (SystemDatabase) when the file has user-level security. Other parts of
    /// this partial class add the desktop sync's preparation.
    /// </summary>
    public partial class JetDatabase : OleDbDatabase
    {
        private string m_strFileName;
        private string m_strFilePassword = "";
        private string m_strUserName = "";
        private string m_strPassword = "";
        private string m_strSystemDatabase = "";
        private JetProviderVersion m_providerVersion = JetProviderVersion.Jet40;

        public JetDatabase(string strFileName)
        {
            m_strFileName = strFileName;
        }

        public string FileName
        {
            get { return m_strFileName; }
        }

        public string FilePassword
        {
            get { return m_strFilePassword; }
            set { m_strFilePassword = value ?? ""; }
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
        /// The workgroup information file (.mdw); empty for the default one.
        /// </summary>
        public string SystemDatabase
        {
            get { return m_strSystemDatabase; }
            set { m_strSystemDatabase = value ?? ""; }
        }

        public JetProviderVersion ProviderVersion
        {
            get { return m_providerVersion; }
            set { m_providerVersion = value; }
        }

        /// <summary>
        /// Creates the file, with FilePassword as its database password.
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
                cs["Provider"] = m_providerVersion == JetProviderVersion.Ace12 ? "Microsoft.ACE.OLEDB.12.0" : "Microsoft.Jet.OLEDB.4.0";
                cs["Data Source"] = m_strFileName;
                if (m_strUserName.Length > 0)
                    cs["User ID"] = m_strUserName;
                if (m_strPassword.Length > 0)
                    cs["Password"] = m_strPassword;
                if (m_strFilePassword.Length > 0)
                    cs["Jet OLEDB:Database Password"] = m_strFilePassword;
                if (m_strSystemDatabase.Length > 0)
                    cs["Jet OLEDB:System database"] = m_strSystemDatabase;
                return cs.ConnectionString;
            }
        }

        public override string ToString()
        {
            return m_strFileName;
        }
    }
}
