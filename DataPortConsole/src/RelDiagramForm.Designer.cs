namespace DataPortConsole
{
    partial class RelDiagramForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelDiagramForm));
            this.menuContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCtxAddTable = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxNewTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCtxZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxZoom200 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxZoom150 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxZoom100 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxZoom75 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxZoom50 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCtxZoom25 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTableBrowse = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableNewIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableNewForeignKey = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableNewUniqueConstraint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableDrop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTableRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTableDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.imlRel = new System.Windows.Forms.ImageList(this.components);
            this.menuRelation = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuRelationDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuRelationDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolPrint = new System.Windows.Forms.ToolStripButton();
            this.toolPreview = new System.Windows.Forms.ToolStripButton();
            this.printDlg = new System.Windows.Forms.PrintDialog();
            this.printDoc = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDlg = new System.Windows.Forms.PrintPreviewDialog();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuViewZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewZoom200 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewZoom150 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewZoom100 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewZoom75 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewZoom50 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewZoom25 = new System.Windows.Forms.ToolStripMenuItem();
            this.pageSetupDlg = new System.Windows.Forms.PageSetupDialog();
            this.fontDlg = new System.Windows.Forms.FontDialog();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuContext.SuspendLayout();
            this.menuTable.SuspendLayout();
            this.menuRelation.SuspendLayout();
            this.menuTab.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuContext
            // 
            this.menuContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCtxAddTable,
            this.menuCtxNewTable,
            this.toolStripMenuItem8,
            this.menuCtxZoom});
            this.menuContext.Name = "menuContext";
            this.menuContext.Size = new System.Drawing.Size(138, 76);
            // 
            // menuCtxAddTable
            // 
            this.menuCtxAddTable.Name = "menuCtxAddTable";
            this.menuCtxAddTable.Size = new System.Drawing.Size(137, 22);
            this.menuCtxAddTable.Text = "&Add Table...";
            this.menuCtxAddTable.Click += new System.EventHandler(this.menuCtxAddTable_Click);
            // 
            // menuCtxNewTable
            // 
            this.menuCtxNewTable.Image = global::DataPortConsole.Properties.Resources.Table;
            this.menuCtxNewTable.Name = "menuCtxNewTable";
            this.menuCtxNewTable.Size = new System.Drawing.Size(137, 22);
            this.menuCtxNewTable.Text = "New &Table";
            this.menuCtxNewTable.Click += new System.EventHandler(this.menuCtxNewTable_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(134, 6);
            // 
            // menuCtxZoom
            // 
            this.menuCtxZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCtxZoom200,
            this.menuCtxZoom150,
            this.menuCtxZoom100,
            this.menuCtxZoom75,
            this.menuCtxZoom50,
            this.menuCtxZoom25});
            this.menuCtxZoom.Name = "menuCtxZoom";
            this.menuCtxZoom.Size = new System.Drawing.Size(137, 22);
            this.menuCtxZoom.Text = "&Zoom";
            this.menuCtxZoom.DropDownOpening += new System.EventHandler(this.menuCtxZoom_DropDownOpening);
            // 
            // menuCtxZoom200
            // 
            this.menuCtxZoom200.Name = "menuCtxZoom200";
            this.menuCtxZoom200.Size = new System.Drawing.Size(102, 22);
            this.menuCtxZoom200.Text = "200%";
            this.menuCtxZoom200.Click += new System.EventHandler(this.menuViewZoom200_Click);
            // 
            // menuCtxZoom150
            // 
            this.menuCtxZoom150.Name = "menuCtxZoom150";
            this.menuCtxZoom150.Size = new System.Drawing.Size(102, 22);
            this.menuCtxZoom150.Text = "150%";
            this.menuCtxZoom150.Click += new System.EventHandler(this.menuViewZoom150_Click);
            // 
            // menuCtxZoom100
            // 
            this.menuCtxZoom100.Checked = true;
            this.menuCtxZoom100.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuCtxZoom100.Name = "menuCtxZoom100";
            this.menuCtxZoom100.Size = new System.Drawing.Size(102, 22);
            this.menuCtxZoom100.Text = "100%";
            this.menuCtxZoom100.Click += new System.EventHandler(this.menuViewZoom100_Click);
            // 
            // menuCtxZoom75
            // 
            this.menuCtxZoom75.Name = "menuCtxZoom75";
            this.menuCtxZoom75.Size = new System.Drawing.Size(102, 22);
            this.menuCtxZoom75.Text = "75%";
            this.menuCtxZoom75.Click += new System.EventHandler(this.menuViewZoom75_Click);
            // 
            // menuCtxZoom50
            // 
            this.menuCtxZoom50.Name = "menuCtxZoom50";
            this.menuCtxZoom50.Size = new System.Drawing.Size(102, 22);
            this.menuCtxZoom50.Text = "50%";
            this.menuCtxZoom50.Click += new System.EventHandler(this.menuViewZoom50_Click);
            // 
            // menuCtxZoom25
            // 
            this.menuCtxZoom25.Name = "menuCtxZoom25";
            this.menuCtxZoom25.Size = new System.Drawing.Size(102, 22);
            this.menuCtxZoom25.Text = "25%";
            this.menuCtxZoom25.Click += new System.EventHandler(this.menuViewZoom25_Click);
            // 
            // menuTable
            // 
            this.menuTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTableBrowse,
            this.menuTableOpen,
            this.toolStripMenuItem5,
            this.menuTableNew,
            this.toolStripMenuItem4,
            this.menuTableDrop,
            this.menuTableRemove,
            this.toolStripMenuItem2,
            this.menuTableDesign});
            this.menuTable.Name = "menuTable";
            this.menuTable.Size = new System.Drawing.Size(118, 154);
            this.menuTable.Opening += new System.ComponentModel.CancelEventHandler(this.menuTable_Opening);
            // 
            // menuTableBrowse
            // 
            this.menuTableBrowse.Image = global::DataPortConsole.Properties.Resources.Table_16;
            this.menuTableBrowse.Name = "menuTableBrowse";
            this.menuTableBrowse.Size = new System.Drawing.Size(117, 22);
            this.menuTableBrowse.Text = "&Browse";
            this.menuTableBrowse.Click += new System.EventHandler(this.menuTableBrowse_Click);
            // 
            // menuTableOpen
            // 
            this.menuTableOpen.Image = global::DataPortConsole.Properties.Resources.openHS;
            this.menuTableOpen.Name = "menuTableOpen";
            this.menuTableOpen.Size = new System.Drawing.Size(117, 22);
            this.menuTableOpen.Text = "&Open";
            this.menuTableOpen.Click += new System.EventHandler(this.menuTableOpen_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(114, 6);
            // 
            // menuTableNew
            // 
            this.menuTableNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTableNewIndex,
            this.menuTableNewForeignKey,
            this.menuTableNewUniqueConstraint});
            this.menuTableNew.Name = "menuTableNew";
            this.menuTableNew.Size = new System.Drawing.Size(117, 22);
            this.menuTableNew.Text = "&New";
            // 
            // menuTableNewIndex
            // 
            this.menuTableNewIndex.Image = global::DataPortConsole.Properties.Resources.IX_16;
            this.menuTableNewIndex.Name = "menuTableNewIndex";
            this.menuTableNewIndex.Size = new System.Drawing.Size(170, 22);
            this.menuTableNewIndex.Text = "&Index";
            this.menuTableNewIndex.Click += new System.EventHandler(this.menuTableNewIndex_Click);
            // 
            // menuTableNewForeignKey
            // 
            this.menuTableNewForeignKey.Image = global::DataPortConsole.Properties.Resources.FK_16;
            this.menuTableNewForeignKey.Name = "menuTableNewForeignKey";
            this.menuTableNewForeignKey.Size = new System.Drawing.Size(170, 22);
            this.menuTableNewForeignKey.Text = "&Foreign Key";
            this.menuTableNewForeignKey.Click += new System.EventHandler(this.menuTableNewForeignKey_Click);
            // 
            // menuTableNewUniqueConstraint
            // 
            this.menuTableNewUniqueConstraint.Image = global::DataPortConsole.Properties.Resources.Unique_16;
            this.menuTableNewUniqueConstraint.Name = "menuTableNewUniqueConstraint";
            this.menuTableNewUniqueConstraint.Size = new System.Drawing.Size(170, 22);
            this.menuTableNewUniqueConstraint.Text = "&Unique Constraint";
            this.menuTableNewUniqueConstraint.Click += new System.EventHandler(this.menuTableNewUniqueConstraint_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(114, 6);
            // 
            // menuTableDrop
            // 
            this.menuTableDrop.Image = global::DataPortConsole.Properties.Resources.DeleteHS;
            this.menuTableDrop.Name = "menuTableDrop";
            this.menuTableDrop.Size = new System.Drawing.Size(117, 22);
            this.menuTableDrop.Text = "&Drop";
            this.menuTableDrop.Click += new System.EventHandler(this.menuTableDrop_Click);
            // 
            // menuTableRemove
            // 
            this.menuTableRemove.Name = "menuTableRemove";
            this.menuTableRemove.Size = new System.Drawing.Size(117, 22);
            this.menuTableRemove.Text = "&Remove";
            this.menuTableRemove.Click += new System.EventHandler(this.menuTableRemove_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(114, 6);
            // 
            // menuTableDesign
            // 
            this.menuTableDesign.Image = global::DataPortConsole.Properties.Resources.EditTableHS;
            this.menuTableDesign.Name = "menuTableDesign";
            this.menuTableDesign.Size = new System.Drawing.Size(117, 22);
            this.menuTableDesign.Text = "D&esign";
            this.menuTableDesign.Click += new System.EventHandler(this.menuTableProperties_Click);
            // 
            // imlRel
            // 
            this.imlRel.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlRel.ImageStream")));
            this.imlRel.TransparentColor = System.Drawing.Color.Transparent;
            this.imlRel.Images.SetKeyName(0, "Key_16.ico");
            this.imlRel.Images.SetKeyName(1, "Infinite.ico");
            // 
            // menuRelation
            // 
            this.menuRelation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuRelationDelete,
            this.toolStripMenuItem3,
            this.menuRelationDesign});
            this.menuRelation.Name = "menuRelation";
            this.menuRelation.Size = new System.Drawing.Size(111, 54);
            this.menuRelation.Opening += new System.ComponentModel.CancelEventHandler(this.menuRelation_Opening);
            // 
            // menuRelationDelete
            // 
            this.menuRelationDelete.Image = global::DataPortConsole.Properties.Resources.DeleteHS;
            this.menuRelationDelete.Name = "menuRelationDelete";
            this.menuRelationDelete.Size = new System.Drawing.Size(110, 22);
            this.menuRelationDelete.Text = "&Delete";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(107, 6);
            // 
            // menuRelationDesign
            // 
            this.menuRelationDesign.Image = global::DataPortConsole.Properties.Resources.EditTableHS;
            this.menuRelationDesign.Name = "menuRelationDesign";
            this.menuRelationDesign.Size = new System.Drawing.Size(110, 22);
            this.menuRelationDesign.Text = "D&esign";
            this.menuRelationDesign.Click += new System.EventHandler(this.menuRelationProperties_Click);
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
            // toolStripMain
            // 
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.toolSave,
            this.toolStripSeparator2,
            this.toolPrint,
            this.toolPreview});
            this.toolStripMain.Location = new System.Drawing.Point(0, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(292, 25);
            this.toolStripMain.TabIndex = 4;
            this.toolStripMain.Text = "toolStrip1";
            this.toolStripMain.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolSave
            // 
            this.toolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSave.Enabled = false;
            this.toolSave.Image = global::DataPortConsole.Properties.Resources.saveHS;
            this.toolSave.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(23, 22);
            this.toolSave.Text = "toolStripButton1";
            this.toolSave.ToolTipText = "Save the diagram changes";
            this.toolSave.Click += new System.EventHandler(this.toolSave_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolPrint
            // 
            this.toolPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolPrint.Image = global::DataPortConsole.Properties.Resources.PrintHS;
            this.toolPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPrint.Name = "toolPrint";
            this.toolPrint.Size = new System.Drawing.Size(23, 22);
            this.toolPrint.Text = "toolStripButton1";
            this.toolPrint.ToolTipText = "Print the diagram";
            this.toolPrint.Click += new System.EventHandler(this.toolPrint_Click);
            // 
            // toolPreview
            // 
            this.toolPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolPreview.Image = global::DataPortConsole.Properties.Resources.PrintPreviewHS;
            this.toolPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPreview.Name = "toolPreview";
            this.toolPreview.Size = new System.Drawing.Size(23, 22);
            this.toolPreview.Text = "toolStripButton1";
            this.toolPreview.Click += new System.EventHandler(this.toolPreview_Click);
            // 
            // printDlg
            // 
            this.printDlg.Document = this.printDoc;
            this.printDlg.UseEXDialog = true;
            // 
            // printDoc
            // 
            this.printDoc.DocumentName = "Diagram";
            this.printDoc.OriginAtMargins = true;
            this.printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDoc_PrintPage);
            this.printDoc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDoc_BeginPrint);
            // 
            // printPreviewDlg
            // 
            this.printPreviewDlg.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDlg.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDlg.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDlg.Document = this.printDoc;
            this.printPreviewDlg.Enabled = true;
            this.printPreviewDlg.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDlg.Icon")));
            this.printPreviewDlg.Name = "printPreviewDlg";
            this.printPreviewDlg.ShowIcon = false;
            this.printPreviewDlg.Visible = false;
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuView});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(292, 24);
            this.menuMain.TabIndex = 5;
            this.menuMain.Text = "menuStrip1";
            this.menuMain.Visible = false;
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.printToolStripMenuItem,
            this.menuFilePrintPreview,
            this.menuFilePageSetup});
            this.menuFile.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.menuFile.MergeIndex = 0;
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 20);
            this.menuFile.Text = "&File";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem6.MergeIndex = 3;
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(149, 6);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = global::DataPortConsole.Properties.Resources.PrintHS;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.printToolStripMenuItem.MergeIndex = 4;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printToolStripMenuItem.Text = "&Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.toolPrint_Click);
            // 
            // menuFilePrintPreview
            // 
            this.menuFilePrintPreview.Image = global::DataPortConsole.Properties.Resources.PrintPreviewHS;
            this.menuFilePrintPreview.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuFilePrintPreview.MergeIndex = 5;
            this.menuFilePrintPreview.Name = "menuFilePrintPreview";
            this.menuFilePrintPreview.Size = new System.Drawing.Size(152, 22);
            this.menuFilePrintPreview.Text = "Print P&review";
            this.menuFilePrintPreview.Click += new System.EventHandler(this.toolPreview_Click);
            // 
            // menuFilePageSetup
            // 
            this.menuFilePageSetup.Image = global::DataPortConsole.Properties.Resources.PrintSetupHS;
            this.menuFilePageSetup.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuFilePageSetup.MergeIndex = 6;
            this.menuFilePageSetup.Name = "menuFilePageSetup";
            this.menuFilePageSetup.Size = new System.Drawing.Size(152, 22);
            this.menuFilePageSetup.Text = "P&age Setup...";
            this.menuFilePageSetup.Click += new System.EventHandler(this.menuFilePageSetup_Click);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7,
            this.menuViewZoom});
            this.menuView.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.menuView.MergeIndex = 2;
            this.menuView.Name = "menuView";
            this.menuView.Size = new System.Drawing.Size(44, 20);
            this.menuView.Text = "&View";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(103, 6);
            // 
            // menuViewZoom
            // 
            this.menuViewZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewZoom200,
            this.menuViewZoom150,
            this.menuViewZoom100,
            this.menuViewZoom75,
            this.menuViewZoom50,
            this.menuViewZoom25});
            this.menuViewZoom.Name = "menuViewZoom";
            this.menuViewZoom.Size = new System.Drawing.Size(106, 22);
            this.menuViewZoom.Text = "&Zoom";
            this.menuViewZoom.DropDownOpening += new System.EventHandler(this.menuViewZoom_DropDownOpening);
            // 
            // menuViewZoom200
            // 
            this.menuViewZoom200.Name = "menuViewZoom200";
            this.menuViewZoom200.Size = new System.Drawing.Size(102, 22);
            this.menuViewZoom200.Text = "200%";
            this.menuViewZoom200.Click += new System.EventHandler(this.menuViewZoom200_Click);
            // 
            // menuViewZoom150
            // 
            this.menuViewZoom150.Name = "menuViewZoom150";
            this.menuViewZoom150.Size = new System.Drawing.Size(102, 22);
            this.menuViewZoom150.Text = "150%";
            this.menuViewZoom150.Click += new System.EventHandler(this.menuViewZoom150_Click);
            // 
            // menuViewZoom100
            // 
            this.menuViewZoom100.Checked = true;
            this.menuViewZoom100.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuViewZoom100.Name = "menuViewZoom100";
            this.menuViewZoom100.Size = new System.Drawing.Size(102, 22);
            this.menuViewZoom100.Text = "100%";
            this.menuViewZoom100.Click += new System.EventHandler(this.menuViewZoom100_Click);
            // 
            // menuViewZoom75
            // 
            this.menuViewZoom75.Name = "menuViewZoom75";
            this.menuViewZoom75.Size = new System.Drawing.Size(102, 22);
            this.menuViewZoom75.Text = "75%";
            this.menuViewZoom75.Click += new System.EventHandler(this.menuViewZoom75_Click);
            // 
            // menuViewZoom50
            // 
            this.menuViewZoom50.Name = "menuViewZoom50";
            this.menuViewZoom50.Size = new System.Drawing.Size(102, 22);
            this.menuViewZoom50.Text = "50%";
            this.menuViewZoom50.Click += new System.EventHandler(this.menuViewZoom50_Click);
            // 
            // menuViewZoom25
            // 
            this.menuViewZoom25.Name = "menuViewZoom25";
            this.menuViewZoom25.Size = new System.Drawing.Size(102, 22);
            this.menuViewZoom25.Text = "25%";
            this.menuViewZoom25.Click += new System.EventHandler(this.menuViewZoom25_Click);
            // 
            // pageSetupDlg
            // 
            this.pageSetupDlg.Document = this.printDoc;
            // 
            // menuEdit
            // 
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditCopy,
            this.toolStripMenuItem1});
            this.menuEdit.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.menuEdit.MergeIndex = 1;
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Size = new System.Drawing.Size(39, 20);
            this.menuEdit.Text = "&Edit";
            // 
            // menuEditCopy
            // 
            this.menuEditCopy.Image = global::DataPortConsole.Properties.Resources.CopyHS;
            this.menuEditCopy.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditCopy.MergeIndex = 0;
            this.menuEditCopy.Name = "menuEditCopy";
            this.menuEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuEditCopy.Size = new System.Drawing.Size(152, 22);
            this.menuEditCopy.Text = "&Copy";
            this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem1.MergeIndex = 1;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // RelDiagramForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ContextMenuStrip = this.menuContext;
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.menuMain);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuMain;
            this.Name = "RelDiagramForm";
            this.ShowInTaskbar = false;
            this.TabText = "Diagram";
            this.Text = "Diagram";
            this.Deactivate += new System.EventHandler(this.RelDiagramForm_Deactivate);
            this.Load += new System.EventHandler(this.RelDiagramForm_Load);
            this.Shown += new System.EventHandler(this.RelDiagramForm_Shown);
            this.Activated += new System.EventHandler(this.RelDiagramForm_Activated);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.RelDiagramForm_DragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RelDiagramForm_FormClosed);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.RelDiagramForm_DragEnter);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.RelDiagramForm_GiveFeedback);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RelDiagramForm_FormClosing);
            this.LocationChanged += new System.EventHandler(this.RelDiagramForm_LocationChanged);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.RelDiagramForm_DragOver);
            this.menuContext.ResumeLayout(false);
            this.menuTable.ResumeLayout(false);
            this.menuRelation.ResumeLayout(false);
            this.menuTab.ResumeLayout(false);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ContextMenuStrip menuContext;
        private System.Windows.Forms.ToolStripMenuItem menuCtxAddTable;
        private System.Windows.Forms.ContextMenuStrip menuTable;
        private System.Windows.Forms.ToolStripMenuItem menuTableRemove;
        private System.Windows.Forms.ToolStripMenuItem menuCtxNewTable;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ImageList imlRel;
        private System.Windows.Forms.ContextMenuStrip menuRelation;
        private System.Windows.Forms.ToolStripMenuItem menuRelationDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem menuTableNew;
        private System.Windows.Forms.ToolStripMenuItem menuTableNewIndex;
        private System.Windows.Forms.ToolStripMenuItem menuTableNewForeignKey;
        private System.Windows.Forms.ToolStripMenuItem menuTableNewUniqueConstraint;
        private System.Windows.Forms.ToolStripMenuItem menuTableOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem menuTableBrowse;
        private System.Windows.Forms.ToolStripMenuItem menuTableDrop;
        private System.Windows.Forms.ContextMenuStrip menuTab;
        private System.Windows.Forms.ToolStripMenuItem menuTabClose;
        private System.Windows.Forms.ToolStripMenuItem menuTabCloseAllButThis;
        private System.Windows.Forms.ToolStripMenuItem menuTableDesign;
        private System.Windows.Forms.ToolStripMenuItem menuRelationDesign;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolSave;
        private System.Windows.Forms.PrintDialog printDlg;
        private System.Drawing.Printing.PrintDocument printDoc;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolPrint;
        private System.Windows.Forms.ToolStripButton toolPreview;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDlg;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuFilePrintPreview;
        private System.Windows.Forms.ToolStripMenuItem menuFilePageSetup;
        private System.Windows.Forms.PageSetupDialog pageSetupDlg;
        private System.Windows.Forms.FontDialog fontDlg;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem menuViewZoom;
        private System.Windows.Forms.ToolStripMenuItem menuViewZoom200;
        private System.Windows.Forms.ToolStripMenuItem menuViewZoom150;
        private System.Windows.Forms.ToolStripMenuItem menuViewZoom100;
        private System.Windows.Forms.ToolStripMenuItem menuViewZoom75;
        private System.Windows.Forms.ToolStripMenuItem menuViewZoom50;
        private System.Windows.Forms.ToolStripMenuItem menuViewZoom25;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem menuCtxZoom;
        private System.Windows.Forms.ToolStripMenuItem menuCtxZoom200;
        private System.Windows.Forms.ToolStripMenuItem menuCtxZoom150;
        private System.Windows.Forms.ToolStripMenuItem menuCtxZoom100;
        private System.Windows.Forms.ToolStripMenuItem menuCtxZoom75;
        private System.Windows.Forms.ToolStripMenuItem menuCtxZoom50;
        private System.Windows.Forms.ToolStripMenuItem menuCtxZoom25;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem menuEditCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    }
}
