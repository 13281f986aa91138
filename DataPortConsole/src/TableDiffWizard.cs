/*
 * Walks the user through picking a target table to compare with a given source table and records
 * the result in a TableDiffSpec. The database page fills a tree of connections and their
 * databases, and selecting a database node stores it in m_tgtDbProps. The table page opens that
 * database and lists its tables, and the column page pairs each source column with a target
 * column. Each page is filled in its ShowFromNext handler, and Next stays disabled until the
 * current page has a valid selection, which lets later pages read listTables.SelectedItems[0]
 * without checking. Column matches are kept twice: in each source column's UserData and in the
 * DiffPair at the same list index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;

using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
    public partial class TableDiffWizard : Form
    {
        public TableDiffWizard(List<PipeConnection> connections, TableProperties tableProps)
        {
            InitializeComponent();

            m_connections = connections;
            m_tableProps = tableProps;
            // m_diffSpec is built by its field initializer, which runs before this body, so Table
            // already exists here; the target table name is filled in later on the column page.
            m_diffSpec.Table.Source = tableProps.Name;
        }

        public TableDiffSpec DiffSpec
        {
            get { return m_diffSpec; }
        }

        public SqlCeDatabase TargetDatabase
        {
            // m_tgtDbProps is set only when a database node is selected in treeDb_AfterSelect, and
            // is null before that or after a connection node is selected.
            get { return m_tgtDbProps.Database; }
        }

        private void PopulateTree()
        {
            // The tree is rebuilt from m_connections on every visit, so databases show whether
            // they are open at that moment.
            treeDb.Nodes.Clear();

            foreach (PipeConnection conn in m_connections)
            {
                TreeNode connNode = new TreeNode(conn.Name);

                // Image indexes follow the order of imlTreeDb: 0 to 2 are connection kinds, 3 is
                // an open database and 4 a closed one. A connection type not listed here keeps the
                // node's default image index.
                switch (conn.Pipe.ConnectionType)
                {
                    case PipeConnectionType.Active:
                        connNode.ImageIndex = 0;
                        connNode.SelectedImageIndex = 0;
                        break;

                    case PipeConnectionType.ActiveSync:
                        connNode.ImageIndex = 1;
                        connNode.SelectedImageIndex = 1;
                        break;

                    case PipeConnectionType.Tcp:
                        connNode.ImageIndex = 2;
                        connNode.SelectedImageIndex = 2;
                        break;
                }

                // The Tag type is how treeDb_AfterSelect tells a connection node from a database
                // node.
                connNode.Tag = conn;
                treeDb.Nodes.Add(connNode);

                for (int i = 0; i < conn.Databases.Count; i++)
                {
                    DatabaseProperties dbProps = conn.Databases[i];
                    TreeNode dbNode = new TreeNode(dbProps.GetDisplayName());

                    if(dbProps.Database.IsOpen)
                    {
                        dbNode.SelectedImageIndex = 3;
                        dbNode.ImageIndex = 3;
                    }
                    else
                    {
                        dbNode.SelectedImageIndex = 4;
                        dbNode.ImageIndex = 4;
                    }

                    dbNode.Tag = dbProps;
                    connNode.Nodes.Add(dbNode);
                }

                connNode.Expand();
            }
        }

        private void wpSelectDb_ShowFromNext(object sender, EventArgs e)
        {
            PopulateTree();

            // Next waits for a database node to be picked in treeDb_AfterSelect.
            wizard.NextEnabled = false;
        }

        private void treeDb_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = treeDb.SelectedNode;

            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                wizard.NextEnabled = true;

                // A database node is always added as a child of a connection node, so its parent's
                // Tag is the owning PipeConnection.
                m_tgtConnection = node.Parent.Tag as PipeConnection;
                m_tgtDbProps = node.Tag as DatabaseProperties;
            }
            else
            {
                wizard.NextEnabled = false;

                m_tgtConnection = null;
                m_tgtDbProps = null;
            }
        }

        /// <summary>
        /// Opens the chosen target database and lists its tables. If Open fails the list stays
        /// empty and Next stays disabled.
        /// </summary>
        private void wpSelectTable_ShowFromNext(object sender, EventArgs e)
        {
            SqlCeDatabase db = m_tgtDbProps.Database;
            listTables.Items.Clear();
            wizard.NextEnabled = false;

            if (db.Open())
            {
                db.LoadSchema();

                foreach (SqlCeTable table in db.Tables)
                {
                    ListViewItem item = new ListViewItem(table.Name);
                    // The comparison is case-insensitive against the source table's name. A table
                    // with the same name is shown in bold as the likely target, but any table can
                    // still be picked.
                    bool sameTable = System.StringComparer.CurrentCultureIgnoreCase.Compare(table.Name, m_tableProps.Name) == 0;

                    item.ImageIndex = 0;

                    if (sameTable)
                        item.Font = new System.Drawing.Font(item.Font, FontStyle.Bold);

                    // Each table's schema is loaded so its primary key can be shown; a table
                    // without one gets no second cell.
                    table.LoadSchema();

                    if (table.PrimaryKey != null)
                        item.SubItems.Add(table.PrimaryKey.Name);

                    // wpMatchColumns_ShowFromNext and cbxMatch_SelectedIndexChanged read the
                    // selected SqlCeTable back from this Tag.
                    item.Tag = table;

                    listTables.Items.Add(item);
                }
                
                // Next is enabled only once listTables_SelectedIndexChanged sees a selection.
                wizard.NextEnabled = false;
            }
        }

        private void listTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so the count is either 0 or 1.
            wizard.NextEnabled = listTables.SelectedItems.Count == 1;
        }

        private string GetNameAndType(SqlCeColumn column)
        {
            StringBuilder sb = new StringBuilder();

            // For example, a column named Price whose FullSqlType is money is shown as "Price
            // money".
            sb.Append(column.Name);
            sb.Append(" ");
            sb.Append(column.FullSqlType);

            return sb.ToString();
        }

        private void wpMatchColumns_ShowFromNext(object sender, EventArgs e)
        {
            SqlCeTable srcTable = m_tableProps.Table as SqlCeTable;
            // This page can only be reached with exactly one table selected, so SelectedItems[0]
            // exists.
            SqlCeTable tgtTable = listTables.SelectedItems[0].Tag as SqlCeTable;
            m_diffSpec.Table.Target = tgtTable.Name;

            cbxMatch.Items.Clear();
            // Item 0 stands for no match, so combo index k refers to target column k-1 in
            // tgtTable.Columns order.
            cbxMatch.Items.Add("<No match>");

            foreach (SqlCeColumn col in tgtTable.Columns)
            {
                cbxMatch.Items.Add(col.Name);
            }

            cbxMatch.SelectedIndex = 0;
            // The combo stays disabled until a row is selected in listColumns.
            cbxMatch.Enabled = false;

            listColumns.Items.Clear();
            // The pairs are rebuilt on every visit, so going back and choosing another table drops
            // the old matches.
            m_diffSpec.TableColumns.Clear();

            if (srcTable.Columns.Count == 0)
                srcTable.LoadSchema();

            foreach (SqlCeColumn col in srcTable.Columns)
            {
                ListViewItem item = new ListViewItem(GetNameAndType(col));
                DiffPair colDiff = new DiffPair();

                colDiff.Source = col.Name;

                // A target column with the same name is matched automatically. Otherwise the pair
                // gets no target and the row has no second cell.
                int i = tgtTable.Columns.IndexOf(col.Name);

                if (i != -1)
                {
                    SqlCeColumn tgtCol = tgtTable.Columns[i] as SqlCeColumn;

                    col.UserData = tgtCol;
                    colDiff.Target = tgtCol.Name;
                    item.SubItems.Add(GetNameAndType(tgtCol));
                }

                item.Tag = col;
                listColumns.Items.Add(item);
                // Pairs are added in the same order as the list rows, so row index i and
                // TableColumns[i] describe the same source column. cbxMatch_SelectedIndexChanged
                // relies on this.
                m_diffSpec.TableColumns.Add(colDiff);
            }
        }

        private void listColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listColumns.SelectedItems.Count == 1)
            {
                ListViewItem item = listColumns.SelectedItems[0];
                SqlCeColumn srcCol = item.Tag as SqlCeColumn;
                // UserData holds the target column chosen for this source column, or null when
                // there is none.
                object userData = srcCol.UserData;

                if (userData is SqlCeColumn)
                {
                    SqlCeColumn tgtCol = userData as SqlCeColumn;
                    int i = cbxMatch.Items.IndexOf(tgtCol.Name);

                    // Changing the combo selection fires cbxMatch_SelectedIndexChanged, which
                    // writes the same match back to the row and its pair.
                    if (i != -1)
                        cbxMatch.SelectedIndex = i;
                }
                else
                {
                    cbxMatch.SelectedIndex = 0;
                }

                cbxMatch.Enabled = true;
            }
            else
                cbxMatch.Enabled = false;
        }

        private void cbxMatch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listColumns.SelectedItems.Count == 1)
            {
                int i = listColumns.SelectedIndices[0];
                ListViewItem item = listColumns.Items[i];

                SqlCeColumn srcCol = item.Tag as SqlCeColumn;
                SqlCeTable tgtTable = listTables.SelectedItems[0].Tag as SqlCeTable;
                DiffPair colDiff = m_diffSpec.TableColumns[i];

                // Rows left unmatched on entry have only the name cell, so a second cell is added
                // before SubItems[1] is written.
                if (item.SubItems.Count < 2)
                    item.SubItems.Add("");

                // Index 0 is the <No match> entry. It clears UserData, the row text and the pair's
                // target together so the three stay in step.
                if (cbxMatch.SelectedIndex == 0)
                {
                    srcCol.UserData = null;
                    item.SubItems[1].Text = "<No match>";
                    colDiff.Target = "";
                }
                else
                {
                    // Here i is reused for the target column index. The name comes from the combo,
                    // whose entries were built from this same table's columns.
                    i = tgtTable.Columns.IndexOf(cbxMatch.SelectedItem as string);

                    if (i != -1)
                    {
                        SqlCeColumn tgtCol = tgtTable.Columns[i] as SqlCeColumn;

                        srcCol.UserData = tgtCol;
                        item.SubItems[1].Text = GetNameAndType(tgtCol);
                        colDiff.Target = tgtCol.Name;
                    }
                    else
                    {
                        srcCol.UserData = null;
                        item.SubItems[1].Text = "<No match>";
                        colDiff.Target = "";
                    }
                }
            }
        }

        List<PipeConnection> m_connections;
        PipeConnection m_tgtConnection;
        /// <summary>
        /// This is set by treeDb_AfterSelect and read by the table page and by TargetDatabase.
        /// </summary>
        DatabaseProperties m_tgtDbProps;
        /// <summary>
        /// This is the source table being compared. Its name drives the bold highlight, and its
        /// Table supplies the columns on the matching page.
        /// </summary>
        TableProperties m_tableProps;
        TableDiffSpec m_diffSpec = new TableDiffSpec();
    }
}
