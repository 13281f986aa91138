using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dallerex.Data.OleDb;
using Dallerex.Data.SqlCe.Core;

namespace Dallerex.Data.Transfer
{
    /// <summary>
    /// The target of a transfer (DbTransfer): where the tables are created and the rows go. It
    /// also reads the schema of the sources, SQL Compact and OLE DB tables alike.
    /// </summary>
    internal abstract class DataPort
    {
        private string m_strCommand = "";

        /// <summary>
        /// The statement (or step) the target ran last, which an error names.
        /// </summary>
        internal string Command
        {
            get { return m_strCommand; }
            set { m_strCommand = value; }
        }

        internal abstract bool HasTable(string strTable);

        /// <summary>
        /// Creates a table of the columns given, with its primary key when they hold it.
        /// </summary>
        internal abstract void CreateTable(DbTable table, List<DbColumn> columns);

        internal abstract void ClearTable(string strTable);

        /// <summary>
        /// Starts the rows of a table; AddRow takes the values of the columns given, in order.
        /// </summary>
        internal abstract void BeginRows(DbTable table, List<DbColumn> columns);

        internal abstract void AddRow(object[] values);

        internal abstract void EndRows();

        /// <summary>
        /// Creates an index or a unique constraint (not the primary key).
        /// </summary>
        internal abstract void CreateIndex(DbTable table, DbIndex index);

        internal abstract void CreateForeignKey(DbForeignKey fk);

        /// <summary>
        /// Ends the transfer, whether it went through or not.
        /// </summary>
        internal virtual void Close()
        {
        }

        #region The schema of the sources

        internal static bool IsNullable(DbColumn column)
        {
            SqlCeColumn ce = column as SqlCeColumn;
            return ce != null ? ce.IsNullable : ((OleDbColumn)column).IsNullable;
        }

        internal static int Precision(DbColumn column)
        {
            SqlCeColumn ce = column as SqlCeColumn;
            return ce != null ? ce.Precision : ((OleDbColumn)column).Precision;
        }

        internal static int Scale(DbColumn column)
        {
            SqlCeColumn ce = column as SqlCeColumn;
            return ce != null ? ce.Scale : ((OleDbColumn)column).Scale;
        }

        internal static int Seed(DbColumn column)
        {
            SqlCeColumn ce = column as SqlCeColumn;
            return ce != null ? ce.Seed : ((OleDbColumn)column).Seed;
        }

        internal static int Increment(DbColumn column)
        {
            SqlCeColumn ce = column as SqlCeColumn;
            return ce != null ? ce.Increment : ((OleDbColumn)column).Increment;
        }

        /// <summary>
        /// The indexes of a table, its primary key and unique constraints among them.
        /// </summary>
        internal static List<DbIndex> GetIndexes(DbTable table)
        {
            List<DbIndex> indexes = new List<DbIndex>(table.Indexes);
            indexes.AddRange(table.UniqueConstraints);
            return indexes;
        }

        internal static bool IsPrimaryKey(DbIndex index)
        {
            SqlCeIndex ce = index as SqlCeIndex;
            return ce != null ? ce.IsPrimaryKey : ((OleDbIndex)index).IsPrimaryKey;
        }

        internal static bool IsUnique(DbIndex index)
        {
            SqlCeIndex ce = index as SqlCeIndex;
            return ce != null ? ce.IsUnique : ((OleDbIndex)index).IsUnique;
        }

        internal static bool IsUniqueConstraint(DbIndex index)
        {
            SqlCeIndex ce = index as SqlCeIndex;
            return ce != null && ce.IsUniqueConstraint;
        }

        internal static List<SqlCeIndexColumn> GetIndexColumns(DbIndex index)
        {
            SqlCeIndex ce = index as SqlCeIndex;
            return ce != null ? ce.Columns : ((OleDbIndex)index).Columns;
        }

        internal static List<DbColumn> GetColumns(DbForeignKey fk)
        {
            SqlCeForeignKey ce = fk as SqlCeForeignKey;
            return ce != null ? ce.Columns : ((OleDbForeignKey)fk).Columns;
        }

        internal static List<DbColumn> GetRefColumns(DbForeignKey fk)
        {
            SqlCeForeignKey ce = fk as SqlCeForeignKey;
            return ce != null ? ce.RefColumns : ((OleDbForeignKey)fk).RefColumns;
        }

        /// <summary>
        /// True when every key column is one of the columns.
        /// </summary>
        internal static bool Covers(List<DbColumn> columns, IEnumerable<DbSchemaItem> keys)
        {
            foreach (DbSchemaItem key in keys)
            {
                if (!columns.Exists(delegate(DbColumn c) { return string.Equals(c.Name, key.Name, StringComparison.OrdinalIgnoreCase); }))
                    return false;
            }
            return true;
        }

        #endregion
    }
}

namespace Dallerex.Text
{
    /// <summary>
    /// Pieces of SQL text: bracketed names and default expressions in the dialects.
    /// </summary>
    internal static class SqlText
    {
        internal static string Quote(string strName)
        {
            return "[" + strName.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// A default as SQL Compact writes it: without the parentheses SQL Server puts around it,
        /// and with SQL Compact's functions for Access's Now(), Date() and GenGUID().
        /// </summary>
        internal static string CeDefault(string strDefault)
        {
            string s = strDefault.Trim();
            while (s.Length > 1 && s[0] == '(' && Closing(s) == s.Length - 1)
            {
                s = s.Substring(1, s.Length - 2).Trim();
            }
            s = Regex.Replace(s, @"\b(?:Now|Date)\s*\(\s*\)", "getdate()", RegexOptions.IgnoreCase);
            return Regex.Replace(s, @"\bGenGUID\s*\(\s*\)", "newid()", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// A SQL Compact default as Access writes it.
        /// </summary>
        internal static string JetDefault(string strDefault)
        {
            string s = Regex.Replace(CeDefault(strDefault), @"\bgetdate\s*\(\s*\)", "Now()", RegexOptions.IgnoreCase);
            return Regex.Replace(s, @"\bnewid\s*\(\s*\)", "GenGUID()", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The index of the parenthesis that closes the one s begins with, -1 when none does.
        /// </summary>
        private static int Closing(string s)
        {
            int nDepth = 0;
            bool bString = false;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'')
                    bString = !bString;
                else if (!bString && s[i] == '(')
                    nDepth++;
                else if (!bString && s[i] == ')' && --nDepth == 0)
                    return i;
            }
            return -1;
        }
    }
}
