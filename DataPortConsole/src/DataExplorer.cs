/*
 * Builds and runs a docked explorer tree with two roots: database connections (the local Desktop
 * pipe, a RAPI device pipe opened on demand, and TCP/IP socket pipes added one per dialog) and a
 * Desktop Sync branch listing Jet sync sources with their registered clients. Connection state
 * sits in m_localConn, m_rapiConn and m_listSocket. openDatabases is fed by Opened and Closed
 * events on the Desktop databases and by databases created through PipeUI. Table and sync-source
 * children are built lazily, replacing a "\" placeholder on first expansion. Slow work runs on
 * BackgroundWorkers whose completion handlers update the tree on the UI thread, and pipe and
 * table-edit events reach the tree through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Dallerex;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.Gui.SqlCe;
using Dallerex.Data.Gui.Jet;
using Dallerex.Data.Sync;
using Dallerex.Remote;
using Dallerex.Data.OleDb;
using Dallerex.Data.Jet;
using WeifenLuo.WinFormsUI.Docking;
using DataPortConsole.Database.UI;
using DataPortConsole.Database;
using DataPortConsole.Database.Properties;
using DataPortConsole.Database.TreeNodes;
using DataPortConsole.Database.Transfer;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using GuiDbExceptionDialog = Dallerex.Data.Gui.DbExceptionDialog;
using Dallerex.API;

namespace DataPortConsole
{
    /// <summary>
    /// Docked explorer tree. Its nodes carry property objects in Tag, and every menu handler
    /// dispatches on the Tag type of the selected node.
    /// </summary>
    public class DataExplorer : DockContent
    {
        /// <summary>
        /// Taken from the main form in the constructor and passed to every pipe, Jet database, sync
        /// source list and transfer engine this class creates, each time before that object
        /// connects, opens or prepares.
        /// </summary>
        private ConsoleLicense m_license;
        /// <summary>
        /// The Desktop connection. It is connected once in AddDatabaseNodes and is not closed from
        /// the context menu. When its connect succeeds, its node is the first child of
        /// m_nodeDbRoot, which the command-line and drag-drop paths rely on.
        /// </summary>
        private LocalConnection m_localConn;
        /// <summary>
        /// One RAPI connection object serves every connect and disconnect. Closing or an abort
        /// calls Recycle on it, and toolRapi_Click later connects the same object again on the
        /// worker.
        /// </summary>
        private RapiConnection m_rapiConn;
        /// <summary>
        /// Holds only socket connections that connected successfully. Entries are removed when
        /// their connection is closed.
        /// </summary>
        private List<SocketConnection> m_listSocket = new List<SocketConnection>();

        // contains references to nodes filled by openDatabases 
        // is synchronized with the DataStore list of open DbDatabaseProps
        List<DatabaseProperties> openDatabases = new List<DatabaseProperties>();

        /// <summary>
        /// Property grid that receives the Tag of each node as it is selected.
        /// </summary>
        private PropertyEditor m_propEditor;
        /// <summary>
        /// Owner form. It supplies config data, the license and status-bar state, and receives
        /// DragData when a table or column is dragged.
        /// </summary>
        private ConsoleForm m_mainForm;
        /// <summary>
        /// The "Databases" root. Its children are pipe nodes: Desktop first when the local connect
        /// succeeded, then RAPI and socket nodes in the order they connected. ReloadView,
        /// RefreshView and TableEditedInvokeHandler walk exactly two levels below it.
        /// </summary>
        private TreeNode m_nodeDbRoot;
        /// <summary>
        /// The "Desktop Sync" root, added to the tree right after the Databases root.
        /// </summary>
        private TreeNode m_nodeSyncRoot;
        /// <summary>
        /// Folder holding the JetAccess sync sources. TreeAddSyncSource attaches only sources of
        /// that type here.
        /// </summary>
        private TreeNode m_nodeSyncAccess;
        /// <summary>
        /// The RAPI pipe node. It is null while no RAPI connection is up: it is set in
        /// backgroundOpenPipe_RunWorkerCompleted and cleared in CloseRapiPipe and
        /// PipeAbortMessageBox.
        /// </summary>
        private TreeNode m_nodeRapi;
        /// <summary>
        /// Sync sources loaded in AddSyncNodes. Prepare adds to it, and removing a source takes it
        /// out before the stored entry is deleted.
        /// </summary>
        private SyncSourceList m_syncSources;
        /// <summary>
        /// Needs a window handle, so it stays null until DataExplorer_HandleCreated runs.
        /// </summary>
        private DeviceMonitor m_deviceMonitor;
        /// <summary>
        /// Device address from the last arrival message handled in WndProc, reset to zero on
        /// removal.
        /// </summary>
        private uint m_dwRapiAddr;

        /// <summary>
        /// The three delegates are created once in the constructor and passed to Invoke, which runs
        /// them on the UI thread while the raising thread waits.
        /// </summary>
        PipeTimeoutInvoke invokePipeTimeout;
        PipeAbortInvoke invokePipeAbort;
        TableEditedInvoke invokeTableEdited;

        // UI clases
        PipeUI m_pipeUI;
        /// <summary>
        /// UI helpers that carry out the menu commands. Each gets the main form and the tree, and
        /// the explorer exposes them through read-only properties.
        /// </summary>
        DatabaseUI m_dbUI;
        TableUI m_tableUI;
        ColumnUI m_columnUI;
        IndexUI m_indexUI;
        ForeignKeyUI m_fkUI;
        DiagramUI m_diagramUI;

        /// <summary>
        /// Step counter and announced total for the current prepare or unprepare run. They are
        /// reset on each Begin.
        /// </summary>
        private int m_nPrepareCnt;
        private int m_nPrepareMax;

        /// <summary>
        /// Indexes of the images in imlTree. An "Open" image is the selected image of the one
        /// before it; Column and Key are followed by their selected image.
        /// </summary>
        enum Image
        {
            /// <summary>
            /// Each value must equal the position of its image in imlTree as loaded in
            /// InitializeComponent. Positions without a name, such as 10, 12 and 18, are reached
            /// only as a "+1" selected image or through the UserInt offsets below.
            /// </summary>
            Computer = 0, ActiveSync = 1, Servers = 2, Index = 3, IndexOpen = 4,
            OpenDatabase = 5, Table = 6, Folder = 7, FolderOpen = 8, Column = 9, Key = 11,
            PrimaryKey = 13, PrimaryKeyOpen = 14, Database = 15, Unique = 16, UniqueOpen = 17,
            ForeignKey = 19, ForeignKeyOpen = 20, Diagram = 23, OpenDiagram = 24, Databases = 25,
            DesktopSync = 26, DatabaseSync = 27, DatabaseUnsel = 28, PocketPC = 29,
            TableUnsel = 30, ColumnUnsel = 33
        }

        #region Constructor

        /// <summary>
        /// Order matters: InitializeComponent must run first so the context menus exist when nodes
        /// are built. AddDatabaseNodes must run before AddSyncNodes, because only TryConnect in
        /// AddDatabaseNodes can make the local pipe open, and AddSyncNodes chooses its device id
        /// from that state.
        /// </summary>
        public DataExplorer(ConsoleForm mainForm, PropertyEditor propEditor, String[] args)
        {
            InitializeComponent();

            // ItemDrag is hooked here rather than with the other tree events in
            // InitializeComponent.
            this.treeExplorer.ItemDrag += new ItemDragEventHandler(treeExplorer_ItemDrag);

            // Both fixed connections are built from the same config data. Only the local one is
            // connected in this constructor.
            m_localConn = new LocalConnection(mainForm.ConfigData);
            m_rapiConn = new RapiConnection(mainForm.ConfigData);

            // Using the system menu font is important, otherwise the tooltips will be massive
            treeExplorer.Font = SystemInformation.MenuFont;

            m_mainForm = mainForm;
            m_propEditor = propEditor;
            m_license = mainForm.License;
            m_localConn.Name = "Desktop";
            // Only the timeout event is hooked on the local pipe. RAPI and socket pipes get both
            // timeout and abort handlers after they connect.
            m_localConn.Pipe.PipeTimeout += new PipeTimeoutEventHandler(Pipe_PipeTimeout);
            m_localConn.Pipe.License = m_license;

            // Created before any pipe work, so Invoke always has a delegate when a pipe or table
            // event arrives.
            invokePipeTimeout = new PipeTimeoutInvoke(PipeTimeoutMessageBox);
            invokePipeAbort = new PipeAbortInvoke(PipeAbortMessageBox);
            invokeTableEdited = new TableEditedInvoke(TableEditedInvokeHandler);

            // Database nodes are added before sync nodes, so "Databases" is the first root and
            // "Desktop Sync" the second.
            AddDatabaseNodes();
            AddSyncNodes();

            // DeviceMonitor needs a window handle, so it is created only once the handle exists
            // rather than in the constructor.
            this.HandleCreated += new EventHandler(DataExplorer_HandleCreated);

            // Set up our UI classes
            m_pipeUI = new PipeUI(mainForm, treeExplorer);
            // The UI helpers are created after the tree is filled. The command-line loop below is
            // the first code to use one of them.
            m_dbUI = new DatabaseUI(mainForm, treeExplorer);
            m_tableUI = new TableUI(mainForm, treeExplorer);
            m_columnUI = new ColumnUI(mainForm, treeExplorer);
            m_indexUI = new IndexUI(mainForm, treeExplorer);
            m_fkUI = new ForeignKeyUI(mainForm, treeExplorer);
            m_diagramUI = new DiagramUI(mainForm, treeExplorer);

            // We need to hook up these events so we can refresh the explorer tree
            m_pipeUI.DatabaseCreated +=
                new DatabaseCreatedEventHandler(m_pipeUI_DatabaseCreated);
            // A new diagram is attached under whatever node is selected when DiagramCreated fires.
            m_dbUI.DiagramCreated += 
                new DiagramCreatedEventHandler(m_dbUI_DiagramCreated);

            // open any files passed on the command line
            foreach (String arg1 in args)
            {
                // Arguments starting with "/" or "-" are switches, and everything else is opened
                // as a database file; so is an existing file, whose path starts with "/" on Unix.
                if ((arg1.StartsWith("/") == false || System.IO.File.Exists(arg1)) &&
                    arg1.StartsWith("-") == false)
                {
                   // Nodes[0] under the root is the Desktop node only when the local connection
                   // opened in AddDatabaseNodes. On a failed connect the root has no children at
                   // this point.
                   m_pipeUI.OpenDatabase(m_nodeDbRoot.Nodes[0], arg1);
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The getters return the helpers built in the constructor, so handlers that other code
        /// attaches to them stay attached for the explorer's lifetime.
        /// </summary>
        public PipeUI PipeUI
        {
            get { return m_pipeUI; }
        }

        /// <summary>
        /// Raised by PipeUI after it creates a database. e.TreeNode must be a pipe node whose Tag
        /// is PipeProperties, and a null node skips all tree work. The new node is shown with the
        /// open-database image for both states before its schema loads.
        /// </summary>
        void m_pipeUI_DatabaseCreated(object sender, DatabaseCreatedEventArgs e)
        {
            TreeNode pipeNode = e.TreeNode;
            if (pipeNode == null)
            {
                return;
            }

            DatabaseProperties dbProps = e.DatabaseProperties;

            DatabaseTreeNode dbNode =
                new DatabaseTreeNode(dbProps, (int)Image.OpenDatabase,
                (int)Image.OpenDatabase);

            PipeProperties parentProp = pipeNode.Tag as PipeProperties;
            PipeConnection conn = parentProp.PipeConnection;
            
            dbNode.Tag = dbProps;
            dbNode.ContextMenuStrip = this.menuDb;
            dbNode.TableContextMenu = this.menuTable;
            dbNode.TableFolderContextMenu = this.menuTableFolder;
            dbNode.DiagramContextMenu = this.menuDiagram;
            dbNode.DiagramFolderContextMenu = this.menuDiagFolder;
            dbNode.ViewContextMenu = this.menuView;

            pipeNode.Nodes.Add(dbNode);
            // EnsureVisible expands the pipe node if needed and scrolls so the new database is in
            // view.
            dbNode.EnsureVisible();

            // The database joins the connection's list before its schema loads. openDatabases gets
            // it only when loading succeeds, and on failure the database is closed again but stays
            // listed.
            conn.Databases.Add(dbProps);

            try
            {
                ((DbDatabase)dbProps.Database).LoadSchema();
                dbNode.Populate();
                dbNode.Expand();
                // openDatabases is updated directly here, since this DatabaseProperties never had
                // the Opened handler attached.
                openDatabases.Add(dbProps);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error",
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                dbProps.Database.Close();
            }
        }

        /// <summary>
        /// The target comes from SelectedNode rather than from the event arguments, so the
        /// selection must still be the node on which New Diagram was chosen. Both the database menu
        /// item and the diagram-folder item call menuDbNewDiagram_Click.
        /// </summary>
        void m_dbUI_DiagramCreated(object sender, DiagramCreatedEventArgs e)
        {
            TreeNode d =treeExplorer.SelectedNode;
            if (d == null)
            {
                return;
            }

            DiagramTreeNode dn = new DiagramTreeNode(e.DiagramProperties,
                (int)Image.Diagram, (int)Image.OpenDiagram);
            dn.Tag = e.DiagramProperties;
            dn.ContextMenuStrip = this.menuDiagram;

            // The selection is either the "Diagrams" folder itself or the database node. In the
            // second case the diagrams folder is its third child, after Tables and Views.
            if (d.Text == "Diagrams")
            {
                d.Nodes.Add(dn);
            }
            else
            {
                d.Nodes[2].Nodes.Add(dn);
            }
        }

        public TableUI TableUI
        {
            get { return m_tableUI; }
        }

        public ColumnUI ColumnUI
        {
            get { return m_columnUI; }
        }

        public IndexUI IndexUI
        {
            get { return m_indexUI; }
        }

        public ForeignKeyUI ForeignKeyUI
        {
            get { return m_fkUI; }
        }

        public DatabaseUI DatabaseUI
        {
            get { return m_dbUI; }
        }

        public DiagramUI DiagramUI
        {
            get { return m_diagramUI; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs on every handle creation. If the handle is ever recreated, the new DeviceMonitor
        /// replaces the earlier one and gets the new handle.
        /// </summary>
        void DataExplorer_HandleCreated(object sender, EventArgs e)
        {
            m_deviceMonitor = new DeviceMonitor(this.Handle);
        }

        /// <summary>
        /// Hooked only on RAPI and socket pipes after they connect. Invoke blocks the raising
        /// thread until PipeAbortMessageBox returns.
        /// </summary>
        void Pipe_PipeAbort(object sender, PipeAbortEventArgs e)
        {
            // Pipe events are marshalled onto the UI thread because the handler touches tree nodes
            // and controls.
            Invoke(invokePipeAbort, new object[] { e });
        }

        /// <summary>
        /// Hooked on the local, RAPI and socket pipes. A sender that is not a Pipe leaves e exactly
        /// as the pipe set it.
        /// </summary>
        void Pipe_PipeTimeout(object sender, PipeTimeoutEventArgs e)
        {
            // Timeouts on server-type pipes are never shown to the user. Cancel is cleared so the
            // pipe keeps waiting. Other pipe types ask through the dialog on the UI thread.
            if (sender is Pipe)
            {
                Pipe pipe = sender as Pipe;
                if (pipe.ConnectionType != PipeConnectionType.Server)
                {
                    // Invoke blocks until PipeTimeoutMessageBox returns, so the Cancel value the
                    // user chose is set before the pipe reads e.
                    Invoke(invokePipeTimeout, new object[] { e });
                    return;
                }

                e.Cancel = false;
            }
        }

        /// <summary>
        /// Builds a new list on each call in the order local, RAPI, sockets, with the two fixed
        /// connections included only while their pipes are open. The caller gets its own list, so
        /// changing it does not touch m_listSocket.
        /// </summary>
        public List<PipeConnection> GetPipeConnectionList()
        {
            List<PipeConnection> list = new List<PipeConnection>();

            if (m_localConn.Pipe.IsOpen)
            {
                list.Add(m_localConn);
            }
            if (m_rapiConn.Pipe.IsOpen)
            {
                list.Add(m_rapiConn);
            }
            foreach (SocketConnection conn in m_listSocket)
            {
                list.Add(conn);
            }

            return list;
        }

        /// <summary>
        /// Returns the open connection whose sync client carries this GUID, or null when none
        /// matches. Socket connections are not checked for IsOpen because m_listSocket only holds
        /// connections that connected successfully and have not been closed.
        /// </summary>
        private PipeConnection GetPipeConnection(System.Guid guid)
        {
            if (m_localConn.Pipe.IsOpen &&
                m_localConn.SyncClient.HasGuid &&
                m_localConn.SyncClient.Guid == guid)
            {
                return m_localConn;
            }
            if (m_rapiConn.Pipe.IsOpen &&
                m_rapiConn.SyncClient.HasGuid &&
                m_rapiConn.SyncClient.Guid == guid)
            {
                return m_rapiConn;
            }
            // The first match wins. If two connections report the same GUID, the earlier one in
            // local, RAPI, socket order is returned.
            foreach (SocketConnection conn in m_listSocket)
            {
                if (conn.SyncClient.HasGuid &&
                    conn.SyncClient.Guid == guid)
                {
                    return conn;
                }
            }

            return null;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on the UI thread through Invoke from Pipe_PipeTimeout, so the modal dialog is owned
        /// by the UI message loop.
        /// </summary>
        private void PipeTimeoutMessageBox(PipeTimeoutEventArgs e)
        {
            PipeTimeoutDialog dlg = new PipeTimeoutDialog(e);
            // Any answer other than OK cancels the pipe operation.
            e.Cancel = !(dlg.ShowDialog() == DialogResult.OK);
        }

        /// <summary>
        /// Called on the UI thread through Invoke. Unlike CloseRapiPipe, the databases are not
        /// closed here. Their nodes are only reset and collapsed, because the pipe they would close
        /// through has already been aborted.
        /// </summary>
        private void PipeAbortMessageBox(PipeAbortEventArgs e)
        {
            // Only an abort of the ActiveSync pipe is handled. Aborts on socket pipes are received
            // but leave the tree as it is.
            if (e.Pipe == m_rapiConn.Pipe)
            {
                // Close all the databases and tables
                foreach (TreeNode n in m_nodeRapi.Nodes)
                {
                    DatabaseProperties dbProps = n.Tag as DatabaseProperties;
                    if (dbProps == null)
                    {
                        // A child node without DatabaseProperties ends the whole method here, so
                        // the save, recycle and node removal below do not run.
                        return;
                    }

                    // The closed-database image is restored and the children are dropped, so a
                    // later open rebuilds them.
                    n.ImageIndex = (int)Image.Database;
                    n.SelectedImageIndex = (int)Image.Database;
                    n.Nodes.Clear();
                }

                // The database list is saved and the config written before Recycle, while the
                // connection still holds the list.
                m_rapiConn.Databases.Save();
                m_mainForm.SaveConfigFile();

                // Recycle readies m_rapiConn for the next connect from toolRapi_Click.
                m_rapiConn.Recycle();

                m_nodeRapi.Nodes.Clear();
                // The node is removed and the field cleared, so the next successful ActiveSync
                // connect builds a fresh node.
                m_nodeDbRoot.Nodes.Remove(m_nodeRapi);
                m_nodeRapi = null;

                // The button goes back to its "open" image and tooltip, so the next click starts a
                // connect instead of a close.
                toolRapi.Image = Properties.Resources.ActiveSync;
                toolRapi.ToolTipText = "Open ActiveSync connection";

                // HResult is shown as a plain decimal number from ToString.
                MessageBox.Show("RAPI Pipe was forcefully disconnected with error " +
                    e.HResult.ToString(), "Pipe Abort", MessageBoxButtons.OK);
            }
        }
        #endregion

        #region GUI Methods

        /// <summary>
        /// Folder and sync table nodes have no Tag, so selecting them passes null to the editor.
        /// Any other node passes its properties object unchanged.
        /// </summary>
        private void OnObjectSelected(object selected)
        {
            m_propEditor.SelectedObject = selected;
        }

        /// <summary>
        /// Saves the database list of every connection, including the local and RAPI ones whether
        /// or not their pipes are open, and every socket connection still in m_listSocket.
        /// </summary>
        public void Save()
        {
            m_localConn.Databases.Save();
            m_rapiConn.Databases.Save();
            foreach (SocketConnection conn in m_listSocket)
            {
                conn.Databases.Save();
            }
        }

        /// <summary>
        /// Every connection's databases are closed before its pipe, because closing needs the pipe
        /// still open.
        /// </summary>
        public void ClosePipes()
        {
            m_localConn.Databases.CloseAll();
            m_localConn.Pipe.Close();
            m_rapiConn.Databases.CloseAll();
            m_rapiConn.Pipe.Close();
            // Each socket connection is closed in the same order as the fixed ones: databases
            // first, then the pipe.
            foreach (SocketConnection conn in m_listSocket)
            {
                conn.Databases.CloseAll();
                conn.Pipe.Close();
            }
        }

        /// <summary>
        /// nodeSocket must be a socket pipe node whose Tag is PipeProperties. It is called from
        /// menuFileCloseConnection_Click only after the Tag was checked to hold a SocketConnection.
        /// </summary>
        private void CloseSocketPipe(TreeNode nodeSocket)
        {
            PipeProperties pipePropsSocket = nodeSocket.Tag as PipeProperties;
            SocketConnection conn = pipePropsSocket.PipeConnection as SocketConnection;

            // Close all the databases and tables
            foreach (TreeNode n in nodeSocket.Nodes)
            {
                DatabaseProperties dbProps = n.Tag as DatabaseProperties;
                if (dbProps == null)
                {
                    // Same early return as in CloseRapiPipe: a child that is not a database stops
                    // the method, and the socket stays listed and connected.
                    return;
                }

                SqlCeDatabase db = dbProps.Database;

                // Close reports success as a bool. A database that stays open keeps its expanded
                // children, but its node goes away with the socket node below anyway.
                if (db.Close() == true)
                {
                    n.ImageIndex = (int)Image.Database;
                    n.SelectedImageIndex = (int)Image.Database;
                    n.Nodes.Clear();
                }
            }

            // The database list is kept, as the ActiveSync connection keeps it, for the next
            // connection to the device. The node and list entry are removed before the pipe
            // closes: once it is out of m_listSocket, Save, ClosePipes and GetPipeConnection no
            // longer see it.
            conn.Databases.Save();
            m_nodeDbRoot.Nodes.Remove(nodeSocket);
            m_listSocket.Remove(conn);
            pipePropsSocket.PipeConnection.Pipe.Close();
        }

        /// <summary>
        /// Requires m_nodeRapi to be set, so it may only run while the RAPI connection is up.
        /// toolRapi_Click checks Pipe.IsOpen first, and the close menu appears only on the RAPI
        /// node.
        /// </summary>
        private void CloseRapiPipe()
        {
            // Close all the databases and tables
            foreach (TreeNode n in m_nodeRapi.Nodes)
            {
                DatabaseProperties dbProps = n.Tag as DatabaseProperties;
                if (dbProps == null)
                {
                    // As in PipeAbortMessageBox, a non-database child returns from the whole
                    // method and skips the teardown below.
                    return;
                }

                SqlCeDatabase db = dbProps.Database;

                // A database that refuses to close keeps its expanded nodes until the whole
                // ActiveSync node is cleared below.
                if (db.Close() == true)
                {
                    n.ImageIndex = (int)Image.Database;
                    n.SelectedImageIndex = (int)Image.Database;
                    n.Nodes.Clear();
                }
            }

            // The list is saved and the config file written before Recycle, the same order as the
            // abort path, so the device's database list survives into the next session.
            m_rapiConn.Databases.Save();
            m_mainForm.SaveConfigFile();

            m_rapiConn.Recycle();

            m_nodeRapi.Nodes.Clear();
            m_nodeDbRoot.Nodes.Remove(m_nodeRapi);
            m_nodeRapi = null;

            toolRapi.Image = Properties.Resources.ActiveSync;
            toolRapi.ToolTipText = "Open ActiveSync connection";
        }

        /// <summary>
        /// Called from BeforeExpand for nodes tagged with SyncProperties. Any other node returns at
        /// once.
        /// </summary>
        private void ExpandSyncSource(TreeNode node)
        {
            SyncProperties syncProps = node.Tag as SyncProperties;

            if (syncProps == null)
            {
                return;
            }

            SyncSource syncSrc = syncProps.Source;

            // A sync source starts with exactly one "\" placeholder child from TreeAddSyncSource.
            // Any other child count means it was already expanded, so the Clients and Tables
            // folders are built only once.
            if (node.Nodes.Count != 1)
            {
                return;
            }

            // The placeholder is dropped and the two folders are added in fixed order: Clients at
            // index 0 and Tables at index 1. menuSyncSourceAddClient_Click and
            // menuSyncClientSynchronize_Click rely on that layout.
            node.Nodes.Clear();
            TreeNode nodeClients = new TreeNode("Clients", (int)Image.Folder, (int)Image.FolderOpen);
            TreeNode nodeTables = new TreeNode("Tables", (int)Image.Folder, (int)Image.FolderOpen);
            node.Nodes.Add(nodeClients);
            node.Nodes.Add(nodeTables);

            try
            {
                // Each catch resets the cursor before its dialog appears, so the message is not
                // shown under a wait cursor. The assignment after the try covers the success path.
                Cursor = Cursors.WaitCursor;
                // A failed client load only shows a message. The loop below still runs over
                // whatever Clients the source holds, and the tables are still listed.
                syncSrc.LoadClients();
            }
            catch (DbException de)
            {
                GuiDbExceptionDialog dlg = new GuiDbExceptionDialog(de);
                Cursor = Cursors.Default;
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;

            foreach (SyncClient client in syncSrc.Clients)
            {
                TreeNode nodeClient = new TreeNode(client.Name,
                    (int)Image.PocketPC, (int)Image.PocketPC);

                // The properties object keeps a reference back to its node.
                nodeClient.Tag = new SyncClientProperties(client, nodeClient);

                nodeClient.ContextMenuStrip = this.menuSyncClient;
                nodeClients.Nodes.Add(nodeClient);
            }

            // No schema load is made here. The Tables folder lists whatever tables the source's
            // database object already holds, and an empty collection leaves the folder empty.
            OleDbDatabase accDb = syncSrc.Database;

            foreach (OleDbTable dbTable in accDb.Tables)
            {
                // Tables whose names start with "MSys" are left out of the list, including the
                // MSysSyncTables table used to detect tracking.
                if (dbTable.Name.StartsWith("MSys") == false)
                {
                    // Sync table and column nodes get no Tag and no context menu, so selecting one
                    // clears the property editor and double-clicking does nothing.
                    TreeNode nodeTable = new TreeNode(dbTable.Name);
                    // UserInt is added to the base image index, so the images that follow
                    // TableUnsel in the image list are chosen by the table's UserInt value.
                    // UserInt must stay within that small run, or another icon is shown.
                    nodeTable.ImageIndex = (int)Image.TableUnsel + dbTable.UserInt;
                    // With the image list as loaded, UserInt 0, 1 and 2 give indexes 30, 31 and
                    // 32, whose keys are TableUnsel.ico, TableExport.ico and TableSync.ico.
                    nodeTable.SelectedImageIndex = (int)Image.TableUnsel + dbTable.UserInt;
                    nodeTables.Nodes.Add(nodeTable);

                    foreach (OleDbColumn dbColumn in dbTable.Columns)
                    {
                        // The s_gen and s_guid columns are hidden from the table listing, so only
                        // the user's own columns appear.
                        if (dbColumn.Name != "s_gen" &&
                            dbColumn.Name != "s_guid")
                        {
                            TreeNode nodeColumn = new TreeNode(dbColumn.Name);
                            // The same offset scheme as for tables: ColumnUnsel plus the column's
                            // UserInt selects the column image.
                            nodeColumn.ImageIndex = (int)Image.ColumnUnsel + dbColumn.UserInt;
                            // With UserInt 0, 1 and 2 the column images are 33, 34 and 35, keyed
                            // ColumnUnsel.ico, ColumnExport.ico and ColumnSync.ico in imlTree.
                            nodeColumn.SelectedImageIndex = (int)Image.ColumnUnsel + dbColumn.UserInt;
                            nodeTable.Nodes.Add(nodeColumn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one source node with its "\" placeholder and picks its image from IsSelected.
        /// Only JetAccess sources are attached, so a source of any other type is built but never
        /// reaches the tree.
        /// </summary>
        private void TreeAddSyncSource(SyncSource syncSrc)
        {
            TreeNode srcNode = new TreeNode(syncSrc.Name);
            TreeNode fakeNode = new TreeNode(@"\");

            SyncProperties syncProps = new SyncProperties(syncSrc, srcNode);

            srcNode.Tag = syncProps;
            srcNode.ContextMenuStrip = this.menuSyncSource;
            srcNode.Nodes.Add(fakeNode);

            // Selected sources use the sync-database image, and the rest use the unselected one.
            // The same image is used when the node is selected in the tree.
            if (syncSrc.IsSelected)
            {
                srcNode.ImageIndex = (int)Image.DatabaseSync;
                srcNode.SelectedImageIndex = (int)Image.DatabaseSync;
            }
            else
            {
                srcNode.ImageIndex = (int)Image.DatabaseUnsel;
                srcNode.SelectedImageIndex = (int)Image.DatabaseUnsel;
            }

            if (syncSrc.SyncSourceType == SyncSourceType.JetAccess)
            {
                m_nodeSyncAccess.Nodes.Add(srcNode);
            }
        }

        /// <summary>
        /// Builds the Desktop Sync branch. It is called from the constructor after
        /// AddDatabaseNodes, because the device id depends on whether the local pipe connected
        /// there.
        /// </summary>
        private void AddSyncNodes()
        {
            // "default" is used as the device id when the local pipe is not open. Otherwise the
            // local sync client's GUID is used, and one is created first if missing.
            string deviceId = "default";

            m_nodeSyncRoot = new TreeNode("Desktop Sync", (int)Image.DesktopSync,
                (int)Image.DesktopSync);
            treeExplorer.Nodes.Add(m_nodeSyncRoot);

            if (m_localConn.Pipe.IsOpen)
            {
                SqlCeSyncClient client = new SqlCeSyncClient(m_localConn.Pipe);
                if (client.HasGuid == false)
                {
                    client.Guid = System.Guid.NewGuid();                  
                }

                // When the pipe is open, deviceId is always the GUID string, either the stored one
                // or the one just generated.
                deviceId = client.Guid.ToString();
            }

            m_syncSources = new SyncSourceList(@"SOFTWARE\Dallerex\DesktopSync\Sources",
                deviceId, m_license);

            // Load fills the list before the folder is built. TreeAddSyncSource then attaches each
            // loaded source, and a source added later by prepare goes through the same method.
            m_syncSources.Load();

            m_nodeSyncAccess = new TreeNode("Microsoft Access", (int)Image.Folder,
                (int)Image.FolderOpen);
            m_nodeSyncAccess.ContextMenuStrip = this.menuSyncFolder;

            // The Access folder is the only child of the sync root. Every sync source node hangs
            // below it.
            m_nodeSyncRoot.Nodes.Add(m_nodeSyncAccess);

            foreach (SyncSource syncSrc in m_syncSources)
            {
                TreeAddSyncSource(syncSrc);
            }
        }

        /// <summary>
        /// Creates the Databases root and, when the local pipe connects, the Desktop node with one
        /// closed node per database in the local connection's list. The databases are listed but
        /// not opened here.
        /// </summary>
        private void AddDatabaseNodes()
        {
            m_nodeDbRoot = new TreeNode("Databases", (int)Image.Databases, (int)Image.Databases);
            treeExplorer.Nodes.Add(m_nodeDbRoot);

            // On a failed local connection nothing is added under the root and no database events
            // are hooked.
            PipeStatus status = m_localConn.TryConnect();
            if (status != PipeStatus.Ok)
            {
                MessageBox.Show("Failed to connect to the device via local server: (" +
                    status.ToString() + ")", "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            TreeNode pipeNode =
                new TreeNode("Desktop", (int)Image.Computer, (int)Image.Computer);
            PipeProperties pipeProp = new PipeProperties(m_localConn, pipeNode);
            // Need to increase the pipe buffer, otherwise imports/exports will be slower.
            m_localConn.Pipe.MaxInputSize = 131072;

            pipeNode.Tag = pipeProp;
            pipeNode.ContextMenuStrip = this.menuFile;

            m_nodeDbRoot.Nodes.Add(pipeNode);

            // Each listed database gets a node shown with the closed image and no children.
            // DatabaseTreeNode builds its children later through Populate when the database is
            // opened.
            for (int iDb = 0; iDb < m_localConn.Databases.Count; iDb++)
            {
                DatabaseProperties dbProps = m_localConn.Databases[iDb];

                DatabaseTreeNode dbNode =
                    new DatabaseTreeNode(dbProps, (int)Image.Database,
                    (int)Image.Database);
                dbNode.Tag = dbProps;
                dbNode.ContextMenuStrip = this.menuDb;
                dbNode.TableContextMenu = this.menuTable;
                dbNode.TableFolderContextMenu = this.menuTableFolder;
                dbNode.DiagramContextMenu = this.menuDiagram;
                dbNode.DiagramFolderContextMenu = this.menuDiagFolder;
                dbNode.ViewContextMenu = this.menuView;

                pipeNode.Nodes.Add(dbNode);

                // These handlers keep openDatabases in step with databases opening and closing
                // from any UI class.
                dbProps.Opened += new EventHandler(dbProps_Opened);
                dbProps.Closed += new EventHandler(dbProps_Closed);
            }

            // The Desktop node is selected and expanded, so the first context-menu or MenuOpen
            // action targets it.
            treeExplorer.SelectedNode = pipeNode;
            pipeNode.Expand();
        }

        /// <summary>
        /// Raised for Desktop databases hooked in AddDatabaseNodes. List.Remove on an entry that is
        /// not present returns false and changes nothing.
        /// </summary>
        void dbProps_Closed(object sender, EventArgs e)
        {
            DatabaseProperties props = sender as DatabaseProperties;

            this.openDatabases.Remove(props);    
        }

        /// <summary>
        /// Add makes no check for an existing entry. Each close removes one entry.
        /// </summary>
        void dbProps_Opened(object sender, EventArgs e)
        {
            DatabaseProperties props = sender as DatabaseProperties;

           this.openDatabases.Add(props);
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see later opens and closes as they happen.
        /// </summary>
        public List<DatabaseProperties> OpenDatabases
        {
            get
            {
                return openDatabases;
            }
        }

        /// <summary>
        /// The node must be a DatabaseTreeNode. Populate builds its child folders from the schema
        /// the database currently holds, so ReloadView calls LoadSchema first when the schema must
        /// be reread.
        /// </summary>
        private void ExpandDatabase(TreeNode node)
        {
            DatabaseTreeNode dbNode = node as DatabaseTreeNode;
            dbNode.Populate();
        }

        /// <summary>
        /// One child per index column, shown with the column image and its next index when
        /// selected. The tooltip shows the column's Collation value as text.
        /// </summary>
        private void ExpandIndexColumns(TreeNode node, SqlCeIndex index)
        {
            for (int k = 0; k < index.Columns.Count; k++)
            {
                SqlCeIndexColumn indexColumn = index.Columns[k] as SqlCeIndexColumn;
                IndexColumnProperties icProps = new IndexColumnProperties(indexColumn);

                TreeNode n = new TreeNode(indexColumn.Name, (int)Image.Column,
                   (int)Image.Column + 1);

                n.ToolTipText = indexColumn.Collation.ToString();
                n.Tag = icProps;
                node.Nodes.Add(n);
            }
        }

        private void ExpandTable(TreeNode node)
        {
            // fake node is "\"
            if (node.Nodes.Count != 1)
            {
                return;
            }

            // "\" is the placeholder child added so the expand arrow shows. It is replaced by the
            // real folders only on the first expansion.
            if (node.Nodes[0].Text == @"\")
            {
                TableProperties tableProperties = node.Tag as TableProperties;

                // A table node without TableProperties is left unexpanded.
                if (tableProperties == null)
                {
                    // Became null somewhere
                    return;
                }

                DbTable dbTable = tableProperties.Table;

                // The table schema is reread before anything is counted, so the folders reflect
                // the database, not an earlier load.
                dbTable.LoadSchema();

                node.Nodes.Clear();

                // Constraint count is one for a primary key (if any), plus the unique constraints,
                // plus the foreign keys. With none of them the Constraints folder is omitted.
                int constraintCount = dbTable.PrimaryKey == null ? 0 : 1;
                constraintCount += dbTable.UniqueConstraints.Count;
                constraintCount += dbTable.ForeignKeys.Count;

                // Folders are added in the order Columns, Constraints, Indexes. Each is omitted
                // when it would be empty.
                if (dbTable.Columns.Count > 0)
                {
                    TreeNode columnsNode = new TreeNode("Columns", (int)Image.Folder,
                       (int)Image.FolderOpen);
                    for (int j = 0; j < dbTable.Columns.Count; j++)
                    {
                        DbColumn column = dbTable.Columns[j];

                        // Column labels read like "Id (int)", with the type lowercased. The
                        // tooltip keeps the type's original case.
                        string sqlType = column.FullSqlType.ToLower();
                        string columnName = string.Format("{0} ({1})",
                            column.Name, sqlType);

                        // A key column uses images 11 and 12, and a plain column uses 9 and 10.
                        Image nImage = column.IsKey ? Image.Key : Image.Column;

                        // The open image is the next index after the closed one, for both key and
                        // plain columns.
                        TreeNode n = new TreeNode(columnName, (int)nImage,
                            (int)nImage + 1);

                        ColumnProperties columnProps =
                            new ColumnProperties(column as SqlCeColumn, n);

                        n.Tag = columnProps;
                        n.ContextMenuStrip = this.menuColumn;
                        n.ToolTipText = column.FullSqlType;
                        columnsNode.Nodes.Add(n);
                    }

                    node.Nodes.Add(columnsNode);
                }

                if (constraintCount > 0)
                {
                    TreeNode tablespecNode = new TreeNode("Constraints", (int)Image.Folder, (int)Image.FolderOpen);
                    SqlCeIndex index;
                    IndexProperties indexProp;

                    // PrimaryKey is read as a SqlCeIndex. A table with no primary key gives null,
                    // and only the unique and foreign-key entries then appear under Constraints.
                    index = dbTable.PrimaryKey as SqlCeIndex;
                    node.Nodes.Add(tablespecNode);
                    if (index != null)
                    {
                        indexProp = new IndexProperties(index, tableProperties.DatabaseProperties);
                        TreeNode pkNode = new TreeNode(index.Name,
                            (int)Image.PrimaryKey, (int)Image.PrimaryKeyOpen);
                        pkNode.Tag = indexProp;
                        pkNode.ContextMenuStrip = this.menuIndex;
                        pkNode.ToolTipText = "Primary Key";
                        ExpandIndexColumns(pkNode, index);
                        tablespecNode.Nodes.Add(pkNode);
                    }

                    foreach (SqlCeIndex unique in dbTable.UniqueConstraints)
                    {
                        indexProp = new IndexProperties(unique, tableProperties.DatabaseProperties);
                        TreeNode ucNode = new TreeNode(unique.Name,
                            (int)Image.Unique, (int)Image.UniqueOpen);
                        ucNode.Tag = indexProp;
                        ucNode.ContextMenuStrip = this.menuIndex;
                        ucNode.ToolTipText = "Unique Constraint";
                        ExpandIndexColumns(ucNode, unique);
                        tablespecNode.Nodes.Add(ucNode);
                    }

                    foreach (SqlCeForeignKey fkey in dbTable.ForeignKeys)
                    {
                        ForeignKeyProperties fkProperties = new ForeignKeyProperties(fkey);
                        TreeNode n = new TreeNode(fkey.Name,
                            (int)Image.ForeignKey, (int)Image.ForeignKeyOpen);
                        n.Tag = fkProperties;
                        n.ContextMenuStrip = this.menuForeignKey;

                        // Each foreign-key column becomes a child of the key node, tagged with
                        // FkColumnProperties and labelled with the column's name.
                        for (int n1 = 0; n1 < fkey.Columns.Count; n1++)
                        {
                            SqlCeColumn col = fkey.Columns[n1] as SqlCeColumn;
                            FkColumnProperties fkcProps =
                                new FkColumnProperties(col, fkey.Columns[n1] as SqlCeColumn);
                            TreeNode fnode = new TreeNode(col.Name, (int)Image.Column,
                               (int)Image.Column + 1);
                            fnode.Tag = fkcProps;
                            fnode.ToolTipText = "Foreign Key";
                            n.Nodes.Add(fnode);
                        }
                        tablespecNode.Nodes.Add(n);
                    }
                }

                if (dbTable.Indexes.Count > 0)
                {
                    TreeNode indexesNode = new TreeNode("Indexes", (int)Image.Folder,
                       (int)Image.FolderOpen);
                    for (int i = 0; i < dbTable.Indexes.Count; i++)
                    {
                        SqlCeIndex index = dbTable.Indexes[i] as SqlCeIndex;
                        IndexProperties indexProp =
                            new IndexProperties(index, tableProperties.DatabaseProperties);

                        TreeNode n = new TreeNode(index.Name, (int)Image.Index,
                           (int)Image.IndexOpen);
                        n.Tag = indexProp;
                        n.ContextMenuStrip = this.menuIndex;

                        // Index nodes get a tooltip from IsUnique, while primary-key and
                        // unique-constraint nodes above carry fixed tooltips.
                        if (index.IsUnique)
                        {
                            n.ToolTipText = "Unique";
                        }
                        else
                        {
                            n.ToolTipText = "Non Unique";
                        }

                        ExpandIndexColumns(n, index);

                        indexesNode.Nodes.Add(n);
                    }
                    node.Nodes.Add(indexesNode);
                }
            }
        }

        /// <summary>
        /// Reached from MenuOpen when a pipe node is selected. The dialog picks a file on that
        /// connection's pipe. A file already in the connection's list is reopened through
        /// DatabaseUI, and any other file is opened and added as a new node.
        /// </summary>
        private void OpenUnlistedDatabase(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            if (node.Tag is PipeProperties)
            {
                PipeProperties pipeProps = node.Tag as PipeProperties;
                PipeConnection conn = pipeProps.PipeConnection;

                if (conn != null)
                {
                    // The database object is bound to the connection's pipe. The dialog fills its
                    // file name and settings, and it is disposed on every path that does not keep
                    // it.
                    SqlCeDatabase db = new SqlCeDatabase(conn.Pipe);

                    SqlCeDatabaseDialog dlg = new SqlCeDatabaseDialog(db, conn.Pipe);
                    dlg.CreateMode = false;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Check if opened
                        int iFound = conn.Databases.IndexOf(db.FileName);
                        // IndexOf returns -1 when the file is not in the connection's list.
                        // Otherwise a node with the same name, compared without regard to case, is
                        // reopened and the new database object is discarded.
                        if (iFound != -1)
                        {
                            foreach (TreeNode n in node.Nodes)
                            {
                                DatabaseProperties dbProps = n.Tag as DatabaseProperties;
                                // The comparison ignores case and culture, so "Orders.sdf" in the
                                // list matches "ORDERS.SDF" from the dialog.
                                StringComparer strComp = StringComparer.InvariantCultureIgnoreCase;
                                if (dbProps != null && strComp.Compare(dbProps.FileName,
                                    db.FileName) == 0)
                                {
                                    m_dbUI.Open(n);
                                    db.Dispose();
                                    return;
                                }
                            }
                        }

                        // A listed file whose node is not found among the pipe node's children
                        // falls through to this point and is opened as a new node.
                        if (db.Open())
                        {
                            DatabaseProperties props = new DatabaseProperties(db);
                            DatabaseTreeNode dbNode = new DatabaseTreeNode(props, 
                                (int)Image.OpenDatabase, (int)Image.OpenDatabase);
                            // AskPassword follows whether the dialog was given a password.
                            props.AskPassword = dlg.HasPassword;

                            dbNode.Tag = props;
                            dbNode.ContextMenuStrip = this.menuDb;
                            dbNode.TableContextMenu = this.menuTable;
                            dbNode.TableFolderContextMenu = this.menuTableFolder;
                            dbNode.DiagramContextMenu = this.menuDiagram;
                            dbNode.DiagramFolderContextMenu = this.menuDiagFolder;
                            dbNode.ViewContextMenu = this.menuView;

                            node.Nodes.Add(dbNode);

                            // The node is attached before the schema loads. The database is added
                            // to the connection's list only after expansion succeeds.
                            db.LoadSchema();
                            ExpandDatabase(dbNode);
                            dbNode.EnsureVisible();
                            conn.Databases.Add(props);
                        }
                        else
                        {
                            // The pipe's recorded error becomes a SqlCeException for the detailed
                            // dialog. With no recorded error only a generic message is shown.
                            if (conn.Pipe.ErrorCount > 0)
                            {
                                PipeMessage err = conn.Pipe.GetError();
                                SqlCeException sce = new SqlCeException(err);
                                GuiDbExceptionDialog dlg1 = new GuiDbExceptionDialog(sce);
                                dlg1.ShowDialog();
                            }
                            else
                            {
                                MessageBox.Show("Failed to open database.", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            db.Dispose();
                        }
                    }
                    else
                    {
                        db.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Called after an import and from the toolbar refresh. Every child of each pipe node must
        /// carry DatabaseProperties. Closed databases are left as they are, and open ones get the
        /// open image back along with rebuilt children.
        /// </summary>
        public void ReloadView()
        {
            foreach (TreeNode ptn in m_nodeDbRoot.Nodes)
            {
                foreach (TreeNode cn in ptn.Nodes)
                {
                    DatabaseProperties dbProps = cn.Tag as DatabaseProperties;
                    // ReloadView rereads each open database's schema before rebuilding.
                    // RefreshView below rebuilds from the schema already loaded.
                    if (dbProps.Database.IsOpen)
                    {
                        cn.Nodes.Clear();
                        cn.ImageIndex = (int)Image.OpenDatabase;
                        cn.SelectedImageIndex = (int)Image.OpenDatabase;

                        dbProps.Database.LoadSchema();
                        ExpandDatabase(cn);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike ReloadView, node images are left untouched and no schema is reread.
        /// </summary>
        public void RefreshView()
        {
            foreach (TreeNode ptn in m_nodeDbRoot.Nodes)
            {
                foreach (TreeNode cn in ptn.Nodes)
                {
                    DatabaseProperties dbProps = cn.Tag as DatabaseProperties;
                    if (dbProps.Database.IsOpen)
                    {
                        cn.Nodes.Clear();
                        ExpandDatabase(cn);
                    }
                }
            }
        }

        /// <summary>
        /// Requires a selected node. Tags other than pipe, database and table properties do
        /// nothing.
        /// </summary>
        public void MenuOpen()
        {
            TreeNode selNode = treeExplorer.SelectedNode;

            if (selNode.Tag is PipeProperties)
            {
                OpenUnlistedDatabase(selNode);
            }
            else if (selNode.Tag is DatabaseProperties)
            {
                m_dbUI.Open(selNode);
            }
            else if (selNode.Tag is TableProperties)
            {
                m_tableUI.Open(selNode);
            }
        }
        #endregion
        #region Event Handlers

        private void treeExplorer_AfterSelect(object sender, TreeViewEventArgs e)
        {
            OnObjectSelected(e.Node.Tag);
        }

        /// <summary>
        /// Only expand actions build children, and collapse passes straight through. Tables and
        /// sync sources are the node kinds that fill themselves here, both by replacing their "\"
        /// placeholder.
        /// </summary>
        private void treeExplorer_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action == TreeViewAction.Expand)
            {
                if (e.Node.Tag is TableProperties)
                {
                    ExpandTable(e.Node);
                }
                else if (e.Node.Tag is SyncProperties)
                {
                    ExpandSyncSource(e.Node);
                }
            }
        }

        private void treeExplorer_MouseDown(object sender, MouseEventArgs e)
        {
            // Mono opens a node's context menu on the press, before NodeMouseClick, so the node
            // under the mouse is selected here already.
            if (e.Button == MouseButtons.Right && treeExplorer.GetNodeAt(e.X, e.Y) != null)
            {
                treeExplorer.SelectedNode = treeExplorer.GetNodeAt(e.X, e.Y);
            }
        }

        private void treeExplorer_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click moves the selection to the clicked node, because every
                // context-menu handler acts on SelectedNode rather than on the node under the
                // mouse.
                treeExplorer.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Index nodes open through TableUI, the same path as the index menu's Open item. View
        /// nodes open a new query with the view's SQL command.
        /// </summary>
        private void treeExplorer_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag is DatabaseProperties)
            {
                m_dbUI.Open(e.Node);
            }
            else if (e.Node.Tag is TableProperties ||
                e.Node.Tag is IndexProperties)
            {
                m_tableUI.Open(e.Node);
            }
            else if (e.Node.Tag is DiagramProperties)
            {
                m_diagramUI.Open(e.Node);
            }
            else if (e.Node.Tag is ViewProperties)
            {
                ViewProperties v = (ViewProperties)e.Node.Tag;
                m_dbUI.NewQuery(v.SqlCommand);
            }
        }

        private void treeExplorer_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (!(e.Node.Tag is TableProperties) && !(e.Node.Tag is IndexProperties) && 
                !(e.Node.Tag is ColumnProperties))
            {
                // Only tables, indexes and columns can be renamed in place. Every other node
                // cancels the edit before it starts.
                e.CancelEdit = true;
            }
        }

        private void treeExplorer_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label means the edit was abandoned, so nothing is renamed.
            if (e.Label == null)
            {
                return;
            }

            if (e.Node.Tag is TableProperties)
            {
                TableProperties tabProps = e.Node.Tag as TableProperties;
                SqlCeTable dbTable = tabProps.SqlCeTable;

                try
                {
                    // An unchanged name makes no database call, and the tree keeps the label as
                    // entered.
                    if (dbTable.Name != e.Label)
                    {
                        dbTable.Rename(e.Label);
                    }
                }
                catch (DbException de)
                {
                    GuiDbExceptionDialog dlg = new GuiDbExceptionDialog(de);
                    dlg.ShowDialog();
                    // Cancelling the edit puts the old label back when the rename failed.
                    e.CancelEdit = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    e.CancelEdit = true;
                }
            }
            else if (e.Node.Tag is IndexProperties)
            {
                IndexProperties indexProps = e.Node.Tag as IndexProperties;
                SqlCeIndex sqlIndex = indexProps.Index;

                try
                {
                    if (sqlIndex.Name != e.Label)
                    {
                        // Primary keys and unique constraints are renamed by dropping them and
                        // then creating them again under the new name with square-brace
                        // delimiters. Plain indexes use Rename.
                        if (sqlIndex.IsPrimaryKey || sqlIndex.IsUniqueConstraint)
                        {
                            // Both statements run on one command object by swapping CommandText.
                            // SetName updates the in-memory index name only after both have
                            // executed.
                            using (SqlCeCmd2 cmdDrop = new SqlCeCmd2(sqlIndex.SqlCeTable.SqlCeDatabase, sqlIndex.DropCommand))
                            {
                                cmdDrop.Execute();

                                cmdDrop.CommandText = sqlIndex.GetCreateCommand(e.Label, ColumnDelimiter.SquareBrace);
                                cmdDrop.Execute();
                                sqlIndex.SetName(e.Label);
                            }
                        }
                        else
                        {
                            sqlIndex.Rename(e.Label);
                        }
                    }
                }
                catch (DbException de)
                {
                    GuiDbExceptionDialog dlg = new GuiDbExceptionDialog(de);
                    dlg.ShowDialog();
                    e.CancelEdit = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    e.CancelEdit = true;
                }
            }
            else if (e.Node.Tag is ColumnProperties)
            {
                ColumnProperties columnProps = e.Node.Tag as ColumnProperties;
                SqlCeColumn column = columnProps.Column;

                try
                {
                    if (column.Name != e.Label)
                    {
                        column.Rename(e.Label);
                        e.Node.Text = string.Format("{0} ({1})",
                            column.Name, column.FullSqlType.ToLower());
                        // After a successful column rename, the label is rebuilt as "name (type)"
                        // and the edit is cancelled. This stops the tree from replacing the
                        // formatted text with the bare name the user typed.
                        e.CancelEdit = true;
                    }
                }
                catch (DbException de)
                {
                    GuiDbExceptionDialog dlg = new GuiDbExceptionDialog(de);
                    dlg.ShowDialog();
                    e.CancelEdit = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    e.CancelEdit = true;
                }
            }
        }

        /// <summary>
        /// Only FileDrop data is handled. Any other dragged format, including a table dragged from
        /// this tree, is ignored on drop.
        /// </summary>
        private void treeExplorer_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                foreach (string file in files)
                {
                    // Dropped files go to the same Desktop node as command-line files, with the
                    // same reliance on the local connection having opened.
                    m_pipeUI.OpenDatabase(m_nodeDbRoot.Nodes[0], file);
                }
            }
        }

        /// <summary>
        /// The effect is decided from the allowed effects alone, not from the data format. DragDrop
        /// filters by format afterwards.
        /// </summary>
        private void treeExplorer_DragEnter(object sender, DragEventArgs e)
        {
            if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                // Only copy is offered. A source that does not allow copying gets no drop effect.
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Only tables and columns can be dragged. The data carries the Tag's ToString text plus
        /// the properties object under its own type key.
        /// </summary>
        private void treeExplorer_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Item is TreeNode)
            {
                TreeNode item = e.Item as TreeNode;
                if (item.Tag is TableProperties || item.Tag is ColumnProperties)
                {
                    DataObject data = new DataObject();
                    object obj = item.Tag;
                    // object.Tostring is mostly nicer than typenames
                    data.SetData(DataFormats.Text, item.Tag.ToString());
                    if (item.Tag is TableProperties)
                    {
                        data.SetData(typeof(TableProperties), obj);
                    }
                    else if (obj is ColumnProperties)
                    {
                        data.SetData(typeof(ColumnProperties), obj);
                    }

                    // The dragged object is also handed to the main form so its own drop targets
                    // can read it directly.
                    m_mainForm.DragData = item.Tag;
                    // DoDragDrop returns only when the drag ends, dropped or cancelled.
                    DoDragDrop(data, DragDropEffects.Copy);
                }
            }
        }

        #region File Menu
        /// <summary>
        /// The file-menu handlers pass no node to PipeUI, which was given the tree in the
        /// constructor.
        /// </summary>
        private void menuFileNew_Click(object sender, EventArgs e)
        {
            m_pipeUI.NewDatabase();
        }

        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            m_pipeUI.OpenDatabase();
        }

        private void menuFileExplore_Click(object sender, EventArgs e)
        {
            m_pipeUI.Explore();
        }

        private void menuFileRepair_Click(object sender, EventArgs e)
        {
            m_pipeUI.RepairDatabase();
        }

        /// <summary>
        /// With no selected node the menu still opens, keeping the enabled states from its last
        /// opening.
        /// </summary>
        private void menuFile_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is PipeProperties)
            {
                PipeProperties pipeProps = node.Tag as PipeProperties;
                PipeConnection conn = pipeProps.PipeConnection;

                // Close Connection and Explore follow the connection's AllowClose flag.
                menuFileCloseConnection.Enabled = conn.AllowClose;
                menuFileExplore.Enabled = conn.AllowClose;
            }
        }

        /// <summary>
        /// A Desktop pipe node matches neither branch, so choosing the item there does nothing.
        /// </summary>
        private void menuFileCloseConnection_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is PipeProperties)
            {
                PipeProperties pipeProps = node.Tag as PipeProperties;

                // Only ActiveSync and socket connections are closed from here. The Desktop
                // connection stays open.
                if (pipeProps.PipeConnection is RapiConnection)
                {
                    CloseRapiPipe();
                }
                else if (pipeProps.PipeConnection is SocketConnection)
                {
                    CloseSocketPipe(node);
                }
            }
        }
        #endregion

        #region Table Context Menu
        /// <summary>
        /// For a selected node that is not a table, the Statistics item keeps the state set at the
        /// previous opening.
        /// </summary>
        private void menuTable_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is TableProperties)
            {
                TableProperties tableProps = node.Tag as TableProperties;

                SqlCeVersion version = tableProps.DatabaseProperties.Database.Version;

                // Statistics are offered only for SQLCE30 and SQLCE35 databases. The same rule
                // applies to indexes and databases.
                menuTableViewStatistics.Enabled = version == SqlCeVersion.SQLCE30 ||
                    version == SqlCeVersion.SQLCE35;
            }
        }

        /// <summary>
        /// The script, browse, rename and design handlers forward to TableUI without passing a
        /// node.
        /// </summary>
        private void menuTableScriptCreate_Click(object sender, EventArgs e)
        {
            m_tableUI.ScriptCreate();
        }

        private void menuTableScriptDrop_Click(object sender, EventArgs e)
        {
            m_tableUI.ScriptDrop();
        }

        private void menuTableScriptSelect_Click(object sender, EventArgs e)
        {
            m_tableUI.ScriptSelect();
        }

        private void menuTableScriptInsert_Click(object sender, EventArgs e)
        {
            m_tableUI.ScriptInsert();
        }

        private void menuTableScriptUpdate_Click(object sender, EventArgs e)
        {
            m_tableUI.ScriptUpdate();
        }

        private void menuTableScriptDelete_Click(object sender, EventArgs e)
        {
            m_tableUI.ScriptDelete();
        }

        private void menuTableOpen_Click(object sender, EventArgs e)
        {
            m_tableUI.Open();
        }

        private void menuTableViewStatistics_Click(object sender, EventArgs e)
        {
            m_tableUI.ShowStatistics();
        }

        private void menuTableBrowse_Click(object sender, EventArgs e)
        {
            m_tableUI.BrowseTable();
        }

        private void menuTableRename_Click(object sender, EventArgs e)
        {
            m_tableUI.Rename();
        }

        private void menuTableDrop_Click(object sender, EventArgs e)
        {
            m_tableUI.Drop();
        }

        private void menuTableCompareTo_Click(object sender, EventArgs e)
        {
            m_tableUI.CompareTo();
        }

        private void menuTableCopy_Click(object sender, EventArgs e)
        {
            m_tableUI.Copy();
        }

        private void menuTableProperties_Click(object sender, EventArgs e)
        {
            m_tableUI.Edit();
        }
        #endregion

        #region New Menu
        /// <summary>
        /// The New submenu forwards to TableUI as well, one method per object kind.
        /// </summary>
        private void menuTableNewIndex_Click(object sender, EventArgs e)
        {
            m_tableUI.NewIndex();
        }

        private void menuTableNewForeignKey_Click(object sender, EventArgs e)
        {
            m_tableUI.NewForeignKey();
        }

        private void menuTableNewUniqueConstraint_Click(object sender, EventArgs e)
        {
            m_tableUI.NewUniqueConstraint();
        }
        #endregion

        #region Foreign Key Context Menu
        /// <summary>
        /// Design and Drop for foreign keys go to ForeignKeyUI. The Design item is wired to the
        /// Properties handler in InitializeComponent.
        /// </summary>
        private void menuForeignKeyProperties_Click(object sender, EventArgs e)
        {
            m_fkUI.Edit();
        }

        private void menuForeignKeyDrop_Click(object sender, EventArgs e)
        {
            m_fkUI.Drop();
        }
        #endregion

        #region Column Menu
        /// <summary>
        /// Drop and Rename for columns are both handled by ColumnUI.
        /// </summary>
        private void menuColumnDrop_Click(object sender, EventArgs e)
        {
            m_columnUI.Drop();
        }

        private void menuColumnRename_Click(object sender, EventArgs e)
        {
            m_columnUI.Rename();
        }
        #endregion

        #region Index Context Menu

        /// <summary>
        /// For example, an index in a SQLCE35 database enables View Statistics, while any other
        /// version disables it.
        /// </summary>
        private void menuIndex_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is IndexProperties)
            {
                IndexProperties indexProps = node.Tag as IndexProperties;

                SqlCeVersion version = indexProps.DatabaseProperties.Database.Version;

                menuIndexViewStatistics.Enabled = version == SqlCeVersion.SQLCE30 ||
                    version == SqlCeVersion.SQLCE35;
            }
        }

        /// <summary>
        /// Browse and Open on an index go through TableUI, the same calls the table menu uses.
        /// </summary>
        private void menuIndexBrowse_Click(object sender, EventArgs e)
        {
            m_tableUI.BrowseTable();
        }

        private void menuIndexOpen_Click(object sender, EventArgs e)
        {
            m_tableUI.Open();
        }

        private void menuIndexViewStatistics_Click(object sender, EventArgs e)
        {
            m_indexUI.ShowStatistics();
        }

        private void menuIndexProperties_Click(object sender, EventArgs e)
        {
            m_indexUI.Edit();
        }

        private void menuIndexRename_Click(object sender, EventArgs e)
        {
            m_indexUI.Rename();
        }

        private void menuIndexDrop_Click(object sender, EventArgs e)
        {
            m_indexUI.Drop();
        }
        #endregion

        #region Database Menu
        private void menuDb_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                // With no selected node the database menu does not open at all.
                e.Cancel = true;
                return;
            }
            if (node.Tag is DatabaseProperties)
            {
                DatabaseProperties dbProps = node.Tag as DatabaseProperties;
                if (dbProps == null)
                {
                    e.Cancel = true;
                    return;
                }
                SqlCeDatabase db = dbProps.Database;
                bool isOpen = db.IsOpen;
                this.menuDbOpen.Enabled = !isOpen;
                this.menuDbClose.Enabled = isOpen;
                this.menuDbNewTable.Enabled = isOpen;
                this.menuDbNewDiagram.Enabled = isOpen;
                this.menuDbNewQuery.Enabled = isOpen;
                this.menuDbScript.Enabled = isOpen;
                this.menuDbDocument.Enabled = isOpen;

                // For example, an open SQLCE30 database enables View Statistics, while a closed
                // one disables it whatever its version.
                this.menuDbViewStatistics.Enabled = isOpen && (db.Version == SqlCeVersion.SQLCE30 ||
                    db.Version == SqlCeVersion.SQLCE35);
            }
        }

        /// <summary>
        /// The selected node is passed so DatabaseUI opens that database. The other database
        /// handlers pass no node.
        /// </summary>
        private void menuDbOpen_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;
            m_dbUI.Open(node);
        }

        private void menuDbViewStatistics_Click(object sender, EventArgs e)
        {
            m_dbUI.ShowStatistics();
        }

        private void menuDbClose_Click(object sender, EventArgs e)
        {
            m_dbUI.Close();
        }

        private void menuDbRemove_Click(object sender, EventArgs e)
        {
            m_dbUI.Remove();
        }

        private void menuDbNewTable_Click(object sender, EventArgs e)
        {
            m_dbUI.NewTable();
        }

        private void menuDbNewQuery_Click(object sender, EventArgs e)
        {
            m_dbUI.NewQuery();
        }

        private void menuDbNewDiagram_Click(object sender, EventArgs e)
        {
            m_dbUI.NewDiagram();
        }

        private void menuDbScriptCreate_Click(object sender, EventArgs e)
        {
            m_dbUI.ScriptCreate();
        }

        private void menuDbScriptDrop_Click(object sender, EventArgs e)
        {
            m_dbUI.ScriptDrop();
        }

        private void menuDbTransferExport_Click(object sender, EventArgs e)
        {
            m_dbUI.Export();
        }

        private void menuDbDocument_Click(object sender, EventArgs e)
        {
            m_dbUI.DocumentDatabase();
        }

        private void menuDbTransferImport_Click(object sender, EventArgs e)
        {
            m_dbUI.Import();
            // The view is reloaded after an import because new tables are not otherwise added to
            // the tree.
            ReloadView();
        }
        #endregion

        #region Tool Strip Events
        /// <summary>
        /// The button is enabled only after WndProc sees a device arrival. The worker must not be
        /// busy here, because BackgroundWorker throws InvalidOperationException when RunWorkerAsync
        /// is called while it runs.
        /// </summary>
        private void toolRapi_Click(object sender, EventArgs e)
        {
            if (m_rapiConn.Pipe.IsOpen)
            {
                CloseRapiPipe();
            }
            else
            {
                m_mainForm.Cursor = Cursors.WaitCursor;
                m_mainForm.StatusLabel = "Connecting via ActiveSync...";
                m_mainForm.AnimateRapi(true);
                // Connecting runs on a worker. The cursor, status text and animation are restored
                // in RunWorkerCompleted, which runs on the UI thread.
                backgroundOpenPipe.RunWorkerAsync(m_rapiConn);
            }
        }

        /// <summary>
        /// Unlike the RAPI path, the socket connect runs synchronously on the UI thread.
        /// </summary>
        private void toolTcpIp_Click(object sender, EventArgs e)
        {
            OpenSocketDialog dlg = new OpenSocketDialog();

            if (dlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            SocketConnection conn;
            if (dlg.UseHostName)
            {
                conn = new SocketConnection(dlg.HostName, dlg.Port, m_mainForm.ConfigData);
            }
            else
            {
                conn = new SocketConnection(dlg.Address, dlg.Port, m_mainForm.ConfigData);
            }

            // The license is set before TryConnect, matching the local and RAPI paths.
            conn.Pipe.License = m_license;
            PipeStatus status = conn.TryConnect();

            if (status == PipeStatus.Ok)
            {
                StringBuilder sb = new StringBuilder();

                string deviceName = conn.Pipe.GetDeviceName();

                // A host name is shown alone. An address is shown as "device (address)" when the
                // device reports a name, otherwise as the bare address.
                if (dlg.UseHostName)
                {
                    sb.Append(dlg.HostName);
                }
                else
                {
                    if (deviceName.Length > 0)
                    {
                        sb.Append(deviceName);
                        sb.Append(" (");
                        if (dlg.UseHostName)
                        {
                            sb.Append(dlg.HostName);
                        }
                        else
                        {
                            sb.Append(dlg.Address);
                        }
                        sb.Append(")");
                    }
                    else
                    {
                        sb.Append(dlg.Address);
                    }
                }

                TreeNode pipeNode = new TreeNode(sb.ToString(),
                    (int)Image.Servers, (int)Image.Servers);
                // The connection's Name equals the node label. menuSyncSourceAddClient_Click later
                // uses it as the client name.
                conn.Name = sb.ToString();
                PipeProperties pipeProp = new PipeProperties(conn, pipeNode);

                pipeNode.Tag = pipeProp;
                pipeNode.ContextMenuStrip = this.menuFile;

                m_nodeDbRoot.Nodes.Add(pipeNode);

                // The databases on this connection's list are shown closed, as for the Desktop
                // node.
                for (int iDb = 0; iDb < conn.Databases.Count; iDb++)
                {
                    DatabaseProperties dbProps = conn.Databases[iDb];

                    DatabaseTreeNode dbNode = new DatabaseTreeNode(dbProps, 
                        (int)Image.Database, (int)Image.Database);
                    dbNode.Tag = dbProps;
                    dbNode.ContextMenuStrip = this.menuDb;
                    dbNode.TableContextMenu = this.menuTable;
                    dbNode.TableFolderContextMenu = this.menuTableFolder;
                    dbNode.DiagramContextMenu = this.menuDiagram;
                    dbNode.DiagramFolderContextMenu = this.menuDiagFolder;
                    dbNode.ViewContextMenu = this.menuView;

                    pipeNode.Nodes.Add(dbNode);
                }

                treeExplorer.SelectedNode = pipeNode;
                pipeNode.Expand();

                // Events are hooked and the connection is listed only after a successful connect.
                // A failed connection is disposed and never enters m_listSocket.
                conn.Pipe.PipeTimeout += new PipeTimeoutEventHandler(Pipe_PipeTimeout);
                conn.Pipe.PipeAbort += new PipeAbortEventHandler(Pipe_PipeAbort);
                m_listSocket.Add(conn);
            }
            else
            {
                conn.Pipe.Dispose();
                MessageBox.Show("Failed to open TCP/IP sockets connection: " +
                    Pipe.GetPipeStatusMessage(status), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The toolbar refresh rereads the schema of every open database.
        /// </summary>
        private void toolRefresh_Click(object sender, EventArgs e)
        {
            ReloadView();
        }
        #endregion

        /// <summary>
        /// Runs on the UI thread through Invoke. The owning database node is found by reference
        /// equality of its Database object. Only the first matching node is changed, and the method
        /// then returns.
        /// </summary>
        private void TableEditedInvokeHandler(TableEditEventArgs e)
        {
            foreach (TreeNode ptn in m_nodeDbRoot.Nodes)
            {
                foreach (TreeNode cn in ptn.Nodes)
                {
                    if (cn.Tag is DatabaseProperties)
                    {
                        DatabaseProperties dbProps = cn.Tag as DatabaseProperties;
                        if (dbProps.Database == e.Database)
                        {
                            if (e.EditType == TableEditType.Create)
                            {
                                SqlCeTable dbTable =
                                    new SqlCeTable(e.Database, e.TableName);

                                TableTreeNode tn = new TableTreeNode(dbTable,
                                    (int)Image.Table, (int)Image.Table);
                                TreeNode fake = new TreeNode(@"\");

                                // A new table is added to the database's Tables and given a "\"
                                // placeholder, so its columns load on first expansion.
                                e.Database.Tables.Add(dbTable);
                                tn.Tag = dbProps.NewTableProperties(dbTable);
                                tn.ContextMenuStrip = this.menuTable;

                                // The new table node goes directly under the database node, and
                                // the placeholder is added after it.
                                cn.Nodes.Add(tn);
                                tn.Nodes.Add(fake);

                                return;
                            }
                            else if (e.EditType == TableEditType.Alter)
                            {
                                foreach (TreeNode n in cn.Nodes)
                                {
                                    // The table node is found by its label, which must equal the
                                    // table name. The placeholder is put back so ExpandTable
                                    // rebuilds it from the freshly loaded schema.
                                    if (n.Text == e.TableName)
                                    {
                                        TableProperties tableProps =
                                            n.Tag as TableProperties;
                                        TreeNode fake = new TreeNode(@"\");

                                        tableProps.Table.LoadSchema();
                                        n.Nodes.Clear();
                                        n.Nodes.Add(fake);
                                        ExpandTable(n);

                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invoke waits until TableEditedInvokeHandler has changed the tree before returning to the
        /// raiser.
        /// </summary>
        private void tableDesign_TableEdited(object sender, TableEditEventArgs e)
        {
            // Table designer events are marshalled onto the UI thread before the tree is changed.
            Invoke(invokeTableEdited, new object[] { e });
        }

        #region Prepare/Unprepare Jet synchronization database

        /// <summary>
        /// Runs on a worker thread and touches no controls. The connection comes in as the
        /// argument, and the boxed PipeStatus goes out as the result.
        /// </summary>
        private void backgroundOpenPipe_DoWork(object sender,
            System.ComponentModel.DoWorkEventArgs e)
        {
            PipeConnection conn = e.Argument as PipeConnection;
            conn.Pipe.License = m_license;
            e.Result = conn.TryConnect();
        }

        /// <summary>
        /// Runs on the UI thread. Cursor, status text and animation are reset before the status is
        /// checked, so they recover on every outcome.
        /// </summary>
        private void backgroundOpenPipe_RunWorkerCompleted(object sender,
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            PipeStatus status = (PipeStatus)e.Result;

            m_mainForm.Cursor = Cursors.Default;
            m_mainForm.StatusLabel = "Ready";
            m_mainForm.AnimateRapi(false);

            if (status == PipeStatus.Ok)
            {
                StringBuilder sb = new StringBuilder();

                string deviceName = m_rapiConn.Pipe.GetDeviceName();

                // For example, a device reporting "Pocket1" gives "ActiveSync (Pocket1)", while an
                // empty name gives "ActiveSync".
                sb.Append("ActiveSync");
                // The node label is "ActiveSync", followed by the device name in brackets when the
                // device reports one.
                if (deviceName.Length > 0)
                {
                    sb.Append(" (");
                    sb.Append(deviceName);
                    sb.Append(")");
                }

                m_nodeRapi = new TreeNode(sb.ToString(), (int)Image.ActiveSync,
                    (int)Image.ActiveSync);
                m_rapiConn.Name = sb.ToString();
                m_nodeRapi.Tag = new PipeProperties(m_rapiConn, m_nodeRapi);
                m_nodeRapi.ContextMenuStrip = this.menuFile;

                // The RAPI node is appended after the existing pipe nodes, so Desktop stays at
                // index 0.
                m_nodeDbRoot.Nodes.Add(m_nodeRapi);

                for (int iDb = 0; iDb < m_rapiConn.Databases.Count; iDb++)
                {
                    DatabaseProperties dbProps = m_rapiConn.Databases[iDb];

                    DatabaseTreeNode dbNode = new DatabaseTreeNode(dbProps,
                        (int)Image.Database, (int)Image.Database);
                    dbNode.Tag = dbProps;
                    dbNode.ContextMenuStrip = this.menuDb;
                    dbNode.TableContextMenu = this.menuTable;
                    dbNode.TableFolderContextMenu = this.menuTableFolder;
                    dbNode.DiagramContextMenu = this.menuDiagram;
                    dbNode.DiagramFolderContextMenu = this.menuDiagFolder;
                    dbNode.ViewContextMenu = this.menuView;

                    m_nodeRapi.Nodes.Add(dbNode);
                }

                treeExplorer.SelectedNode = m_nodeRapi;
                m_nodeRapi.Expand();

                // The timeout and abort handlers are attached only after a successful connect,
                // once the node they update exists.
                m_rapiConn.Pipe.PipeTimeout += new PipeTimeoutEventHandler(Pipe_PipeTimeout);
                m_rapiConn.Pipe.PipeAbort += new PipeAbortEventHandler(Pipe_PipeAbort);

                // The "off" image and close tooltip tell the user the next click disconnects.
                toolRapi.Image = Properties.Resources.ActiveSyncOff;
                toolRapi.ToolTipText = "Close ActiveSync connection";
            }
            else if (status == PipeStatus.NoStore ||
                status == PipeStatus.ConnectionRefused ||
                status == PipeStatus.ConnectionReset)
            {
                // These three statuses are all treated as the device server being absent, and the
                // user is offered an install.
                DialogResult dlgInstall = MessageBox.Show("Your device does not seem " +
                    "to have the Data Port Server installed. Do you want to install it?",
                    "Connection error", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgInstall == DialogResult.Yes)
                {
                    DeviceInstallDialog dlg = new DeviceInstallDialog();
                    dlg.ShowDialog();
                }
            }
            else
            {
                MessageBox.Show("Failed to open RAPI connection: " +
                    Pipe.GetPipeStatusMessage(status), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Synchronization Context Menu

        /// <summary>
        /// Works on the selected database node. The table check reads dbProps.Database after
        /// m_dbUI.Open has run, and in-file tracking is tried before the companion file.
        /// </summary>
        private void menuDbSyncTrack_Click(object sender, EventArgs e)
        {
            TreeNode baseNode = treeExplorer.SelectedNode;

            if (baseNode == null)
            {
                return;
            }

            if (baseNode.Tag is DatabaseProperties)
            {
                DatabaseProperties dbProps = baseNode.Tag as DatabaseProperties;

                // Open the database
                m_dbUI.Open(baseNode);

                // An MSysSyncTables table inside the database itself means tracking is stored in
                // place. Otherwise a separate "_t" companion file is tried.
                if (dbProps.Database.Tables.IndexOf("MSysSyncTables") != -1)
                {
                    SqlCeDatabaseTracker tempTracker =
                        new SqlCeDatabaseTracker(dbProps.Database);
                    SyncTrackDialog dlg = new SyncTrackDialog(m_mainForm,
                        tempTracker);
                    dlg.ShowDialog();
                }
                else
                {
                    using (SqlCeDatabase trkDb = new SqlCeDatabase(dbProps.Database))
                    {
                        string tmpFileName = trkDb.FileName;
                        // The companion name replaces the extension after the last dot with
                        // "_t.sdf". For example, "Orders.sdf" becomes "Orders_t.sdf". A name with
                        // no dot gets "_t" appended and no extension, so "Orders" becomes
                        // "Orders_t".
                        int iIndex = tmpFileName.LastIndexOf('.');
                        if (iIndex == -1)
                        {
                            trkDb.FileName = tmpFileName + "_t";
                        }
                        else
                        {
                            trkDb.FileName = tmpFileName.Substring(0, iIndex) + 
                                "_t.sdf"; 
                        }

                        // The companion database is a copy made from the opened database with only
                        // its file name changed. If it does not open, the database is reported as
                        // not tracked. The using block disposes it either way.
                        if (trkDb.Open())
                        {
                            SqlCeDatabaseTracker tempTracker =
                                new SqlCeDatabaseTracker(dbProps.Database, trkDb);

                            SyncTrackDialog dlg = new SyncTrackDialog(m_mainForm,
                                tempTracker);
                            dlg.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show("This database is not being tracked.", "Error",
                               MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }
        #endregion

        #region Database Main Menu
        /// <summary>
        /// Requires a selected table folder whose parent node carries DatabaseProperties. The check
        /// mark is refreshed from GroupTables each time the menu opens.
        /// </summary>
        private void menuTableFolder_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;
            // The table folder's parent must be a database node, and its GroupTables setting
            // drives the check mark.
            TreeNode baseNode = node.Parent;
            DatabaseProperties prop = baseNode.Tag as DatabaseProperties;
            menuTableFolderGroup.Checked = prop.GroupTables;
        }

        /// <summary>
        /// CheckOnClick flips Checked before Click is raised, so Checked already holds the new
        /// grouping choice here.
        /// </summary>
        private void menuTableFolderGroup_Click(object sender, EventArgs e)
        {
            // Groups the database tables with their appropriate columns
            // contained within each table node.
            TreeNode node = treeExplorer.SelectedNode;
            TreeNode baseNode = node.Parent;
            DatabaseProperties prop = baseNode.Tag as DatabaseProperties;

            prop.GroupTables = menuTableFolderGroup.Checked;
            // Changing grouping rebuilds the database's children, then re-expands the first child.
            baseNode.Nodes.Clear();
            ExpandDatabase(baseNode);
            // Expanding the first child requires Populate to have created at least one child under
            // the database node.
            baseNode.Nodes[0].Expand();
        }
        #endregion

        #region Diagram Context Menu
        /// <summary>
        /// Open passes the selected diagram node, while Delete lets DiagramUI work from its own
        /// tree reference.
        /// </summary>
        private void menuDiagramOpen_Click(object sender, EventArgs e)
        {
            TreeNode sel = treeExplorer.SelectedNode;
            m_diagramUI.Open(sel);
        }

        private void menuDiagramDelete_Click(object sender, EventArgs e)
        {
            m_diagramUI.Delete();
        }
        #endregion

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Private message number that the DeviceMonitor created in DataExplorer_HandleCreated
            // posts to this window. WParam carries a DeviceMonitorMsg value.
            const int WM_DEVICEMONITOR = 0x0631;
            if (m.Msg == WM_DEVICEMONITOR)
            {
                // WParam values other than these two leave the button and the stored address as
                // they were.
                switch ((DeviceMonitorMsg)((int)m.WParam))
                {
                    case DeviceMonitorMsg.DBT_DEVICEARRIVAL:
                        // The device monitor passes the device address in LParam on arrival, and
                        // it is kept here until the matching removal message resets it to zero.
                        // Both cases end with a return, so this message never reaches the base
                        // WndProc.
                        m_dwRapiAddr = (uint)((int)m.LParam);
                        toolRapi.Enabled = true;
                        break;
                    case DeviceMonitorMsg.DBT_DEVICEREMOVECOMPLETE:
                        toolRapi.Enabled = false;
                        m_dwRapiAddr = 0;
                        break;
                }
                return;
            }
            // Every other message goes to the docking base class for normal handling.
            base.WndProc(ref m);
        }

        /// <summary>
        /// The dialog opens in Export mode to pick the Jet file and credentials. SyncPrepareDialog
        /// confirms the prepare, and the work itself runs on backgroundPrepare.
        /// </summary>
        private void menuSyncFolderAdd_Click(object sender, EventArgs e)
        {
            JetDatabaseDialog dlg = new JetDatabaseDialog(TransferType.Export);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The dialog's credentials and provider version are copied onto the database
                // before preparing. The same values are stored with the sync source when preparing
                // finishes.
                JetDatabase jetDb = new JetDatabase(dlg.FileName);
                jetDb.FilePassword = dlg.FilePassword;
                jetDb.License = this.m_license;
                jetDb.Password = dlg.Password;
                jetDb.UserName = dlg.UserName;
                jetDb.SystemDatabase = dlg.WorkgroupFile;
                jetDb.ProviderVersion = dlg.JetProviderVersion;                

                SyncPrepareDialog syncDlg = new SyncPrepareDialog(jetDb);
                if (syncDlg.ShowDialog() == DialogResult.OK)
                {
                    m_mainForm.Cursor = Cursors.WaitCursor;
                    m_mainForm.StatusLabel = "Preparing database...";
                    m_mainForm.IsBusy = true;
                    // The configured JetDatabase object goes to the worker and returns as its
                    // result, so the completion handler registers the same object's settings.
                    backgroundPrepare.RunWorkerAsync(jetDb);
                }
            }
        }

        /// <summary>
        /// Progress callback used by both Prepare and Unprepare. It is passed into the library call
        /// made in the worker's DoWork, so it runs wherever that library invokes it.
        /// </summary>
        private void PrepareCallback(int nState, int nData)
        {
            // Values outside Begin, Progress and Done are ignored.
            switch ((PrepareState)nState)
            {
                case PrepareState.Begin:
                    // Begin resets the step counter and records the announced total in
                    // m_nPrepareMax. Progress percentages are computed from nData, not from
                    // m_nPrepareMax.
                    m_mainForm.StatusProgressBar1 = 0;
                    m_nPrepareCnt = 0;
                    m_nPrepareMax = nData;
                    break;

                case PrepareState.Progress:
                    m_nPrepareCnt++;
                    if (nData > 0)
                    {
                        // Safe to set progress
                        m_mainForm.StatusProgressBar1 = (m_nPrepareCnt * 100) / nData;
                    }
                    break;

                case PrepareState.Done:
                    // Done sets the bar to -1 instead of 100.
                    m_mainForm.StatusProgressBar1 = -1;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on a worker thread and reaches the status bar only through PrepareCallback. A null
        /// argument skips Prepare, and the null result tells the completion handler to register
        /// nothing.
        /// </summary>
        private void backgroundPrepare_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            JetDatabase jetDb = e.Argument as JetDatabase;
            PrepareProgressCallback callback = new
                PrepareProgressCallback(this.PrepareCallback);

            if (jetDb != null)
            {
                jetDb.Prepare(callback);
            }

            e.Result = jetDb;
        }

        /// <summary>
        /// Runs on the UI thread. The busy state is cleared before the new source is registered.
        /// </summary>
        private void backgroundPrepare_RunWorkerCompleted(object sender,
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            m_mainForm.Cursor = Cursors.Default;
            m_mainForm.StatusLabel = "Ready";
            m_mainForm.IsBusy = false;

            // Result is null when the worker got no JetDatabase. In that case nothing is
            // registered.
            if (e.Result != null)
            {
                JetDatabase jetDb = e.Result as JetDatabase;
                if (jetDb != null)
                {
                    // The list supplies a new source object. Every field is filled from the
                    // prepared database before Save.
                    SyncSource syncSrc = m_syncSources.NewSyncSource();
                    // The source is named after the file without folder or extension. For example,
                    // "C:\Data\Orders.mdb" becomes "Orders".
                    syncSrc.Name = System.IO.Path.GetFileNameWithoutExtension(jetDb.FileName);
                    syncSrc.FileName = jetDb.FileName;
                    syncSrc.UserName = jetDb.UserName;
                    syncSrc.Password = jetDb.Password;
                    syncSrc.FilePassword = jetDb.FilePassword;
                    syncSrc.Workgroup = jetDb.SystemDatabase;
                    syncSrc.IsSelected = true;
                    // The JetAccess type makes TreeAddSyncSource place the source under
                    // m_nodeSyncAccess.
                    syncSrc.SyncSourceType = SyncSourceType.JetAccess;
                    // The source is saved before it is added to the in-memory list and the tree,
                    // so the stored list and the tree stay in step.
                    syncSrc.Save();

                    m_syncSources.Add(syncSrc);

                    TreeAddSyncSource(syncSrc);
                }
            }
        }

        /// <summary>
        /// With no selected node, or one that is not a sync source, the item keeps its previous
        /// text.
        /// </summary>
        private void menuSyncSource_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is SyncProperties)
            {
                SyncProperties syncProps = node.Tag as SyncProperties;

                // The menu text follows the current selection state, and clicking the item flips
                // that state.
                if (syncProps.Selected)
                {
                    this.menuSyncSourceSelect.Text = "&Unselect";
                }
                else
                {
                    this.menuSyncSourceSelect.Text = "&Select";
                }
            }
        }

        /// <summary>
        /// The dialog lists only the open connections from GetPipeConnectionList. The user picks a
        /// device connection and one of its databases, which is registered as a client of the
        /// selected source and then filled by the sync import wizard.
        /// </summary>
        private void menuSyncSourceAddClient_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is SyncProperties)
            {
                SyncProperties syncProps = node.Tag as SyncProperties;
                SyncSource syncSrc = syncProps.Source;

                List<PipeConnection> listConn = GetPipeConnectionList();

                SyncAddClientDialog dlg = new SyncAddClientDialog(listConn);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string name;
                    int identity;
                    Guid guidClient;
                    SyncClient client;

                    PipeConnection serverConn = dlg.PipeConnection;
                    DatabaseProperties dbProp = dlg.DatabaseProperties;

                    // The client takes the connection's display name, such as "Desktop" or the
                    // socket label built in toolTcpIp_Click.
                    name = serverConn.Name;
                    // A device that already has a GUID may already be registered with this source.
                    // A device without one is given a fresh GUID here, which also identifies it to
                    // GetPipeConnection later.
                    if (serverConn.SyncClient.HasGuid)
                    {
                        guidClient = serverConn.SyncClient.Guid;
                        int clientIndex = syncSrc.FindClient(guidClient);
                        if (clientIndex != -1)
                        {
                            DialogResult result = MessageBox.Show(
                               "The selected client is already registered on the " +
                               "Synchronization source. Do you want to override it?",
                               "Warning", MessageBoxButtons.YesNo,
                               MessageBoxIcon.Question);

                            if (result == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        guidClient = Guid.NewGuid();
                        // The GUID is written to the device's sync client, so GetPipeConnection
                        // can find this connection again for Track and Synchronize.
                        serverConn.SyncClient.Guid = guidClient;
                    }

                    // Each new client gets a negative identity one below the current client count.
                    // For example, with 2 registered clients the new one gets -3. The same value
                    // is passed to the transfer engine below, so the imported rows and the
                    // registration agree.
                    identity = -(syncSrc.Clients.Count + 1);

                    // Needs a special update client so as to isolate GUIDs
                    client = syncSrc.UpdateClient(guidClient,
                        name, dbProp.Database, identity);

                    TreeNode clientNode = new TreeNode(client.Name,
                        (int)Image.PocketPC, (int)Image.PocketPC);
                    clientNode.Tag = new SyncClientProperties(client, clientNode);
                    clientNode.ContextMenuStrip = this.menuSyncClient;

                    // Nodes[0] is the "Clients" folder only after ExpandSyncSource has run for
                    // this source. Before the first expansion the only child is the "\"
                    // placeholder, and the client node is attached under it.
                    node.Nodes[0].Nodes.Add(clientNode);

                    // The source's database is used as a JetDatabase by the transfer engine that
                    // imports from it.
                    JetDatabase accDb = syncSrc.Database as JetDatabase;

                    SyncFromAccess transferEngine =
                        new SyncFromAccess(accDb, dbProp.Database, m_license);
                    DbTransferWizard dlgWizard = new DbTransferWizard(m_license,
                        dbProp.Database, DbTransferType.SyncImportDatabase,
                        m_localConn, m_mainForm);

                    // The client's identity from above goes to the engine first, then the source
                    // is opened. The wizard is shown only when OpenSource succeeds, so a failed
                    // open leaves the client registered but with no data imported.
                    transferEngine.OverrideIdentity(identity, -10);
                    if (transferEngine.OpenSource(this))
                    {
                        dlgWizard.TransferEngine = transferEngine;
                        dlgWizard.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Flips Selected on the source's properties. menuSyncSource_Opening reads the same flag to
        /// word the item.
        /// </summary>
        private void menuSyncSourceSelect_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is SyncProperties)
            {
                SyncProperties syncProps = node.Tag as SyncProperties;

                syncProps.Selected = !syncProps.Selected;
            }
        }

        /// <summary>
        /// Only JetAccess sources are handled, and others ignore the click. The tracker is built on
        /// the source's Jet database.
        /// </summary>
        private void menuSyncSourceTrack_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is SyncProperties)
            {
                SyncProperties syncProps = node.Tag as SyncProperties;
                SyncSource syncSrc = syncProps.Source;

                if (syncSrc.SyncSourceType == SyncSourceType.JetAccess)
                {
                    JetDatabase accDb = syncSrc.Database as JetDatabase;

                    // The Access schema is loaded only when no tables are known yet. When the
                    // database had to be opened for this, the finally block closes it again, even
                    // on success, so the tables stay loaded but the database ends closed.
                    if (accDb.Tables.Count == 0)
                    {
                        if (accDb.IsOpen)
                        {
                            accDb.LoadSchema();
                        }
                        else
                        {
                            try
                            {
                                accDb.License = this.m_license;
                                accDb.Open();
                                accDb.LoadSchema();
                            }
                            catch (DbException dbe)
                            {
                                GuiDbExceptionDialog dlgDb = new GuiDbExceptionDialog(dbe);
                                dlgDb.ShowDialog();
                            }
                            finally
                            {
                                accDb.Close();
                            }
                        }
                    }

                    // The tracker dialog is shown only when the tracking table exists. This check
                    // also runs after a failed open, in which case the table list is still empty
                    // and the "not tracked" message appears.
                    if (accDb.Tables.IndexOf("MSysSyncTables") != -1)
                    {
                        JetDatabaseTracker tempTracker = new JetDatabaseTracker(accDb);

                        SyncTrackDialog dlg = new SyncTrackDialog(m_mainForm,
                            tempTracker);
                        dlg.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("This database is not being tracked.", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Asks before anything is touched. Cancel leaves the source, its node and the Access file
        /// unchanged.
        /// </summary>
        private void menuSyncSourceRemove_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
                "Do you want to remove the data tracking tables and columns " +
                "from the database?", "Removing Sync Source",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            TreeNode node = treeExplorer.SelectedNode;
            // SelectedNode must be the sync source the menu was opened on, with SyncProperties in
            // its Tag.
            SyncProperties syncProps = node.Tag as SyncProperties;

            // Yes strips the tracking tables and columns on a background worker, and the source is
            // dropped from the list when that finishes. No drops the registration at once and
            // leaves the Access file untouched.
            if (result == DialogResult.Yes)
            {
                JetDatabase db = syncProps.Source.Database as JetDatabase;
                if (db != null)
                {
                    m_mainForm.Cursor = Cursors.WaitCursor;
                    m_mainForm.StatusLabel = "Unpreparing database...";
                    m_mainForm.IsBusy = true;
                    db.License = m_license;
                    // The license is set on the database before the worker opens it.
                    backgroundUnprepare.RunWorkerAsync(db);
                }
            }
            else
            {
                SyncSource syncSrc = syncProps.Source;
                m_syncSources.Remove(syncSrc);
                syncSrc.Delete();
                node.Parent.Nodes.Remove(node);
            }
        }

        private void backgroundUnprepare_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            JetDatabase jetDb = e.Argument as JetDatabase;
            PrepareProgressCallback callback = new
                PrepareProgressCallback(this.PrepareCallback);

            if (jetDb != null)
            {
                // The database is opened here before Unprepare. Exceptions from either call reach
                // RunWorkerCompleted through e.Error rather than being caught here.
                jetDb.Open();
                jetDb.Unprepare(callback);
            }

            e.Result = jetDb;
        }

        /// <summary>
        /// Runs on the UI thread. The busy state is cleared first, then the outcome is handled.
        /// </summary>
        private void backgroundUnprepare_RunWorkerCompleted(object sender,
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            m_mainForm.Cursor = Cursors.Default;
            m_mainForm.StatusLabel = "Ready";
            m_mainForm.IsBusy = false;

            if (e.Error == null)
            {
                // Removal uses whatever node is selected when the worker finishes. This requires
                // the selection to still be the sync source that started the unprepare.
                TreeNode node = treeExplorer.SelectedNode;
                // Now remove syncSrc from list and file
                SyncProperties syncProps = node.Tag as SyncProperties;
                SyncSource syncSrc = syncProps.Source;
                m_syncSources.Remove(syncSrc);
                syncSrc.Delete();
                node.Parent.Nodes.Remove(node);
            }
            else
            {
                // Database errors get the detailed dialog, and all others a plain message. On
                // error the source stays registered and in the tree.
                if (e.Error is DbException)
                {
                    DbException dbe = e.Error as DbException;
                    GuiDbExceptionDialog dlgDb = new GuiDbExceptionDialog(dbe);
                    dlgDb.ShowDialog();
                }
                else
                {
                    MessageBox.Show(e.Error.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region Sync Client Context Menu

        /// <summary>
        /// Removes one registered client from its source. The client's own Source property gives
        /// the owning source, not the tree.
        /// </summary>
        private void menuSyncClientDelete_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is SyncClientProperties)
            {
                SyncClientProperties clientProps = node.Tag as SyncClientProperties;

                SyncClient client = clientProps.Client;
                SyncSource syncSrc = client.Source;

                // The node is removed only when the source reports the client deleted.
                if (syncSrc.DeleteClient(client))
                {
                    TreeNode parent = node.Parent;
                    parent.Nodes.Remove(node);
                }
            }
        }

        /// <summary>
        /// Finds the client's device among the open connections by GUID. When none matches, the
        /// click does nothing and shows no message.
        /// </summary>
        private void menuSyncClientTrack_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is SyncClientProperties)
            {
                SyncClientProperties clientProps = node.Tag as SyncClientProperties;
                PipeConnection serverConn = GetPipeConnection(clientProps.Client.Guid);

                // connection not null
                if (serverConn != null)
                {
                    // A new database object bound to the device's pipe is configured from the
                    // client's stored connection string, then opened and checked for
                    // MSysSyncTables.
                    SqlCeDatabase trkDb = new SqlCeDatabase(serverConn.Pipe);
                    SqlCeConnectionString conString = new SqlCeConnectionString();

                    try
                    {
                        // The stored connection string fills in trkDb's settings. A parse failure
                        // returns before anything is opened.
                        conString.Parse(clientProps.Connection, trkDb);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }

                    // When the open fails, an error dialog appears only if the pipe recorded an
                    // error. Otherwise the method returns without a message.
                    if (!trkDb.Open())
                    {
                        Pipe pipe = serverConn.Pipe;
                        if (pipe.ErrorCount > 0)
                        {
                            PipeMessage message = pipe.GetError();
                            SqlCeException sce = new SqlCeException(message);
                            GuiDbExceptionDialog dlg = new GuiDbExceptionDialog(sce);
                            dlg.ShowDialog();
                            trkDb.Dispose();
                        }
                        return;
                    }

                    trkDb.LoadSchema();

                    if (trkDb.Tables.IndexOf("MSysSyncTables") != -1)
                    {
                        SqlCeDatabaseTracker tempTracker = new SqlCeDatabaseTracker(trkDb);

                        SyncTrackDialog dlg = new SyncTrackDialog(m_mainForm,
                            tempTracker);
                        dlg.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("This database is not being tracked.", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    
                    // Disposed after the dialog closes, on both the tracked and not-tracked paths.
                    trkDb.Dispose();
                }
            }
        }

        private void menuSyncClientSynchronize_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is SyncClientProperties)
            {
                // A client node sits under the "Clients" folder, which sits under the sync source
                // node, so the node two levels up holds the SyncProperties.
                TreeNode parent = node.Parent.Parent;
                SyncProperties syncProps = parent.Tag as SyncProperties;
                SyncClientProperties clientProps = node.Tag as SyncClientProperties;

                if (syncProps == null)
                {
                    return;
                }

                Guid clientGuid = clientProps.Client.Guid;

                // Synchronizing needs the client's device to be connected right now. The
                // connection is found by the client's GUID across the open pipes.
                PipeConnection serverConn = GetPipeConnection(clientGuid);
                // connection not null
                if (serverConn == null)
                {
                    MessageBox.Show("Client device is not connected. " +
                        "Please connect and try again.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error); 
                    return;
                }

                // The dialog receives the source, the client and the live connection. All the
                // synchronizing happens inside it.
                SyncProgressDialog dlg = new SyncProgressDialog(syncProps,
                    clientProps, serverConn);

                dlg.ShowDialog();
            }
        }
        #endregion

        #region View Context Menu

        /// <summary>
        /// Opens a new query window holding the view's SQL command, the same action as
        /// double-clicking a view node.
        /// </summary>
        private void menuViewOpen_Click(object sender, EventArgs e)
        {
            TreeNode node = treeExplorer.SelectedNode;

            if (node == null)
            {
                return;
            }

            if (node.Tag is ViewProperties)
            {
                ViewProperties viewProps = (ViewProperties)node.Tag;
                m_dbUI.NewQuery(viewProps.SqlCommand);
            }
        }
        #endregion        

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the image list and context menus created with it in InitializeComponent, and
        /// Dispose releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// InitializeComponent sets LabelEdit, AllowDrop and ShowNodeToolTips on it, which the
        /// label-edit, drag-drop and tooltip code depend on.
        /// </summary>
        private System.Windows.Forms.TreeView treeExplorer;
        /// <summary>
        /// Its image order must match the Image enum values.
        /// </summary>
        private System.Windows.Forms.ImageList imlTree;
        private System.Windows.Forms.ContextMenuStrip menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileNew;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ContextMenuStrip menuTable;
        private System.Windows.Forms.ToolStripMenuItem menuTableDrop;
        private System.Windows.Forms.ToolStrip toolStrip;
        /// <summary>
        /// Starts disabled in InitializeComponent and is turned on and off by device messages in
        /// WndProc.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolRapi;
        private System.Windows.Forms.ToolStripButton toolTcpIp;
        private System.Windows.Forms.ToolStripMenuItem menuTableScript;
        private System.Windows.Forms.ToolStripMenuItem menuTableScriptCreate;
        private System.Windows.Forms.ToolStripMenuItem menuTableScriptDrop;
        private System.Windows.Forms.ContextMenuStrip menuDb;
        private System.Windows.Forms.ToolStripMenuItem menuDbNewQuery;
        private System.Windows.Forms.ToolStripMenuItem menuDbNewDiagram;
        private System.Windows.Forms.ToolStripMenuItem menuDbOpen;
        private System.Windows.Forms.ToolStripMenuItem menuDbClose;
        private System.Windows.Forms.ToolStripMenuItem menuDbRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem menuDbScript;
        private System.Windows.Forms.ToolStripMenuItem menuDbScriptCreate;
        private System.Windows.Forms.ToolStripMenuItem menuDbScriptDrop;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuDbMaintenance;
        private System.Windows.Forms.ToolStripMenuItem menuTableOpen;
        private System.Windows.Forms.ToolStripMenuItem menuTableRename;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem menuDbNewTable;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolRefresh;
        private System.Windows.Forms.ContextMenuStrip menuIndex;
        private System.Windows.Forms.ToolStripMenuItem menuIndexDrop;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem menuFileRepair;
        private System.Windows.Forms.ToolStripMenuItem menuFileCompact;
        private System.Windows.Forms.ToolStripMenuItem menuIndexRename;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem menuTableScriptSelect;
        private System.Windows.Forms.ToolStripMenuItem menuTableScriptInsert;
        private System.Windows.Forms.ToolStripMenuItem menuTableScriptUpdate;
        private System.Windows.Forms.ToolStripMenuItem menuTableScriptDelete;
        private System.Windows.Forms.ContextMenuStrip menuColumn;
        private System.Windows.Forms.ToolStripMenuItem menuColumnDrop;
        private System.Windows.Forms.ToolStripMenuItem menuColumnRename;
        /// <summary>
        /// Runs the RAPI connect. backgroundPrepare and backgroundUnprepare run the Jet prepare and
        /// unprepare.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundOpenPipe;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem menuFileCloseConnection;
        private System.Windows.Forms.ToolStripMenuItem menuDbTransfer;
        private System.Windows.Forms.ToolStripMenuItem menuDbTransferExport;
        private System.Windows.Forms.ToolStripMenuItem menuDbTransferImport;
        private System.Windows.Forms.ToolStripMenuItem menuTableBrowse;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuTableNew;
        private System.Windows.Forms.ToolStripMenuItem menuTableNewIndex;
        private System.Windows.Forms.ToolStripMenuItem menuTableNewForeignKey;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem menuTableNewUniqueConstraint;
        private System.Windows.Forms.ContextMenuStrip menuForeignKey;
        private System.Windows.Forms.ToolStripMenuItem menuForeignKeyDrop;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem menuDbSync;
        private System.Windows.Forms.ToolStripMenuItem menuDbSyncTrack;
        private System.Windows.Forms.ContextMenuStrip menuTableFolder;
        private System.Windows.Forms.ToolStripMenuItem menuTableFolderNewTable;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem menuTableFolderGroup;
        private System.Windows.Forms.ContextMenuStrip menuDiagFolder;
        private System.Windows.Forms.ToolStripMenuItem menuDiagFolderNew;
        private System.Windows.Forms.ContextMenuStrip menuDiagram;
        private System.Windows.Forms.ToolStripMenuItem menuDiagramOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem menuDiagramDelete;
        private System.Windows.Forms.ToolStripMenuItem menuIndexBrowse;
        private System.Windows.Forms.ToolStripMenuItem menuIndexOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem menuTableDesign;
        private System.Windows.Forms.ToolStripMenuItem menuIndexDesign;
        private System.Windows.Forms.ToolStripMenuItem menuForeignKeyDesign;
        private System.Windows.Forms.ContextMenuStrip menuSyncSource;
        private System.Windows.Forms.ToolStripMenuItem menuSyncSourceSelect;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem menuSyncSourceRemove;
        private System.Windows.Forms.ToolStripMenuItem menuSyncSourceTrack;
        private System.Windows.Forms.ContextMenuStrip menuSyncFolder;
        private System.Windows.Forms.ToolStripMenuItem menuSyncFolderAdd;
        private System.ComponentModel.BackgroundWorker backgroundPrepare;
        private System.ComponentModel.BackgroundWorker backgroundUnprepare;
        private System.Windows.Forms.ToolStripMenuItem menuSyncSourceAddClient;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem16;
        private System.Windows.Forms.ContextMenuStrip menuSyncClient;
        private System.Windows.Forms.ToolStripMenuItem menuSyncClientDelete;
        private System.Windows.Forms.ToolStripMenuItem menuSyncClientTrack;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem menuSyncClientSynchronize;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem menuTableCompareTo;
        private System.Windows.Forms.ToolStripMenuItem menuIndexViewStatistics;
        private System.Windows.Forms.ToolStripMenuItem menuTableViewStatistics;
        private System.Windows.Forms.ToolStripMenuItem menuDbViewStatistics;
        private System.Windows.Forms.ContextMenuStrip menuView;
        private System.Windows.Forms.ToolStripMenuItem menuViewOpen;
        private System.Windows.Forms.ToolStripMenuItem menuFileExplore;
        private System.Windows.Forms.ToolStripMenuItem menuDbDocument;
        private System.Windows.Forms.ToolStripMenuItem menuTableCopy;

        /// <summary>
        /// Disposing components releases the image list and the context menus registered with it,
        /// then the docking base class disposes the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and wires its events, and the constructor calls it first. Some
        /// items share a handler: the table-folder New Table item uses menuDbNewTable_Click, the
        /// diagram-folder New item uses menuDbNewDiagram_Click, and each Design item uses its
        /// menu's Properties handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataExplorer));
            this.treeExplorer = new System.Windows.Forms.TreeView();
            this.imlTree = new System.Windows.Forms.ImageList(this.components);
            this.menuFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileExplore = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileRepair = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileCompact = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileCloseConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTableBrowse = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableViewStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableScript = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableScriptCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableScriptDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableScriptSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableScriptInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableScriptUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableScriptDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableNewIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableNewForeignKey = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableNewUniqueConstraint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableRename = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableCompareTo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolRapi = new System.Windows.Forms.ToolStripButton();
            this.toolTcpIp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.menuDb = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDbOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbViewStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDbNewTable = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbNewQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbNewDiagram = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDbScript = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbScriptCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbScriptDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDbTransfer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbTransferExport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbTransferImport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbMaintenance = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbSync = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDbSyncTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.menuIndex = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuIndexBrowse = new System.Windows.Forms.ToolStripMenuItem();
            this.menuIndexOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuIndexViewStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
            this.menuIndexDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuIndexRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.menuIndexDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.menuColumn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuColumnDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuColumnRename = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundOpenPipe = new System.ComponentModel.BackgroundWorker();
            this.menuForeignKey = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuForeignKeyDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.menuForeignKeyDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTableFolderNewTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableFolderGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDiagFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDiagFolderNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDiagram = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDiagramOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDiagramDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSyncSource = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSyncSourceAddClient = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSyncSourceSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSyncSourceTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSyncSourceRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSyncFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSyncFolderAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundPrepare = new System.ComponentModel.BackgroundWorker();
            this.backgroundUnprepare = new System.ComponentModel.BackgroundWorker();
            this.menuSyncClient = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSyncClientSynchronize = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSyncClientTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSyncClientDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuViewOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFile.SuspendLayout();
            this.menuTable.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.menuDb.SuspendLayout();
            this.menuIndex.SuspendLayout();
            this.menuColumn.SuspendLayout();
            this.menuForeignKey.SuspendLayout();
            this.menuTableFolder.SuspendLayout();
            this.menuDiagFolder.SuspendLayout();
            this.menuDiagram.SuspendLayout();
            this.menuSyncSource.SuspendLayout();
            this.menuSyncFolder.SuspendLayout();
            this.menuSyncClient.SuspendLayout();
            this.menuView.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeExplorer
            // 
            this.treeExplorer.AllowDrop = true;
            this.treeExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeExplorer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeExplorer.HideSelection = false;
            this.treeExplorer.ImageIndex = 0;
            this.treeExplorer.ImageList = this.imlTree;
            this.treeExplorer.LabelEdit = true;
            this.treeExplorer.Location = new System.Drawing.Point(0, 25);
            this.treeExplorer.Margin = new System.Windows.Forms.Padding(0);
            this.treeExplorer.Name = "treeExplorer";
            this.treeExplorer.SelectedImageIndex = 0;
            this.treeExplorer.ShowNodeToolTips = true;
            this.treeExplorer.Size = new System.Drawing.Size(224, 241);
            this.treeExplorer.TabIndex = 0;
            this.treeExplorer.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeExplorer_NodeMouseDoubleClick);
            this.treeExplorer.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeExplorer_AfterLabelEdit);
            this.treeExplorer.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeExplorer_BeforeExpand);
            this.treeExplorer.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeExplorer_DragDrop);
            this.treeExplorer.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeExplorer_AfterSelect);
            this.treeExplorer.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeExplorer_DragEnter);
            this.treeExplorer.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeExplorer_NodeMouseClick);
            this.treeExplorer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeExplorer_MouseDown);
            this.treeExplorer.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeExplorer_BeforeLabelEdit);
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTree.Images.SetKeyName(0, "Computer.ico");
            this.imlTree.Images.SetKeyName(1, "");
            this.imlTree.Images.SetKeyName(2, "servers.ico");
            this.imlTree.Images.SetKeyName(3, "");
            this.imlTree.Images.SetKeyName(4, "");
            this.imlTree.Images.SetKeyName(5, "DatabaseY.ico");
            this.imlTree.Images.SetKeyName(6, "Table.ico");
            this.imlTree.Images.SetKeyName(7, "FolderClosed.ico");
            this.imlTree.Images.SetKeyName(8, "FolderOpen.ico");
            this.imlTree.Images.SetKeyName(9, "Column.ico");
            this.imlTree.Images.SetKeyName(10, "Column.ico");
            this.imlTree.Images.SetKeyName(11, "");
            this.imlTree.Images.SetKeyName(12, "");
            this.imlTree.Images.SetKeyName(13, "");
            this.imlTree.Images.SetKeyName(14, "");
            this.imlTree.Images.SetKeyName(15, "DatabaseW.ico");
            this.imlTree.Images.SetKeyName(16, "");
            this.imlTree.Images.SetKeyName(17, "");
            this.imlTree.Images.SetKeyName(18, "Table.ico");
            this.imlTree.Images.SetKeyName(19, "");
            this.imlTree.Images.SetKeyName(20, "");
            this.imlTree.Images.SetKeyName(21, "Group.ico");
            this.imlTree.Images.SetKeyName(22, "OpenGroup.ico");
            this.imlTree.Images.SetKeyName(23, "Diagram.ico");
            this.imlTree.Images.SetKeyName(24, "OpenDiagram.ico");
            this.imlTree.Images.SetKeyName(25, "dbs.ico");
            this.imlTree.Images.SetKeyName(26, "SychronizeListHS.png");
            this.imlTree.Images.SetKeyName(27, "DatabaseSync.ico");
            this.imlTree.Images.SetKeyName(28, "DatabaseUnsel.ico");
            this.imlTree.Images.SetKeyName(29, "pda.ico");
            this.imlTree.Images.SetKeyName(30, "TableUnsel.ico");
            this.imlTree.Images.SetKeyName(31, "TableExport.ico");
            this.imlTree.Images.SetKeyName(32, "TableSync.ico");
            this.imlTree.Images.SetKeyName(33, "ColumnUnsel.ico");
            this.imlTree.Images.SetKeyName(34, "ColumnExport.ico");
            this.imlTree.Images.SetKeyName(35, "ColumnSync.ico");
            this.imlTree.Images.SetKeyName(36, "ThumbnailView.png");
            // 
            // menuFile
            // 
            this.menuFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileNew,
            this.menuFileOpen,
            this.menuFileExplore,
            this.toolStripMenuItem6,
            this.menuFileRepair,
            this.menuFileCompact,
            this.toolStripMenuItem9,
            this.menuFileCloseConnection});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(175, 148);
            this.menuFile.Opening += new System.ComponentModel.CancelEventHandler(this.menuFile_Opening);
            // 
            // menuFileNew
            // 
            this.menuFileNew.Image = Properties.Resources.DocumentHS;
            this.menuFileNew.Name = "menuFileNew";
            this.menuFileNew.Size = new System.Drawing.Size(174, 22);
            this.menuFileNew.Text = "&New Database";
            this.menuFileNew.Click += new System.EventHandler(this.menuFileNew_Click);
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Image = Properties.Resources.openHS;
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.Size = new System.Drawing.Size(174, 22);
            this.menuFileOpen.Text = "&Open Database";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuFileExplore
            // 
            this.menuFileExplore.Name = "menuFileExplore";
            this.menuFileExplore.Size = new System.Drawing.Size(174, 22);
            this.menuFileExplore.Text = "&Explore";
            this.menuFileExplore.Click += new System.EventHandler(this.menuFileExplore_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(171, 6);
            // 
            // menuFileRepair
            // 
            this.menuFileRepair.Image = Properties.Resources.Tools;
            this.menuFileRepair.Name = "menuFileRepair";
            this.menuFileRepair.Size = new System.Drawing.Size(174, 22);
            this.menuFileRepair.Text = "&Repair Database";
            this.menuFileRepair.Click += new System.EventHandler(this.menuFileRepair_Click);
            // 
            // menuFileCompact
            // 
            this.menuFileCompact.Enabled = false;
            this.menuFileCompact.Name = "menuFileCompact";
            this.menuFileCompact.Size = new System.Drawing.Size(174, 22);
            this.menuFileCompact.Text = "&Compact Database";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(171, 6);
            // 
            // menuFileCloseConnection
            // 
            this.menuFileCloseConnection.Name = "menuFileCloseConnection";
            this.menuFileCloseConnection.Size = new System.Drawing.Size(174, 22);
            this.menuFileCloseConnection.Text = "C&lose Connection";
            this.menuFileCloseConnection.ToolTipText = "Closes the remote connection";
            this.menuFileCloseConnection.Click += new System.EventHandler(this.menuFileCloseConnection_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "sdf";
            this.openFileDialog.FileName = "openFileDialog1";
            this.openFileDialog.Filter = "SQL Compact Edition|*.sdf|All files|*.*";
            this.openFileDialog.Title = "Select SQL Everywhere database";
            // 
            // menuTable
            // 
            this.menuTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTableBrowse,
            this.menuTableOpen,
            this.menuTableViewStatistics,
            this.toolStripMenuItem4,
            this.menuTableScript,
            this.toolStripMenuItem1,
            this.menuTableNew,
            this.menuTableDrop,
            this.menuTableRename,
            this.menuTableCopy,
            this.toolStripMenuItem18,
            this.menuTableCompareTo,
            this.toolStripMenuItem11,
            this.menuTableDesign});
            this.menuTable.Name = "menuTable";
            this.menuTable.Size = new System.Drawing.Size(153, 270);
            this.menuTable.Opening += new System.ComponentModel.CancelEventHandler(this.menuTable_Opening);
            // 
            // menuTableBrowse
            // 
            this.menuTableBrowse.Image = Properties.Resources.Table_161;
            this.menuTableBrowse.Name = "menuTableBrowse";
            this.menuTableBrowse.Size = new System.Drawing.Size(152, 22);
            this.menuTableBrowse.Text = "&Browse";
            this.menuTableBrowse.Click += new System.EventHandler(this.menuTableBrowse_Click);
            // 
            // menuTableOpen
            // 
            this.menuTableOpen.Image = Properties.Resources.openHS;
            this.menuTableOpen.Name = "menuTableOpen";
            this.menuTableOpen.Size = new System.Drawing.Size(152, 22);
            this.menuTableOpen.Text = "&Open";
            this.menuTableOpen.Click += new System.EventHandler(this.menuTableOpen_Click);
            // 
            // menuTableViewStatistics
            // 
            this.menuTableViewStatistics.Image = Properties.Resources.performance;
            this.menuTableViewStatistics.Name = "menuTableViewStatistics";
            this.menuTableViewStatistics.Size = new System.Drawing.Size(152, 22);
            this.menuTableViewStatistics.Text = "View St&atistics";
            this.menuTableViewStatistics.Click += new System.EventHandler(this.menuTableViewStatistics_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(149, 6);
            // 
            // menuTableScript
            // 
            this.menuTableScript.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTableScriptCreate,
            this.menuTableScriptDrop,
            this.toolStripMenuItem7,
            this.menuTableScriptSelect,
            this.menuTableScriptInsert,
            this.menuTableScriptUpdate,
            this.menuTableScriptDelete});
            this.menuTableScript.Image = Properties.Resources.QuerySQL_16;
            this.menuTableScript.Name = "menuTableScript";
            this.menuTableScript.Size = new System.Drawing.Size(152, 22);
            this.menuTableScript.Text = "&Script";
            // 
            // menuTableScriptCreate
            // 
            this.menuTableScriptCreate.Name = "menuTableScriptCreate";
            this.menuTableScriptCreate.Size = new System.Drawing.Size(112, 22);
            this.menuTableScriptCreate.Text = "&Create";
            this.menuTableScriptCreate.Click += new System.EventHandler(this.menuTableScriptCreate_Click);
            // 
            // menuTableScriptDrop
            // 
            this.menuTableScriptDrop.Name = "menuTableScriptDrop";
            this.menuTableScriptDrop.Size = new System.Drawing.Size(112, 22);
            this.menuTableScriptDrop.Text = "D&rop";
            this.menuTableScriptDrop.Click += new System.EventHandler(this.menuTableScriptDrop_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(109, 6);
            // 
            // menuTableScriptSelect
            // 
            this.menuTableScriptSelect.Name = "menuTableScriptSelect";
            this.menuTableScriptSelect.Size = new System.Drawing.Size(112, 22);
            this.menuTableScriptSelect.Text = "&Select";
            this.menuTableScriptSelect.Click += new System.EventHandler(this.menuTableScriptSelect_Click);
            // 
            // menuTableScriptInsert
            // 
            this.menuTableScriptInsert.Name = "menuTableScriptInsert";
            this.menuTableScriptInsert.Size = new System.Drawing.Size(112, 22);
            this.menuTableScriptInsert.Text = "&Insert";
            this.menuTableScriptInsert.Click += new System.EventHandler(this.menuTableScriptInsert_Click);
            // 
            // menuTableScriptUpdate
            // 
            this.menuTableScriptUpdate.Name = "menuTableScriptUpdate";
            this.menuTableScriptUpdate.Size = new System.Drawing.Size(112, 22);
            this.menuTableScriptUpdate.Text = "&Update";
            this.menuTableScriptUpdate.Click += new System.EventHandler(this.menuTableScriptUpdate_Click);
            // 
            // menuTableScriptDelete
            // 
            this.menuTableScriptDelete.Name = "menuTableScriptDelete";
            this.menuTableScriptDelete.Size = new System.Drawing.Size(112, 22);
            this.menuTableScriptDelete.Text = "&Delete";
            this.menuTableScriptDelete.Click += new System.EventHandler(this.menuTableScriptDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // menuTableNew
            // 
            this.menuTableNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTableNewIndex,
            this.menuTableNewForeignKey,
            this.menuTableNewUniqueConstraint});
            this.menuTableNew.Name = "menuTableNew";
            this.menuTableNew.Size = new System.Drawing.Size(152, 22);
            this.menuTableNew.Text = "&New";
            // 
            // menuTableNewIndex
            // 
            this.menuTableNewIndex.Image = Properties.Resources.IX_16;
            this.menuTableNewIndex.Name = "menuTableNewIndex";
            this.menuTableNewIndex.Size = new System.Drawing.Size(170, 22);
            this.menuTableNewIndex.Text = "&Index";
            this.menuTableNewIndex.Click += new System.EventHandler(this.menuTableNewIndex_Click);
            // 
            // menuTableNewForeignKey
            // 
            this.menuTableNewForeignKey.Image = Properties.Resources.FK_16;
            this.menuTableNewForeignKey.Name = "menuTableNewForeignKey";
            this.menuTableNewForeignKey.Size = new System.Drawing.Size(170, 22);
            this.menuTableNewForeignKey.Text = "&Foreign Key";
            this.menuTableNewForeignKey.Click += new System.EventHandler(this.menuTableNewForeignKey_Click);
            // 
            // menuTableNewUniqueConstraint
            // 
            this.menuTableNewUniqueConstraint.Image = Properties.Resources.Unique_16;
            this.menuTableNewUniqueConstraint.Name = "menuTableNewUniqueConstraint";
            this.menuTableNewUniqueConstraint.Size = new System.Drawing.Size(170, 22);
            this.menuTableNewUniqueConstraint.Text = "&Unique Constraint";
            this.menuTableNewUniqueConstraint.Click += new System.EventHandler(this.menuTableNewUniqueConstraint_Click);
            // 
            // menuTableDrop
            // 
            this.menuTableDrop.Image = Properties.Resources.DeleteHS;
            this.menuTableDrop.Name = "menuTableDrop";
            this.menuTableDrop.Size = new System.Drawing.Size(152, 22);
            this.menuTableDrop.Text = "&Drop";
            this.menuTableDrop.Click += new System.EventHandler(this.menuTableDrop_Click);
            // 
            // menuTableRename
            // 
            this.menuTableRename.Image = Properties.Resources.RenameFolderHS;
            this.menuTableRename.Name = "menuTableRename";
            this.menuTableRename.Size = new System.Drawing.Size(152, 22);
            this.menuTableRename.Text = "&Rename";
            this.menuTableRename.Click += new System.EventHandler(this.menuTableRename_Click);
            // 
            // menuTableCopy
            // 
            this.menuTableCopy.Image = Properties.Resources.TableCopy;
            this.menuTableCopy.Name = "menuTableCopy";
            this.menuTableCopy.Size = new System.Drawing.Size(152, 22);
            this.menuTableCopy.Text = "&Copy...";
            this.menuTableCopy.Click += new System.EventHandler(this.menuTableCopy_Click);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(149, 6);
            // 
            // menuTableCompareTo
            // 
            this.menuTableCompareTo.Name = "menuTableCompareTo";
            this.menuTableCompareTo.Size = new System.Drawing.Size(152, 22);
            this.menuTableCompareTo.Text = "Compare to...";
            this.menuTableCompareTo.Click += new System.EventHandler(this.menuTableCompareTo_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(149, 6);
            // 
            // menuTableDesign
            // 
            this.menuTableDesign.Image = Properties.Resources.EditTableHS;
            this.menuTableDesign.Name = "menuTableDesign";
            this.menuTableDesign.Size = new System.Drawing.Size(152, 22);
            this.menuTableDesign.Text = "D&esign";
            this.menuTableDesign.Click += new System.EventHandler(this.menuTableProperties_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolRapi,
            this.toolTcpIp,
            this.toolStripSeparator1,
            this.toolRefresh});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(224, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip";
            // 
            // toolRapi
            // 
            this.toolRapi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRapi.Enabled = false;
            this.toolRapi.Image = Properties.Resources.ActiveSync;
            this.toolRapi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRapi.Name = "toolRapi";
            this.toolRapi.Size = new System.Drawing.Size(23, 22);
            this.toolRapi.Text = "ActiveSync";
            this.toolRapi.ToolTipText = "Open RAPI connection";
            this.toolRapi.Click += new System.EventHandler(this.toolRapi_Click);
            // 
            // toolTcpIp
            // 
            this.toolTcpIp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolTcpIp.Image = Properties.Resources.servers;
            this.toolTcpIp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolTcpIp.Name = "toolTcpIp";
            this.toolTcpIp.Size = new System.Drawing.Size(23, 22);
            this.toolTcpIp.Text = "TCP/IP Network";
            this.toolTcpIp.Click += new System.EventHandler(this.toolTcpIp_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolRefresh
            // 
            this.toolRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRefresh.Image = Properties.Resources.RefreshDocViewHS;
            this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolRefresh.Text = "toolStripButton1";
            this.toolRefresh.ToolTipText = "Refreshes the view";
            this.toolRefresh.Click += new System.EventHandler(this.toolRefresh_Click);
            // 
            // menuDb
            // 
            this.menuDb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDbOpen,
            this.menuDbViewStatistics,
            this.menuDbClose,
            this.menuDbRemove,
            this.toolStripMenuItem5,
            this.menuDbNewTable,
            this.menuDbNewQuery,
            this.menuDbNewDiagram,
            this.toolStripMenuItem2,
            this.menuDbScript,
            this.menuDbDocument,
            this.toolStripMenuItem3,
            this.menuDbTransfer,
            this.menuDbMaintenance,
            this.menuDbSync});
            this.menuDb.Name = "menuDb";
            this.menuDb.Size = new System.Drawing.Size(160, 286);
            this.menuDb.Opening += new System.ComponentModel.CancelEventHandler(this.menuDb_Opening);
            // 
            // menuDbOpen
            // 
            this.menuDbOpen.Image = Properties.Resources.openHS;
            this.menuDbOpen.Name = "menuDbOpen";
            this.menuDbOpen.Size = new System.Drawing.Size(159, 22);
            this.menuDbOpen.Text = "&Open";
            this.menuDbOpen.Click += new System.EventHandler(this.menuDbOpen_Click);
            // 
            // menuDbViewStatistics
            // 
            this.menuDbViewStatistics.Image = Properties.Resources.performance;
            this.menuDbViewStatistics.Name = "menuDbViewStatistics";
            this.menuDbViewStatistics.Size = new System.Drawing.Size(159, 22);
            this.menuDbViewStatistics.Text = "View St&atistics";
            this.menuDbViewStatistics.Click += new System.EventHandler(this.menuDbViewStatistics_Click);
            // 
            // menuDbClose
            // 
            this.menuDbClose.Name = "menuDbClose";
            this.menuDbClose.Size = new System.Drawing.Size(159, 22);
            this.menuDbClose.Text = "&Close";
            this.menuDbClose.Click += new System.EventHandler(this.menuDbClose_Click);
            // 
            // menuDbRemove
            // 
            this.menuDbRemove.Image = Properties.Resources.DeleteHS;
            this.menuDbRemove.Name = "menuDbRemove";
            this.menuDbRemove.Size = new System.Drawing.Size(159, 22);
            this.menuDbRemove.Text = "&Remove";
            this.menuDbRemove.ToolTipText = "Removes the database from the list.";
            this.menuDbRemove.Click += new System.EventHandler(this.menuDbRemove_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(156, 6);
            // 
            // menuDbNewTable
            // 
            this.menuDbNewTable.Image = Properties.Resources.Table;
            this.menuDbNewTable.Name = "menuDbNewTable";
            this.menuDbNewTable.Size = new System.Drawing.Size(159, 22);
            this.menuDbNewTable.Text = "New &Table";
            this.menuDbNewTable.ToolTipText = "Creates a new table";
            this.menuDbNewTable.Click += new System.EventHandler(this.menuDbNewTable_Click);
            // 
            // menuDbNewQuery
            // 
            this.menuDbNewQuery.Image = Properties.Resources.QuerySQL_16;
            this.menuDbNewQuery.Name = "menuDbNewQuery";
            this.menuDbNewQuery.Size = new System.Drawing.Size(159, 22);
            this.menuDbNewQuery.Text = "New &Query";
            this.menuDbNewQuery.ToolTipText = "Creates a new Query window";
            this.menuDbNewQuery.Click += new System.EventHandler(this.menuDbNewQuery_Click);
            // 
            // menuDbNewDiagram
            // 
            this.menuDbNewDiagram.Image = Properties.Resources.RelationshipsHS;
            this.menuDbNewDiagram.Name = "menuDbNewDiagram";
            this.menuDbNewDiagram.Size = new System.Drawing.Size(159, 22);
            this.menuDbNewDiagram.Text = "New &Diagram";
            this.menuDbNewDiagram.Click += new System.EventHandler(this.menuDbNewDiagram_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(156, 6);
            // 
            // menuDbScript
            // 
            this.menuDbScript.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDbScriptCreate,
            this.menuDbScriptDrop});
            this.menuDbScript.Image = Properties.Resources.QuerySQL_16;
            this.menuDbScript.Name = "menuDbScript";
            this.menuDbScript.Size = new System.Drawing.Size(159, 22);
            this.menuDbScript.Text = "&Script";
            // 
            // menuDbScriptCreate
            // 
            this.menuDbScriptCreate.Name = "menuDbScriptCreate";
            this.menuDbScriptCreate.Size = new System.Drawing.Size(108, 22);
            this.menuDbScriptCreate.Text = "&Create";
            this.menuDbScriptCreate.Click += new System.EventHandler(this.menuDbScriptCreate_Click);
            // 
            // menuDbScriptDrop
            // 
            this.menuDbScriptDrop.Name = "menuDbScriptDrop";
            this.menuDbScriptDrop.Size = new System.Drawing.Size(108, 22);
            this.menuDbScriptDrop.Text = "&Drop";
            this.menuDbScriptDrop.Click += new System.EventHandler(this.menuDbScriptDrop_Click);
            // 
            // menuDbDocument
            // 
            this.menuDbDocument.Name = "menuDbDocument";
            this.menuDbDocument.Size = new System.Drawing.Size(159, 22);
            this.menuDbDocument.Text = "&Document";
            this.menuDbDocument.Click += new System.EventHandler(this.menuDbDocument_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(156, 6);
            // 
            // menuDbTransfer
            // 
            this.menuDbTransfer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDbTransferExport,
            this.menuDbTransferImport});
            this.menuDbTransfer.Image = Properties.Resources.gear_32;
            this.menuDbTransfer.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuDbTransfer.Name = "menuDbTransfer";
            this.menuDbTransfer.Size = new System.Drawing.Size(159, 22);
            this.menuDbTransfer.Text = "Tr&ansfer";
            // 
            // menuDbTransferExport
            // 
            this.menuDbTransferExport.Image = Properties.Resources.GoLtrHS;
            this.menuDbTransferExport.Name = "menuDbTransferExport";
            this.menuDbTransferExport.Size = new System.Drawing.Size(119, 22);
            this.menuDbTransferExport.Text = "&Export...";
            this.menuDbTransferExport.Click += new System.EventHandler(this.menuDbTransferExport_Click);
            // 
            // menuDbTransferImport
            // 
            this.menuDbTransferImport.Image = Properties.Resources.GoRtlHS;
            this.menuDbTransferImport.Name = "menuDbTransferImport";
            this.menuDbTransferImport.Size = new System.Drawing.Size(119, 22);
            this.menuDbTransferImport.Text = "&Import...";
            this.menuDbTransferImport.Click += new System.EventHandler(this.menuDbTransferImport_Click);
            // 
            // menuDbMaintenance
            // 
            this.menuDbMaintenance.Enabled = false;
            this.menuDbMaintenance.Image = Properties.Resources.Tools;
            this.menuDbMaintenance.Name = "menuDbMaintenance";
            this.menuDbMaintenance.Size = new System.Drawing.Size(159, 22);
            this.menuDbMaintenance.Text = "&Maintenance";
            this.menuDbMaintenance.Visible = false;
            // 
            // menuDbSync
            // 
            this.menuDbSync.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDbSyncTrack});
            this.menuDbSync.Name = "menuDbSync";
            this.menuDbSync.Size = new System.Drawing.Size(159, 22);
            this.menuDbSync.Text = "S&ynchronization";
            // 
            // menuDbSyncTrack
            // 
            this.menuDbSyncTrack.Image = Properties.Resources.search;
            this.menuDbSyncTrack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuDbSyncTrack.Name = "menuDbSyncTrack";
            this.menuDbSyncTrack.Size = new System.Drawing.Size(152, 22);
            this.menuDbSyncTrack.Text = "&Track Changes";
            this.menuDbSyncTrack.Click += new System.EventHandler(this.menuDbSyncTrack_Click);
            // 
            // menuIndex
            // 
            this.menuIndex.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIndexBrowse,
            this.menuIndexOpen,
            this.menuIndexViewStatistics,
            this.toolStripMenuItem14,
            this.menuIndexDrop,
            this.menuIndexRename,
            this.toolStripMenuItem10,
            this.menuIndexDesign});
            this.menuIndex.Name = "menuIndex";
            this.menuIndex.Size = new System.Drawing.Size(149, 148);
            this.menuIndex.Opening += new System.ComponentModel.CancelEventHandler(this.menuIndex_Opening);
            // 
            // menuIndexBrowse
            // 
            this.menuIndexBrowse.Image = Properties.Resources.Table_16;
            this.menuIndexBrowse.Name = "menuIndexBrowse";
            this.menuIndexBrowse.Size = new System.Drawing.Size(148, 22);
            this.menuIndexBrowse.Text = "&Browse";
            this.menuIndexBrowse.Click += new System.EventHandler(this.menuIndexBrowse_Click);
            // 
            // menuIndexOpen
            // 
            this.menuIndexOpen.Image = Properties.Resources.openHS;
            this.menuIndexOpen.Name = "menuIndexOpen";
            this.menuIndexOpen.Size = new System.Drawing.Size(148, 22);
            this.menuIndexOpen.Text = "&Open";
            this.menuIndexOpen.Click += new System.EventHandler(this.menuIndexOpen_Click);
            // 
            // menuIndexViewStatistics
            // 
            this.menuIndexViewStatistics.Image = Properties.Resources.performance;
            this.menuIndexViewStatistics.Name = "menuIndexViewStatistics";
            this.menuIndexViewStatistics.Size = new System.Drawing.Size(148, 22);
            this.menuIndexViewStatistics.Text = "View St&atistics";
            this.menuIndexViewStatistics.Click += new System.EventHandler(this.menuIndexViewStatistics_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(145, 6);
            // 
            // menuIndexDrop
            // 
            this.menuIndexDrop.Image = Properties.Resources.DeleteHS;
            this.menuIndexDrop.Name = "menuIndexDrop";
            this.menuIndexDrop.Size = new System.Drawing.Size(148, 22);
            this.menuIndexDrop.Text = "&Drop";
            this.menuIndexDrop.Click += new System.EventHandler(this.menuIndexDrop_Click);
            // 
            // menuIndexRename
            // 
            this.menuIndexRename.Image = Properties.Resources.RenameFolderHS;
            this.menuIndexRename.Name = "menuIndexRename";
            this.menuIndexRename.Size = new System.Drawing.Size(148, 22);
            this.menuIndexRename.Text = "&Rename";
            this.menuIndexRename.Click += new System.EventHandler(this.menuIndexRename_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(145, 6);
            // 
            // menuIndexDesign
            // 
            this.menuIndexDesign.Image = Properties.Resources.EditTableHS;
            this.menuIndexDesign.Name = "menuIndexDesign";
            this.menuIndexDesign.Size = new System.Drawing.Size(148, 22);
            this.menuIndexDesign.Text = "D&esign";
            this.menuIndexDesign.Click += new System.EventHandler(this.menuIndexProperties_Click);
            // 
            // menuColumn
            // 
            this.menuColumn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuColumnDrop,
            this.menuColumnRename});
            this.menuColumn.Name = "menuColumn";
            this.menuColumn.Size = new System.Drawing.Size(118, 48);
            // 
            // menuColumnDrop
            // 
            this.menuColumnDrop.Image = Properties.Resources.DeleteHS;
            this.menuColumnDrop.Name = "menuColumnDrop";
            this.menuColumnDrop.Size = new System.Drawing.Size(117, 22);
            this.menuColumnDrop.Text = "&Drop";
            this.menuColumnDrop.Click += new System.EventHandler(this.menuColumnDrop_Click);
            // 
            // menuColumnRename
            // 
            this.menuColumnRename.Image = Properties.Resources.RenameFolderHS;
            this.menuColumnRename.Name = "menuColumnRename";
            this.menuColumnRename.Size = new System.Drawing.Size(117, 22);
            this.menuColumnRename.Text = "&Rename";
            this.menuColumnRename.Click += new System.EventHandler(this.menuColumnRename_Click);
            // 
            // backgroundOpenPipe
            // 
            this.backgroundOpenPipe.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundOpenPipe_DoWork);
            this.backgroundOpenPipe.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundOpenPipe_RunWorkerCompleted);
            // 
            // menuForeignKey
            // 
            this.menuForeignKey.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuForeignKeyDrop,
            this.toolStripMenuItem12,
            this.menuForeignKeyDesign});
            this.menuForeignKey.Name = "menuForeignKey";
            this.menuForeignKey.Size = new System.Drawing.Size(111, 54);
            // 
            // menuForeignKeyDrop
            // 
            this.menuForeignKeyDrop.Image = Properties.Resources.DeleteHS;
            this.menuForeignKeyDrop.Name = "menuForeignKeyDrop";
            this.menuForeignKeyDrop.Size = new System.Drawing.Size(110, 22);
            this.menuForeignKeyDrop.Text = "&Drop";
            this.menuForeignKeyDrop.Click += new System.EventHandler(this.menuForeignKeyDrop_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(107, 6);
            // 
            // menuForeignKeyDesign
            // 
            this.menuForeignKeyDesign.Image = Properties.Resources.EditTableHS;
            this.menuForeignKeyDesign.Name = "menuForeignKeyDesign";
            this.menuForeignKeyDesign.Size = new System.Drawing.Size(110, 22);
            this.menuForeignKeyDesign.Text = "D&esign";
            this.menuForeignKeyDesign.Click += new System.EventHandler(this.menuForeignKeyProperties_Click);
            // 
            // menuTableFolder
            // 
            this.menuTableFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTableFolderNewTable,
            this.toolStripMenuItem8,
            this.menuTableFolderGroup});
            this.menuTableFolder.Name = "menuTableFolder";
            this.menuTableFolder.Size = new System.Drawing.Size(131, 54);
            this.menuTableFolder.Opening += new System.ComponentModel.CancelEventHandler(this.menuTableFolder_Opening);
            // 
            // menuTableFolderNewTable
            // 
            this.menuTableFolderNewTable.Image = Properties.Resources.Table_16;
            this.menuTableFolderNewTable.Name = "menuTableFolderNewTable";
            this.menuTableFolderNewTable.Size = new System.Drawing.Size(130, 22);
            this.menuTableFolderNewTable.Text = "&New Table";
            this.menuTableFolderNewTable.Click += new System.EventHandler(this.menuDbNewTable_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(127, 6);
            // 
            // menuTableFolderGroup
            // 
            this.menuTableFolderGroup.CheckOnClick = true;
            this.menuTableFolderGroup.Name = "menuTableFolderGroup";
            this.menuTableFolderGroup.Size = new System.Drawing.Size(130, 22);
            this.menuTableFolderGroup.Text = "&Group";
            this.menuTableFolderGroup.Click += new System.EventHandler(this.menuTableFolderGroup_Click);
            // 
            // menuDiagFolder
            // 
            this.menuDiagFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDiagFolderNew});
            this.menuDiagFolder.Name = "menuDiagFolder";
            this.menuDiagFolder.Size = new System.Drawing.Size(147, 26);
            // 
            // menuDiagFolderNew
            // 
            this.menuDiagFolderNew.Image = Properties.Resources.RelationshipsHS;
            this.menuDiagFolderNew.Name = "menuDiagFolderNew";
            this.menuDiagFolderNew.Size = new System.Drawing.Size(146, 22);
            this.menuDiagFolderNew.Text = "&New Diagram";
            this.menuDiagFolderNew.Click += new System.EventHandler(this.menuDbNewDiagram_Click);
            // 
            // menuDiagram
            // 
            this.menuDiagram.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDiagramOpen,
            this.toolStripMenuItem13,
            this.menuDiagramDelete});
            this.menuDiagram.Name = "menuDiagram";
            this.menuDiagram.Size = new System.Drawing.Size(108, 54);
            // 
            // menuDiagramOpen
            // 
            this.menuDiagramOpen.Image = Properties.Resources.openHS;
            this.menuDiagramOpen.Name = "menuDiagramOpen";
            this.menuDiagramOpen.Size = new System.Drawing.Size(107, 22);
            this.menuDiagramOpen.Text = "&Open";
            this.menuDiagramOpen.Click += new System.EventHandler(this.menuDiagramOpen_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(104, 6);
            // 
            // menuDiagramDelete
            // 
            this.menuDiagramDelete.Image = Properties.Resources.DeleteHS;
            this.menuDiagramDelete.Name = "menuDiagramDelete";
            this.menuDiagramDelete.Size = new System.Drawing.Size(107, 22);
            this.menuDiagramDelete.Text = "&Delete";
            this.menuDiagramDelete.Click += new System.EventHandler(this.menuDiagramDelete_Click);
            // 
            // menuSyncSource
            // 
            this.menuSyncSource.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSyncSourceAddClient,
            this.toolStripMenuItem16,
            this.menuSyncSourceSelect,
            this.menuSyncSourceTrack,
            this.toolStripMenuItem15,
            this.menuSyncSourceRemove});
            this.menuSyncSource.Name = "menuSyncSource";
            this.menuSyncSource.Size = new System.Drawing.Size(153, 104);
            this.menuSyncSource.Opening += new System.ComponentModel.CancelEventHandler(this.menuSyncSource_Opening);
            // 
            // menuSyncSourceAddClient
            // 
            this.menuSyncSourceAddClient.Image = Properties.Resources.DocumentHS;
            this.menuSyncSourceAddClient.Name = "menuSyncSourceAddClient";
            this.menuSyncSourceAddClient.Size = new System.Drawing.Size(152, 22);
            this.menuSyncSourceAddClient.Text = "&Add Client...";
            this.menuSyncSourceAddClient.Click += new System.EventHandler(this.menuSyncSourceAddClient_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(149, 6);
            // 
            // menuSyncSourceSelect
            // 
            this.menuSyncSourceSelect.Name = "menuSyncSourceSelect";
            this.menuSyncSourceSelect.Size = new System.Drawing.Size(152, 22);
            this.menuSyncSourceSelect.Text = "&Select";
            this.menuSyncSourceSelect.Click += new System.EventHandler(this.menuSyncSourceSelect_Click);
            // 
            // menuSyncSourceTrack
            // 
            this.menuSyncSourceTrack.Image = Properties.Resources.search;
            this.menuSyncSourceTrack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuSyncSourceTrack.Name = "menuSyncSourceTrack";
            this.menuSyncSourceTrack.Size = new System.Drawing.Size(152, 22);
            this.menuSyncSourceTrack.Text = "&Track Changes";
            this.menuSyncSourceTrack.Click += new System.EventHandler(this.menuSyncSourceTrack_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(149, 6);
            // 
            // menuSyncSourceRemove
            // 
            this.menuSyncSourceRemove.Image = Properties.Resources.DeleteHS;
            this.menuSyncSourceRemove.Name = "menuSyncSourceRemove";
            this.menuSyncSourceRemove.Size = new System.Drawing.Size(152, 22);
            this.menuSyncSourceRemove.Text = "&Remove";
            this.menuSyncSourceRemove.Click += new System.EventHandler(this.menuSyncSourceRemove_Click);
            // 
            // menuSyncFolder
            // 
            this.menuSyncFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSyncFolderAdd});
            this.menuSyncFolder.Name = "menuSyncFolder";
            this.menuSyncFolder.Size = new System.Drawing.Size(157, 26);
            // 
            // menuSyncFolderAdd
            // 
            this.menuSyncFolderAdd.Image = Properties.Resources.AddDatabase;
            this.menuSyncFolderAdd.Name = "menuSyncFolderAdd";
            this.menuSyncFolderAdd.Size = new System.Drawing.Size(156, 22);
            this.menuSyncFolderAdd.Text = "&Add Database...";
            this.menuSyncFolderAdd.Click += new System.EventHandler(this.menuSyncFolderAdd_Click);
            // 
            // backgroundPrepare
            // 
            this.backgroundPrepare.WorkerReportsProgress = true;
            this.backgroundPrepare.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundPrepare_DoWork);
            this.backgroundPrepare.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundPrepare_RunWorkerCompleted);
            // 
            // backgroundUnprepare
            // 
            this.backgroundUnprepare.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundUnprepare_DoWork);
            this.backgroundUnprepare.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundUnprepare_RunWorkerCompleted);
            // 
            // menuSyncClient
            // 
            this.menuSyncClient.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSyncClientSynchronize,
            this.menuSyncClientTrack,
            this.toolStripMenuItem17,
            this.menuSyncClientDelete});
            this.menuSyncClient.Name = "menuSyncClient";
            this.menuSyncClient.Size = new System.Drawing.Size(153, 76);
            // 
            // menuSyncClientSynchronize
            // 
            this.menuSyncClientSynchronize.Image = Properties.Resources.DesktopSync16;
            this.menuSyncClientSynchronize.Name = "menuSyncClientSynchronize";
            this.menuSyncClientSynchronize.Size = new System.Drawing.Size(152, 22);
            this.menuSyncClientSynchronize.Text = "&Synchronize";
            this.menuSyncClientSynchronize.Click += new System.EventHandler(this.menuSyncClientSynchronize_Click);
            // 
            // menuSyncClientTrack
            // 
            this.menuSyncClientTrack.Image = Properties.Resources.search;
            this.menuSyncClientTrack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.menuSyncClientTrack.Name = "menuSyncClientTrack";
            this.menuSyncClientTrack.Size = new System.Drawing.Size(152, 22);
            this.menuSyncClientTrack.Text = "&Track Changes";
            this.menuSyncClientTrack.Click += new System.EventHandler(this.menuSyncClientTrack_Click);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(149, 6);
            // 
            // menuSyncClientDelete
            // 
            this.menuSyncClientDelete.Image = Properties.Resources.DeleteHS;
            this.menuSyncClientDelete.Name = "menuSyncClientDelete";
            this.menuSyncClientDelete.Size = new System.Drawing.Size(152, 22);
            this.menuSyncClientDelete.Text = "&Delete";
            this.menuSyncClientDelete.Click += new System.EventHandler(this.menuSyncClientDelete_Click);
            // 
            // menuView
            // 
            this.menuView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewOpen});
            this.menuView.Name = "menuView";
            this.menuView.Size = new System.Drawing.Size(104, 26);
            // 
            // menuViewOpen
            // 
            this.menuViewOpen.Image = Properties.Resources.openHS;
            this.menuViewOpen.Name = "menuViewOpen";
            this.menuViewOpen.Size = new System.Drawing.Size(103, 22);
            this.menuViewOpen.Text = "&Open";
            this.menuViewOpen.Click += new System.EventHandler(this.menuViewOpen_Click);
            // 
            // DataExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 266);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.treeExplorer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DataExplorer";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
            this.TabText = "Data Explorer";
            this.Text = "Data Explorer";
            this.menuFile.ResumeLayout(false);
            this.menuTable.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.menuDb.ResumeLayout(false);
            this.menuIndex.ResumeLayout(false);
            this.menuColumn.ResumeLayout(false);
            this.menuForeignKey.ResumeLayout(false);
            this.menuTableFolder.ResumeLayout(false);
            this.menuDiagFolder.ResumeLayout(false);
            this.menuDiagram.ResumeLayout(false);
            this.menuSyncSource.ResumeLayout(false);
            this.menuSyncFolder.ResumeLayout(false);
            this.menuSyncClient.ResumeLayout(false);
            this.menuView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
