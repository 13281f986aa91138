// Stand-in for the SQL Server Compact engine (see CeDatabase.cs): its data types, the
// INFORMATION_SCHEMA views (computed from SQLite's catalog into temporary tables each time a
// statement reads them), sp_show_statistics* and base-table cursors.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace StandIn.SqlCe
{
    internal sealed class CeType
    {
        public string Name;
        public int OleDbType;
        public int Size;        // bytes, or the maximum length for sized types
        public int Precision;
        public int Scale;
        public Type Clr;
        public bool Sized;      // takes a length: nvarchar(n)
        public bool Long;
        public bool Fixed;

        public CeType(string name, int oleDbType, int size, int precision, int scale, Type clr, string flags)
        {
            Name = name;
            OleDbType = oleDbType;
            Size = size;
            Precision = precision;
            Scale = scale;
            Clr = clr;
            Sized = flags.Contains("s");
            Long = flags.Contains("l");
            Fixed = flags.Contains("f");
        }
    }

    internal static class CeTypes
    {
        public static readonly CeType[] All =
        {
            new CeType("bigint", 20, 8, 19, 0, typeof(long), "f"),
            new CeType("binary", 128, 8000, 0, 0, typeof(byte[]), "sf"),
            new CeType("bit", 11, 1, 0, 0, typeof(bool), "f"),
            new CeType("datetime", 135, 8, 23, 3, typeof(DateTime), "f"),
            new CeType("float", 5, 8, 15, 0, typeof(double), "f"),
            new CeType("image", 128, 1073741823, 0, 0, typeof(byte[]), "l"),
            new CeType("int", 3, 4, 10, 0, typeof(int), "f"),
            new CeType("money", 6, 8, 19, 4, typeof(decimal), "f"),
            new CeType("nchar", 130, 4000, 0, 0, typeof(string), "sf"),
            new CeType("ntext", 130, 536870911, 0, 0, typeof(string), "l"),
            new CeType("numeric", 131, 19, 38, 0, typeof(decimal), "f"),
            new CeType("nvarchar", 130, 4000, 0, 0, typeof(string), "s"),
            new CeType("real", 4, 4, 7, 0, typeof(float), "f"),
            new CeType("rowversion", 128, 8, 0, 0, typeof(byte[]), "f"),
            new CeType("smallint", 2, 2, 5, 0, typeof(short), "f"),
            new CeType("tinyint", 17, 1, 3, 0, typeof(byte), "f"),
            new CeType("uniqueidentifier", 72, 16, 0, 0, typeof(Guid), "f"),
            new CeType("varbinary", 128, 8000, 0, 0, typeof(byte[]), "s"),
        };

        public static string Canonical(string name)
        {
            switch (name)
            {
                case "integer": return "int";
                case "decimal":
                case "dec": return "numeric";
                case "timestamp": return "rowversion";
                case "national": return "nvarchar";
                default: return name;
            }
        }

        public static bool IsKnown(string name)
        {
            return Array.Exists(All, t => t.Name == name);
        }

        public static CeType Get(string name)
        {
            // A name that is not in the table gets the nvarchar entry (All[11]) instead of an
            // error, unlike SQL Server Compact, which rejects a data type name it does not know.
            return Array.Find(All, t => t.Name == name) ?? All[11];
        }

        public static bool IsChar(string name)
        {
            return name == "nchar" || name == "nvarchar" || name == "ntext";
        }

        private static int[] Args(string args)
        {
            if (args.Length < 2)
            {
                return new int[0];
            }
            string[] parts = args.Substring(1, args.Length - 2).Split(',');
            return Array.ConvertAll(parts, p => int.Parse(p.Trim(), CultureInfo.InvariantCulture));
        }

        /// <summary>Length of a sized type (nvarchar(50) → 50; bare nvarchar → 1), else the size.</summary>
        public static int Size(string name, string args)
        {
            CeType type = Get(name);
            int[] values = Args(args);
            return type.Sized ? (values.Length > 0 ? values[0] : 1) : type.Size;
        }

        public static void Describe(CeColumn column, string name, string args)
        {
            CeType type = Get(name);
            int[] values = Args(args);
            column.TypeName = type.Name;
            column.Size = Size(name, args);
            column.Precision = type.Name == "numeric" ? (values.Length > 0 ? values[0] : 18) : type.Precision;
            column.Scale = type.Name == "numeric" ? (values.Length > 1 ? values[1] : 0) : type.Scale;
            column.IsLong = type.Long;
        }

        /// <summary>The type of a computed column, from the values it holds: args gets the
        /// longest string's length for nvarchar.</summary>
        public static string Infer(List<object[]> rows, int i, out string args)
        {
            string name = "nvarchar";
            int nLength = 1;
            foreach (object[] row in rows)
            {
                object value = row[i];
                if (value is long && (name == "nvarchar" || name == "int"))
                {
                    long n = (long)value;
                    name = n < int.MinValue || n > int.MaxValue ? "bigint" : "int";
                }
                else if (value is double)
                {
                    name = "float";
                }
                else if (value is byte[])
                {
                    name = "varbinary";
                }
                else if (value is string)
                {
                    nLength = Math.Max(nLength, ((string)value).Length);
                }
            }
            args = name == "nvarchar" ? "(" + nLength.ToString(CultureInfo.InvariantCulture) + ")" : "";
            return name;
        }

        /// <summary>A value as the engine stores it in SQLite.</summary>
        public static object ToDb(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return DBNull.Value;
            }
            if (value is DateTime)
            {
                // The time is written to the millisecond as given. SQL Server Compact's datetime
                // is accurate only to one three-hundredth of a second (about 3.33 ms), so there a
                // written value can read back slightly different, but this stub keeps it
                // unchanged.
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
            if (value is Guid)
            {
                return ((Guid)value).ToString("D");
            }
            if (value is decimal)
            {
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }
            if (value is byte || value is short || value is int || value is sbyte || value is ushort || value is uint)
            {
                return Convert.ToInt64(value);
            }
            if (value is float)
            {
                return (double)(float)value;
            }
            return value;
        }

        /// <summary>A value read from SQLite as the column's SQL Compact type gives it.</summary>
        public static object ToClr(object value, string name)
        {
            Type clr = Get(name).Clr;
            if (value == DBNull.Value || value.GetType() == clr)
            {
                return value;
            }
            try
            {
                if (clr == typeof(Guid))
                {
                    return value is byte[] ? new Guid((byte[])value) : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                if (clr == typeof(byte[]))
                {
                    return value is string ? Encoding.UTF8.GetBytes((string)value) : value;
                }
                if (clr == typeof(string) && value is byte[])
                {
                    return Encoding.UTF8.GetString((byte[])value);
                }
                if (clr == typeof(DateTime) && value is string)
                {
                    return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
                }
                return Convert.ChangeType(value, clr, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                if (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    // A value that fails to convert comes back as it was stored, so its type can
                    // differ from the column's CLR type. SQL Server Compact stores each value in
                    // its column's type, so a read there always gives that type.
                    return value;
                }
                throw;
            }
        }
    }

    public sealed partial class CeDatabase
    {
        /// <summary>The views' columns, "NAME type" each; every view is a temporary table.</summary>
        private static readonly Dictionary<string, string[]> s_views = new Dictionary<string, string[]>
        {
            { "TABLES", new[] { "TABLE_CATALOG nvarchar(128)", "TABLE_SCHEMA nvarchar(128)", "TABLE_NAME nvarchar(128)", "TABLE_TYPE nvarchar(128)",
                "TABLE_GUID uniqueidentifier", "DESCRIPTION nvarchar(128)", "TABLE_PROPID int", "DATE_CREATED datetime", "DATE_MODIFIED datetime" } },
            { "COLUMNS", new[] { "TABLE_CATALOG nvarchar(128)", "TABLE_SCHEMA nvarchar(128)", "TABLE_NAME nvarchar(128)", "COLUMN_NAME nvarchar(128)",
                "ORDINAL_POSITION int", "COLUMN_HASDEFAULT bit", "COLUMN_DEFAULT ntext", "COLUMN_FLAGS int", "IS_NULLABLE nvarchar(3)",
                "DATA_TYPE nvarchar(128)", "CHARACTER_MAXIMUM_LENGTH int", "CHARACTER_OCTET_LENGTH int", "NUMERIC_PRECISION smallint",
                "NUMERIC_SCALE smallint", "DATETIME_PRECISION int", "COLLATION_NAME nvarchar(128)", "DESCRIPTION nvarchar(128)",
                "AUTOINC_MIN bigint", "AUTOINC_MAX bigint", "AUTOINC_NEXT bigint", "AUTOINC_SEED bigint", "AUTOINC_INCREMENT bigint" } },
            { "INDEXES", new[] { "TABLE_CATALOG nvarchar(128)", "TABLE_SCHEMA nvarchar(128)", "TABLE_NAME nvarchar(128)", "INDEX_CATALOG nvarchar(128)",
                "INDEX_SCHEMA nvarchar(128)", "INDEX_NAME nvarchar(128)", "PRIMARY_KEY bit", "UNIQUE bit", "CLUSTERED bit", "TYPE smallint",
                "ORDINAL_POSITION bigint", "COLUMN_NAME nvarchar(128)", "COLLATION smallint" } },
            { "KEY_COLUMN_USAGE", new[] { "CONSTRAINT_CATALOG nvarchar(128)", "CONSTRAINT_SCHEMA nvarchar(128)", "CONSTRAINT_NAME nvarchar(128)",
                "TABLE_CATALOG nvarchar(128)", "TABLE_SCHEMA nvarchar(128)", "TABLE_NAME nvarchar(128)", "COLUMN_NAME nvarchar(128)", "ORDINAL_POSITION int" } },
            { "TABLE_CONSTRAINTS", new[] { "CONSTRAINT_CATALOG nvarchar(128)", "CONSTRAINT_SCHEMA nvarchar(128)", "CONSTRAINT_NAME nvarchar(128)",
                "TABLE_CATALOG nvarchar(128)", "TABLE_SCHEMA nvarchar(128)", "TABLE_NAME nvarchar(128)", "CONSTRAINT_TYPE nvarchar(11)",
                "IS_DEFERRABLE bit", "INITIALLY_DEFERRED bit", "DESCRIPTION nvarchar(128)" } },
            { "REFERENTIAL_CONSTRAINTS", new[] { "CONSTRAINT_CATALOG nvarchar(128)", "CONSTRAINT_SCHEMA nvarchar(128)", "CONSTRAINT_NAME nvarchar(128)",
                "CONSTRAINT_TABLE_NAME nvarchar(128)", "UNIQUE_CONSTRAINT_CATALOG nvarchar(128)", "UNIQUE_CONSTRAINT_SCHEMA nvarchar(128)",
                "UNIQUE_CONSTRAINT_NAME nvarchar(128)", "UNIQUE_CONSTRAINT_TABLE_NAME nvarchar(128)", "MATCH_OPTION nvarchar(7)",
                "UPDATE_RULE nvarchar(11)", "DELETE_RULE nvarchar(11)", "DESCRIPTION nvarchar(128)" } },
            { "PROVIDER_TYPES", new[] { "TYPE_NAME nvarchar(32)", "DATA_TYPE smallint", "COLUMN_SIZE bigint", "LITERAL_PREFIX nvarchar(128)",
                "LITERAL_SUFFIX nvarchar(128)", "CREATE_PARAMS nvarchar(128)", "IS_NULLABLE bit", "CASE_SENSITIVE bit", "SEARCHABLE bigint",
                "UNSIGNED_ATTRIBUTE bit", "FIXED_PREC_SCALE bit", "AUTO_UNIQUE_VALUE bit", "MINIMUM_SCALE smallint", "MAXIMUM_SCALE smallint",
                "IS_LONG bit", "BEST_MATCH bit", "IS_FIXEDLENGTH bit" } },
        };

        private void CreateViews()
        {
            foreach (KeyValuePair<string, string[]> view in s_views)
            {
                string[] cols = Array.ConvertAll(view.Value, c => CeSql.Quote(c.Substring(0, c.IndexOf(' '))) + c.Substring(c.IndexOf(' ')));
                Exec("CREATE TEMP TABLE " + CeSql.Quote("INFORMATION_SCHEMA." + view.Key) + " (" + string.Join(", ", cols) + ")");
            }
        }

        /// <summary>Fills the named views' tables from the catalog as it is now.</summary>
        private void RefreshViews(IEnumerable<string> views)
        {
            foreach (string strView in views)
            {
                if (!s_views.ContainsKey(strView))
                {
                    throw NoTable("INFORMATION_SCHEMA." + strView);
                }
                string strStamp = Stamp();
                string strFilled;
                if (m_viewStamps.TryGetValue(strView, out strFilled) && strFilled == strStamp)
                {
                    continue;
                }
                string strTable = "temp." + CeSql.Quote("INFORMATION_SCHEMA." + strView);
                int nCols = s_views[strView].Length;
                string strInsert = "INSERT INTO " + strTable + " VALUES (?" + new StringBuilder().Insert(0, ", ?", nCols - 1) + ")";
                List<object[]> rows = ViewRows(strView);
                // The view's own table is not the database's content: these writes leave the stamp.
                Exec(m_conn, "SAVEPOINT ce_view; DELETE FROM " + strTable);
                foreach (object[] row in rows)
                {
                    Exec(m_conn, strInsert, row);
                }
                Exec(m_conn, "RELEASE ce_view");
                m_viewStamps[strView] = strStamp;
            }
        }

        private List<object[]> ViewRows(string strView)
        {
            List<object[]> rows = new List<object[]>();
            if (strView == "PROVIDER_TYPES")
            {
                foreach (CeType t in CeTypes.All)
                {
                    bool bChar = CeTypes.IsChar(t.Name);
                    bool bExact = t.Clr == typeof(decimal);
                    rows.Add(new object[] { t.Name, t.OleDbType, t.Sized || t.Long ? t.Size : t.Precision > 0 ? t.Precision : t.Size,
                        bChar ? "N'" : t.Clr == typeof(byte[]) ? "0x" : null, bChar ? "'" : null,
                        t.Name == "numeric" ? "precision,scale" : t.Sized ? "max length" : null, true, false, bChar || t.Long ? 1 : 3,
                        t.Clr == typeof(string) || t.Clr == typeof(byte[]) || t.Clr == typeof(Guid) || t.Clr == typeof(DateTime) || t.Clr == typeof(bool) ? (object)null : t.Name == "tinyint",
                        t.Name == "money", t.Name == "int" || t.Name == "bigint", bExact ? (object)0 : null, bExact ? (object)(t.Name == "money" ? 4 : 38) : null,
                        t.Long, true, t.Fixed });
                }
                return rows;
            }
            foreach (CeTable table in AllTables())
            {
                switch (strView)
                {
                    case "TABLES":
                        rows.Add(new object[] { null, null, table.Name, "TABLE", null, null, null, null, null });
                        break;
                    case "COLUMNS":
                        ColumnRows(table, rows);
                        break;
                    case "INDEXES":
                        foreach (object[] index in Rows("SELECT name, \"unique\" FROM pragma_index_list(?) WHERE origin = 'c' ORDER BY name", table.Name))
                        {
                            CeCon con = table.Cons.Find(c => Same(c.Name, (string)index[0]));
                            List<string> cols = new List<string>();
                            List<bool> desc = new List<bool>();
                            IndexColumns((string)index[0], cols, desc);
                            for (int i = 0; i < cols.Count; i++)
                            {
                                rows.Add(new object[] { null, null, table.Name, null, null, index[0], con != null && con.Type == "PRIMARY KEY",
                                    Convert.ToInt64(index[1]) != 0, false, 1, i + 1, cols[i], desc[i] ? 2 : 1 });
                            }
                        }
                        break;
                    case "KEY_COLUMN_USAGE":
                        foreach (CeCon con in table.Cons)
                        {
                            for (int i = 0; i < con.Cols.Count; i++)
                            {
                                rows.Add(new object[] { null, null, con.Name, null, null, table.Name, con.Cols[i], i + 1 });
                            }
                        }
                        break;
                    case "TABLE_CONSTRAINTS":
                        foreach (CeCon con in table.Cons)
                        {
                            rows.Add(new object[] { null, null, con.Name, null, null, table.Name, con.Type, false, false, null });
                        }
                        break;
                    case "REFERENTIAL_CONSTRAINTS":
                        foreach (CeCon con in table.Cons.FindAll(c => c.Type == "FOREIGN KEY"))
                        {
                            CeTable refTable = Same(con.RefTable, table.Name) ? table : FindTable(con.RefTable);
                            CeCon key = refTable == null ? null : refTable.Cons.Find(c => c.Type != "FOREIGN KEY" && c.Cols.Count == con.RefCols.Count
                                && c.Cols.TrueForAll(x => con.RefCols.Exists(y => Same(x, y))));
                            rows.Add(new object[] { null, null, con.Name, table.Name, null, null, key == null ? null : key.Name,
                                con.RefTable, "NONE", con.OnUpdate, con.OnDelete, null });
                        }
                        break;
                }
            }
            return rows;
        }

        private void ColumnRows(CeTable table, List<object[]> rows)
        {
            CeCon pk = table.PrimaryKey;
            for (int i = 0; i < table.Cols.Count; i++)
            {
                CeCol col = table.Cols[i];
                CeType type = CeTypes.Get(col.Type);
                CeColumn info = new CeColumn();
                CeTypes.Describe(info, col.Type, col.Args);
                bool bNull = !col.NotNull && !col.IsIdentity && (pk == null || !pk.Cols.Exists(c => Same(c, col.Name)));
                bool bChar = type.Clr == typeof(string);
                bool bBinary = type.Clr == typeof(byte[]);
                bool bNumeric = !bChar && !bBinary && type.Clr != typeof(Guid) && type.Clr != typeof(DateTime) && type.Clr != typeof(bool);
                // OLE DB column flags: WRITE, ISFIXEDLENGTH, ISNULLABLE|MAYBENULL, ISLONG, and
                // ISROWID (0x100) for ROWGUIDCOL, ISROWVER (0x200) for rowversion.
                int nFlags = (col.Type == "rowversion" ? 0x200 : 0x4) | (type.Fixed ? 0x10 : 0) | (bNull ? 0x60 : 0)
                    | (type.Long ? 0x80 : 0) | (col.RowGuid ? 0x100 : 0);
                object next = col.IsIdentity ? Scalar("SELECT next FROM __ce_col WHERE tbl = ? AND col = ?", table.Name, col.Name) : null;
                rows.Add(new object[] { null, null, table.Name, col.Name, i + 1, col.Default != null, col.Default, nFlags, bNull ? "YES" : "NO",
                    type.Name, bChar || bBinary ? (object)info.Size : null, bChar ? (object)(info.Size * 2) : bBinary ? (object)info.Size : null,
                    bNumeric ? (object)info.Precision : null, bNumeric ? (object)info.Scale : null, type.Clr == typeof(DateTime) ? (object)3 : null,
                    null, null, col.IsIdentity ? (object)(col.Type == "int" ? int.MinValue : long.MinValue) : null,
                    col.IsIdentity ? (object)(col.Type == "int" ? int.MaxValue : long.MaxValue) : null, next,
                    col.Seed, col.IsIdentity ? (object)col.Inc : null });
            }
        }

        private static CeResult Result(string[] columns, List<object[]> rows)
        {
            CeResult result = new CeResult();
            foreach (string def in columns)
            {
                CeColumn column = new CeColumn();
                string[] parts = def.Split(' ');
                column.Name = parts[0];
                int nParen = parts[1].IndexOf('(');
                CeTypes.Describe(column, nParen < 0 ? parts[1] : parts[1].Substring(0, nParen), nParen < 0 ? "" : parts[1].Substring(nParen));
                result.Columns.Add(column);
            }
            foreach (object[] row in rows)
            {
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = CeTypes.ToClr(row[i] ?? DBNull.Value, result.Columns[i].TypeName);
                }
            }
            result.Rows = rows;
            return result;
        }

        /// <summary>The indexes sp_show_statistics covers: all, a table's, or one.</summary>
        private List<KeyValuePair<CeTable, string>> StatisticsIndexes(List<string> args)
        {
            List<KeyValuePair<CeTable, string>> list = new List<KeyValuePair<CeTable, string>>();
            List<CeTable> tables = args.Count > 0 ? new List<CeTable> { Table(args[0]) } : AllTables();
            foreach (CeTable table in tables)
            {
                foreach (object[] index in Rows("SELECT name FROM pragma_index_list(?) WHERE origin = 'c' ORDER BY name", table.Name))
                {
                    if (args.Count < 2 || Same(args[1], (string)index[0]))
                    {
                        list.Add(new KeyValuePair<CeTable, string>(table, (string)index[0]));
                    }
                }
            }
            if (args.Count > 1 && list.Count == 0)
            {
                throw Fail(25507, "The index does not exist. [ " + args[1] + " ]");
            }
            return list;
        }

        private long Distinct(string strTable, List<string> cols, int nCount)
        {
            return Convert.ToInt64(Scalar("SELECT COUNT(*) FROM (SELECT DISTINCT " + CeSql.NameList(cols.GetRange(0, nCount)) + " FROM " + CeSql.Quote(strTable) + ")"));
        }

        private CeResult Statistics(List<string> args)
        {
            List<object[]> rows = new List<object[]>();
            foreach (KeyValuePair<CeTable, string> index in StatisticsIndexes(args))
            {
                List<string> cols = new List<string>();
                IndexColumns(index.Value, cols, new List<bool>());
                string strTable = CeSql.Quote(index.Key.Name);
                long nRows = Convert.ToInt64(Scalar("SELECT COUNT(*) FROM " + strTable));
                long nDistinct = Distinct(index.Key.Name, cols, cols.Count);
                StringBuilder length = new StringBuilder("0");
                cols.ForEach(c => length.Append(" + IFNULL(length(").Append(CeSql.Quote(c)).Append("), 0)"));
                object avg = Scalar("SELECT AVG(" + length + ") FROM " + strTable);
                rows.Add(new object[] { index.Key.Name, index.Value, DateTime.Now, nRows, nRows, Math.Min(200, Distinct(index.Key.Name, cols, 1)),
                    nDistinct > 0 ? 1.0 / nDistinct : 0.0, avg == DBNull.Value ? 0.0 : avg, true });
            }
            return Result(new[] { "TABLE_NAME nvarchar(128)", "STATISTICS_NAME nvarchar(128)", "UPDATED datetime", "ROWS bigint", "ROWS_SAMPLED bigint",
                "STEPS int", "DENSITY real", "AVERAGE_KEY_LENGTH real", "RECOMPUTE bit" }, rows);
        }

        private CeResult StatisticsColumns(List<string> args)
        {
            List<object[]> rows = new List<object[]>();
            foreach (KeyValuePair<CeTable, string> index in StatisticsIndexes(args))
            {
                List<string> cols = new List<string>();
                IndexColumns(index.Value, cols, new List<bool>());
                for (int i = 0; i < cols.Count; i++)
                {
                    long nDistinct = Distinct(index.Key.Name, cols, i + 1);
                    object avg = Scalar("SELECT AVG(length(" + CeSql.Quote(cols[i]) + ")) FROM " + CeSql.Quote(index.Key.Name));
                    rows.Add(new object[] { index.Key.Name, index.Value, cols[i], i + 1, nDistinct > 0 ? 1.0 / nDistinct : 0.0, avg == DBNull.Value ? 0.0 : avg });
                }
            }
            return Result(new[] { "TABLE_NAME nvarchar(128)", "STATISTICS_NAME nvarchar(128)", "COLUMN_NAME nvarchar(128)", "ORDINAL_POSITION int",
                "DENSITY real", "AVERAGE_LENGTH real" }, rows);
        }

        /// <summary>The histogram of an index's first column, at most 200 steps.</summary>
        private CeResult StatisticsSteps(List<string> args)
        {
            List<object[]> rows = new List<object[]>();
            foreach (KeyValuePair<CeTable, string> index in StatisticsIndexes(args))
            {
                List<string> cols = new List<string>();
                IndexColumns(index.Value, cols, new List<bool>());
                string strCol = CeSql.Quote(cols[0]);
                List<object[]> values = Rows("SELECT " + strCol + ", COUNT(*) FROM " + CeSql.Quote(index.Key.Name) + " GROUP BY " + strCol + " ORDER BY " + strCol);
                int nPerStep = (values.Count + 199) / 200;
                long nRange = 0;
                int nDistinctRange = 0;
                for (int i = 0; i < values.Count; i++)
                {
                    long nCount = Convert.ToInt64(values[i][1]);
                    if ((i + 1) % Math.Max(1, nPerStep) != 0 && i < values.Count - 1)
                    {
                        nRange += nCount;
                        nDistinctRange++;
                        continue;
                    }
                    object hi = values[i][0];
                    rows.Add(new object[] { index.Key.Name, index.Value, hi == DBNull.Value ? null : Convert.ToString(hi, CultureInfo.InvariantCulture), nRange, nCount, nDistinctRange });
                    nRange = 0;
                    nDistinctRange = 0;
                }
            }
            return Result(new[] { "TABLE_NAME nvarchar(128)", "STATISTICS_NAME nvarchar(128)", "RANGE_HI_KEY nvarchar(4000)", "RANGE_ROWS bigint",
                "EQ_ROWS bigint", "DISTINCT_RANGE_ROWS int" }, rows);
        }

        /// <summary>
        /// A base-table cursor's rows: column 0 is the bookmark (the row's id, an int named ""),
        /// then the table's columns, in the index's order (storage order without an index).
        /// keyColumns gets the result ordinals of the index's columns, and keyDesc their order.
        /// </summary>
        public CeResult OpenTable(string strTable, string strIndex, List<int> keyColumns, List<bool> keyDesc)
        {
            CeResult result = null;
            Guard(() =>
            {
                CeTable table = Table(strTable);
                string strOrder = "rowid";
                if (!string.IsNullOrEmpty(strIndex))
                {
                    List<string> cols = new List<string>();
                    IndexColumns(strIndex, cols, keyDesc);
                    if (cols.Count == 0 || Scalar("SELECT name FROM main.sqlite_master WHERE type = 'index' AND name = ? AND tbl_name = ? COLLATE NOCASE", strIndex, table.Name) == null)
                    {
                        throw Fail(25507, "The index does not exist. [ " + strIndex + " ]");
                    }
                    List<string> order = new List<string>();
                    for (int i = 0; i < cols.Count; i++)
                    {
                        keyColumns.Add(1 + table.Cols.FindIndex(c => Same(c.Name, cols[i])));
                        order.Add(CeSql.Quote(cols[i]) + (keyDesc[i] ? " DESC" : ""));
                    }
                    strOrder = string.Join(", ", order) + ", rowid";
                }
                result = new CeResult();
                using (Mono.Data.Sqlite.SqliteCommand cmd = m_conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT rowid, * FROM " + CeSql.Quote(table.Name) + " ORDER BY " + strOrder;
                    using (Mono.Data.Sqlite.SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        ReadResult(reader, result);
                    }
                }
                CeColumn bookmark = result.Columns[0];
                CeTypes.Describe(bookmark, "int", "");
                bookmark.Name = "";
                bookmark.BaseTable = bookmark.BaseColumn = null;
                bookmark.AllowNull = false;
                result.Rows.ForEach(row => row[0] = Convert.ToInt32(row[0]));
            });
            return result;
        }
    }
}
