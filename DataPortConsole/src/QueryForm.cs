/*
 * Gives one docked window for writing SQL against an open database, running it, and showing,
 * editing and exporting the result. One statement is prepared into m_cmd on the UI thread, where
 * parameter values can be asked for, and is then run on backgrounLoad. That worker leaves
 * m_rowset, m_builder and m_dataTable behind, and the completion handler binds them to the grid,
 * builds the message log and disposes the rowset and command. Text holding several statements is
 * split at semicolons and run or validated one statement at a time on backgroundExec or
 * backgroundValid, and the log is streamed to the Messages tab. Grid edits are written back row by
 * row through the builder's statements. The main form's IsBusy flag is shared by every query
 * window, so only one background job runs at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;

using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Types;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Gui;

namespace DataPortConsole
{
    public class QueryForm : ConsoleDockContent
    {
        /// <summary>
        /// Holds the path used for saving and for the captions. The default text doubles as the
        /// "never saved" marker, so it must stay equal to the literal tested in SaveSqlFile.
        /// </summary>
        private string m_strFileName = "Query1.sql";
        /// <summary>
        /// The main window that owns the shared busy flag, the status label and the filler
        /// animation. Every background job sets these when it starts and resets them in its
        /// completion handler.
        /// </summary>
        private ConsoleForm m_mainForm;
        /// <summary>
        /// Supplies the display name and shortcut used in the captions. dbProps_Changed replaces
        /// it, and FormClosed unsubscribes through it, so it must still be the object that was
        /// subscribed to.
        /// </summary>
        DataPortConsole.Database.Properties.DatabaseProperties m_dbProps;
        /// <summary>
        /// Its cached table list feeds the autocomplete list and is kept in step by CheckDDL, and
        /// its Version picks double-quote or bracket quoting.
        /// </summary>
        private SqlCeDatabase m_db;
        /// <summary>
        /// The single-statement command. RunQuery or CheckCommandSyntax creates it on the UI
        /// thread, backgrounLoad_DoWork executes it, and it is disposed either on a failed prepare
        /// or at the end of the load's completion handler.
        /// </summary>
        private SqlCeCmd2 m_cmd;
        /// <summary>
        /// Rowset from the last load. It is created on the worker thread and disposed both at the
        /// start of the next load and at the end of the completion handler.
        /// </summary>
        private SqlCeRowset m_rowset;
        /// <summary>
        /// Its only job here is to give the command builder the select text to derive insert,
        /// update and delete statements from.
        /// </summary>
        private SqlCeDataAdapter m_adapter;
        /// <summary>
        /// Builder for the current result. UpdateGridData takes its statements, and the completion
        /// handler lists them in the message log or makes the grid read-only when it cannot produce
        /// them.
        /// </summary>
        private SqlCeCommandBuilder m_builder;
        /// <summary>
        /// Result of the last load. The grid, the row-state filter views, both export paths and the
        /// undo scan all read this same table.
        /// </summary>
        private DataTable m_dataTable;
        /// <summary>
        /// Text that was last run or checked, taken from the selection or from the whole editor.
        /// The drop and create checks read it again after the load ends.
        /// </summary>
        private string m_strSql;
        /// <summary>
        /// Set by every editor change and cleared after a load, save or new file. The close prompt
        /// and NewSqlFile ask about saving only while it is true.
        /// </summary>
        private bool m_bDirtySQL;
        /// <summary>
        /// True while the grid holds edits that have not been written back. It is cleared only by a
        /// fully successful UpdateGridData or by an undo that leaves no changed row.
        /// </summary>
        private bool m_bDirtyData;
        /// <summary>
        /// Written by the stop button on the UI thread and read on the loading thread through the
        /// RowLoaded handler. The completion handlers reset it to false.
        /// </summary>
        private bool m_bStop;
        /// <summary>
        /// Blocks the row change handlers while RejectChanges runs, so rolling a row back does not
        /// count as a new edit.
        /// </summary>
        private bool m_bUndoing;
        /// <summary>
        /// Environment.TickCount values in milliseconds. backgrounLoad_DoWork writes the three
        /// marks, and the completion handler turns their differences into TimeSpans.
        /// </summary>
        private int m_nTime0;
        private int m_nTime1;
        private int m_nTime2;

        /// <summary>
        /// A new manager is made for the grid after each load that returns columns, and the filter
        /// menu handlers index it by column. It stays null until the first such load.
        /// </summary>
        private ConsoleFilterManager m_filterManager;

        /// <summary>
        /// The pattern matches anywhere in the text and ignores case. Since \s* also allows no
        /// whitespace, "droptable" matches too.
        /// </summary>
        private Regex m_rxDropTable = new Regex(@"drop[\s]*table[\s]*", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        /// <summary>
        /// Only a match is tested for this pattern. It is never split, because the new table's name
        /// comes from the fresh table list instead.
        /// </summary>
        private Regex m_rxCreateTable = new Regex(@"create[\s]*table[\s]*", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        #region Encabezados y dictaminadores auxiliares
        
        // Encabezados
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip menuTab;
        private ToolStripMenuItem menuTabClose;
        private ToolStripMenuItem menuTabCloseAllButThis;
        /// <summary>
        /// Hidden toolbar whose buttons carry MergeIndex values. Its buttons appear only after
        /// QueryForm_Activated merges them into the main window's toolbar.
        /// </summary>
        private ToolStrip toolStripMain;
        private ToolStripButton toolRunQuery;
        private SplitContainer splitQuery;
        private TabControl tabQueryResult;
        private TabPage tabPageGrid;
        private TabPage tabPageMessages;
        private ImageList imlTab;
        /// <summary>
        /// Editable result grid. It is read-only unless the command builder can produce statements
        /// for the current result.
        /// </summary>
        private DataPortConsole.Controls.DataGridViewEx gridQuery;
        /// <summary>
        /// Hidden menu set as MainMenuStrip. Its items use MergeAction values so that they join the
        /// host window's menus instead of showing here.
        /// </summary>
        private MenuStrip mainMenu;
        private ToolStripMenuItem menuTools;
        private ToolStripMenuItem menuQueryExecute;
        private ToolStripMenuItem menuFormat;
        private ToolStripMenuItem menuFormatFonts;
        private FontDialog fontDialog;
        private ToolStripMenuItem menuFile;
        private ToolStripMenuItem menuFileSave;
        private ToolStripMenuItem menuFileOpen;
        private ToolStripMenuItem menuFileSaveAs;
        private TextBox txtMsg;

        #region Disenador de componentes
        /// <summary> 
        /// Variable del diseñador requerida.
        /// </summary>
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuTabExportTo;
        private ToolStripMenuItem menuTabExportToExcel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolExportToExcel;
        private ToolStripMenuItem menuEdit;
        private ToolStripMenuItem menuEditUndo;
        private ToolStripMenuItem menuEditRedo;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem menuEditCut;
        private ToolStripMenuItem menuEditCopy;
        private ToolStripMenuItem menuEditPaste;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolEditCut;
        private ToolStripButton toolEditCopy;
        private ToolStripButton toolEditPaste;
        private ToolStripButton toolEditUndo;
        private ToolStripButton toolEditRedo;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// Worker for the single-statement path. It has no progress reporting, so its only feedback
        /// is the status text set from RowLoaded.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgrounLoad;
        private ToolStripMenuItem menuTabExportToXML;
        private ToolStripButton toolExportToXML;
        private SaveFileDialog saveFileDlg;
        private OpenFileDialog openFileDlg;
        private ToolStripButton toolNew;
        private ToolStripButton toolSave;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripButton toolOpen;
        /// <summary>
        /// Enabled only while a job runs. Pressing it sets m_bStop, and only a row load reacts to
        /// that flag.
        /// </summary>
        private ToolStripButton toolStopQuery;
        private ToolStripSeparator toolStripMenuItem5;
        /// <summary>
        /// Sits between the grid and either m_dataTable or a row-state DataView. The navigator
        /// drives add and delete through it.
        /// </summary>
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
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolQueryUpdate;
        private ToolStripButton toolQueryUndo;
        private ToolStripLabel toolQueryFilterLabel;
        /// <summary>
        /// Row-state filter combo. Its item order is the index contract used by
        /// toolQueryFilter_SelectedIndexChanged.
        /// </summary>
        private ToolStripComboBox toolQueryFilter;
        private ToolStripButton toolCheckQuery;
        private ToolStripSeparator toolStripMenuItem6;
        /// <summary>
        /// Runs a batch of statements and sends the log so far to the Messages tab after each one.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundExec;
        /// <summary>
        /// Validates a batch without running it and reports progress the same way as
        /// backgroundExec.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundValid;
        private TabPage tabOleDbSchema;
        private DataGridView gridOleDbSchema;
        private TabPage tabNetSchema;
        private DataGridView gridNetSchema;
        private ContextMenuStrip menuGrid;
        private ToolStripMenuItem menuGridCopy;
        private ContextMenuStrip menuEditContext;
        private ToolStripMenuItem menuEditCtxUndo;
        private ToolStripMenuItem menuEditCtxRedo;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem menuEditCtxCut;
        private ToolStripMenuItem menuEditCtxCopy;
        private ToolStripMenuItem menuEditCtxPaste;
        /// <summary>
        /// SQL editor. Its TextChanged handler drives m_bDirtySQL, and its selection decides how
        /// much text is run or checked.
        /// </summary>
        private ScintillaNet.Scintilla textSql; 
        private ToolStripMenuItem menuEditFind;
        private ToolStripMenuItem menuFilePrint;
        private ToolStripMenuItem menuFilePageSetup;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem menuFormatFontsEditor;
        private ToolStripMenuItem menuFormatFontsGrids;
        /// <summary>
        /// Filter menu for column headers. Its Tag carries the mouse arguments of the header click
        /// that opened it.
        /// </summary>
        private ContextMenuStrip menuFilter;
        private ToolStripMenuItem menuFilterFree;
        private ToolStripMenuItem menuFilterSelection;
        private ToolStripMenuItem menuFilterRange;
        private ToolStripMenuItem menuFilterMonthAndYear;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem menuFilterClear;
        private ToolStripMenuItem menuFilterClearAll;
       #endregion
        #endregion

        /// <summary>
        /// Signature used with BeginInvoke to run DatabaseClosed on the UI thread.
        /// </summary>
        private delegate void DatabaseClosedDelegate();

        #region Inicializadores y funciones de soporte

        /// <summary>
        /// The database must be assigned before InitializeTextBox, which reads its tables. The
        /// handler is called once at the end to set the first captions.
        /// </summary>
        public QueryForm(ConsoleForm mainForm, DataPortConsole.Database.Properties.DatabaseProperties dbProps)
        {
            // Creates every control and wires the designer handlers. All the lines below touch
            // controls created here.
            this.InitializeComponent();

            // The dock tab's right-click menu is menuTab, which offers close and export.
            this.TabPageContextMenuStrip = this.menuTab;

            this.m_mainForm = mainForm;
            this.m_db = dbProps.Database;
            this.m_dbProps = dbProps;

            this.InitializeTextBox();

            // Only the drag handlers are attached here. The editor's FileDrop handler is wired in
            // InitializeComponent.
            this.textSql.AllowDrop = true;
            this.textSql.DragDrop += new DragEventHandler(textSql_DragDrop);
            this.textSql.DragEnter += new DragEventHandler(textSql_DragEnter);
            this.textSql.DragOver += new DragEventHandler(textSql_DragOver);

            // Fonts and splitter position come from the same settings that the font menus and the
            // splitter handler write, so each new window opens the way the last one was left.
            this.textSql.Font = DataPortConsole.Properties.Settings.Default.SqlEditorFont;
            this.gridQuery.DefaultCellStyle.Font = DataPortConsole.Properties.Settings.Default.GridFont;
            this.gridQuery.ColumnHeadersDefaultCellStyle.Font = DataPortConsole.Properties.Settings.Default.GridFont;
            this.splitQuery.SplitterDistance = DataPortConsole.Properties.Settings.Default.QueryFormSplitDistance;

            // Both subscriptions are removed in QueryForm_FormClosed.
            dbProps.Changed += new Database.Properties.DatabasePropertiesChangedEventHandler(dbProps_Changed);
            dbProps.Database.Closed += new EventHandler(Database_Closed);

            this.dbProps_Changed(dbProps);
        }

        /// <summary>
        /// Called after a statement that returns no columns has run. If the SQL contains "drop
        /// table", the text after the first match is taken as the table name. That table is removed
        /// from the cached m_db.Tables only when the fresh name list no longer has it, so a failed
        /// or partial drop leaves the cache alone. Returns true only when a table was removed.
        /// </summary>
        bool CheckDropTable(string[] tables)
        {
            // The match only decides whether the statement is a drop at all. The table name is
            // taken from the Split below.
            Match ms = m_rxDropTable.Match(m_strSql);

            if (ms.Success == true)
            {
                // Split cuts at every match, so regs[1] is everything after the first "drop
                // table". For example, "DROP TABLE \"Orders\";\r\n" gives regs[1] =
                // "\"Orders\";\r\n", and the trim turns it into "Orders".
                string[] regs = m_rxDropTable.Split(m_strSql);
                // Quotes, semicolons, line breaks and spaces are trimmed only from the ends of the
                // piece. Any text that follows the name stays in the name, and then no cached
                // table will match it.
                char[] trimChars = { '"', '\r', '\n', ';', ' ' };
                // Stays -1 when the trimmed name is missing from the fresh list, which means the
                // drop took effect in the database.
                int idxTable = -1;
                string table = regs[1].Trim(trimChars);

                // A null name list counts as "not found". The cached table is then dropped if it
                // exists.
                for (int i = 0; tables != null && i < tables.Length; i++)
                {
                    // The first entry equal to the name ends the search, since one match is enough
                    // to keep the cached table.
                    if (tables[i].Equals(table, StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        idxTable = i;
                        break;
                    }
                }

                // The name is compared without regard to case against the fresh list, but it is
                // looked up in m_db.Tables by its exact trimmed text.
                if (idxTable == -1 && m_db.Tables.Contains(table) == true)
                {
                    // OnDropped is called while the table is still in m_db.Tables, and only then
                    // is it removed.
                    Dallerex.Data.DbTable tbl = m_db.Tables[table];
                    tbl.OnDropped();
                    m_db.Tables.Remove(tbl);
                    return true;
                }
            }

            // Reached when no drop statement was found or the cache did not change. CheckDDL then
            // moves on to the create check.
            return false;
        }

        /// <summary>
        /// If the SQL contains "create table", the first name in the fresh list that is not yet in
        /// m_db.Tables is announced through OnNewTable. The name is never parsed out of the SQL.
        /// The method stops after one table, so a statement that adds two tables announces only one
        /// of them.
        /// </summary>
        bool CheckCreateTable(string[] tables)
        {
            // Only a match of the pattern is tested, so any statement containing "create table"
            // starts the scan.
            Match ms = m_rxCreateTable.Match(m_strSql);

            if (ms.Success == true)
            {
                // The fresh list is walked in its own order, and that order decides which new
                // table is announced when several are missing from the cache.
                for (int i = 0; i < tables.Length; i++)
                {
                    // -1 means the database has this table but the cache does not, which is how a
                    // newly created table is recognised.
                    int idxTable = m_db.Tables.IndexOf(tables[i]);
                    if (idxTable == -1)
                    {
                        // The cache is told about the table through OnNewTable, using the name
                        // exactly as the database lists it.
                        m_db.OnNewTable(tables[i]);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Drop is checked first. A create check runs only when no cached table was dropped and the
        /// name list is not null, because CheckCreateTable indexes into the list without a null
        /// check.
        /// </summary>
        void CheckDDL()
        {
            // A fresh name list is read from the database after every column-less statement. Both
            // checks compare the cache against it.
            string[] tables = m_db.GetTableNames();

            // A successful drop ends the method, so one statement updates the cache at most once.
            if (CheckDropTable(tables) == true)
                return;

            if (tables != null)
                CheckCreateTable(tables);
        }

        /// <summary>
        /// The save button and the row-state filter are switched on and off together, since both
        /// only matter while edits are pending.
        /// </summary>
        void EnableSave(bool bEnable)
        {
            this.toolQueryUpdate.Enabled = bEnable;
            this.toolQueryFilter.Enabled = bEnable;
        }

        /// <summary>
        /// Covers both formats on both the tab menu and the toolbar, four controls in all.
        /// </summary>
        void EnableExportMenus(bool bEnable)
        {
            this.menuTabExportToExcel.Enabled = bEnable;
            this.toolExportToExcel.Enabled = bEnable;
            this.menuTabExportToXML.Enabled = bEnable;
            this.toolExportToXML.Enabled = bEnable;
        }

        /// <summary>
        /// Sends every pending grid change to the database, one row at a time, using the statements
        /// the command builder generated for the current query. Each row is accepted as soon as its
        /// statement runs. If any statement fails, the rows already sent stay accepted, the failing
        /// row and the rows after it keep their state, and the save button and the dirty flag are
        /// left as they were.
        /// </summary>
        void UpdateGridData()
        {
            try
            {
                // The rows are copied into an ArrayList first, because AcceptChanges on a Deleted
                // row removes it from Rows and would break a loop over the live collection.
                foreach (DataRow row in new System.Collections.ArrayList(this.m_dataTable.Rows))
                {
                    // Unchanged and Detached rows fall through the switch and are left alone.
                    switch (row.RowState)
                    {
                        case DataRowState.Added:
                            // Added rows need only current values. The insert parameters are
                            // filled by ExecuteCommand.
                            this.ExecuteCommand(this.m_builder.GetInsertCommand() as SqlCeCommand, row);
                            row.AcceptChanges();
                            break;

                        case DataRowState.Modified:
                            // The update statement uses the builder's conflict option
                            // (OverwriteChanges, set in backgrounLoad_DoWork). ExecuteCommand
                            // reads each parameter in its SourceVersion, so the key columns come
                            // from the Original values.
                            this.ExecuteCommand(this.m_builder.GetUpdateCommand() as SqlCeCommand, row);
                            row.AcceptChanges();
                            break;

                        case DataRowState.Deleted:
                            // A deleted row has only Original values, and ExecuteCommand reads
                            // those through param.SourceVersion.
                            this.ExecuteCommand(this.m_builder.GetDeleteCommand() as SqlCeCommand, row);
                            row.AcceptChanges();
                            break;
                    }
                }
                // This is reached only when every row succeeded, so the save button stays enabled
                // after a failure and the user can retry.
                this.EnableSave(false);
                this.m_bDirtyData = false;
            }
            catch (Dallerex.Data.DbException ex)
            {
                DbExceptionDialog dlg = new DbExceptionDialog(ex);
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                // Any other failure, such as the builder being unable to produce a statement, is
                // shown as a plain message box.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void ExportToXML()
        {
            // The save dialog is shared with SaveSqlFileAs, so extension, filter and title are set
            // again on each use.
            this.saveFileDlg.DefaultExt = "xml";
            this.saveFileDlg.Filter = "XML Files|*.xml";
            // The name is cleared so that the last .sql file name is not offered as the XML
            // target.
            this.saveFileDlg.FileName = "";
            this.saveFileDlg.Title = "Save Table Data as XML";
            if (this.saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Writes the whole table under its name "Query", which BuildDataTable gave it.
                    this.m_dataTable.WriteXml(this.saveFileDlg.FileName);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Sends the column names and the rows to a new Excel workbook, then makes Excel visible
        /// and hands it to the user. The thread culture is switched to en-US while the cells are
        /// filled and restored once the loop ends.
        /// </summary>
        void ExportToXLS()
        {
            try
            {
                // Starts a new Excel instance through COM interop. A failure here, for example
                // when Excel is not installed, lands in the catch below.
                Microsoft.Office.Interop.Excel.Application xlsApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbooks workbooks = xlsApp.Workbooks;

                //NOTE: To convert numbers and dates correctly, set thread culture to English-US (the most permissive for convertions)
                System.Globalization.CultureInfo origCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                // Opens a workbook with a single worksheet, which becomes the active sheet used
                // below.
                Microsoft.Office.Interop.Excel.Workbook workbook = workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.ActiveSheet;
                Microsoft.Office.Interop.Excel.Range excelcells = worksheet.Cells;

                worksheet.Name = "Query";

                //nombres de columnas
                for (int col = 0; col < this.m_dataTable.Columns.Count; col++)
                    excelcells[1, col + 1] = this.m_dataTable.Columns[col].ColumnName;

                //datos
                for (int row = 0; row < this.m_dataTable.Rows.Count; row++)
                {
                    // Data row n goes to sheet row n + 2. For example, table row 0 lands in row 2,
                    // just under the headers.
                    DataRow data = this.m_dataTable.Rows[row];
                    for (int col = 0; col < this.m_dataTable.Columns.Count; col++)
                    {
                        //correccion para evitar errores al pasar byte[] a Excel
                        if (data[col].GetType() == typeof(byte[]))
                            excelcells[row + 2, col + 1] = data[col].ToString();
                        else
                            excelcells[row + 2, col + 1] = data[col];
                    }
                }

                // The new instance is shown only after all cells are filled.
                xlsApp.Visible = true;
                System.Threading.Thread.CurrentThread.CurrentCulture = origCulture;  //restauramos el culture original
                // The COM references are released after Excel has been made visible, so the
                // workbook stays open for the user.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excelcells);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsApp);
            }
            catch (Exception e)
            {
                // Any failure, from starting Excel to filling a cell, is shown under one title.
                MessageBox.Show(e.Message, "Error Launching Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cancel keeps the current text. Yes saves first, and if the save dialog is dismissed the
        /// text is cleared anyway.
        /// </summary>
        void NewSqlFile()
        {
            // A clean editor is cleared with no prompt.
            if (this.m_bDirtySQL == true)
            {
                // The prompt offers Yes, No and Cancel. No clears the text without saving.
                DialogResult res = MessageBox.Show("SQL query text has changed. Do you want to save it?", "Save File", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
                if (res == DialogResult.Cancel)
                    return;
                else if (res == DialogResult.Yes)
                    this.SaveSqlFile();
            }

            // Setting Text raises TextChanged, which marks the text dirty, so the flag is cleared
            // after it.
            this.textSql.Text = "";
            this.m_bDirtySQL = false;
        }

        void OpenSqlFile()
        {
            // Nothing changes when the dialog is cancelled.
            if (this.openFileDlg.ShowDialog() == DialogResult.OK)
            {
                // The whole file is read into the editor, replacing the current text without
                // asking about unsaved changes.
                System.IO.StreamReader sr = new System.IO.StreamReader(openFileDlg.FileName);
                this.textSql.Text = sr.ReadToEnd();
                sr.Close();
                // The opened path becomes the save target, so a later Save writes back to it
                // without a dialog.
                this.m_strFileName = openFileDlg.FileName;
                this.SetWindowCaptions();
                // Cleared after the text is set, because setting it fired TextChanged.
                this.m_bDirtySQL = false;
            }
        }

        /// <summary>
        /// The writer is opened outside the try, so an error opening the file is not caught here.
        /// Only errors while writing are shown, and the dirty flag stays set after a failed write.
        /// </summary>
        void SaveSqlText()
        {
            // The writer replaces any existing content of the file instead of appending to it.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(this.m_strFileName);
            try
            {
                // The flag is cleared only once Write has returned without an error.
                sw.Write(this.textSql.Text);
                this.m_bDirtySQL = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing the writer flushes the text, so the file is complete only after this
                // line.
                sw.Close();
            }
        }

        /// <summary>
        /// Save As also starts from SaveSqlFile when the query has never been saved.
        /// </summary>
        void SaveSqlFileAs()
        {
            this.saveFileDlg.DefaultExt = "sql";
            this.saveFileDlg.Filter = "SQL files|*.sql|All files|*.*";
            // The current name is offered, which for an unsaved query is the default name.
            this.saveFileDlg.FileName = this.m_strFileName;
            this.saveFileDlg.Title = "Save SQL File";
            if (this.saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                // The field is updated before SaveSqlText runs, because that method writes to
                // m_strFileName.
                this.m_strFileName = this.saveFileDlg.FileName;
                this.SaveSqlText();
                // The captions are refreshed only after a confirmed dialog, so a cancel keeps the
                // old name everywhere.
                this.SetWindowCaptions();
            }
        }

        /// <summary>
        /// The default file name means the query has never been saved. Save As is used so that a
        /// file named Query1.sql is never written into the working folder unasked.
        /// </summary>
        void SaveSqlFile()
        {
            // The exact default literal is compared, so a file chosen elsewhere that has the same
            // bare name also goes through Save As.
            if (this.m_strFileName == "Query1.sql")
            {
                this.SaveSqlFileAs();
                return;
            }
            // A query with a real path is saved in place, with no dialog.
            this.SaveSqlText();
        }

        /// <summary>
        /// Fills the autocomplete list with every table name known when the form opens. Tables
        /// created later are not added.
        /// </summary>
        void InitializeTextBox()
        {
            Font fontBold = new Font("Courier New", 10, FontStyle.Bold);

            StringBuilder sb = new StringBuilder();
            // The separator must be the same ',' that is appended between names below, or the list
            // would split wrongly.
            this.textSql.AutoComplete.ListSeparator = ',';
            // Tables are listed in the cache's order, and a leading comma is added only from the
            // second table on.
            for (int i = 0; i < this.m_db.Tables.Count; i++)
            {
                Dallerex.Data.DbTable table = this.m_db.Tables[i];
                if (i > 0)
                    sb.Append(",");

                // Version20 databases quote names with double quotes, and other versions use
                // square brackets. For tables A and B this gives "A","B" or [A],[B], split by the
                // ',' ListSeparator set above.
                if(this.m_db.Version == Dallerex.Data.DbVersion.Version20)
                    sb.Append("\"");
                else
                    sb.Append("[");

                sb.Append(table.Name);

                if (this.m_db.Version == Dallerex.Data.DbVersion.Version20)
                    sb.Append("\"");
                else
                    sb.Append("]");
            }
            // Matching ignores case, so typing "ord" still offers a table named Orders.
            this.textSql.AutoComplete.IsCaseSensitive = false;
            // The list is set once. The ListString assigned in InitializeComponent is replaced
            // here.
            this.textSql.AutoComplete.ListString = sb.ToString();

        }

        /// <summary>
        /// Setting the text also selects it all and clears the dirty flag, because the change event
        /// just marked it dirty.
        /// </summary>
        public string EditorText
        {
            // Returns the whole editor text, not the selection.
            get { return this.textSql.Text; }
            set
            {
                // Lets other code load SQL into the window without it counting as an unsaved edit.
                this.textSql.Text = value;
                this.textSql.Selection.SelectAll();
                this.m_bDirtySQL = false;
            }
        }

        /// <summary>
        /// 0 for text with no commands. Callers use "&gt; 1" to choose between the background batch
        /// path and the single-statement path.
        /// </summary>
        int CountCommands(string strSql)
        {
            // Uses the same splitting rules as the batch workers, so the count matches the number
            // of statements they would run.
            string[] commands = this.SplitCommands(strSql);
            if (commands == null)
                return 0;
            return commands.Length;
        }

        /// <summary>
        /// Splits a batch at semicolons that are outside single quotes. Each quote toggles the
        /// "inside a literal" state, so a doubled quote ('') inside a literal toggles twice and the
        /// state is unchanged. Pieces are trimmed, and empty pieces are dropped.
        /// </summary>
        string[] SplitCommands(string strSql)
        {
            // Example: "select 1; insert into t values('a;b');;  " gives two commands, "select 1"
            // and "insert into t values('a;b')".
            List<string> commands = new List<string>();
            // Index where the current piece begins. It moves past each semicolon that ends a
            // statement.
            int start = 0;
            // True while the scan is inside a single-quoted literal, where a semicolon does not
            // end a statement.
            bool skip = false;
            // Stays null unless at least one non-empty piece is found.
            string[] result = null;

            for (int i = 0; i < strSql.Length; i++)
            {
                // Double quotes are not tracked, so a semicolon inside a double-quoted name still
                // splits.
                if (strSql[i] == '\'')
                {
                    skip = !skip;
                }

                if (skip == false && strSql[i] == ';')
                {
                    // The semicolon itself is excluded. For "select 1;" with i = 8 the piece is
                    // Substring(0, 8), "select 1".
                    string strCmd = strSql.Substring(start, i - start).Trim();
                    // The next piece starts just after the semicolon.
                    start = i + 1;
                    if(strCmd.Length > 0)
                        commands.Add(strCmd);
                }
            }

            // The tail after the last semicolon is a command too, so the final statement needs no
            // closing semicolon.
            string strCmd1 = strSql.Substring(start).Trim();
            if (strCmd1.Length > 0)
                commands.Add(strCmd1);

            // Returns null rather than an empty array when the text holds only semicolons and
            // whitespace. Callers check for null.
            if (commands.Count > 0)
            {
                result = new string[commands.Count];
                commands.CopyTo(result);
            }

            return result;
        }

        /// <summary>
        /// Validates the selection, or the whole editor text when nothing is selected. Several
        /// statements are validated on backgroundValid, and the results go to the Messages tab. A
        /// single statement is validated here, on the UI thread, and the result is shown in a
        /// dialog.
        /// </summary>
        void CheckCommandSyntax()
        {
            // IsBusy lives on the main form, so a query running in any query window blocks this
            // one too.
            if (this.m_mainForm.IsBusy == true)
            {
                // The check is refused instead of queued, and the window's state is left
                // unchanged.
                MessageBox.Show("Another operation is running. Please wait...", "Busy", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Text selected?
            if (this.textSql.Selection.Length > 0)
                this.m_strSql = this.textSql.Selection.Text;
            else
                this.m_strSql = this.textSql.Text;

            // Empty text does nothing at all, with no message.
            if (this.m_strSql.Length > 0)
            {
                //Run command list?
                if (this.CountCommands(this.m_strSql) > 1)
                {
                    // The same busy state is set as in the batch path of RunQuery, and
                    // backgroundValid_RunWorkerCompleted undoes it.
                    this.Cursor = Cursors.WaitCursor;
                    this.m_mainForm.IsBusy = true;
                    this.m_mainForm.AnimateFiller(true);
                    this.m_mainForm.StatusLabel = "Validating command batch...";
                    this.toolRunQuery.Enabled = false;
                    this.toolStopQuery.Enabled = true;
                    this.toolCheckQuery.Enabled = false;
                    // The finishing handler resets the cursor, the busy flag and the buttons. Any
                    // change to the state set above must be undone there as well.
                    this.backgroundValid.RunWorkerAsync(this.m_strSql);
                }
                else
                {
                    // This command is disposed in finally, so m_cmd does not stay usable after a
                    // single-statement check.
                    this.m_cmd = new SqlCeCmd2(m_db, this.m_strSql);
                    try
                    {
                        // Validate checks the statement without running it. A failure is reported
                        // through the exception handlers below.
                        this.m_cmd.Validate();
                        // A message box is shown only for success.
                        MessageBox.Show("Command syntax is correct.", "Command Syntax", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (SqlCeException e)
                    {
                        DbExceptionDialog dlg = new DbExceptionDialog(e);
                        dlg.ShowDialog();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        this.m_cmd.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the selection, or the whole text when nothing is selected. Several statements go to
        /// backgroundExec as a batch, and only messages are produced. A single statement is
        /// prepared on the UI thread so that parameter prompts can be shown. It is then loaded on
        /// backgrounLoad, which reads m_cmd.
        /// </summary>
        public void RunQuery()
        {
            // Uses the same shared busy check as CheckCommandSyntax.
            if (this.m_mainForm.IsBusy == true)
            {
                MessageBox.Show("Another operation is running. Please wait...", "Busy", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The grid is unbound before any new data is built, so it never shows a table that is
            // being replaced from another thread.
            this.gridQuery.DataSource = null;

            //Text selected?
            if (this.textSql.Selection.Length > 0)
                this.m_strSql = this.textSql.Selection.Text;
            else
                this.m_strSql = this.textSql.Text;

            // Empty text returns quietly after the grid has been unbound.
            if (this.m_strSql.Length > 0)
            {
                // Records whether preparing the single statement failed, so that the finally block
                // and the check after it agree.
                bool fError = false;

                //Run command list?
                if (this.CountCommands(this.m_strSql) > 1)
                {
                    // The batch path disables the check button too, and
                    // backgroundExec_RunWorkerCompleted turns it back on.
                    this.Cursor = Cursors.WaitCursor;
                    this.m_mainForm.IsBusy = true;
                    this.m_mainForm.AnimateFiller(true);
                    this.m_mainForm.StatusLabel = "Running command batch...";
                    this.toolRunQuery.Enabled = false;
                    this.toolStopQuery.Enabled = true;
                    this.toolCheckQuery.Enabled = false;
                    this.backgroundExec.RunWorkerAsync(this.m_strSql);
                }
                else
                {
                    // A new command is made on every run. The previous one was disposed when its
                    // load finished.
                    m_cmd = new SqlCeCmd2(m_db, this.m_strSql);
                    try
                    {
                        // Prepare and GetParameterInfo must succeed before the parameter count is
                        // read below.
                        this.m_cmd.Prepare();
                        this.m_cmd.GetParameterInfo();
                    }
                    catch (SqlCeException e)
                    {
                        DbExceptionDialog dlg = new DbExceptionDialog(e);
                        dlg.ShowDialog();
                        fError = true;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        fError = true;
                    }
                    finally
                    {
                        // The command is disposed here only on failure. On success it must stay
                        // alive for backgrounLoad_DoWork, and its RunWorkerCompleted handler
                        // disposes it.
                        if (fError == true)
                            m_cmd.Dispose();
                    }
                    if (fError == true)
                        return;

                    // The count is only valid after GetParameterInfo has filled the collection.
                    if (this.m_cmd.Parameters.Count > 0)
                    {
                        ParameterDialog dlg;

                        // The dialog receives the command's own parameter collection.
                        dlg = new ParameterDialog(this.m_cmd.Parameters);
                        // If the parameter dialog is cancelled, the method returns without
                        // disposing m_cmd or setting the busy flag, so nothing has to be reset.
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                            return;
                    }

                    // The busy state is set only after every prompt is done, so a cancel above
                    // leaves the window idle.
                    this.Cursor = Cursors.WaitCursor;
                    this.m_mainForm.IsBusy = true;
                    this.m_mainForm.AnimateFiller(true);
                    this.m_mainForm.StatusLabel = "Running query...";
                    this.toolRunQuery.Enabled = false;
                    this.toolStopQuery.Enabled = true;

                    // toolCheckQuery is not disabled on this path, unlike the batch path.
                    this.backgrounLoad.RunWorkerAsync(this.m_strSql);
                }
            }
        }

        /// <summary>
        /// Both captions repeat the current file name. They are refreshed after open, Save As, file
        /// drop and database property changes.
        /// </summary>
        void SetWindowCaptions()
        {
            // For a database shown as "Sales" and an unsaved query, the tab reads "Sales:
            // Query1.sql".
            this.TabText = this.m_dbProps.GetDisplayName() + ": " + this.m_strFileName;
            // The window text uses the database shortcut instead of its display name, for example
            // "Query: S: Query1.sql".
            this.Text = "Query: " + this.m_dbProps.Shortcut + ": " + this.m_strFileName;
        }
        #endregion


        #region Manejadores de eventos

        /// <summary>
        /// The Closed event may be raised off the UI thread, so the work is posted with
        /// BeginInvoke. Before a window handle exists there is nothing to post to, and the event is
        /// dropped.
        /// </summary>
        void Database_Closed(object sender, EventArgs e)
        {
            if (this.IsHandleCreated == true)
                this.BeginInvoke(new DatabaseClosedDelegate(this.DatabaseClosed));
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. Both ways of starting a query, the toolbar
        /// button and the menu item, are disabled.
        /// </summary>
        void DatabaseClosed()
        {
            this.toolRunQuery.Enabled = false;
            this.menuQueryExecute.Enabled = false;
        }

        /// <summary>
        /// The object passed in replaces the stored one before the captions are rebuilt from it.
        /// </summary>
        void dbProps_Changed(Database.Properties.DatabaseProperties dbProps)
        {
            this.m_dbProps = dbProps;
            this.SetWindowCaptions();
        }

        /// <summary>
        /// Closes only this document through the dock framework. The closing prompts still run.
        /// </summary>
        private void menuTabClose_Click(object sender, EventArgs e)
        {
            this.CloseThis();
        }

        /// <summary>
        /// Closes every other document, and each one runs its own closing prompts.
        /// </summary>
        private void menuTabCloseAllButThis_Click(object sender, EventArgs e)
        {
            this.CloseAllButThis();
        }

        private void menuTabExportToXML_Click(object sender, EventArgs e)
        {
            this.ExportToXML();
        }

        private void menuTabExportToExcel_Click(object sender, EventArgs e)
        {
            this.ExportToXLS();
        }

        /// <summary>
        /// Menu and F5 shortcut path. It shares every rule of RunQuery, including the busy check.
        /// </summary>
        private void menuQueryExecute_Click(object sender, EventArgs e)
        {
            this.RunQuery();
        }

        /// <summary>
        /// The dialog opens with the grid's current font, and the one chosen font is applied to
        /// both the cells and the column headers.
        /// </summary>
        private void menuFormatFontsGrids_Click(object sender, EventArgs e)
        {
            this.fontDialog.Font = this.gridQuery.DefaultCellStyle.Font;
            if (this.fontDialog.ShowDialog() == DialogResult.OK)
            {
                this.gridQuery.DefaultCellStyle.Font = this.fontDialog.Font;
                this.gridQuery.ColumnHeadersDefaultCellStyle.Font = this.fontDialog.Font;
                // Stored in settings so that the constructor of the next query window picks it up.
                DataPortConsole.Properties.Settings.Default.GridFont = this.fontDialog.Font;
            }
        }

        /// <summary>
        /// The editor font is saved here when chosen, and again from the editor in FormClosed.
        /// </summary>
        private void menuFormatFontsEditor_Click(object sender, EventArgs e)
        {
            this.fontDialog.Font = this.textSql.Font;
            if (this.fontDialog.ShowDialog() == DialogResult.OK)
            {
                this.textSql.Font = this.fontDialog.Font;
                DataPortConsole.Properties.Settings.Default.SqlEditorFont = this.fontDialog.Font;
            }
        }

        /// <summary>
        /// The form's hidden toolbar is merged into the main window's toolbar while this form is
        /// active. Deactivate reverts the merge, so only the active query's buttons show.
        /// </summary>
        private void QueryForm_Activated(object sender, EventArgs e)
        {
            // DockPanel.Parent is cast to ConsoleForm. Any other host gives null, and then nothing
            // is merged.
            ConsoleForm mainForm = this.DockPanel.Parent as ConsoleForm;

            if (mainForm != null)
            {
                // The buttons are inserted at their MergeIndex positions in the main toolbar.
                ToolStripManager.Merge(this.toolStripMain, mainForm.MainToolStrip);
            }
        }

        private void QueryForm_Deactivate(object sender, EventArgs e)
        {
            ConsoleForm mainForm = this.DockPanel.Parent as ConsoleForm;

            if (mainForm != null)
            {
                // RevertMerge takes this form's buttons out of the main toolbar again.
                ToolStripManager.RevertMerge(mainForm.MainToolStrip, this.toolStripMain);
            }
        }

        /// <summary>
        /// SQL text is handled before grid data. Cancel in either prompt stops the close, so a
        /// cancelled data prompt still keeps any SQL save that has already happened.
        /// </summary>
        private void QueryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The SQL prompt comes first. A Yes whose save dialog is then dismissed still lets the
            // close go on to the data prompt.
            if (this.m_bDirtySQL == true)
            {
                DialogResult res = MessageBox.Show("SQL query text has changed. Do you want to save it?", "Save File", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (res == DialogResult.Yes)
                    this.SaveSqlFile();
            }

            // Yes runs UpdateGridData. Its errors are shown by that method, and the close is not
            // cancelled because of them.
            if(m_bDirtyData == true)
            {
                DialogResult res = MessageBox.Show("Query data has changed. Do you want to save it?", "Update Query Data", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (res == DialogResult.Yes)
                    this.UpdateGridData();
            }
        }

        /// <summary>
        /// Unsubscribing with a new delegate works because delegates compare equal by target and
        /// method. Without this, the database properties would keep the closed form alive through
        /// its handlers.
        /// </summary>
        private void QueryForm_FormClosed(object sender, FormClosedEventArgs e)
        { 
            // The current editor font is written back to settings.
            DataPortConsole.Properties.Settings.Default.SqlEditorFont = this.textSql.Font;

            this.m_dbProps.Changed -= new Database.Properties.DatabasePropertiesChangedEventHandler(dbProps_Changed);
            this.m_dbProps.Database.Closed -= new EventHandler(Database_Closed);
        }

        /// <summary>
        /// The New menu item clears the editor through the same prompt as the toolbar button.
        /// </summary>
        private void menuFileNew_Click(object sender, EventArgs e)
        {
            this.NewSqlFile();
        }

        /// <summary>
        /// Shares OpenSqlFile with the toolbar button.
        /// </summary>
        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            this.OpenSqlFile();
        }

        /// <summary>
        /// Shares SaveSqlFile with the toolbar button.
        /// </summary>
        private void menuFileSave_Click(object sender, EventArgs e)
        {
            this.SaveSqlFile();
        }

        /// <summary>
        /// Always shows the dialog, even for a file that was saved before.
        /// </summary>
        private void menuFileSaveAs_Click(object sender, EventArgs e)
        {
            this.SaveSqlFileAs();
        }

        /// <summary>
        /// Page setup belongs to the editor's own printing support.
        /// </summary>
        private void menuFilePageSetup_Click(object sender, EventArgs e)
        {
            this.textSql.Printing.ShowPageSetupDialog();
        }

        /// <summary>
        /// Prints the SQL text through the editor's printing support, not the result grid.
        /// </summary>
        private void menuFilePrint_Click(object sender, EventArgs e)
        {
            this.textSql.Printing.Print(true);
        }

        #region Menú de edición
        /// <summary>
        /// Each time the context menu opens, its items are updated from the editor's undo, redo and
        /// clipboard state.
        /// </summary>
        private void menuEdit_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.menuEditCtxUndo.Enabled = this.textSql.UndoRedo.CanUndo;
            this.menuEditCtxRedo.Enabled = this.textSql.UndoRedo.CanRedo;
            this.menuEditCtxPaste.Enabled = this.textSql.Clipboard.CanPaste;
        }

        /// <summary>
        /// Refreshes the same three context-menu items as menuEdit_Opening when the Edit drop-down
        /// opens.
        /// </summary>
        private void menuEdit_DropDownOpening(object sender, EventArgs e)
        {
            this.menuEditCtxUndo.Enabled = this.textSql.UndoRedo.CanUndo;
            this.menuEditCtxRedo.Enabled = this.textSql.UndoRedo.CanRedo;
            this.menuEditCtxPaste.Enabled = this.textSql.Clipboard.CanPaste;
        }

        /// <summary>
        /// The menu item, toolbar button and context item all run this handler, so all three undo
        /// in the editor.
        /// </summary>
        private void menuEditUndo_Click(object sender, EventArgs e)
        {
            this.textSql.UndoRedo.Undo();
        }

        /// <summary>
        /// Shared by the menu item, the toolbar button and the context item.
        /// </summary>
        private void menuEditRedo_Click(object sender, EventArgs e)
        {
            this.textSql.UndoRedo.Redo();
        }

        /// <summary>
        /// The editor's Clipboard object handles cut. It acts on the editor, never on the grid.
        /// </summary>
        private void menuEditCut_Click(object sender, EventArgs e)
        {
            this.textSql.Clipboard.Cut();
        }

        /// <summary>
        /// Copies the editor selection. Grid cells are copied by menuGridCopy_Click instead.
        /// </summary>
        private void menuEditCopy_Click(object sender, EventArgs e)
        {
            this.textSql.Clipboard.Copy();
        }

        /// <summary>
        /// Pastes into the editor at the caret.
        /// </summary>
        private void menuEditPaste_Click(object sender, EventArgs e)
        {
            this.textSql.Clipboard.Paste();
        }

        private void menuEditFind_Click(object sender, EventArgs e)
        {
            // The editor's own find-and-replace window is shown without blocking the form.
            ScintillaNet.FindReplaceDialog rd = this.textSql.FindReplace.Window;
            rd.Show();
        }
        #endregion

        private void menuGridCopy_Click(object sender, EventArgs e)
        {
            // With header text included, the copied cell carries its column name.
            this.gridQuery.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            // GetClipboardContent returns null when no cell is selected, and the clipboard is then
            // left as it was.
            object obj = this.gridQuery.GetClipboardContent();
            if (obj != null)
                Clipboard.SetDataObject(obj);
        }

        /// <summary>
        /// Shows the rowset's provider schema and a .NET schema built from the same rowset. A
        /// result without columns, or any failure while building them, leaves both grids empty and
        /// disabled.
        /// </summary>
        void FillSchemaGrids()
        {
            // A column-less result, such as an insert, has no schema to show, so both grids are
            // cleared.
            if (this.m_rowset.Columns.Count == 0)
            {
                this.gridOleDbSchema.DataSource = null;
                this.gridOleDbSchema.Enabled = false;
                this.gridNetSchema.DataSource = null;
                this.gridNetSchema.Enabled = false;
                return;
            }
            try
            {
                // The .NET schema is built from the same rowset as the provider schema shown next
                // to it.
                SqlCeSchemaTable schema = new SqlCeSchemaTable(this.m_rowset);
                // GetSchemaTable gives the provider's column description table, which is bound as
                // it is.
                DataTable ole = this.m_rowset.GetSchemaTable();

                this.gridOleDbSchema.DataSource = ole;
                this.gridOleDbSchema.Enabled = true;
                // A first column named "*" is hidden in the provider schema grid.
                if (ole.Columns[0].ColumnName == "*")
                    this.gridOleDbSchema.Columns[0].Visible = false;

                // The schema grid binds to the DataTable held inside SqlCeSchemaTable.
                this.gridNetSchema.DataSource = schema.DataTable;
                this.gridNetSchema.Enabled = true;
            }
            catch
            {
                this.gridOleDbSchema.DataSource = null;
                this.gridOleDbSchema.Enabled = false;
                this.gridNetSchema.DataSource = null;
                this.gridNetSchema.Enabled = false;
            }
        }

        /// <summary>
        /// Runs off the UI thread. It must touch no controls. The adapter, builder, rowset and
        /// m_dataTable it creates are read later by the completion handler on the UI thread.
        /// </summary>
        private void backgrounLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            // The SQL arrives as the worker argument, a copy of m_strSql taken when RunQuery
            // started the worker.
            string strSql = (string) e.Argument;
            // The connection wraps the open database object and is only given to the adapter.
            SqlCeConnection connection = new SqlCeConnection(this.m_db);
            // The adapter holds the select text, and the command builder reads it to derive the
            // update statements.
            this.m_adapter = new SqlCeDataAdapter(strSql, connection);

            this.m_builder = new SqlCeCommandBuilder(this.m_adapter);

            // With OverwriteChanges, the update and delete statements match rows by key only, not
            // by every original column value.
            this.m_builder.ConflictOption = ConflictOption.OverwriteChanges;
            // Version20 databases keep the builder's default quoting, which matches the double
            // quotes used for the autocomplete list. Other versions quote with square brackets.
            if(this.m_db.Version != Dallerex.Data.DbVersion.Version20)            
            {
                this.m_builder.QuotePrefix = "[";
                this.m_builder.QuoteSuffix = "]";
            }

            // The rowset from the previous run is disposed before m_rowset is replaced.
            if (this.m_rowset != null)
                this.m_rowset.Dispose();

            // Environment.TickCount is in milliseconds. Time0 to Time1 covers execution only, and
            // Time0 to Time2 also covers loading the rows into the table.
            this.m_nTime0 = System.Environment.TickCount;
            // m_cmd was prepared, and given its parameters, on the UI thread in RunQuery. Here it
            // is only executed.
            this.m_rowset = this.m_cmd.ExecuteQuery();
            this.m_nTime1 = System.Environment.TickCount;

            // A RowLoaded event every 100 rows lets the stop button cancel a long load, and it
            // drives the status counter.
            this.m_rowset.RowLoadReportFrequency = 100;
            this.m_rowset.RowLoaded += new SqlCeRowLoadedEventHandler(m_rowset_RowLoaded);
            // The table is named "Query", and that name appears in the XML export.
            this.m_dataTable = this.m_rowset.BuildDataTable("Query");
            this.m_rowset.LoadDataTable(this.m_dataTable, 5000);

            // The loaded rows are accepted before the change handlers are attached. Every row
            // therefore starts Unchanged, and loading does not mark the data as dirty or turn on
            // save.
            this.m_dataTable.AcceptChanges();
            // Both handlers write to UI state when the user edits, and that happens on the UI
            // thread once the grid is bound.
            this.m_dataTable.RowChanged += new DataRowChangeEventHandler(m_dataTable_RowChanged);
            this.m_dataTable.RowDeleting += new DataRowChangeEventHandler(m_dataTable_RowDeleting);

            this.m_nTime2 = System.Environment.TickCount;
        }

        /// <summary>
        /// Runs on the UI thread after the load, whether it succeeded or failed. The busy state is
        /// reset first, so an error in the message building below cannot leave the main form stuck
        /// as busy.
        /// </summary>
        private void backgrounLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Collects the whole message log, which is shown in txtMsg once at the end.
            StringBuilder sb = new StringBuilder();
            // Tick differences are in milliseconds and are converted to TimeSpan ticks. For
            // example, 1500 ms × 10,000 = 15,000,000 ticks, shown as 00:00:01.5000000.
            TimeSpan tspanQuery = new TimeSpan((this.m_nTime1 - this.m_nTime0) * TimeSpan.TicksPerMillisecond);
            TimeSpan tspanAll = new TimeSpan((this.m_nTime2 - this.m_nTime0) * TimeSpan.TicksPerMillisecond);

            this.Cursor = Cursors.Default;
            this.m_mainForm.AnimateFiller(false);
            this.m_mainForm.StatusLabel = "Ready";
            this.m_mainForm.IsBusy = false;
            this.toolRunQuery.Enabled = true;
            this.toolStopQuery.Enabled = false;
            this.m_bStop = false;

            // e.Error is set when backgrounLoad_DoWork threw. The times and m_dataTable are
            // trusted only on this branch.
            if (e.Error == null)
            {
                // The schema grids are filled from m_rowset before that rowset is disposed at the
                // end of this method.
                this.FillSchemaGrids();

                // Setting the filter to index 0 raises SelectedIndexChanged, which binds the full
                // table.
                this.toolQueryFilter.SelectedIndex = 0;
                // The Grid tab is chosen first, and column-less results switch to Messages further
                // below.
                this.tabQueryResult.SelectedIndex = 0;
                sb.Append("Row count    : ");
                // With 250 rows loaded, this line reads "Row count    : 250".
                sb.Append(this.m_dataTable.Rows.Count);
                sb.Append("\r\n");
                sb.Append("Query time   : ");
                sb.Append(tspanQuery.ToString());
                sb.Append("\r\n");
                // A result with columns but no rows reaches neither branch. Export stays disabled,
                // and the grid is still bound below.
                if (this.m_dataTable.Rows.Count > 0)
                {
                    sb.Append("Total time   : ");
                    sb.Append(tspanAll.ToString());
                    sb.Append("\r\n");

                    this.menuTabExportToExcel.Enabled = true;
                    this.toolExportToExcel.Enabled = true;
                    this.menuTabExportToXML.Enabled = true;
                    this.toolExportToXML.Enabled = true;
                }
                else if (this.m_dataTable.Columns.Count == 0)
                {
                    sb.Append("Affected rows: ");
                    // RowCount of the rowset holds the number of affected rows here, since no rows
                    // were loaded.
                    sb.Append(this.m_rowset.RowCount);
                    sb.Append("\r\n");
                    this.tabQueryResult.SelectedIndex = 1;
                }

                // Only results with columns can be bound and edited. Column-less results go to the
                // DDL check instead.
                if (this.m_dataTable.Columns.Count > 0)
                {
                    // The builder throws when it cannot generate statements for this result. The
                    // catch then makes the grid read-only, so edits are only offered for results
                    // that can be written back.
                    try
                    {
                        // Asking for the insert statement first tests whether the builder can work
                        // with this result at all.
                        SqlCeCommand cmd = this.m_builder.GetInsertCommand() as SqlCeCommand;
                        if (cmd != null)
                        {
                            sb.Append("\r\n");
                            sb.Append(cmd.CommandText);
                            sb.Append("\r\n");

                            cmd = this.m_builder.GetUpdateCommand() as SqlCeCommand;
                            if (cmd != null)
                            {
                                sb.Append("\r\n");
                                sb.Append(cmd.CommandText);
                                sb.Append("\r\n");
                            }

                            cmd = this.m_builder.GetDeleteCommand() as SqlCeCommand;
                            if (cmd != null)
                            {
                                sb.Append("\r\n");
                                sb.Append(cmd.CommandText);
                                sb.Append("\r\n");
                            }

                            // All three edit permissions are granted together, and the catch
                            // branch takes them back together.
                            this.gridQuery.ReadOnly = false;
                            this.gridQuery.AllowUserToAddRows = true;
                            this.gridQuery.AllowUserToDeleteRows = true;

                            // Add-new is enabled on the navigator and allowed on the binding
                            // source, so both paths can add rows.
                            this.bindNav.AddNewItem.Enabled = true;
                            this.bindSrc.AllowNew = true;
                            // The delete button is set again because the catch branch below clears
                            // it for read-only results.
                            this.bindNav.DeleteItem = this.bindingNavigatorDeleteItem;
                            this.bindingNavigatorDeleteItem.Enabled = true;
                        }
                    }
                    catch
                    {
                        // Read-only results lose grid editing, adding on the binding source, and
                        // the navigator's delete button.
                        this.gridQuery.ReadOnly = true;
                        this.gridQuery.AllowUserToAddRows = false;
                        this.gridQuery.AllowUserToDeleteRows = false;
                        this.bindSrc.AllowNew = false;
                        // With DeleteItem set to null, the navigator no longer treats the button
                        // as its delete command.
                        this.bindNav.DeleteItem = null;
                        this.bindingNavigatorDeleteItem.Enabled = false;
                    }
                    finally
                    {
                        // Runs on both paths. The grid is rebound and gets a new filter manager
                        // for the new columns, and save stays off until an edit happens.
                        this.EnableSave(false);
                        // Rebinding here also resets a row-state view left from the previous
                        // result.
                        this.bindSrc.DataSource = this.m_dataTable;
                        this.gridQuery.DataSource = this.bindSrc;
                        // Column filters from the previous result are dropped along with the old
                        // manager.
                        this.m_filterManager = new ConsoleFilterManager(this.gridQuery);
                    }
                }
                else
                    this.CheckDDL();
            }
            else if (e.Error is Dallerex.Data.DbException)
            {
                // A database error can carry several entries, and each one gets its own block in
                // the log.
                Dallerex.Data.DbException ex = e.Error as Dallerex.Data.DbException;

                foreach (Dallerex.Data.DbError err in ex.Errors)
                {
                    StringBuilder sbErr;

                    sb.Append("Exception   : ");
                    sb.Append(err.Message);
                    sb.Append("\r\n");
                    sb.Append("HR value    : ");
                    // The HResult is shown two ways: through the HResult type's text, and as eight
                    // hex digits.
                    sb.Append(new Dallerex.HResult(err.HResult));
                    sb.Append(" (0x");
                    sb.Append(err.HResult.ToString("X8"));
                    sb.Append(")\r\n");
                    sb.Append("Native error: ");
                    sb.Append(err.NativeError);
                    sb.Append("\r\n");
                    sb.Append("Source      : ");
                    sb.Append(err.Source);
                    sb.Append("\r\n");

                    // The error parameters are listed with their index, for example "Parameter 0 :
                    // Orders".
                    for (int i = 0; i < err.Parameters.Length; i++)
                    {
                        sbErr = new StringBuilder();
                        sbErr.Append("Parameter ").Append(i).Append(" : ");
                        sbErr.Append(err.Parameters[i]).Append("\r\n");
                        sb.Append(sbErr.ToString());
                    }
                    sb.Append("\r\n");
                }
                // The Messages tab is shown because the log is the only output of a failed load.
                this.tabQueryResult.SelectedIndex = 1;
                // After a database error export is enabled, but after any other error it is
                // disabled.
                this.EnableExportMenus(true);
            }
            else
            {
                // A non-database error gets a single line with just its message.
                sb.Append("Error: ");
                sb.Append(e.Error.Message);
                this.tabQueryResult.SelectedIndex = 1;
                this.EnableExportMenus(false);
            }
            // One assignment replaces whatever the Messages tab showed before.
            this.txtMsg.Text = sb.ToString();
            // The rowset and the command are disposed here on every path. The data table stays
            // valid because LoadDataTable has already copied the rows into it.
            if(this.m_rowset != null)
                this.m_rowset.Dispose();
            if(this.m_cmd != null)
                this.m_cmd.Dispose();
        }

        /// <summary>
        /// The toolbar New button shares NewSqlFile with the menu.
        /// </summary>
        private void toolNew_Click(object sender, EventArgs e)
        {
            this.NewSqlFile();
        }

        private void toolOpen_Click(object sender, EventArgs e)
        {
            this.OpenSqlFile();
        }

        private void toolSave_Click(object sender, EventArgs e)
        {
            this.SaveSqlFile();
        }

        /// <summary>
        /// The toolbar Run button runs the same RunQuery as F5.
        /// </summary>
        private void toolButtonRun_Click(object sender, EventArgs e)
        {
            this.RunQuery();
        }

        /// <summary>
        /// Validates without running anything.
        /// </summary>
        private void toolCheckQuery_Click(object sender, EventArgs e)
        {
            this.CheckCommandSyntax();
        }

        private void toolStopQuery_Click(object sender, EventArgs e)
        {
            // Only sets the flag. A row load picks it up at its next RowLoaded report, and the
            // batch workers never read it.
            this.m_bStop = true;
        }

        private void toolExportToExcel_Click(object sender, EventArgs e)
        {
            this.ExportToXLS();
        }

        private void toolExportToXML_Click(object sender, EventArgs e)
        {
            this.ExportToXML();
        }

        /// <summary>
        /// Prepares the command, then copies each parameter's value from the row, using the
        /// parameter's SourceColumn and SourceVersion. Original and Current values go to the right
        /// placeholders without this method knowing which statement it is running.
        /// </summary>
        private void ExecuteCommand(SqlCeCommand command, DataRow row)
        {
            // Prepare is called before the values are set, so the parameter collection is in place
            // to be filled.
            command.Prepare();
            foreach (SqlCeParameter param in command.Parameters)
            {
                // For an update whose key parameter uses SourceVersion Original, a key changed
                // from 5 to 6 in the grid supplies 5, so the statement finds the stored row.
                object value = row[param.SourceColumn, param.SourceVersion];
                param.Value = value;
            }

            // The affected-row count is not checked, so a statement that matches no row still
            // counts as success.
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes every pending grid change back to the database through UpdateGridData.
        /// </summary>
        private void toolQueryUpdate_Click(object sender, EventArgs e)
        {
            this.UpdateGridData();
        }

        /// <summary>
        /// The indices follow the order of the combo items set in InitializeComponent: All Rows,
        /// Inserted, Updated, Deleted, All Changes. A reorder there must be matched here.
        /// </summary>
        private void toolQueryFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each change filter builds a new DataView over m_dataTable, and All Rows binds the
            // table itself.
            DataView view = null;

            switch (this.toolQueryFilter.SelectedIndex)
            {
                // Binds the whole table again. The completion handler uses this to bind a fresh
                // result.
                case 0: //All rows
                    this.bindSrc.DataSource = this.m_dataTable;
                    this.gridQuery.DataSource = this.bindSrc;
                    break;

                case 1: //Inserted
                    view = new DataView(this.m_dataTable);
                    view.RowStateFilter = DataViewRowState.Added;
                    this.bindSrc.DataSource = view;
                    this.gridQuery.DataSource = this.bindSrc;
                    break;

                case 2: //updated
                    view = new DataView(this.m_dataTable);
                    // ModifiedCurrent shows the edited values, not the original ones.
                    view.RowStateFilter = DataViewRowState.ModifiedCurrent;
                    this.bindSrc.DataSource = view;
                    this.gridQuery.DataSource = this.bindSrc;
                    break;

                case 3: //Deleted
                    view = new DataView(this.m_dataTable);
                    // Deleted rows are shown with their original values.
                    view.RowStateFilter = DataViewRowState.Deleted;
                    this.bindSrc.DataSource = view;
                    this.gridQuery.DataSource = this.bindSrc;
                    break;

                // All Changes combines the three change states, so one view shows inserted, edited
                // and deleted rows.
                case 4:
                    view = new DataView(this.m_dataTable);
                    view.RowStateFilter = DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent;
                    this.bindSrc.DataSource = view;
                    this.gridQuery.DataSource = this.bindSrc;
                    break;
            }

        }

        /// <summary>
        /// Rolls back only the current grid row. The whole table is then checked, and the save
        /// state is cleared only when no changed row is left.
        /// </summary>
        private void toolQueryUndo_Click(object sender, EventArgs e)
        {
            // The row is taken from the grid's current row, which may belong to a filtered view.
            DataGridViewRow curRow = this.gridQuery.CurrentRow;
            DataRowView view = curRow.DataBoundItem as DataRowView;
            if (view != null)
            {
                // Counts the rows still holding changes after the rollback.
                int n = 0;
                // The flag must be set before RejectChanges and cleared after the scan. Otherwise
                // the change events raised by the rollback would turn save back on.
                this.m_bUndoing = true;
                // An added row is removed by RejectChanges, and an edited or deleted row gets its
                // original values back.
                view.Row.RejectChanges();
                // The button stays off until gridQuery_RowEnter finds a changed row again.
                this.toolQueryUndo.Enabled = false;

                //check if there are changes left in the table
                foreach (DataRow row in this.m_dataTable.Rows)
                {
                    if (row.RowState != DataRowState.Unchanged)
                        n++;
                }

                // Some other row still has changes, so save stays on and the filter is left alone.
                if (n == 0)
                {
                    this.EnableSave(false);
                    this.m_bDirtyData = false;
                    // With nothing left to show under a change filter, the view goes back to all
                    // rows.
                    this.toolQueryFilter.SelectedIndex = 0;
                }
                this.m_bUndoing = false;
            }

        }

        /// <summary>
        /// Runs before the row is marked deleted. Any delete, from the grid or the navigator,
        /// enables save.
        /// </summary>
        private void m_dataTable_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            if (this.m_bUndoing == true)
                return;

            this.EnableSave(true);
            this.m_bDirtyData = true;
        }

        /// <summary>
        /// Fires for added and edited rows, so any change made through the grid marks the data
        /// dirty.
        /// </summary>
        private void m_dataTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (this.m_bUndoing == true)
                return;

            this.EnableSave(true);
            this.m_bDirtyData = true;
        }

        /// <summary>
        /// Every editor change counts, including text set by code. That is why loads and saves
        /// clear the flag right after setting the text.
        /// </summary>
        private void textSql_TextChanged(object sender, EventArgs e)
        {
            this.m_bDirtySQL = true;
        }

        private void textSql_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
        {
            e.Action = DragAction.Continue;
        }

        /// <summary>
        /// Copy is offered for table and column objects from the schema tree and for plain text.
        /// Anything else gets None.
        /// </summary>
        private void textSql_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DataPortConsole.Database.Properties.TableProperties)) ||
                e.Data.GetDataPresent(typeof(DataPortConsole.Database.Properties.ColumnProperties)) ||
                e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// The effect is checked again on every move, with the same rules as on entry.
        /// </summary>
        private void textSql_DragOver(object sender, DragEventArgs e)
        {
            this.textSql_DragEnter(sender, e);
        }

        private void textSql_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (e.Effect == DragDropEffects.Copy)
                e.UseDefaultCursors = true;
        }

        /// <summary>
        /// Text, table and column drops are inserted at the selection start. The whole editor text
        /// is rebuilt, so the change marks the SQL as dirty.
        /// </summary>
        private void textSql_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string file in fileNames)
                {
                    
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                // For "SELECT  FROM" with the selection starting at 7, dropping "Orders" gives
                // "SELECT Orders FROM".
                string text = this.textSql.Text;
                this.textSql.Text = text.Substring(0, this.textSql.Selection.Start) +
                    e.Data.GetData(DataFormats.Text).ToString() +
                    text.Substring(this.textSql.Selection.Start);
            }
            else if (e.Data.GetDataPresent(typeof(DataPortConsole.Database.Properties.TableProperties)))
            {
                // A table object is inserted as its bare Name, without the quoting used in the
                // autocomplete list.
                DataPortConsole.Database.Properties.TableProperties table = e.Data.GetData(typeof(DataPortConsole.Database.Properties.TableProperties)) as DataPortConsole.Database.Properties.TableProperties;
                string text = this.textSql.Text;
                this.textSql.Text = text.Substring(0, this.textSql.Selection.Start) + table.Name + text.Substring(this.textSql.Selection.Start);
            }
            else if (e.Data.GetDataPresent(typeof(DataPortConsole.Database.Properties.ColumnProperties)))
            {
                // A column object is inserted the same way, as its bare Name.
                DataPortConsole.Database.Properties.ColumnProperties column = e.Data.GetData(typeof(DataPortConsole.Database.Properties.ColumnProperties)) as DataPortConsole.Database.Properties.ColumnProperties;
                string text = this.textSql.Text;
                this.textSql.Text = text.Substring(0, this.textSql.Selection.Start) + column.Name + text.Substring(this.textSql.Selection.Start);
            }
        }

        /// <summary>
        /// Only the first dropped file is loaded. It replaces the editor text and becomes the file
        /// name used for saving.
        /// </summary>
        private void textSql_FileDrop(object sender, ScintillaNet.FileDropEventArgs e)
        {
            // An empty drop is ignored, and any files after the first are not read.
            if (e.FileNames.Length > 0)
            {
                // The file is read whole, replacing the editor text without asking about unsaved
                // changes.
                System.IO.StreamReader sr = new System.IO.StreamReader(e.FileNames[0]);
                this.textSql.Text = sr.ReadToEnd();
                sr.Close();
                this.m_strFileName = e.FileNames[0];
                this.SetWindowCaptions();
                this.m_bDirtySQL = false;
            }
        }

        /// <summary>
        /// Called from the loading thread. Setting e.Cancel from m_bStop stops the load at the next
        /// report.
        /// </summary>
        private void m_rowset_RowLoaded(object sender, SqlCeRowLoadedEventArgs e)
        {
            // Reads m_bStop on the loading thread each time a report arrives, so a stop takes
            // effect within 100 rows.
            e.Cancel = this.m_bStop;
            // Matches RowLoadReportFrequency, so the status text changes at most once per 100
            // rows.
            if (e.RowNumber % 100 == 0)
                this.m_mainForm.StatusLabel = "Running query... " + e.RowNumber.ToString();
        }

        /// <summary>
        /// The row undo button is enabled only when the entered row has a pending change.
        /// </summary>
        private void gridQuery_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // e.RowIndex is the row being entered, which may differ from CurrentRow while the
            // event is running.
            DataGridViewRow curRow = this.gridQuery.Rows[e.RowIndex];
            DataRowView view = curRow.DataBoundItem as DataRowView;
            if (view != null)
            {
                // Any state other than Unchanged counts, so added and edited rows can both be
                // rolled back.
                this.toolQueryUndo.Enabled = view.Row.RowState != DataRowState.Unchanged;
            }
        }

        /// <summary>
        /// A right-click on a column header opens the filter menu, and a right-click on a cell
        /// opens the copy menu. Clicks on the row header column (ColumnIndex -1) are ignored.
        /// </summary>
        private void gridQuery_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Left clicks are left to the grid's normal behaviour.
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1)
            {
                // With RowIndex -1 the rectangle is that of the header cell, so the offset below
                // still works.
                Rectangle cell = this.gridQuery.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                if (e.RowIndex == -1)
                {
                    // The grid column index is used directly as the table column index, so grid
                    // and table columns are taken to be in the same order.
                    Type type = this.m_dataTable.Columns[e.ColumnIndex].DataType;

                    // The click arguments are kept in the menu's Tag. The filter menu handlers
                    // read the column index from it after the menu closes.
                    this.menuFilter.Tag = e;
                    this.menuFilterRange.Enabled = false;
                    this.menuFilterMonthAndYear.Enabled = false;
                    // Range filters are offered only for dates and the listed numeric types, and
                    // month/year filters only for dates. menuFilterRange_Click picks the date or
                    // the numeric range filter by the same DateTime check.
                    if (type == typeof(DateTime))
                    {
                        this.menuFilterRange.Enabled = true;
                        this.menuFilterMonthAndYear.Enabled = true;
                    }
                    else if (type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(byte) ||
                        type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                    {
                        this.menuFilterRange.Enabled = true;
                    }
                    // The menu is placed at the cell's origin plus the click offset, so it opens
                    // at the mouse.
                    this.menuFilter.Show(this.gridQuery, cell.X + e.X, cell.Y + e.Y);
                }
                else
                {
                    // The selection is cut to the clicked cell, so Copy takes that one cell.
                    this.gridQuery.ClearSelection();
                    // After ClearSelection only the clicked cell is selected, which is the cell
                    // menuGridCopy_Click will copy.
                    this.gridQuery[e.ColumnIndex, e.RowIndex].Selected = true;
                    this.menuGrid.Show(this.gridQuery, cell.X + e.X, cell.Y + e.Y);
                }
            }
        }

        /// <summary>
        /// Runs every batch statement in order on one command object. A failing statement does not
        /// stop the batch, and its error text is recorded in its place.
        /// </summary>
        private void backgroundExec_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker splits the text again itself, with the same rules CountCommands used.
            string strSql = (string)e.Argument;
            string[] commands = this.SplitCommands(strSql);

            // Text with no statements ends the job with just this message.
            if (commands == null)
            {
                e.Result = "Null SplitCommands.";
                return;
            }

            StringBuilder sb = new StringBuilder();
            // One command object serves the whole batch, and only its text changes from statement
            // to statement.
            SqlCeCmd2 cmd = new SqlCeCmd2(this.m_db);

            for (int i = 0; i < commands.Length; i++)
            {
                // The worker is not created with cancellation support, so this check does not end
                // the loop early.
                if (this.backgroundExec.CancellationPending == true)
                    break;

                cmd.CommandText = commands[i];

                int nRows;
                // Times each statement on its own, in milliseconds, around TryExecute.
                int s0 = System.Environment.TickCount;
                // TryExecute reports failure as -1 with cmd.Exception set, not by throwing, so one
                // bad statement does not end the worker.
                nRows = cmd.TryExecute();
                int s1 = System.Environment.TickCount;

                sb.Append(commands[i]);
                sb.Append("\r\n");
                // The error branch needs both -1 and a stored exception. -1 without an exception
                // is logged as a count.
                if (nRows == -1 && cmd.Exception != null)
                {
                    if (cmd.Exception is SqlCeException)
                    {
                        SqlCeException err = cmd.Exception as SqlCeException;
                        foreach (Dallerex.Data.DbError info in err.Errors)
                        {
                            sb.Append("Exception   : ").Append(info.Message).Append("\r\n");
                            sb.Append("HR value    : ").Append(new Dallerex.HResult(info.HResult)).Append(" (0x").Append(info.HResult.ToString("X8")).Append(")\r\n");
                            sb.Append("Native error: ").Append(info.NativeError).Append("\r\n");
                            sb.Append("Source      : ").Append(info.Source).Append("\r\n");

                            for (int j = 0; j < info.Parameters.Length; j++)
                            {
                                StringBuilder sbErr = new StringBuilder();
                                sbErr.Append("Parameter ").Append(j).Append(" : ");
                                sbErr.Append(info.Parameters[j]).Append("\r\n");
                                sb.Append(sbErr.ToString());
                            }
                            sb.Append("\r\n");
                        }
                    }
                    else
                    {
                        // Errors of any other type are logged with their full ToString text.
                        sb.Append("Exception thrown:\r\n");
                        sb.Append(cmd.Exception.ToString());
                        sb.Append("\r\n");
                    }
                }
                else
                {
                    // A statement taking 40 ms is logged as "Query time   : 00:00:00.0400000".
                    TimeSpan tspanQuery = new TimeSpan((s1 - s0) * TimeSpan.TicksPerMillisecond);
                    sb.Append("Row count    : ");
                    sb.Append(nRows);
                    sb.Append("\r\n");
                    sb.Append("Query time   : ");
                    sb.Append(tspanQuery.ToString());
                    sb.Append("\r\n");
                }
                sb.Append("\r\n");
                // Each report carries all the text so far, not just the new part. The progress
                // handler replaces the message box text with it.
                this.backgroundExec.ReportProgress(0, sb.ToString());
            }
            // The end marker and the final result are added only after the loop, so the completion
            // handler shows the full log.
            sb.Append("*** END ***\r\n");
            // Disposed only after the loop, because all statements shared this command.
            cmd.Dispose();
            e.Result = sb.ToString();
        }

        private void backgroundExec_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When the worker threw, only the error message is shown, not the partial log.
            string strResult = e.Error != null ? e.Error.Message : (string)e.Result;

            this.Cursor = Cursors.Default;
            this.m_mainForm.AnimateFiller(false);
            this.m_mainForm.StatusLabel = "Ready";
            this.m_mainForm.IsBusy = false;
            this.toolRunQuery.Enabled = true;
            this.toolStopQuery.Enabled = false;
            // Re-enables the check button, which the batch paths disable.
            this.toolCheckQuery.Enabled = true;
            this.m_bStop = false;
            // The Messages tab is shown because a batch has no grid output.
            this.tabQueryResult.SelectedIndex = 1;
            this.txtMsg.Text = strResult;
            // The caret is moved to the end and scrolled into view, so the latest statement's
            // result is visible.
            this.txtMsg.SelectionStart = strResult.Length;
            this.txtMsg.SelectionLength = 0;
            this.txtMsg.ScrollToCaret();            
        }

        private void backgroundExec_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The progress text is the full log so far, so it replaces the box contents instead of
            // being appended.
            string strProgress = (string)e.UserState;
            this.tabQueryResult.SelectedIndex = 1;
            this.txtMsg.Text = strProgress;
            this.txtMsg.SelectionStart = strProgress.Length;
            this.txtMsg.SelectionLength = 0;
            this.txtMsg.ScrollToCaret();
        }

        /// <summary>
        /// Like backgroundExec_DoWork, but it only validates. Each statement's exceptions are
        /// counted, and the count and the statement total are added to the end of the log.
        /// </summary>
        private void backgroundValid_DoWork(object sender, DoWorkEventArgs e)
        {
            // Uses the same splitting as the run path, so each checked piece is a statement that
            // would be run.
            string strSql = (string)e.Argument;
            string[] commands = this.SplitCommands(strSql);
            // Counts statements that failed, not individual error entries. One statement with two
            // errors adds 1.
            int nSqlErrors = 0;

            if (commands == null)
            {
                e.Result = "Null SplitCommands.";
                return;
            }

            StringBuilder sb = new StringBuilder();
            SqlCeCmd2 cmd = new SqlCeCmd2(this.m_db);

            for (int i = 0; i < commands.Length; i++)
            {
                // This reads backgroundExec's flag, not backgroundValid's.
                if (this.backgroundExec.CancellationPending == true)
                    break;

                cmd.CommandText = commands[i];

                try
                {
                    // The statement is written before Validate, so a failing statement appears
                    // right above its error block.
                    sb.Append(commands[i]);
                    sb.Append("\r\n");
                    cmd.Validate();
                    // Only statements that validate get "OK!".
                    sb.Append("OK!\r\n\r\n");
                }
                catch (SqlCeException err)
                {
                    // Provider errors are counted and listed in the same layout as the run path.
                    nSqlErrors++;
                    foreach (Dallerex.Data.DbError info in err.Errors)
                    {
                        sb.Append("Exception   : ").Append(info.Message).Append("\r\n");
                        sb.Append("HR value    : ").Append(new Dallerex.HResult(info.HResult)).Append(" (0x").Append(info.HResult.ToString("X8")).Append(")\r\n");
                        sb.Append("Native error: ").Append(info.NativeError).Append("\r\n");
                        sb.Append("Source      : ").Append(info.Source).Append("\r\n");

                        for (int j = 0; j < info.Parameters.Length; j++)
                        {
                            StringBuilder sbErr = new StringBuilder();
                            sbErr.Append("Parameter ").Append(j).Append(" : ");
                            sbErr.Append(info.Parameters[j]).Append("\r\n");                            
                            sb.Append(sbErr.ToString());
                        }
                        sb.Append("\r\n");

                    }
                }
                catch (Exception err)
                {
                    // Errors of any other type are counted as well and logged with their ToString
                    // text.
                    nSqlErrors++;
                    sb.Append("Exception thrown:\r\n");
                    sb.Append(err.ToString());
                    sb.Append("\r\n");
                }

                // The full log so far is sent after each statement, whatever the result.
                this.backgroundValid.ReportProgress(0, sb.ToString());
            }

            cmd.Dispose();

            // Three statements with one failure end the log with "Statements : 3" and "Errors
            // : 1".
            sb.Append("\r\nStatements : ").Append(commands.Length);
            sb.Append("\r\nErrors     : ").Append(nSqlErrors);
            e.Result = sb.ToString();
        }

        private void backgroundValid_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker exception replaces the whole log with its message.
            string strResult = e.Error != null ? e.Error.Message : (string)e.Result;

            this.Cursor = Cursors.Default;
            this.m_mainForm.AnimateFiller(false);
            this.m_mainForm.StatusLabel = "Ready";
            this.m_mainForm.IsBusy = false;
            this.toolRunQuery.Enabled = true;
            this.toolStopQuery.Enabled = false;
            // Turns the check button back on, since CheckCommandSyntax disabled it for the batch.
            this.toolCheckQuery.Enabled = true;
            this.m_bStop = false;
            this.tabQueryResult.SelectedIndex = 1;
            this.txtMsg.Text = strResult;
            this.txtMsg.SelectionStart = strResult.Length;
            this.txtMsg.SelectionLength = 0;
            this.txtMsg.ScrollToCaret();            
        }

        private void backgroundValid_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so it can change the tab and the text box directly.
            string strProgress = (string)e.UserState;
            this.tabQueryResult.SelectedIndex = 1;
            this.txtMsg.Text = strProgress;
            this.txtMsg.SelectionStart = strProgress.Length;
            this.txtMsg.SelectionLength = 0;
            this.txtMsg.ScrollToCaret();
        }
        #endregion

        /// <summary>
        /// The splitter position is saved to settings on every move, and the next form restores it
        /// in the constructor.
        /// </summary>
        private void splitQuery_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // SplitterDistance is the height of the editor panel, because the split is horizontal.
            DataPortConsole.Properties.Settings.Default.QueryFormSplitDistance = this.splitQuery.SplitterDistance;
        }

        private void menuFilterFree_Click(object sender, EventArgs e)
        {
            // The Tag was set when the header menu opened, so the popup acts on that same column.
            DataGridViewCellMouseEventArgs eMouse = this.menuFilter.Tag as DataGridViewCellMouseEventArgs;
            // Assigning a filter to the column replaces any filter it had, and ShowPopup opens the
            // editor for it.
            this.m_filterManager[eMouse.ColumnIndex] = new DgvFilterPopup.DgvTextBoxColumnFilter();
            this.m_filterManager.ShowPopup(eMouse.ColumnIndex);
        }

        private void menuFilterSelection_Click(object sender, EventArgs e)
        {
            DataGridViewCellMouseEventArgs eMouse = this.menuFilter.Tag as DataGridViewCellMouseEventArgs;
            // The combo filter takes the place of whatever filter the column held.
            this.m_filterManager[eMouse.ColumnIndex] = new DgvFilterPopup.DgvComboBoxColumnFilter();
            this.m_filterManager.ShowPopup(eMouse.ColumnIndex);
        }

        private void menuFilterRange_Click(object sender, EventArgs e)
        {
            DataGridViewCellMouseEventArgs eMouse = this.menuFilter.Tag as DataGridViewCellMouseEventArgs;
            // Uses the same DateTime test that enabled this item in gridQuery_CellMouseClick, so
            // numeric columns get the numeric range filter.
            if(this.m_dataTable.Columns[eMouse.ColumnIndex].DataType == typeof(DateTime))
                this.m_filterManager[eMouse.ColumnIndex] = new DgvFilterPopup.DgvDateRangeColumnFilter();
            else
                this.m_filterManager[eMouse.ColumnIndex] = new DgvFilterPopup.DgvNumRangeColumnFilter();
            this.m_filterManager.ShowPopup(eMouse.ColumnIndex);
        }

        private void menuFilterMonthAndYear_Click(object sender, EventArgs e)
        {
            DataGridViewCellMouseEventArgs eMouse = this.menuFilter.Tag as DataGridViewCellMouseEventArgs;
            // This item is enabled only for DateTime columns.
            this.m_filterManager[eMouse.ColumnIndex] = new DgvFilterPopup.DgvMonthYearColumnFilter();
            this.m_filterManager.ShowPopup(eMouse.ColumnIndex);
        }

        private void menuFilterClear_Click(object sender, EventArgs e)
        {
            DataGridViewCellMouseEventArgs eMouse = this.menuFilter.Tag as DataGridViewCellMouseEventArgs;
            // Turns off the filter of the clicked column only. The other columns keep theirs.
            this.m_filterManager.ActivateFilter(false, eMouse.ColumnIndex);
        }

        private void menuFilterClearAll_Click(object sender, EventArgs e)
        {
            // Turns off the filter of every column, whichever header opened the menu.
            this.m_filterManager.ActivateAllFilters(false);
        }

        #region Diseñador de componentes
        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // Components owned by the container are released only on an explicit dispose, not when
            // called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTabExportTo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabExportToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabExportToXML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolNew = new System.Windows.Forms.ToolStripButton();
            this.toolOpen = new System.Windows.Forms.ToolStripButton();
            this.toolSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolEditUndo = new System.Windows.Forms.ToolStripButton();
            this.toolEditRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolEditCut = new System.Windows.Forms.ToolStripButton();
            this.toolEditCopy = new System.Windows.Forms.ToolStripButton();
            this.toolEditPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolRunQuery = new System.Windows.Forms.ToolStripButton();
            this.toolStopQuery = new System.Windows.Forms.ToolStripButton();
            this.toolCheckQuery = new System.Windows.Forms.ToolStripButton();
            this.toolExportToExcel = new System.Windows.Forms.ToolStripButton();
            this.toolExportToXML = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.splitQuery = new System.Windows.Forms.SplitContainer();
            this.textSql = new ScintillaNet.Scintilla();
            this.tabQueryResult = new System.Windows.Forms.TabControl();
            this.tabPageGrid = new System.Windows.Forms.TabPage();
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
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolQueryUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolQueryUndo = new System.Windows.Forms.ToolStripButton();
            this.toolQueryFilterLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolQueryFilter = new System.Windows.Forms.ToolStripComboBox();
            this.gridQuery = new DataPortConsole.Controls.DataGridViewEx();
            this.tabPageMessages = new System.Windows.Forms.TabPage();
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.tabOleDbSchema = new System.Windows.Forms.TabPage();
            this.gridOleDbSchema = new System.Windows.Forms.DataGridView();
            this.tabNetSchema = new System.Windows.Forms.TabPage();
            this.gridNetSchema = new System.Windows.Forms.DataGridView();
            this.imlTab = new System.Windows.Forms.ImageList(this.components);
            this.menuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuGridCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuEditCtxUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCtxRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditCtxCut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCtxCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCtxPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditFind = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuQueryExecute = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFormatFonts = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFormatFontsEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFormatFontsGrids = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.backgrounLoad = new System.ComponentModel.BackgroundWorker();
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.backgroundExec = new System.ComponentModel.BackgroundWorker();
            this.backgroundValid = new System.ComponentModel.BackgroundWorker();
            this.menuFilter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuFilterFree = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilterSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilterRange = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilterMonthAndYear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFilterClear = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFilterClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTab.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.splitQuery.Panel1.SuspendLayout();
            this.splitQuery.Panel2.SuspendLayout();
            this.splitQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textSql)).BeginInit();
            this.tabQueryResult.SuspendLayout();
            this.tabPageGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindNav)).BeginInit();
            this.bindNav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindSrc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery)).BeginInit();
            this.tabPageMessages.SuspendLayout();
            this.tabOleDbSchema.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridOleDbSchema)).BeginInit();
            this.tabNetSchema.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridNetSchema)).BeginInit();
            this.menuGrid.SuspendLayout();
            this.menuEditContext.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.menuFilter.SuspendLayout();
            this.SuspendLayout();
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
            this.menuTabExportToExcel.Enabled = false;
            this.menuTabExportToExcel.Image = global::DataPortConsole.Properties.Resources.ExcelDoc;
            this.menuTabExportToExcel.Name = "menuTabExportToExcel";
            this.menuTabExportToExcel.Size = new System.Drawing.Size(100, 22);
            this.menuTabExportToExcel.Text = "&Excel";
            this.menuTabExportToExcel.ToolTipText = "Export query data to Microsoft Excel";
            this.menuTabExportToExcel.Click += new System.EventHandler(this.menuTabExportToExcel_Click);
            // 
            // menuTabExportToXML
            // 
            this.menuTabExportToXML.Enabled = false;
            this.menuTabExportToXML.Image = global::DataPortConsole.Properties.Resources.XmlDoc;
            this.menuTabExportToXML.Name = "menuTabExportToXML";
            this.menuTabExportToXML.Size = new System.Drawing.Size(100, 22);
            this.menuTabExportToXML.Text = "&Xml";
            this.menuTabExportToXML.Click += new System.EventHandler(this.menuTabExportToXML_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNew,
            this.toolOpen,
            this.toolSave,
            this.toolStripSeparator2,
            this.toolEditUndo,
            this.toolEditRedo,
            this.toolStripSeparator3,
            this.toolEditCut,
            this.toolEditCopy,
            this.toolEditPaste,
            this.toolStripSeparator1,
            this.toolRunQuery,
            this.toolStopQuery,
            this.toolCheckQuery,
            this.toolExportToExcel,
            this.toolExportToXML,
            this.toolStripSeparator4});
            this.toolStripMain.Location = new System.Drawing.Point(0, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(550, 25);
            this.toolStripMain.TabIndex = 1;
            this.toolStripMain.Text = "toolStrip1";
            this.toolStripMain.Visible = false;
            // 
            // toolNew
            // 
            this.toolNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolNew.Image = global::DataPortConsole.Properties.Resources.DocumentHS;
            this.toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNew.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolNew.MergeIndex = 0;
            this.toolNew.Name = "toolNew";
            this.toolNew.Size = new System.Drawing.Size(23, 22);
            this.toolNew.Text = "toolStripButton2";
            this.toolNew.ToolTipText = "New SQL query";
            this.toolNew.Click += new System.EventHandler(this.toolNew_Click);
            // 
            // toolOpen
            // 
            this.toolOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolOpen.Image = global::DataPortConsole.Properties.Resources.openHS;
            this.toolOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolOpen.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolOpen.MergeIndex = 1;
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(23, 22);
            this.toolOpen.Text = "toolStripButton2";
            this.toolOpen.ToolTipText = "Open an existing SQL query";
            this.toolOpen.Click += new System.EventHandler(this.toolOpen_Click);
            // 
            // toolSave
            // 
            this.toolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSave.Image = global::DataPortConsole.Properties.Resources.saveHS;
            this.toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSave.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolSave.MergeIndex = 2;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(23, 22);
            this.toolSave.Text = "toolStripButton2";
            this.toolSave.ToolTipText = "Save SQL query text";
            this.toolSave.Click += new System.EventHandler(this.toolSave_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator2.MergeIndex = 3;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolEditUndo
            // 
            this.toolEditUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolEditUndo.Image = global::DataPortConsole.Properties.Resources.Edit_UndoHS;
            this.toolEditUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEditUndo.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolEditUndo.MergeIndex = 4;
            this.toolEditUndo.Name = "toolEditUndo";
            this.toolEditUndo.Size = new System.Drawing.Size(23, 22);
            this.toolEditUndo.Text = "toolStripButton2";
            this.toolEditUndo.ToolTipText = "Undo editing";
            this.toolEditUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
            // 
            // toolEditRedo
            // 
            this.toolEditRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolEditRedo.Image = global::DataPortConsole.Properties.Resources.Edit_RedoHS;
            this.toolEditRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEditRedo.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolEditRedo.MergeIndex = 5;
            this.toolEditRedo.Name = "toolEditRedo";
            this.toolEditRedo.Size = new System.Drawing.Size(23, 22);
            this.toolEditRedo.Text = "toolStripButton2";
            this.toolEditRedo.ToolTipText = "Redo editing";
            this.toolEditRedo.Click += new System.EventHandler(this.menuEditRedo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator3.MergeIndex = 6;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolEditCut
            // 
            this.toolEditCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolEditCut.Image = global::DataPortConsole.Properties.Resources.CutHS;
            this.toolEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEditCut.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolEditCut.MergeIndex = 7;
            this.toolEditCut.Name = "toolEditCut";
            this.toolEditCut.Size = new System.Drawing.Size(23, 22);
            this.toolEditCut.Text = "toolEditCut";
            this.toolEditCut.ToolTipText = "Cut selected text to Clipboard";
            this.toolEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
            // 
            // toolEditCopy
            // 
            this.toolEditCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolEditCopy.Image = global::DataPortConsole.Properties.Resources.CopyHS;
            this.toolEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEditCopy.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolEditCopy.MergeIndex = 8;
            this.toolEditCopy.Name = "toolEditCopy";
            this.toolEditCopy.Size = new System.Drawing.Size(23, 22);
            this.toolEditCopy.Text = "toolStripButton1";
            this.toolEditCopy.ToolTipText = "Copy selected text to Clipboard";
            this.toolEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // toolEditPaste
            // 
            this.toolEditPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolEditPaste.Image = global::DataPortConsole.Properties.Resources.PasteHS;
            this.toolEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEditPaste.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolEditPaste.MergeIndex = 9;
            this.toolEditPaste.Name = "toolEditPaste";
            this.toolEditPaste.Size = new System.Drawing.Size(23, 22);
            this.toolEditPaste.Text = "toolStripButton1";
            this.toolEditPaste.ToolTipText = "Paste text from Clipboard";
            this.toolEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator1.MergeIndex = 10;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolRunQuery
            // 
            this.toolRunQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRunQuery.Image = global::DataPortConsole.Properties.Resources.FormRunHS;
            this.toolRunQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRunQuery.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolRunQuery.MergeIndex = 11;
            this.toolRunQuery.Name = "toolRunQuery";
            this.toolRunQuery.Size = new System.Drawing.Size(23, 22);
            this.toolRunQuery.Text = "Run";
            this.toolRunQuery.ToolTipText = "Execute the SQL command";
            this.toolRunQuery.Click += new System.EventHandler(this.toolButtonRun_Click);
            // 
            // toolStopQuery
            // 
            this.toolStopQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStopQuery.Enabled = false;
            this.toolStopQuery.Image = global::DataPortConsole.Properties.Resources.StopHS;
            this.toolStopQuery.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStopQuery.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStopQuery.MergeIndex = 12;
            this.toolStopQuery.Name = "toolStopQuery";
            this.toolStopQuery.Size = new System.Drawing.Size(23, 22);
            this.toolStopQuery.Text = "toolStripButton2";
            this.toolStopQuery.ToolTipText = "Attempts to stop query execution";
            this.toolStopQuery.Click += new System.EventHandler(this.toolStopQuery_Click);
            // 
            // toolCheckQuery
            // 
            this.toolCheckQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolCheckQuery.Image = global::DataPortConsole.Properties.Resources.CheckGrammarHS;
            this.toolCheckQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCheckQuery.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolCheckQuery.MergeIndex = 13;
            this.toolCheckQuery.Name = "toolCheckQuery";
            this.toolCheckQuery.Size = new System.Drawing.Size(23, 22);
            this.toolCheckQuery.Text = "toolStripButton1";
            this.toolCheckQuery.ToolTipText = "Check the SQL command syntax";
            this.toolCheckQuery.Click += new System.EventHandler(this.toolCheckQuery_Click);
            // 
            // toolExportToExcel
            // 
            this.toolExportToExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolExportToExcel.Enabled = false;
            this.toolExportToExcel.Image = global::DataPortConsole.Properties.Resources.ExcelDoc;
            this.toolExportToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExportToExcel.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolExportToExcel.MergeIndex = 14;
            this.toolExportToExcel.Name = "toolExportToExcel";
            this.toolExportToExcel.Size = new System.Drawing.Size(23, 22);
            this.toolExportToExcel.Text = "toolStripButton1";
            this.toolExportToExcel.ToolTipText = "Export query data to Microsoft Excel";
            this.toolExportToExcel.Click += new System.EventHandler(this.toolExportToExcel_Click);
            // 
            // toolExportToXML
            // 
            this.toolExportToXML.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolExportToXML.Enabled = false;
            this.toolExportToXML.Image = global::DataPortConsole.Properties.Resources.XmlDoc;
            this.toolExportToXML.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExportToXML.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolExportToXML.MergeIndex = 15;
            this.toolExportToXML.Name = "toolExportToXML";
            this.toolExportToXML.Size = new System.Drawing.Size(23, 22);
            this.toolExportToXML.Text = "toolStripButton2";
            this.toolExportToXML.ToolTipText = "Export query data to XML";
            this.toolExportToXML.Click += new System.EventHandler(this.toolExportToXML_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator4.MergeIndex = 16;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // splitQuery
            // 
            this.splitQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitQuery.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitQuery.Location = new System.Drawing.Point(0, 0);
            this.splitQuery.Name = "splitQuery";
            this.splitQuery.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitQuery.Panel1
            // 
            this.splitQuery.Panel1.Controls.Add(this.textSql);
            // 
            // splitQuery.Panel2
            // 
            this.splitQuery.Panel2.Controls.Add(this.tabQueryResult);
            this.splitQuery.Size = new System.Drawing.Size(550, 417);
            this.splitQuery.SplitterDistance = 199;
            this.splitQuery.TabIndex = 2;
            this.splitQuery.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitQuery_SplitterMoved);
            // 
            // textSql
            // 
            this.textSql.AllowDrop = true;
            this.textSql.AutoComplete.IsCaseSensitive = false;
            this.textSql.AutoComplete.ListString = "";
            this.textSql.ConfigurationManager.CustomLocation = "ScintillaNET.xml";
            this.textSql.ConfigurationManager.Language = "sql";
            this.textSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textSql.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textSql.Indentation.BackspaceUnindents = true;
            this.textSql.Indentation.IndentWidth = 4;
            this.textSql.Indentation.TabWidth = 4;
            this.textSql.Lexing.Lexer = ScintillaNet.Lexer.Sql;
            this.textSql.Lexing.LexerName = "sql";
            this.textSql.Lexing.LineCommentPrefix = "--";
            this.textSql.Lexing.StreamCommentPrefix = "/*";
            this.textSql.Lexing.StreamCommentSufix = "*/";
            this.textSql.Location = new System.Drawing.Point(0, 0);
            this.textSql.Name = "textSql";
            this.textSql.Size = new System.Drawing.Size(550, 199);
            this.textSql.TabIndex = 1;
            this.textSql.UseFont = true;
            this.textSql.FileDrop += new System.EventHandler<ScintillaNet.FileDropEventArgs>(this.textSql_FileDrop);
            this.textSql.TextChanged += new System.EventHandler(this.textSql_TextChanged);
            // 
            // tabQueryResult
            // 
            this.tabQueryResult.Controls.Add(this.tabPageGrid);
            this.tabQueryResult.Controls.Add(this.tabPageMessages);
            this.tabQueryResult.Controls.Add(this.tabOleDbSchema);
            this.tabQueryResult.Controls.Add(this.tabNetSchema);
            this.tabQueryResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabQueryResult.ImageList = this.imlTab;
            this.tabQueryResult.Location = new System.Drawing.Point(0, 0);
            this.tabQueryResult.Name = "tabQueryResult";
            this.tabQueryResult.SelectedIndex = 0;
            this.tabQueryResult.Size = new System.Drawing.Size(550, 214);
            this.tabQueryResult.TabIndex = 0;
            // 
            // tabPageGrid
            // 
            this.tabPageGrid.Controls.Add(this.bindNav);
            this.tabPageGrid.Controls.Add(this.gridQuery);
            this.tabPageGrid.ImageIndex = 0;
            this.tabPageGrid.Location = new System.Drawing.Point(4, 23);
            this.tabPageGrid.Name = "tabPageGrid";
            this.tabPageGrid.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGrid.Size = new System.Drawing.Size(542, 187);
            this.tabPageGrid.TabIndex = 0;
            this.tabPageGrid.Text = "Grid";
            this.tabPageGrid.ToolTipText = "Grid with data from the query";
            this.tabPageGrid.UseVisualStyleBackColor = true;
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
            this.toolStripSeparator5,
            this.toolQueryUpdate,
            this.toolQueryUndo,
            this.toolQueryFilterLabel,
            this.toolQueryFilter});
            this.bindNav.Location = new System.Drawing.Point(3, 3);
            this.bindNav.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindNav.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindNav.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindNav.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindNav.Name = "bindNav";
            this.bindNav.PositionItem = this.bindingNavigatorPositionItem;
            this.bindNav.Size = new System.Drawing.Size(536, 25);
            this.bindNav.TabIndex = 2;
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
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolQueryUpdate
            // 
            this.toolQueryUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolQueryUpdate.Enabled = false;
            this.toolQueryUpdate.Image = global::DataPortConsole.Properties.Resources.saveHS;
            this.toolQueryUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolQueryUpdate.Name = "toolQueryUpdate";
            this.toolQueryUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolQueryUpdate.Text = "toolStripButton1";
            this.toolQueryUpdate.ToolTipText = "Update changes";
            this.toolQueryUpdate.Click += new System.EventHandler(this.toolQueryUpdate_Click);
            // 
            // toolQueryUndo
            // 
            this.toolQueryUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolQueryUndo.Enabled = false;
            this.toolQueryUndo.Image = global::DataPortConsole.Properties.Resources.Undo_16;
            this.toolQueryUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolQueryUndo.Name = "toolQueryUndo";
            this.toolQueryUndo.Size = new System.Drawing.Size(23, 22);
            this.toolQueryUndo.Text = "toolStripButton1";
            this.toolQueryUndo.ToolTipText = "Undo changes to the selected row";
            this.toolQueryUndo.Click += new System.EventHandler(this.toolQueryUndo_Click);
            // 
            // toolQueryFilterLabel
            // 
            this.toolQueryFilterLabel.Name = "toolQueryFilterLabel";
            this.toolQueryFilterLabel.Size = new System.Drawing.Size(80, 22);
            this.toolQueryFilterLabel.Text = "Row state filter:";
            // 
            // toolQueryFilter
            // 
            this.toolQueryFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolQueryFilter.Enabled = false;
            this.toolQueryFilter.Items.AddRange(new object[] {
            "All Rows",
            "Inserted",
            "Updated",
            "Deleted",
            "All Changes"});
            this.toolQueryFilter.Name = "toolQueryFilter";
            this.toolQueryFilter.Size = new System.Drawing.Size(121, 25);
            this.toolQueryFilter.SelectedIndexChanged += new System.EventHandler(this.toolQueryFilter_SelectedIndexChanged);
            // 
            // gridQuery
            // 
            this.gridQuery.AllowUserToAddRows = false;
            this.gridQuery.AllowUserToDeleteRows = false;
            this.gridQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridQuery.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridQuery.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridQuery.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridQuery.Location = new System.Drawing.Point(3, 31);
            this.gridQuery.MultiSelect = false;
            this.gridQuery.Name = "gridQuery";
            this.gridQuery.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridQuery.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridQuery.RowTemplate.Height = 20;
            this.gridQuery.Size = new System.Drawing.Size(536, 153);
            this.gridQuery.TabIndex = 0;
            this.gridQuery.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridQuery_CellMouseClick);
            this.gridQuery.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridQuery_RowEnter);
            // 
            // tabPageMessages
            // 
            this.tabPageMessages.Controls.Add(this.txtMsg);
            this.tabPageMessages.ImageIndex = 1;
            this.tabPageMessages.Location = new System.Drawing.Point(4, 23);
            this.tabPageMessages.Name = "tabPageMessages";
            this.tabPageMessages.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMessages.Size = new System.Drawing.Size(542, 187);
            this.tabPageMessages.TabIndex = 1;
            this.tabPageMessages.Text = "Messages";
            this.tabPageMessages.ToolTipText = "Messages generated during query execution";
            this.tabPageMessages.UseVisualStyleBackColor = true;
            // 
            // txtMsg
            // 
            this.txtMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMsg.Font = new System.Drawing.Font("Courier New", 10F);
            this.txtMsg.Location = new System.Drawing.Point(3, 3);
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.ReadOnly = true;
            this.txtMsg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMsg.Size = new System.Drawing.Size(536, 181);
            this.txtMsg.TabIndex = 0;
            // 
            // tabOleDbSchema
            // 
            this.tabOleDbSchema.Controls.Add(this.gridOleDbSchema);
            this.tabOleDbSchema.Location = new System.Drawing.Point(4, 23);
            this.tabOleDbSchema.Name = "tabOleDbSchema";
            this.tabOleDbSchema.Padding = new System.Windows.Forms.Padding(3);
            this.tabOleDbSchema.Size = new System.Drawing.Size(542, 187);
            this.tabOleDbSchema.TabIndex = 2;
            this.tabOleDbSchema.Text = "OLE DB Schema";
            this.tabOleDbSchema.UseVisualStyleBackColor = true;
            // 
            // gridOleDbSchema
            // 
            this.gridOleDbSchema.AllowUserToAddRows = false;
            this.gridOleDbSchema.AllowUserToDeleteRows = false;
            this.gridOleDbSchema.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridOleDbSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridOleDbSchema.Location = new System.Drawing.Point(3, 3);
            this.gridOleDbSchema.Name = "gridOleDbSchema";
            this.gridOleDbSchema.ReadOnly = true;
            this.gridOleDbSchema.Size = new System.Drawing.Size(536, 181);
            this.gridOleDbSchema.TabIndex = 0;
            // 
            // tabNetSchema
            // 
            this.tabNetSchema.Controls.Add(this.gridNetSchema);
            this.tabNetSchema.Location = new System.Drawing.Point(4, 23);
            this.tabNetSchema.Name = "tabNetSchema";
            this.tabNetSchema.Padding = new System.Windows.Forms.Padding(3);
            this.tabNetSchema.Size = new System.Drawing.Size(542, 187);
            this.tabNetSchema.TabIndex = 3;
            this.tabNetSchema.Text = "ADO .NET Schema";
            this.tabNetSchema.UseVisualStyleBackColor = true;
            // 
            // gridNetSchema
            // 
            this.gridNetSchema.AllowUserToAddRows = false;
            this.gridNetSchema.AllowUserToDeleteRows = false;
            this.gridNetSchema.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridNetSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridNetSchema.Location = new System.Drawing.Point(3, 3);
            this.gridNetSchema.Name = "gridNetSchema";
            this.gridNetSchema.ReadOnly = true;
            this.gridNetSchema.Size = new System.Drawing.Size(536, 181);
            this.gridNetSchema.TabIndex = 0;
            // 
            // imlTab
            // 
            this.imlTab.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTab.ImageStream")));
            this.imlTab.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTab.Images.SetKeyName(0, "Table.ico");
            this.imlTab.Images.SetKeyName(1, "eventlogInfo.ico");
            // 
            // menuGrid
            // 
            this.menuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuGridCopy});
            this.menuGrid.Name = "menuGrid";
            this.menuGrid.Size = new System.Drawing.Size(145, 26);
            // 
            // menuGridCopy
            // 
            this.menuGridCopy.Image = global::DataPortConsole.Properties.Resources.CopyHS;
            this.menuGridCopy.Name = "menuGridCopy";
            this.menuGridCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuGridCopy.Size = new System.Drawing.Size(144, 22);
            this.menuGridCopy.Text = "&Copy";
            this.menuGridCopy.Click += new System.EventHandler(this.menuGridCopy_Click);
            // 
            // menuEditContext
            // 
            this.menuEditContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditCtxUndo,
            this.menuEditCtxRedo,
            this.toolStripMenuItem2,
            this.menuEditCtxCut,
            this.menuEditCtxCopy,
            this.menuEditCtxPaste});
            this.menuEditContext.Name = "menuEdit";
            this.menuEditContext.Size = new System.Drawing.Size(104, 120);
            this.menuEditContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuEdit_Opening);
            // 
            // menuEditCtxUndo
            // 
            this.menuEditCtxUndo.Image = global::DataPortConsole.Properties.Resources.Edit_UndoHS;
            this.menuEditCtxUndo.Name = "menuEditCtxUndo";
            this.menuEditCtxUndo.Size = new System.Drawing.Size(103, 22);
            this.menuEditCtxUndo.Text = "Undo";
            this.menuEditCtxUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
            // 
            // menuEditCtxRedo
            // 
            this.menuEditCtxRedo.Image = global::DataPortConsole.Properties.Resources.Edit_RedoHS;
            this.menuEditCtxRedo.Name = "menuEditCtxRedo";
            this.menuEditCtxRedo.Size = new System.Drawing.Size(103, 22);
            this.menuEditCtxRedo.Text = "Redo";
            this.menuEditCtxRedo.Click += new System.EventHandler(this.menuEditRedo_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(100, 6);
            // 
            // menuEditCtxCut
            // 
            this.menuEditCtxCut.Image = global::DataPortConsole.Properties.Resources.CutHS;
            this.menuEditCtxCut.Name = "menuEditCtxCut";
            this.menuEditCtxCut.Size = new System.Drawing.Size(103, 22);
            this.menuEditCtxCut.Text = "Cut";
            this.menuEditCtxCut.Click += new System.EventHandler(this.menuEditCut_Click);
            // 
            // menuEditCtxCopy
            // 
            this.menuEditCtxCopy.Image = global::DataPortConsole.Properties.Resources.CopyHS;
            this.menuEditCtxCopy.Name = "menuEditCtxCopy";
            this.menuEditCtxCopy.Size = new System.Drawing.Size(103, 22);
            this.menuEditCtxCopy.Text = "Copy";
            this.menuEditCtxCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // menuEditCtxPaste
            // 
            this.menuEditCtxPaste.Image = global::DataPortConsole.Properties.Resources.PasteHS;
            this.menuEditCtxPaste.Name = "menuEditCtxPaste";
            this.menuEditCtxPaste.Size = new System.Drawing.Size(103, 22);
            this.menuEditCtxPaste.Text = "Paste";
            this.menuEditCtxPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuTools,
            this.menuFormat});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(550, 24);
            this.mainMenu.TabIndex = 3;
            this.mainMenu.Visible = false;
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileOpen,
            this.menuFileSave,
            this.menuFileSaveAs,
            this.toolStripMenuItem4,
            this.menuFilePageSetup,
            this.menuFilePrint,
            this.toolStripMenuItem7});
            this.menuFile.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.menuFile.MergeIndex = 0;
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 20);
            this.menuFile.Text = "&File";
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Image = global::DataPortConsole.Properties.Resources.openHS;
            this.menuFileOpen.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.menuFileOpen.MergeIndex = 1;
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuFileOpen.Size = new System.Drawing.Size(155, 22);
            this.menuFileOpen.Text = "&Open...";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuFileSave
            // 
            this.menuFileSave.Image = global::DataPortConsole.Properties.Resources.saveHS;
            this.menuFileSave.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuFileSave.MergeIndex = 2;
            this.menuFileSave.Name = "menuFileSave";
            this.menuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuFileSave.Size = new System.Drawing.Size(155, 22);
            this.menuFileSave.Text = "&Save";
            this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
            // 
            // menuFileSaveAs
            // 
            this.menuFileSaveAs.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuFileSaveAs.MergeIndex = 3;
            this.menuFileSaveAs.Name = "menuFileSaveAs";
            this.menuFileSaveAs.Size = new System.Drawing.Size(155, 22);
            this.menuFileSaveAs.Text = "Save &As...";
            this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem4.MergeIndex = 4;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(152, 6);
            // 
            // menuFilePageSetup
            // 
            this.menuFilePageSetup.Image = global::DataPortConsole.Properties.Resources.PrintSetupHS;
            this.menuFilePageSetup.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuFilePageSetup.MergeIndex = 5;
            this.menuFilePageSetup.Name = "menuFilePageSetup";
            this.menuFilePageSetup.Size = new System.Drawing.Size(155, 22);
            this.menuFilePageSetup.Text = "Page Set&up...";
            this.menuFilePageSetup.Click += new System.EventHandler(this.menuFilePageSetup_Click);
            // 
            // menuFilePrint
            // 
            this.menuFilePrint.Image = global::DataPortConsole.Properties.Resources.PrintHS;
            this.menuFilePrint.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuFilePrint.MergeIndex = 6;
            this.menuFilePrint.Name = "menuFilePrint";
            this.menuFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.menuFilePrint.Size = new System.Drawing.Size(155, 22);
            this.menuFilePrint.Text = "&Print...";
            this.menuFilePrint.Click += new System.EventHandler(this.menuFilePrint_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem7.MergeIndex = 7;
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(152, 6);
            // 
            // menuEdit
            // 
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditUndo,
            this.menuEditRedo,
            this.toolStripMenuItem3,
            this.menuEditCut,
            this.menuEditCopy,
            this.menuEditPaste,
            this.toolStripMenuItem6,
            this.menuEditFind});
            this.menuEdit.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Size = new System.Drawing.Size(39, 20);
            this.menuEdit.Text = "&Edit";
            this.menuEdit.DropDownOpening += new System.EventHandler(this.menuEdit_DropDownOpening);
            // 
            // menuEditUndo
            // 
            this.menuEditUndo.Image = global::DataPortConsole.Properties.Resources.Edit_UndoHS;
            this.menuEditUndo.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditUndo.MergeIndex = 0;
            this.menuEditUndo.Name = "menuEditUndo";
            this.menuEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.menuEditUndo.Size = new System.Drawing.Size(146, 22);
            this.menuEditUndo.Text = "&Undo";
            this.menuEditUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
            // 
            // menuEditRedo
            // 
            this.menuEditRedo.Image = global::DataPortConsole.Properties.Resources.Edit_RedoHS;
            this.menuEditRedo.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditRedo.MergeIndex = 1;
            this.menuEditRedo.Name = "menuEditRedo";
            this.menuEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.menuEditRedo.Size = new System.Drawing.Size(146, 22);
            this.menuEditRedo.Text = "&Redo";
            this.menuEditRedo.Click += new System.EventHandler(this.menuEditRedo_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem3.MergeIndex = 2;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(143, 6);
            // 
            // menuEditCut
            // 
            this.menuEditCut.Image = global::DataPortConsole.Properties.Resources.CutHS;
            this.menuEditCut.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditCut.MergeIndex = 3;
            this.menuEditCut.Name = "menuEditCut";
            this.menuEditCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.menuEditCut.Size = new System.Drawing.Size(146, 22);
            this.menuEditCut.Text = "Cu&t";
            this.menuEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
            // 
            // menuEditCopy
            // 
            this.menuEditCopy.Image = global::DataPortConsole.Properties.Resources.CopyHS;
            this.menuEditCopy.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditCopy.MergeIndex = 4;
            this.menuEditCopy.Name = "menuEditCopy";
            this.menuEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuEditCopy.Size = new System.Drawing.Size(146, 22);
            this.menuEditCopy.Text = "&Copy";
            this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // menuEditPaste
            // 
            this.menuEditPaste.Image = global::DataPortConsole.Properties.Resources.PasteHS;
            this.menuEditPaste.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditPaste.MergeIndex = 5;
            this.menuEditPaste.Name = "menuEditPaste";
            this.menuEditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.menuEditPaste.Size = new System.Drawing.Size(146, 22);
            this.menuEditPaste.Text = "&Paste";
            this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem6.MergeIndex = 6;
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(143, 6);
            // 
            // menuEditFind
            // 
            this.menuEditFind.Image = global::DataPortConsole.Properties.Resources.FindHS;
            this.menuEditFind.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditFind.MergeIndex = 7;
            this.menuEditFind.Name = "menuEditFind";
            this.menuEditFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.menuEditFind.Size = new System.Drawing.Size(146, 22);
            this.menuEditFind.Text = "&Find...";
            this.menuEditFind.Click += new System.EventHandler(this.menuEditFind_Click);
            // 
            // menuTools
            // 
            this.menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.menuQueryExecute});
            this.menuTools.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.menuTools.MergeIndex = 2;
            this.menuTools.Name = "menuTools";
            this.menuTools.Size = new System.Drawing.Size(48, 20);
            this.menuTools.Text = "&Tools";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(130, 6);
            // 
            // menuQueryExecute
            // 
            this.menuQueryExecute.Image = global::DataPortConsole.Properties.Resources.FormRunHS;
            this.menuQueryExecute.Name = "menuQueryExecute";
            this.menuQueryExecute.ShortcutKeyDisplayString = "F5";
            this.menuQueryExecute.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.menuQueryExecute.Size = new System.Drawing.Size(133, 22);
            this.menuQueryExecute.Text = "Execute";
            this.menuQueryExecute.Click += new System.EventHandler(this.menuQueryExecute_Click);
            // 
            // menuFormat
            // 
            this.menuFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFormatFonts});
            this.menuFormat.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuFormat.MergeIndex = 3;
            this.menuFormat.Name = "menuFormat";
            this.menuFormat.Size = new System.Drawing.Size(57, 20);
            this.menuFormat.Text = "F&ormat";
            // 
            // menuFormatFonts
            // 
            this.menuFormatFonts.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFormatFontsEditor,
            this.menuFormatFontsGrids});
            this.menuFormatFonts.Image = global::DataPortConsole.Properties.Resources.FontHS;
            this.menuFormatFonts.Name = "menuFormatFonts";
            this.menuFormatFonts.Size = new System.Drawing.Size(103, 22);
            this.menuFormatFonts.Text = "&Fonts";
            // 
            // menuFormatFontsEditor
            // 
            this.menuFormatFontsEditor.Name = "menuFormatFontsEditor";
            this.menuFormatFontsEditor.Size = new System.Drawing.Size(105, 22);
            this.menuFormatFontsEditor.Text = "Editor";
            this.menuFormatFontsEditor.Click += new System.EventHandler(this.menuFormatFontsEditor_Click);
            // 
            // menuFormatFontsGrids
            // 
            this.menuFormatFontsGrids.Name = "menuFormatFontsGrids";
            this.menuFormatFontsGrids.Size = new System.Drawing.Size(105, 22);
            this.menuFormatFontsGrids.Text = "Grids";
            this.menuFormatFontsGrids.Click += new System.EventHandler(this.menuFormatFontsGrids_Click);
            // 
            // backgrounLoad
            // 
            this.backgrounLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgrounLoad_DoWork);
            this.backgrounLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgrounLoad_RunWorkerCompleted);
            // 
            // saveFileDlg
            // 
            this.saveFileDlg.DefaultExt = "xml";
            this.saveFileDlg.Filter = "XML Files|*.xml";
            this.saveFileDlg.Title = "Save Table Data as XML";
            // 
            // openFileDlg
            // 
            this.openFileDlg.DefaultExt = "sql";
            this.openFileDlg.Filter = "SQL files|*.sql|All files|*.*";
            this.openFileDlg.Title = "Open SQL file";
            // 
            // backgroundExec
            // 
            this.backgroundExec.WorkerReportsProgress = true;
            this.backgroundExec.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundExec_DoWork);
            this.backgroundExec.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundExec_RunWorkerCompleted);
            this.backgroundExec.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundExec_ProgressChanged);
            // 
            // backgroundValid
            // 
            this.backgroundValid.WorkerReportsProgress = true;
            this.backgroundValid.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundValid_DoWork);
            this.backgroundValid.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundValid_RunWorkerCompleted);
            this.backgroundValid.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundValid_ProgressChanged);
            // 
            // menuFilter
            // 
            this.menuFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFilterFree,
            this.menuFilterSelection,
            this.menuFilterRange,
            this.menuFilterMonthAndYear,
            this.toolStripSeparator6,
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
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(182, 6);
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
            // QueryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 417);
            this.Controls.Add(this.splitQuery);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.mainMenu);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "QueryForm";
            this.ShowInTaskbar = false;
            this.TabText = "Query1.sql";
            this.Text = "Query1.sql";
            this.Deactivate += new System.EventHandler(this.QueryForm_Deactivate);
            this.Activated += new System.EventHandler(this.QueryForm_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.QueryForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QueryForm_FormClosing);
            this.menuTab.ResumeLayout(false);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.splitQuery.Panel1.ResumeLayout(false);
            this.splitQuery.Panel2.ResumeLayout(false);
            this.splitQuery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textSql)).EndInit();
            this.tabQueryResult.ResumeLayout(false);
            this.tabPageGrid.ResumeLayout(false);
            this.tabPageGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindNav)).EndInit();
            this.bindNav.ResumeLayout(false);
            this.bindNav.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindSrc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery)).EndInit();
            this.tabPageMessages.ResumeLayout(false);
            this.tabPageMessages.PerformLayout();
            this.tabOleDbSchema.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridOleDbSchema)).EndInit();
            this.tabNetSchema.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridNetSchema)).EndInit();
            this.menuGrid.ResumeLayout(false);
            this.menuEditContext.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.menuFilter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
        #endregion
}
