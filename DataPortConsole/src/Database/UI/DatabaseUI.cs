/*
 * Carries out the explorer's database commands on whichever tree node is selected. Most commands
 * read DatabaseProperties from the node's Tag and return quietly when no suitable node is
 * selected. Open and Close switch the node between populated and empty, and Remove takes a
 * database off its connection's list. The scripting, query, table, diagram, documentation,
 * transfer and statistics commands open dialogs or document forms. Document forms become MDI
 * children when the dock panel uses system MDI and dock in the panel otherwise. IsSelected must be
 * read before IsOpen, because IsSelected is what caches the open state.
 */
using WeifenLuo.WinFormsUI.Docking;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using Dallerex.Data;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Gui;

using DataPortConsole.Database.TreeNodes;
using DataPortConsole.Database.Properties;

namespace DataPortConsole.Database.UI
{
	public class DatabaseUI : BaseUI
	{
        /// <summary>
        /// Raised after NewDiagram has shown a new diagram; the event carries that diagram's
        /// properties.
        /// </summary>
        public event DiagramCreatedEventHandler DiagramCreated;
        /// <summary>
        /// Only IsSelected sets this, so IsOpen reports the state at the last check that found a
        /// database node, not the live state.
        /// </summary>
        bool m_bIsOpen = false;

		public DatabaseUI(ConsoleForm main, TreeView tree)
			: base(main, tree)
		{
		}

        public override bool IsSelected
        {
            get
            {
                // Besides answering the question, selecting a database caches its open state and
                // node text; any other selection leaves the cached values as they were.
                TreeNode sel = m_tree.SelectedNode;
                if (sel != null && sel.Tag is DatabaseProperties)
                {
                    DatabaseProperties props = sel.Tag as DatabaseProperties;
                    m_bIsOpen = props.Database.IsOpen;
                    m_strName = sel.Text;
                    return true;
                }

                return false;
            }
        }

        public bool IsOpen
        {
            get { return m_bIsOpen; }
        }

        private void ShowOpenException(SqlCeException exc, SqlCeVersion version)
        {
            // Only this HResult gets a friendly message. For example, Ver3_5 yields "The server
            // does not have the SQL Compact 3.5 database engine installed. Please install and try
            // again." Every other error opens DbExceptionDialog.
            if (exc.HResult == -2147221164) // dll_missing error
            {
                StringBuilder sbText = new StringBuilder();
                sbText.Append("The server does not have ");
                switch (version)
                {
                    case SqlCeVersion.Ver2_0: sbText.Append("the SQL CE 2.0 "); break;
                    case SqlCeVersion.Ver3_0: sbText.Append("the SQL Compact 3.0 "); break;
                    case SqlCeVersion.Ver3_5: sbText.Append("the SQL Compact 3.5 "); break;
                    case SqlCeVersion.Ver4_0: sbText.Append("the SQL Compact 4.0 "); break;
                    default: sbText.Append("any SQL Compact "); break;
                }
                sbText.Append("database engine installed. Please install and try again.");

                MessageBox.Show(sbText.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                DbExceptionDialog dlg = new DbExceptionDialog(exc);
                dlg.ShowDialog();
            }
        }

        public void Open(TreeNode node)
        {
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties props = node.Tag as DatabaseProperties;
                if (props == null)
                    return;

                SqlCeDatabase db = props.Database;
                // An already open database is left alone, which also makes Open do nothing when
                // Export or Import call it on an open database.
                if (db.IsOpen)
                    return;

                // When the properties ask for a password, it is requested on each open attempt;
                // cancelling abandons the open before any connection is tried.
                if (props.AskPassword)
                {
                    DatabasePasswordDialog dlgPass = new DatabasePasswordDialog();
                    dlgPass.EncryptedVisible = false;
                    if (dlgPass.ShowDialog() == DialogResult.OK)
                    {
                        // The password is assigned to the database before Open is called.
                        db.Password = dlgPass.Password;
                    }
                    else
                    {
                        return;
                    }
                }

                // On success the schema is loaded and the child folders are built; the node then
                // shows icon 5 and the property grid shows the database.
                if (db.Open())
                {
                    DatabaseTreeNode dbNode = node as DatabaseTreeNode;

                    try
                    {
                        // Populate appends folders, so this relies on the node being empty, either
                        // never populated or cleared by Close.
                        db.LoadSchema();
                        dbNode.Populate();

                        dbNode.Expand();
                        node.ImageIndex = 5;
                        node.SelectedImageIndex = 5;

                        m_mainForm.PropertyEditor.SelectedObject = props;
                    }
                    catch (Exception exc)
                    {
                        // Any failure while loading or populating purges queued pipe messages and
                        // closes the database, so it is left closed rather than half loaded.
                        Dallerex.Remote.Pipe oPipe = db.GetPipe();
                        oPipe.PurgeQueue();
                        db.Close();

                        MessageBox.Show(exc.Message, "Error loading schema", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // When Open returns false, the first queued pipe error, if there is one,
                    // becomes a SqlCeException so its HResult can choose the message; with no
                    // queued error, a generic failure is shown.
                    Dallerex.Remote.Pipe oPipe = db.GetPipe();
                    if (oPipe.ErrorCount > 0)
                    {
                        Dallerex.Remote.PipeMessage pmError = oPipe.GetError();
                        SqlCeException sqlExc = new SqlCeException(pmError);
                        ShowOpenException(sqlExc, db.Version);
                        return;
                    }

                    MessageBox.Show("Failed to open database", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Acts on the tree's current selection; Export and Import call Open(node) directly with
        /// their own node.
        /// </summary>
        public void Open()
        {
            Open(m_tree.SelectedNode);
        }

        public void Close()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties props = node.Tag as DatabaseProperties;
                if (props == null)
                    return;

                SqlCeDatabase db = props.Database;
                // The tree changes only when Close reports success: the node gets icon 15 and
                // loses its children, so a later Open can rebuild them from scratch.
                if (db.Close())
                {
                    node.ImageIndex = 15;
                    node.SelectedImageIndex = 15;
                    node.Nodes.Clear();
                }
            }
        }

        public void Remove()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                // The parent node's Tag must hold PipeProperties; its connection owns the list of
                // managed databases.
                PipeProperties pipeProps = node.Parent.Tag as PipeProperties;
                PipeConnection pconn = pipeProps.PipeConnection;

                DatabaseProperties dbProps = node.Tag as DatabaseProperties;

                StringBuilder sb = new StringBuilder();
                sb.Append("You are about to remove ");
                sb.Append(dbProps.FileName);
                sb.Append(" from the list of managed databases. This will not delete the database. Proceed?");
                // Answering No leaves both the connection's list and the tree unchanged.
                if (MessageBox.Show(sb.ToString(), "Remove database", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                if (dbProps.Database.IsOpen)
                    dbProps.Database.Close();

                // The entry is removed by the database's file name, and the tree node is removed
                // only if that succeeded.
                if (pconn.Databases.Remove(dbProps.Database.FileName))
                {
                    node.Parent.Nodes.Remove(node);
                }
            }
        }

        public void ScriptCreate()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties props = node.Tag as DatabaseProperties;
                SqlCeDatabase db = props.Database;

                TableSelectDialog dlg = new TableSelectDialog(db);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    QueryForm form = new QueryForm(m_mainForm, props);

                    StringBuilder sbText = new StringBuilder();
                    DbTableList tables = dlg.SelectedTables;

                    // Statements are built in three passes so each object exists before anything
                    // refers to it: all CREATE TABLE statements, then keys and indexes, then
                    // foreign keys. Each statement is followed by a semicolon and a blank line. A
                    // table without loaded columns has its schema loaded first.
                    for (int i = 0; i < tables.Count; i++)
                    {
                        DbTable table = tables[i];
                        if (table.Columns.Count == 0)
                            table.LoadSchema();

                        sbText.Append(table.CreateCommand);
                        sbText.Append(";\r\n\r\n");
                    }

                    for (int i = 0; i < tables.Count; i++)
                    {
                        SqlCeTable table = tables[i] as SqlCeTable;
                        // The primary key is scripted once, from PrimaryKey; unique constraints
                        // and indexes flagged as primary keys are skipped so it is not repeated.
                        SqlCeIndex pk = table.PrimaryKey as SqlCeIndex;
                        if (pk != null)
                        {
                            sbText.Append(pk.CreateCommand);
                            sbText.Append(";\r\n\r\n");
                        }
                        
                        foreach (SqlCeIndex idx in table.UniqueConstraints)
                        {
                            if (!idx.IsPrimaryKey)
                            {
                                sbText.Append(idx.CreateCommand);
                                sbText.Append(";\r\n\r\n");
                            }
                        }

                        foreach (SqlCeIndex idx in table.Indexes)
                        {
                            if (!idx.IsPrimaryKey)
                            {
                                sbText.Append(idx.CreateCommand);
                                sbText.Append(";\r\n\r\n");
                            }
                        }
                    }

                    // Foreign keys come last, so every selected table and its keys are already
                    // created when they are referenced.
                    for (int i = 0; i < tables.Count; i++)
                    {
                        DbTable table = tables[i];
                        foreach (SqlCeForeignKey fk in table.ForeignKeys)
                        {
                            sbText.Append(fk.CreateCommand);
                            sbText.Append(";\r\n\r\n");
                        }
                    }

                    // If no tables were selected, the form still opens, with empty text.
                    form.TabText = "Create: " + db.FileName;
                    form.Text = "Create: " + db.FileName;
                    form.EditorText = sbText.ToString();

                    // System MDI makes the form a child of the main window; any other document
                    // style docks it in the panel. The same choice is made for each document form
                    // this class opens.
                    if (m_mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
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

        public void ScriptDrop()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties props = node.Tag as DatabaseProperties;
                SqlCeDatabase db = props.Database;

                TableSelectDialog dlg = new TableSelectDialog(db);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    QueryForm form = new QueryForm(m_mainForm, props);

                    StringBuilder sbText = new StringBuilder();
                    DbTableList tables = dlg.SelectedTables;

                    // An empty selection ends here, so no drop form is shown.
                    if (tables.Count == 0)
                        return;

                    // Foreign keys are dropped before any table, so no table is dropped while a
                    // constraint still refers to it; missing columns are loaded first, as in
                    // ScriptCreate.
                    for (int i = 0; i < tables.Count; i++)
                    {
                        DbTable table = tables[i];
                        if (table.Columns.Count == 0)
                            table.LoadSchema();

                        foreach (DbForeignKey foreignKey in table.ForeignKeys)
                        {
                            sbText.Append(foreignKey.DropCommand);
                            sbText.Append(";\r\n\r\n");
                        }
                    }

                    for (int i = 0; i < tables.Count; i++)
                    {
                        DbTable table = dlg.SelectedTables[i];
                        sbText.Append(table.DropCommand);
                        sbText.Append(";\r\n\r\n");
                    }

                    form.TabText = "Drop: " + db.FileName;
                    form.Text = "Drop: " + db.FileName;
                    form.EditorText = sbText.ToString();

                    if (m_mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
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

        public void NewQuery()
        {
            NewQuery("");
        }

        public void NewQuery(string strSqlCommand)
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            DatabaseProperties props;
            // A view node also works, because its ViewProperties supplies the owning database's
            // properties; any other node type does nothing.
            if (node.Tag is DatabaseProperties)
            {
                props = node.Tag as DatabaseProperties;
            }
            else if (node.Tag is ViewProperties)
            {
                ViewProperties viewProps = node.Tag as ViewProperties;
                props = viewProps.DatabaseProperties;
            }
            else
            {
                return;
            }

            if (props == null)
                return;

            QueryForm form = new QueryForm(m_mainForm, props);
            form.EditorText = strSqlCommand;
            if (m_mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
            {
                form.MdiParent = m_mainForm;
                form.Show();
            }
            else
            {
                form.Show(m_mainForm.DockPanel);
            }

            // A non-empty command runs as soon as the form is shown; the parameterless overload
            // opens an empty editor and runs nothing.
            if (strSqlCommand.Length > 0)
            {
                form.RunQuery();
            }
        }

        public void NewTable()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties props = node.Tag as DatabaseProperties;

                // The dialog starts with no existing table, in Auto mode. On OK, a SqlCeTable with
                // the chosen name is added to the database's table list and the explorer is
                // refreshed.
                TableDesignDialog dlg = new TableDesignDialog(m_mainForm, props, null, TableDesignMode.Auto);
                DialogResult rs = dlg.ShowDialog();
                if (rs == DialogResult.OK)
                {
                    SqlCeTable table = new SqlCeTable(props.Database, dlg.TableName);
                    props.Database.Tables.Add(table);
                    m_mainForm.DataExplorer.RefreshView();
                }
            }
        }

        public void NewDiagram()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties props = node.Tag as DatabaseProperties;
                
                // The default name counts existing diagrams: with two present, the new one is
                // "Diagram3". The name is not checked against existing names.
                int iCount = props.Diagrams.Count + 1;
                string strName = "Diagram" + iCount.ToString();

                DiagramProperties diagProps = new DiagramProperties(strName, props);
                RelDiagramForm dg = new RelDiagramForm(m_mainForm, node.Tag as DatabaseProperties, diagProps);
                // The diagram joins the database's list before its form is shown and before
                // DiagramCreated fires, so handlers find it already registered.
                props.Diagrams.Add(diagProps);

                if (m_mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
                {
                    dg.MdiParent = m_mainForm;
                    dg.Show();
                }
                else
                {
                    dg.Show(m_mainForm.DockPanel);
                }

                if (DiagramCreated != null)
                {
                    DiagramCreated(this, new DiagramCreatedEventArgs(diagProps));
                }
            }
        }

        public void DocumentDatabase()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties props = node.Tag as DatabaseProperties;
                // The dialog collects documentation settings; the form built from them opens only
                // on OK.
                DocumentationDialog dlg = new DocumentationDialog(props.Database);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    DocumentationForm form = new DocumentationForm(m_mainForm, props, dlg.Settings);

                    if (m_mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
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

        public void Export()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            // Opening first means that, if Open succeeds, the database is connected and its schema
            // loaded; for an open database or a non-database node, Open does nothing.
            Open(node);

            if (node.Tag is DatabaseProperties)
            {
                // A new local connection is built from the main form's configuration on each
                // export.
                LocalConnection lc = new LocalConnection(m_mainForm.ConfigData);
                DatabaseProperties props = node.Tag as DatabaseProperties;
                SqlCeDatabase db = props.Database;

                DbTransferWizard dtw = new DbTransferWizard(m_mainForm.License, db, DbTransferType.ExportDatabase, lc, m_mainForm);
                // The license is set on the local pipe before connecting; the input size limit of
                // 131072 is applied only after the connection succeeds, just before the wizard
                // runs.
                lc.Pipe.License = m_mainForm.License;
                Dallerex.Remote.PipeStatus local_connect = lc.TryConnect();
                if (local_connect == Dallerex.Remote.PipeStatus.Success)
                {
                    lc.Pipe.MaxInputSize = 131072;
                    dtw.ShowDialog();
                }
                else
                {
                    // A failed local connection reports its status text, and the wizard is not
                    // shown.
                    MessageBox.Show("Failed to create a local connection: " + Dallerex.Remote.Pipe.GetPipeStatusMessage(local_connect), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void Import()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            // This follows the same steps as Export, but the wizard is set to import into the
            // selected database.
            Open(node);

            if (node.Tag is DatabaseProperties)
            {
                LocalConnection lc = new LocalConnection(m_mainForm.ConfigData);
                DatabaseProperties props = node.Tag as DatabaseProperties;
                SqlCeDatabase db = props.Database;

                DbTransferWizard dtw = new DbTransferWizard(m_mainForm.License, db, DbTransferType.ImportDatabase, lc, m_mainForm);
                lc.Pipe.License = m_mainForm.License;
                Dallerex.Remote.PipeStatus local_connect = lc.TryConnect();
                if (local_connect == Dallerex.Remote.PipeStatus.Success)
                {
                    lc.Pipe.MaxInputSize = 131072;
                    dtw.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Failed to create a local connection: " + Dallerex.Remote.Pipe.GetPipeStatusMessage(local_connect), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void ShowStatistics()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties props = node.Tag as DatabaseProperties;
                // The form receives only the database properties; both other arguments are null.
                IndexStatsForm form = new IndexStatsForm(props, null, null);

                if (m_mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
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
    /// Event data for DiagramCreated, carrying the properties of the diagram that was just created.
    /// </summary>
    public class DiagramCreatedEventArgs : EventArgs
    {
        DiagramProperties m_diagProps;
        public DiagramCreatedEventArgs(DiagramProperties diagProps)
        {
            m_diagProps = diagProps;
        }

        public DiagramProperties DiagramProperties
        {
            get { return m_diagProps; }
        }
    }
}
