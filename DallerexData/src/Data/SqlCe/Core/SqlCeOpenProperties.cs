/*
 * Maps open options between a property grid, a connection string and a database object, which
 * holds every value. SqlCeOpenProperties reads and writes the database's option dictionary or its
 * own properties, with no copy. SqlCeConnectionString.Parse writes into the same places. The
 * database then sends the dictionary's options when it opens and writes them into its connection
 * string.
 */
using System;
using System.ComponentModel;
using System.Data.Common;

namespace Dallerex.Data.SqlCe.Core
{
    /// <summary>
    /// The open options of a database for a property grid. The values live in the database
    /// object, which sends them when it opens and writes them into its connection string.
    /// </summary>
    public class SqlCeOpenProperties
    {
        /// <summary>
        /// Shared, not copied: two property objects over one database see each other's edits at
        /// once.
        /// </summary>
        protected SqlCeDatabase m_database;

        public SqlCeOpenProperties(SqlCeDatabase database)
        {
            m_database = database;
        }

        /// <summary>
        /// The default is returned but never stored, so an option left unset is neither sent on
        /// open nor written to the connection string. For example, MaxSize reads 256 until a value
        /// is set.
        /// </summary>
        private int GetInt(string strKeyword, int nDefault)
        {
            return Convert.ToInt32(m_database.GetOption(strKeyword, nDefault));
        }

        [Category("Open"), DisplayName("Max database size"), Description("Maximum size of the database file, in megabytes.")]
        public int MaxSize
        {
            // This keyword must match the spelling in SqlCeConnectionString's list, because it is
            // also the name written into the connection string.
            get { return GetInt("Max Database Size", 256); }
            set { m_database.SetOption("Max Database Size", value); }
        }

        [Category("Open"), DisplayName("Max buffer size"), Description("Memory used for buffering before changes are flushed to the file, in kilobytes.")]
        public int MaxBuffer
        {
            get { return GetInt("Max Buffer Size", 640); }
            set { m_database.SetOption("Max Buffer Size", value); }
        }

        [Category("Open"), DisplayName("Max temporary file size"), Description("Maximum size of the temporary database file, in megabytes.")]
        public int MaxTemp
        {
            get { return GetInt("Temp File Max Size", 128); }
            set { m_database.SetOption("Temp File Max Size", value); }
        }

        [Category("Open"), DisplayName("Autoshrink threshold"), Description("Percent of free space in the file that starts an autoshrink.")]
        public int AutoShrink
        {
            get { return GetInt("Autoshrink Threshold", 60); }
            set { m_database.SetOption("Autoshrink Threshold", value); }
        }

        [Category("Open"), DisplayName("Flush interval"), Description("Interval between flushes of committed transactions to the file, in seconds.")]
        public int FlushInterval
        {
            get { return GetInt("Flush Interval", 10); }
            set { m_database.SetOption("Flush Interval", value); }
        }

        [Category("Open"), DisplayName("Lock escalation"), Description("Number of row locks before they are escalated to a table lock.")]
        public int LockEscalation
        {
            get { return GetInt("Default Lock Escalation", 100); }
            set { m_database.SetOption("Default Lock Escalation", value); }
        }

        [Category("Open"), DisplayName("Lock timeout"), Description("Time a transaction waits for a lock, in milliseconds.")]
        public int LockTimeout
        {
            get { return GetInt("Default Lock Timeout", 2000); }
            set { m_database.SetOption("Default Lock Timeout", value); }
        }

        [Category("Open"), DisplayName("Open mode"), Description("Mode the file is opened in.")]
        public SqlCeDatabaseInitMode InitMode
        {
            // Mode is kept as the enum's integer, so the connection string carries a number that
            // Parse reads back with int.Parse.
            get { return (SqlCeDatabaseInitMode)GetInt("Mode", (int)SqlCeDatabaseInitMode.ReadWrite); }
            set { m_database.SetOption("Mode", (int)value); }
        }

        [Category("Open"), DisplayName("Commit mode"), Description("How commits reach the file: deferred or immediate.")]
        public SqlCeTransactionCommitMode CommitMode
        {
            // The commit mode lives on the database, not in the option dictionary, so it is
            // neither sent on open nor written to the connection string; Commit reads it from the
            // database.
            get { return m_database.CommitMode; }
            set { m_database.CommitMode = value; }
        }

        [Category("Open"), Description("Locale identifier (LCID) of the database.")]
        public int Locale
        {
            get { return m_database.Locale; }
            set { m_database.Locale = value; }
        }

        [Category("Security"), Description("Set to true if the database file is encrypted.")]
        public bool Encrypted
        {
            // Setting true keeps a mode already chosen and otherwise picks Encrypted_AES_128;
            // setting false clears EncryptionMode.
            get { return m_database.Encrypted; }
            set { m_database.Encrypted = value; }
        }

        [Category("Security"), DisplayName("Encryption mode"), Description("Encryption of the database file.")]
        public SqlCeEncryptionMode EncryptionMode
        {
            get { return m_database.EncryptionMode; }
            set { m_database.EncryptionMode = value; }
        }

        [Browsable(false)]
        public string Encryption
        {
            // Hidden from the grid: the mode's name, for example "Encrypted_AES_256", the same
            // text the connection string gets under "Encryption Mode".
            get { return m_database.EncryptionMode.ToString(); }
        }
    }

    /// <summary>
    /// Reads a connection string ("Data Source=...;Password=...;...") into a database object.
    /// </summary>
    public class SqlCeConnectionString
    {
        /// <summary>
        /// The integer keywords Parse accepts beyond the named cases. Their spelling here becomes
        /// the stored key, matching the keywords the property setters use.
        /// </summary>
        private static readonly string[] s_intOptions = {
            "Max Database Size", "Max Buffer Size", "Temp File Max Size", "Autoshrink Threshold",
            "Flush Interval", "Default Lock Escalation", "Default Lock Timeout", "Mode" };

        /// <summary>
        /// Sets the file, password, encryption, temporary path, locale and open options that the
        /// string names; an unknown keyword or a bad value throws.
        /// </summary>
        public void Parse(string strConnection, SqlCeDatabase database)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = strConnection;
            // Only keywords present are set; values the database already held for absent keywords
            // stay as they were.
            foreach (string strKey in builder.Keys)
            {
                string strValue = Convert.ToString(builder[strKey]);
                // An "ssce:" prefix is dropped, so "ssce:Flush Interval=5" takes the same path as
                // "Flush Interval=5".
                string strKeyword = strKey.StartsWith("ssce:", StringComparison.OrdinalIgnoreCase) ? strKey.Substring(5).Trim() : strKey;
                switch (strKeyword.ToLowerInvariant())
                {
                    case "data source":
                        database.FileName = strValue;
                        break;
                    case "password":
                    case "database password":
                        database.Password = strValue;
                        break;
                    case "encrypt database":
                        // bool.Parse accepts "true" or "false" in any case; "yes" throws. Keys
                        // apply in string order, so "Encryption Mode=Encrypted_AES_256;Encrypt
                        // Database=false" ends with no encryption.
                        database.Encrypted = bool.Parse(strValue);
                        break;
                    case "encryption mode":
                        database.EncryptionMode = (SqlCeEncryptionMode)Enum.Parse(typeof(SqlCeEncryptionMode), strValue, true);
                        break;
                    case "temp file directory":
                        database.TempPath = strValue;
                        break;
                    case "locale identifier":
                        database.Locale = int.Parse(strValue);
                        break;
                    default:
                        // The match is case-insensitive. "max buffer size" is therefore stored
                        // under "Max Buffer Size", the spelling the property getters ask for.
                        string strOption = Array.Find(s_intOptions, delegate(string s) { return string.Equals(s, strKeyword, StringComparison.OrdinalIgnoreCase); });
                        if (strOption == null)
                            throw new ArgumentException("Unknown connection string keyword: " + strKey);
                        // A non-numeric value throws FormatException, and one beyond the Int32
                        // range throws OverflowException, leaving earlier keys already applied.
                        database.SetOption(strOption, int.Parse(strValue));
                        break;
                }
            }
        }
    }
}
