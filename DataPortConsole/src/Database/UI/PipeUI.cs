/*
 * Handles the tree actions for a node whose Tag is a PipeProperties: creating, opening and
 * repairing SQL CE databases over that connection's pipe, and browsing the server's files. The
 * create and open paths both build a SqlCeDatabase on the connection's Pipe and show
 * SqlCeDatabaseDialog, with CreateMode switching between the two uses. On success they raise
 * DatabaseCreated with a new DatabaseProperties and the pipe node, and the class itself adds
 * nothing to the tree or to the connection's Databases list. On failure a pending pipe error, if
 * there is one, is wrapped in a SqlCeException and shown through ShowOpenException. Before
 * opening, each OpenDatabase overload checks whether the file is already registered under the
 * node, and if so reuses that child node instead.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.Gui.SqlCe;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Database.Properties;

namespace DataPortConsole.Database.UI
{
    public class PipeUI : BaseUI
    {
        /// <summary>
        /// Raised after a database is created or opened successfully. The arguments carry the new
        /// DatabaseProperties and the pipe node the database belongs under, and subscribers decide
        /// what to do with them.
        /// </summary>
        public event DatabaseCreatedEventHandler DatabaseCreated;

        /// <summary>
        /// Copy of the selected connection's AllowClose, written only by the IsSelected getter. It
        /// stays false until that getter runs and keeps its old value when the selection is not a
        /// pipe node.
        /// </summary>
        bool m_bAllowClose = false;

        public PipeUI(ConsoleForm main, TreeView tree) : base(main, tree) 
        {
        }

        public override bool IsSelected
        {
            get
            {
                // The getter has side effects: on a pipe node it refreshes m_bAllowClose and
                // m_strName from that node, and otherwise it leaves both unchanged.
                TreeNode node = m_tree.SelectedNode;

                if (node != null && node.Tag is PipeProperties)
                {
                    PipeProperties props = node.Tag as PipeProperties;
                    m_bAllowClose = props.PipeConnection.AllowClose;
                    m_strName = node.Text;
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// This is only as current as the last read of IsSelected, so read IsSelected first.
        /// </summary>
        public bool AllowClose
        {
            get { return m_bAllowClose; }
        }

        /// <summary>
        /// One specific HResult gets a plain message that names the engine version that was
        /// requested. For example, SqlServerCe35 gives "The server does not have the SQL Compact
        /// 3.5 database engine installed…", and an unlisted version falls to "any SQL Compact".
        /// Every other exception goes to DbExceptionDialog.
        /// </summary>
        private void ShowOpenException(SqlCeException exc, SqlCeVersion version)
        {
            // HResult is a signed int and the literal exceeds int.MaxValue, so the value is cast
            // to uint to make the comparison match.
            if ((uint)exc.HResult == 0x80040154)
            {
                StringBuilder text = new StringBuilder();
                text.Append("The server does not have ");
                switch (version)
                {
                    case SqlCeVersion.SqlServerCe20: text.Append("the SQL CE 2.0 "); break;
                    case SqlCeVersion.SqlServerCe30: text.Append("the SQL Compact 3.0 "); break;
                    case SqlCeVersion.SqlServerCe35: text.Append("the SQL Compact 3.5 "); break;
                    default: text.Append("any SQL Compact "); break;
                }
                text.Append("database engine installed. Please install and try again.");
                MessageBox.Show(text.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DbExceptionDialog dlg = new DbExceptionDialog(exc);
            dlg.ShowDialog();
        }

        public void NewDatabase()
        {
            // IsSelected also guarantees that SelectedNode is non-null and carries a
            // PipeProperties, which the casts below rely on.
            if (!IsSelected)
            {
                return;
            }

            TreeNode node = m_tree.SelectedNode;
            PipeProperties pipeProps = node.Tag as PipeProperties;
            PipeConnection pipeConn = pipeProps.PipeConnection;

            if (pipeConn != null)
            {
                SqlCeDatabase db = new SqlCeDatabase(pipeConn.Pipe);
                SqlCeDatabaseDialog dlg = new SqlCeDatabaseDialog(db, pipeConn.Pipe);
                dlg.CreateMode = true;
                // Each early return disposes db, because it has not been handed to anyone yet.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    db.Dispose();
                    return;
                }

                // check if the database has already been registered
                 
                int index = -1;
                DatabaseProperties registeredDbProps = null;
                
                // The duplicate check runs before Create, so a file name already registered on
                // this connection is rejected rather than created again.
                index = pipeConn.Databases.IndexOf(db.FileName);

                if (index != -1)
                {
                    StringBuilder msg = new StringBuilder();
                    registeredDbProps = pipeConn.Databases[index];
                    msg.Append("A database with the same file name ");
                    // The shortcut appears in parentheses only when the registered entry uses one.
                    if (registeredDbProps.UseShortcut)
                    { 
                        msg.Append("("); 
                        msg.Append(registeredDbProps.Shortcut); 
                        msg.Append(") "); 
                    }
                    msg.Append("is already registered. Please remove it and try again.");
                    MessageBox.Show(msg.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    db.Dispose();
                    return;
                }

                if (db.Create(true) == false)
                {
                    // A queued pipe error is preferred because it carries the server's detail.
                    // Without one, only a generic message with the file name is shown.
                    if(pipeConn.Pipe.ErrorCount > 0)
                    {
                        Dallerex.Remote.PipeMessage pipeMsg = pipeConn.Pipe.GetError();
                        SqlCeException exc = new SqlCeException(pipeMsg);
                        ShowOpenException(exc, db.Version);
                    }
                    else
                    {
                        MessageBox.Show("Failed to create database " + db.FileName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    db.Dispose();
                    return;
                }

                // database has been created
                registeredDbProps = new DatabaseProperties(db);
                // On success db is not disposed, because it now lives inside the
                // DatabaseProperties passed to subscribers.
                if (DatabaseCreated != null)
                {
                    DatabaseCreated(this, new DatabaseCreatedEventArgs(registeredDbProps, node));
                }
            }
        }

        /// <summary>
        /// Returns true only when the file is both listed in the connection's Databases and matched
        /// by a child node's DatabaseProperties.FileName, using an invariant, case-insensitive
        /// comparison; that child is then opened through DatabaseUI. For example, "Data\Orders.sdf"
        /// matches a child holding "data\orders.SDF". If the file is listed but no child matches,
        /// this returns false and the caller opens a fresh instance.
        /// </summary>
        private bool CheckExistingDatabase(TreeNode node, string strFileName)
        {
            PipeProperties pipeProps = node.Tag as PipeProperties;
            PipeConnection pipeConn = pipeProps.PipeConnection;

            if (pipeConn.Databases.IndexOf(strFileName) == -1)
            {
                return false;
            }

            foreach (TreeNode child in node.Nodes)
            {
                DatabaseProperties dbProps = child.Tag as DatabaseProperties;
                StringComparer cmp = StringComparer.InvariantCultureIgnoreCase;

                if (dbProps != null && cmp.Compare(dbProps.FileName, strFileName) == 0)
                {
                    DatabaseUI dbUI = new DatabaseUI(m_mainForm, m_tree);
                    dbUI.Open(child);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Follows the same success and failure pattern as NewDatabase, but calls Open instead of
        /// Create. The node must carry a PipeProperties whose connection is non-null.
        /// </summary>
        private void OpenThisDatabase(TreeNode node, SqlCeDatabase dbSqlCe)
        {
            PipeProperties pipeProps = node.Tag as PipeProperties;
            PipeConnection pipeConn = pipeProps.PipeConnection;

            if (dbSqlCe.Open())
            {
                DatabaseProperties props = new DatabaseProperties(dbSqlCe);
                if (DatabaseCreated != null)
                {
                    DatabaseCreated(this, new DatabaseCreatedEventArgs(props, node));
                }
            }
            else
            {
                if (pipeConn.Pipe.ErrorCount > 0)
                {
                    Dallerex.Remote.PipeMessage pipeMsg = pipeConn.Pipe.GetError();
                    SqlCeException exc = new SqlCeException(pipeMsg);
                    ShowOpenException(exc, dbSqlCe.Version);
                }
                else
                {
                    MessageBox.Show("Failed to open database.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Used when the dialog has already configured dbSqlCe. An existing registration under the
        /// node takes precedence over opening it.
        /// </summary>
        public void OpenDatabase(TreeNode node, SqlCeDatabase dbSqlCe)
        {
            string sFileName = dbSqlCe.FileName;
            if (CheckExistingDatabase(node, sFileName))
            {
                return;
            }

            OpenThisDatabase(node, dbSqlCe);
        }

        /// <summary>
        /// Builds the database object from the node's pipe and the file name. The node must be a
        /// pipe node, since the Tag cast is not checked.
        /// </summary>
        public void OpenDatabase(TreeNode node, string strFileName)
        {
            if (CheckExistingDatabase(node, strFileName))
            {
                return;
            }

            PipeProperties pipeProps = node.Tag as PipeProperties;
            PipeConnection pipeConn = pipeProps.PipeConnection;

            SqlCeDatabase dbSqlCe = new SqlCeDatabase(pipeConn.Pipe, strFileName);
            OpenThisDatabase(node, dbSqlCe);
        }

        public void OpenDatabase()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
            {
                return;
            }

            // Checks the node directly rather than through IsSelected, so m_bAllowClose is not
            // refreshed here.
            if (node.Tag is PipeProperties)
            {
                PipeProperties pipeProps = node.Tag as PipeProperties;
                PipeConnection pipeConn = pipeProps.PipeConnection;

                if (pipeConn != null)
                {
                    SqlCeDatabase db = new SqlCeDatabase(pipeConn.Pipe);
                    SqlCeDatabaseDialog dlg = new SqlCeDatabaseDialog(db, pipeConn.Pipe);
                    dlg.CreateMode = false;
                    // OK hands db to OpenDatabase(node, db); cancel disposes it.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        OpenDatabase(node, db);
                    }
                    else
                    {
                        db.Dispose();
                    }
                }
            }
        }

        public void Explore()
        {
            TreeNode node = m_tree.SelectedNode;
            if (node == null)
            {
                return;
            }
         
            if (node.Tag is PipeProperties)
            {
                PipeProperties pipeProps = node.Tag as PipeProperties;
                PipeConnection pipeConn = pipeProps.PipeConnection;

                if (pipeConn != null)
                {
                    ServerFileExplorerForm dlg = new ServerFileExplorerForm(pipeConn, m_mainForm);
                    // In system MDI style the explorer becomes an MDI child of the main form;
                    // otherwise it is docked into the main form's DockPanel. Either way it is
                    // shown modelessly.
                    if (m_mainForm.DockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
                    {
                        dlg.MdiParent = m_mainForm;
                        dlg.Show();
                    }
                    else
                    {
                        dlg.Show(m_mainForm.DockPanel);
                    }
                }
            }
        }

        public void RepairDatabase()
        {
            // There are no null or type checks before the casts, so callers must ensure a pipe
            // node is selected, for example through IsSelected.
            TreeNode node = m_tree.SelectedNode;
            PipeProperties pipeProps = node.Tag as PipeProperties;
            PipeConnection pipeConn = pipeProps.PipeConnection;

            if (pipeConn == null)
            {
                return;
            }
            RepairDatabaseDialog dlg = new RepairDatabaseDialog(pipeConn);
            dlg.ShowDialog();
        }
    }

    /// <summary>
    /// Immutable pair of the new database's properties and the pipe tree node, set once in the
    /// constructor.
    /// </summary>
    public class DatabaseCreatedEventArgs : EventArgs
    {
        private DatabaseProperties m_dbProps = null;
        private TreeNode m_node = null;

        public DatabaseCreatedEventArgs(DatabaseProperties dbProps, TreeNode node)
        {
            m_dbProps = dbProps;
            m_node = node;
        }

        public DatabaseProperties DatabaseProperties
        {
            get { return m_dbProps; }
        }

        public TreeNode TreeNode
        {
            get { return m_node; }
        }
    }
}
