/*
 * Represents one database in the explorer tree. Populate adds a Tables, a Views and a Diagrams
 * folder, in that order, and fills each from the database's properties. The node listens to its
 * properties for name changes and to the database for new tables. When a table is created, the
 * table folder is rebuilt; the handlers find that folder as the first child, so Populate must have
 * run. Context menus are stored through write-only properties and handed to child nodes as those
 * nodes are created.
 */
using WeifenLuo.WinFormsUI.Docking;
using System;
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Database.Properties;

namespace DataPortConsole.Database.TreeNodes
{
    class DatabaseTreeNode : TreeNode
    {
        /// <summary>
        /// These menus are assigned to child nodes only while they are being built; setting one
        /// later does not reach existing nodes.
        /// </summary>
        ContextMenuStrip m_menuTable;
        ContextMenuStrip m_menuTableFolder;
        ContextMenuStrip m_menuDiagram;
        ContextMenuStrip m_menuDiagramFolder;
        ContextMenuStrip m_menuView;

        DatabaseProperties m_dbProps;

        /// <summary>
        /// The node's title is the shortcut when UseShortcut is set and the file name otherwise;
        /// dbProps_Changed applies the same rule whenever the properties change.
        /// </summary>
        public DatabaseTreeNode(DatabaseProperties dbProps, int iImage, int iSelectedImage)
            : base((dbProps.UseShortcut ? dbProps.Shortcut : dbProps.FileName), iImage, iSelectedImage)
        {
            m_dbProps = dbProps;
            dbProps.Changed += new DatabasePropertiesChangedEventHandler(dbProps_Changed);
            dbProps.Database.TableCreated += new SqlCeTableCreatedEventHandler(Database_TableCreated);
        }

        public ContextMenuStrip TableContextMenu
        {
            set { m_menuTable = value; }
        }

        public ContextMenuStrip TableFolderContextMenu
        {
            set { m_menuTableFolder = value; }
        }

        public ContextMenuStrip DiagramContextMenu
        {
            set { m_menuDiagram = value; }
        }

        public ContextMenuStrip DiagramFolderContextMenu
        {
            set { m_menuDiagramFolder = value; }
        }

        public ContextMenuStrip ViewContextMenu
        {
            set { m_menuView = value; }
        }

        private void dbProps_Changed(DatabaseProperties dbProps)
        {
            if (dbProps.UseShortcut)
                Text = dbProps.Shortcut;
            else
                Text = dbProps.FileName;
        }

        void Database_TableCreated(object sender, SqlCeTableCreatedEventArgs e)
        {
            // Nodes[0] is the Tables folder because Populate adds it first. The folder is emptied
            // and refilled, and it is re-expanded only if it was open before, so the user's view
            // survives the rebuild.
            TreeNode node = Nodes[0];
            bool bIsExpanded = node.IsExpanded;
            node.Nodes.Clear();

            PopulateTables(m_dbProps, node);

            if (bIsExpanded)
            {
                node.Expand();
            }
        }

        void PopulateTables(DatabaseProperties dbProps, TreeNode nodeTableFolder)
        {
            SqlCeDatabase db = dbProps.Database;

            nodeTableFolder.Text = "Tables (" + db.Tables.Count.ToString() + ")";

            string strTables = "";
            TreeNode nodeGroup = null;
            for (int i = 0; i < db.Tables.Count; i++)
            {
                string strTableName = db.Tables[i].Name;
                TableTreeNode nodeTable = new TableTreeNode(db.Tables[i], 6, 18);
                // Each table node gets one placeholder child, so the tree shows an expand marker
                // for it.
                TreeNode nodeDummy = new TreeNode("\\");

                SqlCeTable sqlTable = db.Tables[i] as SqlCeTable;
                nodeTable.Tag = dbProps.NewTableProperties(sqlTable);
                nodeTable.ContextMenuStrip = m_menuTable;
                // A drop only updates the count in the folder title; the table's node stays until
                // the folder is rebuilt.
                sqlTable.Dropped += new EventHandler<EventArgs>(table_Dropped);

                nodeTable.Nodes.Add(nodeDummy);
                // With GroupTables set, a new letter group starts whenever a table's uppercased
                // first letter differs from the previous table's. Grouping therefore assumes the
                // tables arrive sorted by name: "Orders", "orderItems", "Products" give group O
                // with two tables and group P with one.
                if (dbProps.GroupTables)
                {
                    if (strTables != strTableName.Substring(0, 1).ToUpper())
                    {
                        strTables = strTableName.Substring(0, 1).ToUpper();
                        nodeGroup = new TreeNode(strTables, 21, 22);
                        nodeGroup.Tag = dbProps;
                        nodeTableFolder.Nodes.Add(nodeGroup);
                    }
                    nodeGroup.Nodes.Add(nodeTable);
                }
                else
                {
                    nodeTableFolder.Nodes.Add(nodeTable);
                }
            }
        }

        void table_Dropped(object sender, EventArgs e)
        {
            // Only the folder title is refreshed, so dropping one of five tables shows "Tables
            // (4)".
            TreeNode node = Nodes[0];
            node.Text = "Tables (" + m_dbProps.Database.Tables.Count.ToString() + ")";
        }

        void CreateViewNode(DatabaseProperties dbProps, TreeNode nodeViewFolder, string strViewName)
        {
            TreeNode nodeViewTable = new TreeNode(strViewName, 36, 36);
            nodeViewTable.Tag = new ViewProperties(strViewName, dbProps, nodeViewTable);
            nodeViewTable.ContextMenuStrip = m_menuView;
            nodeViewFolder.Nodes.Add(nodeViewTable);
        }

        void PopulateViews(DatabaseProperties dbProps, TreeNode nodeViewFolder)
        {
            SqlCeVersion version = dbProps.Database.Version;

            // These six INFORMATION_SCHEMA views are listed for every version;
            // REFERENTIAL_CONSTRAINTS is added only for versions 3.0 and 3.5.
            CreateViewNode(dbProps, nodeViewFolder, "INFORMATION_SCHEMA.COLUMNS");
            CreateViewNode(dbProps, nodeViewFolder, "INFORMATION_SCHEMA.INDEXES");
            CreateViewNode(dbProps, nodeViewFolder, "INFORMATION_SCHEMA.KEY_COLUMN_USAGE");
            CreateViewNode(dbProps, nodeViewFolder, "INFORMATION_SCHEMA.PROVIDER_TYPES");
            CreateViewNode(dbProps, nodeViewFolder, "INFORMATION_SCHEMA.TABLES");
            CreateViewNode(dbProps, nodeViewFolder, "INFORMATION_SCHEMA.TABLE_CONSTRAINTS");

            if ((version == SqlCeVersion.Ver3_0) || (version == SqlCeVersion.Ver3_5))
            {
                CreateViewNode(dbProps, nodeViewFolder, "INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS");
            }
        }

        public void Populate()
        {
            // The properties come from Tag rather than the constructor argument, and nothing
            // happens unless Tag holds DatabaseProperties. Folders are appended without clearing,
            // so the node must be empty first or the folders appear twice.
            DatabaseProperties dbProps = this.Tag as DatabaseProperties;
            if (dbProps == null)
                return;

            int i;
            TreeNode nodeTableFolder = new TreeNode("Tables", 7, 8);
            TreeNode nodeViewFolder = new TreeNode("Views", 7, 8);
            TreeNode nodeDiagramFolder = new TreeNode("Diagrams", 7, 8);

            nodeTableFolder.Tag = dbProps;
            nodeTableFolder.ContextMenuStrip = m_menuTableFolder;

            nodeDiagramFolder.Tag = dbProps;
            nodeDiagramFolder.ContextMenuStrip = m_menuDiagramFolder;

            // This order makes the Tables folder Nodes[0], which Database_TableCreated and
            // table_Dropped depend on. The Views folder gets no Tag and no context menu.
            Nodes.Add(nodeTableFolder);
            Nodes.Add(nodeViewFolder);
            Nodes.Add(nodeDiagramFolder);

            PopulateTables(dbProps, nodeTableFolder);
            PopulateViews(dbProps, nodeViewFolder);

            // Each diagram gets one node, tagged with its DiagramProperties and given the diagram
            // menu.
            for (i = 0; i < dbProps.Diagrams.Count; i++)
            {
                DiagramProperties diagProps = dbProps.Diagrams[i];
                TreeNode nodeDiag = new TreeNode(diagProps.Name, 23, 24);
                nodeDiag.Tag = diagProps;
                nodeDiag.ContextMenuStrip = m_menuDiagram;
                nodeDiagramFolder.Nodes.Add(nodeDiag);
            }
        }
    }
}
