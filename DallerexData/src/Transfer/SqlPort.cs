/*
 * Writes a transferred schema and its rows into a target database as SQL statements. Run sends
 * each statement either to a SqlCeDatabase, with one positional parameter per value, or, by cast,
 * to an OleDbDatabase. For each table, CreateTable comes first, then BeginRows, AddRow for each
 * row and EndRows; BeginRows sets the insert text, the open transaction and the IDENTITY_INSERT
 * table that AddRow and EndRows rely on. Indexes and foreign keys are then added by their own
 * statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Dallerex.Data.OleDb;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Transfer;
using Dallerex.Text;

namespace Dallerex.Data.Editing
{
    /// <summary>
    /// A target database that takes SQL: tables, keys and indexes are created by statements and
    /// the rows inserted with parameters, a table's rows in one transaction. This class writes SQL
    /// Compact's dialect into a SqlCeDatabase; the Access and SQL Server targets (OleDbDatabase)
    /// change the types and defaults.
    /// </summary>
    internal class SqlPort : DataPort
    {
        /// <summary>
        /// Either a SqlCeDatabase or, as every other branch casts it, an OleDbDatabase; any other
        /// type throws InvalidCastException at the cast.
        /// </summary>
        private DbDatabase m_database;
        /// <summary>
        /// The parameterized INSERT built by BeginRows, reused by each AddRow until the next
        /// BeginRows.
        /// </summary>
        private string m_strInsert;
        /// <summary>
        /// The table whose IDENTITY_INSERT is ON, or null when none is; EndRows turns it OFF and
        /// clears it.
        /// </summary>
        private string m_strIdentityTable;
        /// <summary>
        /// Set only by OverrideIdentity; while false, CreateTable takes each column's seed and
        /// increment from Seed and Increment.
        /// </summary>
        private bool m_bOverrideIdentity;
        private int m_nSeed;
        private int m_nIncrement;
        /// <summary>
        /// The SQL Compact transaction open between BeginRows and EndRows; EndRows tests it for
        /// null to choose which commit to run.
        /// </summary>
        private SqlCeTransaction m_transaction;
        /// <summary>
        /// The handle that OleDbDatabase.BeginTransaction returns, passed back to its Commit.
        /// </summary>
        private int m_nTransaction;

        internal SqlPort(DbDatabase database)
        {
            m_database = database;
        }

        /// <summary>
        /// The IDENTITY columns of the tables created get this seed and increment instead of the
        /// source's.
        /// </summary>
        internal void OverrideIdentity(int nSeed, int nIncrement)
        {
            m_bOverrideIdentity = true;
            m_nSeed = nSeed;
            m_nIncrement = nIncrement;
        }

        /// <summary>
        /// The column's type as the target declares it, with its IDENTITY.
        /// </summary>
        protected virtual string TypeOf(DbColumn column, int nSeed, int nIncrement)
        {
            // For an identity column whose FullSqlType is "int", with seed 1 and increment 1, this
            // yields "int IDENTITY (1,1)"; other columns get FullSqlType alone.
            return column.FullSqlType + (column.IsIdentity ? " IDENTITY (" + nSeed + "," + nIncrement + ")" : "");
        }

        protected virtual string MapDefault(string strDefault)
        {
            return SqlText.CeDefault(strDefault);
        }

        /// <summary>
        /// False for a target that takes identity values without SET IDENTITY_INSERT.
        /// </summary>
        protected virtual bool UsesIdentityInsert
        {
            get { return true; }
        }

        private int Run(string strSql, params object[] values)
        {
            // Values are bound by position, so their count and order must match the ? marks in
            // strSql.
            SqlCeDatabase dbSqlCe = m_database as SqlCeDatabase;
            if (dbSqlCe == null)
                return ((OleDbDatabase)m_database).Execute(strSql, values);

            SqlCeCmd2 cmd = new SqlCeCmd2(dbSqlCe, strSql);
            foreach (object value in values)
            {
                cmd.Parameters.Add(new SqlCeParameter(value));
            }
            return cmd.Execute();
        }

        private void Exec(string strSql)
        {
            // Command is set before the statement runs, so it still names this statement if Run
            // throws.
            Command = strSql;
            Run(strSql);
        }

        internal override bool HasTable(string strTable)
        {
            SqlCeDatabase dbSqlCe = m_database as SqlCeDatabase;
            if (dbSqlCe == null)
                return ((OleDbDatabase)m_database).GetSchema("TABLES", strTable).Rows.Count > 0;
            // The table name goes in as a parameter rather than into the SQL text.
            return Convert.ToInt32(dbSqlCe.Select("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = ?", strTable).Rows[0][0]) > 0;
        }

        internal override void CreateTable(DbTable table, List<DbColumn> columns)
        {
            StringBuilder sb = new StringBuilder("CREATE TABLE ").Append(SqlText.Quote(table.Name)).Append(" (");
            for (int i = 0; i < columns.Count; i++)
            {
                DbColumn column = columns[i];
                sb.Append(i > 0 ? ", " : "").Append(SqlText.Quote(column.Name)).Append(" ");
                // Seed and increment come from OverrideIdentity when it was called, otherwise from
                // the source column.
                sb.Append(TypeOf(column, m_bOverrideIdentity ? m_nSeed : Seed(column), m_bOverrideIdentity ? m_nIncrement : Increment(column)));
                // A default that is empty or only whitespace is left out.
                if (column.Default.Trim().Length > 0)
                    sb.Append(" DEFAULT ").Append(MapDefault(column.Default));
                if (!IsNullable(column))
                    sb.Append(" NOT NULL");
            }
            // The primary key is declared only when Covers accepts the transferred columns;
            // otherwise the table is created without one.
            if (table.PrimaryKey != null && Covers(columns, GetIndexColumns(table.PrimaryKey)))
            {
                sb.Append(", CONSTRAINT ").Append(SqlText.Quote(table.PrimaryKey.Name)).Append(" PRIMARY KEY (");
                // Passing false leaves ASC and DESC out of the key's column list.
                sb.Append(Names(GetIndexColumns(table.PrimaryKey), false)).Append(")");
            }
            Exec(sb.Append(")").ToString());
        }

        internal override void ClearTable(string strTable)
        {
            Exec("DELETE FROM " + SqlText.Quote(strTable));
        }

        internal override void BeginRows(DbTable table, List<DbColumn> columns)
        {
            // IDENTITY_INSERT is turned on only when the target uses it and at least one
            // transferred column is an identity column, so the source's identity values can be
            // inserted.
            if (UsesIdentityInsert && columns.Exists(delegate(DbColumn c) { return c.IsIdentity; }))
            {
                Exec("SET IDENTITY_INSERT " + SqlText.Quote(table.Name) + " ON");
                m_strIdentityTable = table.Name;
            }

            // The transaction starts after the SET statement, so that statement runs outside it.
            SqlCeDatabase dbSqlCe = m_database as SqlCeDatabase;
            if (dbSqlCe != null)
                m_transaction = dbSqlCe.BeginTransaction();
            else
                m_nTransaction = ((OleDbDatabase)m_database).BeginTransaction();

            StringBuilder sb = new StringBuilder("INSERT INTO ").Append(SqlText.Quote(table.Name)).Append(" (");
            StringBuilder sbValues = new StringBuilder();
            for (int i = 0; i < columns.Count; i++)
            {
                sb.Append(i > 0 ? ", " : "").Append(SqlText.Quote(columns[i].Name));
                sbValues.Append(i > 0 ? ", ?" : "?");
            }
            // For columns A and B this gives INSERT INTO t (A, B) VALUES (?, ?), with each name
            // passed through SqlText.Quote.
            m_strInsert = sb.Append(") VALUES (").Append(sbValues).Append(")").ToString();
            Command = m_strInsert;
        }

        internal override void AddRow(object[] values)
        {
            // The values must follow the order and count of the columns given to BeginRows.
            Run(m_strInsert, values);
        }

        internal override void EndRows()
        {
            if (m_transaction != null)
            {
                m_transaction.Commit();
                m_transaction = null;
            }
            else
            {
                ((OleDbDatabase)m_database).Commit(m_nTransaction);
            }

            // IDENTITY_INSERT is turned off only after the commit. The field is cleared before
            // Exec, so if the OFF statement throws, a later EndRows will not issue it again.
            if (m_strIdentityTable != null)
            {
                string strTable = m_strIdentityTable;
                m_strIdentityTable = null;
                Exec("SET IDENTITY_INSERT " + SqlText.Quote(strTable) + " OFF");
            }
        }

        internal override void CreateIndex(DbTable table, DbIndex index)
        {
            // Plain indexes list each column with ASC or DESC; a unique constraint lists the names
            // alone.
            string strColumns = Names(GetIndexColumns(index), !IsUniqueConstraint(index));
            if (IsUniqueConstraint(index))
            {
                Exec("ALTER TABLE " + SqlText.Quote(table.Name) + " ADD CONSTRAINT " + SqlText.Quote(index.Name) + " UNIQUE (" + strColumns + ")");
            }
            else
            {
                Exec((IsUnique(index) ? "CREATE UNIQUE INDEX " : "CREATE INDEX ") + SqlText.Quote(index.Name) + " ON " +
                    SqlText.Quote(table.Name) + " (" + strColumns + ")");
            }
        }

        internal override void CreateForeignKey(DbForeignKey fk)
        {
            StringBuilder sb = new StringBuilder("ALTER TABLE ").Append(SqlText.Quote(fk.Table.Name));
            sb.Append(" ADD CONSTRAINT ").Append(SqlText.Quote(fk.Name)).Append(" FOREIGN KEY (").Append(Names(GetColumns(fk)));
            sb.Append(") REFERENCES ").Append(SqlText.Quote(fk.RefTable.Name)).Append(" (").Append(Names(GetRefColumns(fk))).Append(")");
            // A NoAction rule adds no clause and leaves the database's default in place.
            if (fk.UpdateRule != DbForeignKeyRule.NoAction)
                sb.Append(" ON UPDATE ").Append(DbForeignKey.RuleToString(fk.UpdateRule));
            if (fk.DeleteRule != DbForeignKeyRule.NoAction)
                sb.Append(" ON DELETE ").Append(DbForeignKey.RuleToString(fk.DeleteRule));
            Exec(sb.ToString());
        }

        private static string Names(List<SqlCeIndexColumn> columns, bool bOrder)
        {
            List<string> names = columns.ConvertAll(delegate(SqlCeIndexColumn c)
            {
                // For a descending column this gives its quoted name followed by " DESC"; with
                // bOrder false only the quoted name is returned.
                return SqlText.Quote(c.Name) + (bOrder ? (c.Collation == SqlCeIndexCollation.Descending ? " DESC" : " ASC") : "");
            });
            return string.Join(", ", names.ToArray());
        }

        private static string Names(List<DbColumn> columns)
        {
            return string.Join(", ", columns.ConvertAll(delegate(DbColumn c) { return SqlText.Quote(c.Name); }).ToArray());
        }
    }
}
