/*
 * Shows database tables and their foreign-key links as a zoomable diagram on a WinForms panel.
 * Tables are held as TableDrawing objects in stored (unzoomed) coordinates. Connections are
 * created while painting by PaintRelation and cached in m_connections, where hit testing and
 * canvas sizing read them. Every change queues a zoomed dirty region through ZoomInvalidate.
 * OnPaint redraws just that region into an off-screen bitmap, sized by ResizeCanvas, and copies it
 * to the screen. Mouse input is mapped back to stored coordinates to select, move and resize
 * tables, and drag-and-drop adds tables; LoadDiagram and SaveDiagram sync the drawings with the
 * DiagramProperties table list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dallerex.Data.SqlCe.Core;
using System.Collections.Generic;
using DataPortConsole.Database.Properties;

namespace DataPortConsole.Diagram
{	
	public class DiagramCanvas : Panel
    {
        /// <summary>
        /// Currently selected table; it is painted last with selection styling and is the target of
        /// move and resize drags.
        /// </summary>
        private TableDrawing m_selTable;
        /// <summary>
        /// Selected link; PaintRelation draws it with a 2-pixel pen instead of 1.
        /// </summary>
        private TableConnection m_selConn;
        /// <summary>
        /// Drawings in stored coordinates. List order sets hit-test priority, since
        /// FindTable(Point) returns the first match, and paint order for unselected tables.
        /// </summary>
        private List<TableDrawing> m_tables;
        /// <summary>
        /// Filled by PaintRelation during painting, so it stays empty until the first paint.
        /// FindConnection, DrawingSize and DrawingBounds only see links already painted at least
        /// once.
        /// </summary>
        private List<TableConnection> m_connections;
        /// <summary>
        /// Next free slot for Add(SqlCeTable). It moves 160 right after each add and wraps back to
        /// 32, 160 lower, once the slot plus a 120-wide table passes the client width.
        /// </summary>
        private int m_xLast = 32;
        private int m_yLast = 32;
        /// <summary>
        /// Its height sets caption and row heights in Add(TableDrawing); the caption gets 8 extra
        /// pixels.
        /// </summary>
        private Font m_font = SystemFonts.MenuFont;
        /// <summary>
        /// Smallest width and height ResizeTable allows a table to reach.
        /// </summary>
        private int m_minWidth = 60;
        private int m_minHeight = 60;
        /// <summary>
        /// Zoom factor: stored coordinate times scale gives the canvas pixel. At 1.5, a table at X
        /// 100 is drawn at pixel 150.
        /// </summary>
        private float m_scale = 1.0f;
        /// <summary>
        /// Dirty region in zoomed pixels, grown by ZoomInvalidate and emptied at the end of each
        /// OnPaint.
        /// </summary>
        private Rectangle m_invalidRect = Rectangle.Empty;
        /// <summary>
        /// Distance, in stored coordinates, from the selected table's top-left to the mouse-down
        /// point, so a dragged table keeps its grip instead of jumping to the cursor.
        /// </summary>
        private Size m_offset;
        private DiagramProperties m_diagProps;
        private DatabaseProperties m_dbProps;
        private bool m_bDirty;
        /// <summary>
        /// Back buffer matching the canvas bounds; ResizeCanvas recreates it whenever that size
        /// changes.
        /// </summary>
        private Bitmap m_bmp;
        /// <summary>
        /// Part of the selected table under the mouse-down point; OnMouseMove uses it to choose
        /// between moving and resizing.
        /// </summary>
        private TableHitTest m_tableHitTest;

        /// <summary>
        /// Only stores the property objects; no drawings exist until LoadDiagram or Add is called.
        /// </summary>
        public DiagramCanvas(
            DatabaseProperties dbProps,
            DiagramProperties diagProps)
        {
            m_tables = new List<TableDrawing>();
            m_connections = new List<TableConnection>();
            m_diagProps = diagProps;
            m_dbProps = dbProps;

            // Needed for OnDragEnter, OnDragOver and OnDragDrop to be raised for tables dragged
            // in.
            this.AllowDrop = true;
        }

        /// <summary>
        /// Subscribed in Add(TableDrawing). Looks the drawing up under the new name and repaints
        /// its area; when no drawing has that name, nothing is repainted.
        /// </summary>
        void table_Renamed(object sender, Dallerex.Data.TableRenamedEventArgs e)
        {
            TableDrawing td = FindTable(e.NewName);

            if (td != null)
            {
                ZoomInvalidate(td.InvalidateRect);
            }
        }

        /// <summary>
        /// Subscribed in Add(TableDrawing). Removes the drawing for the dropped table from m_tables
        /// and repaints the whole canvas; a sender that is not a SqlCeTable, or that has no
        /// drawing, is ignored.
        /// </summary>
        void table_Dropped(object sender, System.EventArgs e)
        {
            SqlCeTable table = sender as SqlCeTable;

            if (table != null)
            {
                TableDrawing td = FindTable(table.Name);

                if (td != null)
                {
                    m_tables.Remove(td);
                    ZoomInvalidate();
                }
            }
        }

        /// <summary>
        /// Null until ResizeCanvas has run while the canvas has a parent.
        /// </summary>
        public Bitmap GetBitmap()
        {
            return m_bmp;
        }

        public TableDrawing SelectedTable
        {
            get { return m_selTable; }
            set 
            {
                // Invalidates the old and new selection areas so both redraw, then raises
                // TableSelected even when the value is unchanged or null.
                if (m_selTable != null)
                {
                    ZoomInvalidate(m_selTable.InvalidateRect);
                }

                m_selTable = value;

                if (m_selTable != null)
                {
                    ZoomInvalidate(m_selTable.InvalidateRect);
                }

                if (TableSelected != null)
                {
                    TableSelected(this, new TableSelectedEventArgs(m_selTable));
                }
            }
        }

        public bool IsDirty
        {
            get { return m_bDirty; }
        }

        public event EventHandler<System.EventArgs> DiagramChanged;

        public event EventHandler<TableSelectedEventArgs> TableSelected;

        public event EventHandler<ConnectionSelectedEventArgs> ConnectionSelected;

        /// <summary>
        /// Raises DiagramChanged both when the flag is set and when it is cleared, so listeners can
        /// follow the saved state either way.
        /// </summary>
        private void EnableSave(bool bEnable)
        {
            m_bDirty = bEnable;

            if (DiagramChanged != null)
            {
                DiagramChanged(this, EventArgs.Empty);
            }
        }

        private Font DefaultTableFont
        {
            get { return m_font; }
            set { m_font = value; }
        }

        public TableConnection SelectedConnection
        {
            get { return m_selConn; }
        }

        public float PageScale
        {
            get { return m_scale; }
            set 
            {
                // Invalidating before and after the scale change covers both the old and the new
                // zoomed extent; ResizeCanvas in between resizes the panel and the back buffer.
                ZoomInvalidate(this.Bounds);
                m_scale = value;
                ResizeCanvas();
                ZoomInvalidate(this.Bounds);
            }
        }

        /// <summary>
        /// Sets row heights, subscribes to the table's rename and drop events and to the drawing's
        /// Updated event, then appends. It neither resizes nor invalidates; callers do that
        /// afterwards.
        /// </summary>
        private void Add(TableDrawing table)
        {
            table.CaptionHeight = m_font.Height + 8;
            table.ColumnHeight = m_font.Height;
            table.Table.Renamed += new EventHandler<Dallerex.Data.TableRenamedEventArgs>(table_Renamed);
            table.Table.Dropped += new EventHandler<EventArgs>(table_Dropped);
            table.Updated +=new EventHandler<EventArgs>(grTable_Updated);
            m_tables.Add(table);
        }

        public void Add(SqlCeTable table)
        {
            Add(table, m_xLast, m_yLast);
        }

        /// <summary>
        /// Creates a 120×120 drawing at x, y in stored coordinates. A table with no saved diagram
        /// entry gets the diagram font (bold for the caption) and a new entry recording this first
        /// rectangle.
        /// </summary>
        public void Add(Dallerex.Data.DbTable table, int x, int y)
        {
            TableDrawing tableDrawing = new TableDrawing(
                table,
                m_dbProps);

            tableDrawing.Location = new Point(x, y);
            tableDrawing.Size = new Size(120, 120);

            if (!m_diagProps.HasTable(table.Name))
            {
                tableDrawing.ColumnFont = m_diagProps.Font;
                tableDrawing.CaptionFont = new Font(m_diagProps.Font, FontStyle.Bold);
                m_diagProps.Tables.Add(
                    new DiagramTableProperties(table.Name, new Rectangle(tableDrawing.Location, tableDrawing.Size)));
            }

            Add(tableDrawing);

            // Example: x 32 gives a next slot of 192; with a client width of 300, 192 + 120 = 312
            // is too wide, so the slot wraps to X 32 and y + 160.
            m_xLast = x + 160;

            if (m_xLast + 120 > this.ClientRectangle.Width)
            {
                m_xLast = 32;
                m_yLast = y + 160;
            }

            // The schema is loaded on demand so the drawing has column rows and GetItemOffset can
            // find them.
            if (table.Columns.Count == 0)
            {
                table.LoadSchema();
            }

            // The canvas and buffer are resized before invalidating so the new table's area lies
            // inside the bitmap.
            ResizeCanvas();
            ZoomInvalidate(tableDrawing.InvalidateRect);
            InvalidateConnections(tableDrawing);
            EnableSave(true);
        }

        /// <summary>
        /// Repaints the changed drawing and every link touching it; Update then paints at once
        /// instead of waiting for the message queue.
        /// </summary>
        void grTable_Updated(object sender, EventArgs e)
        {
            TableDrawing table = sender as TableDrawing;

            if(!(table ==  null))
            {
                ZoomInvalidate(table.InvalidateRect);
                InvalidateConnections(table);

                this.Update();
            }
        }

        /// <summary>
        /// Finds the saved entry whose name matches, then removes that entry and the drawing
        /// together. The drawing leaves m_tables only when such an entry is found. Every cached
        /// link with either end on the table is dropped, and the diagram is marked dirty.
        /// </summary>
        public void Remove(TableDrawing table)
        {
            for (int i = 0; i < m_diagProps.Tables.Count; i++)
            {
                if (m_diagProps.Tables[i].Name == table.Name)
                {
                    m_diagProps.Tables.RemoveAt(i);
                    m_tables.Remove(table);
                    break;
                }
            }

            for (int i = 0; i < m_connections.Count; i++)
            {
                TableConnection conn = m_connections[i];

                if (conn.ForeignKey.Table == table.Table || conn.ForeignKey.RefTable == table.Table)
                {
                    m_connections.RemoveAt(i);
                    // Steps back because RemoveAt shifts the next link into index i, which must
                    // still be checked.
                    i--;
                }
            }

            EnableSave(true);
            ZoomInvalidate();
        }

        /// <summary>
        /// Extent from the origin to the farthest right and bottom edge of any table or cached
        /// link, plus a 2-pixel margin, in stored coordinates. It is 0×0 when empty. A single
        /// 120×120 table at (32, 32) gives 154×154.
        /// </summary>
        public Size DrawingSize
		{
			get
			{
				int x = 0;
				int y = 0;

				foreach(TableDrawing td in m_tables)
				{
					x = Math.Max(x, (td.Width + td.Location.X + 2));
					y = Math.Max(y, (td.Height + td.Location.Y + 2));
				}

				foreach(TableConnection conn in m_connections)
				{
					x = Math.Max(x, (conn.FullRect.Width + conn.FullRect.X + 2));
					y = Math.Max(y, (conn.FullRect.Height + conn.FullRect.Y + 2));
				}

				return new Size(x, y);
			}
		}

        /// <summary>
        /// Smallest rectangle around all tables and cached links, in stored coordinates. The first
        /// table seeds the minimum. Tables at (32, 40) and (200, 10), both 120×120, give X 32, Y
        /// 10, right 322, bottom 162, so the result is (32, 10, 290, 152). With no tables and no
        /// links, the result is (-1, -1, 1, 1).
        /// </summary>
        public Rectangle DrawingBounds
        {
            get
            {
                int xmin = -1;
                int ymin = -1;
                int xmax = 0;
                int ymax = 0;

                foreach (TableDrawing td in m_tables)
                {
                    if (xmin == -1)
                    {
                        xmin = td.Location.X;
                        ymin = td.Location.Y;
                    }

                    xmin = Math.Min(xmin, td.Location.X);
                    ymin = Math.Min(ymin, td.Location.Y);
                    xmax = Math.Max(xmax, (td.Width + td.Location.X + 2));
                    ymax = Math.Max(ymax, (td.Height + td.Location.Y + 2));
                }

                foreach (TableConnection conn in m_connections)
                {
                    xmin = Math.Min(xmin, conn.FullRect.X);
                    ymin = Math.Min(ymin, conn.FullRect.Y);
                    xmax = Math.Max(xmax, (conn.FullRect.Width + conn.FullRect.X + 2));
                    ymax = Math.Max(ymax, (conn.FullRect.Height + conn.FullRect.Y + 2));
                }

                int x = xmin;
                int y = ymin;
                int width = xmax - xmin;
                int height = ymax - ymin;

                return new Rectangle(x, y, width, height);
            }
        }

        /// <summary>
        /// Does nothing without a parent. The canvas becomes the drawing size times the scale, but
        /// never smaller than the parent's client area. A 400×300 drawing at 0.5 gives 200×150,
        /// which is then raised to the parent's size. The bitmap is replaced only when its size
        /// differs, and the old one is disposed first.
        /// </summary>
        private void ResizeCanvas()
        {
            if (this.Parent == null) return;

            Size size = this.DrawingSize;

            this.Bounds = new Rectangle(this.Bounds.X, this.Bounds.Y,
                (int)(size.Width * m_scale),
                (int)(size.Height * m_scale));

            if (this.Parent.ClientRectangle.Width > this.Width)
            {
                this.Width = this.Parent.ClientRectangle.Width;
            }

            if (this.Parent.ClientRectangle.Height > this.Height)
            {
                this.Height = this.Parent.ClientRectangle.Height;
            }

            if (m_bmp == null || m_bmp.Width != Bounds.Width || m_bmp.Height != Bounds.Height)
            {
                if (m_bmp != null)
                {
                    m_bmp.Dispose();
                }

                m_bmp = new Bitmap(Bounds.Width, Bounds.Height);
            }
        }

        /// <summary>
        /// Builds a drawing for each saved entry whose table still exists in the database; entries
        /// for missing tables are skipped but stay in the list. Saved location and size are
        /// restored, and colour and fonts are restored only when set. It ends with a full
        /// synchronous repaint and a clean state.
        /// </summary>
        public void LoadDiagram()
        {
            SqlCeDatabase db = m_diagProps.DatabaseProperties.Database;

            for (int i = 0; i < m_diagProps.Tables.Count; i++)
            {
                DiagramTableProperties tblProps = m_diagProps.Tables[i];

                if (db.Tables.Contains(tblProps.Name))
                {
                    SqlCeTable table = db.Tables[tblProps.Name] as SqlCeTable;

                    TableDrawing tableCtrl = new TableDrawing(
                        table,
                        m_dbProps);

                    tableCtrl.Location = tblProps.Rectangle.Location;
                    tableCtrl.Size = tblProps.Rectangle.Size;

                    if (tblProps.Color != System.Drawing.Color.Empty)
                    {
                        tableCtrl.Color = tblProps.Color;
                    }

                    if (tblProps.CaptionFont != null)
                    {
                        tableCtrl.CaptionFont = tblProps.CaptionFont;
                    }

                    if (tblProps.ColumnFont != null)
                    {
                        tableCtrl.ColumnFont = tblProps.ColumnFont;
                    }

                    Add(tableCtrl);
                    // Switched on only after the drawing has been registered through Add.
                    tableCtrl.UpdateEnabled = true;

                    if (table.Columns.Count == 0)
                    {
                        table.LoadSchema();
                    }
                }
            }

            ResizeCanvas();
            ZoomInvalidate();
            this.Update();
            EnableSave(false);
        }

        /// <summary>
        /// When dirty, rebuilds the saved table list from the current drawings in list order; when
        /// clean, the list is left as it is. Either way the dirty flag is cleared and
        /// DiagramChanged is raised.
        /// </summary>
        public void SaveDiagram()
        {
            if (m_bDirty)
            {
                m_diagProps.Tables.Clear();

                for (int i = 0; i < m_tables.Count; i++)
                {
                    TableDrawing td = m_tables[i];
                    DiagramTableProperties tblProps = new DiagramTableProperties(td);
                    m_diagProps.Tables.Add(tblProps);
                }
            }

            this.EnableSave(false);
        }

        /// <summary>
        /// Returns the first drawing whose Name equals the given string by ordinal comparison, or
        /// null if none does.
        /// </summary>
        private TableDrawing FindTable(string strTableName)
        {
            for (int i = 0; i < m_tables.Count; i++)
            {
                TableDrawing td = m_tables[i];

                if (td.Name == strTableName)
                {
                    return td;
                }
            }

            return null;
        }

        /// <summary>
        /// Takes stored coordinates. Each table's bounds are grown by 1 pixel on every side so a
        /// click on the border still hits it; where tables overlap, the earlier one in the list
        /// wins.
        /// </summary>
        private TableDrawing FindTable(Point pt)
        {
            for (int i = 0; i < m_tables.Count; i++)
            {
                TableDrawing td = m_tables[i];
                Rectangle rect = td.Bounds;
                rect.Inflate(1, 1);

                if (rect.Contains(pt))
                {
                    return td;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the key object by reference, so a reloaded key with the same definition does not
        /// match.
        /// </summary>
        private TableConnection FindConnection(SqlCeForeignKey fk)
        {
            for (int i = 0; i < m_connections.Count; i++)
            {
                TableConnection conn = m_connections[i];

                if (conn.ForeignKey == fk)
                {
                    return conn;
                }
            }

            return null;
        }

        private TableConnection FindConnection(Point pt)
        {
            for (int i = 0; i < m_connections.Count; i++)
            {
                TableConnection conn = m_connections[i];

                if (conn.Contains(pt))
                {
                    return conn;
                }
            }

            return null;
        }

        /// <summary>
        /// Invalidates the cached area of every link whose foreign-key or referenced table is this
        /// drawing's table.
        /// </summary>
        private void InvalidateConnections(TableDrawing table)
        {
            for (int i = 0; i < m_connections.Count; i++)
            {
                TableConnection conn = m_connections[i];

                if (conn.ForeignKey.Table == table.Table || conn.ForeignKey.RefTable == table.Table)
                {
                    ZoomInvalidate(conn.FullRect);
                }
            }
        }

        /// <summary>
        /// Draws one foreign-key link as three orthogonal segments: across from (x1, y1) to x3,
        /// down or up to y2, then across to x2. Only the first column of each key locates its row
        /// through GetItemOffset. The 16×16 end squares and the overall area are stored in the
        /// cached TableConnection, which is created on the first paint of this key.
        /// </summary>
        private void PaintRelation(
            Graphics graphics, 
            TableDrawing tblCtrlPK, 
            TableDrawing tblCtrlFK, 
            SqlCeForeignKey fk)
        {
            int x1;
            int y1;
            int x2;
            int y2;
            int x3;
            int x;
            int y;
            int width;
            int height;
            int xPK;
            int yPK;
            int xFK;
            int yFK;

            Point loc = tblCtrlPK.Location;
            int left1 = loc.X;
            int top1 = loc.Y;
            int right1 = left1 + tblCtrlPK.Size.Width;
            
            Point locfk = tblCtrlFK.Location;
            int left2 = locfk.X;
            int top2 = locfk.Y;
            int right2 = left2 + tblCtrlFK.Size.Width;

            Pen pen;

            TableConnection conn = FindConnection(fk);

            // On the first paint of a key, no connection exists yet, so the link cannot be drawn
            // bold then.
            if (conn == m_selConn && conn != null)
            {
                pen = new Pen(Color.Black, 2);
            }
            else
            {
                pen = new Pen(Color.Black, 1);
            }

            // Tables that overlap horizontally, within a 32-pixel margin, get a bracket-shaped
            // route. Both ends sit on the right edges and loop out 32 pixels past the farther one.
            // Example: PK right edge 220, FK spanning 150 to 270: 220 lies within 118 to 302, so
            // x3 = 270 + 32 = 302.
            if (left1 >= left2 - 32 && left1 <= right2 + 32
                ||
                right1 >= left2 - 32 && right1 <= right2 + 32)
            {
                x1 = right1;
                y1 = top1 + tblCtrlPK.GetItemOffset(fk.RefColumns[0].Name);
                x2 = right2;
                y2 = top2 + tblCtrlFK.GetItemOffset(fk.Columns[0].Name);

                if (right1 < right2)
                {
                    x3 = right2 + 32;
                }
                else
                {
                    x3 = right1 + 32;
                }

                // End squares start 8 pixels above the row offset so the 16-pixel square is
                // centred on the line.
                xPK = x1;
                yPK = y1 - 8;
                xFK = x2;
                yFK = y2 - 8;

                x = Math.Min(xPK, xFK) + 1;
                y = Math.Min(yPK, yFK);
                // Runs from the nearer end to the loop, widened further by the wider table's
                // width.
                width = x3 - x + Math.Max(tblCtrlFK.Width, tblCtrlPK.Width);
                height = Math.Max(yPK, yFK) + 16 - y + 1;
            }
            else
            {
                // Side-by-side tables are joined from the left table's right edge to the right
                // table's left edge, with the vertical segment at the midpoint. A right edge at
                // 220 and a left edge at 400 give x3 = 310.
                if (left1 < left2)
                {
                    x1 = right1;
                    y1 = top1 + tblCtrlPK.GetItemOffset(fk.RefColumns[0].Name);
                    x2 = left2;
                    y2 = top2 + tblCtrlFK.GetItemOffset(fk.Columns[0].Name);

                    xPK = x1;
                    yPK = y1 - 8;
                    // Puts the FK square 16 pixels left of the FK table's left edge, so its circle
                    // lies outside the table.
                    xFK = x2 - 16;
                    yFK = y2 - 8;
                }
                else
                {
                    // When the foreign-key table is on the left, the end points are swapped. The
                    // column lookups follow their tables (Columns against the FK table, RefColumns
                    // against the PK table), and the marker positions follow x1/x2 accordingly.
                    x1 = right2;
                    y1 = top2 + tblCtrlFK.GetItemOffset(fk.Columns[0].Name);
                    x2 = left1;
                    y2 = top1 + tblCtrlPK.GetItemOffset(fk.RefColumns[0].Name);

                    xPK = x2 - 16;
                    yPK = y2 - 8;
                    xFK = x1;
                    yFK = y1 - 8;
                }

                x3 = (x2 + x1) / 2;

                x = Math.Min(xPK, xFK) + 1;
                y = Math.Min(yPK, yFK);
                // 17 covers the 16-pixel square plus one pixel.
                width = Math.Max(xPK, xFK) + 17 - x;
                height = Math.Max(yPK, yFK) + 17 - y;
            }

            graphics.DrawLine(pen, x1, y1, x3, y1);
            graphics.DrawLine(pen, x3, y1, x3, y2);
            graphics.DrawLine(pen, x3, y2, x2, y2);

            // Only the FK end gets a visible marker, a white-filled circle inset 2 pixels in its
            // square; the PK square is kept only for hit testing.
            graphics.FillEllipse(Brushes.White, xFK + 2, yFK + 2, 12, 12);
            graphics.DrawEllipse(pen, xFK + 2, yFK + 2, 12, 12);

            Rectangle rectPK = new Rectangle(xPK, yPK, 16, 16);
            Rectangle rectFK = new Rectangle(xFK, yFK, 16, 16);

            // A link becomes clickable and counts toward DrawingSize only after this first paint
            // adds it to the cache.
            if (conn == null)
            {
                conn = new TableConnection(
                    fk, 
                    rectPK, 
                    rectFK, 
                    new Rectangle(x, y, width, height));
                
                m_connections.Add(conn);
            }
            else
            {
                conn.PKRect = rectPK;
                conn.FKRect = rectFK;
                conn.FullRect = new Rectangle(x, y, width, height);
            }

            pen.Dispose();
        }

        /// <summary>
        /// The clip rectangle is in zoomed pixels, so each table's stored bounds are zoomed before
        /// the overlap test, and tables outside it are skipped. The selected table is skipped in
        /// the loop and painted last with the selection flag, so it appears on top.
        /// </summary>
        private void PaintTables(Graphics graphics, Rectangle clipRect)
        {
            for (int i = 0; i < m_tables.Count; i++)
            {
                TableDrawing td = m_tables[i];

                if (td == m_selTable) continue;

                Rectangle rectCtrl = RealToZoom(td.Bounds);
                Rectangle rect = Rectangle.Intersect(clipRect, rectCtrl);

                if (!rect.IsEmpty)
                {
                    td.Paint(graphics, false);
                }
            }

            if (m_selTable != null)
            {
                Rectangle rect1 = Rectangle.Intersect(clipRect, RealToZoom(m_selTable.Bounds));

                if (!rect1.IsEmpty)
                {
                    m_selTable.Paint(graphics, true);
                }
            }
        }

        private void PaintRelations(Graphics graphics, Rectangle clipRect)
        {
            // A reloaded schema (a new key, a table designed) has new key objects; the old ones' connections go.
            m_connections.RemoveAll(c => !c.ForeignKey.Table.ForeignKeys.Contains(c.ForeignKey));
            // A link is drawn only when the referenced table also has a drawing on this canvas.
            for (int i = 0; i < m_tables.Count; i++)
            {
                TableDrawing tableCtrl = m_tables[i];
                SqlCeTable table = tableCtrl.Table as SqlCeTable;

                for (int j = 0; j < table.ForeignKeys.Count; j++)
                {
                    SqlCeForeignKey fk = table.ForeignKeys[j] as SqlCeForeignKey;

                    TableDrawing relTableCtrl = this.FindTable(fk.RefTable.Name);

                    if (relTableCtrl != null)
                    {
                        this.PaintRelation(graphics, relTableCtrl, tableCtrl, fk);
                    }
                }
            }
        }

        /// <summary>
        /// Queues the whole canvas for repainting.
        /// </summary>
        public void Repaint()
        {
            ZoomInvalidate();
        }

        private void ZoomInvalidate()
        {
            // Replaces any queued region with the full canvas bounds.
            m_invalidRect = this.Bounds;
            this.Invalidate(m_invalidRect);
        }

        private void ZoomInvalidate(Rectangle rect)
        {
            // Grows the queued region by the zoomed rectangle; the region keeps growing until the
            // next OnPaint empties it.
            m_invalidRect = Rectangle.Union(m_invalidRect, RealToZoom(rect));
            this.Invalidate(m_invalidRect);
        }

        private Point ZoomToReal(Point pt)
        {
            // Divides by the scale and truncates: pixel 151 at scale 1.5 gives 100.
            return new Point((int)(pt.X / m_scale), (int)(pt.Y / m_scale));
        }

        private Point RealToZoom(Point pt)
        {
            return new Point((int)(pt.X * m_scale), (int)(pt.Y * m_scale));
        }

        private Rectangle ZoomToReal(Rectangle rect)
        {
            int x = (int)(rect.Left / m_scale);
            int y = (int)(rect.Top / m_scale);
            int width = (int)(rect.Width / m_scale);
            int height = (int)(rect.Height / m_scale);

            return new Rectangle(x, y, width, height);
        }

        private Rectangle RealToZoom(Rectangle rect)
        {
            // Each component is scaled and truncated on its own, so a zoomed width can come out a
            // pixel short.
            int x = (int)(rect.Left * m_scale);
            int y = (int)(rect.Top * m_scale);
            int width = (int)(rect.Width * m_scale);
            int height = (int)(rect.Height * m_scale);

            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Places the table's top-left at the pointer minus the grab offset, and invalidates the
        /// old and new areas and the attached links. The canvas is then resized, since the table
        /// may now extend it. Update paints at once so the table follows the mouse, and the diagram
        /// is marked dirty.
        /// </summary>
        private void MoveTable(Point pt)
        {
            ZoomInvalidate(m_selTable.InvalidateRect);
            m_selTable.Location = new Point(pt.X - m_offset.Width, pt.Y - m_offset.Height);
            ZoomInvalidate(m_selTable.InvalidateRect);
            InvalidateConnections(m_selTable);
            ResizeCanvas();
            Update();

            EnableSave(true);
        }

        private void ResizeTable(Point pt)
        {
            // Distance from the table's top-left to the pointer: for right and bottom edges this
            // is the new size, and for left and top edges it is how far that edge moves inward.
            int width = pt.X - m_selTable.Location.X;
            int height = pt.Y - m_selTable.Location.Y;

            ZoomInvalidate(m_selTable.InvalidateRect);

            switch (m_tableHitTest)
            {
                // Moves the left edge to the pointer and shrinks the width by the same amount,
                // keeping the right edge fixed. For a table at X 100, width 200, with the pointer
                // at 130, the width becomes 170, the X becomes 130, and the right edge stays at
                // 300. Pointer positions left of the canvas are ignored.
                case TableHitTest.Left:

                    if (pt.X >= 0 && (m_selTable.Width - width) >= m_minWidth)
                    {
                        m_selTable.Location = new Point(pt.X, m_selTable.Location.Y);
                        m_selTable.Width -= width;
                    }
                    break;

                case TableHitTest.Right:

                    if (width >= m_minWidth)
                    {
                        m_selTable.Width = width;
                    }
                    break;

                case TableHitTest.Top:

                    if (pt.Y >= 0 && (m_selTable.Height - height) >= m_minHeight)
                    {
                        m_selTable.Location = new Point(m_selTable.Location.X, pt.Y);
                        m_selTable.Height -= height;
                    }
                    break;

                case TableHitTest.BottomLeft:

                    // The height is applied first; the left edge moves only if the remaining width
                    // still meets the minimum.
                    if (pt.X >= 0 && height >= m_minHeight)
                    {
                        m_selTable.Height = height;

                        if ((m_selTable.Width - width) >= m_minWidth)
                        {
                            m_selTable.Location = new Point(pt.X, m_selTable.Location.Y);
                            m_selTable.Width -= width;
                        }
                    }
                    break;

                case TableHitTest.Bottom:

                    if (height >= m_minHeight)
                    {
                        m_selTable.Height = height;
                    }
                    break;

                case TableHitTest.BottomRight:

                    if (width >= m_minWidth && height >= m_minHeight)
                    {
                        m_selTable.Width = width;
                        m_selTable.Height = height;
                    }
                    break;

                case TableHitTest.TopLeft:

                    // Each axis is adjusted on its own, so one edge can move while the other is
                    // held at the minimum.
                    if (pt.X >= 0 && pt.Y >= 0)
                    {
                        if ((m_selTable.Width - width) >= m_minWidth)
                        {
                            m_selTable.Location = new Point(pt.X, m_selTable.Location.Y);
                            m_selTable.Width -= width;
                        }

                        if ((m_selTable.Height - height) >= m_minHeight)
                        {
                            m_selTable.Location = new Point(m_selTable.Location.X, pt.Y);
                            m_selTable.Height -= height;
                        }
                    }
                    break;

                case TableHitTest.TopRight:

                    if (pt.Y >= 0 && width >= m_minWidth)
                    {
                        m_selTable.Width = width;

                        if ((m_selTable.Height - height) >= m_minHeight)
                        {
                            m_selTable.Location = new Point(m_selTable.Location.X, pt.Y);
                            m_selTable.Height -= height;
                        }
                    }
                    break;
            }

            // Invalidates the new area and the attached links, resizes the canvas, paints at once
            // and marks the diagram dirty even when no branch changed the table.
            ZoomInvalidate(m_selTable.InvalidateRect);
            InvalidateConnections(m_selTable);
            ResizeCanvas();
            Update();

            EnableSave(true);
        }

        /// <summary>
        /// Draws links and then tables straight into the given graphics at the current zoom, with
        /// no background fill and no back buffer; clipRect is in zoomed units, as in OnPaint.
        /// </summary>
        public void Print(Graphics graphics, Rectangle clipRect)
        {
            graphics.ScaleTransform(m_scale, m_scale);
            this.PaintRelations(graphics, clipRect);
            this.PaintTables(graphics, clipRect);
        }

        /// <summary>
        /// Left empty so the panel never erases its background; OnPaint clears the dirty region to
        /// white in the back buffer instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The buffer is missing until ResizeCanvas has run with a parent, so default painting
            // is used until then.
            if (m_bmp == null)
            {
                base.OnPaint(e);
                return;
            }

            // When no region was queued by ZoomInvalidate, the invalidation came from Windows
            // itself, so the clip rectangle, already in zoomed pixels like the queued region, is
            // used instead.
            if (m_invalidRect.IsEmpty)
            {
                if (e.ClipRectangle.IsEmpty)
                {
                    return;
                }

                m_invalidRect = e.ClipRectangle;
            }

            // Redraws only the queued region. It grows the region by a pixel and clears it to
            // white, then draws links under tables with the zoom transform. The transform is reset
            // before copying, so the region is copied as the same pixel rectangle from buffer to
            // screen.
            Graphics vg = Graphics.FromImage(m_bmp);

            try
            {
                m_invalidRect.Inflate(1, 1);
                vg.FillRectangle(Brushes.White, m_invalidRect);
                vg.ScaleTransform(m_scale, m_scale);
                this.PaintRelations(vg, m_invalidRect);
                this.PaintTables(vg, m_invalidRect);
                vg.ResetTransform();
                e.Graphics.DrawImage(m_bmp, m_invalidRect, m_invalidRect, GraphicsUnit.Pixel);
                // Emptied so the next paint raised by Windows falls back to its own clip
                // rectangle.
                m_invalidRect = Rectangle.Empty;
            }
            finally
            {
                if (vg != null)
                {
                    vg.Dispose();
                }
            }
        }

        /// <summary>
        /// Works in stored coordinates. A left or right press clears the old selection and picks
        /// the table under the pointer; a link is looked up only when no table is hit. For a table,
        /// the hit part and the grab offset are recorded for the drag. TableSelected is raised on
        /// every such press, with null for empty space, but ConnectionSelected only when a link is
        /// hit.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Point pt = ZoomToReal(e.Location);
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left ||
                e.Button == MouseButtons.Right)
            {
                TableDrawing newSelTable = FindTable(pt);

                if (m_selTable != null)
                {
                    ZoomInvalidate(m_selTable.InvalidateRect);
                }

                if (m_selConn != null)
                {
                    Rectangle rect = RealToZoom(m_selConn.FullRect);
                    rect.Inflate(1, 1);
                    ZoomInvalidate(rect);
                    m_selConn = null;
                }

                m_tableHitTest = TableHitTest.None;

                if (newSelTable != null)
                {
                    ZoomInvalidate(newSelTable.InvalidateRect);
                    m_tableHitTest = newSelTable.HitTest(pt);
                    m_offset.Width = pt.X - newSelTable.Location.X;
                    m_offset.Height = pt.Y - newSelTable.Location.Y;
                }
                else
                {
                    TableConnection newSelConn = FindConnection(pt);

                    if (newSelConn != null)
                    {
                        ZoomInvalidate(newSelConn.FullRect);
                    }

                    m_selConn = newSelConn;
                }

                // Assigned to the field rather than SelectedTable, whose setter would invalidate
                // the areas and raise TableSelected a second time.
                m_selTable = newSelTable;

                if (TableSelected != null)
                {
                    TableSelected(this, new TableSelectedEventArgs(m_selTable));
                }

                if (m_selConn != null && ConnectionSelected != null)
                {
                    ConnectionSelected(this, new ConnectionSelectedEventArgs(m_selConn));
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);            
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point pt = ZoomToReal(e.Location);

            base.OnMouseMove(e);

            // Dragging with the left button moves the selected table from its caption and resizes
            // it from any other hit part; with no button pressed, only the cursor shape follows
            // the edge or corner under the pointer.
            if (e.Button == MouseButtons.Left)
            {
                if (m_selTable != null)
                {
                    if (m_tableHitTest == TableHitTest.Caption)
                    {
                        MoveTable(pt);
                    }
                    else if (m_tableHitTest != TableHitTest.None)
                    {
                        ResizeTable(pt);
                    }
                }
                else
                {
                    // A left drag that began on empty space clears the hit part, so no later move
                    // or resize happens.
                    m_tableHitTest = TableHitTest.None;
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.None)
            {
                TableDrawing td = this.FindTable(pt);

                if (td != null)
                {
                    TableHitTest hit = td.HitTest(pt);

                    switch (hit)
                    {
                        case TableHitTest.Top:
                        case TableHitTest.Bottom:
                            this.Cursor = Cursors.SizeNS;
                            break;

                        case TableHitTest.Left:
                        case TableHitTest.Right:
                            this.Cursor = Cursors.SizeWE;
                            break;

                        case TableHitTest.TopRight:
                        case TableHitTest.BottomLeft:
                            this.Cursor = Cursors.SizeNESW;
                            break;

                        case TableHitTest.TopLeft:
                        case TableHitTest.BottomRight:
                            this.Cursor = Cursors.SizeNWSE;
                            break;

                        default:
                            this.Cursor = Cursors.Arrow;
                            break;
                    }
                }
                else
                {
                    this.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Accepts a copy only for TableProperties whose DatabaseProperties equals this diagram's,
        /// compared with ==; any other data is refused. Public so other controls can forward their
        /// drag events here.
        /// </summary>
        public void DragEnterImpl(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TableProperties)))
            {
                TableProperties objProps = e.Data.GetData(typeof(TableProperties)) as TableProperties;

                if (m_diagProps.DatabaseProperties == objProps.DatabaseProperties)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            DragEnterImpl(e);
            base.OnDragEnter(e);
        }

        /// <summary>
        /// Refuses, with a message box, a table already on the diagram by name. Otherwise converts
        /// the screen drop point to client coordinates and adds the table there, then repaints
        /// everything.
        /// </summary>
        public void DragDropImpl(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TableProperties)))
            {
                TableProperties tableProps = e.Data.GetData(typeof(TableProperties)) as TableProperties;

                if (m_diagProps.DatabaseProperties == tableProps.DatabaseProperties)
                {
                    TableDrawing existingTd = FindTable(tableProps.Name);

                    if (existingTd != null)
                    {
                        MessageBox.Show(
                            "This table already exists on this diagram.",
                            "Duplicate Table",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        return;
                    }

                    Point pt = this.PointToClient(new Point(e.X, e.Y));
                    this.Add(tableProps.Table, pt.X, pt.Y);
                    ZoomInvalidate();
                }
            }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            DragDropImpl(e);
            base.OnDragDrop(e);
        }

        /// <summary>
        /// Same acceptance rule as DragEnterImpl, applied again on each move so the effect stays
        /// current during the drag.
        /// </summary>
        public void DragOverImpl(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TableProperties)))
            {
                TableProperties tableProps = e.Data.GetData(typeof(TableProperties)) as TableProperties;

                if (m_diagProps.DatabaseProperties == tableProps.DatabaseProperties)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            DragOverImpl(e);
            base.OnDragOver(e);
        }

        /// <summary>
        /// Uses the system's default drag cursors whenever the effect includes Copy.
        /// </summary>
        public void GiveFeedbackImpl(GiveFeedbackEventArgs e)
        {
            if ((e.Effect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                e.UseDefaultCursors = true;
            }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            GiveFeedbackImpl(e);
            base.OnGiveFeedback(e);
        }
    }
}
