/*
 * The form builds its whole comparison in the constructor. The matched pairs select the same
 * columns, in pair order, from both tables, so column i of both loaded tables belongs to pair i.
 * Compare then picks the pairing columns, indexes the target rows by RowKey, walks the source rows
 * against that index and lists what is left as target-only. ValueText is the one conversion used
 * for keys, equality and display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
    /// <summary>
    /// Lists the rows that differ between a table and the target table chosen in TableDiffWizard,
    /// over the columns the wizard matched. Rows are paired on the source table's primary key when
    /// all its columns are matched, and then a pair with other values is shown as changed; without
    /// such a key, rows are paired on all matched columns, so a row is either equal or missing.
    /// </summary>
    public partial class TableDiffForm : ConsoleDockContent
    {
        public TableDiffForm(ConsoleForm mainForm, TableProperties tableProps, TableDiffSpec diffSpec, SqlCeDatabase tgtDb)
        {
            InitializeComponent();

            this.TabPageContextMenuStrip = this.menuTab;
            TabText = this.Text = "Compare: " + diffSpec.Table.Source + " - " + diffSpec.Table.Target;

            // A pair counts as matched only when the wizard gave it a non-empty target column
            // name; unmatched pairs are neither loaded nor compared.
            List<DiffPair> pairs = diffSpec.TableColumns.FindAll(delegate(DiffPair p) { return p.Target.Length > 0; });
            if (pairs.Count == 0)
            {
                lblSummary.Text = "No columns are matched.";
                return;
            }

            // Source rows come from the explored table's database, target rows from tgtDb.
            DataTable source = LoadRows(tableProps.DatabaseProperties.Database, diffSpec.Table.Source, pairs, true);
            DataTable target = LoadRows(tgtDb, diffSpec.Table.Target, pairs, false);
            Compare(tableProps.Table, pairs, source, target);
        }

        static string QuoteName(string strName)
        {
            // Brackets the name and doubles any closing bracket inside it, so a]b becomes [a]]b].
            return "[" + strName.Replace("]", "]]") + "]";
        }

        static DataTable LoadRows(SqlCeDatabase db, string strTable, List<DiffPair> pairs, bool bSource)
        {
            StringBuilder sb = new StringBuilder("SELECT ");
            for (int i = 0; i < pairs.Count; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                // Columns are selected in pair order on both sides, which lets later code compare
                // column i of a source row with column i of a target row.
                sb.Append(QuoteName(bSource ? pairs[i].Source : pairs[i].Target));
            }
            sb.Append(" FROM ").Append(QuoteName(strTable));

            SqlCeCmd2 cmd = new SqlCeCmd2(db, sb.ToString());
            try
            {
                SqlCeRowset rowset = cmd.ExecuteQuery();
                DataTable table = rowset.BuildDataTable(bSource ? "Source" : "Target");
                rowset.LoadDataTable(table);
                rowset.Dispose();
                return table;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// A value as compared and shown: numbers in the invariant culture whatever their type,
        /// dates to the tick, binaries in hexadecimal; null for NULL.
        /// </summary>
        static string ValueText(object value)
        {
            if (value is DBNull)
                return null;
            if (value is byte[])
                return "0x" + BitConverter.ToString((byte[])value).Replace("-", "");
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
            // The round-trip format R keeps every digit a double or float needs, so values that
            // differ only in their last bits do not compare equal.
            if (value is double)
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float)
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static string RowKey(DataRow row, List<int> keyColumns)
        {
            StringBuilder sb = new StringBuilder();
            foreach (int i in keyColumns)
            {
                string strValue = ValueText(row[i]);
                // NULL and each value are told apart by a mark no text value starts with.
                sb.Append(strValue == null ? "\u0001" : "\u0002" + strValue).Append('\u0000');
            }
            return sb.ToString();
        }

        static bool RowsEqual(DataRow src, DataRow tgt)
        {
            // Every loaded column is compared, key columns included, through the same text the
            // grid shows.
            for (int i = 0; i < src.Table.Columns.Count; i++)
            {
                if (ValueText(src[i]) != ValueText(tgt[i]))
                    return false;
            }
            return true;
        }

        void Compare(DbTable table, List<DiffPair> pairs, DataTable source, DataTable target)
        {
            // The primary key pairs rows only when each of its columns is matched.
            List<int> keyColumns = new List<int>();
            // nKeyCount counts the key columns of the whole table; keyColumns collects indexes
            // into pairs, which are also the column indexes of the loaded rows.
            int nKeyCount = 0;
            foreach (DbColumn col in table.Columns)
            {
                if (col.IsKey)
                    nKeyCount++;
            }
            for (int i = 0; i < pairs.Count; i++)
            {
                if (table.Columns[pairs[i].Source].IsKey)
                    keyColumns.Add(i);
            }
            // With a key of Id and Line where only Id is matched, 1 is less than 2, so every
            // matched column becomes the pairing key and no row can show as changed.
            if (nKeyCount == 0 || keyColumns.Count < nKeyCount)
            {
                keyColumns.Clear();
                for (int i = 0; i < pairs.Count; i++)
                    keyColumns.Add(i);
            }

            gridDiff.Columns.Add("colDifference", "Difference");
            foreach (DiffPair pair in pairs)
            {
                // Column names follow the grid count, col1, col2 and so on, after the Difference
                // column; the header shows both names only when they differ.
                gridDiff.Columns.Add("col" + gridDiff.Columns.Count,
                    pair.Source == pair.Target ? pair.Source : pair.Source + " / " + pair.Target);
            }

            // Target rows with the same key share a queue in table order, so duplicate keys are
            // paired one by one.
            Dictionary<string, Queue<DataRow>> targetRows = new Dictionary<string, Queue<DataRow>>();
            foreach (DataRow row in target.Rows)
            {
                string strKey = RowKey(row, keyColumns);
                if (!targetRows.ContainsKey(strKey))
                    targetRows.Add(strKey, new Queue<DataRow>());
                targetRows[strKey].Enqueue(row);
            }

            int nSourceOnly = 0, nTargetOnly = 0, nChanged = 0;
            foreach (DataRow row in source.Rows)
            {
                Queue<DataRow> matches;
                // An empty queue means the key's target rows are used up: two source rows and one
                // target row with key 5 leave the second source row only in source.
                if (!targetRows.TryGetValue(RowKey(row, keyColumns), out matches) || matches.Count == 0)
                {
                    AddRow("Only in source", row);
                    nSourceOnly++;
                    continue;
                }

                DataRow match = matches.Dequeue();
                // A changed pair adds two grid rows but counts once in nChanged.
                if (!RowsEqual(row, match))
                {
                    AddRow("Changed: source", row);
                    AddRow("Changed: target", match);
                    nChanged++;
                }
            }

            // Whatever no source row dequeued is still in the queues and is listed here, after all
            // source rows.
            foreach (Queue<DataRow> rest in targetRows.Values)
            {
                foreach (DataRow row in rest)
                {
                    AddRow("Only in target", row);
                    nTargetOnly++;
                }
            }

            lblSummary.Text = string.Format("{0} rows only in source, {1} only in target, {2} changed.",
                nSourceOnly, nTargetOnly, nChanged);
        }

        /// <summary>
        /// NULL is left as an empty cell, which the grid shows as "NULL".
        /// </summary>
        void AddRow(string strDifference, DataRow row)
        {
            // The first cell holds the difference label, so column i of the row goes to cell i +
            // 1.
            object[] values = new object[row.Table.Columns.Count + 1];
            values[0] = strDifference;
            for (int i = 0; i < row.Table.Columns.Count; i++)
                values[i + 1] = ValueText(row[i]);
            gridDiff.Rows.Add(values);
        }

        private void menuTabClose_Click(object sender, EventArgs e)
        {
            CloseThis();
        }

        private void menuTabCloseAllButThis_Click(object sender, EventArgs e)
        {
            CloseAllButThis();
        }
    }
}
