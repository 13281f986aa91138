// Stand-in for the SQL Server Compact engine (part of the stand-in over SQLite, see
// CeDatabase.cs): the tokenizer and the parser of SQL Compact's DDL, and the writer of the
// SQLite table definition that the engine keeps for each table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace StandIn.SqlCe
{
    /// <summary>
    /// Turns SQL Compact text into tokens and CREATE TABLE definitions into CeTable, CeCol and
    /// CeCon objects, then writes a table back as a SQLite CREATE TABLE. Tokenize lexes the text
    /// into a token list. TokReader walks that list through one shared Pos. ParseCreateTable
    /// alternates ParseConstraint and ParseColumn, and each of them moves Pos forward. ParseDefault
    /// keeps a default expression as SQLite text by joining its tokens and stripping enclosing
    /// parentheses. TableDdl writes only columns, their defaults and collations, and foreign keys
    /// into the definition.
    /// </summary>
    internal enum TokKind { Word, Name, Str, Num, Param, Sym }

    /// <summary>
    /// One token: Word (keyword or bare identifier as written), Name (a quoted identifier,
    /// unquoted), Str (a string literal's value), Num, Param (?, @x, @@x) or Sym.
    /// </summary>
    internal sealed class Tok
    {
        public TokKind Kind;
        public string Text;

        public Tok(TokKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public bool Is(string word)
        {
            return Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsSym(string sym)
        {
            return Kind == TokKind.Sym && Text == sym;
        }

        public bool IsIdent
        {
            get { return Kind == TokKind.Word || Kind == TokKind.Name; }
        }

        /// <summary>The token as SQLite reads it.</summary>
        public string Sql
        {
            get
            {
                switch (Kind)
                {
                    case TokKind.Name: return CeSql.Quote(Text);
                    case TokKind.Str: return "'" + Text.Replace("'", "''") + "'";
                    default: return Text;
                }
            }
        }
    }

    internal sealed class CeCol
    {
        public string Name;
        public string Type;         // lower-case base type name: "nvarchar"
        public string Args = "";    // "(50)", "(18,2)" or ""
        public bool NotNull;
        public string Default;      // SQLite expression text, or null
        public long? Seed;
        public long Inc = 1;
        public bool RowGuid;

        public bool IsIdentity
        {
            get { return Seed.HasValue; }
        }
    }

    internal sealed class CeCon
    {
        public string Name;
        public string Type;         // "PRIMARY KEY", "UNIQUE", "FOREIGN KEY"
        public List<string> Cols = new List<string>();
        public List<bool> Desc = new List<bool>();
        public string RefTable;
        public List<string> RefCols = new List<string>();
        public string OnDelete = "NO ACTION";
        public string OnUpdate = "NO ACTION";
    }

    internal sealed class CeTable
    {
        public string Name;
        public List<CeCol> Cols = new List<CeCol>();
        public List<CeCon> Cons = new List<CeCon>();

        public CeCol Col(string name)
        {
            foreach (CeCol col in Cols)
            {
                if (string.Equals(col.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return col;
                }
            }
            return null;
        }

        public CeCon PrimaryKey
        {
            get { return Cons.Find(c => c.Type == "PRIMARY KEY"); }
        }
    }

    /// <summary>
    /// Reads a token list front to back; parse errors are the engine's 25501.
    /// </summary>
    internal sealed class TokReader
    {
        private List<Tok> m_toks;
        public int Pos;

        public TokReader(List<Tok> toks)
        {
            m_toks = toks;
        }

        public List<Tok> Tokens
        {
            get { return m_toks; }
        }

        public bool AtEnd
        {
            get { return Pos >= m_toks.Count; }
        }

        public Tok Peek(int ahead = 0)
        {
            int i = Pos + ahead;
            return i < m_toks.Count ? m_toks[i] : new Tok(TokKind.Sym, "");
        }

        public Tok Next()
        {
            if (AtEnd)
            {
                throw CeSql.ParseError("end of statement");
            }
            return m_toks[Pos++];
        }

        public bool Accept(string word)
        {
            if (Peek().Is(word) || Peek().IsSym(word))
            {
                Pos++;
                return true;
            }
            return false;
        }

        public void Expect(string word)
        {
            if (!Accept(word))
            {
                throw CeSql.ParseError(AtEnd ? "end of statement" : Peek().Text);
            }
        }

        public string Ident()
        {
            Tok tok = Next();
            if (!tok.IsIdent || tok.Text.Length == 0)
            {
                throw CeSql.ParseError(tok.Sql);
            }
            return tok.Text;
        }

        /// <summary>An identifier or a string literal (sp_ arguments); '?' takes the next
        /// positional parameter value.</summary>
        public string Argument(Queue<object> positional)
        {
            Tok tok = Next();
            if (tok.Kind == TokKind.Str || tok.IsIdent)
            {
                return tok.Text;
            }
            if (tok.Kind == TokKind.Param && positional != null && positional.Count > 0)
            {
                return Convert.ToString(positional.Dequeue(), CultureInfo.InvariantCulture);
            }
            throw CeSql.ParseError(tok.Text);
        }

        /// <summary>"(a [ASC|DESC], b ...)": names into cols, directions into desc.</summary>
        public void NameList(List<string> cols, List<bool> desc)
        {
            Expect("(");
            do
            {
                cols.Add(Ident());
                bool bDesc = Accept("DESC");
                if (!bDesc)
                {
                    Accept("ASC");
                }
                if (desc != null)
                {
                    desc.Add(bDesc);
                }
            }
            while (Accept(","));
            Expect(")");
        }
    }

    internal static class CeSql
    {
        public static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public static string Literal(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        public static CeException ParseError(string token)
        {
            // SQL Server Compact's own 25501 message gives the token's line number and line offset
            // before the token in error; this stub gives only the token.
            return new CeException(CeException.DB_E_ERRORSINCOMMAND, 25501,
                "There was an error parsing the query. [ Token in error = " + token + " ]");
        }

        /// <summary>
        /// Splits SQL into tokens; comments and white space are dropped, N'..' is a plain
        /// string, [..] and ".." are names, 0x.. binary literals become X'..'.
        /// </summary>
        public static List<Tok> Tokenize(string sql)
        {
            List<Tok> toks = new List<Tok>();
            int i = 0;
            int n = sql.Length;

            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n')
                    {
                        i++;
                    }
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    i = Quoted(sql, c == '\'' ? i : i + 1, '\'', TokKind.Str, toks);
                }
                else if (c == '"' || c == '`')
                {
                    // This stub also reads backtick-quoted names, a quoting that SQL Server
                    // Compact's own parser does not accept.
                    i = Quoted(sql, i, c, TokKind.Name, toks);
                }
                else if (c == '[')
                {
                    i = Quoted(sql, i, ']', TokKind.Name, toks);
                }
                else if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    int start = i + 2;
                    i = start;
                    while (i < n && Uri.IsHexDigit(sql[i]))
                    {
                        i++;
                    }
                    string hex = sql.Substring(start, i - start);
                    toks.Add(new Tok(TokKind.Sym, "X'" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'"));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int start = i;
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.'))
                    {
                        i++;
                    }
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E'))
                    {
                        i++;
                        if (i < n && (sql[i] == '+' || sql[i] == '-'))
                        {
                            i++;
                        }
                        while (i < n && char.IsDigit(sql[i]))
                        {
                            i++;
                        }
                    }
                    toks.Add(new Tok(TokKind.Num, sql.Substring(start, i - start)));
                }
                else if (c == '?' || c == '@' || c == ':' && i + 1 < n && IsWordChar(sql[i + 1]))
                {
                    int start = i++;
                    while (i < n && (IsWordChar(sql[i]) || sql[i] == '@'))
                    {
                        i++;
                    }
                    toks.Add(new Tok(TokKind.Param, sql.Substring(start, i - start)));
                }
                else if (IsWordChar(c))
                {
                    int start = i;
                    while (i < n && IsWordChar(sql[i]))
                    {
                        i++;
                    }
                    toks.Add(new Tok(TokKind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : "";
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "==")
                    {
                        toks.Add(new Tok(TokKind.Sym, two));
                        i += 2;
                    }
                    else
                    {
                        toks.Add(new Tok(TokKind.Sym, c.ToString()));
                        i++;
                    }
                }
            }
            return toks;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';
        }

        private static int Quoted(string sql, int i, char close, TokKind kind, List<Tok> toks)
        {
            StringBuilder sb = new StringBuilder();
            i++;
            while (true)
            {
                if (i >= sql.Length)
                {
                    throw ParseError(sql.Substring(Math.Max(0, sql.Length - 20)));
                }
                if (sql[i] == close)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == close)
                    {
                        sb.Append(close);
                        i += 2;
                        continue;
                    }
                    toks.Add(new Tok(kind, sb.ToString()));
                    return i + 1;
                }
                sb.Append(sql[i++]);
            }
        }

        public static string Join(List<Tok> toks, int start, int end)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < end; i++)
            {
                Tok tok = toks[i];
                bool bTight = i == start || tok.IsSym(")") || tok.IsSym(",") || tok.IsSym(".") || toks[i - 1].IsSym("(")
                    || toks[i - 1].IsSym(".") || (tok.IsSym("(") && toks[i - 1].Kind == TokKind.Word);
                if (!bTight)
                {
                    sb.Append(' ');
                }
                sb.Append(tok.Sql);
            }
            return sb.ToString();
        }

        /// <summary>
        /// CREATE TABLE after the two keywords: the table, its columns and constraints, both
        /// column-level and table-level. Also reads back the definitions the engine stores.
        /// </summary>
        public static CeTable ParseCreateTable(TokReader r)
        {
            CeTable table = new CeTable();
            table.Name = r.Ident();
            r.Expect("(");
            do
            {
                Tok tok = r.Peek();
                if (tok.Is("CONSTRAINT") || tok.Is("PRIMARY") || tok.Is("UNIQUE") || tok.Is("FOREIGN"))
                {
                    table.Cons.Add(ParseConstraint(r, null));
                }
                else
                {
                    table.Cols.Add(ParseColumn(r, table));
                }
            }
            while (r.Accept(","));
            r.Expect(")");
            return table;
        }

        public static CeCon ParseConstraint(TokReader r, string column)
        {
            CeCon con = new CeCon();
            if (r.Accept("CONSTRAINT"))
            {
                con.Name = r.Ident();
            }
            if (r.Accept("PRIMARY"))
            {
                r.Expect("KEY");
                con.Type = "PRIMARY KEY";
            }
            else if (r.Accept("UNIQUE"))
            {
                con.Type = "UNIQUE";
            }
            else if (r.Accept("FOREIGN"))
            {
                r.Expect("KEY");
                con.Type = "FOREIGN KEY";
            }
            else if (column != null && r.Peek().Is("REFERENCES"))
            {
                con.Type = "FOREIGN KEY";
            }
            else
            {
                throw ParseError(r.Peek().Text);
            }
            if (!r.Accept("CLUSTERED"))
            {
                r.Accept("NONCLUSTERED");
            }
            if (column != null && (con.Type != "FOREIGN KEY" || r.Peek().Is("REFERENCES")))
            {
                con.Cols.Add(column);
                con.Desc.Add(false);
            }
            else
            {
                r.NameList(con.Cols, con.Desc);
            }
            if (con.Type == "FOREIGN KEY")
            {
                r.Expect("REFERENCES");
                con.RefTable = r.Ident();
                if (r.Peek().IsSym("("))
                {
                    r.NameList(con.RefCols, null);
                }
                while (r.Accept("ON"))
                {
                    bool bDelete = r.Accept("DELETE");
                    if (!bDelete)
                    {
                        r.Expect("UPDATE");
                    }
                    string action;
                    if (r.Accept("CASCADE"))
                    {
                        action = "CASCADE";
                    }
                    else if (r.Accept("NO"))
                    {
                        r.Expect("ACTION");
                        action = "NO ACTION";
                    }
                    else
                    {
                        r.Expect("SET");
                        action = r.Accept("NULL") ? "SET NULL" : "SET DEFAULT";
                        if (action == "SET DEFAULT")
                        {
                            r.Expect("DEFAULT");
                        }
                    }
                    if (bDelete)
                    {
                        con.OnDelete = action;
                    }
                    else
                    {
                        con.OnUpdate = action;
                    }
                }
            }
            return con;
        }

        /// <summary>A column type: "nvarchar(50)", "numeric(18, 2)", "double precision".</summary>
        public static void ParseType(TokReader r, CeCol col)
        {
            col.Type = r.Ident().ToLowerInvariant();
            if (col.Type == "double" && r.Accept("PRECISION"))
            {
                col.Type = "float";
            }
            col.Type = CeTypes.Canonical(col.Type);
            col.Args = "";
            if (r.Peek().IsSym("("))
            {
                r.Next();
                StringBuilder sb = new StringBuilder("(");
                sb.Append(r.Next().Text);
                while (r.Accept(","))
                {
                    sb.Append(",").Append(r.Next().Text);
                }
                r.Expect(")");
                col.Args = sb.Append(")").ToString();
            }
            if (!CeTypes.IsKnown(col.Type))
            {
                throw new CeException(CeException.E_FAIL, 25510, "The specified data type is not valid. [ Data type (if known) = " + col.Type + " ]");
            }
        }

        private static CeCol ParseColumn(TokReader r, CeTable table)
        {
            CeCol col = new CeCol();
            col.Name = r.Ident();
            ParseType(r, col);
            ParseColumnOptions(r, col, table);
            return col;
        }

        /// <summary>
        /// The options after a column's type; constraints go to table.Cons (when table is
        /// null, as in ALTER COLUMN, only NULL/NOT NULL/DEFAULT/IDENTITY/ROWGUIDCOL).
        /// </summary>
        public static void ParseColumnOptions(TokReader r, CeCol col, CeTable table)
        {
            while (!r.AtEnd)
            {
                Tok tok = r.Peek();
                if (tok.Is("NOT"))
                {
                    r.Next();
                    r.Expect("NULL");
                    col.NotNull = true;
                }
                else if (tok.Is("NULL"))
                {
                    r.Next();
                    col.NotNull = false;
                }
                else if (tok.Is("DEFAULT"))
                {
                    r.Next();
                    col.Default = ParseDefault(r);
                }
                else if (tok.Is("IDENTITY"))
                {
                    r.Next();
                    // Here IDENTITY is taken on a column of any type; SQL Server Compact allows it
                    // only on int and bigint columns.
                    col.Seed = 1;
                    col.Inc = 1;
                    if (r.Accept("("))
                    {
                        col.Seed = SignedNumber(r);
                        r.Expect(",");
                        col.Inc = SignedNumber(r);
                        r.Expect(")");
                    }
                }
                else if (tok.Is("ROWGUIDCOL"))
                {
                    r.Next();
                    col.RowGuid = true;
                }
                else if (tok.Is("COLLATE"))
                {
                    r.Next();
                    r.Ident();
                }
                else if (table != null && (tok.Is("CONSTRAINT") || tok.Is("PRIMARY") || tok.Is("UNIQUE") || tok.Is("REFERENCES")))
                {
                    CeCon con = ParseConstraint(r, col.Name);
                    if (con.Type == "PRIMARY KEY")
                    {
                        col.NotNull = true;
                    }
                    table.Cons.Add(con);
                }
                else
                {
                    break;
                }
            }
        }

        private static long SignedNumber(TokReader r)
        {
            bool bNeg = r.Accept("-");
            Tok tok = r.Next();
            long value;
            if (tok.Kind != TokKind.Num || !long.TryParse(tok.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                throw ParseError(tok.Text);
            }
            return bNeg ? -value : value;
        }

        /// <summary>A default expression up to the next column option, ',' or ')'.</summary>
        private static string ParseDefault(TokReader r)
        {
            int start = r.Pos;
            int depth = 0;
            while (!r.AtEnd)
            {
                Tok tok = r.Peek();
                if (depth == 0 && r.Pos > start && (tok.IsSym(",") || tok.IsSym(")") || tok.Is("NOT") || tok.Is("NULL")
                    || tok.Is("PRIMARY") || tok.Is("UNIQUE") || tok.Is("IDENTITY") || tok.Is("ROWGUIDCOL")
                    || tok.Is("REFERENCES") || tok.Is("CONSTRAINT") || tok.Is("COLLATE")))
                {
                    break;
                }
                if (tok.IsSym("("))
                {
                    depth++;
                }
                else if (tok.IsSym(")"))
                {
                    if (depth == 0)
                    {
                        break;
                    }
                    depth--;
                }
                r.Next();
            }
            if (r.Pos == start)
            {
                throw ParseError(r.Peek().Text);
            }
            return Unwrap(Join(r.Tokens, start, r.Pos));
        }

        /// <summary>Drops the parentheses that enclose a whole expression: "(0)" gives "0".</summary>
        public static string Unwrap(string expr)
        {
            List<Tok> toks = Tokenize(expr);
            while (toks.Count >= 2 && toks[0].IsSym("(") && toks[toks.Count - 1].IsSym(")"))
            {
                int depth = 0;
                for (int i = 0; i < toks.Count - 1; i++)
                {
                    depth += toks[i].IsSym("(") ? 1 : toks[i].IsSym(")") ? -1 : 0;
                    if (depth == 0)
                    {
                        return Join(toks, 0, toks.Count);
                    }
                }
                toks.RemoveAt(toks.Count - 1);
                toks.RemoveAt(0);
            }
            return Join(toks, 0, toks.Count);
        }

        /// <summary>
        /// The SQLite definition the engine stores for a table: columns with their SQL Compact
        /// type names and foreign keys; keys and unique constraints are named unique indexes,
        /// identity and ROWGUIDCOL live in the engine's __ce_col table.
        /// </summary>
        public static string TableDdl(CeTable table, bool bCaseSensitive)
        {
            StringBuilder sb = new StringBuilder("CREATE TABLE ");
            sb.Append(Quote(table.Name)).Append(" (");
            for (int i = 0; i < table.Cols.Count; i++)
            {
                CeCol col = table.Cols[i];
                if (i > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(Quote(col.Name)).Append(' ').Append(col.Type).Append(col.Args);
                // Identity columns stay nullable in SQLite: the insert trigger fills them in.
                if (col.NotNull && !col.IsIdentity)
                {
                    sb.Append(" NOT NULL");
                }
                if (col.Default != null)
                {
                    sb.Append(" DEFAULT (").Append(col.Default).Append(')');
                }
                // GUIDs are text in the file, compared without case as SQL Compact compares them.
                if ((!bCaseSensitive && CeTypes.IsChar(col.Type)) || col.Type == "uniqueidentifier")
                {
                    sb.Append(" COLLATE NOCASE");
                }
            }
            foreach (CeCon con in table.Cons)
            {
                if (con.Type != "FOREIGN KEY")
                {
                    continue;
                }
                sb.Append(", CONSTRAINT ").Append(Quote(con.Name)).Append(" FOREIGN KEY (").Append(NameList(con.Cols));
                sb.Append(") REFERENCES ").Append(Quote(con.RefTable)).Append(" (").Append(NameList(con.RefCols));
                sb.Append(") ON UPDATE ").Append(con.OnUpdate).Append(" ON DELETE ").Append(con.OnDelete);
            }
            return sb.Append(')').ToString();
        }

        public static string NameList(List<string> names)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string name in names)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(Quote(name));
            }
            return sb.ToString();
        }
    }
}
