/*
 * Runs the table commands of the explorer tree for whichever node is selected in m_tree. Each
 * command returns early when no node is selected or when the node's Tag is not TableProperties;
 * Open and BrowseTable also accept IndexProperties. The owning database's DatabaseProperties comes
 * from the parent node's Tag. The work is then handed to the table's script Generator, a design
 * dialog or a new document form, and DataExplorer is refreshed after a dialog closes with OK.
 * Forms become MDI children when DockPanel uses SystemMdi and are docked into DockPanel otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Database.Properties;

namespace DataPortConsole.Database.UI
{
    /// <summary>
    /// Wraps the table node actions for one tree; m_mainForm, m_tree and m_strName are inherited
    /// from BaseUI.
    /// </summary>
    public class TableUI : BaseUI
    {
        public TableUI(ConsoleForm main, TreeView tree)
            : base(main, tree)
        { }

        /// <summary>
        /// Reading this property also writes m_strName: a selected table node stores its Text there
        /// before true is returned, so code that uses m_strName should read IsSelected first.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                TreeNode node = m_tree.SelectedNode;
                if (node != null)
                {
                    // Only table nodes count as selected here, so an index node gives false even
                    // though Open and BrowseTable can handle it.
                    if (node.Tag is TableProperties)
                    {
                        m_strName = node.Text;
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Asks the table's Generator to write a CREATE script for the selected table, passing the
        /// main form and the owning database.
        /// </summary>
        public void ScriptCreate()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                // The database is read from the parent's Tag, so a table node must sit directly
                // under its database node; any other parent Tag makes dbProp null, and null is
                // what gets passed on.
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                tableProp.Generator.ScriptCreate(m_mainForm, dbProp);

            }
        }

        /// <summary>
        /// Same lookup as ScriptCreate, but hands off to the DROP generator.
        /// </summary>
        public void ScriptDrop()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                tableProp.Generator.ScriptDrop(m_mainForm, dbProp);
            }
        }

        /// <summary>
        /// Same lookup as ScriptCreate, but hands off to the SELECT generator.
        /// </summary>
        public void ScriptSelect()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                tableProp.Generator.ScriptSelect(m_mainForm, dbProp);
            }
        }

        /// <summary>
        /// The user is asked about using table data only when the database is open. Cancel stops
        /// the command, Yes scripts INSERTs from the rows, and No or a closed database falls
        /// through to the plain INSERT template.
        /// </summary>
        public void ScriptInsert()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                if (dbProp.Database.IsOpen)
                {
                    DialogResult result = MessageBox.Show("Use table data to generate INSERT statements?",
                        "Script Generation",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);

                    if (result == DialogResult.Cancel)
                        return;

                    if (result == DialogResult.Yes)
                    {
                        tableProp.Generator.ScriptInsertData(m_mainForm, dbProp, tableProp);
                        // Returning here stops the template script below from being generated as
                        // well.
                        return;
                    }
                }

                // Reached for a No answer or when the database is closed.
                tableProp.Generator.ScriptInsert(m_mainForm, dbProp);
            }
        }

        /// <summary>
        /// Same lookup as ScriptCreate, but hands off to the UPDATE generator.
        /// </summary>
        public void ScriptUpdate()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                tableProp.Generator.ScriptUpdate(m_mainForm, dbProp);
            }
        }

        /// <summary>
        /// Same lookup as ScriptCreate, but hands off to the DELETE generator.
        /// </summary>
        public void ScriptDelete()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                tableProp.Generator.ScriptDelete(m_mainForm, dbProp);
            }
        }


        /// <summary>
        /// Opens a grid form for a table or index node. The form held in GridForm is reused when it
        /// is non-null; otherwise a new form is built from the node's properties and its own
        /// DatabaseProperties.
        /// </summary>
        public void Open(TreeNode node)
        {
            TableGridForm form = null;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                TableProperties tableProp = node.Tag as TableProperties;
                if (tableProp.GridForm == null)
                    form = new TableGridForm(m_mainForm, tableProp, tableProp.DatabaseProperties);
                else
                    form = tableProp.GridForm;
            }
            else if (node.Tag is IndexProperties)
            {
                IndexProperties indexProp = node.Tag as IndexProperties;
                if (indexProp.GridForm == null)
                    form = new TableGridForm(m_mainForm, indexProp, indexProp.DatabaseProperties);
                else
                    form = indexProp.GridForm;

                // IndexName is assigned on every call, so a reused grid is also pointed at this
                // index.
                form.IndexName = indexProp.Name;
            }

            // form stays null for any other Tag type, so nothing is shown.
            if (form != null)
            {
                // SystemMdi needs the form as a plain MDI child of the main form; any other
                // DocumentStyle docks it into DockPanel.
                if (m_mainForm.DockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
                {
                    form.MdiParent = m_mainForm;
                    form.Show();
                }
                else
                    form.Show(m_mainForm.DockPanel);
            }
        }

        /// <summary>
        /// Convenience overload that acts on the current selection.
        /// </summary>
        public void Open()
        {
            Open(m_tree.SelectedNode);
        }

        /// <summary>
        /// Unlike Open, this always creates a new browser form. A table node passes an empty third
        /// argument, while an index node passes its index name together with the table the index
        /// belongs to.
        /// </summary>
        public void BrowseTable(TreeNode node)
        {
            TableBrowserForm form = null;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                TableProperties td = node.Tag as TableProperties;
                SqlCeTable table = td.Table as SqlCeTable;
                form = new TableBrowserForm(m_mainForm, table, "", td.DatabaseProperties);
            }
            else if (node.Tag is IndexProperties)
            {
                IndexProperties indexProp = node.Tag as IndexProperties;
                form = new TableBrowserForm(m_mainForm, indexProp.Index.SqlCeTable, indexProp.Name, indexProp.DatabaseProperties);
            }

            if (form != null)
            {
                if (m_mainForm.DockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
                {
                    form.MdiParent = m_mainForm;
                    form.Show();
                }
                else
                    form.Show(m_mainForm.DockPanel);
            }
        }

        /// <summary>
        /// Convenience overload that acts on the current selection.
        /// </summary>
        public void BrowseTable()
        {
            BrowseTable(m_tree.SelectedNode);
        }

        /// <summary>
        /// Starts in-place label editing only; the rename is applied wherever the tree handles the
        /// end of the edit. TreeNode.BeginEdit throws when the TreeView's LabelEdit is off.
        /// </summary>
        public void Rename()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                node.BeginEdit();
            }
        }

        /// <summary>
        /// Drops the table only after a Yes in the confirmation box that names the table.
        /// </summary>
        public void Drop()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                DialogResult result;
                StringBuilder sb = new StringBuilder();
                sb.Append("Table ");
                sb.Append(tableProp.Name);
                sb.Append(" is about to be dropped. Are you sure?");
                result = MessageBox.Show(sb.ToString(),
                    "Warning",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    SqlCeTable table = tableProp.Table as SqlCeTable;
                    // The wait cursor is set before the drop and reset after it.
                    m_mainForm.Cursor = Cursors.WaitCursor;
                    dbProp.DropTable(table);
                    m_mainForm.Cursor = Cursors.Default;
                }
            }
        }


        /// <summary>
        /// Opens the index designer for the table with no existing index. OK only refreshes the
        /// view and does not reload the table schema.
        /// </summary>
        public void NewIndex()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                TableProperties tableProp = node.Tag as TableProperties;

                IndexDesignDialog dialog = new IndexDesignDialog(tableProp.Table as SqlCeTable, null);
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    m_mainForm.DataExplorer.RefreshView();
                }
            }
        }


        /// <summary>
        /// Opens the foreign key designer with no existing key. On OK the schema is reloaded so
        /// that the refreshed view shows the new key.
        /// </summary>
        public void NewForeignKey()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                TableProperties tableProp = node.Tag as TableProperties;

                ForeignKeyDesignDialog dialog = new ForeignKeyDesignDialog(tableProp.Table as SqlCeTable, null);
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    tableProp.Table.LoadSchema();
                    m_mainForm.DataExplorer.RefreshView();
                }
            }
        }

        /// <summary>
        /// Opens the unique constraint designer with no existing constraint, then reloads the
        /// schema and refreshes the view on OK, as NewForeignKey does.
        /// </summary>
        public void NewUniqueConstraint()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                TableProperties tableProp = node.Tag as TableProperties;

                UniqueDesignDialog dialog = new UniqueDesignDialog(tableProp.Table as SqlCeTable, null);
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    tableProp.Table.LoadSchema();
                    m_mainForm.DataExplorer.RefreshView();
                }
            }
        }


        /// <summary>
        /// Copies a table by opening the designer in Transform mode on the source table. On OK a
        /// table object named by the dialog's TableName is added to the database's Tables
        /// collection, and then the view is refreshed.
        /// </summary>
        public void Copy()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                TableDesignDialog dialog = new TableDesignDialog(m_mainForm, dbProp, tableProp.SqlCeTable, TableDesignMode.Transform);
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SqlCeTable newTable = new SqlCeTable(dbProp.Database, dialog.TableName);

                    dbProp.Database.Tables.Add(newTable);
                    m_mainForm.DataExplorer.RefreshView();
                }
            }
        }

        /// <summary>
        /// Edits the table in the designer using Auto mode. OK reloads the schema before
        /// refreshing, so the tree shows the changed columns.
        /// </summary>
        public void Edit()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                DatabaseProperties dbProp = node.Parent.Tag as DatabaseProperties;
                TableProperties tableProp = node.Tag as TableProperties;

                TableDesignDialog dialog = new TableDesignDialog(m_mainForm, dbProp, tableProp.SqlCeTable, TableDesignMode.Auto);
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    tableProp.Table.LoadSchema();
                    m_mainForm.DataExplorer.RefreshView();
                }
            }
        }

        /// <summary>
        /// Builds a table comparison. The wizard gets every pipe connection from DataExplorer and
        /// returns a DiffSpec and a target database on OK. The diff form is created, and the
        /// explorer is fully reloaded before the form is shown.
        /// </summary>
        public void CompareTo()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                TableProperties tableProp = node.Tag as TableProperties;

                List<PipeConnection> connList = m_mainForm.DataExplorer.GetPipeConnectionList();

                TableDiffWizard wizard = new TableDiffWizard(connList, tableProp);
                DialogResult result = wizard.ShowDialog();
                if (result == DialogResult.OK)
                {
                    TableDiffForm form = new TableDiffForm(m_mainForm, tableProp, wizard.DiffSpec, wizard.TargetDatabase);
                    // ReloadView is used here, while the design commands call RefreshView.
                    m_mainForm.DataExplorer.ReloadView();
                    if (m_mainForm.DockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
                    {
                        form.MdiParent = m_mainForm;
                        form.Show();
                    }
                    else
                    {
                        form.Show(m_mainForm.DockPanel);
                    }
                }
            }
        }

        /// <summary>
        /// Shows index statistics for the whole table; the third constructor argument is null
        /// because no single index is chosen.
        /// </summary>
        public void ShowStatistics()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;
            if (node.Tag is TableProperties)
            {
                TableProperties tableProp = node.Tag as TableProperties;

                IndexStatsForm form = new IndexStatsForm(tableProp.DatabaseProperties, tableProp, null);
                if (m_mainForm.DockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
                {
                    form.MdiParent = m_mainForm;
                    form.Show();
                }
                else
                    form.Show(m_mainForm.DockPanel);
            }
        }

    }
}
