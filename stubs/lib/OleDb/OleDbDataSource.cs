// Stand-in for the Access (Microsoft.Jet.OLEDB.4.0, Microsoft.ACE.OLEDB.12.0) and SQL Server
// (SQLOLEDB, SQLNCLI) OLE DB providers, which are not available here. Both keep their data in
// the SQL Compact engine stand-in (StandIn.SqlCe.CeDatabase, an SQLite file): an Access
// database is such a file at its path (its database password checked on open); a SQL Server
// database is such a file named after server and database in SqlServerFolder (or the file
// named by AttachDBFileName). The provider's SQL dialect is turned into the engine's (Access
// types such as COUNTER, TEXT(n), MEMO, LONGBINARY and Now(); SQL Server's dbo. qualifier
// and (max) types), and the schema is given as OLE DB schema rowsets: TABLES, COLUMNS (OLE DB
// type codes and column flags, plus AUTOINC_SEED/AUTOINC_INCREMENT as SQL Compact's provider
// has them), INDEXES and FOREIGN_KEYS. SQL Server takes identity values only under SET
// IDENTITY_INSERT, Access at any time. SQL Server logins are not checked.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using StandIn.SqlCe;

namespace StandIn.OleDb
{
    /// <summary>A provider's error: HRESULT, native error and the provider as its source.</summary>
    public class OleDbError : Exception
    {
        public OleDbError(int hresult, int nativeError, string message, string source)
            : base(message)
        {
            HResult = hresult;
            NativeError = nativeError;
            Source = source;
        }

        public int NativeError { get; private set; }
    }

    /// <summary>An open data source of one of the providers, from its connection string.</summary>
    public sealed class OleDbDataSource : IDisposable
    {
        private const string JetSource = "Microsoft JET Database Engine";
        private const string SqlSource = "Microsoft OLE DB Provider for SQL Server";

        private CeDatabase m_db;
        private bool m_bJet;
        private string m_strCatalog;

        /// <summary>Where the SQL Server databases are kept; empty: a folder in the user's
        /// application data.</summary>
        public static string SqlServerFolder { get; set; }

        private OleDbDataSource(CeDatabase db, bool bJet, string strCatalog)
        {
            m_db = db;
            m_bJet = bJet;
            m_strCatalog = strCatalog;
        }

        /// <summary>Creates the database the connection string names (a new Access file, or a
        /// new SQL Server database).</summary>
        public static void Create(string strConnection)
        {
            DbConnectionStringBuilder cs = Parse(strConnection);
            if (IsJet(cs))
            {
                Guard(JetSource, () => CeDatabase.Create(Get(cs, "Data Source"), 40, Get(cs, "Jet OLEDB:Database Password"), 0, 1033, false));
                return;
            }
            string strFile = SqlFile(cs);
            if (File.Exists(strFile))
            {
                throw new OleDbError(unchecked((int)0x80040E14), 1801, "Database '" + Get(cs, "Initial Catalog") + "' already exists. Choose a different database name.", SqlSource);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(strFile));
            Guard(SqlSource, () => CeDatabase.Create(strFile, 40, null, 0, 1033, false));
        }

        public static OleDbDataSource Open(string strConnection)
        {
            DbConnectionStringBuilder cs = Parse(strConnection);
            if (IsJet(cs))
            {
                string strUser = Get(cs, "User ID");
                string strWorkgroup = Get(cs, "Jet OLEDB:System database");
                if (strWorkgroup.Length > 0 && !File.Exists(strWorkgroup))
                {
                    throw new OleDbError(unchecked((int)0x80004005), -1, "Cannot start your application. The workgroup information file is missing or opened exclusively by another user.", JetSource);
                }
                // When a workgroup file is named, the stub checks only that the file exists, so
                // any user ID and password then open the database; Jet itself checks the account
                // and password against the workgroup file.
                if (strWorkgroup.Length == 0 && ((strUser.Length > 0 && !strUser.Equals("Admin", StringComparison.OrdinalIgnoreCase)) || Get(cs, "Password").Length > 0))
                {
                    throw new OleDbError(unchecked((int)0x80040E4D), -1, "Not a valid account name or password.", JetSource);
                }
                return new OleDbDataSource(Guard(JetSource, () => CeDatabase.Open(Get(cs, "Data Source"), Get(cs, "Jet OLEDB:Database Password"))), true, null);
            }
            string strFile = SqlFile(cs);
            if (!File.Exists(strFile))
            {
                throw new OleDbError(unchecked((int)0x80004005), 4060, "Cannot open database \"" + Get(cs, "Initial Catalog") + "\" requested by the login. The login failed.", SqlSource);
            }
            CeDatabase db = Guard(SqlSource, () => CeDatabase.Open(strFile, null));
            db.StrictIdentity = true;
            return new OleDbDataSource(db, false, Get(cs, "Initial Catalog"));
        }

        public void Dispose()
        {
            m_db.Dispose();
        }

        /// <summary>Runs statements with positional '?' values; the count of rows changed.</summary>
        public int Execute(string strSql, object[] values)
        {
            return Guard(Source, () => m_db.Execute(Translate(strSql), Parameters(values)));
        }

        /// <summary>The rows of a query, in columns of the values' .NET types.</summary>
        public DataTable Query(string strSql, object[] values)
        {
            CeResult result = Guard(Source, () => m_db.Query(Translate(strSql), Parameters(values)));
            DataTable table = new DataTable("Query");
            foreach (CeColumn column in result.Columns)
            {
                string strName = column.Name.Length > 0 ? column.Name : "Column" + table.Columns.Count;
                while (table.Columns.Contains(strName))
                {
                    strName += "1";
                }
                table.Columns.Add(strName, CeTypes.Get(column.TypeName).Clr);
            }
            foreach (object[] row in result.Rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        public int BeginTransaction()
        {
            return Guard(Source, () => m_db.BeginTransaction());
        }

        public void Commit(int nTransaction)
        {
            Guard(Source, () => { m_db.Commit(nTransaction); return 0; });
        }

        /// <summary>
        /// An OLE DB schema rowset (TABLES, COLUMNS, INDEXES, FOREIGN_KEYS), all tables or the
        /// one named.
        /// </summary>
        public DataTable GetSchema(string strRowset, string strTable)
        {
            DataTable schema = new DataTable(strRowset);
            string strSchema = m_bJet ? null : "dbo";
            switch (strRowset)
            {
                case "TABLES":
                    Columns(schema, "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE");
                    foreach (DataRow row in View("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES", strTable, "TABLE_NAME").Rows)
                    {
                        // Every row gets the type TABLE and only four columns; the OLE DB TABLES
                        // rowset also carries TABLE_GUID, DESCRIPTION, TABLE_PROPID, DATE_CREATED
                        // and DATE_MODIFIED, and the providers report views and system tables
                        // under types of their own.
                        schema.Rows.Add(m_strCatalog, strSchema, row[0], "TABLE");
                    }
                    break;
                case "COLUMNS":
                    // The OLE DB COLUMNS rowset also has TABLE_CATALOG, COLUMN_GUID,
                    // COLUMN_PROPID, TYPE_GUID, CHARACTER_OCTET_LENGTH, DATETIME_PRECISION, the
                    // character set, collation and domain columns, and DESCRIPTION. This table
                    // leaves all of them out.
                    Columns(schema, "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME", "ORDINAL_POSITION:int", "COLUMN_HASDEFAULT:bool", "COLUMN_DEFAULT",
                        "COLUMN_FLAGS:int", "IS_NULLABLE:bool", "DATA_TYPE:int", "CHARACTER_MAXIMUM_LENGTH:int", "NUMERIC_PRECISION:int",
                        "NUMERIC_SCALE:int", "AUTOINC_SEED:long", "AUTOINC_INCREMENT:long");
                    foreach (DataRow row in View("SELECT * FROM INFORMATION_SCHEMA.COLUMNS", strTable, "TABLE_NAME, ORDINAL_POSITION").Rows)
                    {
                        CeType type = CeTypes.Get((string)row["DATA_TYPE"]);
                        bool bNullable = (string)row["IS_NULLABLE"] == "YES";
                        string strDefault = row["COLUMN_DEFAULT"] as string;
                        if (strDefault != null)
                        {
                            strDefault = m_bJet ? Replace(strDefault, @"\bgetdate\s*\(\s*\)", "Now()", @"\bnewid\s*\(\s*\)", "GenGUID()") : "(" + strDefault + ")";
                        }
                        schema.Rows.Add(strSchema, row["TABLE_NAME"], row["COLUMN_NAME"], row["ORDINAL_POSITION"], strDefault != null, strDefault,
                            (type.Long ? 0x80 : 0) | (type.Fixed ? 0x10 : 0) | (bNullable ? 0x60 : 0),
                            bNullable, m_bJet && type.Name == "datetime" ? 7 : type.OleDbType,
                            type.Sized || type.Long ? row["CHARACTER_MAXIMUM_LENGTH"] : DBNull.Value,
                            row["NUMERIC_PRECISION"], row["NUMERIC_SCALE"], row["AUTOINC_SEED"], row["AUTOINC_INCREMENT"]);
                    }
                    break;
                case "INDEXES":
                    // The OLE DB INDEXES rowset also has TABLE_CATALOG, INDEX_CATALOG,
                    // INDEX_SCHEMA, CLUSTERED, TYPE, FILL_FACTOR, NULLS, CARDINALITY, PAGES and
                    // further columns. This table gives only these eight.
                    Columns(schema, "TABLE_SCHEMA", "TABLE_NAME", "INDEX_NAME", "PRIMARY_KEY:bool", "UNIQUE:bool", "ORDINAL_POSITION:int", "COLUMN_NAME", "COLLATION:int");
                    foreach (DataRow row in View("SELECT TABLE_NAME, INDEX_NAME, PRIMARY_KEY, [UNIQUE], ORDINAL_POSITION, COLUMN_NAME, COLLATION FROM INFORMATION_SCHEMA.INDEXES",
                        strTable, "TABLE_NAME, INDEX_NAME, ORDINAL_POSITION").Rows)
                    {
                        schema.Rows.Add(strSchema, row[0], row[1], row[2], row[3], row[4], row[5], row[6]);
                    }
                    break;
                case "FOREIGN_KEYS":
                    // The OLE DB FOREIGN_KEYS rowset also has the catalog, GUID and PROPID columns
                    // of both sides and DEFERRABILITY. This table leaves them out.
                    Columns(schema, "PK_TABLE_SCHEMA", "PK_TABLE_NAME", "PK_COLUMN_NAME", "FK_TABLE_SCHEMA", "FK_TABLE_NAME", "FK_COLUMN_NAME",
                        "ORDINAL:int", "UPDATE_RULE", "DELETE_RULE", "PK_NAME", "FK_NAME");
                    ForeignKeys(schema, strSchema, strTable);
                    break;
                default:
                    throw new OleDbError(unchecked((int)0x80040E53), 0, "The schema rowset " + strRowset + " is not supported.", Source);
            }
            return schema;
        }

        private void ForeignKeys(DataTable schema, string strSchema, string strTable)
        {
            foreach (DataRow fk in View("SELECT * FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS", strTable, "CONSTRAINT_NAME", "CONSTRAINT_TABLE_NAME").Rows)
            {
                string strRefTable = (string)fk["UNIQUE_CONSTRAINT_TABLE_NAME"];
                DataTable cols = KeyColumns((string)fk["CONSTRAINT_NAME"], (string)fk["CONSTRAINT_TABLE_NAME"]);
                DataTable refCols = KeyColumns(fk["UNIQUE_CONSTRAINT_NAME"] as string ?? "", strRefTable);
                if (refCols.Rows.Count == 0)
                {
                    refCols = Guard(Source, () => Table(m_db.Query("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.INDEXES WHERE TABLE_NAME = ? AND PRIMARY_KEY = 1 ORDER BY ORDINAL_POSITION",
                        Parameters(new object[] { strRefTable }))));
                }
                for (int i = 0; i < cols.Rows.Count && i < refCols.Rows.Count; i++)
                {
                    schema.Rows.Add(strSchema, strRefTable, refCols.Rows[i][0], strSchema, fk["CONSTRAINT_TABLE_NAME"], cols.Rows[i][0], i + 1,
                        fk["UPDATE_RULE"], fk["DELETE_RULE"], fk["UNIQUE_CONSTRAINT_NAME"], fk["CONSTRAINT_NAME"]);
                }
            }
        }

        private DataTable KeyColumns(string strConstraint, string strTable)
        {
            return Guard(Source, () => Table(m_db.Query("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE CONSTRAINT_NAME = ? AND TABLE_NAME = ? ORDER BY ORDINAL_POSITION",
                Parameters(new object[] { strConstraint, strTable }))));
        }

        /// <summary>A view of the engine, all rows or those of one table.</summary>
        private DataTable View(string strSelect, string strTable, string strOrder, string strTableColumn = "TABLE_NAME")
        {
            string strSql = strSelect + (strTable != null ? " WHERE " + strTableColumn + " = ?" : "") + " ORDER BY " + strOrder;
            return Guard(Source, () => Table(m_db.Query(strSql, Parameters(strTable != null ? new object[] { strTable } : new object[0]))));
        }

        private static DataTable Table(CeResult result)
        {
            DataTable table = new DataTable();
            foreach (CeColumn column in result.Columns)
            {
                table.Columns.Add(column.Name);
                table.Columns[table.Columns.Count - 1].DataType = typeof(object);
            }
            foreach (object[] row in result.Rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        private static void Columns(DataTable schema, params string[] names)
        {
            foreach (string name in names)
            {
                string[] parts = name.Split(':');
                Type type = parts.Length == 1 ? typeof(string) : parts[1] == "int" ? typeof(int) : parts[1] == "long" ? typeof(long) : typeof(bool);
                schema.Columns.Add(parts[0], type);
            }
        }

        private string Source
        {
            get { return m_bJet ? JetSource : SqlSource; }
        }

        /// <summary>The provider's SQL as the engine reads it; names in brackets, strings and
        /// quoted names stay as they are.</summary>
        private string Translate(string strSql)
        {
            return Regex.Replace(strSql, @"'(?:[^']|'')*'|""[^""]*""|\[[^\]]*\]\s*\.?|[^'""\[]+", m =>
            {
                string s = m.Value;
                if (s[0] == '\'' || s[0] == '"')
                {
                    return s;
                }
                if (s[0] == '[')
                {
                    return !m_bJet && Regex.IsMatch(s, @"^\[dbo\]\s*\.$", RegexOptions.IgnoreCase) ? "" : s;
                }
                if (!m_bJet)
                {
                    return Replace(s, @"\bdbo\s*\.", "", @"\bnvarchar\s*\(\s*max\s*\)", "ntext", @"\bvarbinary\s*\(\s*max\s*\)", "image");
                }
                s = Regex.Replace(s, @"\b(?:COUNTER|AUTOINCREMENT)\b(?:\s*\(\s*(-?\d+)\s*,\s*(-?\d+)\s*\))?", c =>
                    "int IDENTITY (" + (c.Groups[1].Success ? c.Groups[1].Value + "," + c.Groups[2].Value : "1,1") + ")", RegexOptions.IgnoreCase);
                return Replace(s, @"\bTEXT\b(?!\s*\()", "nvarchar(255)", @"\bTEXT\b", "nvarchar", @"\b(?:MEMO|LONGTEXT)\b", "ntext",
                    @"\b(?:LONGBINARY|OLEOBJECT)\b", "image", @"\bBINARY\b", "varbinary", @"\bYESNO\b", "bit", @"\bBYTE\b", "tinyint",
                    @"\bSHORT\b", "smallint", @"\bLONG\b", "int", @"\bSINGLE\b", "real", @"\bDOUBLE\b", "float", @"\bCURRENCY\b", "money",
                    @"\bDECIMAL\b", "numeric", @"\bGUID\b", "uniqueidentifier", @"\bNow\s*\(\s*\)", "getdate()", @"\bGenGUID\s*\(\s*\)", "newid()");
            });
        }

        private static string Replace(string s, params string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                s = Regex.Replace(s, pairs[i], pairs[i + 1], RegexOptions.IgnoreCase);
            }
            return s;
        }

        private static List<KeyValuePair<string, object>> Parameters(object[] values)
        {
            List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
            foreach (object value in values ?? new object[0])
            {
                list.Add(new KeyValuePair<string, object>("?", value ?? DBNull.Value));
            }
            return list;
        }

        private static DbConnectionStringBuilder Parse(string strConnection)
        {
            DbConnectionStringBuilder cs = new DbConnectionStringBuilder();
            cs.ConnectionString = strConnection;
            string strProvider = Get(cs, "Provider");
            if (!IsJet(cs) && !strProvider.StartsWith("SQLOLEDB", StringComparison.OrdinalIgnoreCase) && !strProvider.StartsWith("SQLNCLI", StringComparison.OrdinalIgnoreCase))
            {
                throw new OleDbError(unchecked((int)0x80040154), 0, "The '" + strProvider + "' provider is not registered on the local machine.", "OLE DB");
            }
            return cs;
        }

        private static bool IsJet(DbConnectionStringBuilder cs)
        {
            string strProvider = Get(cs, "Provider");
            return strProvider.StartsWith("Microsoft.Jet.OLEDB", StringComparison.OrdinalIgnoreCase) || strProvider.StartsWith("Microsoft.ACE.OLEDB", StringComparison.OrdinalIgnoreCase);
        }

        private static string Get(DbConnectionStringBuilder cs, string strKey)
        {
            object value;
            return cs.TryGetValue(strKey, out value) ? Convert.ToString(value) : "";
        }

        private static string SqlFile(DbConnectionStringBuilder cs)
        {
            string strAttach = Get(cs, "AttachDBFileName");
            if (strAttach.Length > 0)
            {
                return strAttach;
            }
            string strFolder = string.IsNullOrEmpty(SqlServerFolder)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DataPortConsole", "SqlServer") : SqlServerFolder;
            string strName = Get(cs, "Data Source") + "." + Get(cs, "Initial Catalog");
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                strName = strName.Replace(c, '_');
            }
            return Path.Combine(strFolder, strName + ".mdf");
        }

        private static T Guard<T>(string strSource, Func<T> call)
        {
            try
            {
                return call();
            }
            catch (CeException e)
            {
                throw new OleDbError(e.HResult, e.NativeError, e.Message, strSource);
            }
        }

        private static void Guard(string strSource, Action call)
        {
            Guard(strSource, () => { call(); return 0; });
        }
    }
}
