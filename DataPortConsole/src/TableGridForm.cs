/*
 * Shows one database table, reached directly or through an index, as an editable grid inside a
 * docking document tab. LoadTableData builds a new adapter and DataTable and starts
 * backgroundLoad, which fills the table on a worker thread. The completion handler then binds the
 * grid: it sets the row-state filter combo, whose change handler calls RefreshGrid to wrap the
 * table in a DataView behind bindSrc. Edits reach the database in one of two ways. In auto commit
 * mode the DataTable row events write each row at once; otherwise they mark the form dirty, and a
 * later save writes every pending change inside a transaction, either in the background or
 * synchronously. The shared flags m_bUpdateRow and m_bUndoing keep row changes made by the adapter
 * or by an undo from being treated as user edits.
 */
namespace DataPortConsole {
    using DataPortConsole.Database.Properties;
    using Dallerex.Data;
    using Dallerex.Data.SqlCe;
    using Dallerex.Data.SqlCe.Core;
    using Dallerex.Data.Gui;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Provides a view of a table data.
    /// </summary>
    public class TableGridForm : ConsoleDockContent {
        #region Private Attributes
        private IContainer components = null;
        private ContextMenuStrip menuTab;
        private ToolStripMenuItem menuTabClose;
        private ToolStripMenuItem menuTabCloseAllButThis;
        private MenuStrip mainMenu;
        private ToolStripMenuItem menuFormat;
        private ToolStripMenuItem menuFormatFont;
        private FontDialog fontDialog;
        private ToolStripMenuItem menuTools;
        private ToolStripMenuItem menuToolExportTo;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuTabExportTo;
        private ToolStripMenuItem menuTabExportToExcel;
        private ToolStripMenuItem menuToolExportToExcel;
        private ToolStrip toolStripMain;
        private ToolStripButton toolExportToExcel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuEdit;
        private ContextMenuStrip menuGrid;
        private ToolStripMenuItem menuGridCopy;
        private ToolStripMenuItem menuEditCopy;
        private ContextMenuStrip menuColumn;
        private ToolStripMenuItem menuColumnWrapText;
        private BackgroundWorker backgroundLoad;
        private ToolStripButton toolSave;
        private BackgroundWorker backgroundUpdate;
        private ToolStripButton toolAutoCommit;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolExportToXML;
        private SaveFileDialog saveFileDlg;
        private ToolStripMenuItem menuTabExportToXML;
        private ToolStripMenuItem menuToolExportToXML;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStopLoad;
        private ToolStripButton toolReload;
        private ToolStripSeparator toolStripMenuItem2;
        private BindingSource bindSrc;
        private BindingNavigator bindNav;
        private ToolStripButton bindingNavigatorAddNewItem;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton bindingNavigatorDeleteItem;
        private ToolStripButton bindingNavigatorMoveFirstItem;
        private ToolStripButton bindingNavigatorMovePreviousItem;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripButton bindingNavigatorMoveNextItem;
        private ToolStripButton bindingNavigatorMoveLastItem;
        private ToolStripSeparator bindingNavigatorSeparator2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolTableUpdate;
        private ToolStripButton toolTableUndo;
        private ToolStripLabel toolTableFilterLabel;
        private ToolStripComboBox toolTableFilter;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem menuGridImportFromFile;
        private OpenFileDialog importFileDlg;
        private ToolStripMenuItem menuGridExportToFile;
        private SaveFileDialog exportFileDlg;
        private ToolStripMenuItem menuGridEditText;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem menuGridSet;
        private ToolStripMenuItem menuGridSetNULL;
        private ToolStripMenuItem menuGridSetNow;
        /// <summary>
        /// Index name handed to Fill on each load; it changes only through IndexName.
        /// </summary>
        private string m_strIndex = "";
        private ToolStripMenuItem menuGridSetGUID;
        private ContextMenuStrip menuFilter;
        private ToolStripMenuItem menuFilterFree;
        private ToolStripMenuItem menuFilterSelection;
        private ToolStripMenuItem menuFilterRange;
        private ToolStripMenuItem menuFilterMonthAndYear;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem menuFilterClear;
        private ToolStripMenuItem menuFilterClearAll;

        #endregion
        #region Local Attributes
        /// <summary>
        /// Host window whose status text, busy state, property editor and main toolbar this form
        /// drives.
        /// </summary>
        private ConsoleForm m_mainForm;
        /// <summary>
        /// Source schema for column mapping: DataTable and grid column i correspond to
        /// m_table.Columns[i - 1].
        /// </summary>
        private SqlCeTable m_table;
        /// <summary>
        /// Replaced on every load; the fill, the per-row writes and the batch saves all use the
        /// current instance.
        /// </summary>
        private SqlCeTableAdapter m_adapter;
        /// <summary>
        /// Shared by both save paths. The background path begins it on the worker and commits or
        /// rolls it back on the UI thread.
        /// </summary>
        private SqlCeTransaction m_transaction;
        private DatabaseProperties m_dbProps;
        /// <summary>
        /// Only one of m_tableProps and m_indexProps is set, depending on the constructor used; the
        /// other stays null, which FormClosed checks.
        /// </summary>
        private TableProperties m_tableProps;
        private IndexProperties m_indexProps;
        private DataPortConsole.Controls.DataGridViewEx gridTable;
        /// <summary>
        /// Rebuilt after each load from its timing and row count. It stays null until the first
        /// load completes, so Activated may hand null to the property editor.
        /// </summary>
        private TableGridProperties m_props;
        /// <summary>
        /// Rebuilt on every load; the grid reaches it only through the DataView that RefreshGrid
        /// puts in bindSrc.
        /// </summary>
        private DataTable m_dataTable;
        /// <summary>
        /// True while the adapter itself is changing rows, during the fill or its own write-back,
        /// so the row event handlers skip those changes.
        /// </summary>
        private bool m_bUpdateRow;
        /// <summary>
        /// Set by the worker only after Fill returns without an exception.
        /// </summary>
        private bool m_bLoaded;
        private bool m_bAutoCommit;
        /// <summary>
        /// Marks unsaved edits made in manual mode; it drives the close prompt and the auto commit
        /// switch.
        /// </summary>
        private bool m_bDirty;
        private bool m_bUndoing;
        /// <summary>
        /// Written on the UI thread by the stop button and read on the worker thread by RowLoaded.
        /// </summary>
        private bool m_bStop;
        /// <summary>
        /// Tells the load completion handler to rebind the grid itself, since the filter index may
        /// not change on a reload.
        /// </summary>
        private bool m_bReloading;
        /// <summary>
        /// m_nTickIni and m_nTickEnd are Environment.TickCount readings taken around Fill; they are
        /// used only for the load-time figure.
        /// </summary>
        private long m_nTickIni;
        private long m_nTickEnd;
        /// <summary>
        /// Recreated by every RefreshGrid call, because its filters belong to the current grid
        /// binding.
        /// </summary>
        private ConsoleFilterManager m_filterManager;
        #endregion

        /// <summary>
        /// Used with BeginInvoke to move the closed-database handling onto the UI thread.
        /// </summary>
        private delegate void DatabaseClosedDelegate();

        /// <summary>
        /// The components container also owns the context menus, the binding navigator and the
        /// binding source, so disposing it releases them as well.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls and wires their handlers. mainMenu and toolStripMain start hidden:
        /// the toolbar's items are shown only through the merge in Activated, and the menu items
        /// carry MergeAction and MergeIndex values for merging into a host menu. Save, Reload,
        /// Update, Undo and the row-state filter all start disabled. The filter combo's item order
        /// is the one RefreshGrid switches on.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableGridForm));
            this.gridTable = new DataPortConsole.Controls.DataGridViewEx();
            this.menuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuGridEditText = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGridCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGridSet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGridSetNULL = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGridSetNow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGridSetGUID = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuGridImportFromFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGridExportToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTabExportTo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabExportToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabExportToXML = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuToolExportTo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolExportToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolExportToXML = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFormatFont = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolSave = new System.Windows.Forms.ToolStripButton();
            this.toolAutoCommit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolExportToExcel = new System.Windows.Forms.ToolStripButton();
            this.toolExportToXML = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStopLoad = new System.Windows.Forms.ToolStripButton();
            this.toolReload = new System.Windows.Forms.ToolStripButton();
            this.menuColumn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuColumnWrapText = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundLoad = new System.ComponentModel.BackgroundWorker();
            this.backgroundUpdate = new System.ComponentModel.BackgroundWorker();
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.bindNav = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindSrc = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolTableUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolTableUndo = new System.Windows.Forms.ToolStripButton();
            this.toolTableFilterLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolTableFilter = new System.Windows.Forms.ToolStripComboBox();
            this.importFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.exportFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.menuFilter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuFilterFree = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilterSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilterRange = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilterMonthAndYear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFilterClear = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilterClearAll = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridTable)).BeginInit();
            this.menuGrid.SuspendLayout();
            this.menuTab.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.menuColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindNav)).BeginInit();
            this.bindNav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindSrc)).BeginInit();
            this.menuFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridTable
            // 
            this.gridTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridTable.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridTable.Location = new System.Drawing.Point(0, 25);
            this.gridTable.Margin = new System.Windows.Forms.Padding(0);
            this.gridTable.Name = "gridTable";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridTable.Size = new System.Drawing.Size(534, 319);
            this.gridTable.TabIndex = 0;
            this.gridTable.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridTable_CellMouseClick);
            this.gridTable.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTable_RowEnter);
            this.gridTable.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.gridTable_DataBindingComplete);
            // 
            // menuGrid
            // 
            this.menuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuGridEditText,
                this.menuGridCopy,
                this.menuGridSet,
                this.toolStripMenuItem3,
                this.menuGridImportFromFile,
                this.menuGridExportToFile});
            this.menuGrid.Name = "menuGrid";
            this.menuGrid.Size = new System.Drawing.Size(170, 120);
            this.menuGrid.Opening += new System.ComponentModel.CancelEventHandler(this.menuGrid_Opening);
            // 
            // menuGridEditText
            // 
            this.menuGridEditText.Image = ((System.Drawing.Image)(resources.GetObject("menuGridEditText.Image")));
            this.menuGridEditText.Name = "menuGridEditText";
            this.menuGridEditText.Size = new System.Drawing.Size(169, 22);
            this.menuGridEditText.Text = "&Edit Text...";
            this.menuGridEditText.Click += new System.EventHandler(this.menuGridEditText_Click);
            // 
            // menuGridCopy
            // 
            this.menuGridCopy.Image = ((System.Drawing.Image)(resources.GetObject("menuGridCopy.Image")));
            this.menuGridCopy.Name = "menuGridCopy";
            this.menuGridCopy.Size = new System.Drawing.Size(169, 22);
            this.menuGridCopy.Text = "&Copy";
            this.menuGridCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // menuGridSet
            // 
            this.menuGridSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuGridSetNULL,
                this.menuGridSetNow,
                this.menuGridSetGUID});
            this.menuGridSet.Name = "menuGridSet";
            this.menuGridSet.Size = new System.Drawing.Size(169, 22);
            this.menuGridSet.Text = "Set";
            // 
            // menuGridSetNULL
            // 
            this.menuGridSetNULL.Name = "menuGridSetNULL";
            this.menuGridSetNULL.Size = new System.Drawing.Size(134, 22);
            this.menuGridSetNULL.Text = "&NULL";
            this.menuGridSetNULL.Click += new System.EventHandler(this.menuGridSetNULL_Click);
            // 
            // menuGridSetNow
            // 
            this.menuGridSetNow.Name = "menuGridSetNow";
            this.menuGridSetNow.Size = new System.Drawing.Size(134, 22);
            this.menuGridSetNow.Text = "N&ow (Date)";
            this.menuGridSetNow.Click += new System.EventHandler(this.menuGridSetNow_Click);
            // 
            // menuGridSetGUID
            // 
            this.menuGridSetGUID.Name = "menuGridSetGUID";
            this.menuGridSetGUID.Size = new System.Drawing.Size(134, 22);
            this.menuGridSetGUID.Text = "&GUID";
            this.menuGridSetGUID.Click += new System.EventHandler(this.menuGridSetGUID_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(166, 6);
            // 
            // menuGridImportFromFile
            // 
            this.menuGridImportFromFile.Name = "menuGridImportFromFile";
            this.menuGridImportFromFile.Size = new System.Drawing.Size(169, 22);
            this.menuGridImportFromFile.Text = "&Import from File...";
            this.menuGridImportFromFile.Click += new System.EventHandler(this.menuGridImportFromFile_Click);
            // 
            // menuGridExportToFile
            // 
            this.menuGridExportToFile.Name = "menuGridExportToFile";
            this.menuGridExportToFile.Size = new System.Drawing.Size(169, 22);
            this.menuGridExportToFile.Text = "&Export to File...";
            this.menuGridExportToFile.Click += new System.EventHandler(this.menuGridExportToFile_Click);
            // 
            // menuTab
            // 
            this.menuTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuTabClose,
                this.menuTabCloseAllButThis,
                this.toolStripMenuItem1,
                this.menuTabExportTo});
            this.menuTab.Name = "menuTab";
            this.menuTab.Size = new System.Drawing.Size(167, 76);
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
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(163, 6);
            // 
            // menuTabExportTo
            // 
            this.menuTabExportTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuTabExportToExcel,
                this.menuTabExportToXML});
            this.menuTabExportTo.Name = "menuTabExportTo";
            this.menuTabExportTo.Size = new System.Drawing.Size(166, 22);
            this.menuTabExportTo.Text = "&Export to";
            // 
            // menuTabExportToExcel
            // 
            this.menuTabExportToExcel.Image = ((System.Drawing.Image)(resources.GetObject("menuTabExportToExcel.Image")));
            this.menuTabExportToExcel.Name = "menuTabExportToExcel";
            this.menuTabExportToExcel.Size = new System.Drawing.Size(100, 22);
            this.menuTabExportToExcel.Text = "&Excel";
            this.menuTabExportToExcel.Click += new System.EventHandler(this.menuToolExportToExcel_Click);
            // 
            // menuTabExportToXML
            // 
            this.menuTabExportToXML.Image = ((System.Drawing.Image)(resources.GetObject("menuTabExportToXML.Image")));
            this.menuTabExportToXML.Name = "menuTabExportToXML";
            this.menuTabExportToXML.Size = new System.Drawing.Size(100, 22);
            this.menuTabExportToXML.Text = "&Xml";
            this.menuTabExportToXML.Click += new System.EventHandler(this.menuTabExportToXML_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuEdit,
                this.menuTools,
                this.menuFormat});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(534, 24);
            this.mainMenu.TabIndex = 1;
            this.mainMenu.Text = "menuStrip1";
            this.mainMenu.Visible = false;
            // 
            // menuEdit
            // 
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuEditCopy,
                this.toolStripMenuItem4});
            this.menuEdit.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.menuEdit.MergeIndex = 1;
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Size = new System.Drawing.Size(39, 20);
            this.menuEdit.Text = "&Edit";
            // 
            // menuEditCopy
            // 
            this.menuEditCopy.Image = ((System.Drawing.Image)(resources.GetObject("menuEditCopy.Image")));
            this.menuEditCopy.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditCopy.MergeIndex = 0;
            this.menuEditCopy.Name = "menuEditCopy";
            this.menuEditCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.menuEditCopy.Size = new System.Drawing.Size(144, 22);
            this.menuEditCopy.Text = "Copy";
            this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem4.MergeIndex = 1;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(141, 6);
            // 
            // menuTools
            // 
            this.menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItem2,
                this.menuToolExportTo});
            this.menuTools.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.menuTools.MergeIndex = 2;
            this.menuTools.Name = "menuTools";
            this.menuTools.Size = new System.Drawing.Size(48, 20);
            this.menuTools.Text = "&Tools";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(118, 6);
            // 
            // menuToolExportTo
            // 
            this.menuToolExportTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuToolExportToExcel,
                this.menuToolExportToXML});
            this.menuToolExportTo.Name = "menuToolExportTo";
            this.menuToolExportTo.Size = new System.Drawing.Size(121, 22);
            this.menuToolExportTo.Text = "&Export to";
            // 
            // menuToolExportToExcel
            // 
            this.menuToolExportToExcel.Image = ((System.Drawing.Image)(resources.GetObject("menuToolExportToExcel.Image")));
            this.menuToolExportToExcel.Name = "menuToolExportToExcel";
            this.menuToolExportToExcel.Size = new System.Drawing.Size(100, 22);
            this.menuToolExportToExcel.Text = "&Excel";
            this.menuToolExportToExcel.Click += new System.EventHandler(this.menuToolExportToExcel_Click);
            // 
            // menuToolExportToXML
            // 
            this.menuToolExportToXML.Image = ((System.Drawing.Image)(resources.GetObject("menuToolExportToXML.Image")));
            this.menuToolExportToXML.Name = "menuToolExportToXML";
            this.menuToolExportToXML.Size = new System.Drawing.Size(100, 22);
            this.menuToolExportToXML.Text = "&Xml";
            this.menuToolExportToXML.Click += new System.EventHandler(this.menuToolExportToXML_Click);
            // 
            // menuFormat
            // 
            this.menuFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuFormatFont});
            this.menuFormat.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuFormat.MergeIndex = 3;
            this.menuFormat.Name = "menuFormat";
            this.menuFormat.Size = new System.Drawing.Size(57, 20);
            this.menuFormat.Text = "F&ormat";
            // 
            // menuFormatFont
            // 
            this.menuFormatFont.Image = ((System.Drawing.Image)(resources.GetObject("menuFormatFont.Image")));
            this.menuFormatFont.Name = "menuFormatFont";
            this.menuFormatFont.Size = new System.Drawing.Size(107, 22);
            this.menuFormatFont.Text = "&Font...";
            this.menuFormatFont.Click += new System.EventHandler(this.menuFormatFont_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripSeparator1,
                this.toolSave,
                this.toolAutoCommit,
                this.toolStripSeparator2,
                this.toolExportToExcel,
                this.toolExportToXML,
                this.toolStripSeparator3,
                this.toolStopLoad,
                this.toolReload});
            this.toolStripMain.Location = new System.Drawing.Point(0, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(534, 25);
            this.toolStripMain.TabIndex = 2;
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
            this.toolSave.Image = ((System.Drawing.Image)(resources.GetObject("toolSave.Image")));
            this.toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(23, 22);
            this.toolSave.Text = "toolStripButton1";
            this.toolSave.ToolTipText = "Update table data";
            this.toolSave.Click += new System.EventHandler(this.toolSave_Click);
            // 
            // toolAutoCommit
            // 
            this.toolAutoCommit.CheckOnClick = true;
            this.toolAutoCommit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolAutoCommit.Image = ((System.Drawing.Image)(resources.GetObject("toolAutoCommit.Image")));
            this.toolAutoCommit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAutoCommit.Name = "toolAutoCommit";
            this.toolAutoCommit.Size = new System.Drawing.Size(23, 22);
            this.toolAutoCommit.Text = "toolStripButton1";
            this.toolAutoCommit.ToolTipText = "Auto commit mode";
            this.toolAutoCommit.Click += new System.EventHandler(this.toolAutoCommit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolExportToExcel
            // 
            this.toolExportToExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolExportToExcel.Image = ((System.Drawing.Image)(resources.GetObject("toolExportToExcel.Image")));
            this.toolExportToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExportToExcel.Name = "toolExportToExcel";
            this.toolExportToExcel.Size = new System.Drawing.Size(23, 22);
            this.toolExportToExcel.Text = "toolStripButton1";
            this.toolExportToExcel.ToolTipText = "Export table data to Microsoft Excel";
            this.toolExportToExcel.Click += new System.EventHandler(this.menuToolExportToExcel_Click);
            // 
            // toolExportToXML
            // 
            this.toolExportToXML.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolExportToXML.Image = ((System.Drawing.Image)(resources.GetObject("toolExportToXML.Image")));
            this.toolExportToXML.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExportToXML.Name = "toolExportToXML";
            this.toolExportToXML.Size = new System.Drawing.Size(23, 22);
            this.toolExportToXML.Text = "toolStripButton1";
            this.toolExportToXML.ToolTipText = "Export table data to an XML file";
            this.toolExportToXML.Click += new System.EventHandler(this.toolExportToXML_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStopLoad
            // 
            this.toolStopLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStopLoad.Image = ((System.Drawing.Image)(resources.GetObject("toolStopLoad.Image")));
            this.toolStopLoad.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStopLoad.Name = "toolStopLoad";
            this.toolStopLoad.Size = new System.Drawing.Size(23, 22);
            this.toolStopLoad.Text = "toolStripButton1";
            this.toolStopLoad.ToolTipText = "Stops loading the table";
            this.toolStopLoad.Click += new System.EventHandler(this.toolStopLoad_Click);
            // 
            // toolReload
            // 
            this.toolReload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolReload.Enabled = false;
            this.toolReload.Image = ((System.Drawing.Image)(resources.GetObject("toolReload.Image")));
            this.toolReload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolReload.Name = "toolReload";
            this.toolReload.Size = new System.Drawing.Size(23, 22);
            this.toolReload.Text = "toolStripButton1";
            this.toolReload.ToolTipText = "Reloads the table data";
            this.toolReload.Click += new System.EventHandler(this.toolReload_Click);
            // 
            // menuColumn
            // 
            this.menuColumn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuColumnWrapText});
            this.menuColumn.Name = "menuColumn";
            this.menuColumn.Size = new System.Drawing.Size(125, 26);
            // 
            // menuColumnWrapText
            // 
            this.menuColumnWrapText.Name = "menuColumnWrapText";
            this.menuColumnWrapText.Size = new System.Drawing.Size(124, 22);
            this.menuColumnWrapText.Text = "&Wrap text";
            this.menuColumnWrapText.Click += new System.EventHandler(this.menuColumnWrapText_Click);
            // 
            // backgroundLoad
            // 
            this.backgroundLoad.WorkerReportsProgress = true;
            this.backgroundLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundLoad_DoWork);
            this.backgroundLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundLoad_RunWorkerCompleted);
            // 
            // backgroundUpdate
            // 
            this.backgroundUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundUpdate_DoWork);
            this.backgroundUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundUpdate_RunWorkerCompleted);
            // 
            // saveFileDlg
            // 
            this.saveFileDlg.DefaultExt = "xml";
            this.saveFileDlg.Filter = "XML Files|*.xml";
            this.saveFileDlg.Title = "Save Table Data as XML";
            // 
            // bindNav
            // 
            this.bindNav.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bindNav.BindingSource = this.bindSrc;
            this.bindNav.CountItem = this.bindingNavigatorCountItem;
            this.bindNav.DeleteItem = this.bindingNavigatorDeleteItem;
            this.bindNav.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindNav.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.bindingNavigatorMoveFirstItem,
                this.bindingNavigatorMovePreviousItem,
                this.bindingNavigatorSeparator,
                this.bindingNavigatorPositionItem,
                this.bindingNavigatorCountItem,
                this.bindingNavigatorSeparator1,
                this.bindingNavigatorMoveNextItem,
                this.bindingNavigatorMoveLastItem,
                this.bindingNavigatorSeparator2,
                this.bindingNavigatorAddNewItem,
                this.bindingNavigatorDeleteItem,
                this.toolStripSeparator4,
                this.toolTableUpdate,
                this.toolTableUndo,
                this.toolTableFilterLabel,
                this.toolTableFilter});
            this.bindNav.Location = new System.Drawing.Point(0, 0);
            this.bindNav.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindNav.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindNav.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindNav.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindNav.Name = "bindNav";
            this.bindNav.PositionItem = this.bindingNavigatorPositionItem;
            this.bindNav.Size = new System.Drawing.Size(534, 25);
            this.bindNav.TabIndex = 3;
            this.bindNav.Text = "bindingNavigator1";
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorAddNewItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorAddNewItem.Image")));
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorAddNewItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorAddNewItem.Text = "Add new";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(33, 22);
            this.bindingNavigatorCountItem.Text = "of {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorDeleteItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorDeleteItem.Text = "Delete";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Position";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 20);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolTableUpdate
            // 
            this.toolTableUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolTableUpdate.Enabled = false;
            this.toolTableUpdate.Image = ((System.Drawing.Image)(resources.GetObject("toolTableUpdate.Image")));
            this.toolTableUpdate.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolTableUpdate.Name = "toolTableUpdate";
            this.toolTableUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolTableUpdate.Text = "toolStripButton1";
            this.toolTableUpdate.ToolTipText = "Update changes";
            this.toolTableUpdate.Click += new System.EventHandler(this.toolTableUpdate_Click);
            // 
            // toolTableUndo
            // 
            this.toolTableUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolTableUndo.Enabled = false;
            this.toolTableUndo.Image = ((System.Drawing.Image)(resources.GetObject("toolTableUndo.Image")));
            this.toolTableUndo.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolTableUndo.Name = "toolTableUndo";
            this.toolTableUndo.Size = new System.Drawing.Size(23, 22);
            this.toolTableUndo.Text = "toolStripButton1";
            this.toolTableUndo.ToolTipText = "Undo changes to the selected row";
            this.toolTableUndo.Click += new System.EventHandler(this.toolTableUndo_Click);
            // 
            // toolTableFilterLabel
            // 
            this.toolTableFilterLabel.Name = "toolTableFilterLabel";
            this.toolTableFilterLabel.Size = new System.Drawing.Size(80, 22);
            this.toolTableFilterLabel.Text = "Row state filter:";
            // 
            // toolTableFilter
            // 
            this.toolTableFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolTableFilter.Enabled = false;
            this.toolTableFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolTableFilter.Items.AddRange(new object[] {
                "All Rows",
                "Inserted",
                "Updated",
                "Deleted",
                "All Changes"});
            this.toolTableFilter.Name = "toolTableFilter";
            this.toolTableFilter.Size = new System.Drawing.Size(121, 25);
            this.toolTableFilter.SelectedIndexChanged += new System.EventHandler(this.toolTableFilter_SelectedIndexChanged);
            // 
            // importFileDlg
            // 
            this.importFileDlg.Filter = "All files|*.*";
            this.importFileDlg.Title = "Import cell data from file";
            // 
            // exportFileDlg
            // 
            this.exportFileDlg.Filter = "All files|*.*";
            this.exportFileDlg.Title = "Export cell data to file";
            // 
            // menuFilter
            // 
            this.menuFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuFilterFree,
                this.menuFilterSelection,
                this.menuFilterRange,
                this.menuFilterMonthAndYear,
                this.toolStripMenuItem5,
                this.menuFilterClear,
                this.menuFilterClearAll});
            this.menuFilter.Name = "menuFilter";
            this.menuFilter.Size = new System.Drawing.Size(186, 142);
            // 
            // menuFilterFree
            // 
            this.menuFilterFree.Name = "menuFilterFree";
            this.menuFilterFree.Size = new System.Drawing.Size(185, 22);
            this.menuFilterFree.Text = "&Free filter";
            this.menuFilterFree.Click += new System.EventHandler(this.menuFilterFree_Click);
            // 
            // menuFilterSelection
            // 
            this.menuFilterSelection.Name = "menuFilterSelection";
            this.menuFilterSelection.Size = new System.Drawing.Size(185, 22);
            this.menuFilterSelection.Text = "&Selection filter";
            this.menuFilterSelection.Click += new System.EventHandler(this.menuFilterSelection_Click);
            // 
            // menuFilterRange
            // 
            this.menuFilterRange.Name = "menuFilterRange";
            this.menuFilterRange.Size = new System.Drawing.Size(185, 22);
            this.menuFilterRange.Text = "&Range filter";
            this.menuFilterRange.Click += new System.EventHandler(this.menuFilterRange_Click);
            // 
            // menuFilterMonthAndYear
            // 
            this.menuFilterMonthAndYear.Name = "menuFilterMonthAndYear";
            this.menuFilterMonthAndYear.Size = new System.Drawing.Size(185, 22);
            this.menuFilterMonthAndYear.Text = "&Month and year filter";
            this.menuFilterMonthAndYear.Click += new System.EventHandler(this.menuFilterMonthAndYear_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(182, 6);
            // 
            // menuFilterClear
            // 
            this.menuFilterClear.Image = global::DataPortConsole.Properties.Resources.FilterDelete;
            this.menuFilterClear.Name = "menuFilterClear";
            this.menuFilterClear.Size = new System.Drawing.Size(185, 22);
            this.menuFilterClear.Text = "&Clear column filter";
            this.menuFilterClear.Click += new System.EventHandler(this.menuFilterClear_Click);
            // 
            // menuFilterClearAll
            // 
            this.menuFilterClearAll.Image = global::DataPortConsole.Properties.Resources.none;
            this.menuFilterClearAll.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuFilterClearAll.Name = "menuFilterClearAll";
            this.menuFilterClearAll.Size = new System.Drawing.Size(185, 22);
            this.menuFilterClearAll.Text = "Clear &all filters";
            this.menuFilterClearAll.Click += new System.EventHandler(this.menuFilterClearAll_Click);
            // 
            // TableGridForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 344);
            this.Controls.Add(this.bindNav);
            this.Controls.Add(this.mainMenu);
            this.Controls.Add(this.gridTable);
            this.Controls.Add(this.toolStripMain);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom
                | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.Name = "TableGridForm";
            this.TabText = "Table";
            this.Text = "Table Grid";
            this.Deactivate += new System.EventHandler(this.TableGridForm_Deactivate);
            this.Load += new System.EventHandler(this.TableGridForm_Load);
            this.Activated += new System.EventHandler(this.TableGridForm_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TableGridForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TableGridForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gridTable)).EndInit();
            this.menuGrid.ResumeLayout(false);
            this.menuTab.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.menuColumn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindNav)).EndInit();
            this.bindNav.ResumeLayout(false);
            this.bindNav.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindSrc)).EndInit();
            this.menuFilter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Fills the grid with the index.
        /// </summary>
        public TableGridForm(ConsoleForm mainForm, IndexProperties indexProps, DatabaseProperties dbProps)
        {
            // The table comes from the index's own table object. Registering this form on the
            // index properties gives them a way to reach the open grid, and FormClosed clears that
            // link again.
            m_mainForm = mainForm;
            m_indexProps = indexProps;
            m_table = indexProps.Index.SqlCeTable;
            m_dbProps = dbProps;
            m_indexProps.GridForm = this;
            CommonBuild();
        }

        /// <summary>
        /// Fills the grid with the table.
        /// </summary>
        public TableGridForm(ConsoleForm mainForm, TableProperties tableProps, DatabaseProperties dbProps)
        {
            m_mainForm = mainForm;
            m_tableProps = tableProps;
            // Table must be a SqlCeTable, because CommonBuild reads m_table.Name right away.
            m_table = tableProps.Table as SqlCeTable;
            m_dbProps = dbProps;
            m_tableProps.GridForm = this;
            CommonBuild();
        }

        /// <summary>
        /// Shared by both constructors. It must run after m_table and m_dbProps are set, because
        /// the tab text and event hooks use them.
        /// </summary>
        private void CommonBuild() {

            // Must run before anything below it, because the controls these lines touch do not
            // exist until it has run.
            InitializeComponent();
            
            this.TabPageContextMenuStrip = this.menuTab;

            // For example, a display name of Sales and a table named Orders give the tab text
            // Sales:Orders and the window text Table: Sales:Orders.
            this.TabText = m_dbProps.GetDisplayName() + ":" + m_table.Name;
            this.Text = "Table: " + this.TabText;

            // Both subscriptions are removed in FormClosed. Until then the database properties
            // hold a reference to this form.
            m_dbProps.Changed += new DatabasePropertiesChangedEventHandler(dbProps_Changed);
            m_dbProps.Database.Closed += new EventHandler(Database_Closed);

            // FormClosed writes this setting back, so the mode of the form closed last becomes the
            // starting mode of the next one.
            m_bAutoCommit = Properties.Settings.Default.TableAutoCommitMode;
            this.toolAutoCommit.Checked = m_bAutoCommit;
        }

        /// <summary>
        /// Creates a new adapter and DataTable on each call, load or reload, and hooks their events
        /// before the worker starts. On a reload the old adapter is replaced without being
        /// disposed.
        /// </summary>
        private void LoadTableData() {
            
            m_adapter = new SqlCeTableAdapter(m_table);
            m_adapter.RowLoaded += new SqlCeRowLoadedEventHandler(m_adapter_RowLoaded);
            m_adapter.RowUpdated += new SqlCeRowTransferEventHandler(m_adapter_RowUpdated);
            
            m_dataTable = new DataTable(m_table.Name);
            // The handlers are attached before the fill starts; m_bUpdateRow keeps them from
            // acting on the rows the fill adds.
            m_dataTable.RowChanged += new DataRowChangeEventHandler(m_dataTable_RowChanged);
            m_dataTable.RowDeleting += new DataRowChangeEventHandler(m_dataTable_RowDeleting);

            m_mainForm.StatusLabel = "Loading...";
            m_mainForm.IsBusy = true;
            // Reload stays disabled until the load completion handler runs, so the button cannot
            // start the busy worker a second time.
            m_mainForm.AnimateFiller(true);

            // Dispatch the background thread
            backgroundLoad.RunWorkerAsync();
        }

        /// <summary>
        /// The selected index matches the order of toolTableFilter's items: 0 All Rows, 1 Inserted,
        /// 2 Updated, 3 Deleted, 4 All Changes. Each call makes a new DataView and a new filter
        /// manager, so column filters set before are lost.
        /// </summary>
        private void RefreshGrid()
        {
            // The view covers the whole table; only the row-state filter below narrows it.
            DataView dataView = new DataView(m_dataTable);

            switch (toolTableFilter.SelectedIndex)
            {
                case 1: dataView.RowStateFilter = DataViewRowState.Added; break;
                case 2: dataView.RowStateFilter = DataViewRowState.ModifiedCurrent; break;
                case 3: dataView.RowStateFilter = DataViewRowState.Deleted; break;
                case 4: dataView.RowStateFilter = DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent; break;
                // Index 0, and -1 when nothing is selected, leave the DataView's default
                // current-rows state in place.
                case 0: default: break;
            }

            // bindSrc also feeds the navigator, so its position and count follow this same
            // filtered view.
            bindSrc.DataSource = dataView;
            // Rebinding raises DataBindingComplete, which hides column 0 again and reapplies the
            // identity and tooltip settings.
            gridTable.DataSource = bindSrc;
            m_filterManager = new ConsoleFilterManager(gridTable);
        }

        /// <summary>
        /// The value is read when Fill runs, so a change takes effect on the next load or reload.
        /// </summary>
        public string IndexName {
            get {
                return m_strIndex;
            }
            set {
                m_strIndex = value;
            }
        }

        /// <summary>
        /// Auto commit mode only disables the toolbar Save button. The navigator Update button and
        /// the row-state filter keep whatever enabled state they had.
        /// </summary>
        private void EnableSave(bool bEnable) {
            if (m_bAutoCommit) {
                toolSave.Enabled = false;
            }
            else {
                toolSave.Enabled = bEnable;

                toolTableUpdate.Enabled = bEnable;
                // The row-state filter becomes usable only once a change exists, and it is
                // disabled again after a successful save or after an undo leaves no changes.
                toolTableFilter.Enabled = bEnable;
            }
        }

        /// <summary>
        /// Starts an asynchronous batch update. The method returns at once when nothing has
        /// changed, so no empty transaction is begun.
        /// </summary>
        private void SaveChanges() {

            // GetChanges returns null when no row is added, modified or deleted. The copy is used
            // only for this check; the worker passes the whole m_dataTable to Update.
            DataTable dataTableChanges = m_dataTable.GetChanges();
            if (dataTableChanges == null) {
                return;
            }

            // The cursor and busy state are restored in backgroundUpdate_RunWorkerCompleted, on
            // both success and failure.
            gridTable.Cursor = Cursors.WaitCursor;
            m_mainForm.IsBusy = true;

            m_mainForm.StatusLabel = "Updating database...";
            backgroundUpdate.RunWorkerAsync();
        }

        /// <summary>
        /// Saves on the UI thread for callers that need the result before they go on: closing the
        /// form and switching to auto commit. It returns true when there is nothing to save.
        /// </summary>
        private bool SyncSaveChanges() {

            DataTable dataTableChanges = m_dataTable.GetChanges();
            bool bResult = false;
            if (dataTableChanges == null) {
                return true;
            }

            m_mainForm.Cursor = Cursors.WaitCursor;
            // Here the transaction is begun and ended on the UI thread, unlike the background
            // save.
            m_transaction = m_dbProps.Database.BeginTransaction();

            try {
                m_adapter.Update(m_dataTable);
                m_transaction.Commit();
                // Set only after Commit returns, so an exception from either Update or Commit
                // leaves the result false.
                bResult = true;
            }
            catch (DbException ex) {
                DbExceptionDialog dlg = new DbExceptionDialog(ex);

                // The cursor is reset before the modal dialog so the wait cursor does not stay
                // over it.
                m_mainForm.Cursor = Cursors.Default;
                m_transaction.Rollback();
                dlg.ShowDialog();
            }
            catch (Exception ex) {
                m_mainForm.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                m_mainForm.Cursor = Cursors.Default;
                // Runs on every path after the transaction is begun, success included.
                m_transaction.Dispose();
            }

            return bResult;
        }

        private void ExportToXML() {

            if (saveFileDlg.ShowDialog() == DialogResult.OK) {
                try {
                    // The columns are removed from a copy so that the bound table keeps its column
                    // 0 and the grid mapping stays intact.
                    DataTable dataTable = m_dataTable.Copy();
                    
                    // Remove phantom columns
                    dataTable.Columns.RemoveAt(0);

                    dataTable.WriteXml(saveFileDlg.FileName);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The Closed event may arrive on another thread, so the grid is updated through
        /// BeginInvoke. Without a window handle the call is skipped.
        /// </summary>
        private void Database_Closed(object sender, EventArgs e) {
            if (this.IsHandleCreated) {
                this.BeginInvoke(new DatabaseClosedDelegate(DatabaseClosed));
            }
        }

        /// <summary>
        /// After the database closes, the grid becomes read-only and Reload is disabled, so no
        /// further edits or loads are started; the other buttons keep their state.
        /// </summary>
        private void DatabaseClosed() {
            gridTable.ReadOnly = true;
            gridTable.AllowUserToAddRows = false;
            gridTable.AllowUserToDeleteRows = false;

            toolReload.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the tab and window text in the same format CommonBuild uses, whenever the
        /// database display name changes.
        /// </summary>
        private void dbProps_Changed(DatabaseProperties dbProps) {
            this.TabText = dbProps.GetDisplayName() + ":" + m_table.Name;
            this.Text = "Table: " + this.TabText;
        }

        /// <summary>
        /// A row delete in auto commit mode needs confirmation first. Answering No restores the
        /// row once deleted. Answering Yes writes the delete right away, guarded by
        /// m_bUpdateRow like RowChanged.
        /// </summary>
        private void m_dataTable_RowDeleting(object sender, DataRowChangeEventArgs e) {
            // Skips the fill and the adapter's own write-back, the same as RowChanged does.
            if (m_bUpdateRow) {
                return;
            }

            if (m_bAutoCommit) {
                DialogResult result = MessageBox.Show("You are about to delete a row from the database. This action cannot be undone. Proceed?", "Delete Row", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No) {
                    // RejectChanges during RowDeleting leaves the delete to go on; once it is done, it is
                    // undone, and the kept row is the current one again.
                    int nPosition = bindSrc.Position;
                    BeginInvoke(new MethodInvoker(delegate { e.Row.RejectChanges(); bindSrc.Position = nPosition; }));
                }
                else {
                    m_bUpdateRow = true;
                    try {
                        // Here e.Action is Delete, and the adapter writes just this one row
                        // outside any transaction.
                        m_adapter.Update(e.Row, e.Action);
                    }
                    catch (DbException ex) {
                        DbExceptionDialog dlg = new DbExceptionDialog(ex);
                        dlg.ShowDialog();
                    }
                    m_bUpdateRow = false;
                }
            }
            else {
                // In manual mode the delete stays pending in the DataTable until a save writes it
                // or an undo restores it.
                m_bDirty = true;
                EnableSave(true);
            }
        }

        /// <summary>
        /// The event fires for loads, edits and RejectChanges alike. m_bUpdateRow covers the fill
        /// and the row's own write-back, where the adapter changes the row again. m_bUndoing covers
        /// an undo, so that it neither writes nor sets the dirty flag.
        /// </summary>
        private void m_dataTable_RowChanged(object sender, DataRowChangeEventArgs e) {
            // Don't capture row auto adjust
            if (m_bUpdateRow || m_bUndoing) {
                return;
            }

            // In auto commit mode each changed row is written at once, outside any transaction. A
            // DbException shows a dialog and the row keeps its edited value. Other exceptions are
            // not caught.
            if (m_bAutoCommit) {
                m_bUpdateRow = true;
                try {
                    // e.Action tells the adapter what kind of change to write, for example Add for
                    // a new row or Change for an edit.
                    m_adapter.Update(e.Row, e.Action);
                }
                catch (DbException ex) {
                    DbExceptionDialog dlg = new DbExceptionDialog(ex);
                    dlg.ShowDialog();
                }
                m_bUpdateRow = false;
            }
            else {
                // In manual mode the change only accumulates; SaveChanges or SyncSaveChanges write
                // it later.
                m_bDirty = true;
                EnableSave(true);
            }
        }

        /// <summary>
        /// Column 0 is the extra column the fill adds. It is hidden and allowed to be null so new
        /// rows can be committed without a value for it. Grid column i maps to m_table.Columns[i -
        /// 1]. Identity columns are made read-only in the grid and nullable in the DataTable,
        /// because the database supplies their values.
        /// </summary>
        private void gridTable_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {
            SqlCeColumn column = null;

            gridTable.Columns[0].Visible = false;
            m_dataTable.Columns[0].AllowDBNull = true;
            // The loop relies on the grid having exactly one column more than m_table. For
            // example, a three-column table gives grid columns 0 to 3, and i from 1 to 3 reads
            // table columns 0 to 2.
            for (int i = 1; i < gridTable.Columns.Count; i++) {
                column = m_table.Columns[i - 1] as SqlCeColumn;
                if (column.IsIdentity) {

                    gridTable.Columns[i].ReadOnly = true;
                    // The DataTable uses the same index as the grid here, because both carry the
                    // extra column 0.
                    m_dataTable.Columns[i].AllowDBNull = true;
                }

                // Since this handler runs after every rebinding, the tooltips and read-only flags
                // survive each filter change.
                gridTable.Columns[i].ToolTipText = column.FullSqlType;
            }
        }

        private void gridTable_RowEnter(object sender, DataGridViewCellEventArgs e) {
            DataGridViewRow row = gridTable.Rows[e.RowIndex];

            // Rows with no bound DataRowView are skipped, and the Undo button keeps its previous
            // state for them.
            DataRowView view = row.DataBoundItem as DataRowView;
            if (view != null) {
                this.toolTableUndo.Enabled = view.Row.RowState != DataRowState.Unchanged;
            }
        }

        /// <summary>
        /// A right click on a column header (RowIndex -1) opens the filter menu and stores the
        /// event args in menuFilter.Tag so the filter handlers know the column. Range filtering is
        /// offered only for DateTime and numeric columns, and month/year filtering only for
        /// DateTime. A right click on a cell selects only that cell, because the cell menu items
        /// act only when exactly one cell is selected.
        /// </summary>
        private void gridTable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1) {
                // e.X and e.Y are relative to the cell, so they are added to the cell's origin to
                // place the menu in grid coordinates; a cell at X 120 clicked 15 pixels in opens
                // the menu at 135.
                Rectangle cell = gridTable.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                if (e.RowIndex == -1) {
                    // The grid header index doubles as the DataTable column index, because both
                    // include the extra column 0.
                    Type type = m_dataTable.Columns[e.ColumnIndex].DataType;
                    menuFilter.Tag = e;
                    // Both items are reset on every header click, so an earlier column's setting
                    // does not carry over to this one.
                    menuFilterRange.Enabled = false;
                    menuFilterMonthAndYear.Enabled = false;
                    if (type == typeof(DateTime)) {
                        menuFilterRange.Enabled = true;
                        menuFilterMonthAndYear.Enabled = true;

                    }
                    else if (type == typeof(int) ||
                             type == typeof(short) ||
                             type == typeof(long) ||
                             type == typeof(byte) ||
                             type == typeof(decimal) ||
                             type == typeof(double) ||
                             type == typeof(float)) {
                        menuFilterRange.Enabled = true;
                    }
                    menuFilter.Show(gridTable, cell.X + e.X, cell.Y + e.Y);
                }
                else {
                    gridTable.ClearSelection();
                    gridTable[e.ColumnIndex, e.RowIndex].Selected = true;

                    menuGrid.Show(gridTable, cell.X + e.X, cell.Y + e.Y);

                }
            }
        }

        private void menuTabClose_Click(object sender, EventArgs e) {
            this.CloseThis();
        }

        private void menuTabCloseAllButThis_Click(object sender, EventArgs e) {
            this.CloseAllButThis();
        }

        private void menuTabExportToXML_Click(object sender, EventArgs e) {
            ExportToXML();
        }

        private void menuFormatFont_Click(object sender, EventArgs e) {
            // The dialog is preset with the current cell font so Cancel changes nothing.
            fontDialog.Font = gridTable.DefaultCellStyle.Font;
            if (fontDialog.ShowDialog() == DialogResult.OK) {
                gridTable.DefaultCellStyle.Font = fontDialog.Font;
                // Column headers follow the new font; row headers keep theirs.
                gridTable.ColumnHeadersDefaultCellStyle.Font = fontDialog.Font;
            }
        }

        private void menuToolExportToExcel_Click(object sender, EventArgs e) {
            // Launch Excel
            try {
                int i;
                int j;

                // Starts a separate Excel instance through COM interop for every export.
                Microsoft.Office.Interop.Excel.Application xla = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbooks wbs = xla.Workbooks;

                // The thread culture is switched to en-US for the workbook calls and restored only
                // after the data is written. If an exception is thrown in between, the switched
                // culture stays on the thread.
                CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Adds a workbook built from the single-worksheet template, so the data has one
                // sheet to go into.
                Microsoft.Office.Interop.Excel.Workbook wb = wbs.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)wb.ActiveSheet;
                Microsoft.Office.Interop.Excel.Range rg = ws.Cells;

                ws.Name = m_table.Name;
                // Columns start at 1 to skip the extra column 0, so DataTable column j goes to
                // sheet column j. Row 1 holds the headers, so data row i goes to sheet row i + 2.
                for (j = 1; j < m_dataTable.Columns.Count; j++) {
                    rg[1, j] = m_dataTable.Columns[j].ColumnName;
                }

                DataRow dataRow;
                // For example, with DataTable columns extra, Id and Name, the headers Id and Name
                // land in A1 and B1, and the first data row fills A2 and B2.
                for (i = 0; i < m_dataTable.Rows.Count; i++) {
                    dataRow = m_dataTable.Rows[i];
                    for (j = 1; j < m_dataTable.Columns.Count; j++) {
                        // A byte array is written as the text from its ToString call, not as its
                        // contents.
                        if (dataRow[j].GetType() == typeof(byte[])) {
                            rg[i + 2, j] = dataRow[j].ToString();
                        }
                        else {
                            // Other values are handed to Excel as they are, so numbers and dates
                            // keep their types in the sheet.
                            rg[i + 2, j] = dataRow[j];
                        }
                    }
                }

                // The application is made visible only after all data is written, and it stays
                // open for the user once the references below are released.
                xla.Visible = true;
                Thread.CurrentThread.CurrentCulture = currentCulture;

                Marshal.ReleaseComObject(rg);
                Marshal.ReleaseComObject(ws);
                Marshal.ReleaseComObject(wb);
                Marshal.ReleaseComObject(xla);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Error Launching Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void menuEditCopy_Click(object sender, EventArgs e) {
            // Header text is always included, even when only a single cell is selected.
            gridTable.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            
            // Copy data into clipboard
            DataObject dataObject = gridTable.GetClipboardContent();
            // GetClipboardContent returns null when nothing is selected, in which case the
            // clipboard is left as it was.
            if (dataObject != null) {
                Clipboard.SetDataObject(dataObject);
            }
        }

        private void menuColumnWrapText_Click(object sender, EventArgs e) {
            if (gridTable.SelectedColumns.Count > 0) {
                // One check state is shared by all columns: it flips, and then every selected
                // column takes the new state. With two selected columns and the item unchecked,
                // both start wrapping.
                menuColumnWrapText.Checked = !menuColumnWrapText.Checked;

                foreach (DataGridViewColumn column in gridTable.SelectedColumns) {
                    if (menuColumnWrapText.Checked) {
                        column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }
                    else {
                        column.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
                    }
                }
            }
        }

        /// <summary>
        /// The toolbar is merged into the main window's toolbar only while this form is active and
        /// is taken out again in Deactivate.
        /// </summary>
        private void TableGridForm_Activated(object sender, EventArgs e) {
            // The property editor shows this form's load statistics whenever the form is
            // activated.
            m_mainForm.PropertyEditor.SelectedObject = m_props;

            ToolStripManager.Merge(this.toolStripMain, m_mainForm.MainToolStrip);
        }

        private void TableGridForm_Deactivate(object sender, EventArgs e) {
            ToolStripManager.RevertMerge(m_mainForm.MainToolStrip, this.toolStripMain);
        }

        private void TableGridForm_Load(object sender, EventArgs e) {
            // A fill only starts while no fill has completed.
            if (!m_bLoaded) {
                LoadTableData();
            }
        }

        /// <summary>
        /// Cancelling or a failed save keeps the form open and the adapter alive. Any other path
        /// disposes the adapter, including auto commit mode and a grid with no changes.
        /// </summary>
        private void TableGridForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (!m_bAutoCommit && m_bDirty) {
                DialogResult result = MessageBox.Show("Grid data has changed. Do you want to update the table?", "Update", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel) {
                    e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.Yes) {
                    // The synchronous save makes the result known before the close goes ahead; a
                    // false result cancels it.
                    if (!this.SyncSaveChanges()) {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // Free Resources
            m_adapter.Dispose();
        }

        /// <summary>
        /// Clears the back-references that the constructors set and saves the auto commit mode for
        /// the next form. Both event handlers are detached so the database properties no longer
        /// keep this form alive.
        /// </summary>
        private void TableGridForm_FormClosed(object sender, FormClosedEventArgs e) {
            if (m_tableProps != null) {
                m_tableProps.GridForm = null;
            }
            if (m_indexProps != null) {
                m_indexProps.GridForm = null;
            }
            // Only the in-memory setting is changed here, and CommonBuild reads it when the next
            // form is built.
            Properties.Settings.Default.TableAutoCommitMode = m_bAutoCommit;

            // Detach events
            m_dbProps.Changed -= new DatabasePropertiesChangedEventHandler(dbProps_Changed);
            // A new delegate with the same target and method still removes the earlier
            // subscription, because delegates compare by target and method.
            m_dbProps.Database.Closed -= new EventHandler(Database_Closed);
        }

        /// <summary>
        /// Runs on a worker thread. m_bUpdateRow stays true for the whole fill, so the RowChanged
        /// and RowDeleting handlers ignore every row the adapter adds; without it, auto commit mode
        /// would write each loaded row back to the database.
        /// </summary>
        private void backgroundLoad_DoWork(object sender, DoWorkEventArgs e) {
            // Set before Fill and cleared after it; if Fill throws, RunWorkerCompleted clears it.
            m_bUpdateRow = true;
            // Environment.TickCount counts milliseconds; the difference between the two readings
            // becomes the reported load time.
            m_nTickIni = Environment.TickCount;

            // Passes m_strIndex, which is "" unless IndexName was set, and the AutoUpgradeColumns
            // fill mode. The DataTable therefore gets one more column than m_table: column 0 of
            // the DataTable matches no table column, and DataTable column i matches table column i
            // - 1.
            m_adapter.EnableRowCount = false;
            m_adapter.Fill(m_dataTable, m_strIndex, SqlCeTableAdapterFillMode.AutoUpgradeColumns);

            m_nTickEnd = Environment.TickCount;
            m_bUpdateRow = false;
            // These lines are skipped when Fill throws, and the exception reaches
            // RunWorkerCompleted as e.Error.
            m_bLoaded = true;
        }

        /// <summary>
        /// Runs on the UI thread after the fill, whether it succeeded, failed or was stopped. The
        /// stop flag is reset here so the next load is not cancelled at its first row.
        /// </summary>
        private void backgroundLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            m_mainForm.StatusLabel = "Ready";
            m_mainForm.StatusProgressBar1 = -1;
            m_mainForm.IsBusy = false;
            m_mainForm.AnimateFiller(false);

            // On error the grid stays hidden and no filter is set, but the statistics below are
            // still built from whatever rows the table holds.
            if (e.Error != null) {
                if (e.Error is DbException) {
                    DbExceptionDialog dlg = new DbExceptionDialog(e.Error as DbException);
                    dlg.ShowDialog();
                }
                else {
                    MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else {
                gridTable.Visible = true;

                // Setting the index raises SelectedIndexChanged, which binds the grid through
                // RefreshGrid.
                toolTableFilter.SelectedIndex = 0;
            }

            m_bStop = false;
            m_bUpdateRow = false;
            // Reload is turned back on after every load, failed ones included.
            toolStopLoad.Enabled = false;
            toolReload.Enabled = true;

            // The load time is the difference of two Environment.TickCount readings in
            // milliseconds. For example, 1000 and 1450 give 450 ms.
            m_props = new TableGridProperties(m_nTickEnd - m_nTickIni, m_dataTable.Rows.Count);
            m_mainForm.PropertyEditor.SelectedObject = m_props;

            // On the first load no RefreshGrid call is made here. The grid is bound by setting
            // toolTableFilter.SelectedIndex to 0 above, whose change handler calls RefreshGrid. On
            // a reload the index may already be 0, so no change event fires and the grid must be
            // rebound here.
            if (m_bReloading) {
                RefreshGrid();
                m_bReloading = false;
            }
        }

        /// <summary>
        /// The transaction is begun here but is committed or rolled back only in RunWorkerCompleted
        /// on the UI thread. RejectChangesOnUpdate is turned off, and this is never undone for
        /// m_adapter.
        /// </summary>
        private void backgroundUpdate_DoWork(object sender, DoWorkEventArgs e) {
            // Any exception thrown here, including one from Update, reaches RunWorkerCompleted as
            // e.Error, where the rollback takes place.
            m_transaction = m_dbProps.Database.BeginTransaction();
            m_adapter.RejectChangesOnUpdate = false;
            // Writes every pending insert, update and delete of the whole table in one call.
            m_adapter.Update(m_dataTable);
        }

        /// <summary>
        /// On success the transaction is disposed and the dirty state is cleared. On failure it is
        /// rolled back but not disposed, and the grid keeps its pending changes so the user can
        /// retry.
        /// </summary>
        private void backgroundUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            gridTable.Cursor = Cursors.Default;
            m_mainForm.IsBusy = false;
            m_mainForm.StatusLabel = "Ready";
            
            if (e.Error == null) {
                // The transaction is committed only after the worker has finished without error.
                m_transaction.Commit();
                m_transaction.Dispose();

                // Clearing the dirty flag means closing the form will not prompt again for these
                // changes.
                m_bDirty = false;

                EnableSave(false);
            }
            else {
                m_transaction.Rollback();
                if (e.Error is DbException) {
                    DbExceptionDialog dlg = new DbExceptionDialog(e.Error as DbException);
                    dlg.ShowDialog();
                }
                else {
                    // Errors other than DbException are shown with their message alone.
                    MessageBox.Show(e.Error.Message);
                }
            }
        }

        /// <summary>
        /// Raised for each row during Fill on the worker thread. Setting Cancel ends the load
        /// early, so the DataTable keeps only the rows read so far.
        /// </summary>
        private void m_adapter_RowLoaded(object sender, SqlCeRowLoadedEventArgs e) {
            // A stop request takes effect at the next row loaded, not at once.
            if (m_bStop) {
                e.Cancel = true;
            }
            // The status shows a running row count, for example "Loading... 250".
            m_mainForm.StatusLabel = "Loading... " + e.RowNumber.ToString();
        }

        private void m_adapter_RowUpdated(object sender, SqlCeRowTransferEventArgs e) {
        }

        private void toolSave_Click(object sender, EventArgs e) {
            // Runs the same background save as the navigator's Update button.
            this.SaveChanges();
        }

        /// <summary>
        /// CheckOnClick has already flipped Checked before this runs. Pending changes must be saved
        /// before auto commit can be turned on. If the user declines or the save fails, the button
        /// is unchecked again so it matches m_bAutoCommit.
        /// </summary>
        private void toolAutoCommit_Click(object sender, EventArgs e) {
            if (toolAutoCommit.Checked) {
                if (m_bDirty) {
                    DialogResult result = MessageBox.Show("Grid data must be updated before switching to auto commit mode. Update?", "Update Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No) {
                        m_bAutoCommit = false;
                        toolAutoCommit.Checked = false;
                        return;
                    }
                    else {
                        // The mode is switched on before the synchronous save and turned off again
                        // if that save fails.
                        m_bAutoCommit = true;
                        if (!this.SyncSaveChanges()) {
                            m_bAutoCommit = false;
                            toolAutoCommit.Checked = false;
                        }
                    }
                }
                else {
                    m_bAutoCommit = true;
                }
            }
            else {
                // Turning the mode off needs no save; later edits simply accumulate until saved.
                m_bAutoCommit = false;
            }
        }

        private void toolExportToXML_Click(object sender, EventArgs e) {
            ExportToXML();
        }

        private void toolStopLoad_Click(object sender, EventArgs e) {
            // The button is disabled at once, so a stop can be requested only once per load.
            m_bStop = true;
            toolStopLoad.Enabled = false;
        }

        private void menuToolExportToXML_Click(object sender, EventArgs e) {
            ExportToXML();
        }

        private void toolReload_Click(object sender, EventArgs e) {
            // The flag makes the load completion handler rebind the grid to the new DataTable.
            // Until then the grid still shows the old one.
            m_bReloading = true;
            toolReload.Enabled = false;
            this.LoadTableData();
        }

        private void toolTableUpdate_Click(object sender, EventArgs e) {
            SaveChanges();
        }

        /// <summary>
        /// Undo works on the current row only. Afterwards every row is scanned. When no pending
        /// change is left, the dirty state is cleared and the filter goes back to "All Rows",
        /// because the change-state views would now be empty.
        /// </summary>
        private void toolTableUndo_Click(object sender, EventArgs e) {
            // Undo applies to the grid's current row.
            DataGridViewRow row = gridTable.CurrentRow;

            DataRowView view = row.DataBoundItem as DataRowView;
            if (view != null) {
                int nModified = 0;

                // The flag is set before RejectChanges so that RowChanged ignores the reverted
                // row.
                m_bUndoing = true;
                // RejectChanges removes a row that was added and restores the original values of a
                // modified or deleted one.
                view.Row.RejectChanges();

                this.toolTableUndo.Enabled = false;

                // For example, with three edited rows, undoing one leaves nModified at 2, so the
                // form stays dirty.
                foreach (DataRow dataRow in m_dataTable.Rows) {
                    if (dataRow.RowState != DataRowState.Unchanged) {
                        nModified++;
                    }
                }
                if (nModified == 0) {
                    EnableSave(false);
                    m_bDirty = false;
                    // Setting the index rebinds the grid only when it actually changes from
                    // another value.
                    toolTableFilter.SelectedIndex = 0;
                }

                m_bUndoing = false;
            }
        }

        private void toolTableFilter_SelectedIndexChanged(object sender, EventArgs e) {
            // Every change builds a new view and a new filter manager, so the column filters are
            // dropped.
            this.RefreshGrid();
        }

        private void menuGridSetNULL_Click(object sender, EventArgs e) {
            // These setters act only when exactly one cell is selected, which is the selection a
            // right click on a cell creates.
            if (gridTable.SelectedCells.Count == 1) {
                DataGridViewCell cell = gridTable.SelectedCells[0];
                cell.Value = null;
            }
        }

        private void menuGridSetNow_Click(object sender, EventArgs e) {
            if (gridTable.SelectedCells.Count == 1) {
                DataGridViewCell cell = gridTable.SelectedCells[0];
                // Stores the local time at the moment of the click.
                cell.Value = DateTime.Now;
            }
        }

        private void menuGridSetGUID_Click(object sender, EventArgs e) {
            if (gridTable.SelectedCells.Count == 1) {
                DataGridViewCell cell = gridTable.SelectedCells[0];
                // Stores a newly generated GUID on each click.
                cell.Value = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Value.ToString fails on a null cell value. A DBNull value shows as empty text.
        /// </summary>
        private void menuGridEditText_Click(object sender, EventArgs e) {
            if (gridTable.SelectedCells.Count == 1) {
                DataGridViewCell cell = gridTable.SelectedCells[0];

                // The dialog is labelled with the grid column's name.
                EditValueDialog dlg = new EditValueDialog(gridTable.Columns[cell.ColumnIndex].Name);
                dlg.ValueText = cell.Value.ToString();
                if (dlg.ShowDialog() == DialogResult.OK) {
                    // The edited text is written back as a string.
                    cell.Value = dlg.ValueText;
                }
            }
        }

        /// <summary>
        /// The whole file is read into one buffer, and its length is cast to int for Read. The
        /// bytes are stored in the data row that the selected grid row is bound to.
        /// </summary>
        private void menuGridImportFromFile_Click(object sender, EventArgs e) {
            if (importFileDlg.ShowDialog() == DialogResult.OK) {
                try {
                    Stream input = importFileDlg.OpenFile();

                    long lCount = input.Length;
                    // The buffer matches the file size; a 2048-byte file gets a 2048-byte buffer.
                    byte[] buffer = new byte[lCount];
                    // An empty file reads 0 bytes, so the cell is left unchanged.
                    if (input.Read(buffer, 0, (int)lCount) > 0) {
                        // The menu enables this item only when exactly one binary cell is
                        // selected, so the first selected cell is the target. Its grid column
                        // index is used directly as the DataTable column index.
                        DataGridViewCell cell = gridTable.SelectedCells[0];

                        ((DataRowView)gridTable.Rows[cell.RowIndex].DataBoundItem).Row[cell.ColumnIndex] = buffer;
                    }
                    input.Close();
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void menuGridExportToFile_Click(object sender, EventArgs e) {
            if (exportFileDlg.ShowDialog() == DialogResult.OK) {
                // The target is the same single selected cell that menuGrid_Opening checked.
                DataGridViewCell cell = gridTable.SelectedCells[0];
                try {
                    // The stream comes from the save dialog's chosen file.
                    Stream output = exportFileDlg.OpenFile();
                    // Reads the bound data row, as import writes it. A cell that holds no byte
                    // array produces an empty file.
                    byte[] buffer = ((DataRowView)gridTable.Rows[cell.RowIndex].DataBoundItem).Row[cell.ColumnIndex] as byte[];
                    if (buffer != null) {
                        output.Write(buffer, 0, buffer.Length);
                        
                    }
                    output.Close();
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Grid column index i maps to m_table column i - 1. Column 0 and any index outside the
        /// table leave the type-specific items as they were, except the file import and export
        /// items.
        /// </summary>
        private void menuGrid_Opening(object sender, CancelEventArgs e) {
            if (gridTable.SelectedCells.Count == 1) {
                int index = gridTable.SelectedCells[0].ColumnIndex;
                bool blob = false;
                // For a four-column table, grid indexes 1 to 4 are valid; index 0 is the hidden
                // extra column.
                if (index > 0 && index <= m_table.Columns.Count) {
                    OleDbType type = m_table.Columns[index - 1].Type.OleDbType;
                    if (type == OleDbType.Binary) {
                        blob = true;
                    }
                    // Text editing is offered only for WChar columns, the Now item only for
                    // DBTimeStamp columns, and the GUID item only for Guid columns.
                    menuGridEditText.Enabled = type == OleDbType.WChar;
                    menuGridSetNow.Enabled = type == OleDbType.DBTimeStamp;
                    menuGridSetGUID.Enabled = type == OleDbType.Guid;
                }
                menuGridImportFromFile.Enabled = blob;
                menuGridExportToFile.Enabled = blob;

                // Setting NULL is offered for any single selected cell, whatever its type.
                menuGridSetNULL.Enabled = true;
            }
            else {
                menuGridImportFromFile.Enabled = false;
                menuGridExportToFile.Enabled = false;
                menuGridSetGUID.Enabled = false;
                menuGridSetNow.Enabled = false;
                menuGridSetNULL.Enabled = false;
            }

        }

        private void menuFilterFree_Click(object sender, EventArgs e) {
            // Tag holds the args of the header click that opened this menu; their ColumnIndex
            // names the column to filter.
            DataGridViewCellMouseEventArgs cell = menuFilter.Tag as DataGridViewCellMouseEventArgs;

            // Assigning a filter replaces any filter already set on that column before the popup
            // opens.
            m_filterManager[cell.ColumnIndex] = new DgvFilterPopup.DgvTextBoxColumnFilter();
            m_filterManager.ShowPopup(cell.ColumnIndex);
        }

        private void menuFilterSelection_Click(object sender, EventArgs e) {
            DataGridViewCellMouseEventArgs cell = menuFilter.Tag as DataGridViewCellMouseEventArgs;

            m_filterManager[cell.ColumnIndex] = new DgvFilterPopup.DgvComboBoxColumnFilter();
            m_filterManager.ShowPopup(cell.ColumnIndex);

        }

        private void menuFilterRange_Click(object sender, EventArgs e) {
            DataGridViewCellMouseEventArgs cell = menuFilter.Tag as DataGridViewCellMouseEventArgs;

            // Only DateTime and numeric columns enable this item, so every type other than
            // DateTime that reaches this line is numeric.
            Type type = m_dataTable.Columns[cell.ColumnIndex].DataType;
            if (type == typeof(DateTime)) {
                m_filterManager[cell.ColumnIndex] = new DgvFilterPopup.DgvDateRangeColumnFilter();
            }
            else {
                m_filterManager[cell.ColumnIndex] = new DgvFilterPopup.DgvNumRangeColumnFilter();
            }
            m_filterManager.ShowPopup(cell.ColumnIndex);
        }

        private void menuFilterMonthAndYear_Click(object sender, EventArgs e)
        {
            DataGridViewCellMouseEventArgs cell = menuFilter.Tag as DataGridViewCellMouseEventArgs;

            m_filterManager[cell.ColumnIndex] = new DgvFilterPopup.DgvMonthYearColumnFilter();
            m_filterManager.ShowPopup(cell.ColumnIndex);
        }

        private void menuFilterClear_Click(object sender, EventArgs e) {
            DataGridViewCellMouseEventArgs cell = menuFilter.Tag as DataGridViewCellMouseEventArgs;

            // Deactivates only the filter on the clicked column; the other columns' filters stay
            // in place.
            m_filterManager.ActivateFilter(false, cell.ColumnIndex);
        }

        private void menuFilterClearAll_Click(object sender, EventArgs e) {
            // Deactivates the filters on all columns while keeping the same manager.
            m_filterManager.ActivateAllFilters(false);
        }
    }
}
