/*
 * Exports a SQL Compact database to an XML file that holds a DataSet together with its schema.
 * XmlExport passes the source and a new XmlPort to the inherited Transfer, and its two events add
 * handlers to and remove them from the base's progress delegates. XmlPort builds the DataSet in
 * memory as the transfer calls it: tables and columns, rows loaded between BeginRows and EndRows,
 * unique constraints and relations. The file is written only in Close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Transfer;

namespace Dallerex.Data.Xml
{
    /// <summary>
    /// Writes a SQL Compact database as an ADO.NET DataSet XML file with its schema: tables,
    /// columns, primary keys, unique constraints and relations, then the rows.
    /// </summary>
    public class XmlExport : DbTransfer
    {
        private SqlCeDatabase m_source;

        public XmlExport(SqlCeDatabase source)
        {
            m_source = source;
        }

        public event DataTransferEventHandler ExportProgress
        {
            add { m_progress += value; }
            remove { m_progress -= value; }
        }

        public event RowTransferEventHandler RowExported
        {
            add { m_rowProgress += value; }
            remove { m_rowProgress -= value; }
        }

        public void ExportTo(string strFileName)
        {
            // The file is created or overwritten only when the transfer calls the port's Close.
            Transfer(m_source, new XmlPort(strFileName));
        }
    }

    /// <summary>
    /// A DataSet that is written to its file when the transfer ends.
    /// </summary>
    internal class XmlPort : DataPort
    {
        private string m_strFileName;
        /// <summary>
        /// The DataSet's name becomes the root element of the XML that is written.
        /// </summary>
        private DataSet m_dataSet = new DataSet("DataSet");
        /// <summary>
        /// The table loaded between BeginRows and EndRows.
        /// </summary>
        private DataTable m_rows;

        internal XmlPort(string strFileName)
        {
            m_strFileName = strFileName;
        }

        internal override bool HasTable(string strTable)
        {
            return m_dataSet.Tables.Contains(strTable);
        }

        internal override void CreateTable(DbTable table, List<DbColumn> columns)
        {
            Command = "DataTable " + table.Name;
            DataTable dataTable = m_dataSet.Tables.Add(table.Name);
            foreach (DbColumn column in columns)
            {
                DataColumn dataColumn = dataTable.Columns.Add(column.Name, column.Type.NetType);
                dataColumn.AllowDBNull = IsNullable(column);
                // MaxLength is set only for string types that take one argument, so a column with
                // Size 50 gets MaxLength 50.
                if (column.Type.NetType == typeof(string) && column.Type.NumArgs == 1)
                    dataColumn.MaxLength = column.Size;
                if (column.IsIdentity)
                {
                    dataColumn.AutoIncrement = true;
                    dataColumn.AutoIncrementSeed = Seed(column);
                    dataColumn.AutoIncrementStep = Increment(column);
                }
            }
            // The three-argument Constraints.Add with true makes this a primary key constraint,
            // which LoadDataRow in AddRow matches rows against.
            if (table.PrimaryKey != null && Covers(columns, GetIndexColumns(table.PrimaryKey)))
                dataTable.Constraints.Add(table.PrimaryKey.Name, Columns(dataTable, GetIndexColumns(table.PrimaryKey)), true);
        }

        /// <summary>
        /// Not reached: the file is new, so no table exists before the transfer creates it.
        /// </summary>
        internal override void ClearTable(string strTable)
        {
            m_dataSet.Tables[strTable].Rows.Clear();
        }

        internal override void BeginRows(DbTable table, List<DbColumn> columns)
        {
            Command = "Rows of " + table.Name;
            // The table must already have been made by CreateTable; otherwise this is null and the
            // next call throws.
            m_rows = m_dataSet.Tables[table.Name];
            // Notifications, index upkeep and constraint checks are suspended until EndLoadData,
            // which checks the constraints again and throws ConstraintException when a loaded row
            // breaks one.
            m_rows.BeginLoadData();
        }

        internal override void AddRow(object[] values)
        {
            // Values go to the columns in order, and with true each row is accepted as unchanged.
            // When a primary key exists, a row whose key matches an existing row updates that row
            // instead of adding a new one.
            m_rows.LoadDataRow(values, true);
        }

        internal override void EndRows()
        {
            m_rows.EndLoadData();
        }

        internal override void CreateIndex(DbTable table, DbIndex index)
        {
            // Indexes that are not unique have no DataSet form, so they are skipped.
            if (!IsUnique(index))
                return;
            Command = "Unique constraint " + index.Name;
            DataTable dataTable = m_dataSet.Tables[table.Name];
            dataTable.Constraints.Add(new UniqueConstraint(index.Name, Columns(dataTable, GetIndexColumns(index))));
        }

        internal override void CreateForeignKey(DbForeignKey fk)
        {
            Command = "Relation " + fk.Name;
            DataTable child = m_dataSet.Tables[fk.Table.Name];
            DataTable parent = m_dataSet.Tables[fk.RefTable.Name];
            // Adding the relation also creates its ForeignKeyConstraint, which is what the next
            // two lines set. Both tables must already exist.
            DataRelation relation = m_dataSet.Relations.Add(fk.Name, Columns(parent, GetRefColumns(fk)), Columns(child, GetColumns(fk)));
            relation.ChildKeyConstraint.UpdateRule = Rule(fk.UpdateRule);
            relation.ChildKeyConstraint.DeleteRule = Rule(fk.DeleteRule);
        }

        internal override void Close()
        {
            // WriteSchema puts the XSD schema inline ahead of the rows.
            m_dataSet.WriteXml(m_strFileName, XmlWriteMode.WriteSchema);
        }

        private static Rule Rule(DbForeignKeyRule rule)
        {
            switch (rule)
            {
                case DbForeignKeyRule.Cascade: return System.Data.Rule.Cascade;
                case DbForeignKeyRule.SetNull: return System.Data.Rule.SetNull;
                case DbForeignKeyRule.SetDefault: return System.Data.Rule.SetDefault;
                // NoAction and any value not listed above map to Rule.None.
                default: return System.Data.Rule.None;
            }
        }

        private static DataColumn[] Columns(DataTable table, List<SqlCeIndexColumn> columns)
        {
            // Columns are found by name; a name missing from the table yields a null entry.
            return columns.ConvertAll(delegate(SqlCeIndexColumn c) { return table.Columns[c.Name]; }).ToArray();
        }

        private static DataColumn[] Columns(DataTable table, List<DbColumn> columns)
        {
            return columns.ConvertAll(delegate(DbColumn c) { return table.Columns[c.Name]; }).ToArray();
        }
    }
}
