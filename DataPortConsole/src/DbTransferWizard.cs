/*
 * Runs a multi-page wizard that transfers tables through a chosen engine object built around the
 * SqlCe database passed to the constructor. Picking an engine on the start page sets m_engine and
 * either m_export or m_import; the next page opens or creates the target, loads the schema into a
 * checkbox tree and marks the chosen tables and columns through their UserInt flags. Later pages
 * read those flags to list column defaults and to edit per-table WHERE, sort and append options,
 * which are kept in each table's UserData. The progress page runs the engine's TransferData on a
 * BackgroundWorker. Engine events are marshalled to the UI thread with Invoke, and a cancel flag
 * guarded by m_cancelLock is shared between the Stop and Cancel buttons and the worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dallerex;
using Dallerex.Text;
using Dallerex.Data;
using DataPortConsole.Tool;
using DataPortConsole.Database.Transfer;
using Dallerex.Data.Text.Gui;
using System.Data;
using System.Diagnostics;

namespace DataPortConsole
{
  /// <summary>
  /// Form that owns the wizard pages and all transfer state. One instance serves the single
  /// transfer type fixed in its constructor.
  /// </summary>
  public class DbTransferWizard : Form
  {
    /// <summary>
    /// Signatures used with Control.Invoke so that engine progress events are handled on the UI
    /// thread.
    /// </summary>
    private delegate void MainProgress(DataTransferCancelEventArgs e);
    private delegate void TableProgress(RowTransferCancelEventArgs e);
    /// <summary>
    /// Guards m_bCancel, which the UI thread writes and the worker-side event handlers read.
    /// </summary>
    private object m_cancelLock = new object();

    /// <summary>
    /// The xfer value decides which engines fill the start list. SyncImportDatabase has no case in
    /// the switch, so the list stays empty and m_engine is set only through the TransferEngine
    /// property.
    /// </summary>
    public DbTransferWizard(ProductLicense license,
      Dallerex.Data.SqlCe.Core.SqlCeDatabase dbSqlCe,
      DbTransferType xfer, LocalConnection localConn, ConsoleForm mainForm )
    {
      InitializeComponent();

      // The window state helper is given this form and a registry path to work with.
      m_windowState = new PersistWindowState();
      m_windowState.Parent = this;
      m_windowState.RegistryPath = "Software\\Dallerex\\DataPortConsole\\DbTransferWizard";

      m_license = license;
      m_xfer = xfer;
      m_dbSqlCe = dbSqlCe;
      m_localConn = localConn;
      m_mainForm = mainForm;

      // The system menu font replaces the designer's font on the list and tree only.
      listTransfer.Font = SystemInformation.MenuFont;
      treeDb.Font = SystemInformation.MenuFont;

      switch (xfer)
      {
      case DbTransferType.ExportDatabase:
        // The ListBox holds the engine objects themselves and shows their ToString text.
        // listTransfer_SelectedIndexChanged casts the selected object back to an engine interface.
        listTransfer.Items.Add(new ExportToAccess(dbSqlCe, license));
        listTransfer.Items.Add(new ExportToSql(dbSqlCe, license));
        listTransfer.Items.Add(new ExportToSqlCe(dbSqlCe, localConn));
        listTransfer.Items.Add(new ExportToXml(dbSqlCe));
        // Selecting item 0 raises SelectedIndexChanged, which sets m_engine and the page titles
        // before the wizard is shown.
        listTransfer.SelectedIndex = 0;
        header1.Title = "Export Database";
        break;

      case DbTransferType.ImportDatabase:
        listTransfer.Items.Add(new ImportFromAccess(dbSqlCe, license));
        listTransfer.Items.Add(new ImportFromSql(dbSqlCe, license));
        listTransfer.Items.Add(new ImportFromSqlCe(dbSqlCe, localConn));
        listTransfer.SelectedIndex = 0;
        // Imports always open an existing source, so New is disabled and Open is preselected.
        btnNewTarget.Enabled = false;
        btnOpenTarget.Checked = true;
        header1.Title = "Import Database";
        break;
      }
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Disposes the designer's container, which owns the timer and the two image lists created
      // with it.
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Builds every control and wires the events the handlers below rely on: the worker's DoWork
    /// and RunWorkerCompleted, the 1000 ms timer Tick, the page Show and Close events, and the
    /// control change events. Pages.AddRange sets the page order: Start, SelectSchema, Default,
    /// TableOptions, Progress.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbTransferWizard));
      this.imlTree = new System.Windows.Forms.ImageList(this.components);
      this.transferThread = new System.ComponentModel.BackgroundWorker();
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.imlTreeClient = new System.Windows.Forms.ImageList(this.components);
      this.wizard = new Gui.Wizard.Wizard();
      this.wpStart = new Gui.Wizard.WizardPage();
      this.btnOpenTarget = new System.Windows.Forms.RadioButton();
      this.btnNewTarget = new System.Windows.Forms.RadioButton();
      this.listTransfer = new System.Windows.Forms.ListBox();
      this.header1 = new Gui.Wizard.Header();
      this.wpSelectSchema = new Gui.Wizard.WizardPage();
      this.chkCountRows = new System.Windows.Forms.CheckBox();
      this.cbxDefaultSchema = new System.Windows.Forms.ComboBox();
      this.lblDefaultSchema = new System.Windows.Forms.Label();
      this.chkAppendMode = new System.Windows.Forms.CheckBox();
      this.chkStopOnError = new System.Windows.Forms.CheckBox();
      this.chkSchemaOnly = new System.Windows.Forms.CheckBox();
      this.chkSelectAll = new System.Windows.Forms.CheckBox();
      this.treeDb = new System.Windows.Forms.TreeView();
      this.header2 = new Gui.Wizard.Header();
      this.wpProgress = new Gui.Wizard.WizardPage();
      this.btnStop = new System.Windows.Forms.Button();
      this.lblRowCount = new System.Windows.Forms.Label();
      this.btnLog = new System.Windows.Forms.Button();
      this.lblDetailPercent = new System.Windows.Forms.Label();
      this.lblClock = new System.Windows.Forms.Label();
      this.lblErrors = new System.Windows.Forms.Label();
      this.progBarDetail = new System.Windows.Forms.ProgressBar();
      this.lblDetailProgress = new System.Windows.Forms.Label();
      this.progBarMain = new System.Windows.Forms.ProgressBar();
      this.lblMainProgress = new System.Windows.Forms.Label();
      this.header4 = new Gui.Wizard.Header();
      this.wpTableOptions = new Gui.Wizard.WizardPage();
      this.tabTableOptions = new System.Windows.Forms.TabControl();
      this.tabPageWhere = new System.Windows.Forms.TabPage();
      this.btnTestWhere = new System.Windows.Forms.Button();
      this.txtWhere = new System.Windows.Forms.TextBox();
      this.linkWhereHelp = new System.Windows.Forms.LinkLabel();
      this.lblWhereInfo = new System.Windows.Forms.Label();
      this.tabPageDataSort = new System.Windows.Forms.TabPage();
      this.cbxIndex = new System.Windows.Forms.ComboBox();
      this.txtOrderBy = new System.Windows.Forms.TextBox();
      this.radioOrderBy = new System.Windows.Forms.RadioButton();
      this.radioUseIndex = new System.Windows.Forms.RadioButton();
      this.radioNoSort = new System.Windows.Forms.RadioButton();
      this.tabPageOptions = new System.Windows.Forms.TabPage();
      this.chkAppendTable = new System.Windows.Forms.CheckBox();
      this.cbxTableName = new System.Windows.Forms.ComboBox();
      this.lblTableName = new System.Windows.Forms.Label();
      this.header5 = new Gui.Wizard.Header();
      this.wpDefault = new Gui.Wizard.WizardPage();
      this.btnClearAllDefaults = new System.Windows.Forms.Button();
      this.txtDefValue = new System.Windows.Forms.TextBox();
      this.lblChange = new System.Windows.Forms.Label();
      this.listCol = new System.Windows.Forms.ListView();
      this.colHdrTable = new System.Windows.Forms.ColumnHeader();
      this.colHdrColumn = new System.Windows.Forms.ColumnHeader();
      this.colHdrType = new System.Windows.Forms.ColumnHeader();
      this.colHdrDefault = new System.Windows.Forms.ColumnHeader();
      this.header3 = new Gui.Wizard.Header();
      this.wizard.SuspendLayout();
      this.wpStart.SuspendLayout();
      this.wpSelectSchema.SuspendLayout();
      this.wpProgress.SuspendLayout();
      this.wpTableOptions.SuspendLayout();
      this.tabTableOptions.SuspendLayout();
      this.tabPageWhere.SuspendLayout();
      this.tabPageDataSort.SuspendLayout();
      this.tabPageOptions.SuspendLayout();
      this.wpDefault.SuspendLayout();
      this.SuspendLayout();
      // 
      // imlTree
      // 
      this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
      this.imlTree.TransparentColor = System.Drawing.Color.Transparent;
      this.imlTree.Images.SetKeyName(0, "Table.ico");
      this.imlTree.Images.SetKeyName(1, "Column.ico");
      // 
      // transferThread
      // 
      this.transferThread.WorkerSupportsCancellation = true;
      this.transferThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.transferThread_DoWork);
      this.transferThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.transferThread_RunWorkerCompleted);
      // 
      // timer
      // 
      this.timer.Interval = 1000;
      this.timer.Tick += new System.EventHandler(this.timer_Tick);
      // 
      // imlTreeClient
      // 
      this.imlTreeClient.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTreeClient.ImageStream")));
      this.imlTreeClient.TransparentColor = System.Drawing.Color.Transparent;
      this.imlTreeClient.Images.SetKeyName(0, "Computer.ico");
      this.imlTreeClient.Images.SetKeyName(1, "ActiveSync.ico");
      this.imlTreeClient.Images.SetKeyName(2, "servers.ico");
      this.imlTreeClient.Images.SetKeyName(3, "DatabaseY.ico");
      this.imlTreeClient.Images.SetKeyName(4, "DatabaseW.ico");
      // 
      // wizard
      // 
      this.wizard.Controls.Add(this.wpProgress);
      this.wizard.Controls.Add(this.wpTableOptions);
      this.wizard.Controls.Add(this.wpDefault);
      this.wizard.Controls.Add(this.wpSelectSchema);
      this.wizard.Controls.Add(this.wpStart);
      this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.wizard.Location = new System.Drawing.Point(0, 0);
      this.wizard.MinimumSize = new System.Drawing.Size(484, 324);
      this.wizard.Name = "wizard";
      this.wizard.Pages.AddRange(new Gui.Wizard.WizardPage[] {
            this.wpStart,
            this.wpSelectSchema,
            this.wpDefault,
            this.wpTableOptions,
            this.wpProgress});
      this.wizard.Size = new System.Drawing.Size(484, 344);
      this.wizard.TabIndex = 0;
      this.wizard.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.wizard_CloseFromCancel);
      // 
      // wpStart
      // 
      this.wpStart.Controls.Add(this.btnOpenTarget);
      this.wpStart.Controls.Add(this.btnNewTarget);
      this.wpStart.Controls.Add(this.listTransfer);
      this.wpStart.Controls.Add(this.header1);
      this.wpStart.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wpStart.IsFinishPage = false;
      this.wpStart.Location = new System.Drawing.Point(0, 0);
      this.wpStart.Name = "wpStart";
      this.wpStart.Size = new System.Drawing.Size(484, 296);
      this.wpStart.TabIndex = 1;
      // 
      // btnOpenTarget
      // 
      this.btnOpenTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnOpenTarget.AutoSize = true;
      this.btnOpenTarget.Location = new System.Drawing.Point(92, 276);
      this.btnOpenTarget.Name = "btnOpenTarget";
      this.btnOpenTarget.Size = new System.Drawing.Size(51, 17);
      this.btnOpenTarget.TabIndex = 3;
      this.btnOpenTarget.Text = "&Open";
      this.btnOpenTarget.UseVisualStyleBackColor = true;
      // 
      // btnNewTarget
      // 
      this.btnNewTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnNewTarget.AutoSize = true;
      this.btnNewTarget.Checked = true;
      this.btnNewTarget.Location = new System.Drawing.Point(12, 276);
      this.btnNewTarget.Name = "btnNewTarget";
      this.btnNewTarget.Size = new System.Drawing.Size(46, 17);
      this.btnNewTarget.TabIndex = 2;
      this.btnNewTarget.TabStop = true;
      this.btnNewTarget.Text = "&New";
      this.btnNewTarget.UseVisualStyleBackColor = true;
      // 
      // listTransfer
      // 
      this.listTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.listTransfer.FormattingEnabled = true;
      this.listTransfer.Location = new System.Drawing.Point(13, 71);
      this.listTransfer.Name = "listTransfer";
      this.listTransfer.Size = new System.Drawing.Size(459, 186);
      this.listTransfer.TabIndex = 1;
      this.listTransfer.SelectedIndexChanged += new System.EventHandler(this.listTransfer_SelectedIndexChanged);
      // 
      // header1
      // 
      this.header1.BackColor = System.Drawing.SystemColors.Control;
      this.header1.CausesValidation = false;
      this.header1.Description = "Select the database transfer type";
      this.header1.Dock = System.Windows.Forms.DockStyle.Top;
      this.header1.Image = global::DataPortConsole.Properties.Resources.DbCopy;
      this.header1.Location = new System.Drawing.Point(0, 0);
      this.header1.Name = "header1";
      this.header1.Size = new System.Drawing.Size(484, 64);
      this.header1.TabIndex = 0;
      this.header1.Title = "Title";
      // 
      // wpSelectSchema
      // 
      this.wpSelectSchema.Controls.Add(this.chkCountRows);
      this.wpSelectSchema.Controls.Add(this.cbxDefaultSchema);
      this.wpSelectSchema.Controls.Add(this.lblDefaultSchema);
      this.wpSelectSchema.Controls.Add(this.chkAppendMode);
      this.wpSelectSchema.Controls.Add(this.chkStopOnError);
      this.wpSelectSchema.Controls.Add(this.chkSchemaOnly);
      this.wpSelectSchema.Controls.Add(this.chkSelectAll);
      this.wpSelectSchema.Controls.Add(this.treeDb);
      this.wpSelectSchema.Controls.Add(this.header2);
      this.wpSelectSchema.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wpSelectSchema.IsFinishPage = false;
      this.wpSelectSchema.Location = new System.Drawing.Point(0, 0);
      this.wpSelectSchema.Name = "wpSelectSchema";
      this.wpSelectSchema.Size = new System.Drawing.Size(484, 296);
      this.wpSelectSchema.TabIndex = 2;
      this.wpSelectSchema.CloseFromNext += new Gui.Wizard.PageEventHandler(this.wpSelectSchema_CloseFromNext);
      this.wpSelectSchema.CloseFromBack += new Gui.Wizard.PageEventHandler(this.wpSelectSchema_CloseFromBack);
      this.wpSelectSchema.ShowFromNext += new System.EventHandler(this.wpSelectSchema_ShowFromNext);
      // 
      // chkCountRows
      // 
      this.chkCountRows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkCountRows.AutoSize = true;
      this.chkCountRows.Checked = true;
      this.chkCountRows.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkCountRows.Location = new System.Drawing.Point(357, 162);
      this.chkCountRows.Name = "chkCountRows";
      this.chkCountRows.Size = new System.Drawing.Size(116, 17);
      this.chkCountRows.TabIndex = 11;
      this.chkCountRows.Text = "Count source rows";
      this.chkCountRows.UseVisualStyleBackColor = true;
      // 
      // cbxDefaultSchema
      // 
      this.cbxDefaultSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cbxDefaultSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxDefaultSchema.Enabled = false;
      this.cbxDefaultSchema.FormattingEnabled = true;
      this.cbxDefaultSchema.Location = new System.Drawing.Point(100, 272);
      this.cbxDefaultSchema.Name = "cbxDefaultSchema";
      this.cbxDefaultSchema.Size = new System.Drawing.Size(250, 21);
      this.cbxDefaultSchema.TabIndex = 10;
      this.cbxDefaultSchema.SelectedIndexChanged += new System.EventHandler(this.cbxDefaultSchema_SelectedIndexChanged);
      // 
      // lblDefaultSchema
      // 
      this.lblDefaultSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblDefaultSchema.AutoSize = true;
      this.lblDefaultSchema.Location = new System.Drawing.Point(9, 275);
      this.lblDefaultSchema.Name = "lblDefaultSchema";
      this.lblDefaultSchema.Size = new System.Drawing.Size(85, 13);
      this.lblDefaultSchema.TabIndex = 9;
      this.lblDefaultSchema.Text = "Default schema:";
      // 
      // chkAppendMode
      // 
      this.chkAppendMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkAppendMode.AutoSize = true;
      this.chkAppendMode.Location = new System.Drawing.Point(357, 139);
      this.chkAppendMode.Name = "chkAppendMode";
      this.chkAppendMode.Size = new System.Drawing.Size(92, 17);
      this.chkAppendMode.TabIndex = 8;
      this.chkAppendMode.Text = "Append mode";
      this.chkAppendMode.UseVisualStyleBackColor = true;
      // 
      // chkStopOnError
      // 
      this.chkStopOnError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkStopOnError.AutoSize = true;
      this.chkStopOnError.Checked = global::DataPortConsole.Properties.Settings.Default.TransferStopOnError;
      this.chkStopOnError.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::DataPortConsole.Properties.Settings.Default, "TransferStopOnError", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.chkStopOnError.Location = new System.Drawing.Point(357, 116);
      this.chkStopOnError.Name = "chkStopOnError";
      this.chkStopOnError.Size = new System.Drawing.Size(90, 17);
      this.chkStopOnError.TabIndex = 7;
      this.chkStopOnError.Text = "Stop on error";
      this.chkStopOnError.UseVisualStyleBackColor = true;
      // 
      // chkSchemaOnly
      // 
      this.chkSchemaOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkSchemaOnly.AutoSize = true;
      this.chkSchemaOnly.Checked = global::DataPortConsole.Properties.Settings.Default.TransferSchemaOlny;
      this.chkSchemaOnly.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::DataPortConsole.Properties.Settings.Default, "TransferSchemaOlny", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.chkSchemaOnly.Location = new System.Drawing.Point(357, 93);
      this.chkSchemaOnly.Name = "chkSchemaOnly";
      this.chkSchemaOnly.Size = new System.Drawing.Size(86, 17);
      this.chkSchemaOnly.TabIndex = 6;
      this.chkSchemaOnly.Text = "Schema only";
      this.chkSchemaOnly.UseVisualStyleBackColor = true;
      // 
      // chkSelectAll
      // 
      this.chkSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkSelectAll.AutoSize = true;
      this.chkSelectAll.Location = new System.Drawing.Point(357, 70);
      this.chkSelectAll.Name = "chkSelectAll";
      this.chkSelectAll.Size = new System.Drawing.Size(68, 17);
      this.chkSelectAll.TabIndex = 5;
      this.chkSelectAll.Text = "Select all";
      this.chkSelectAll.UseVisualStyleBackColor = true;
      this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
      // 
      // treeDb
      // 
      this.treeDb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.treeDb.CheckBoxes = true;
      this.treeDb.ImageIndex = 0;
      this.treeDb.ImageList = this.imlTree;
      this.treeDb.Location = new System.Drawing.Point(12, 70);
      this.treeDb.Name = "treeDb";
      this.treeDb.SelectedImageIndex = 0;
      this.treeDb.Size = new System.Drawing.Size(339, 196);
      this.treeDb.TabIndex = 2;
      this.treeDb.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeDb_AfterCheck);
      // 
      // header2
      // 
      this.header2.BackColor = System.Drawing.SystemColors.Control;
      this.header2.CausesValidation = false;
      this.header2.Description = "Select tables and columns";
      this.header2.Dock = System.Windows.Forms.DockStyle.Top;
      this.header2.Image = global::DataPortConsole.Properties.Resources.DbCopy;
      this.header2.Location = new System.Drawing.Point(0, 0);
      this.header2.Name = "header2";
      this.header2.Size = new System.Drawing.Size(484, 64);
      this.header2.TabIndex = 0;
      this.header2.Title = "Title";
      // 
      // wpProgress
      // 
      this.wpProgress.Controls.Add(this.btnStop);
      this.wpProgress.Controls.Add(this.lblRowCount);
      this.wpProgress.Controls.Add(this.btnLog);
      this.wpProgress.Controls.Add(this.lblDetailPercent);
      this.wpProgress.Controls.Add(this.lblClock);
      this.wpProgress.Controls.Add(this.lblErrors);
      this.wpProgress.Controls.Add(this.progBarDetail);
      this.wpProgress.Controls.Add(this.lblDetailProgress);
      this.wpProgress.Controls.Add(this.progBarMain);
      this.wpProgress.Controls.Add(this.lblMainProgress);
      this.wpProgress.Controls.Add(this.header4);
      this.wpProgress.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wpProgress.IsFinishPage = false;
      this.wpProgress.Location = new System.Drawing.Point(0, 0);
      this.wpProgress.Name = "wpProgress";
      this.wpProgress.Size = new System.Drawing.Size(484, 296);
      this.wpProgress.TabIndex = 4;
      this.wpProgress.ShowFromNext += new System.EventHandler(this.wpProgress_ShowFromNext);
      // 
      // btnStop
      // 
      this.btnStop.Location = new System.Drawing.Point(395, 239);
      this.btnStop.Name = "btnStop";
      this.btnStop.Size = new System.Drawing.Size(75, 23);
      this.btnStop.TabIndex = 17;
      this.btnStop.Text = "Stop";
      this.btnStop.UseVisualStyleBackColor = true;
      this.btnStop.Visible = false;
      this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
      // 
      // lblRowCount
      // 
      this.lblRowCount.Location = new System.Drawing.Point(371, 134);
      this.lblRowCount.Name = "lblRowCount";
      this.lblRowCount.Size = new System.Drawing.Size(100, 13);
      this.lblRowCount.TabIndex = 16;
      this.lblRowCount.Text = "0";
      this.lblRowCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // btnLog
      // 
      this.btnLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnLog.Location = new System.Drawing.Point(396, 268);
      this.btnLog.Name = "btnLog";
      this.btnLog.Size = new System.Drawing.Size(75, 23);
      this.btnLog.TabIndex = 15;
      this.btnLog.Text = "View Log";
      this.btnLog.UseVisualStyleBackColor = true;
      this.btnLog.Visible = false;
      this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
      // 
      // lblDetailPercent
      // 
      this.lblDetailPercent.AutoSize = true;
      this.lblDetailPercent.Location = new System.Drawing.Point(12, 173);
      this.lblDetailPercent.Name = "lblDetailPercent";
      this.lblDetailPercent.Size = new System.Drawing.Size(27, 13);
      this.lblDetailPercent.TabIndex = 14;
      this.lblDetailPercent.Text = "0 %";
      // 
      // lblClock
      // 
      this.lblClock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblClock.AutoSize = true;
      this.lblClock.Location = new System.Drawing.Point(421, 173);
      this.lblClock.Name = "lblClock";
      this.lblClock.Size = new System.Drawing.Size(51, 13);
      this.lblClock.TabIndex = 12;
      this.lblClock.Text = "00:00:00";
      // 
      // lblErrors
      // 
      this.lblErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblErrors.AutoSize = true;
      this.lblErrors.Location = new System.Drawing.Point(12, 255);
      this.lblErrors.Name = "lblErrors";
      this.lblErrors.Size = new System.Drawing.Size(49, 13);
      this.lblErrors.TabIndex = 11;
      this.lblErrors.Text = "Errors: 0";
      // 
      // progBarDetail
      // 
      this.progBarDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.progBarDetail.Location = new System.Drawing.Point(12, 150);
      this.progBarDetail.Name = "progBarDetail";
      this.progBarDetail.Size = new System.Drawing.Size(460, 20);
      this.progBarDetail.TabIndex = 10;
      // 
      // lblDetailProgress
      // 
      this.lblDetailProgress.AutoSize = true;
      this.lblDetailProgress.Location = new System.Drawing.Point(12, 134);
      this.lblDetailProgress.Name = "lblDetailProgress";
      this.lblDetailProgress.Size = new System.Drawing.Size(79, 13);
      this.lblDetailProgress.TabIndex = 9;
      this.lblDetailProgress.Text = "Detail progress";
      // 
      // progBarMain
      // 
      this.progBarMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.progBarMain.Location = new System.Drawing.Point(12, 83);
      this.progBarMain.Name = "progBarMain";
      this.progBarMain.Size = new System.Drawing.Size(460, 20);
      this.progBarMain.TabIndex = 8;
      // 
      // lblMainProgress
      // 
      this.lblMainProgress.AutoSize = true;
      this.lblMainProgress.Location = new System.Drawing.Point(12, 67);
      this.lblMainProgress.Name = "lblMainProgress";
      this.lblMainProgress.Size = new System.Drawing.Size(74, 13);
      this.lblMainProgress.TabIndex = 7;
      this.lblMainProgress.Text = "Main progress";
      // 
      // header4
      // 
      this.header4.BackColor = System.Drawing.SystemColors.Control;
      this.header4.CausesValidation = false;
      this.header4.Description = "Transfer progress";
      this.header4.Dock = System.Windows.Forms.DockStyle.Top;
      this.header4.Image = global::DataPortConsole.Properties.Resources.DbCopy;
      this.header4.Location = new System.Drawing.Point(0, 0);
      this.header4.Name = "header4";
      this.header4.Size = new System.Drawing.Size(484, 64);
      this.header4.TabIndex = 0;
      this.header4.Title = "Title";
      // 
      // wpTableOptions
      // 
      this.wpTableOptions.Controls.Add(this.tabTableOptions);
      this.wpTableOptions.Controls.Add(this.cbxTableName);
      this.wpTableOptions.Controls.Add(this.lblTableName);
      this.wpTableOptions.Controls.Add(this.header5);
      this.wpTableOptions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wpTableOptions.IsFinishPage = false;
      this.wpTableOptions.Location = new System.Drawing.Point(0, 0);
      this.wpTableOptions.Name = "wpTableOptions";
      this.wpTableOptions.Size = new System.Drawing.Size(484, 296);
      this.wpTableOptions.TabIndex = 5;
      this.wpTableOptions.CloseFromNext += new Gui.Wizard.PageEventHandler(this.wpTableOptions_CloseFromNext);
      this.wpTableOptions.ShowFromNext += new System.EventHandler(this.wpTableOptions_ShowFromNext);
      // 
      // tabTableOptions
      // 
      this.tabTableOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tabTableOptions.Controls.Add(this.tabPageWhere);
      this.tabTableOptions.Controls.Add(this.tabPageDataSort);
      this.tabTableOptions.Controls.Add(this.tabPageOptions);
      this.tabTableOptions.Location = new System.Drawing.Point(12, 98);
      this.tabTableOptions.Name = "tabTableOptions";
      this.tabTableOptions.SelectedIndex = 0;
      this.tabTableOptions.Size = new System.Drawing.Size(459, 195);
      this.tabTableOptions.TabIndex = 3;
      // 
      // tabPageWhere
      // 
      this.tabPageWhere.Controls.Add(this.btnTestWhere);
      this.tabPageWhere.Controls.Add(this.txtWhere);
      this.tabPageWhere.Controls.Add(this.linkWhereHelp);
      this.tabPageWhere.Controls.Add(this.lblWhereInfo);
      this.tabPageWhere.Location = new System.Drawing.Point(4, 22);
      this.tabPageWhere.Name = "tabPageWhere";
      this.tabPageWhere.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageWhere.Size = new System.Drawing.Size(451, 169);
      this.tabPageWhere.TabIndex = 0;
      this.tabPageWhere.Text = "WHERE";
      this.tabPageWhere.UseVisualStyleBackColor = true;
      // 
      // btnTestWhere
      // 
      this.btnTestWhere.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnTestWhere.Enabled = false;
      this.btnTestWhere.Location = new System.Drawing.Point(314, 140);
      this.btnTestWhere.Name = "btnTestWhere";
      this.btnTestWhere.Size = new System.Drawing.Size(130, 23);
      this.btnTestWhere.TabIndex = 3;
      this.btnTestWhere.Text = "Test SQL Command";
      this.btnTestWhere.UseVisualStyleBackColor = true;
      this.btnTestWhere.Click += new System.EventHandler(this.btnTestWhere_Click);
      // 
      // txtWhere
      // 
      this.txtWhere.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtWhere.Location = new System.Drawing.Point(7, 24);
      this.txtWhere.Multiline = true;
      this.txtWhere.Name = "txtWhere";
      this.txtWhere.Size = new System.Drawing.Size(438, 110);
      this.txtWhere.TabIndex = 2;
      this.txtWhere.TextChanged += new System.EventHandler(this.txtWhere_TextChanged);
      // 
      // linkWhereHelp
      // 
      this.linkWhereHelp.AutoSize = true;
      this.linkWhereHelp.Location = new System.Drawing.Point(417, 7);
      this.linkWhereHelp.Name = "linkWhereHelp";
      this.linkWhereHelp.Size = new System.Drawing.Size(28, 13);
      this.linkWhereHelp.TabIndex = 1;
      this.linkWhereHelp.TabStop = true;
      this.linkWhereHelp.Text = "Help";
      this.linkWhereHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWhereHelp_LinkClicked);
      // 
      // lblWhereInfo
      // 
      this.lblWhereInfo.AutoSize = true;
      this.lblWhereInfo.Location = new System.Drawing.Point(7, 7);
      this.lblWhereInfo.Name = "lblWhereInfo";
      this.lblWhereInfo.Size = new System.Drawing.Size(191, 13);
      this.lblWhereInfo.TabIndex = 0;
      this.lblWhereInfo.Text = "Enter the optional SQL WHERE clause:";
      // 
      // tabPageDataSort
      // 
      this.tabPageDataSort.Controls.Add(this.cbxIndex);
      this.tabPageDataSort.Controls.Add(this.txtOrderBy);
      this.tabPageDataSort.Controls.Add(this.radioOrderBy);
      this.tabPageDataSort.Controls.Add(this.radioUseIndex);
      this.tabPageDataSort.Controls.Add(this.radioNoSort);
      this.tabPageDataSort.Location = new System.Drawing.Point(4, 22);
      this.tabPageDataSort.Name = "tabPageDataSort";
      this.tabPageDataSort.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageDataSort.Size = new System.Drawing.Size(451, 169);
      this.tabPageDataSort.TabIndex = 4;
      this.tabPageDataSort.Text = "Data Sorting";
      this.tabPageDataSort.UseVisualStyleBackColor = true;
      // 
      // cbxIndex
      // 
      this.cbxIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cbxIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxIndex.Enabled = false;
      this.cbxIndex.FormattingEnabled = true;
      this.cbxIndex.Location = new System.Drawing.Point(170, 30);
      this.cbxIndex.Name = "cbxIndex";
      this.cbxIndex.Size = new System.Drawing.Size(275, 21);
      this.cbxIndex.TabIndex = 4;
      // 
      // txtOrderBy
      // 
      this.txtOrderBy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtOrderBy.Enabled = false;
      this.txtOrderBy.Location = new System.Drawing.Point(7, 79);
      this.txtOrderBy.Multiline = true;
      this.txtOrderBy.Name = "txtOrderBy";
      this.txtOrderBy.Size = new System.Drawing.Size(438, 84);
      this.txtOrderBy.TabIndex = 3;
      // 
      // radioOrderBy
      // 
      this.radioOrderBy.AutoSize = true;
      this.radioOrderBy.Location = new System.Drawing.Point(7, 55);
      this.radioOrderBy.Name = "radioOrderBy";
      this.radioOrderBy.Size = new System.Drawing.Size(133, 17);
      this.radioOrderBy.TabIndex = 2;
      this.radioOrderBy.Text = "Use ORDER BY clause:";
      this.radioOrderBy.UseVisualStyleBackColor = true;
      this.radioOrderBy.CheckedChanged += new System.EventHandler(this.radioOrderBy_CheckedChanged);
      // 
      // radioUseIndex
      // 
      this.radioUseIndex.AutoSize = true;
      this.radioUseIndex.Location = new System.Drawing.Point(7, 31);
      this.radioUseIndex.Name = "radioUseIndex";
      this.radioUseIndex.Size = new System.Drawing.Size(76, 17);
      this.radioUseIndex.TabIndex = 1;
      this.radioUseIndex.Text = "Use index:";
      this.radioUseIndex.UseVisualStyleBackColor = true;
      this.radioUseIndex.CheckedChanged += new System.EventHandler(this.radioUseIndex_CheckedChanged);
      // 
      // radioNoSort
      // 
      this.radioNoSort.AutoSize = true;
      this.radioNoSort.Checked = true;
      this.radioNoSort.Location = new System.Drawing.Point(7, 7);
      this.radioNoSort.Name = "radioNoSort";
      this.radioNoSort.Size = new System.Drawing.Size(110, 17);
      this.radioNoSort.TabIndex = 0;
      this.radioNoSort.TabStop = true;
      this.radioNoSort.Text = "No explicit sorting";
      this.radioNoSort.UseVisualStyleBackColor = true;
      this.radioNoSort.CheckedChanged += new System.EventHandler(this.radioNoSort_CheckedChanged);
      // 
      // tabPageOptions
      // 
      this.tabPageOptions.Controls.Add(this.chkAppendTable);
      this.tabPageOptions.Location = new System.Drawing.Point(4, 22);
      this.tabPageOptions.Name = "tabPageOptions";
      this.tabPageOptions.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageOptions.Size = new System.Drawing.Size(451, 169);
      this.tabPageOptions.TabIndex = 3;
      this.tabPageOptions.Text = "Table Options";
      this.tabPageOptions.UseVisualStyleBackColor = true;
      // 
      // chkAppendTable
      // 
      this.chkAppendTable.AutoSize = true;
      this.chkAppendTable.Location = new System.Drawing.Point(7, 7);
      this.chkAppendTable.Name = "chkAppendTable";
      this.chkAppendTable.Size = new System.Drawing.Size(148, 17);
      this.chkAppendTable.TabIndex = 0;
      this.chkAppendTable.Text = "&Append data to this table";
      this.chkAppendTable.UseVisualStyleBackColor = true;
      // 
      // cbxTableName
      // 
      this.cbxTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cbxTableName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxTableName.FormattingEnabled = true;
      this.cbxTableName.Location = new System.Drawing.Point(120, 70);
      this.cbxTableName.Name = "cbxTableName";
      this.cbxTableName.Size = new System.Drawing.Size(352, 21);
      this.cbxTableName.TabIndex = 2;
      this.cbxTableName.SelectedIndexChanged += new System.EventHandler(this.cbxTableName_SelectedIndexChanged);
      // 
      // lblTableName
      // 
      this.lblTableName.AutoSize = true;
      this.lblTableName.Location = new System.Drawing.Point(12, 74);
      this.lblTableName.Name = "lblTableName";
      this.lblTableName.Size = new System.Drawing.Size(67, 13);
      this.lblTableName.TabIndex = 1;
      this.lblTableName.Text = "&Select table:";
      // 
      // header5
      // 
      this.header5.BackColor = System.Drawing.SystemColors.Control;
      this.header5.CausesValidation = false;
      this.header5.Description = "Set table transfer properties";
      this.header5.Dock = System.Windows.Forms.DockStyle.Top;
      this.header5.Image = global::DataPortConsole.Properties.Resources.DbCopy;
      this.header5.Location = new System.Drawing.Point(0, 0);
      this.header5.Name = "header5";
      this.header5.Size = new System.Drawing.Size(484, 64);
      this.header5.TabIndex = 0;
      this.header5.Title = "Title";
      // 
      // wpDefault
      // 
      this.wpDefault.Controls.Add(this.btnClearAllDefaults);
      this.wpDefault.Controls.Add(this.txtDefValue);
      this.wpDefault.Controls.Add(this.lblChange);
      this.wpDefault.Controls.Add(this.listCol);
      this.wpDefault.Controls.Add(this.header3);
      this.wpDefault.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wpDefault.IsFinishPage = false;
      this.wpDefault.Location = new System.Drawing.Point(0, 0);
      this.wpDefault.Name = "wpDefault";
      this.wpDefault.Size = new System.Drawing.Size(484, 296);
      this.wpDefault.TabIndex = 3;
      this.wpDefault.ShowFromNext += new System.EventHandler(this.wpDefault_ShowFromNext);
      // 
      // btnClearAllDefaults
      // 
      this.btnClearAllDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClearAllDefaults.Location = new System.Drawing.Point(397, 263);
      this.btnClearAllDefaults.Name = "btnClearAllDefaults";
      this.btnClearAllDefaults.Size = new System.Drawing.Size(75, 23);
      this.btnClearAllDefaults.TabIndex = 6;
      this.btnClearAllDefaults.Text = "Clear All";
      this.btnClearAllDefaults.UseVisualStyleBackColor = true;
      this.btnClearAllDefaults.Click += new System.EventHandler(this.btnClearAll_Click);
      // 
      // txtDefValue
      // 
      this.txtDefValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.txtDefValue.Enabled = false;
      this.txtDefValue.Location = new System.Drawing.Point(79, 263);
      this.txtDefValue.Name = "txtDefValue";
      this.txtDefValue.Size = new System.Drawing.Size(312, 21);
      this.txtDefValue.TabIndex = 5;
      this.txtDefValue.TextChanged += new System.EventHandler(this.txtDefValue_TextChanged);
      // 
      // lblChange
      // 
      this.lblChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblChange.AutoSize = true;
      this.lblChange.Location = new System.Drawing.Point(12, 266);
      this.lblChange.Name = "lblChange";
      this.lblChange.Size = new System.Drawing.Size(61, 13);
      this.lblChange.TabIndex = 4;
      this.lblChange.Text = "New value:";
      // 
      // listCol
      // 
      this.listCol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.listCol.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHdrTable,
            this.colHdrColumn,
            this.colHdrType,
            this.colHdrDefault});
      this.listCol.FullRowSelect = true;
      this.listCol.HideSelection = false;
      this.listCol.Location = new System.Drawing.Point(12, 70);
      this.listCol.Name = "listCol";
      this.listCol.Size = new System.Drawing.Size(460, 187);
      this.listCol.TabIndex = 2;
      this.listCol.UseCompatibleStateImageBehavior = false;
      this.listCol.View = System.Windows.Forms.View.Details;
      this.listCol.SelectedIndexChanged += new System.EventHandler(this.listCol_SelectedIndexChanged);
      // 
      // colHdrTable
      // 
      this.colHdrTable.Text = "Table";
      this.colHdrTable.Width = 100;
      // 
      // colHdrColumn
      // 
      this.colHdrColumn.Text = "Column";
      this.colHdrColumn.Width = 100;
      // 
      // colHdrType
      // 
      this.colHdrType.Text = "Type";
      this.colHdrType.Width = 80;
      // 
      // colHdrDefault
      // 
      this.colHdrDefault.Text = "Default Value";
      this.colHdrDefault.Width = 140;
      // 
      // header3
      // 
      this.header3.BackColor = System.Drawing.SystemColors.Control;
      this.header3.CausesValidation = false;
      this.header3.Description = "Please check the following default values before trensferring";
      this.header3.Dock = System.Windows.Forms.DockStyle.Top;
      this.header3.Image = global::DataPortConsole.Properties.Resources.DbCopy;
      this.header3.Location = new System.Drawing.Point(0, 0);
      this.header3.Name = "header3";
      this.header3.Size = new System.Drawing.Size(484, 64);
      this.header3.TabIndex = 0;
      this.header3.Title = "Title";
      // 
      // DbTransferWizard
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(484, 344);
      this.ControlBox = false;
      this.Controls.Add(this.wizard);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(500, 360);
      this.Name = "DbTransferWizard";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = "Database Transfer Wizard";
      this.Load += new System.EventHandler(this.DbTransferWizard_Load);
      this.wizard.ResumeLayout(false);
      this.wpStart.ResumeLayout(false);
      this.wpStart.PerformLayout();
      this.wpSelectSchema.ResumeLayout(false);
      this.wpSelectSchema.PerformLayout();
      this.wpProgress.ResumeLayout(false);
      this.wpProgress.PerformLayout();
      this.wpTableOptions.ResumeLayout(false);
      this.wpTableOptions.PerformLayout();
      this.tabTableOptions.ResumeLayout(false);
      this.tabPageWhere.ResumeLayout(false);
      this.tabPageWhere.PerformLayout();
      this.tabPageDataSort.ResumeLayout(false);
      this.tabPageDataSort.PerformLayout();
      this.tabPageOptions.ResumeLayout(false);
      this.tabPageOptions.PerformLayout();
      this.wpDefault.ResumeLayout(false);
      this.wpDefault.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components;
    private Gui.Wizard.Wizard wizard;
    private Gui.Wizard.WizardPage wpStart;
    private Gui.Wizard.Header header1;
    private System.Windows.Forms.RadioButton btnOpenTarget;
    private System.Windows.Forms.RadioButton btnNewTarget;
    private System.Windows.Forms.ListBox listTransfer;
    private Gui.Wizard.WizardPage wpSelectSchema;
    private Gui.Wizard.Header header2;
    private System.Windows.Forms.ImageList imlTree;
    private System.Windows.Forms.TreeView treeDb;
    private System.Windows.Forms.CheckBox chkStopOnError;
    private System.Windows.Forms.CheckBox chkSchemaOnly;
    private System.Windows.Forms.CheckBox chkSelectAll;
    private Gui.Wizard.WizardPage wpDefault;
    private Gui.Wizard.Header header3;
    private System.Windows.Forms.ListView listCol;
    private System.Windows.Forms.ColumnHeader colHdrTable;
    private System.Windows.Forms.ColumnHeader colHdrColumn;
    private System.Windows.Forms.ColumnHeader colHdrType;
    private System.Windows.Forms.ColumnHeader colHdrDefault;
    private System.Windows.Forms.TextBox txtDefValue;
    private System.Windows.Forms.Label lblChange;
    private System.Windows.Forms.Button btnClearAllDefaults;
    private Gui.Wizard.WizardPage wpProgress;
    private Gui.Wizard.Header header4;
    private System.Windows.Forms.Label lblClock;
    private System.Windows.Forms.Label lblErrors;
    private System.Windows.Forms.ProgressBar progBarDetail;
    private System.Windows.Forms.Label lblDetailProgress;
    private System.Windows.Forms.ProgressBar progBarMain;
    private System.Windows.Forms.Label lblMainProgress;
    /// <summary>
    /// Runs TransferData away from the UI thread. Stopping works through m_bCancel and the engine's
    /// event arguments, not through CancelAsync.
    /// </summary>
    private System.ComponentModel.BackgroundWorker transferThread;
    /// <summary>
    /// Ticks once per second while a transfer runs and drives the elapsed-time label.
    /// </summary>
    private System.Windows.Forms.Timer timer;
    private System.Windows.Forms.ImageList imlTreeClient;
    private System.Windows.Forms.CheckBox chkAppendMode;
    private Gui.Wizard.WizardPage wpTableOptions;
    private Gui.Wizard.Header header5;
    private System.Windows.Forms.ComboBox cbxTableName;
    private System.Windows.Forms.Label lblTableName;
    private System.Windows.Forms.TabControl tabTableOptions;
    private System.Windows.Forms.TabPage tabPageWhere;
    private System.Windows.Forms.TabPage tabPageOptions;
    private System.Windows.Forms.CheckBox chkAppendTable;
    private System.Windows.Forms.Label lblWhereInfo;
    private System.Windows.Forms.LinkLabel linkWhereHelp;
    private System.Windows.Forms.Button btnTestWhere;
    private System.Windows.Forms.TextBox txtWhere;
    private System.Windows.Forms.Label lblDetailPercent;
    private System.Windows.Forms.ComboBox cbxDefaultSchema;
    private System.Windows.Forms.Label lblDefaultSchema;
    private System.Windows.Forms.Button btnLog;
    private System.Windows.Forms.TabPage tabPageDataSort;
    private System.Windows.Forms.RadioButton radioOrderBy;
    private System.Windows.Forms.RadioButton radioUseIndex;
    private System.Windows.Forms.RadioButton radioNoSort;
    private System.Windows.Forms.ComboBox cbxIndex;
    private System.Windows.Forms.TextBox txtOrderBy;
    private System.Windows.Forms.CheckBox chkCountRows;
    private System.Windows.Forms.Label lblRowCount;
    private System.Windows.Forms.Button btnStop;

    #endregion

    /// <summary>
    /// Lets the caller supply the engine directly, as the sync import path needs. The setter also
    /// copies the engine name into the headers of the schema, default and progress pages.
    /// </summary>
    public ITransferEngine TransferEngine
    {
      get
      {
        return m_engine;
      }

      set
      {
        m_engine = value;
        header2.Title = m_engine.Name;
        header3.Title = m_engine.Name;
        header4.Title = m_engine.Name;
      }
    }

    private void DbTransferWizard_Load( object sender, EventArgs e )
    {
      // A sync import jumps straight to the table selection page and skips choosing a transfer
      // type.
      if( m_xfer == DbTransferType.SyncImportDatabase )
      {
        wizard.NextTo( wpSelectSchema );
      }
    }

    /// <summary>
    /// Starts a process whose file name is the given string, using the open verb.
    /// </summary>
    private void Browse(string strURL)
    {
      Process proc = new Process();
      proc.StartInfo.FileName = strURL;
      proc.StartInfo.Verb = "open";
      proc.Start();
    }

    #region wpStart
    /// <summary>
    /// Raised both by the user and by the constructor's SelectedIndex = 0. Enabling Next here means
    /// the start page can be left only after an engine object is selected.
    /// </summary>
    private void listTransfer_SelectedIndexChanged( object sender, EventArgs e )
    {
      object obj = listTransfer.SelectedItem;

      if( obj is ITransferEngine )
      {
        m_engine = obj as ITransferEngine;
        wizard.NextEnabled = true;
        header2.Title = m_engine.Name;
        header3.Title = m_engine.Name;
        header4.Title = m_engine.Name;
        header5.Title = m_engine.Name;
      }

      // m_export keeps its earlier value when an importer is picked, and m_import keeps its value
      // when an exporter is picked.
      if( obj is IExportEngine )
      {
        m_export = obj as IExportEngine;
        // The New and Open radio buttons follow what the selected exporter says it supports.
        btnNewTarget.Enabled = m_export.CanCreateTarget;
        btnOpenTarget.Enabled = m_export.CanOpenTarget;

        // If the exporter cannot create a new target, Open is selected so that CreateOrOpenTarget
        // has a path it can follow.
        if (m_export.CanCreateTarget == false )
        {
          btnOpenTarget.Checked = true;
        }
      }
      else
      {
        // An item that is not an exporter is treated as an importer. If it is neither, m_import
        // becomes null.
        m_import = obj as IImportEngine;
      }
    }

    /// <summary>
    /// Called each time the schema page is entered by Next. The engine methods get this form as
    /// their owner. A true result means the engine has a target or source ready to read.
    /// </summary>
    private bool CreateOrOpenTarget()
    {
      // New works only with an exporter. Open tries the importer first, then the exporter.
      if( btnNewTarget.Checked )
      {
        // new target & is an exporter
        if (m_export != null)
        {
          return m_export.CreateTarget(this);
        }
      }
      else if( btnOpenTarget.Checked )
      {
        // open target & is an import
        if( m_import != null )
        {
          return m_import.OpenSource(this);
        }
        
        // open target & is an exporter
        if( m_export != null )
        {
          return m_export.OpenTarget(this);
        }
      }

      // Returns false when the checked option has no matching engine, for example New with an
      // importer.
      return false;
    }

    #endregion

    #region wpSelectSchema   
    /// <summary>
    /// Rebuilds the table tree and schema list from the engine's database and resets every
    /// selection flag. m_db is assigned first because setting SelectedIndex below raises
    /// cbxDefaultSchema_SelectedIndexChanged, which writes m_db.DefaultSchema.
    /// </summary>
    private void PopulateDatabaseTree()
    {
      m_db = m_engine.DbDatabase;
      this.Cursor = Cursors.WaitCursor;
      // Redrawing is suspended until EndUpdate below, so adding many nodes does not repaint the
      // tree each time.
      treeDb.BeginUpdate();
      cbxDefaultSchema.Items.Clear();
      treeDb.Nodes.Clear();
      cbxDefaultSchema.Items.Add( "<None>" );
      cbxDefaultSchema.SelectedIndex = 0;

      // The schema is loaded only when no tables are cached yet, so reopening the page reuses the
      // existing table list.
      if( m_db.Tables.Count == 0 )
      {
        m_db.LoadSchema();
      }

      if( m_db is Dallerex.Data.Sql.SqlDatabase )
      { 
        lblDefaultSchema.Enabled = true;
        cbxDefaultSchema.Enabled = true;
      }
      else
      {
        lblDefaultSchema.Enabled = false;
        cbxDefaultSchema.Enabled = false;
      }

      foreach( DbTable table in m_db.Tables )
      {
        StringBuilder sb = new StringBuilder();

        // SqlCe tables whose names start with "__sys" are left out of the tree.
        if( table is Dallerex.Data.SqlCe.Core.SqlCeTable && table.Name.StartsWith("__sys") )
        {
          // don't include internal table
          continue;
        }
        
        // A table with schema "dbo" and name "Orders" is shown as "[dbo].[Orders]". With an empty
        // schema it is shown as "Orders". Each distinct schema is added to the combo once.
        if( table.Schema.Length > 0 )
        {
          sb.Append( "[" ).Append( table.Schema ).Append( "].[" );
          sb.Append( table.Name ).Append( "]" );

          if( cbxDefaultSchema.Items.Contains( table.Schema ) == false )
          {
            cbxDefaultSchema.Items.Add( table.Schema );
          }
        }
        else
        {
          sb.Append( table.Name );
        }

        // Loads the table's own schema so that its Columns can be listed below.
        table.LoadSchema();

        // Each table gets new, empty transfer options every time the tree is rebuilt, so earlier
        // per-table settings are discarded.
        table.UserData = new TableTransferOptions();

        // Image index 0 is the table icon and 1 the column icon, following the key order of
        // imlTree.
        TreeNode tableNode = new TreeNode(sb.ToString(), 0, 0);

        foreach( DbColumn column in table.Columns )
        {
          StringBuilder sc = new StringBuilder();

          if (column.Schema.Length > 0)
          {
            sc.Append("[").Append(column.Schema).Append("].[");
            sc.Append(column.Name).Append("]");
          }
          else
          {
            sc.Append(column.Name);
          }

          TreeNode colNode = new TreeNode(sc.ToString(), 1, 1);
          colNode.Tag = column;
          colNode.ToolTipText = column.Type.SqlTypeName;
          // Every rebuild starts with nothing selected, both in the tree and in the UserInt flags
          // that the later pages read.
          column.UserInt = 0;
          colNode.Checked = false;

          tableNode.Nodes.Add( colNode );          
        }

        // The Tag links the node back to its table, so treeDb_AfterCheck can set the flag on the
        // model object.
        tableNode.Tag = table;   
        table.UserInt = 0;
        tableNode.Checked = false;

        treeDb.Nodes.Add( tableNode );
      }

      treeDb.EndUpdate();

      // If a "dbo" schema exists it becomes the default. Otherwise "<None>" at index 0 stays
      // selected, and the schema handler stores an empty string for it.
      if( cbxDefaultSchema.Items.Contains( "dbo" ) )
      {
        cbxDefaultSchema.SelectedItem = "dbo";
      }

      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Runs the OleDb export validation on the database. When problems are found it lists them in
    /// the dialog, and the result reflects the count the dialog reports after it closes.
    /// </summary>
    private bool ValidateExport(Dallerex.Data.OleDb.OleDbDatabase db)
    {
      Dallerex.Data.OleDb.OleDbExport export = new Dallerex.Data.OleDb.OleDbExport(db);

      System.Collections.ObjectModel.ReadOnlyCollection<Dallerex.Data.OleDb.OleDbExportError>
        errors = export.Validate();

      Dallerex.Data.Gui.TransferSourceErrorsDialog dlg = new Dallerex.Data.Gui.TransferSourceErrorsDialog(db);

      // After the user has seen the dialog, the export goes ahead only if the dialog reports no
      // errors left.
      if (errors.Count > 0)
      {
        foreach (Dallerex.Data.OleDb.OleDbExportError err in errors)
        {
          dlg.AddError(err);
        }

        dlg.ShowDialog();
        return dlg.ErrorCount == 0;
      }

      return (errors.Count == 0);
    }

    /// <summary>
    /// Only OleDb databases are validated. Redirecting e.Page to the page before this one sends the
    /// wizard back to the start page instead of forward.
    /// </summary>
    private void wpSelectSchema_CloseFromNext( object sender, Gui.Wizard.PageEventArgs e )
    {
      if (m_engine.DbDatabase is Dallerex.Data.OleDb.OleDbDatabase &&
        ValidateExport(m_engine.DbDatabase as Dallerex.Data.OleDb.OleDbDatabase) == false )
      {
        // go back to the previous page
        e.Page = wizard.Pages[e.PageIndex - 1];
      } 
    }

    /// <summary>
    /// Runs on every forward entry, so going Back and Next again reopens the target and rebuilds
    /// the tree.
    /// </summary>
    private void wpSelectSchema_ShowFromNext( object sender, EventArgs e )
    {
      // A sync import skips opening a target, and Back is disabled because the wizard starts on
      // this page.
      if( m_xfer == DbTransferType.SyncImportDatabase )
      {
        wizard.BackEnabled = false;
        PopulateDatabaseTree();
      }
      else if( CreateOrOpenTarget() )
      {
        PopulateDatabaseTree();
      }
      else
      {
        // If creating or opening the target fails or is refused, the wizard returns to the start
        // page.
        wizard.Back();
      }
    }

    /// <summary>
    /// Closes the engine when the user returns to the start page, so the next forward step opens or
    /// creates the target again.
    /// </summary>
    private void wpSelectSchema_CloseFromBack( object sender, Gui.Wizard.PageEventArgs e )
    {
      m_engine.Close();
    }

    /// <summary>
    /// Checking a column sets only that column's flag, never its table's. The later pages filter by
    /// the table flag, so the columns of an unchecked table are skipped.
    /// </summary>
    private void treeDb_AfterCheck( object sender, TreeViewEventArgs e )
    {
      TreeNode node = e.Node;

      if( node.Tag is DbTable )
      {
        DbTable table = node.Tag as DbTable;

        // UserInt is used as the selection flag: 1 means checked, 0 means not. The later pages
        // only process tables and columns with a non-zero UserInt.
        table.UserInt = node.Checked ? 1 : 0;
        
        foreach( TreeNode subNode in node.Nodes )
        {
          // Setting a child's Checked raises AfterCheck again for that column, which updates the
          // column's UserInt.
          subNode.Checked = node.Checked;
        }
      }
      else if( node.Tag is DbColumn )
      {
        DbColumn column = node.Tag as DbColumn;
 
        column.UserInt = node.Checked ? 1 : 0;
      }
    }

    /// <summary>
    /// Each table node change cascades to its columns through treeDb_AfterCheck.
    /// </summary>
    private void chkSelectAll_CheckedChanged( object sender, EventArgs e )
    {
      foreach( TreeNode node in treeDb.Nodes )
      {
        node.Checked = chkSelectAll.Checked;
      }
    }

    private void cbxDefaultSchema_SelectedIndexChanged( object sender, EventArgs e )
    {
      // Index 0 is the "<None>" entry, so only a real schema name is stored.
      if( cbxDefaultSchema.SelectedIndex > 0 )
      {
        m_db.DefaultSchema = cbxDefaultSchema.SelectedItem.ToString();
      }
      else
      {
        m_db.DefaultSchema = "";
      }
    }
    #endregion

    #region wpDefault
    /// <summary>
    /// Lists every column that has a non-empty default in every checked table, whether or not the
    /// column itself is checked. The Tag keeps the column so that edits can be written back to it.
    /// </summary>
    private void wpDefault_ShowFromNext( object sender, EventArgs e )
    {
      listCol.Items.Clear();

      foreach( DbTable table in m_db.Tables )
      {
        if( table.UserInt != 0 )
        {
          foreach( DbColumn column in table.Columns )
          {
            if( column.Default.Length > 0 )
            {
              ListViewItem item = new ListViewItem(table.Name);
              item.SubItems.Add( column.Name );
              item.SubItems.Add( column.Type.SqlTypeName );
              item.SubItems.Add(column.Default);
              item.Tag = column;

              listCol.Items.Add( item );            
            }
          }
        }
      }

      // If no checked column has a default value, this page is skipped automatically.
      if( listCol.Items.Count == 0 )
      {
        wizard.Next();
      }
    }

    /// <summary>
    /// Setting Text raises txtDefValue_TextChanged when the value differs, and that handler writes
    /// the text to every selected row.
    /// </summary>
    private void listCol_SelectedIndexChanged( object sender, EventArgs e )
    {
      if( listCol.SelectedItems.Count > 0 )
      {
        ListViewItem item = listCol.SelectedItems[0];
        DbColumn column  = item.Tag as DbColumn;

        txtDefValue.Enabled = true;
        txtDefValue.Text = column.Default;
      }
      else
      {
        txtDefValue.Enabled = false;
      }
    }

    /// <summary>
    /// The edit is applied to all selected rows, not only the first one.
    /// </summary>
    private void txtDefValue_TextChanged( object sender, EventArgs e ) 
    {
      foreach( ListViewItem item in listCol.SelectedItems )
      {
        DbColumn column = item.Tag as DbColumn;
        // The stored default is trimmed, but the list shows the text exactly as typed.
        column.Default = txtDefValue.Text.Trim();
        item.SubItems[3].Text = txtDefValue.Text;
      }
     }

    /// <summary>
    /// Empties the default of every listed column, selected or not.
    /// </summary>
    private void btnClearAll_Click( object sender, EventArgs e )
    {
      foreach (ListViewItem item in listCol.Items)
      {
        DbColumn column = item.Tag as DbColumn;
        column.Default = "";
        item.SubItems[3].Text = "";
      }
    }
    #endregion

    #region wpTableOptions
    private void linkWhereHelp_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
    {
      Browse("http://www.dataport-help.example/Support/Online/DPConsole/DbTransfer/WhereClause.html"); 
    }

    /// <summary>
    /// The combo holds the checked DbTable objects and shows their ToString text. The WHERE box
    /// stays disabled when no table is checked.
    /// </summary>
    private void wpTableOptions_ShowFromNext( object sender, EventArgs e )
    {
      cbxTableName.Items.Clear();

      foreach( DbTable table in m_db.Tables )
      {
        if (table.UserInt != 0)
        {
          cbxTableName.Items.Add(table);
        }
      }

      // Selecting index 0 raises SelectedIndexChanged, which loads the first table's options into
      // the controls.
      if( cbxTableName.Items.Count > 0 )
      {
        cbxTableName.SelectedIndex = 0;

        DbTable table = null;
        table = cbxTableName.SelectedItem as DbTable;
        if (table != null)
        {
          m_ttoSel = table.UserData as TableTransferOptions;
        }

        txtWhere.Enabled = true;        
      }
      else
      {
        txtWhere.Enabled = false;
        btnTestWhere.Enabled = false;
      }
    }

    /// <summary>
    /// Copies the option controls into the options object of the table currently shown. It does
    /// nothing before a table has been selected. Called when the page is left by Next and before
    /// switching tables.
    /// </summary>
    private void SaveTableTransferOptions()
    {
      if ( m_ttoSel != null )
      {
        m_ttoSel.WhereClause = txtWhere.Text;
        // Only the sort mode whose radio button is checked is stored. The other one is saved as an
        // empty string.
        m_ttoSel.OrderByClause = ( radioOrderBy.Checked ? txtOrderBy.Text : "");
        m_ttoSel.IndexName = ( radioUseIndex.Checked ? cbxIndex.Text : "" );
        m_ttoSel.AppendMode = chkAppendTable.Checked;
      }
    }

    private void wpTableOptions_CloseFromNext( object sender, Gui.Wizard.PageEventArgs e )
    {
      SaveTableTransferOptions();
    }

    private void cbxTableName_SelectedIndexChanged(object sender, EventArgs e)
    {
      DbTable table = cbxTableName.SelectedItem as DbTable;
      // Saves the options of the table that was selected before. m_ttoSel still points to it, so
      // this call must come before m_ttoSel is reassigned.
      SaveTableTransferOptions();

      if (table != null)
      {
        m_ttoSel = table.UserData as TableTransferOptions;
        txtWhere.Text = m_ttoSel.WhereClause;
        chkAppendTable.Checked = m_ttoSel.AppendMode;

        // Sorting controls are reset to "no sort" first, then restored from the saved options of
        // the newly selected table.
        radioNoSort.Checked = true;
        radioUseIndex.Checked = false;
        radioOrderBy.Checked = false;
        txtOrderBy.Text = "";

        // The index list is rebuilt from the newly selected table, so an index name from another
        // table can never be offered.
        cbxIndex.Items.Clear();

        foreach (DbIndex index in table.Indexes)
        {
          cbxIndex.Items.Add(index);
        }

        // -1 clears any selection left over, so the combo starts empty unless a saved index name
        // is restored below.
        cbxIndex.SelectedIndex = -1;

        // A saved index name takes priority over a saved ORDER BY clause. The index is selected
        // only if the table still has an index with that name.
        if (m_ttoSel.IndexName.Length > 0)
        {
          radioNoSort.Checked = false;
          radioUseIndex.Checked = true;
          radioOrderBy.Checked = false;

          if ( table.Indexes.Contains(m_ttoSel.IndexName) )
          {
            cbxIndex.Text = m_ttoSel.IndexName;
          }
        }
        else if (m_ttoSel.OrderByClause.Length > 0)
        {
          radioNoSort.Checked = false;
          radioUseIndex.Checked = false;
          radioOrderBy.Checked = true;
          txtOrderBy.Text = m_ttoSel.OrderByClause;
        }
      }
    }

    private void txtWhere_TextChanged( object sender, EventArgs e )
    {
      // An empty WHERE box disables the test button and makes index sorting available again.
      bool Enable = txtWhere.Text.Length > 0;
      btnTestWhere.Enabled = Enable;

      // A WHERE clause and index sorting are not used together. Entering a WHERE clause clears the
      // index choice and disables that option.
      if ( Enable ) 
      {
        if ( radioUseIndex.Checked )
        {
          radioNoSort.Checked = true;
          radioOrderBy.Checked = false;
          radioUseIndex.Checked = false;
        }

        radioUseIndex.Enabled = false;
      }
      else
      {
        radioUseIndex.Enabled = true;
      }
    }

    /// <summary>
    /// Runs the typed clause against the source through the engine and shows the returned rows in a
    /// dialog.
    /// </summary>
    private void btnTestWhere_Click( object sender, EventArgs e )
    {
      StringBuilder sb = new StringBuilder();
      DbTable table = cbxTableName.SelectedItem as DbTable;
      int cols = 0;

      if ( table == null )
      {
        return; // no selected table
      }

      // Builds a test query of the form SELECT checked columns FROM table, followed by the user's
      // text. The text is appended exactly as typed after a space, so it must begin with WHERE
      // itself.
      sb.Append( "SELECT ");

      // With Id and Name checked and the text "WHERE Id > 5", the query is SELECT, then the two
      // names from GetSqlColumnName joined by ", ", then FROM, the GetSqlTableName result, a space
      // and WHERE Id > 5. If no column is checked, nothing is placed between SELECT and FROM.
      foreach( DbColumn col in table.Columns )
      {
        if( col.UserInt != 0 )
        {
          if (cols > 0)
          {
            sb.Append(", ");
          }

          sb.Append(col.GetSqlColumnName());
          cols++;
        }
      }
      

      sb.Append( " FROM " );
      sb.Append( table.GetSqlTableName() );
      sb.Append( " " );
      sb.Append( txtWhere.Text );

      try
      {
        this.Cursor = Cursors.WaitCursor;
        // The query runs on the UI thread, so the form waits until the engine returns the
        // DataTable.
        DataTable dt = m_engine.GetSourceCommandData( sb.ToString() );
        
        TransferSqlTestDialog dlg = new TransferSqlTestDialog( dt );
        // The cursor is reset before the modal dialog opens, on every path, so the dialog does not
        // show a wait cursor.
        this.Cursor = Cursors.Default;
        dlg.ShowDialog();
      }
      catch (Dallerex.Data.DbException dbEx)
      {
        Dallerex.Data.Gui.DbExceptionDialog dlg = new Dallerex.Data.Gui.DbExceptionDialog(dbEx);
        this.Cursor = Cursors.Default;
        dlg.ShowDialog();
      }
      catch (Exception ex)
      {
        this.Cursor = Cursors.Default;
        MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }

    /// <summary>
    /// With No sort checked, both the index combo and the ORDER BY text are disabled.
    /// </summary>
    private void radioNoSort_CheckedChanged( object sender, EventArgs e )
    {
      cbxIndex.Enabled = !radioNoSort.Checked;
      txtOrderBy.Enabled = !radioNoSort.Checked;
    }

    private void radioUseIndex_CheckedChanged( object sender, EventArgs e )
    {
      cbxIndex.Enabled = radioUseIndex.Checked;
      txtOrderBy.Enabled = !radioUseIndex.Checked;
      // Index mode turns off the WHERE box, the other side of the rule enforced in
      // txtWhere_TextChanged.
      txtWhere.Enabled = !radioUseIndex.Checked;
    }

    /// <summary>
    /// Choosing ORDER BY enables only the clause text box and disables the index combo.
    /// </summary>
    private void radioOrderBy_CheckedChanged( object sender, EventArgs e )
    {
      cbxIndex.Enabled = !radioOrderBy.Checked;
      txtOrderBy.Enabled = radioOrderBy.Checked;
      txtWhere.Enabled = !radioUseIndex.Checked;
    }
    #endregion

    #region wpProgress
    /// <summary>
    /// Copies the schema page's options into the engine, attaches the progress handlers and starts
    /// the worker. Nothing on this page can change the options once the transfer is running.
    /// </summary>
    private void wpProgress_ShowFromNext(object sender, EventArgs e)
    {
      int tables = 0;

      m_engine.AppendMode = chkAppendMode.Checked;
      m_engine.SchemaOnly = chkSchemaOnly.Checked;
      m_engine.CountSourceRows = chkCountRows.Checked;
            
      m_engine.StopOnError = chkStopOnError.Checked;
      // Written without the lock because the worker has not started yet.
      m_bCancel = false;
      // Handlers are added every time this page is shown and are never removed. Showing the page
      // twice on the same engine would run each handler twice.
      m_engine.TransferProgress += new DataTransferEventHandler(engine_TransferProgress);
      m_engine.RowProgress += new RowTransferEventHandler(engine_RowProgress);

      // The delegates are created before the worker starts, because the engine event handlers pass
      // them to Invoke.
      m_mainProgress = new MainProgress(MainExportProgressHandler);
      m_tableProgress = new TableProgress(TableExportProgressHandler);

      // Example: 3 checked tables give a main bar Maximum of 12. That matches the four actions in
      // MainExportProgressHandler that call PerformStep once each per table.
      foreach (DbTable table in m_engine.DbDatabase.Tables)
      {
        if (table.UserInt != 0)
        {
          tables++;
        }
      }

      // default transfer will generate 4 events per table
      progBarMain.Maximum = tables * 4;
      timer.Start();
      wizard.BackEnabled = false;
      wizard.NextEnabled = false;
      wizard.CancelEnabled = false;
      btnStop.Visible = true;
      // The transfer runs on the BackgroundWorker. The Back, Next and Cancel buttons stay off
      // until RunWorkerCompleted turns them back on.
      transferThread.RunWorkerAsync();
    }

    /// <summary>
    /// Handler for the engine's table-level events while TransferData runs. It forwards to
    /// MainExportProgressHandler and then passes the cancel request back through e.
    /// </summary>
    private void engine_TransferProgress(object sender, DataTransferCancelEventArgs e)
    {
      // Invoke blocks this worker thread until the UI handler has run, so the labels are updated
      // before the cancel flag is read and passed back to the engine.
      this.Invoke(m_mainProgress, new object[] { e });

      // The cancel flag is set on the UI thread and read here on the worker thread, so every
      // access goes through m_cancelLock.
      lock (m_cancelLock)
      {
        if (m_bCancel)
        {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Row-level counterpart of engine_TransferProgress, forwarding to TableExportProgressHandler.
    /// </summary>
    void engine_RowProgress(object sender, RowTransferCancelEventArgs e)
    {
      this.Invoke(m_tableProgress, new object[] { e });

      lock (m_cancelLock)
      {
        if (m_bCancel)
        {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Runs on the UI thread through Invoke. It maps each engine action to a label text and a main
    /// bar step.
    /// </summary>
    private void MainExportProgressHandler(DataTransferCancelEventArgs e)
    {
      switch(e.Action)
      {
      case DataTransferAction.Start:
        // Minimum is 1, so the first PerformStep already moves the bar past its starting point.
        progBarMain.Minimum = 1;
        progBarMain.Step = 1;
        break;

      case DataTransferAction.CreateTable:
        lblMainProgress.Text = "Creating table " + e.Description;
        progBarMain.PerformStep();
        break;

      case DataTransferAction.CreateIndex:
        lblMainProgress.Text = "Indexing " + e.Description;
        progBarMain.PerformStep();
        progBarDetail.Value = 1;
        // Cancel stays off while indexes and foreign keys are built. Only the Stop event turns it
        // back on.
        wizard.CancelEnabled = false;
        break;

      case DataTransferAction.Transfer:
        lblMainProgress.Text = "Transferring table " + e.Description;
        progBarMain.PerformStep();
        break;

      case DataTransferAction.CreateForeignKey:
        lblMainProgress.Text = "Creating foreign key " + e.Description;
        progBarMain.PerformStep();
        wizard.CancelEnabled = false;
        break;

      case DataTransferAction.Stop:
        lblMainProgress.Text = e.Description;
        // Stop fills the bar completely, even if fewer than four steps per table were reported.
        progBarMain.Value = progBarMain.Maximum;
        wizard.CancelEnabled = true;
        break;

      case DataTransferAction.Error:
        if (e.Error != null)
        {
          // Errors are added to the main form's message list rather than being shown here.
          m_mainForm.MessageList.Add(e.Error);
        }
        break;

      }

      lock (m_cancelLock)
      {
        if (m_bCancel)
        {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Runs on the UI thread through Invoke. It updates the error count, the per-table percentage
    /// and the row counter.
    /// </summary>
    private void TableExportProgressHandler(RowTransferCancelEventArgs e)
    {
      long progress;
      
      // update error count
      if (e.ErrorCount != 0)
      {
        // A zero count leaves the label as it was, so it shows the last non-zero count reported.
        lblErrors.Text = "Errors: " + e.ErrorCount;
      }
      
      // update detail progress bar
      if (e.RowCount > 0)
      {
        // Percent of the current table done, in integer math: RowIndex 250 of RowCount 1000 gives
        // 25. The label is set only when RowCount is positive, so there is no division by zero.
        progress = (e.RowIndex * 100) / e.RowCount;
        lblDetailPercent.Text = progress.ToString() + " %";
        // Block style is restored in case an earlier table with no known row count switched the
        // bar to marquee.
        progBarDetail.Style = System.Windows.Forms.ProgressBarStyle.Blocks;

        // Minimum and Maximum are set before Value, because ProgressBar rejects a Value outside
        // Minimum to Maximum.
        progBarDetail.Minimum = 0;
        progBarDetail.Maximum = e.RowCount;
        progBarDetail.Value = e.RowIndex;

        lblRowCount.Text = e.RowIndex.ToString();
      }
      else if (e.RowIndex > 0)
      {
        // With no known row count the bar switches to marquee style and only the running row index
        // is shown; an error outside the rows (row 0) leaves the bar as the rows left it.
        progBarDetail.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        progBarDetail.Minimum = 1;
        progBarDetail.Maximum = 100;
        progBarDetail.Value = 100;
        lblRowCount.Text = e.RowIndex.ToString();
      }

      lock (m_cancelLock)
      {
        if (m_bCancel)
        {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Runs on a pool thread. An exception thrown by TransferData does not escape; BackgroundWorker
    /// delivers it to RunWorkerCompleted as e.Error.
    /// </summary>
    private void transferThread_DoWork(object sender, DoWorkEventArgs e)
    {
      m_engine.TransferData();
    }

    /// <summary>
    /// Runs on the UI thread once the worker has finished, whatever the outcome. It turns the
    /// wizard buttons back on, stops the clock and reports the result.
    /// </summary>
    private void transferThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      wizard.BackEnabled = true;
      wizard.NextEnabled = true;
      wizard.CancelEnabled = true;
      btnStop.Visible = false;
      timer.Stop();
      // The error is kept so the log dialog can show it together with the engine's event log.
      m_exception = e.Error;
      btnLog.Visible = true;

      if (e.Error != null)
      {
        if (e.Error is DbException)
        {
          Dallerex.Data.Gui.DbExceptionDialog dlg = new Dallerex.Data.Gui.DbExceptionDialog(e.Error as DbException);
          dlg.ShowDialog();
        }
        else
        {
          MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      else if (m_bCancel)
      {
        // Read here after the worker has finished, so no other thread is using the flag anymore.
        MessageBox.Show("User aborted database transfer.", "Data Transfer", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else
      {
        MessageBox.Show("Transfer completed successfully.", m_engine.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      // The engine is closed after every run, whether it failed, was cancelled or succeeded.
      m_engine.Close();
    }

    /// <summary>
    /// Each 1000 ms tick calls Increment on the shared time display and shows the result. The timer
    /// runs from the start of the progress page until RunWorkerCompleted.
    /// </summary>
    private void timer_Tick(object sender, EventArgs e)
    {
      m_timeDisplay.Increment();
      lblClock.Text = m_timeDisplay.ToString();
    }

    /// <summary>
    /// When no transfer is running, e.Cancel stays false and the wizard closes as usual.
    /// </summary>
    private void wizard_CloseFromCancel( object sender, CancelEventArgs e )
    {
      // While the worker is busy, Cancel only asks the engine to stop and keeps the wizard open.
      // The engine sees the flag at its next progress event.
      if( transferThread.IsBusy )
      {
        lock( m_cancelLock )
        {
          m_bCancel = true;
        }
        // Keeps the form open until the worker has finished.
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Sets the same flag as Cancel but never closes the wizard. The transfer ends at the engine's
    /// next progress event.
    /// </summary>
    private void btnStop_Click(object sender, EventArgs e)
    {
      if (transferThread.IsBusy)
      {
        lock (m_cancelLock)
        {
          m_bCancel = true;
        }
      }
    }

    /// <summary>
    /// Shows the exception stored at completion, which is null after a run without errors, together
    /// with the transfer's event log.
    /// </summary>
    private void btnLog_Click(object sender, EventArgs e)
    {
      Dallerex.Data.Gui.TransferErrorDialog dlg = new Dallerex.Data.Gui.TransferErrorDialog(m_exception, m_engine.DbTransfer.EventLog);

      dlg.ShowDialog();
    }
    #endregion

    private PersistWindowState m_windowState;
    /// <summary>
    /// Created once per form and shared by every run of the progress page.
    /// </summary>
    private TimerDisplay m_timeDisplay = new TimerDisplay();
    private ProductLicense m_license;
    private DbTransferType m_xfer;
    private Dallerex.Data.SqlCe.Core.SqlCeDatabase m_dbSqlCe;
    private LocalConnection m_localConn;
    private ConsoleForm m_mainForm;

    /// <summary>
    /// Set by the start list selection. At most one of the two is used by CreateOrOpenTarget for a
    /// given radio choice.
    /// </summary>
    private IImportEngine m_import = null;
    private IExportEngine m_export = null;
    /// <summary>
    /// The engine selected on the start page or supplied through TransferEngine. Every later page
    /// works through it.
    /// </summary>
    private ITransferEngine m_engine = null;

    /// <summary>
    /// The engine's database, captured by PopulateDatabaseTree. Its tables carry the selection
    /// flags and per-table options.
    /// </summary>
    private DbDatabase m_db;
    private ListViewItem m_itemSel = null;
    private TableTransferOptions m_ttoSel; // current selected table xfer options
    private Exception m_exception;

    private Dallerex.Data.Transfer.DataPort m_dataPort;
    private MainProgress m_mainProgress;
    private TableProgress m_tableProgress;
    /// <summary>
    /// True once Stop or Cancel is pressed during a run. It is accessed under m_cancelLock while
    /// the worker runs.
    /// </summary>
    private bool m_bCancel;
  }
}
