// Stand-in for the SQL Server Compact engine (sqlce*.dll), which is not available here.
// A .sdf file is an SQLite file (Mono.Data.Sqlite on the system's libsqlite3). The engine
// keeps what SQLite lacks in tables of the file: __ce_db (version, password hash, locale,
// encryption, case sensitivity), __ce_col (identity seed/increment/next, ROWGUIDCOL) and
// __ce_con (which unique indexes are PRIMARY KEY / UNIQUE constraints). It translates SQL
// Compact's dialect (see CeDdl.cs, CeSchema.cs) and reports SQL Compact's errors.
// Workstream F opens the same engine for its Access and SQL Server stand-ins.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mono.Data.Sqlite;

namespace StandIn.SqlCe
{
    /// <summary>An engine error with SQL Compact's HRESULT and native error.</summary>
    public class CeException : Exception
    {
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int DB_E_ERRORSINCOMMAND = unchecked((int)0x80040E14);
        public const int DB_E_NOTABLE = unchecked((int)0x80040E37);
        public const int DB_SEC_E_AUTH_FAILED = unchecked((int)0x80040E4D);

        public CeException(int hresult, int nativeError, string message)
            : base(message)
        {
            HResult = hresult;
            NativeError = nativeError;
        }

        public int NativeError { get; private set; }
    }

    /// <summary>One column of a result: SQL Compact type name and the base column's traits.</summary>
    public sealed class CeColumn
    {
        public string Name;
        public string TypeName;
        public int Size;
        public int Precision;
        public int Scale;
        public bool AllowNull = true;
        public string BaseTable;
        public string BaseColumn;
        public bool IsKey;
        public bool IsIdentity;
        public bool IsLong;
    }

    /// <summary>A statement's result, read whole: columns, rows (DBNull for NULL) and the
    /// count of rows it changed.</summary>
    public sealed class CeResult
    {
        public List<CeColumn> Columns = new List<CeColumn>();
        public List<object[]> Rows = new List<object[]>();
        public int RowsAffected;
    }

    [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal sealed class GetDateFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return CeTypes.ToDb(DateTime.Now);
        }
    }

    [SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal sealed class NewIdFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return CeTypes.ToDb(Guid.NewGuid());
        }
    }

    /// <summary>
    /// An open SQL Compact database. Create and Open give one; Execute, Query, OpenTable and
    /// the transaction calls work on it; Compact and Repair work on files.
    /// </summary>
    public sealed partial class CeDatabase : IDisposable
    {
        private SqliteConnection m_conn;
        private string m_strFile;
        private int m_nVersion;
        private bool m_bCaseSensitive;
        private object m_lastIdentity = DBNull.Value;
        private string m_strIdentityInsert;
        private int m_nSavepoint;
        private int m_nChanges;
        private string m_strStamp;
        private Dictionary<string, CeTable> m_tables = new Dictionary<string, CeTable>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> m_viewStamps = new Dictionary<string, string>();

        static CeDatabase()
        {
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
            SqliteFunction.RegisterFunction(typeof(NewIdFunction));
        }

        private CeDatabase(SqliteConnection conn, string strFile)
        {
            m_conn = conn;
            m_strFile = strFile;
        }

        public string FileName
        {
            get { return m_strFile; }
        }

        /// <summary>Version code kept with the file: 20, 30, 35, 36 or 40.</summary>
        public int Version
        {
            get { return m_nVersion; }
        }

        /// <summary>
        /// SQL Compact's rule, which the agent sets: an INSERT gives an IDENTITY column's value
        /// only while SET IDENTITY_INSERT is ON for its table. Left off, any INSERT may give it,
        /// as Jet takes COUNTER values (the Access stand-in).
        /// </summary>
        public bool StrictIdentity { get; set; }

        private static SqliteConnection Connect(string strFile)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = strFile;
            SqliteConnection conn = new SqliteConnection(builder.ToString());
            conn.Open();
            Exec(conn, "PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 5000");
            return conn;
        }

        public static void Create(string strFile, int nVersion, string strPassword, int nEncryptionMode, int nLocale, bool bCaseSensitive)
        {
            if (File.Exists(strFile) || Directory.Exists(strFile))
            {
                throw new CeException(CeException.E_FAIL, 25114, "File already exists. Try using a different database name. [ File name = " + strFile + " ]");
            }
            string strDir = Path.GetDirectoryName(Path.GetFullPath(strFile));
            if (!Directory.Exists(strDir))
            {
                throw new CeException(CeException.E_FAIL, 25009, "The path is not valid. Check the directory for the database. [ Path = " + strFile + " ]");
            }
            using (SqliteConnection conn = Connect(strFile))
            {
                Exec(conn, "CREATE TABLE __ce_db (name TEXT PRIMARY KEY COLLATE NOCASE, value);"
                    + "CREATE TABLE __ce_col (tbl TEXT COLLATE NOCASE, col TEXT COLLATE NOCASE, seed INTEGER, inc INTEGER, next INTEGER, rowguid INTEGER, PRIMARY KEY (tbl, col));"
                    + "CREATE TABLE __ce_con (name TEXT PRIMARY KEY COLLATE NOCASE, tbl TEXT COLLATE NOCASE, type TEXT)");
                SetInfo(conn, "version", nVersion);
                SetInfo(conn, "password", string.IsNullOrEmpty(strPassword) ? null : Hash(strPassword));
                SetInfo(conn, "encryption", nEncryptionMode);
                SetInfo(conn, "locale", nLocale);
                SetInfo(conn, "casesensitive", bCaseSensitive ? 1 : 0);
            }
        }

        /// <summary>Opens the file; a password that does not match is refused (25028).</summary>
        public static CeDatabase Open(string strFile, string strPassword)
        {
            if (!File.Exists(strFile))
            {
                throw new CeException(CeException.E_FAIL, 25046, "The database file cannot be found. Check the path to the database. [ File name = " + strFile + " ]");
            }
            SqliteConnection conn = null;
            try
            {
                conn = Connect(strFile);
                object version = GetInfo(conn, "version");
                object hash = GetInfo(conn, "password");
                if (hash != null && (string.IsNullOrEmpty(strPassword) || Hash(strPassword) != (string)hash))
                {
                    conn.Dispose();
                    throw new CeException(CeException.DB_SEC_E_AUTH_FAILED, 25028, "The specified password does not match the database password. [ Data Source = " + strFile + " ]");
                }
                CeDatabase db = new CeDatabase(conn, strFile);
                db.m_nVersion = Convert.ToInt32(version);
                db.m_bCaseSensitive = Convert.ToInt32(GetInfo(conn, "casesensitive") ?? 0) != 0;
                db.CreateViews();
                return db;
            }
            catch (SqliteException e)
            {
                if (conn != null)
                {
                    conn.Dispose();
                }
                throw new CeException(CeException.E_FAIL, 25017, "The database file is corrupted or is not a SQL Server Compact database. [ File name = " + strFile + " ] " + LastLine(e.Message));
            }
        }

        /// <summary>
        /// Compacts source into dest (a new file, which gets destPassword), or in place when
        /// dest is empty or the same file.
        /// </summary>
        public static void Compact(string strSource, string strPassword, string strDest, string strDestPassword)
        {
            Copy(strSource, strPassword, strDest, strDestPassword, 0);
        }

        /// <summary>
        /// Repairs source into dest with the engine of the given version, which refuses a file of
        /// another: every row SQLite can still read is copied, whichever repair option is asked for.
        /// </summary>
        public static void Repair(string strSource, string strPassword, string strDest, string strDestPassword, int nVersion)
        {
            Copy(strSource, strPassword, strDest, strDestPassword, nVersion);
        }

        private static void Copy(string strSource, string strPassword, string strDest, string strDestPassword, int nVersion)
        {
            bool bInPlace = string.IsNullOrEmpty(strDest) || Path.GetFullPath(strDest) == Path.GetFullPath(strSource);
            if (!bInPlace && File.Exists(strDest))
            {
                throw new CeException(CeException.E_FAIL, 25114, "File already exists. Try using a different database name. [ File name = " + strDest + " ]");
            }
            using (CeDatabase db = Open(strSource, strPassword))
            {
                // An engine opens only its own file format: 2.0, 3.0/3.1, 3.5 (SP1 too) or 4.0.
                if (nVersion / 5 != 0 && nVersion / 5 != db.m_nVersion / 5)
                {
                    throw new CeException(CeException.E_FAIL, 25138, "You are trying to access an older version of a SQL Server Compact database. If this is a SQL Server CE 1.0 or 2.0 database, run upgrade.exe. If this is a SQL Server Compact 3.0 or later database, run Compact / Repair. [ Db version = " + db.m_nVersion + ",Requested version = " + nVersion + ",File name = " + strSource + " ]");
                }
                db.Guard(() =>
                {
                    if (bInPlace)
                    {
                        Exec(db.m_conn, "VACUUM");
                    }
                    else
                    {
                        Exec(db.m_conn, "VACUUM INTO ?", strDest);
                    }
                });
            }
            using (SqliteConnection conn = Connect(bInPlace ? strSource : strDest))
            {
                if (!bInPlace || !string.IsNullOrEmpty(strDestPassword))
                {
                    SetInfo(conn, "password", string.IsNullOrEmpty(strDestPassword) ? null : Hash(strDestPassword));
                }
                if (nVersion != 0)
                {
                    SetInfo(conn, "version", nVersion);
                }
            }
        }

        public void Close()
        {
            if (m_conn != null)
            {
                m_conn.Dispose();
                m_conn = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        private static string Hash(string strPassword)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(strPassword))).Replace("-", "");
            }
        }

        private static object GetInfo(SqliteConnection conn, string strName)
        {
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT value FROM __ce_db WHERE name = @n";
                cmd.Parameters.Add(new SqliteParameter("@n", strName));
                object value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        private static void SetInfo(SqliteConnection conn, string strName, object value)
        {
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "INSERT OR REPLACE INTO __ce_db (name, value) VALUES (@n, @v)";
                cmd.Parameters.Add(new SqliteParameter("@n", strName));
                cmd.Parameters.Add(new SqliteParameter("@v", value ?? DBNull.Value));
                cmd.ExecuteNonQuery();
            }
        }

        private static void Exec(SqliteConnection conn, string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(conn, sql, args))
            {
                cmd.ExecuteNonQuery();
            }
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (object arg in args)
            {
                cmd.Parameters.Add(new SqliteParameter { Value = CeTypes.ToDb(arg) });
            }
            return cmd;
        }

        /// <summary>Runs engine-side SQL that changes the file, with positional '?' arguments.</summary>
        private void Exec(string sql, params object[] args)
        {
            m_nChanges++;
            Exec(m_conn, sql, args);
        }

        /// <summary>
        /// Changes when the schema or data may have changed: this connection's statements,
        /// or another connection's commits. Parsed tables and filled views are kept until then.
        /// </summary>
        private string Stamp()
        {
            return Scalar("PRAGMA schema_version") + "/" + Scalar("PRAGMA data_version") + "/" + m_nChanges;
        }

        private object Scalar(string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(m_conn, sql, args))
            {
                return cmd.ExecuteScalar();
            }
        }

        private List<object[]> Rows(string sql, params object[] args)
        {
            List<object[]> rows = new List<object[]>();
            using (SqliteCommand cmd = Command(m_conn, sql, args))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>Runs action inside a savepoint: all of it or nothing.</summary>
        private void Atomic(Action action)
        {
            Exec("SAVEPOINT ce_ddl");
            try
            {
                action();
                Exec("RELEASE ce_ddl");
            }
            catch
            {
                Exec("ROLLBACK TO ce_ddl");
                Exec("RELEASE ce_ddl");
                throw;
            }
        }

        public int BeginTransaction()
        {
            int nId = ++m_nSavepoint;
            Exec("SAVEPOINT ce_tx" + nId);
            return nId;
        }

        public void Commit(int nId)
        {
            Guard(() => Exec("RELEASE ce_tx" + nId));
        }

        public void Rollback(int nId)
        {
            Guard(() => Exec("ROLLBACK TO ce_tx" + nId + "; RELEASE ce_tx" + nId));
        }

        /// <summary>Runs statements (separated by ';') and returns the count of rows changed.</summary>
        public int Execute(string sql, IList<KeyValuePair<string, object>> parameters)
        {
            return Run(sql, parameters).RowsAffected;
        }

        /// <summary>Runs statements and returns the last one's result set, read whole.</summary>
        public CeResult Query(string sql, IList<KeyValuePair<string, object>> parameters)
        {
            return Run(sql, parameters);
        }

        /// <summary>
        /// Compiles statements without running them (DDL runs and is rolled back) and
        /// describes each parameter marker: Name "?" or "@x", and the type of the column it is
        /// compared with, assigned to or inserted into ("nvarchar" when none).
        /// </summary>
        public List<CeColumn> Prepare(string sql)
        {
            List<CeColumn> markers = new List<CeColumn>();
            Guard(() =>
            {
                List<Tok> toks = CeSql.Tokenize(sql);
                foreach (List<Tok> stmt in Split(toks))
                {
                    TokReader r = new TokReader(stmt);
                    if (r.Peek().Is("SELECT") || r.Peek().Is("INSERT") || r.Peek().Is("UPDATE") || r.Peek().Is("DELETE"))
                    {
                        using (SqliteCommand cmd = m_conn.CreateCommand())
                        {
                            cmd.CommandText = "EXPLAIN " + Translate(new List<Tok>(stmt));
                            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                            foreach (Tok tok in stmt)
                            {
                                if (tok.Kind == TokKind.Param && !tok.Text.StartsWith("@@", StringComparison.Ordinal) && (tok.Text == "?" || names.Add(tok.Text)))
                                {
                                    cmd.Parameters.Add(tok.Text == "?" ? new SqliteParameter() : new SqliteParameter(tok.Text, DBNull.Value));
                                }
                            }
                            cmd.ExecuteReader().Dispose();
                        }
                    }
                    else
                    {
                        Exec("SAVEPOINT ce_prepare");
                        try
                        {
                            RunStatement(stmt, new KeyValuePair<string, object>[0]);
                        }
                        finally
                        {
                            Exec("ROLLBACK TO ce_prepare; RELEASE ce_prepare");
                        }
                    }
                    for (int i = 0; i < stmt.Count; i++)
                    {
                        if (stmt[i].Kind == TokKind.Param && !stmt[i].Text.StartsWith("@@", StringComparison.Ordinal))
                        {
                            CeColumn marker = new CeColumn();
                            CeCol col = MarkerColumn(stmt, i);
                            CeTypes.Describe(marker, col == null ? "nvarchar" : col.Type, col == null ? "(4000)" : col.Args);
                            marker.Name = stmt[i].Text.StartsWith("@", StringComparison.Ordinal) ? stmt[i].Text : "?";
                            markers.Add(marker);
                        }
                    }
                }
            });
            return markers;
        }

        private static List<List<Tok>> Split(List<Tok> toks)
        {
            List<List<Tok>> stmts = new List<List<Tok>>();
            int nStart = 0;
            for (int i = 0; i <= toks.Count; i++)
            {
                if (i == toks.Count || toks[i].IsSym(";"))
                {
                    if (i > nStart)
                    {
                        stmts.Add(toks.GetRange(nStart, i - nStart));
                    }
                    nStart = i + 1;
                }
            }
            return stmts;
        }

        /// <summary>The column a marker stands for: "col op ?", "? op col", "col BETWEEN ? AND ?",
        /// "col IN (?, ...)", "SET col = ?" or its place in INSERT ... (cols) VALUES (...).</summary>
        private CeCol MarkerColumn(List<Tok> toks, int i)
        {
            Func<int, string> name = j => j >= 0 && j < toks.Count && toks[j].IsIdent ? toks[j].Text : null;
            Func<int, bool> op = j => j >= 0 && j < toks.Count && (toks[j].Kind == TokKind.Sym && "=<><=>=!=".Contains(toks[j].Text) || toks[j].Is("LIKE"));
            string strCol = null;
            if (op(i - 1))
            {
                strCol = name(i - 2);
            }
            else if (op(i + 1))
            {
                strCol = name(i + 2) != null && i + 3 < toks.Count && toks[i + 3].IsSym(".") ? name(i + 4) : name(i + 2);
            }
            else if (i >= 2 && toks[i - 1].Is("BETWEEN"))
            {
                strCol = name(i - 2);
            }
            else if (i >= 4 && toks[i - 1].Is("AND") && toks[i - 3].Is("BETWEEN"))
            {
                strCol = name(i - 4);
            }
            else
            {
                int depth = 0;
                int nComma = 0;
                int j = i - 1;
                for (; j >= 0 && depth >= 0; j--)
                {
                    depth += toks[j].IsSym(")") ? 1 : toks[j].IsSym("(") ? -1 : 0;
                    nComma += depth == 0 && toks[j].IsSym(",") ? 1 : 0;
                }
                // j + 1 is the opening parenthesis of the list that holds the marker.
                if (j >= 0 && toks[j].Is("IN"))
                {
                    strCol = name(j - 1);
                }
                else if (j >= 0 && toks[j].Is("VALUES") && toks[j - 1].IsSym(")"))
                {
                    int k = j - 1;
                    List<string> cols = new List<string>();
                    while (--k >= 0 && !toks[k].IsSym("("))
                    {
                        if (toks[k].IsIdent)
                        {
                            cols.Insert(0, toks[k].Text);
                        }
                    }
                    strCol = nComma < cols.Count ? cols[nComma] : null;
                }
            }
            if (strCol == null)
            {
                return null;
            }
            foreach (Tok tok in toks)
            {
                CeTable table = tok.IsIdent ? FindTable(tok.Text) : null;
                CeCol col = table == null ? null : table.Col(strCol);
                if (col != null)
                {
                    return col;
                }
            }
            return null;
        }

        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (SqliteException e)
            {
                throw MapError(e);
            }
        }

        private CeResult Run(string sql, IList<KeyValuePair<string, object>> parameters)
        {
            if (m_conn == null)
            {
                throw new CeException(CeException.E_FAIL, 25000, "The database is closed.");
            }
            CeResult result = new CeResult();
            foreach (List<Tok> stmt in Split(CeSql.Tokenize(sql)))
            {
                Guard(() => result = RunStatement(stmt, parameters ?? new KeyValuePair<string, object>[0]));
            }
            return result;
        }

        private CeResult RunStatement(List<Tok> toks, IList<KeyValuePair<string, object>> parameters)
        {
            TokReader r = new TokReader(toks);
            if (r.Accept("EXEC") || r.Accept("EXECUTE") || r.Peek().Text.StartsWith("sp_", StringComparison.OrdinalIgnoreCase))
            {
                return Procedure(r, parameters);
            }
            CeResult done = new CeResult();
            if (r.Accept("CREATE"))
            {
                if (r.Accept("TABLE"))
                {
                    CeTable table = CeSql.ParseCreateTable(r);
                    End(r);
                    CreateTable(table);
                    return done;
                }
                bool bUnique = r.Accept("UNIQUE");
                if (!r.Accept("CLUSTERED"))
                {
                    r.Accept("NONCLUSTERED");
                }
                if (r.Accept("INDEX"))
                {
                    CreateIndex(r, bUnique);
                    return done;
                }
                r.Pos = 0;
            }
            else if (r.Peek().Is("ALTER") && r.Peek(1).Is("TABLE"))
            {
                r.Pos = 2;
                AlterTable(r);
                return done;
            }
            else if (r.Peek().Is("DROP") && r.Peek(1).Is("TABLE"))
            {
                r.Pos = 2;
                string strTable = r.Ident();
                End(r);
                DropTable(strTable);
                return done;
            }
            else if (r.Peek().Is("DROP") && r.Peek(1).Is("INDEX"))
            {
                r.Pos = 2;
                DropIndex(r);
                return done;
            }
            else if (r.Peek().Is("SET") && r.Peek(1).Is("IDENTITY_INSERT"))
            {
                r.Pos = 2;
                SetIdentityInsert(r);
                return done;
            }
            return Generic(toks, parameters);
        }

        private static void End(TokReader r)
        {
            if (!r.AtEnd)
            {
                throw CeSql.ParseError(r.Peek().Text);
            }
        }

        /// <summary>
        /// A statement SQLite runs once translated: names, strings, TOP, @@IDENTITY and the
        /// INFORMATION_SCHEMA views are turned into SQLite's forms.
        /// </summary>
        private CeResult Generic(List<Tok> toks, IList<KeyValuePair<string, object>> parameters)
        {
            int nInto = toks.Count > 1 && toks[1].Is("INTO") ? 2 : 1;
            string strTable = toks[0].Is("INSERT") && nInto < toks.Count ? toks[nInto].Text : null;
            string strIdentity = strTable == null ? null : IdentityColumn(strTable);
            if (strIdentity != null && StrictIdentity && !Same(strTable, m_strIdentityInsert) && nInto + 1 < toks.Count && toks[nInto + 1].IsSym("("))
            {
                for (int i = nInto + 2; i < toks.Count && !toks[i].IsSym(")"); i++)
                {
                    if (toks[i].IsIdent && Same(toks[i].Text, strIdentity))
                    {
                        throw Fail(25553, "The column cannot be modified. [ Column name = " + strIdentity + " ]");
                    }
                }
            }
            CeResult result = new CeResult();
            using (SqliteCommand cmd = m_conn.CreateCommand())
            {
                cmd.CommandText = Translate(toks);
                foreach (KeyValuePair<string, object> param in parameters)
                {
                    SqliteParameter sp = new SqliteParameter();
                    if (param.Key != null && param.Key != "?")
                    {
                        sp.ParameterName = param.Key;
                    }
                    sp.Value = CeTypes.ToDb(param.Value);
                    cmd.Parameters.Add(sp);
                }
                try
                {
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        ReadResult(reader, result);
                    }
                }
                catch (SqliteException e) when (toks[0].Is("DELETE") && e.Message.Contains("FOREIGN KEY constraint failed"))
                {
                    CeCon fk = ForeignKeyTo(toks[toks[1].Is("FROM") ? 2 : 1].Text, c => true);
                    throw Fail(25025, "The primary key value cannot be deleted because references to this key still exist. [ Foreign key constraint name = " + (fk == null ? "" : fk.Name) + " ]");
                }
            }
            if (!toks[0].Is("SELECT"))
            {
                m_nChanges++;
            }
            if (strIdentity != null && result.RowsAffected > 0)
            {
                m_lastIdentity = Scalar("SELECT " + CeSql.Quote(strIdentity) + " FROM " + CeSql.Quote(strTable) + " WHERE rowid = last_insert_rowid()");
            }
            return result;
        }

        /// <summary>
        /// SET IDENTITY_INSERT t ON|OFF: while ON, an INSERT into t may give its IDENTITY
        /// column's values. One table of the session at a time.
        /// </summary>
        private void SetIdentityInsert(TokReader r)
        {
            CeTable table = Table(r.Ident());
            bool bOn = r.Accept("ON");
            if (!bOn)
            {
                r.Expect("OFF");
            }
            End(r);
            if (!table.Cols.Exists(c => c.IsIdentity))
            {
                throw Fail(25554, "The table does not have an IDENTITY column. [ Table name = " + table.Name + " ]");
            }
            if (bOn && m_strIdentityInsert != null && !Same(m_strIdentityInsert, table.Name))
            {
                throw Fail(25555, "SET IDENTITY_INSERT is already ON for another table. [ Table name = " + m_strIdentityInsert + " ]");
            }
            if (bOn || Same(m_strIdentityInsert, table.Name))
            {
                m_strIdentityInsert = bOn ? table.Name : null;
            }
        }

        /// <summary>The statement as SQLite reads it; the INFORMATION_SCHEMA views it names are
        /// filled first.</summary>
        private string Translate(List<Tok> toks)
        {
            toks = new List<Tok>(toks);
            HashSet<string> views = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < toks.Count; i++)
            {
                Tok tok = toks[i];
                if (tok.Is("INFORMATION_SCHEMA") && i + 2 < toks.Count && toks[i + 1].IsSym(".") && toks[i + 2].IsIdent)
                {
                    string strView = toks[i + 2].Text.ToUpperInvariant();
                    views.Add(strView);
                    toks.RemoveRange(i, 3);
                    toks.Insert(i, new Tok(TokKind.Word, "temp." + CeSql.Quote("INFORMATION_SCHEMA." + strView)));
                }
                else if (tok.Kind == TokKind.Param && tok.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
                {
                    toks[i] = new Tok(TokKind.Word, m_lastIdentity == DBNull.Value ? "NULL" : Convert.ToString(m_lastIdentity, CultureInfo.InvariantCulture));
                }
                else if (tok.Is("SELECT"))
                {
                    MoveTop(toks, i);
                }
            }
            RefreshViews(views);
            return CeSql.Join(toks, 0, toks.Count);
        }

        /// <summary>SELECT [DISTINCT] TOP (n) ... becomes SELECT ... LIMIT n.</summary>
        private static void MoveTop(List<Tok> toks, int iSelect)
        {
            int i = iSelect + 1;
            if (i < toks.Count && (toks[i].Is("DISTINCT") || toks[i].Is("ALL")))
            {
                i++;
            }
            if (i >= toks.Count || !toks[i].Is("TOP"))
            {
                return;
            }
            int nTop = 2;
            Tok count = i + 1 < toks.Count ? toks[i + 1] : null;
            if (count != null && count.IsSym("(") && i + 3 < toks.Count && toks[i + 3].IsSym(")"))
            {
                count = toks[i + 2];
                nTop = 4;
            }
            if (count == null || (count.Kind != TokKind.Num && count.Kind != TokKind.Param))
            {
                throw CeSql.ParseError("TOP");
            }
            toks.RemoveRange(i, nTop);
            int depth = 0;
            int j = i;
            for (; j < toks.Count; j++)
            {
                if (toks[j].IsSym("("))
                {
                    depth++;
                }
                else if (toks[j].IsSym(")"))
                {
                    if (--depth < 0)
                    {
                        break;
                    }
                }
                else if (depth == 0 && (toks[j].Is("UNION") || toks[j].Is("EXCEPT") || toks[j].Is("INTERSECT")))
                {
                    break;
                }
            }
            toks.Insert(j, count);
            toks.Insert(j, new Tok(TokKind.Word, "LIMIT"));
        }

        private void ReadResult(SqliteDataReader reader, CeResult result)
        {
            int n = reader.FieldCount;
            DataTable schema = n > 0 ? reader.GetSchemaTable() : null;
            while (reader.Read())
            {
                object[] row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    row[i] = ReadValue(reader, i);
                }
                result.Rows.Add(row);
            }
            result.RowsAffected = Math.Max(0, reader.RecordsAffected);
            Dictionary<string, CeTable> tables = new Dictionary<string, CeTable>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < n; i++)
            {
                CeColumn column = new CeColumn();
                column.Name = reader.GetName(i);
                string strBaseTable = schema.Rows[i]["BaseTableName"] as string;
                string strBaseColumn = schema.Rows[i]["BaseColumnName"] as string;
                CeTable table = null;
                if (!string.IsNullOrEmpty(strBaseTable) && !tables.TryGetValue(strBaseTable, out table))
                {
                    table = FindTable(strBaseTable);
                    tables[strBaseTable] = table;
                }
                CeCol col = table != null && strBaseColumn != null ? table.Col(strBaseColumn) : null;
                if (col == null && !string.IsNullOrEmpty(reader.GetDataTypeName(i)))
                {
                    col = new CeCol();
                    CeSql.ParseType(new TokReader(CeSql.Tokenize(reader.GetDataTypeName(i))), col);
                }
                if (col != null)
                {
                    CeTypes.Describe(column, col.Type, col.Args);
                    if (table != null)
                    {
                        column.BaseTable = table.Name;
                        column.BaseColumn = col.Name;
                        column.AllowNull = !col.NotNull && !col.IsIdentity;
                        column.IsIdentity = col.IsIdentity;
                        CeCon pk = table.PrimaryKey;
                        column.IsKey = pk != null && pk.Cols.Exists(c => string.Equals(c, col.Name, StringComparison.OrdinalIgnoreCase));
                    }
                }
                else
                {
                    string strArgs;
                    string strType = CeTypes.Infer(result.Rows, i, out strArgs);
                    CeTypes.Describe(column, strType, strArgs);
                }
                foreach (object[] row in result.Rows)
                {
                    row[i] = CeTypes.ToClr(row[i], column.TypeName);
                }
                result.Columns.Add(column);
            }
        }

        private static object ReadValue(SqliteDataReader reader, int i)
        {
            if (reader.IsDBNull(i))
            {
                return DBNull.Value;
            }
            try
            {
                return reader.GetValue(i);
            }
            catch (FormatException)
            {
                return reader.GetString(i);
            }
            catch (InvalidCastException)
            {
                return reader.GetString(i);
            }
        }

        private static string LastLine(string message)
        {
            string[] lines = message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return lines.Length > 0 ? lines[lines.Length - 1] : message;
        }

        /// <summary>SQLite's errors as SQL Compact reports them.</summary>
        private static CeException MapError(SqliteException e)
        {
            string message = LastLine(e.Message);
            if (message.StartsWith("no such table", StringComparison.Ordinal))
            {
                return new CeException(CeException.DB_E_NOTABLE, 25503, "The specified table does not exist. [ " + message.Substring(message.IndexOf(':') + 1).Trim() + " ]");
            }
            if (message.StartsWith("no such column", StringComparison.Ordinal))
            {
                return new CeException(CeException.DB_E_ERRORSINCOMMAND, 25503, "The column name is not valid. [ Node name (if any) = ,Column name = " + message.Substring(message.IndexOf(':') + 1).Trim() + " ]");
            }
            if (message.Contains("syntax error") || message.StartsWith("near ", StringComparison.Ordinal) || message.Contains("incomplete input"))
            {
                return new CeException(CeException.DB_E_ERRORSINCOMMAND, 25501, "There was an error parsing the query. [ " + message + " ]");
            }
            if (message.Contains("UNIQUE constraint failed"))
            {
                return new CeException(CeException.E_FAIL, 25016, "A duplicate value cannot be inserted into a unique index. [ " + message + " ]");
            }
            if (message.Contains("FOREIGN KEY constraint failed"))
            {
                return new CeException(CeException.E_FAIL, 25026, "A foreign key value cannot be inserted because a corresponding primary key value does not exist. [ " + message + " ]");
            }
            if (message.Contains("NOT NULL constraint failed"))
            {
                return new CeException(CeException.E_FAIL, 25005, "The column cannot contain null values. [ " + message + " ]");
            }
            // Any other SQLite error keeps SQLite's own message and gets native error 25000 plus
            // the low eight bits of SQLite's error code; these numbers do not follow SQL Compact's
            // own native error codes for the same failure.
            return new CeException(CeException.E_FAIL, 25000 + ((int)e.ErrorCode & 0xff), message);
        }
    }
}
