using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

using Dallerex.Data.SqlCe.Core;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace Dallerex.Data.Design
{
    /// <summary>
    /// Writes SQL scripts for one table into a new query window of its database. The INSERT,
    /// UPDATE and DELETE templates take their values as ? parameters, which the query window asks
    /// for when the script runs.
    /// </summary>
    public class TableScriptGenerator
    {
        private DbTable m_table;

        public TableScriptGenerator(DbTable table)
        {
            m_table = table;
        }

        /// <summary>
        /// The table, then its primary key, unique constraints, indexes and foreign keys, in the
        /// order the database script uses.
        /// </summary>
        public void ScriptCreate(ConsoleForm mainForm, DatabaseProperties dbProps)
        {
            LoadSchema();
            StringBuilder sb = new StringBuilder();
            AppendStatement(sb, m_table.CreateCommand);

            SqlCeIndex pk = m_table.PrimaryKey as SqlCeIndex;
            if (pk != null)
                AppendStatement(sb, pk.CreateCommand);
            foreach (SqlCeIndex idx in m_table.UniqueConstraints)
            {
                if (!idx.IsPrimaryKey)
                    AppendStatement(sb, idx.CreateCommand);
            }
            foreach (SqlCeIndex idx in m_table.Indexes)
            {
                if (!idx.IsPrimaryKey)
                    AppendStatement(sb, idx.CreateCommand);
            }
            foreach (DbForeignKey fk in m_table.ForeignKeys)
                AppendStatement(sb, fk.CreateCommand);

            ShowScript(mainForm, dbProps, "Create: ", sb.ToString());
        }

        /// <summary>
        /// The table's foreign keys are dropped before the table.
        /// </summary>
        public void ScriptDrop(ConsoleForm mainForm, DatabaseProperties dbProps)
        {
            LoadSchema();
            StringBuilder sb = new StringBuilder();
            foreach (DbForeignKey fk in m_table.ForeignKeys)
                AppendStatement(sb, fk.DropCommand);
            AppendStatement(sb, m_table.DropCommand);

            ShowScript(mainForm, dbProps, "Drop: ", sb.ToString());
        }

        public void ScriptSelect(ConsoleForm mainForm, DatabaseProperties dbProps)
        {
            LoadSchema();
            StringBuilder sb = new StringBuilder("SELECT ");
            sb.Append(ColumnList(AllColumns()));
            sb.Append("\r\nFROM ").Append(m_table.GetSqlTableName());
            AppendStatement(sb, null);

            ShowScript(mainForm, dbProps, "Select: ", sb.ToString());
        }

        /// <summary>
        /// IDENTITY columns are left out: the database gives their values.
        /// </summary>
        public void ScriptInsert(ConsoleForm mainForm, DatabaseProperties dbProps)
        {
            LoadSchema();
            List<DbColumn> columns = ValueColumns();
            StringBuilder sb = new StringBuilder("INSERT INTO ");
            sb.Append(m_table.GetSqlTableName());
            sb.Append(" (").Append(ColumnList(columns)).Append(")\r\nVALUES (");
            for (int i = 0; i < columns.Count; i++)
                sb.Append(i > 0 ? ", ?" : "?");
            sb.Append(")");
            AppendStatement(sb, null);

            ShowScript(mainForm, dbProps, "Insert: ", sb.ToString());
        }

        /// <summary>
        /// Sets every column but the primary key and IDENTITY columns, for the row that the key
        /// names.
        /// </summary>
        public void ScriptUpdate(ConsoleForm mainForm, DatabaseProperties dbProps)
        {
            LoadSchema();
            List<DbColumn> keys = m_table.Columns.FindAll(delegate(DbColumn col) { return col.IsKey; });
            List<DbColumn> columns = ValueColumns();
            StringBuilder sb = new StringBuilder("UPDATE ");
            sb.Append(m_table.GetSqlTableName()).Append("\r\nSET ");
            bool bFirst = true;
            foreach (DbColumn col in columns)
            {
                if (keys.Contains(col))
                    continue;
                if (!bFirst)
                    sb.Append(", ");
                sb.Append(col.GetSqlColumnName()).Append(" = ?");
                bFirst = false;
            }
            AppendWhere(sb);
            AppendStatement(sb, null);

            ShowScript(mainForm, dbProps, "Update: ", sb.ToString());
        }

        public void ScriptDelete(ConsoleForm mainForm, DatabaseProperties dbProps)
        {
            LoadSchema();
            StringBuilder sb = new StringBuilder("DELETE FROM ");
            sb.Append(m_table.GetSqlTableName());
            AppendWhere(sb);
            AppendStatement(sb, null);

            ShowScript(mainForm, dbProps, "Delete: ", sb.ToString());
        }

        /// <summary>
        /// One INSERT with literal values for each row of the table. IDENTITY values are kept,
        /// so rows that refer to them by foreign key still match.
        /// </summary>
        public void ScriptInsertData(ConsoleForm mainForm, DatabaseProperties dbProps, TableProperties tableProps)
        {
            LoadSchema();
            List<DbColumn> columns = AllColumns();
            string strColumns = ColumnList(columns);
            bool bIdentity = columns.Count > ValueColumns().Count;

            DataTable data;
            SqlCeCmd2 cmd = new SqlCeCmd2(dbProps.Database,
                "SELECT " + strColumns + " FROM " + m_table.GetSqlTableName());
            try
            {
                SqlCeRowset rowset = cmd.ExecuteQuery();
                data = rowset.BuildDataTable(tableProps.Name);
                rowset.LoadDataTable(data);
                rowset.Dispose();
            }
            finally
            {
                cmd.Dispose();
            }

            StringBuilder sb = new StringBuilder();
            if (bIdentity)
                AppendStatement(sb, "SET IDENTITY_INSERT " + m_table.GetSqlTableName() + " ON");
            foreach (DataRow row in data.Rows)
            {
                sb.Append("INSERT INTO ").Append(m_table.GetSqlTableName());
                sb.Append(" (").Append(strColumns).Append(") VALUES (");
                for (int i = 0; i < columns.Count; i++)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(ToLiteral(row[i]));
                }
                sb.Append(")");
                AppendStatement(sb, null);
            }
            if (bIdentity)
                AppendStatement(sb, "SET IDENTITY_INSERT " + m_table.GetSqlTableName() + " OFF");

            ShowScript(mainForm, dbProps, "Data: ", sb.ToString());
        }

        /// <summary>
        /// A value as an SQL literal: strings in N'' with quotes doubled, dates in ISO form,
        /// binaries in hexadecimal, numbers in the invariant culture.
        /// </summary>
        static string ToLiteral(object value)
        {
            if (value == null || value is DBNull)
                return "NULL";
            if (value is string)
                return "N'" + ((string)value).Replace("'", "''") + "'";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            if (value is Guid)
                return "'" + value.ToString() + "'";
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is byte[])
                return "0x" + BitConverter.ToString((byte[])value).Replace("-", "");
            if (value is double)
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float)
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        void LoadSchema()
        {
            // Columns are read on demand, as the database script does.
            if (m_table.Columns.Count == 0)
                m_table.LoadSchema();
        }

        List<DbColumn> AllColumns()
        {
            return new List<DbColumn>(m_table.Columns);
        }

        List<DbColumn> ValueColumns()
        {
            return m_table.Columns.FindAll(delegate(DbColumn col) { return !col.IsIdentity; });
        }

        static string ColumnList(List<DbColumn> columns)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DbColumn col in columns)
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(col.GetSqlColumnName());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Names the row by its primary key; a table without one is matched on all its columns.
        /// </summary>
        void AppendWhere(StringBuilder sb)
        {
            List<DbColumn> keys = m_table.Columns.FindAll(delegate(DbColumn col) { return col.IsKey; });
            if (keys.Count == 0)
                keys = AllColumns();
            sb.Append("\r\nWHERE ");
            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0)
                    sb.Append(" AND ");
                sb.Append(keys[i].GetSqlColumnName()).Append(" = ?");
            }
        }

        /// <summary>
        /// Ends a statement the way the query window splits a batch: at a semicolon.
        /// </summary>
        static void AppendStatement(StringBuilder sb, string strStatement)
        {
            sb.Append(strStatement);
            sb.Append(";\r\n\r\n");
        }

        void ShowScript(ConsoleForm mainForm, DatabaseProperties dbProps, string strTitle, string strScript)
        {
            QueryForm form = new QueryForm(mainForm, dbProps);
            form.TabText = strTitle + m_table.Name;
            form.Text = strTitle + m_table.Name;
            form.EditorText = strScript;

            if (mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
            {
                form.MdiParent = mainForm;
                form.Show();
            }
            else
            {
                form.Show(mainForm.DockPanel);
            }
        }
    }
}
