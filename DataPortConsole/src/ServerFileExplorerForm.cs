/*
 * Shows a remote file system, reached through a Pipe, as a dockable explorer: a lazily loaded
 * folder tree on the left and the selected folder's files on the right. Selecting a tree node
 * stores its backslash path in m_strCurrentPath, and the list's delete, upload and download
 * handlers join that path with file names. Each folder node starts with a placeholder child tagged
 * DUMMY so it shows an expand glyph, and the first expansion swaps the placeholder for the real
 * subfolders. The selected files' FileProperties tags are pushed to the main form's property
 * editor, and both views are disabled once the pipe starts closing.
 */
using System;
using System.Security;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Dallerex.Remote;
using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
	public class ServerFileExplorerForm : ConsoleDockContent
	{
	    /// <summary>
	    /// Every remote listing, delete, create, rename and copy in this form goes through this one
	    /// pipe.
	    /// </summary>
	    private Pipe m_pipe;
	    private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private TreeView treeFolder;
        private ListView listFile;
        private ImageList imlTree;
        private ImageList imlList;
        private ColumnHeader colName;
        private ContextMenuStrip menuList;
        private ToolStripMenuItem menuListDelete;
        private ToolStripMenuItem menuListDownload;
        private ToolStripMenuItem menuListUpload;
        private ToolStripSeparator toolStripMenuItem1;
        private ColumnHeader colSize;
        private ColumnHeader colDateMod;
        private OpenFileDialog openFileDlg;
        private SaveFileDialog saveFileDlg;
        private ContextMenuStrip menuTab;
        private ToolStripMenuItem menuTabClose;
        private ToolStripMenuItem menuTabCloseAllButThis;
        private FolderBrowserDialog folderBrowserDlg;
		/// <summary>
		/// Set only when a tree node is selected. It is "\" for the root and "\Dir\Sub" below it,
		/// with no trailing separator.
		/// </summary>
		private String m_strCurrentPath;
		private ConsoleForm m_mainForm;
        private String m_strFilter;
        private ContextMenuStrip menuTree;
        private ToolStripMenuItem menuTreeNewFolder;
        private ToolStripMenuItem menuTreeDelete;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Note that the tree's MouseDown event, not MouseClick, is routed to
        /// treeFolder_MouseClick, so a right-click selects a node before its context menu is used.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerFileExplorerForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeFolder = new System.Windows.Forms.TreeView();
            this.imlTree = new System.Windows.Forms.ImageList(this.components);
            this.listFile = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colSize = new System.Windows.Forms.ColumnHeader();
            this.colDateMod = new System.Windows.Forms.ColumnHeader();
            this.menuList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuListDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.menuListUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.imlList = new System.Windows.Forms.ImageList(this.components);
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.menuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuListDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTreeNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTreeDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuList.SuspendLayout();
            this.menuTab.SuspendLayout();
            this.menuTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeFolder);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listFile);
            this.splitContainer1.Size = new System.Drawing.Size(613, 364);
            this.splitContainer1.SplitterDistance = 203;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeFolder
            // 
            this.treeFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFolder.ImageIndex = 0;
            this.treeFolder.ImageList = this.imlTree;
            this.treeFolder.LabelEdit = true;
            this.treeFolder.Location = new System.Drawing.Point(0, 0);
            this.treeFolder.Name = "treeFolder";
            this.treeFolder.SelectedImageIndex = 0;
            this.treeFolder.Size = new System.Drawing.Size(203, 364);
            this.treeFolder.TabIndex = 0;
            this.treeFolder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeFolder_MouseClick);
            this.treeFolder.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFolder_AfterLabelEdit);
            this.treeFolder.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeFolder_BeforeExpand);
            this.treeFolder.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFolder_AfterSelect);
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTree.Images.SetKeyName(0, "FolderClosed.ico");
            this.imlTree.Images.SetKeyName(1, "FolderOpen.ico");
            // 
            // listFile
            // 
            this.listFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colSize,
            this.colDateMod});
            this.listFile.ContextMenuStrip = this.menuList;
            this.listFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listFile.FullRowSelect = true;
            this.listFile.Location = new System.Drawing.Point(0, 0);
            this.listFile.Name = "listFile";
            this.listFile.Size = new System.Drawing.Size(406, 364);
            this.listFile.SmallImageList = this.imlList;
            this.listFile.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listFile.TabIndex = 0;
            this.listFile.UseCompatibleStateImageBehavior = false;
            this.listFile.View = System.Windows.Forms.View.Details;
            this.listFile.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listFile_ItemSelectionChanged);
            this.listFile.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listFile_KeyUp);
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 200;
            // 
            // colSize
            // 
            this.colSize.Text = "Size";
            this.colSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colSize.Width = 100;
            // 
            // colDateMod
            // 
            this.colDateMod.Text = "Date modified";
            this.colDateMod.Width = 100;
            // 
            // menuList
            // 
            this.menuList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuListDownload,
            this.menuListUpload,
            this.toolStripMenuItem1,
            this.menuListDelete});
            this.menuList.Name = "menuList";
            this.menuList.Size = new System.Drawing.Size(129, 76);
            this.menuList.Opening += new System.ComponentModel.CancelEventHandler(this.menuList_Opening);
            // 
            // menuListDownload
            // 
            this.menuListDownload.Name = "menuListDownload";
            this.menuListDownload.Size = new System.Drawing.Size(128, 22);
            this.menuListDownload.Text = "D&ownload";
            this.menuListDownload.Click += new System.EventHandler(this.menuListDownload_Click);
            // 
            // menuListUpload
            // 
            this.menuListUpload.Name = "menuListUpload";
            this.menuListUpload.Size = new System.Drawing.Size(128, 22);
            this.menuListUpload.Text = "&Upload";
            this.menuListUpload.Click += new System.EventHandler(this.menuListUpload_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(125, 6);
            // 
            // imlList
            // 
            this.imlList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlList.ImageStream")));
            this.imlList.TransparentColor = System.Drawing.Color.Transparent;
            this.imlList.Images.SetKeyName(0, "FolderClosed.ico");
            this.imlList.Images.SetKeyName(1, "New_16.ico");
            // 
            // openFileDlg
            // 
            this.openFileDlg.Multiselect = true;
            this.openFileDlg.Title = "Select files to upload";
            // 
            // menuTab
            // 
            this.menuTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTabClose,
            this.menuTabCloseAllButThis});
            this.menuTab.Name = "menuTab";
            this.menuTab.Size = new System.Drawing.Size(167, 48);
            // 
            // menuTabClose
            // 
            this.menuTabClose.Name = "menuTabClose";
            this.menuTabClose.Size = new System.Drawing.Size(166, 22);
            this.menuTabClose.Text = "&Close";
            this.menuTabClose.Click += new System.EventHandler(this.menuTabClose_Click);
            // 
            // menuTabCloseAllButThis
            // 
            this.menuTabCloseAllButThis.Name = "menuTabCloseAllButThis";
            this.menuTabCloseAllButThis.Size = new System.Drawing.Size(166, 22);
            this.menuTabCloseAllButThis.Text = "C&lose All But This";
            this.menuTabCloseAllButThis.Click += new System.EventHandler(this.menuTabCloseAllButThis_Click);
            // 
            // folderBrowserDlg
            // 
            this.folderBrowserDlg.Description = "Select folder where dowloaded files will be stored.";
            // 
            // menuTree
            // 
            this.menuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTreeNewFolder,
            this.menuTreeDelete});
            this.menuTree.Name = "menuTree";
            this.menuTree.Size = new System.Drawing.Size(153, 70);
            this.menuTree.Opening += new System.ComponentModel.CancelEventHandler(this.menuTree_Opening);
            // 
            // menuListDelete
            // 
            this.menuListDelete.Image = global::DataPortConsole.Properties.Resources.DeleteHS;
            this.menuListDelete.Name = "menuListDelete";
            this.menuListDelete.Size = new System.Drawing.Size(128, 22);
            this.menuListDelete.Text = "&Delete";
            this.menuListDelete.Click += new System.EventHandler(this.menuListDelete_Click);
            // 
            // menuTreeNewFolder
            // 
            this.menuTreeNewFolder.Image = global::DataPortConsole.Properties.Resources.NewFolderHS;
            this.menuTreeNewFolder.Name = "menuTreeNewFolder";
            this.menuTreeNewFolder.Size = new System.Drawing.Size(152, 22);
            this.menuTreeNewFolder.Text = "&New Folder";
            this.menuTreeNewFolder.Click += new System.EventHandler(this.menuTreeNewFolder_Click);
            // 
            // menuTreeDelete
            // 
            this.menuTreeDelete.Image = global::DataPortConsole.Properties.Resources.DeleteFolderHS;
            this.menuTreeDelete.Name = "menuTreeDelete";
            this.menuTreeDelete.Size = new System.Drawing.Size(152, 22);
            this.menuTreeDelete.Text = "&Delete";
            this.menuTreeDelete.Click += new System.EventHandler(this.menuTreeDelete_Click);
            // 
            // ServerFileExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(613, 364);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ServerFileExplorerForm";
            this.ShowInTaskbar = false;
            this.TabText = "Server File Explorer";
            this.Text = "Server File Explorer";
            this.Deactivate += new System.EventHandler(this.ServerFileExplorerForm_Deactivate);
            this.Activated += new System.EventHandler(this.ServerFileExplorerForm_Activated);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.menuList.ResumeLayout(false);
            this.menuTab.ResumeLayout(false);
            this.menuTree.ResumeLayout(false);
            this.ResumeLayout(false);

        }

	    public ServerFileExplorerForm( PipeConnection pipeConn, ConsoleForm mainForm)
		{
	        m_strFilter = "*.*";
			// Runs before the fonts and menus below are set, because those controls do not exist
			// until it returns.
			InitializeComponent();
			m_mainForm = mainForm;
	        treeFolder.Font = SystemInformation.MenuFont;
            listFile.Font = SystemInformation.MenuFont;
            this.TabPageContextMenuStrip = menuTab;
			this.TabText = this.Text = pipeConn.Name;
	        m_pipe = pipeConn.Pipe;
	        // An empty path gives the filter "\*.*", which lists the top level of the remote
	        // system.
	        EnumerateFolders("", null);
	        // Expand it if only one folder 
	        if (treeFolder.Nodes.Count == 1)
	        {
	            TreeNode node = treeFolder.Nodes[0];
	            node.Expand();
	            // Selecting the node raises AfterSelect, which fills the file list for it right
	            // away.
	            treeFolder.SelectedNode = node;
	        }
			m_pipe.PipeClosing += new PipeClosingEventHandler( pipe_PipeClosing);
		}

	    void pipe_PipeClosing(object sender, EventArgs e)
	    {
	        // Disabling both views stops further clicks from issuing remote calls on a pipe that
	        // is going away.
	        treeFolder.Enabled = false;
            listFile.Enabled = false;
	    }

	    String GetLastErrorMessage( uint dwLastError)
	    {
	        // The unchecked cast lets codes above Int32.MaxValue become negative and fall to the
	        // default case, which still prints the original unsigned value.
	        Int32 dwError = unchecked((Int32)dwLastError);
	        switch ( dwError)
	        {
	        case 2: return "File not found.";
            case 3: return "Path not found.";
	        case 5: return "Access denied.";
            case 19: return "Write protected.";
            case 32: return "Sharing violation.";
	        case 161: return "Bad path name.";
	        default: return "Error " + dwLastError.ToString();
	        }
	    }

	    /// <summary>
	    /// Adds one tree node per visible subfolder of strPath, under parent, or at the top level
	    /// when parent is null. Each new node gets a DUMMY child so that Expand can later load it
	    /// on demand.
	    /// </summary>
	    void EnumerateFolders( String strPath, TreeNode parent)
		{
		    String strFileFilter = strPath + "\\" + "*.*";

            CeFileBrowser browser = new CeFileBrowser( m_pipe, strFileFilter, (uint)FileAttribute.FILE_ATTRIBUTE_DIRECTORY);
	        int nIndex;
	        
	        for ( nIndex = 0; nIndex < browser.FileCount; nIndex++)          
		    { 
                //ignore the dots
                if ( ( browser[nIndex].m_strFileName == ".") || ( browser[nIndex].m_strFileName == ".."))
                    continue;

				// Filter out hidden folders.
				FileAttribute dwAttr = (FileAttribute)browser[nIndex].m_dwAttr;
				// Hidden folders are left out of the tree entirely, so they cannot be browsed
				// here.
				if ( (dwAttr & FileAttribute.FILE_ATTRIBUTE_HIDDEN) == FileAttribute.FILE_ATTRIBUTE_HIDDEN)
					continue;

		        String strFolder;
		        if ( browser[nIndex].m_strFileName.EndsWith( @"\"))
		        {
		            // Entries whose names end in a backslash are kept as their first two
		            // characters and, while parent stays null, go straight to the top level.
		            strFolder = browser[nIndex].m_strFileName.Substring( 0, 2);
                }
		        else
		        {
                    if ( parent == null)
                    {
                        // The "\" root is created once, on the first ordinary entry. Because
                        // parent is then non-null, every later entry in this loop goes under it.
                        parent = new TreeNode( @"\");
                        parent.ImageIndex = 0;
                        parent.SelectedImageIndex = 1;
                        treeFolder.Nodes.Add( parent);
                    }
                    strFolder = browser[nIndex].m_strFileName;
                }
                TreeNode dummyNode = new TreeNode( "dummy");
		        TreeNode node = new TreeNode( strFolder, 0, 1, new TreeNode[] { dummyNode });
                dummyNode.Tag = @"DUMMY";
                node.Tag = @"Folder";
                node.ContextMenuStrip = menuTree;
                // Name must equal the folder's text, since DeleteDirectory finds child nodes by
                // Name.
                node.Name = strFolder;
                if ( parent == null)
                    treeFolder.Nodes.Add( node);
                else
		            parent.Nodes.Add( node);
            }
        }

		/// <summary>
		/// Refills the list with the visible, non-directory files of strPath. The root "\" is
		/// special-cased so that its filter is "\*.*" and not "\\*.*".
		/// </summary>
		void EnumerateFiles( String strPath)
		{
            this.Cursor = Cursors.WaitCursor;
            String strFileFilter;
            if (strPath != @"\")
                strFileFilter = strPath + "\\" + "*.*";
            else
                strFileFilter = "\\" + "*.*";
            CeFileBrowser browser = new CeFileBrowser( m_pipe, strFileFilter, 0);
            int nIndex;

            listFile.BeginUpdate();

            listFile.Items.Clear();

            for ( nIndex = 0; nIndex < browser.FileCount; nIndex++)
            {
                // Filter out directories and hidden files.
                FileAttribute dwAttr = (FileAttribute)browser[nIndex].m_dwAttr;
                if ( ((dwAttr & FileAttribute.FILE_ATTRIBUTE_DIRECTORY) == FileAttribute.FILE_ATTRIBUTE_DIRECTORY)
                    || ((dwAttr & FileAttribute.FILE_ATTRIBUTE_HIDDEN) == FileAttribute.FILE_ATTRIBUTE_HIDDEN))
                    continue;

                String strFileName = browser[nIndex].m_strFileName;

                // Image index 1 is the file icon in imlList. The Tag is read back by the download
                // and property-editor handlers.
                ListViewItem item = listFile.Items.Add( strFileName, 1);
                item.SubItems.Add( browser[nIndex].m_ulFileSize.ToString());
                item.SubItems.Add( browser[nIndex].m_dtLastWrite.ToShortDateString());
                item.Tag = new FileProperties( browser[nIndex]);
            }
            listFile.EndUpdate();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds the path by walking up to the root and prepending each text. The root's own "\"
        /// supplies the leading separator, so one is inserted only between lower levels. Example:
        /// Fonts under Windows under "\" gives "Fonts", then "\Fonts", then "Windows\Fonts", then
        /// "\Windows\Fonts".
        /// </summary>
        String GetNodePath( TreeNode node)
        {
            StringBuilder sb = new StringBuilder(260);
            while ( node != null)
            {
                sb.Insert( 0, node.Text);
                node = node.Parent;
                if ( node != null && node.Parent != null)
                    sb.Insert( 0, @"\");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Asks once for all selected files, then deletes them one by one. After any failure, OK
        /// goes on to the next file and Cancel stops, and the list is refreshed either way.
        /// </summary>
        void DeleteFiles()
        {
            int nCount = listFile.SelectedItems.Count;
            DialogResult dlgRes;

            if ( nCount > 0)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(  "Are you sure you want to permanently delete ");
                if ( nCount > 1)
                    sb.Append( "the ").Append( nCount).Append( " selected files");
                else
                {
                    ListViewItem item = listFile.SelectedItems[0];
                    sb.Append( " file ");
                    sb.Append( item.Text);
                }
                sb.Append( " ?");
                dlgRes = MessageBox.Show( sb.ToString(), "File Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if ( dlgRes == DialogResult.Yes)
                {
                    uint dwLastError = 0;
                    foreach ( ListViewItem item in listFile.SelectedItems)
                    {
                        sb.Length = 0;
                        sb.Append( m_strCurrentPath);
                        // The root path "\" already ends in a separator, so "a.txt" becomes
                        // "\a.txt", while "\Docs" gives "\Docs\a.txt".
                        if ( m_strCurrentPath.Length > 1)
                            sb.Append( @"\");
                        sb.Append( item.Text);
                        if ( !m_pipe.DeleteFile( sb.ToString(), ref dwLastError))
                        {
                            StringBuilder sbMsg = new StringBuilder();
                            
                            sbMsg.Append( "Failed to delete file ");
                            sbMsg.Append( sb.ToString());
                            sbMsg.Append( ": ");
                            sbMsg.Append( GetLastErrorMessage( dwLastError));

                            dlgRes = MessageBox.Show( sbMsg.ToString(), "File Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);

                            if ( dlgRes == DialogResult.Cancel)
                                break;
                        }
                    }
                    EnumerateFiles( m_strCurrentPath);
                }
            }
        }

        /// <summary>
        /// Loads subfolders only while the sole child is the DUMMY placeholder, so repeated
        /// expansions never enumerate a folder twice.
        /// </summary>
        void Expand( TreeNode node)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Tag.ToString() == @"DUMMY")
            {
                node.Nodes.Clear();
                EnumerateFolders(GetNodePath(node), node);
            }
        }

        private void treeFolder_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            Expand(e.Node);
        }

        /// <summary>
        /// This is the only place m_strCurrentPath is set. The file handlers depend on it.
        /// </summary>
        private void treeFolder_AfterSelect(object sender, TreeViewEventArgs e)
        {
            m_strCurrentPath = GetNodePath( e.Node);
            EnumerateFiles( m_strCurrentPath);
        }

        private void menuList_Opening(object sender, CancelEventArgs e)
        {
            // Upload stays enabled without a selection, because it targets the current folder and
            // not a file.
            if ( listFile.SelectedItems.Count > 0)
            {
                menuListDelete.Enabled = true;
                menuListDownload.Enabled = true;
            }
            else
            {
                menuListDelete.Enabled = false;
                menuListDownload.Enabled = false;
            }
        }

        private void menuListDelete_Click(object sender, EventArgs e)
        {
            DeleteFiles();
        }

        /// <summary>
        /// Collects each chosen local file with its size and lets FileCopyDialog send them to the
        /// current remote folder. The list is reloaded afterward so the new files appear.
        /// </summary>
        private void menuListUpload_Click(object sender, EventArgs e)
        {
            if ( openFileDlg.ShowDialog() == DialogResult.OK)
            {
                List<FileCopyInfo> lstFiles = new List<FileCopyInfo>();
            
                foreach ( String strFileName in openFileDlg.FileNames)
                {
                    FileInfo fi = new FileInfo( strFileName);
                    FileCopyInfo fci = new FileCopyInfo();
                    
                    fci.strFileName = strFileName;
                    fci.nFileSize = (ulong)fi.Length;

                    lstFiles.Add( fci);
                }

                FileCopyDialog dlg = new FileCopyDialog( m_pipe, lstFiles, m_strCurrentPath, FileCopyMode.Upload);
                dlg.ShowDialog();
                EnumerateFiles(m_strCurrentPath);
            }
        }

        private void menuListDownload_Click(object sender, EventArgs e)
        {
            int nItemCount = listFile.SelectedItems.Count;

            if ( nItemCount == 0)
                return;

            if ( folderBrowserDlg.ShowDialog() == DialogResult.OK)
            {
                List<FileCopyInfo> lstFiles = new List<FileCopyInfo>();

                for ( int nIndex = 0; nIndex < nItemCount; nIndex++)
                {
                    FileCopyInfo fci = new FileCopyInfo();

                    FileProperties prop = (FileProperties)listFile.SelectedItems[nIndex].Tag;
                    StringBuilder sb = new StringBuilder();
                    // For the root, only the separator is written, giving "\a.txt". Otherwise the
                    // result is "\Docs\a.txt".
                    if ( m_strCurrentPath.Length > 1)
                        sb.Append( m_strCurrentPath);
                    sb.Append( @"\");
                    sb.Append( prop.FileName);

                    fci.strFileName = sb.ToString();
                    fci.nFileSize = prop.RawSize;

                    lstFiles.Add( fci);
                }

                // The target is the local folder picked in the dialog. The remote list is not
                // reloaded, because a download does not change it.
                FileCopyDialog dlg = new FileCopyDialog( m_pipe, lstFiles, folderBrowserDlg.SelectedPath, FileCopyMode.Download);
                dlg.ShowDialog();
            }
        }

        private void listFile_KeyUp(object sender, KeyEventArgs e)
        {
            if ( e.KeyCode == Keys.Delete)
                DeleteFiles();
        }


        private void menuTabClose_Click(object sender, EventArgs e)
        {
            CloseThis();
        }

        private void menuTabCloseAllButThis_Click(object sender, EventArgs e)
        {
            CloseAllButThis();
        }

        /// <summary>
        /// menuTree_MouseClick has already made the right-clicked node the selection, so the
        /// enabled state matches the node under the cursor.
        /// </summary>
        private void menuTree_Opening(object sender, CancelEventArgs e)
        {
            TreeNode treeNode = treeFolder.SelectedNode;

            menuTreeDelete.Enabled = treeNode != null;
            menuTreeNewFolder.Enabled = treeNode != null;
        }

        private void menuTreeNewFolder_Click(object sender, EventArgs e)
        {
            TreeNode treeNode = treeFolder.SelectedNode;

            if ( treeNode == null)
                return;

            GetTextDialog dlg = new GetTextDialog();
            dlg.Text = @"Create New Folder";
            dlg.Label = @"New folder name:";
            if ( dlg.ShowDialog() == DialogResult.OK)
            {
                String strParentPath = GetNodePath( treeNode);
                // Example: "\Windows" and "New" combine to "\Windows\New".
                String strNewFolder = Path.Combine( strParentPath, dlg.EditText);
                using ( RemoteDirectory remoteDir = new RemoteDirectory( m_pipe))
                {
                    if (remoteDir.Create(strNewFolder))
                    {
                        // Clearing and re-enumerating the parent rebuilds all its child nodes, so
                        // the new folder appears with its own DUMMY placeholder.
                        treeNode.Nodes.Clear();
                        EnumerateFolders( strParentPath, treeNode);
                        treeNode.Expand();
                    }
                    else
                    {
                        MessageBox.Show("Failed to create new folder: " + GetLastErrorMessage(remoteDir.LastError), @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a folder depth-first: files first, then subfolders recursively, then the folder
        /// itself and its tree node. It returns false at the first failure after showing a message,
        /// and every caller up the recursion stops too.
        /// </summary>
        bool DeleteDirectory( String strPath, TreeNode node)
        {
            String strFileFilter;
            
            if ( strPath.Length == 1)
                strFileFilter = @"\*.*";
            else
                strFileFilter = strPath + @"\" + @"*.*";

            CeFileBrowser browser = new CeFileBrowser( m_pipe, strFileFilter, 0);

            int nIndex;
            
            StringBuilder sb = new StringBuilder();

            RemoteDirectory remoteDir = new RemoteDirectory( m_pipe);

            // Loads the node's children if they are still a placeholder, so that the Find call
            // below can match subfolder nodes.
            Expand(node);
            
            for ( nIndex = 0; nIndex < browser.FileCount; nIndex++)
            {
                sb.Length = 0;
                sb.Append( strPath).Append( @"\").Append(browser[nIndex].m_strFileName);
                if ( (browser[nIndex].m_dwAttr & (uint)FileAttribute.FILE_ATTRIBUTE_DIRECTORY) == (uint)FileAttribute.FILE_ATTRIBUTE_DIRECTORY)
                {
                    // Directory
                    TreeNode[] childNodes = node.Nodes.Find( browser[nIndex].m_strFileName, true);
                    // Find searches all descendants by Name. A subfolder with no matching node, or
                    // whose name occurs more than once below this node, is skipped rather than
                    // deleted.
                    if (childNodes.Length == 1)
                    {
                        if (!DeleteDirectory(sb.ToString(), childNodes[0]))
                            return false;
                    }
                }
                else
                {
                    uint dwErr = 0;

                    // File
                    if ( !m_pipe.DeleteFile( sb.ToString(), ref dwErr))
                    {
                        // The cursor is reset before the message box because menuTreeDelete_Click
                        // has set a wait cursor.
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Failed to delete file " + sb.ToString() + ": " + GetLastErrorMessage( dwErr), @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            // Remove the folder.
            if ( remoteDir.Remove( strPath))
            {
                // The tree node is removed only after the remote removal succeeds, so the tree
                // never drops a folder that still exists.
                node.Parent.Nodes.Remove( node);
            }
            else
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show( "Failed to remove folder " + strPath + ": " + GetLastErrorMessage( remoteDir.LastError), @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private void menuTreeDelete_Click(object sender, EventArgs e)
        {
            TreeNode treeNode = treeFolder.SelectedNode;

            if ( treeNode == null)
                return;

            DialogResult dlgRes;

            String strPath = GetNodePath( treeNode);

            dlgRes = MessageBox.Show( "Are you sure you want to delete folder " + strPath + " and all its contents?", 
                                                "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            
            if ( dlgRes == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;

                // The result is not checked. On failure DeleteDirectory has already shown the
                // error, and any folders deleted before it stay deleted.
                DeleteDirectory( strPath, treeNode);

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// With exactly one item the editor gets its tag, with several it gets an array of tags,
        /// and with none it is cleared.
        /// </summary>
        private void listFile_ItemSelectionChanged( object sender, ListViewItemSelectionChangedEventArgs e)
        {
            int nCount = listFile.SelectedItems.Count;
            if ( nCount == 1)
                m_mainForm.PropertyEditor.SelectedObject = listFile.SelectedItems[0].Tag;
            else if ( nCount > 1)
            {
                Object[] arrObjs = new object[nCount];
                for ( int nIndex = 0; nIndex < nCount; nIndex++)
                    arrObjs[nIndex] = listFile.SelectedItems[nIndex].Tag;
                m_mainForm.PropertyEditor.SelectedObjects = arrObjs;
            }
            else
                m_mainForm.PropertyEditor.SelectedObject = null;
        }

        private void ServerFileExplorerForm_Activated(object sender, EventArgs e)
        {
        }

        private void ServerFileExplorerForm_Deactivate(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Label is null when the text was left unchanged. The root "\" has no parent directory, so
        /// renaming it is cancelled.
        /// </summary>
        private void treeFolder_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if ( e.CancelEdit || e.Label == null)
                return;
            using ( RemoteFile file = new RemoteFile( m_pipe))
            {
                String strOldPath = GetNodePath( e.Node);
                String strParentDir = Path.GetDirectoryName( strOldPath);
                if ( strParentDir == null)
                {
                    e.CancelEdit = true;
                    return;
                }
                // Example: "\Windows" has the parent "\", so the new label "Win" gives "\Win".
                String strNewPath = Path.Combine( strParentDir, e.Label);
                if ( !file.Move( strOldPath, strNewPath))
                {
                    MessageBox.Show("Failed to rename directory: " + GetLastErrorMessage(file.LastError), @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.CancelEdit = true;
                }
                else
                    e.Node.Name = e.Label;
            }
        }

        private void treeFolder_MouseClick(object sender, MouseEventArgs e)
        {
            if ( e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo hitTest = treeFolder.HitTest( e.Location);

                // Clicking an empty area gives a null node, which clears the selection.
                treeFolder.SelectedNode = hitTest.Node;
            }
        }
    }
}
