/*
 * Hosts one database's relationship diagram canvas inside a dock window and routes the user's
 * actions to it. The constructor takes the canvas from the diagram properties and subscribes to
 * canvas, database and diagram events. Canvas selection events switch the form's context menu and
 * the main form's property editor between table, connection and diagram. Table menu items open
 * design, browse or grid windows and refresh the explorer or canvas afterwards. Printing runs
 * through one PrintDocument: BeginPrint resets the tiling state, and each PrintPage draws a
 * header, a footer and one tile of the diagram, moving across the drawing first and then down.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using WeifenLuo.WinFormsUI.Docking;
using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Diagram;
using DataPortConsole.Database.Properties;
using Dallerex.Data.Gui;

namespace DataPortConsole
{
    public partial class RelDiagramForm : ConsoleDockContent
    {
        /// <summary>
        /// Used with BeginInvoke so that the database-closed notification is handled on the form's
        /// own thread.
        /// </summary>
        private delegate void DatabaseClosedDelegate();

        private DatabaseProperties m_dbProps = null;
        /// <summary>
        /// Set to false once the database closes. The only place that reads it is
        /// menuTable_Opening, which then cancels the table context menu.
        /// </summary>
        private bool m_bEnabled = true;
        private DiagramProperties m_diagProps = null;
        private ConsoleForm m_mainForm = null;
        /// <summary>
        /// Supplied by the diagram properties and added as a child control. It holds the drawing,
        /// the current selection and the dirty state.
        /// </summary>
        private DiagramCanvas m_canvas = null;

        /// <summary>
        /// Pages printed in the current job. BeginPrint resets it to 0 and PrintPage increments it
        /// before drawing, so the first page shows {pagenumber} as 1.
        /// </summary>
        private int m_nPage = 0;
        private Font m_printFont = SystemFonts.MenuFont;
        /// <summary>
        /// Top-left corner, in canvas coordinates, of the diagram tile that the next PrintPage call
        /// prints.
        /// </summary>
        private int m_xPrint = 0;
        private int m_yPrint = 0;
        /// <summary>
        /// Header and footer band heights, each one line of the print font, set in BeginPrint.
        /// </summary>
        private int m_headerHeight = 0;
        private int m_footerHeight = 0;

        public RelDiagramForm(ConsoleForm mainForm, DatabaseProperties dbProps, 
            DiagramProperties diagProps)
        {
            m_dbProps = dbProps;
            m_diagProps = diagProps;

            m_mainForm = mainForm;            
            InitializeComponent();
            // The dock pane sizes the window. Under Mono an AutoSize form also grows itself to the
            // canvas, which is at least the client area, and the two layouts never end.
            AutoSize = false;
            // With Dock None the canvas keeps its own size at the origin, so the form's AutoScroll
            // range covers the whole drawing.
            m_canvas = diagProps.GetCanvas();
            m_canvas.Dock = DockStyle.None;
            m_canvas.Location = new Point(0, 0);
            Controls.Add(m_canvas);            

            // These three events drive the save button, the choice of context menu and the
            // property editor's selection.
            m_canvas.DiagramChanged += m_canvas_DiagramChanged;
            m_canvas.TableSelected += m_canvas_TableSelected;
            m_canvas.ConnectionSelected += m_canvas_ConnectionSelected;

            TabPageContextMenuStrip = menuTab;
            dbProps.Changed += dbProps_Changed;
            // The database's Closed event only sets a flag, through Database_Closed and a
            // BeginInvoke.
            dbProps.Database.Closed += Database_Closed;
            TabText = dbProps.GetDisplayName() + ":" + diagProps.Name;
            Text = "Diagram: " + TabText;
            mainForm.PropertyEditor.SelectedObject = diagProps;
            diagProps.Changed += diagProps_Changed;
            diagProps.Deleting += diagProps_Deleting;
            // Back-reference from the diagram properties to the open form; FormClosed clears it.
            m_diagProps.Form = this;
        }

        /// <summary>
        /// A non-null connection gets the relation menu, otherwise the general menu. The property
        /// editor receives e.Connection even when it is null, which empties the editor.
        /// </summary>
        void m_canvas_ConnectionSelected(object sender, ConnectionSelectedEventArgs e)
        {            
            if (e.Connection != null)
            {
                ContextMenuStrip = menuRelation;
            }
            else
            {
                ContextMenuStrip = menuContext;
            }
            m_mainForm.PropertyEditor.SelectedObject = e.Connection;
        }

        /// <summary>
        /// Unlike the connection handler, a null table makes the property editor fall back to the
        /// diagram's own properties instead of showing nothing.
        /// </summary>
        void m_canvas_TableSelected(object sender, TableSelectedEventArgs e)
        {
            if (e.Table != null)
            {
                ContextMenuStrip = menuTable;
            }
            else
            {
                ContextMenuStrip = menuContext;
            }
            if (e.Table != null)
            {
                m_mainForm.PropertyEditor.SelectedObject = e.Table;
            }
            else
            {
                m_mainForm.PropertyEditor.SelectedObject = m_diagProps;
            }
        }

        void m_canvas_DiagramChanged(object sender, EventArgs e)
        {
            // The save button follows the canvas dirty flag, so it is disabled again once the
            // canvas reports that it is clean.
            toolSave.Enabled = m_canvas.IsDirty;
        }

        private void Database_Closed(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle and throws without one. A close that arrives
            // before the handle exists is ignored, and m_bEnabled stays true.
            if (IsHandleCreated)
            {
                BeginInvoke(new DatabaseClosedDelegate(DatabaseClosed));
            }
        }

        private void DatabaseClosed()
        {
            m_bEnabled = false;
        }

        /// <summary>
        /// Copies the stored orientation onto the document before each print, because the
        /// page-setup dialog may have changed it. Printing then raises BeginPrint and one PrintPage
        /// per tile.
        /// </summary>
        private void PrintDiagram()
        {
            m_canvas.SelectedTable = null;
            printDoc.DefaultPageSettings.Landscape =
                m_diagProps.Orientation == PrintOrientation.Landscape;
            if (printDlg.ShowDialog() == DialogResult.OK)
            {
                // Mono's preview leaves its own controller on the document: the print goes to the printer's.
                printDoc.PrintController = new StandardPrintController();
                printDoc.Print();
            }
        }

        private void EnableSave(bool bEnable)
        {
            toolSave.Enabled = bEnable;
        }

        void diagProps_Changed(DiagramProperties diagProps)
        {
            TabText = m_dbProps.GetDisplayName() + ":" + diagProps.Name;
            Text = "Diagram: " + TabText;
        }

        void diagProps_Deleting(DiagramProperties diagProps)
        {
            if (!IsDisposed)
            {
                CloseThis();
            }
        }

        /// <summary>
        /// This title uses the database Shortcut with a "." separator, unlike the constructor and
        /// diagProps_Changed, which use GetDisplayName and ":". It also turns on the save button.
        /// </summary>
        void dbProps_Changed(DatabaseProperties dbProps)
        {
            TabText = dbProps.Shortcut + "." + m_diagProps.Name;
            Text = "Diagram: " + TabText;
            EnableSave(true);
        }

        /// <summary>
        /// Every table chosen in the dialog is cast to SqlCeTable and added to the canvas. The
        /// canvas is repainted once after all of them are added.
        /// </summary>
        private void menuCtxAddTable_Click(object sender, EventArgs e)
        {
            TableSelectDialog dlg = new TableSelectDialog(m_dbProps.Database, m_diagProps);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < dlg.SelectedTables.Count; i++)
                {
                    m_canvas.Add(dlg.SelectedTables[i] as SqlCeTable);
                }
                m_canvas.Repaint();
            }
        }

        /// <summary>
        /// Opening the relation menu resets the form's menu to the general one. A later right-click
        /// on empty space then shows menuContext, unless a selection event switches the menu again.
        /// </summary>
        private void menuRelation_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip = menuContext;
        }
       
        /// <summary>
        /// The dialog gets the table that owns the foreign key behind the selected connection, plus
        /// the key itself. The canvas is repainted only when the dialog returns OK.
        /// </summary>
        private void menuRelationProperties_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedConnection != null)
            {
                TableConnection conn = m_canvas.SelectedConnection;
                SqlCeTable table = conn.ForeignKey.Table as SqlCeTable;
                SqlCeForeignKey constraint = conn.ForeignKey as SqlCeForeignKey;
                ForeignKeyDesignDialog dlg = new ForeignKeyDesignDialog(table, constraint);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_canvas.Repaint();
                }
            }
        }
        /// <summary>
        /// Cancelling here stops the table menu from appearing after the database has closed.
        /// </summary>
        private void menuTable_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !m_bEnabled;
        }

        /// <summary>
        /// On OK, reloads the table's schema before repainting, so the canvas draws the table from
        /// the reloaded schema.
        /// </summary>
        private void menuTableProperties_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                SqlCeTable table = m_canvas.SelectedTable.Table as SqlCeTable;
                TableDesignDialog dlg = new TableDesignDialog(m_mainForm, m_dbProps, table, TableDesignMode.Auto);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    table.LoadSchema();
                    m_canvas.Repaint();
                }
            }
        }

        /// <summary>
        /// Opens a browser window on the selected table with an empty third argument. It becomes an
        /// MDI child of the main form under SystemMdi, and is docked into the DockPanel in every
        /// other document style.
        /// </summary>
        private void menuTableBrowse_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                SqlCeTable table = m_canvas.SelectedTable.Table as SqlCeTable;
                TableBrowserForm frm = new TableBrowserForm(m_mainForm, table, "", m_dbProps);
                if (DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
                {
                    frm.MdiParent = m_mainForm;
                    frm.Show();
                }
                else
                {
                    frm.Show(DockPanel);
                }
            }
        }

        /// <summary>
        /// Reuses the grid form already recorded in the table's TableProperties, if there is one,
        /// so opening a table twice brings back the same window instead of creating a second one.
        /// </summary>
        private void menuTableOpen_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                SqlCeTable table = m_canvas.SelectedTable.Table as SqlCeTable;
                TableProperties tblProps = m_dbProps.GetTableProperties(table);
                TableGridForm frm;
                if (tblProps.GridForm == null)
                {
                    frm = new TableGridForm(m_mainForm, tblProps, m_dbProps);
                }
                else
                {
                    frm = tblProps.GridForm;
                }

                if (DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
                {
                    frm.MdiParent = m_mainForm;
                    frm.Show();
                }
                else
                {
                    frm.Show(DockPanel);
                }
            }
        }

        /// <summary>
        /// A new index only refreshes the data explorer. The canvas is neither reloaded nor
        /// repainted.
        /// </summary>
        private void menuTableNewIndex_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                SqlCeTable table = m_canvas.SelectedTable.Table as SqlCeTable;
                IndexDesignDialog dlg = new IndexDesignDialog(table, null);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_mainForm.DataExplorer.RefreshView();
                }
            }
        }

        /// <summary>
        /// A new foreign key reloads the table schema, refreshes the explorer and repaints the
        /// canvas.
        /// </summary>
        private void menuTableNewForeignKey_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                SqlCeTable table = m_canvas.SelectedTable.Table as SqlCeTable;
                ForeignKeyDesignDialog dlg = new ForeignKeyDesignDialog(table, null);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_canvas.SelectedTable.Table.LoadSchema();
                    m_mainForm.DataExplorer.RefreshView();
                    m_canvas.Repaint();
                }
            }
        }

        /// <summary>
        /// A new unique constraint reloads the schema and refreshes the explorer, without
        /// repainting the canvas.
        /// </summary>
        private void menuTableNewUniqueConstraint_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                SqlCeTable table = m_canvas.SelectedTable.Table as SqlCeTable;
                UniqueDesignDialog dlg = new UniqueDesignDialog(table, null);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_canvas.SelectedTable.Table.LoadSchema();
                    m_mainForm.DataExplorer.RefreshView();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation using the table's name, then hands the drop to
        /// m_dbProps.DropTable. This handler does not touch the canvas.
        /// </summary>
        private void menuTableDrop_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                DialogResult result;
                StringBuilder msg = new StringBuilder();
                msg.Append("Table ");
                msg.Append(m_canvas.SelectedTable.Name);
                msg.Append(" is about to be dropped. Are you sure?");
                result = MessageBox.Show(msg.ToString(), "Warning",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    SqlCeTable table = m_canvas.SelectedTable.Table as SqlCeTable;
                    m_dbProps.DropTable(table);                    
                }
            }
        }
        
        /// <summary>
        /// Takes the table off the diagram only; the database table stays. The selection is cleared
        /// afterwards because the removed drawing may no longer be selected.
        /// </summary>
        private void menuTableRemove_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                DialogResult result = MessageBox.Show("Remove table " + m_canvas.SelectedTable.Name +
                    " from diagram?",
                    "Warning", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    m_canvas.Remove(m_canvas.SelectedTable);
                    m_canvas.SelectedTable = null;
                }
            }
        }

        /// <summary>
        /// The design dialog opens with a null table. On OK, a new SqlCeTable named from
        /// dlg.TableName is added to the database's table collection, then to the explorer view and
        /// to the canvas.
        /// </summary>
        private void menuCtxNewTable_Click(object sender, EventArgs e)
        {
            TableDesignDialog dlg = new TableDesignDialog(m_mainForm, m_dbProps, null, TableDesignMode.Auto);
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                SqlCeTable table = new SqlCeTable(m_dbProps.Database, dlg.TableName);                
                m_dbProps.Database.Tables.Add(table);
                m_mainForm.DataExplorer.RefreshView();
                m_canvas.Add(table);
            }
        }

        private void RelDiagramForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The diagram content is loaded when the form is first shown, not in the constructor.
        /// </summary>
        private void RelDiagramForm_Shown(object sender, EventArgs e)
        {            
            m_canvas.LoadDiagram();
        }

        /// <summary>
        /// Activated merges this form's tool strip into the main tool strip; Deactivate reverts the
        /// merge, so the buttons appear only while this diagram is active.
        /// </summary>
        private void RelDiagramForm_Activated(object sender, EventArgs e)
        {
            ToolStripManager.Merge(toolStripMain, m_mainForm.MainToolStrip);
        }

        private void RelDiagramForm_Deactivate(object sender, EventArgs e)
        {
            ToolStripManager.RevertMerge(m_mainForm.MainToolStrip, toolStripMain);
        }

        /// <summary>
        /// Asks only when the canvas is dirty. Cancel keeps the form open, Yes saves and closes,
        /// and No closes without saving.
        /// </summary>
        private void RelDiagramForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_canvas.IsDirty)
            {
                DialogResult result = MessageBox.Show("Save diagram information?",
                    "Closing", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    m_canvas.SaveDiagram();
                }
            }
        }

        /// <summary>
        /// Detaches the diagram-property handlers, clears the property editor and removes the
        /// back-reference set in the constructor.
        /// </summary>
        private void RelDiagramForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_diagProps.Changed -= diagProps_Changed;
            m_diagProps.Deleting -= diagProps_Deleting;
            m_mainForm.PropertyEditor.SelectedObject = null;
            m_diagProps.Form = null;
        }

        private void RelDiagramForm_LocationChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void toolSave_Click(object sender, EventArgs e)
        {
            m_canvas.SaveDiagram();
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            PrintDiagram();
        }

        /// <summary>
        /// Prepares the document the same way as printing. The preview dialog shares printDoc, so
        /// BeginPrint and PrintPage also run for the preview.
        /// </summary>
        private void toolPreview_Click(object sender, EventArgs e)
        {
            m_canvas.SelectedTable = null;
            printDoc.DefaultPageSettings.Landscape =
                m_diagProps.Orientation == PrintOrientation.Landscape;
            printPreviewDlg.ShowDialog();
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
        /// Runs at the start of each print or preview job. It resets the tile position and page
        /// count and takes the print font from the diagram properties.
        /// </summary>
        private void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            m_nPage = 0;
            m_xPrint = 0;
            m_yPrint = 0;
            m_printFont = m_diagProps.Font;
            m_headerHeight = m_printFont.Height;
            m_footerHeight = m_printFont.Height;
        }

        enum TextAlign
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// Expands the keywords first; text that is empty after expansion draws nothing. Right and
        /// Center alignment are measured from x 0, which matches the header and footer rectangles
        /// because both start at 0. For a 600-wide band and text 100 wide, Right draws at x 500 and
        /// Center at x 250. Left uses rect.Left.
        /// </summary>
        private void Print(string text, Graphics g, RectangleF rect, TextAlign align)
        {
            text = ExpandKeywords(text);
            if (text.Length > 0)
            {
                SizeF size = g.MeasureString(text, m_printFont);
                RectangleF drawRect = new RectangleF();
                Brush brush = new SolidBrush(Color.Black);
                switch (align)
                {
                    case TextAlign.Right:
                        drawRect = new RectangleF(
                            rect.Width - size.Width,
                            rect.Top,
                            size.Width,
                            size.Height);
                        break;
                    case TextAlign.Center:
                        drawRect = new RectangleF(
                            (rect.Width - size.Width) / 2f,
                            rect.Top,
                            size.Width,
                            size.Height);
                        break;
                    case TextAlign.Left:
                        drawRect = new RectangleF(
                            rect.Left,
                            rect.Top,
                            size.Width,
                            size.Height);
                        break;
                }

                g.DrawString(text, m_printFont, brush, drawRect);

                brush.Dispose();
            }
        }

        /// <summary>
        /// Each placeholder is replaced with plain, case-sensitive matching. {pagenumber} takes the
        /// current m_nPage, and the date and time values are read fresh on each call.
        /// </summary>
        private string ExpandKeywords(String text)
        {
            String result = text.Replace("{pagenumber}", m_nPage.ToString());
            result = result.Replace("{datetime}", DateTime.Now.ToString());
            result = result.Replace("{date}", DateTime.Now.ToShortDateString());
            result = result.Replace("{time}", DateTime.Now.ToShortTimeString());
            result = result.Replace("{name}", m_diagProps.Name);
            result = result.Replace("{alias}", m_dbProps.Shortcut);
            result = result.Replace("{filename}", m_dbProps.FileName);
            return result;
        }
        
        /// <summary>
        /// Because printDoc has OriginAtMargins set, (0,0) is the top-left of the margin area. The
        /// header band is the full margin width and one font line tall, with its rule on the band's
        /// last pixel row, headerHeight - 1.
        /// </summary>
        private void PrintHeader(PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen pen = new Pen(m_diagProps.Header.LineColor);

            RectangleF pageHeight = new RectangleF(0, 0,
                e.MarginBounds.Width, m_headerHeight);

            Print(m_diagProps.Header.Text.Left, g, pageHeight, TextAlign.Left);
            Print(m_diagProps.Header.Text.Center, g, pageHeight, TextAlign.Center);
            Print(m_diagProps.Header.Text.Right, g, pageHeight, TextAlign.Right);

            g.DrawLine(pen, 0, m_headerHeight-1, e.MarginBounds.Width, m_headerHeight-1);
            pen.Dispose();
        }

        private void PrintFooter(PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen pen = new Pen(m_diagProps.Footer.LineColor);

            // With a margin height of 1000 and a footer height of 16, the footer text starts at y
            // 984 and the rule is drawn at y 985.
            int height = e.MarginBounds.Height - m_footerHeight + 1;
            RectangleF pageHeight = new RectangleF(0, e.MarginBounds.Height - m_footerHeight,
                e.MarginBounds.Width, m_footerHeight);


            Print(m_diagProps.Footer.Text.Left, g, pageHeight, TextAlign.Left);
            Print(m_diagProps.Footer.Text.Center, g, pageHeight, TextAlign.Center);
            Print(m_diagProps.Footer.Text.Right, g, pageHeight, TextAlign.Right);

            g.DrawLine(pen, 0, height, e.MarginBounds.Width, height);
            pen.Dispose();
        }
        
        /// <summary>
        /// Prints one tile per page. The tile height is the margin height minus the header and
        /// footer. For a 1500x900 drawing, a 600x800 margin and 20-pixel bands, the tile height is
        /// 760. Tiles then start at x 0, 600 and 1200 on y 0, then at the same x positions on y
        /// 760, six pages in all. The job ends when 760+760 reaches 900 or more.
        /// </summary>
        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            int imageHeight = e.MarginBounds.Height - m_headerHeight - m_footerHeight;
            int imageWidth = e.MarginBounds.Width;
            Rectangle drawingRect = new Rectangle(m_xPrint, m_yPrint, e.MarginBounds.Width, imageHeight);
            Rectangle pageRect = new Rectangle(m_xPrint, m_yPrint, 
                e.MarginBounds.Width, imageHeight);            
            Size drawingSize = m_canvas.DrawingSize;
            // Incremented before the header and footer are drawn, so their {pagenumber} shows this
            // page's number.
            m_nPage++;

            PrintHeader(e);
            PrintFooter(e);

            // Shifts the canvas so that the tile's top-left corner lands just below the header.
            // The clip set next is given in canvas coordinates, after this transform.
            g.TranslateTransform(-m_xPrint, -m_yPrint+m_headerHeight);
            g.SetClip(pageRect);
            m_canvas.Print(g, drawingRect);

            // Moves across while part of the drawing's width is still unprinted. Otherwise it
            // returns to x 0 and moves down by one tile height, if any height remains.
            if (m_xPrint + imageWidth < drawingSize.Width)
            {
                m_xPrint += imageWidth;
                e.HasMorePages = true;
                return;
            }

            int height = m_yPrint + imageHeight;
            m_xPrint = 0;
            if (height < drawingSize.Height)
            {
                m_yPrint = height;
                e.HasMorePages = true;
            }
        }
        /// <summary>
        /// Sets the stored orientation on the document before the dialog opens and preloads the six
        /// header and footer texts. On OK it writes them back and reads the orientation from the
        /// document. It then reselects the diagram so the property editor shows the new values.
        /// </summary>
        private void menuFilePageSetup_Click(object sender, EventArgs e)
        {
            PrintSetupDialog dlg = new PrintSetupDialog(printDoc);
            printDoc.DefaultPageSettings.Landscape = 
                m_diagProps.Orientation == PrintOrientation.Landscape;
            dlg.HeaderLeft = m_diagProps.Header.Text.Left;
            dlg.HeaderCenter = m_diagProps.Header.Text.Center;
            dlg.HeaderRight = m_diagProps.Header.Text.Right;
            dlg.FooterLeft = m_diagProps.Footer.Text.Left;
            dlg.FooterCenter = m_diagProps.Footer.Text.Center;
            dlg.FooterRight = m_diagProps.Footer.Text.Right;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_diagProps.Header.Text.Left = dlg.HeaderLeft;
                m_diagProps.Header.Text.Center = dlg.HeaderCenter;
                m_diagProps.Header.Text.Right = dlg.HeaderRight;
                m_diagProps.Footer.Text.Left = dlg.FooterLeft;
                m_diagProps.Footer.Text.Center = dlg.FooterCenter;
                m_diagProps.Footer.Text.Right = dlg.FooterRight;
                m_diagProps.Orientation = printDoc.DefaultPageSettings.Landscape ?
                    PrintOrientation.Landscape : PrintOrientation.Portrait;
                m_mainForm.PropertyEditor.SelectedObject = m_diagProps;

            }
        }
        
        /// <summary>
        /// Clears the check marks in both zoom menus; the caller then checks the chosen level.
        /// Invalidate(false) repaints the form without invalidating its child controls.
        /// </summary>
        private void ResetViewZoom()
        {
            menuViewZoom25.Checked = false;
            menuCtxZoom25.Checked = false;
            menuViewZoom50.Checked = false;
            menuCtxZoom50.Checked = false;
            menuViewZoom75.Checked = false;
            menuCtxZoom75.Checked = false;
            menuViewZoom100.Checked = false;
            menuCtxZoom100.Checked = false;
            menuViewZoom150.Checked = false;
            menuCtxZoom150.Checked = false;
            menuViewZoom200.Checked = false;
            menuCtxZoom200.Checked = false;
            Invalidate(false);
        }
        
        /// <summary>
        /// The View and context zoom items share these handlers. Each one stores the zoom, moves
        /// the check marks in both menus and reselects the diagram so the editor shows the new
        /// value.
        /// </summary>
        private void menuViewZoom200_Click(object sender, EventArgs e)
        {
            m_diagProps.Zoom = 200;
            ResetViewZoom();
            menuViewZoom200.Checked = true;
            menuCtxZoom200.Checked = true;
            m_mainForm.PropertyEditor.SelectedObject = m_diagProps;
        }

        private void menuViewZoom150_Click(object sender, EventArgs e)
        {
            m_diagProps.Zoom = 150;
            ResetViewZoom();
            menuViewZoom150.Checked = true;
            menuCtxZoom150.Checked = true;
            m_mainForm.PropertyEditor.SelectedObject = m_diagProps;
        }

        private void menuViewZoom100_Click(object sender, EventArgs e)
        {
            m_diagProps.Zoom = 100;
            ResetViewZoom();
            menuViewZoom100.Checked = true;
            menuCtxZoom100.Checked = true;
            m_mainForm.PropertyEditor.SelectedObject = m_diagProps;
        }

        private void menuViewZoom75_Click(object sender, EventArgs e)
        {
            m_diagProps.Zoom = 75;
            ResetViewZoom();
            menuViewZoom75.Checked = true;
            menuCtxZoom75.Checked = true;
            m_mainForm.PropertyEditor.SelectedObject = m_diagProps;
        }

        private void menuViewZoom50_Click(object sender, EventArgs e)
        {
            m_diagProps.Zoom = 50;
            ResetViewZoom();
            menuViewZoom50.Checked = true;
            menuCtxZoom50.Checked = true;
            m_mainForm.PropertyEditor.SelectedObject = m_diagProps;
        }

        private void menuViewZoom25_Click(object sender, EventArgs e)
        {
            m_diagProps.Zoom = 25;
            ResetViewZoom();
            menuViewZoom25.Checked = true;
            menuCtxZoom25.Checked = true;
            m_mainForm.PropertyEditor.SelectedObject = m_diagProps;
        }

        /// <summary>
        /// The form has AllowDrop set, so drag events arrive at the form and are passed straight to
        /// the canvas implementations.
        /// </summary>
        private void RelDiagramForm_DragDrop(object sender, DragEventArgs e)
        {
            m_canvas.DragDropImpl(e);
        }

        private void RelDiagramForm_DragEnter(object sender, DragEventArgs e)
        {
            m_canvas.DragEnterImpl(e);
        }

        private void RelDiagramForm_DragOver(object sender, DragEventArgs e)
        {
            m_canvas.DragOverImpl(e);
        }

        private void RelDiagramForm_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            m_canvas.GiveFeedbackImpl(e);
        }

        /// <summary>
        /// Check marks are recomputed from the stored zoom each time the menu opens, so they follow
        /// a zoom changed outside these handlers. A value other than the six listed leaves none of
        /// them checked.
        /// </summary>
        private void menuViewZoom_DropDownOpening(object sender, EventArgs e)
        {
            menuViewZoom200.Checked = m_diagProps.Zoom == 200;
            menuViewZoom150.Checked = m_diagProps.Zoom == 150;
            menuViewZoom100.Checked = m_diagProps.Zoom == 100;
            menuViewZoom75.Checked = m_diagProps.Zoom == 75;
            menuViewZoom50.Checked = m_diagProps.Zoom == 50;
            menuViewZoom25.Checked = m_diagProps.Zoom == 25;
        }

        private void menuCtxZoom_DropDownOpening(object sender, EventArgs e)
        {
            menuCtxZoom200.Checked = m_diagProps.Zoom == 200;
            menuCtxZoom150.Checked = m_diagProps.Zoom == 150;
            menuCtxZoom100.Checked = m_diagProps.Zoom == 100;
            menuCtxZoom75.Checked = m_diagProps.Zoom == 75;
            menuCtxZoom50.Checked = m_diagProps.Zoom == 50;
            menuCtxZoom25.Checked = m_diagProps.Zoom == 25;
        }

        /// <summary>
        /// With a table selected, copies only that table. It paints into a bitmap one pixel larger
        /// in each direction, shifted so the table's location maps to (0,0). With no selection, it
        /// copies the part of the canvas bitmap inside DrawingBounds.
        /// </summary>
        private void menuEditCopy_Click(object sender, EventArgs e)
        {
            if (m_canvas.SelectedTable != null)
            {
                TableDrawing table = m_canvas.SelectedTable;
                using (Bitmap bmp = new Bitmap(table.Width + 1, table.Height +1))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.TranslateTransform(-table.Location.X, -table.Location.Y);
                    table.Paint(g, false);
                    Clipboard.SetImage(bmp);
                }
            }
            else
            {
                Bitmap bmp = m_canvas.GetBitmap();
                Rectangle bounds = m_canvas.DrawingBounds;

                using (Bitmap bmp2 = new Bitmap(bounds.Width, bounds.Height))
                using (Graphics g = Graphics.FromImage(bmp2))
                {
                    // Draws only the DrawingBounds region of the canvas bitmap at (0,0), cropping
                    // away the empty space around the diagram.
                    g.DrawImage(bmp, 0, 0, bounds, GraphicsUnit.Pixel);
                    Clipboard.SetImage(bmp2);
                }                
            }
        }
    }
}
