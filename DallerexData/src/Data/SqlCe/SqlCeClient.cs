/*
 * Wraps an open SqlCeDatabase in ADO.NET-style objects and derives write-back statements for the
 * rows of a SELECT. Each command execution compiles or runs its text through a new SqlCeCmd2,
 * which is disposed at once. The command builder reads the adapter's SELECT columns once, caches
 * them, and emits INSERT, UPDATE and DELETE text with positional "?" parameters. Each parameter is
 * bound to a row column's Current or Original value, and the parameters are added in the same
 * order as the placeholders, which positional binding relies on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Dallerex.Data.SqlCe.Core;

namespace Dallerex.Data.SqlCe
{
    /// <summary>
    /// ADO.NET-style connection over an open SqlCeDatabase.
    /// </summary>
    public class SqlCeConnection
    {
        private SqlCeDatabase m_database;

        public SqlCeConnection(SqlCeDatabase database)
        {
            m_database = database;
        }

        internal SqlCeDatabase Database
        {
            get { return m_database; }
        }
    }

    /// <summary>
    /// A statement with parameters taken from a data row, as the command builder makes them.
    /// </summary>
    public class SqlCeCommand
    {
        private SqlCeConnection m_connection;
        private string m_strCommandText;
        /// <summary>
        /// Created with the command and filled by the caller or the builder; ExecuteNonQuery copies
        /// it into a fresh SqlCeCmd2 on every call.
        /// </summary>
        private SqlCeParameterCollection m_parameters = new SqlCeParameterCollection();

        internal SqlCeCommand(string strCommandText, SqlCeConnection connection)
        {
            m_strCommandText = strCommandText;
            m_connection = connection;
        }

        public string CommandText
        {
            get { return m_strCommandText; }
            internal set { m_strCommandText = value; }
        }

        public SqlCeParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        /// <summary>
        /// Has the server compile the statement; an error throws.
        /// </summary>
        public void Prepare()
        {
            // The compiled statement is disposed with cmd, so this object keeps nothing;
            // ExecuteNonQuery compiles the text again.
            using (SqlCeCmd2 cmd = new SqlCeCmd2(m_connection.Database, m_strCommandText))
            {
                cmd.Validate();
            }
        }

        public int ExecuteNonQuery()
        {
            using (SqlCeCmd2 cmd = new SqlCeCmd2(m_connection.Database, m_strCommandText))
            {
                cmd.Parameters.AddRange(m_parameters);
                return cmd.Execute();
            }
        }
    }

    /// <summary>
    /// Holds the SELECT whose rows a command builder writes back.
    /// </summary>
    public class SqlCeDataAdapter
    {
        private string m_strSelect;
        private SqlCeConnection m_connection;

        public SqlCeDataAdapter(string strSelect, SqlCeConnection connection)
        {
            m_strSelect = strSelect;
            m_connection = connection;
        }

        internal string SelectCommandText
        {
            get { return m_strSelect; }
        }

        internal SqlCeConnection Connection
        {
            get { return m_connection; }
        }
    }

    /// <summary>
    /// Builds the INSERT, UPDATE and DELETE statements that write rows of the adapter's SELECT
    /// back to its table. The SELECT must read one base table; UPDATE and DELETE need its key.
    /// </summary>
    public class SqlCeCommandBuilder
    {
        private SqlCeDataAdapter m_adapter;
        /// <summary>
        /// Unless set to OverwriteChanges, the WHERE clause of UPDATE and DELETE also compares
        /// every non-long column.
        /// </summary>
        private ConflictOption m_conflictOption = ConflictOption.CompareAllSearchableValues;
        private string m_strQuotePrefix = "\"";
        private string m_strQuoteSuffix = "\"";
        /// <summary>
        /// Null until LoadSchema succeeds, so it doubles as the "schema loaded" flag; m_strTable is
        /// set together with it.
        /// </summary>
        private List<SqlCeColumn> m_columns;
        private string m_strTable;

        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
        {
            m_adapter = adapter;
        }

        /// <summary>
        /// OverwriteChanges finds the row by its key alone; the other options also compare the
        /// original values of the other columns, so a row changed meanwhile is not overwritten.
        /// </summary>
        public ConflictOption ConflictOption
        {
            get { return m_conflictOption; }
            set { m_conflictOption = value; }
        }

        public string QuotePrefix
        {
            get { return m_strQuotePrefix; }
            set { m_strQuotePrefix = value; }
        }

        public string QuoteSuffix
        {
            get { return m_strQuoteSuffix; }
            set { m_strQuoteSuffix = value; }
        }

        public SqlCeCommand GetInsertCommand()
        {
            LoadSchema();
            StringBuilder names = new StringBuilder();
            StringBuilder values = new StringBuilder();
            // The text is null until WithText, because the column list and the parameters are
            // built in the same pass.
            SqlCeCommand command = new SqlCeCommand(null, m_adapter.Connection);
            foreach (SqlCeColumn column in m_columns)
            {
                // Identity and timestamp values are given by the engine, so they get neither a
                // column name nor a parameter.
                if (column.IsIdentity || column.Type.SqlDbType == SqlDbType.Timestamp)
                    continue;
                if (names.Length > 0)
                {
                    names.Append(", ");
                    values.Append(", ");
                }
                names.Append(Quote(column.BaseColumn));
                values.Append("?");
                command.Parameters.Add(new SqlCeParameter(column, DataRowVersion.Current));
            }
            return WithText(command, "INSERT INTO " + Quote(m_strTable) + " (" + names + ") VALUES (" + values + ")");
        }

        public SqlCeCommand GetUpdateCommand()
        {
            LoadSchema();
            StringBuilder sets = new StringBuilder();
            SqlCeCommand command = new SqlCeCommand(null, m_adapter.Connection);
            foreach (SqlCeColumn column in m_columns)
            {
                // The key columns stay in SET unless they are identities, so a changed key is
                // written from the Current value while Where finds the row by the Original one.
                if (column.IsIdentity || column.Type.SqlDbType == SqlDbType.Timestamp)
                    continue;
                if (sets.Length > 0)
                    sets.Append(", ");
                sets.Append(Quote(column.BaseColumn)).Append(" = ?");
                command.Parameters.Add(new SqlCeParameter(column, DataRowVersion.Current));
            }
            // Concatenation evaluates left to right and sets is already built, so the WHERE
            // parameters follow the SET parameters, matching the order of the "?" marks.
            return WithText(command, "UPDATE " + Quote(m_strTable) + " SET " + sets + Where(command));
        }

        public SqlCeCommand GetDeleteCommand()
        {
            LoadSchema();
            SqlCeCommand command = new SqlCeCommand(null, m_adapter.Connection);
            return WithText(command, "DELETE FROM " + Quote(m_strTable) + Where(command));
        }

        private static SqlCeCommand WithText(SqlCeCommand command, string strText)
        {
            command.CommandText = strText;
            return command;
        }

        /// <summary>
        /// The WHERE clause that finds a row by its original values, its parameters added.
        /// </summary>
        private string Where(SqlCeCommand command)
        {
            // Example: key Id, nvarchar Name, a long Notes, default option gives: WHERE "Id" = ?
            // AND ((? IS NULL AND "Name" IS NULL) OR "Name" = ?), with parameters Id, Name, Name,
            // all Original; Notes is left out.
            StringBuilder where = new StringBuilder();
            bool bHasKey = false;
            foreach (SqlCeColumn column in m_columns)
            {
                // Collected over all columns, the skipped ones too, so the check below sees any
                // key the SELECT returns.
                bHasKey |= column.IsKey;
                if (!column.IsKey && (m_conflictOption == ConflictOption.OverwriteChanges || column.IsLong))
                    continue;
                where.Append(where.Length > 0 ? " AND " : " WHERE ");
                if (column.IsKey)
                {
                    where.Append(Quote(column.BaseColumn)).Append(" = ?");
                }
                else
                {
                    where.Append("((? IS NULL AND ").Append(Quote(column.BaseColumn)).Append(" IS NULL) OR ").Append(Quote(column.BaseColumn)).Append(" = ?)");
                    // The null-safe test has two "?" marks, so a non-key column gets this
                    // parameter plus the one added after the if, both with its Original value.
                    command.Parameters.Add(new SqlCeParameter(column, DataRowVersion.Original));
                }
                command.Parameters.Add(new SqlCeParameter(column, DataRowVersion.Original));
            }
            // Thrown after the clause is built, for DELETE as well as UPDATE; parameters already
            // added to command stay there.
            if (!bHasKey)
                throw new InvalidOperationException("The rows can't be written back: the query returns no key column of " + m_strTable + ".");
            return where.ToString();
        }

        private string Quote(string strName)
        {
            // Doubles each suffix inside the name; with the default quotes, a"b becomes "a""b".
            return m_strQuotePrefix + strName.Replace(m_strQuoteSuffix, m_strQuoteSuffix + m_strQuoteSuffix) + m_strQuoteSuffix;
        }

        /// <summary>
        /// Reads the SELECT's columns once: each must come from the same base table.
        /// </summary>
        private void LoadSchema()
        {
            // A failed load leaves m_columns null, so the next Get*Command call reads the schema
            // again.
            if (m_columns != null)
                return;

            List<SqlCeColumn> columns = new List<SqlCeColumn>();
            string strTable = null;
            using (SqlCeCmd2 cmd = new SqlCeCmd2(m_adapter.Connection.Database, m_adapter.SelectCommandText))
            {
                // The SELECT's parameters go as nulls: only its columns are read.
                cmd.GetParameterInfo();
                using (SqlCeRowset rowset = cmd.ExecuteQuery())
                {
                    foreach (SqlCeColumn column in rowset.Columns)
                    {
                        // Computed or constant columns have no base table or column and can't be
                        // written back, so they are skipped.
                        if (column.BaseTable.Length == 0 || column.BaseColumn.Length == 0)
                            continue;
                        // Table names compare case-insensitively; strTable keeps the spelling of
                        // the last accepted column.
                        if (strTable != null && !string.Equals(strTable, column.BaseTable, StringComparison.OrdinalIgnoreCase))
                            throw new InvalidOperationException("The rows can't be written back: the query reads more than one table.");
                        strTable = column.BaseTable;
                        columns.Add(column);
                    }
                }
            }
            // Reached when the rowset has no columns or every column was skipped.
            if (strTable == null)
                throw new InvalidOperationException("The rows can't be written back: the query reads no table column.");

            m_strTable = strTable;
            m_columns = columns;
        }
    }
}
