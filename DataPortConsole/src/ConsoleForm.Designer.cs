namespace DataPortConsole
{
    partial class ConsoleForm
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
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolsUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolExplorer = new System.Windows.Forms.ToolStripButton();
            this.toolProperties = new System.Windows.Forms.ToolStripButton();
            this.toolMessages = new System.Windows.Forms.ToolStripButton();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.statusRapi = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusFiller = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerAnimate = new System.Windows.Forms.Timer(this.components);
            this.menuStripMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Location = new System.Drawing.Point(0, 49);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(984, 590);
            this.dockPanel.TabIndex = 0;
            this.dockPanel.ActiveDocumentChanged += new System.EventHandler(this.dockPanel_ActiveDocumentChanged);
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuView,
            this.menuTools,
            this.menuWindow,
            this.menuHelp});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(984, 24);
            this.menuStripMain.TabIndex = 1;
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileOpen,
            this.menuFileSeparator,
            this.menuFileExit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Text = "&File";
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Image = global::DataPortConsole.Properties.Resources.Open;
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.Text = "&Open...";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuFileExit
            // 
            this.menuFileExit.Image = global::DataPortConsole.Properties.Resources.Exit_16;
            this.menuFileExit.Name = "menuFileExit";
            this.menuFileExit.Text = "E&xit";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Text = "&Edit";
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewExplorer,
            this.menuViewProperties,
            this.menuViewMessages});
            this.menuView.Name = "menuView";
            this.menuView.Text = "&View";
            // 
            // menuViewExplorer
            // 
            this.menuViewExplorer.Image = global::DataPortConsole.Properties.Resources.database;
            this.menuViewExplorer.Name = "menuViewExplorer";
            this.menuViewExplorer.Text = "Data &Explorer";
            this.menuViewExplorer.Click += new System.EventHandler(this.menuViewExplorer_Click);
            // 
            // menuViewProperties
            // 
            this.menuViewProperties.Image = global::DataPortConsole.Properties.Resources.PropertiesHS;
            this.menuViewProperties.Name = "menuViewProperties";
            this.menuViewProperties.Text = "&Properties";
            this.menuViewProperties.Click += new System.EventHandler(this.menuViewProperties_Click);
            // 
            // menuViewMessages
            // 
            this.menuViewMessages.Image = global::DataPortConsole.Properties.Resources.eventlogInfo;
            this.menuViewMessages.Name = "menuViewMessages";
            this.menuViewMessages.Text = "&Messages";
            this.menuViewMessages.Click += new System.EventHandler(this.menuViewMessages_Click);
            // 
            // menuTools
            // 
            this.menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolsOptions,
            this.menuToolsUpdate});
            this.menuTools.Name = "menuTools";
            this.menuTools.Text = "&Tools";
            // 
            // menuToolsOptions
            // 
            this.menuToolsOptions.Image = global::DataPortConsole.Properties.Resources.Tools;
            this.menuToolsOptions.Name = "menuToolsOptions";
            this.menuToolsOptions.Text = "&Options...";
            this.menuToolsOptions.Click += new System.EventHandler(this.menuToolsOptions_Click);
            // 
            // menuToolsUpdate
            // 
            this.menuToolsUpdate.Image = global::DataPortConsole.Properties.Resources.Web;
            this.menuToolsUpdate.Name = "menuToolsUpdate";
            this.menuToolsUpdate.Text = "Check for &Updates...";
            this.menuToolsUpdate.Click += new System.EventHandler(this.menuToolsUpdate_Click);
            // 
            // menuWindow
            // 
            this.menuWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuWindowCloseAll,
            this.menuWindowSeparator});
            this.menuWindow.Name = "menuWindow";
            this.menuWindow.Text = "&Window";
            this.menuWindow.DropDownOpening += new System.EventHandler(this.menuWindow_DropDownOpening);
            // 
            // menuWindowCloseAll
            // 
            this.menuWindowCloseAll.Name = "menuWindowCloseAll";
            this.menuWindowCloseAll.Text = "Close &All Documents";
            this.menuWindowCloseAll.Click += new System.EventHandler(this.menuWindowCloseAll_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpAbout});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Text = "&Help";
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Image = global::DataPortConsole.Properties.Resources.Information_16;
            this.menuHelpAbout.Name = "menuHelpAbout";
            this.menuHelpAbout.Text = "&About DataPort Console...";
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolExplorer,
            this.toolProperties,
            this.toolMessages});
            this.toolStripMain.Location = new System.Drawing.Point(0, 24);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(984, 25);
            this.toolStripMain.TabIndex = 2;
            // 
            // toolExplorer
            // 
            this.toolExplorer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolExplorer.Image = global::DataPortConsole.Properties.Resources.database;
            this.toolExplorer.Name = "toolExplorer";
            this.toolExplorer.ToolTipText = "Data Explorer";
            this.toolExplorer.Click += new System.EventHandler(this.menuViewExplorer_Click);
            // 
            // toolProperties
            // 
            this.toolProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolProperties.Image = global::DataPortConsole.Properties.Resources.PropertiesHS;
            this.toolProperties.Name = "toolProperties";
            this.toolProperties.ToolTipText = "Properties";
            this.toolProperties.Click += new System.EventHandler(this.menuViewProperties_Click);
            // 
            // toolMessages
            // 
            this.toolMessages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolMessages.Image = global::DataPortConsole.Properties.Resources.eventlogInfo;
            this.toolMessages.Name = "toolMessages";
            this.toolMessages.ToolTipText = "Messages";
            this.toolMessages.Click += new System.EventHandler(this.menuViewMessages_Click);
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.statusProgressBar1,
            this.statusRapi,
            this.statusFiller});
            this.statusStripMain.Location = new System.Drawing.Point(0, 639);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Size = new System.Drawing.Size(984, 22);
            this.statusStripMain.TabIndex = 3;
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "Ready";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusProgressBar1
            // 
            this.statusProgressBar1.Name = "statusProgressBar1";
            this.statusProgressBar1.Size = new System.Drawing.Size(150, 16);
            this.statusProgressBar1.Visible = false;
            // 
            // statusRapi
            // 
            this.statusRapi.Image = global::DataPortConsole.Properties.Resources.ActiveSync;
            this.statusRapi.Name = "statusRapi";
            this.statusRapi.Visible = false;
            // 
            // statusFiller
            // 
            this.statusFiller.Image = global::DataPortConsole.Properties.Resources.Fill_0;
            this.statusFiller.Name = "statusFiller";
            // 
            // timerAnimate
            // 
            this.timerAnimate.Interval = 250;
            this.timerAnimate.Tick += new System.EventHandler(this.timerAnimate_Tick);
            // 
            // ConsoleForm
            // 
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.menuStripMain);
            this.Controls.Add(this.statusStripMain);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "ConsoleForm";
            this.Text = "DataPort Console";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.ConsoleForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConsoleForm_FormClosing);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.ToolStripSeparator menuFileSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuFileExit;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripMenuItem menuViewExplorer;
        private System.Windows.Forms.ToolStripMenuItem menuViewProperties;
        private System.Windows.Forms.ToolStripMenuItem menuViewMessages;
        private System.Windows.Forms.ToolStripMenuItem menuTools;
        private System.Windows.Forms.ToolStripMenuItem menuToolsOptions;
        private System.Windows.Forms.ToolStripMenuItem menuToolsUpdate;
        private System.Windows.Forms.ToolStripMenuItem menuWindow;
        private System.Windows.Forms.ToolStripMenuItem menuWindowCloseAll;
        private System.Windows.Forms.ToolStripSeparator menuWindowSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuHelpAbout;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton toolExplorer;
        private System.Windows.Forms.ToolStripButton toolProperties;
        private System.Windows.Forms.ToolStripButton toolMessages;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripProgressBar statusProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel statusRapi;
        private System.Windows.Forms.ToolStripStatusLabel statusFiller;
        private System.Windows.Forms.Timer timerAnimate;
    }
}
