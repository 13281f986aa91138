// Stand-in for the SQL Server Compact engine (see CeDatabase.cs): its DDL over SQLite.
// CREATE TABLE keeps SQL Compact's type names in the SQLite definition; keys and unique
// constraints are named unique indexes; ALTER COLUMN, ADD/DROP CONSTRAINT and the like
// rewrite the stored table definition in place (PRAGMA writable_schema: the rows' layout
// does not change), so they work inside a transaction as they do in SQL Compact.
using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace StandIn.SqlCe
{
    public sealed partial class CeDatabase
    {
        private static bool IsInternal(string strName)
        {
            return strName.StartsWith("__ce_", StringComparison.OrdinalIgnoreCase) || strName.StartsWith("sqlite_", StringComparison.OrdinalIgnoreCase);
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static CeException NoTable(string strName)
        {
            return new CeException(CeException.DB_E_NOTABLE, 25503, "The specified table does not exist. [ " + strName + " ]");
        }

        private static CeException NoColumn(string strName)
        {
            return new CeException(CeException.DB_E_ERRORSINCOMMAND, 25503, "The column name is not valid. [ Node name (if any) = ,Column name = " + strName + " ]");
        }

        private static CeException Fail(int nNative, string message)
        {
            return new CeException(CeException.E_FAIL, nNative, message);
        }

        /// <summary>The table as the engine keeps it, or null when there is none.</summary>
        private CeTable FindTable(string strName)
        {
            if (IsInternal(strName))
            {
                return null;
            }
            string strStamp = Stamp();
            if (strStamp != m_strStamp)
            {
                m_tables.Clear();
                m_strStamp = strStamp;
            }
            CeTable cached;
            if (m_tables.TryGetValue(strName, out cached))
            {
                return cached;
            }
            List<object[]> rows = Rows("SELECT name, sql FROM main.sqlite_master WHERE type = 'table' AND name = ? COLLATE NOCASE", strName);
            if (rows.Count == 0)
            {
                return null;
            }
            TokReader r = new TokReader(CeSql.Tokenize((string)rows[0][1]));
            r.Pos = 2;
            CeTable table = CeSql.ParseCreateTable(r);
            table.Name = (string)rows[0][0];
            foreach (object[] row in Rows("SELECT col, seed, inc, rowguid FROM __ce_col WHERE tbl = ?", table.Name))
            {
                CeCol col = table.Col((string)row[0]);
                if (col != null)
                {
                    col.Seed = row[1] == DBNull.Value ? (long?)null : Convert.ToInt64(row[1]);
                    col.Inc = row[2] == DBNull.Value ? 1 : Convert.ToInt64(row[2]);
                    col.RowGuid = row[3] != DBNull.Value && Convert.ToInt64(row[3]) != 0;
                }
            }
            foreach (object[] row in Rows("SELECT name, type FROM __ce_con WHERE tbl = ? ORDER BY type DESC, name", table.Name))
            {
                CeCon con = new CeCon();
                con.Name = (string)row[0];
                con.Type = (string)row[1];
                IndexColumns(con.Name, con.Cols, con.Desc);
                table.Cons.Add(con);
            }
            m_tables[strName] = table;
            return table;
        }

        private CeTable Table(string strName)
        {
            CeTable table = FindTable(strName);
            if (table == null)
            {
                throw NoTable(strName);
            }
            return table;
        }

        private List<CeTable> AllTables()
        {
            List<CeTable> tables = new List<CeTable>();
            foreach (object[] row in Rows("SELECT name FROM main.sqlite_master WHERE type = 'table' ORDER BY name"))
            {
                CeTable table = FindTable((string)row[0]);
                if (table != null)
                {
                    tables.Add(table);
                }
            }
            return tables;
        }

        private void IndexColumns(string strIndex, List<string> cols, List<bool> desc)
        {
            foreach (object[] row in Rows("SELECT name, desc FROM pragma_index_xinfo(?) WHERE key = 1 ORDER BY seqno", strIndex))
            {
                cols.Add((string)row[0]);
                desc.Add(Convert.ToInt64(row[1]) != 0);
            }
        }

        private string IdentityColumn(string strTable)
        {
            object col = Scalar("SELECT col FROM __ce_col WHERE tbl = ? AND seed IS NOT NULL", strTable);
            return col as string;
        }

        private bool NameTaken(string strName)
        {
            if (Convert.ToInt64(Scalar("SELECT COUNT(*) FROM main.sqlite_master WHERE name = ? COLLATE NOCASE", strName)) > 0)
            {
                return true;
            }
            return AllTables().Exists(t => t.Cons.Exists(c => Same(c.Name, strName)));
        }

        private void NameConstraint(CeTable table, CeCon con)
        {
            if (con.Name != null)
            {
                if (NameTaken(con.Name))
                {
                    throw Fail(25504, "The constraint name is already in use. [ " + con.Name + " ]");
                }
                return;
            }
            string strBase = (con.Type == "PRIMARY KEY" ? "PK__" : con.Type == "UNIQUE" ? "UQ__" : "FK__") + table.Name
                + (con.Type == "FOREIGN KEY" ? "__" + con.RefTable : con.Type == "UNIQUE" ? "__" + string.Join("_", con.Cols) : "");
            con.Name = strBase;
            for (int i = 1; NameTaken(con.Name) || table.Cons.Exists(c => c != con && Same(c.Name, con.Name)); i++)
            {
                con.Name = strBase + "_" + i;
            }
        }

        /// <summary>Checks a foreign key and fills in the referenced columns (the key of the
        /// referenced table when none are named).</summary>
        private void ResolveForeignKey(CeTable table, CeCon con)
        {
            CeTable refTable = Same(con.RefTable, table.Name) ? table : Table(con.RefTable);
            con.RefTable = refTable.Name;
            if (con.RefCols.Count == 0)
            {
                CeCon pk = refTable.PrimaryKey;
                if (pk == null)
                {
                    throw Fail(25072, "The referenced table must have a primary or candidate key. [ FK Name = " + con.Name + " ]");
                }
                con.RefCols.AddRange(pk.Cols);
            }
            foreach (string col in con.Cols)
            {
                if (table.Col(col) == null)
                {
                    throw NoColumn(col);
                }
            }
            bool bKey = refTable.Cons.Exists(c => c.Type != "FOREIGN KEY" && c.Cols.Count == con.RefCols.Count
                && c.Cols.TrueForAll(x => con.RefCols.Exists(y => Same(x, y))));
            if (con.Cols.Count != con.RefCols.Count || !bKey)
            {
                throw Fail(25072, "The referenced table must have a primary or candidate key. [ FK Name = " + con.Name + " ]");
            }
        }

        private void AddKeyIndex(string strTable, CeCon con)
        {
            List<string> cols = new List<string>();
            for (int i = 0; i < con.Cols.Count; i++)
            {
                cols.Add(CeSql.Quote(con.Cols[i]) + (con.Desc.Count > i && con.Desc[i] ? " DESC" : ""));
            }
            Exec("CREATE UNIQUE INDEX " + CeSql.Quote(con.Name) + " ON " + CeSql.Quote(strTable) + " (" + string.Join(", ", cols) + ")");
            Exec("INSERT INTO __ce_con (name, tbl, type) VALUES (?, ?, ?)", con.Name, strTable, con.Type);
        }

        private void DropTrigger(string strTable)
        {
            Exec("DROP TRIGGER IF EXISTS " + CeSql.Quote("__ce_id_" + strTable));
        }

        /// <summary>
        /// The identity column is filled in after each insert that leaves it NULL, from the next
        /// value kept in __ce_col. An explicit value (IDENTITY_INSERT ON) at or past the next one
        /// moves it on when the increment is positive; a negative increment keeps its range.
        /// </summary>
        private void SyncTrigger(string strTable)
        {
            DropTrigger(strTable);
            string strCol = IdentityColumn(strTable);
            if (strCol == null)
            {
                return;
            }
            string strWhere = " WHERE tbl = " + CeSql.Literal(strTable) + " AND col = " + CeSql.Literal(strCol);
            string strNew = "NEW." + CeSql.Quote(strCol);
            Exec("CREATE TRIGGER " + CeSql.Quote("__ce_id_" + strTable) + " AFTER INSERT ON " + CeSql.Quote(strTable)
                + " FOR EACH ROW BEGIN UPDATE " + CeSql.Quote(strTable) + " SET " + CeSql.Quote(strCol)
                + " = (SELECT next FROM __ce_col" + strWhere + ") WHERE rowid = NEW.rowid AND " + strNew + " IS NULL;"
                + " UPDATE __ce_col SET next = COALESCE(" + strNew + ", next) + inc" + strWhere
                + " AND (" + strNew + " IS NULL OR (inc > 0 AND " + strNew + " >= next)); END");
        }

        private void SetColumnInfo(string strTable, CeCol col, long? next)
        {
            Exec("DELETE FROM __ce_col WHERE tbl = ? AND col = ?", strTable, col.Name);
            if (col.IsIdentity || col.RowGuid)
            {
                Exec("INSERT INTO __ce_col (tbl, col, seed, inc, next, rowguid) VALUES (?, ?, ?, ?, ?, ?)",
                    strTable, col.Name, col.Seed, col.IsIdentity ? (object)col.Inc : null, next ?? col.Seed, col.RowGuid ? 1 : 0);
            }
        }

        /// <summary>Stores the table's new definition; the rows keep their layout.</summary>
        private void Rewrite(CeTable table)
        {
            long nVersion = Convert.ToInt64(Scalar("PRAGMA schema_version"));
            Exec("PRAGMA writable_schema = ON");
            try
            {
                Exec("UPDATE sqlite_master SET sql = ? WHERE type = 'table' AND name = ?", CeSql.TableDdl(table, m_bCaseSensitive), table.Name);
            }
            finally
            {
                Exec("PRAGMA writable_schema = OFF");
            }
            Exec("PRAGMA schema_version = " + (nVersion + 1).ToString(CultureInfo.InvariantCulture));
            // Inside the DDL's savepoint the connection keeps the schema it parsed before; checks
            // that follow (PRAGMA foreign_key_check of a new foreign key) need the new one.
            Exec("PRAGMA writable_schema = RESET");
        }

        private void CheckNoNulls(string strTable, string strCol)
        {
            if (Convert.ToInt64(Scalar("SELECT COUNT(*) FROM " + CeSql.Quote(strTable) + " WHERE " + CeSql.Quote(strCol) + " IS NULL")) > 0)
            {
                throw Fail(25005, "The column cannot contain null values. [ Column name = " + strCol + ",Table name = " + strTable + " ]");
            }
        }

        private void CreateTable(CeTable table)
        {
            if (IsInternal(table.Name) || FindTable(table.Name) != null)
            {
                throw Fail(25504, "The table already exists. [ " + table.Name + " ]");
            }
            foreach (CeCol col in table.Cols)
            {
                CheckIdentity(table, col);
            }
            if (table.Cons.FindAll(c => c.Type == "PRIMARY KEY").Count > 1)
            {
                throw Fail(25067, "A table can only have one primary key. [ " + table.Name + " ]");
            }
            foreach (CeCon con in table.Cons)
            {
                if (con.Type == "PRIMARY KEY")
                {
                    con.Cols.ForEach(c => (table.Col(c) ?? new CeCol()).NotNull = true);
                }
            }
            Atomic(() =>
            {
                foreach (CeCon con in table.Cons)
                {
                    NameConstraint(table, con);
                    if (con.Type == "FOREIGN KEY")
                    {
                        ResolveForeignKey(table, con);
                    }
                }
                Exec(CeSql.TableDdl(table, m_bCaseSensitive));
                foreach (CeCon con in table.Cons)
                {
                    if (con.Type != "FOREIGN KEY")
                    {
                        con.Cols.ForEach(c => { if (table.Col(c) == null) throw NoColumn(c); });
                        AddKeyIndex(table.Name, con);
                    }
                }
                foreach (CeCol col in table.Cols)
                {
                    SetColumnInfo(table.Name, col, null);
                }
                SyncTrigger(table.Name);
            });
        }

        private static void CheckIdentity(CeTable table, CeCol col)
        {
            if (col.IsIdentity && ((col.Type != "int" && col.Type != "bigint") || col.Inc == 0
                || table.Cols.Exists(c => c != col && c.IsIdentity)))
            {
                throw Fail(25551, "IDENTITY property can only be specified once per table, on an int or bigint column, with a nonzero increment. [ Column name = " + col.Name + " ]");
            }
            if (col.RowGuid && col.Type != "uniqueidentifier")
            {
                throw Fail(25551, "ROWGUIDCOL can only be set on a uniqueidentifier column. [ Column name = " + col.Name + " ]");
            }
        }

        private void CreateIndex(TokReader r, bool bUnique)
        {
            string strName = r.Ident();
            r.Expect("ON");
            CeTable table = Table(r.Ident());
            List<string> cols = new List<string>();
            List<bool> desc = new List<bool>();
            r.NameList(cols, desc);
            End(r);
            if (NameTaken(strName))
            {
                throw Fail(25504, "The index name is already in use. [ " + strName + " ]");
            }
            List<string> parts = new List<string>();
            for (int i = 0; i < cols.Count; i++)
            {
                if (table.Col(cols[i]) == null)
                {
                    throw NoColumn(cols[i]);
                }
                parts.Add(CeSql.Quote(cols[i]) + (desc[i] ? " DESC" : ""));
            }
            Exec("CREATE " + (bUnique ? "UNIQUE " : "") + "INDEX " + CeSql.Quote(strName) + " ON " + CeSql.Quote(table.Name) + " (" + string.Join(", ", parts) + ")");
        }

        /// <summary>DROP INDEX table.index (or DROP INDEX index [ON table]).</summary>
        private void DropIndex(TokReader r)
        {
            string strName = r.Ident();
            if (r.Accept("."))
            {
                strName = r.Ident();
            }
            else if (r.Accept("ON"))
            {
                r.Ident();
            }
            End(r);
            if (Scalar("SELECT name FROM __ce_con WHERE name = ?", strName) != null)
            {
                throw Fail(25077, "The index is used by a constraint; drop the constraint instead. [ " + strName + " ]");
            }
            if (Scalar("SELECT name FROM main.sqlite_master WHERE type = 'index' AND name = ? COLLATE NOCASE", strName) == null)
            {
                throw Fail(25507, "The index does not exist. [ " + strName + " ]");
            }
            Exec("DROP INDEX " + CeSql.Quote(strName));
        }

        private CeCon ForeignKeyTo(string strTable, Predicate<CeCon> match)
        {
            foreach (CeTable other in AllTables())
            {
                CeCon fk = other.Cons.Find(c => c.Type == "FOREIGN KEY" && Same(c.RefTable, strTable) && !Same(other.Name, strTable) && match(c));
                if (fk != null)
                {
                    return fk;
                }
            }
            return null;
        }

        private void DropTable(string strName)
        {
            CeTable table = Table(strName);
            CeCon fk = ForeignKeyTo(table.Name, c => true);
            if (fk != null)
            {
                throw Fail(25077, "The table is referenced by a foreign key constraint. [ Constraint name = " + fk.Name + " ]");
            }
            Atomic(() =>
            {
                Exec("DROP TABLE " + CeSql.Quote(table.Name));
                Exec("DELETE FROM __ce_col WHERE tbl = ?", table.Name);
                Exec("DELETE FROM __ce_con WHERE tbl = ?", table.Name);
            });
        }

        private void AlterTable(TokReader r)
        {
            CeTable table = Table(r.Ident());
            if (r.Accept("ADD"))
            {
                do
                {
                    Tok tok = r.Peek();
                    if (tok.Is("CONSTRAINT") || tok.Is("PRIMARY") || tok.Is("UNIQUE") || tok.Is("FOREIGN"))
                    {
                        AddConstraint(table, CeSql.ParseConstraint(r, null));
                    }
                    else
                    {
                        r.Accept("COLUMN");
                        AddColumn(table, r);
                    }
                    table = Table(table.Name);
                }
                while (r.Accept(","));
            }
            else if (r.Accept("DROP"))
            {
                if (r.Accept("CONSTRAINT"))
                {
                    DropConstraint(table, r.Ident());
                }
                else
                {
                    r.Accept("COLUMN");
                    DropColumn(table, r.Ident());
                }
            }
            else
            {
                r.Expect("ALTER");
                r.Accept("COLUMN");
                AlterColumn(table, r);
            }
            End(r);
        }

        private void AddColumn(CeTable table, TokReader r)
        {
            CeTable added = new CeTable();
            added.Name = table.Name;
            CeCol col = new CeCol();
            col.Name = r.Ident();
            CeSql.ParseType(r, col);
            CeSql.ParseColumnOptions(r, col, added);
            if (table.Col(col.Name) != null)
            {
                throw Fail(25504, "The column name is already in use. [ " + col.Name + " ]");
            }
            table.Cols.Add(col);
            CheckIdentity(table, col);
            Atomic(() =>
            {
                string strTable = CeSql.Quote(table.Name);
                string strCol = CeSql.Quote(col.Name);
                Exec("ALTER TABLE " + strTable + " ADD COLUMN " + strCol + " " + col.Type + col.Args);
                // Every row gets the new column's value now, so no row depends on the stored default.
                Exec("UPDATE " + strTable + " SET " + strCol + " = " + (col.Default ?? "NULL"));
                long? next = null;
                if (col.IsIdentity)
                {
                    long value = col.Seed.Value;
                    foreach (object[] row in Rows("SELECT rowid FROM " + strTable + " ORDER BY rowid"))
                    {
                        Exec("UPDATE " + strTable + " SET " + strCol + " = ? WHERE rowid = ?", value, row[0]);
                        value += col.Inc;
                    }
                    next = value;
                }
                if (col.NotNull && !col.IsIdentity)
                {
                    CheckNoNulls(table.Name, col.Name);
                }
                Rewrite(table);
                SetColumnInfo(table.Name, col, next);
                SyncTrigger(table.Name);
                foreach (CeCon con in added.Cons)
                {
                    AddConstraint(Table(table.Name), con);
                }
            });
        }

        private void AddConstraint(CeTable table, CeCon con)
        {
            NameConstraint(table, con);
            con.Cols.ForEach(c => { if (table.Col(c) == null) throw NoColumn(c); });
            Atomic(() =>
            {
                if (con.Type == "FOREIGN KEY")
                {
                    ResolveForeignKey(table, con);
                    table.Cons.Add(con);
                    Rewrite(table);
                    if (Rows("PRAGMA foreign_key_check(" + CeSql.Quote(table.Name) + ")").Count > 0)
                    {
                        throw Fail(25026, "A foreign key value cannot be inserted because a corresponding primary key value does not exist. [ Foreign key constraint name = " + con.Name + " ]");
                    }
                    return;
                }
                if (con.Type == "PRIMARY KEY")
                {
                    if (table.PrimaryKey != null)
                    {
                        throw Fail(25067, "A table can only have one primary key. [ " + table.Name + " ]");
                    }
                    foreach (string strCol in con.Cols)
                    {
                        CheckNoNulls(table.Name, strCol);
                        table.Col(strCol).NotNull = true;
                    }
                    Rewrite(table);
                }
                AddKeyIndex(table.Name, con);
            });
        }

        private void DropConstraint(CeTable table, string strName)
        {
            CeCon con = table.Cons.Find(c => Same(c.Name, strName));
            if (con == null)
            {
                throw Fail(25075, "The constraint does not exist. [ " + strName + " ]");
            }
            if (con.Type == "FOREIGN KEY")
            {
                table.Cons.Remove(con);
                Atomic(() => Rewrite(table));
                return;
            }
            CeCon fk = ForeignKeyTo(table.Name, c => c.RefCols.Count == con.Cols.Count && c.RefCols.TrueForAll(x => con.Cols.Exists(y => Same(x, y))));
            if (fk != null)
            {
                throw Fail(25077, "The constraint is referenced by a foreign key constraint. [ Constraint name = " + fk.Name + " ]");
            }
            Atomic(() =>
            {
                Exec("DROP INDEX " + CeSql.Quote(con.Name));
                Exec("DELETE FROM __ce_con WHERE name = ?", con.Name);
            });
        }

        private void DropColumn(CeTable table, string strName)
        {
            CeCol col = table.Col(strName);
            if (col == null)
            {
                throw NoColumn(strName);
            }
            CeCon fk = ForeignKeyTo(table.Name, c => c.RefCols.Exists(x => Same(x, strName)));
            if (fk != null || table.Cons.Exists(c => c.Cols.Exists(x => Same(x, strName))))
            {
                throw Fail(25077, "The column is used by a constraint. [ Column name = " + col.Name + " ]");
            }
            Atomic(() =>
            {
                DropTrigger(table.Name);
                Exec("ALTER TABLE " + CeSql.Quote(table.Name) + " DROP COLUMN " + CeSql.Quote(col.Name));
                Exec("DELETE FROM __ce_col WHERE tbl = ? AND col = ?", table.Name, col.Name);
                SyncTrigger(table.Name);
            });
        }

        /// <summary>ALTER COLUMN c type [NULL|NOT NULL] | SET DEFAULT x | DROP DEFAULT |
        /// IDENTITY (seed, increment).</summary>
        private void AlterColumn(CeTable table, TokReader r)
        {
            string strName = r.Ident();
            CeCol col = table.Col(strName);
            if (col == null)
            {
                throw NoColumn(strName);
            }
            if (r.Accept("SET"))
            {
                if (!r.Peek().Is("DEFAULT"))
                {
                    throw CeSql.ParseError(r.Peek().Text);
                }
                CeSql.ParseColumnOptions(r, col, null);
                Atomic(() => Rewrite(table));
            }
            else if (r.Accept("DROP"))
            {
                r.Expect("DEFAULT");
                col.Default = null;
                Atomic(() => Rewrite(table));
            }
            else if (r.Peek().Is("IDENTITY"))
            {
                CeSql.ParseColumnOptions(r, col, null);
                CheckIdentity(table, col);
                Atomic(() =>
                {
                    Rewrite(table);
                    SetColumnInfo(table.Name, col, null);
                    SyncTrigger(table.Name);
                });
            }
            else
            {
                CeCol typed = new CeCol();
                CeSql.ParseType(r, typed);
                CeSql.ParseColumnOptions(r, typed, null);
                col.Type = typed.Type;
                col.Args = typed.Args;
                CeCon pk = table.PrimaryKey;
                col.NotNull = typed.NotNull || (pk != null && pk.Cols.Exists(c => Same(c, col.Name)));
                CheckIdentity(table, col);
                Atomic(() =>
                {
                    if (col.NotNull && !col.IsIdentity)
                    {
                        CheckNoNulls(table.Name, col.Name);
                    }
                    Rewrite(table);
                    string strCol = CeSql.Quote(col.Name);
                    // Stores each value again, so the new type's affinity converts it.
                    Exec("UPDATE " + CeSql.Quote(table.Name) + " SET " + strCol + " = " + strCol);
                    CheckConversion(table.Name, col);
                });
            }
        }

        private void CheckConversion(string strTable, CeCol col)
        {
            string strCol = CeSql.Quote(col.Name);
            string strBad;
            CeType type = CeTypes.Get(col.Type);
            if (type.Clr == typeof(string))
            {
                int nSize = CeTypes.Size(col.Type, col.Args);
                strBad = "typeof(" + strCol + ") = 'text' AND length(" + strCol + ") > " + nSize.ToString(CultureInfo.InvariantCulture);
            }
            else if (type.Clr == typeof(byte[]) || type.Clr == typeof(Guid) || type.Clr == typeof(DateTime))
            {
                // Binary, uniqueidentifier and datetime columns get no check after the type
                // change: SQLite keeps whatever value the new affinity leaves, so text that is not
                // a valid date or guid stays in the column. SQL Server Compact instead fails such
                // an ALTER COLUMN with a data conversion error.
                return;
            }
            else
            {
                strBad = "typeof(" + strCol + ") NOT IN ('integer', 'real', 'null')";
            }
            if (Convert.ToInt64(Scalar("SELECT COUNT(*) FROM " + CeSql.Quote(strTable) + " WHERE " + strBad)) > 0)
            {
                throw Fail(25123, "Data conversion failed. [ Column name = " + col.Name + ",Data type = " + col.Type + col.Args + " ]");
            }
        }

        /// <summary>
        /// sp_rename 'table', 'new' renames a table; sp_rename 'table.column', 'new', 'COLUMN'
        /// a column. Names may come as literals or '?'/@x parameters.
        /// </summary>
        private void Rename(List<string> args)
        {
            if (args.Count < 2)
            {
                throw CeSql.ParseError("sp_rename");
            }
            string strOld = Unbracket(args[0]);
            string strNew = Unbracket(args[1]);
            if (args.Count > 2 && Same(args[2], "COLUMN"))
            {
                int nDot = strOld.LastIndexOf('.');
                CeTable table = Table(Unbracket(nDot < 0 ? "" : strOld.Substring(0, nDot)));
                CeCol col = table.Col(Unbracket(strOld.Substring(nDot + 1)));
                if (col == null)
                {
                    throw NoColumn(strOld);
                }
                if (table.Col(strNew) != null && !Same(col.Name, strNew))
                {
                    throw Fail(25504, "The column name is already in use. [ " + strNew + " ]");
                }
                Atomic(() =>
                {
                    DropTrigger(table.Name);
                    Exec("ALTER TABLE " + CeSql.Quote(table.Name) + " RENAME COLUMN " + CeSql.Quote(col.Name) + " TO " + CeSql.Quote(strNew));
                    Exec("UPDATE __ce_col SET col = ? WHERE tbl = ? AND col = ?", strNew, table.Name, col.Name);
                    SyncTrigger(table.Name);
                });
                return;
            }
            CeTable renamed = Table(strOld);
            if (!Same(renamed.Name, strNew) && (IsInternal(strNew) || NameTaken(strNew)))
            {
                throw Fail(25504, "The table already exists. [ " + strNew + " ]");
            }
            Atomic(() =>
            {
                DropTrigger(renamed.Name);
                Exec("ALTER TABLE " + CeSql.Quote(renamed.Name) + " RENAME TO " + CeSql.Quote(strNew));
                Exec("UPDATE __ce_col SET tbl = ? WHERE tbl = ?", strNew, renamed.Name);
                Exec("UPDATE __ce_con SET tbl = ? WHERE tbl = ?", strNew, renamed.Name);
                SyncTrigger(strNew);
            });
        }

        private static string Unbracket(string strName)
        {
            strName = strName.Trim();
            if (strName.Length >= 2 && ((strName[0] == '[' && strName[strName.Length - 1] == ']') || (strName[0] == '"' && strName[strName.Length - 1] == '"')))
            {
                return strName.Substring(1, strName.Length - 2);
            }
            return strName;
        }

        /// <summary>EXEC sp_...: the engine's stored procedures.</summary>
        private CeResult Procedure(TokReader r, IList<KeyValuePair<string, object>> parameters)
        {
            string strProc = r.Ident().ToLowerInvariant();
            Queue<object> positional = new Queue<object>();
            foreach (KeyValuePair<string, object> p in parameters)
            {
                if (p.Key == null || p.Key == "?")
                {
                    positional.Enqueue(p.Value);
                }
            }
            List<string> args = new List<string>();
            while (!r.AtEnd)
            {
                Tok tok = r.Next();
                if (tok.Kind == TokKind.Param && tok.Text != "?")
                {
                    KeyValuePair<string, object> named = new List<KeyValuePair<string, object>>(parameters).Find(p => Same(p.Key, tok.Text));
                    args.Add(Convert.ToString(named.Value, CultureInfo.InvariantCulture));
                }
                else if (tok.Kind == TokKind.Param && positional.Count > 0)
                {
                    args.Add(Convert.ToString(positional.Dequeue(), CultureInfo.InvariantCulture));
                }
                else if (tok.Kind == TokKind.Str || tok.IsIdent)
                {
                    args.Add(tok.Text);
                }
                else
                {
                    throw CeSql.ParseError(tok.Text);
                }
                if (!r.Accept(","))
                {
                    break;
                }
            }
            End(r);
            switch (strProc)
            {
                case "sp_rename":
                    Rename(args);
                    return new CeResult();
                case "sp_show_statistics":
                    return Statistics(args);
                case "sp_show_statistics_columns":
                    return StatisticsColumns(args);
                case "sp_show_statistics_steps":
                    return StatisticsSteps(args);
                default:
                    throw new CeException(CeException.DB_E_ERRORSINCOMMAND, 25501, "There was an error parsing the query. [ Token in error = " + strProc + " ]");
            }
        }
    }
}
