using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Database.Properties;

namespace DataPortConsole.Diagram
{
  /// <summary>
  /// A table drawn on the diagram: its bounds, selection, colors and fonts, plus hit testing and
  /// painting.
  /// </summary>
  public class TableDrawing : TableProperties
  {
    private Rectangle m_rect;
    private bool      m_selected;
    private bool      m_updateEnabled;

    // diagram properties
    private ColumnDisplay m_columnDisplay;
    private Color m_color;

    private Font m_captionFont;
    private Font m_columnFont;
    private int m_yCaption;
    private int m_yColumn;


    public TableDrawing(DbTable table, DatabaseProperties dbProps)
      : base(table, dbProps)
    {
      m_rect = new Rectangle();
      m_color = Color.DarkBlue;
      // The constructor sets fonts directly, not through the setters, so CaptionHeight and
      // ColumnHeight stay 0 until they are set or a font is assigned.
      m_captionFont = new Font(SystemFonts.MenuFont, FontStyle.Bold);
      m_columnFont = SystemFonts.MenuFont;
    }

    public event EventHandler<EventArgs> Updated;

    /// <summary>
    /// Raises the Updated event.
    /// </summary>
    private void RequestUpdate()
    {
      OnUpdated(EventArgs.Empty);
    }

    /// <summary>
    /// Raises the Updated event.
    /// </summary>
    /// <param name="e">The event.</param>
    private void OnUpdated(EventArgs e)
    {
      // Updates are raised only when UpdateEnabled is true, so bulk changes can be made without
      // repainting after each one.
      if (Updated != null && m_updateEnabled)
        Updated(this, e);
    }

    /// <summary>
    /// Gets or sets a value that enables or disables update.
    /// </summary>
    [Browsable(false)]
    public bool UpdateEnabled
    {
      get { return m_updateEnabled; }
      set { m_updateEnabled = value; }
    }
    /// <summary>
    /// Gets or sets the table bounds.
    /// </summary>
    [Browsable(false)]
    public Rectangle Bounds
    {
      get { return m_rect; }
      set { m_rect = value; }
    }
    /// <summary>
    /// Gets or sets the table size.
    /// </summary>
    [Browsable(false)]
    public Size Size
    {
      get { return m_rect.Size; }
      set { m_rect.Size = value; }
    }
    /// <summary>
    /// Gets or sets the table location.
    /// </summary>
    [Browsable(false)]
    public Point Location
    {
      get { return m_rect.Location; }
      set { m_rect.Location = value; }
    }
    /// <summary>
    /// Gets or sets a value indicating that the table is selected.
    /// </summary>
    [Browsable(false)]
    public bool Selected
    {
      get { return m_selected; }
      set { m_selected = value; }
    }
    /// <summary>
    /// Gets or sets the table height.
    /// </summary>
    [Browsable(false)]
    public int Height
    {
      get { return m_rect.Height; }
      set { m_rect.Height = value; }
    }
    /// <summary>
    /// Gets or sets the table width.
    /// </summary>
    [Browsable(false)]
    public int Width
    {
      get { return m_rect.Width; }
      set { m_rect.Width = value; }
    }

    /// <summary>
    /// Retrieves a rectangle that can be used to invalidate the control surface.
    /// The rectangle is wider than the table bounds for safety.
    /// </summary>
    /// <returns>Returns the invalidate rectangle.</returns>
    [Browsable(false)]
    public Rectangle InvalidateRect
    {
      get
      {
        Rectangle rect = m_rect;
        // One extra pixel on each side so the edge pen is included in the invalidated area.
        rect.Inflate(1, 1);
        return rect;
      }
    }

    /// <summary>
    /// Gets or sets a value that controls the display of column types and
    /// type properties.
    /// </summary>
    [Category("Diagram")]
    public ColumnDisplay ColumnDisplay
    {
      get { return m_columnDisplay; }
      set
      {
        m_columnDisplay = value;
        RequestUpdate();
      }
    }

    /// <summary>
    /// Gets or sets the color of the table on the diagram.
    /// </summary>
    [Category("Diagram")]
    public Color Color
    {
      get { return m_color; }
      set
      {
        m_color = value;
        RequestUpdate();
      }
    }

    /// <summary>
    /// Gets or sets the font used for table names.
    /// </summary>
    [Category("Fonts")]
    public Font CaptionFont
    {
      get { return m_captionFont; }
      set
      {
        m_captionFont = value;
        // The caption is 8 pixels taller than its font, leaving room for the 4-pixel inset used in
        // Paint; for example, a 13-pixel font gives a 21-pixel caption.
        m_yCaption = m_captionFont.Height + 8;
        RequestUpdate();
      }
    }

    /// <summary>
    /// Sets or retrieves the font used for column names.
    /// </summary>
    [Category("Fonts")]
    public Font ColumnFont
    {
      get { return m_columnFont; }
      set
      {
        m_columnFont = value;
        m_yColumn = m_columnFont.Height;
        RequestUpdate();
      }
    }

    /// <summary>
    /// Gets or sets the table caption height.
    /// </summary>
    [Browsable(false)]
    public int CaptionHeight
    {
      get { return m_yCaption; }
      set { m_yCaption = value; }
    }

    /// <summary>
    /// Sets or retrieves the column height.
    /// </summary>
    [Browsable(false)]
    public int ColumnHeight
    {
      get { return m_yColumn; }
      set { m_yColumn = value; }
    }

    /// <summary>
    /// Retrieves the item offset in the diagram based on its database name.
    /// </summary>
    /// <param name="strColumnName">The column name.</param>
    /// <returns>Returns the column offset.</returns>
    public int GetItemOffset(string strColumnName)
    {
      // Offset of a column's vertical center from the table top: caption height plus whole rows
      // before it plus half a row.
      int i;
      int yOffset = m_yCaption;

      for (i = 0; i < this.Table.Columns.Count; i++)
      {
        if (strColumnName == this.Table.Columns[i].Name)
        {
          // A column below the visible bounds maps to the bottom edge. For example, caption 21,
          // row 13, third column: 21+26+6 = 53.
          if (yOffset > this.Bounds.Height)
            yOffset = this.Bounds.Height;
          else
            yOffset += m_yColumn / 2;

          return yOffset;
        }

        yOffset += m_yColumn;
      }

      // An unknown column name maps to the caption height.
      return m_yCaption;
    }

    /// <summary>
    /// Returns what position in the drawanle table was hit.
    /// </summary>
    /// <param name="pt">The test point.</param>
    /// <returns>Returns the TableHitTest.</returns>
    public TableHitTest HitTest(Point pt)
    {
      // The hit area is grown by 2 pixels so clicks just outside the border still count.
      Rectangle rect = m_rect;
      rect.Inflate(2, 2);

      if (rect.Contains(pt))
      {
        // Corners are tested first as 8x8 squares centered on each corner, so they win over the
        // edges.
        Rectangle rect2 = new Rectangle();
        rect2.Location = new Point(rect.Left - 4, rect.Top - 4);
        rect2.Width = 8;
        rect2.Height = 8;
        if (rect2.Contains(pt))
          return TableHitTest.TopLeft;

        rect2.Location = new Point(rect.Right - 4, rect.Top - 4);
        rect2.Width = 8;
        rect2.Height = 8;
        if (rect2.Contains(pt))
          return TableHitTest.TopRight;

        rect2.Location = new Point(rect.Left - 4, rect.Bottom - 4);
        rect2.Width = 8;
        rect2.Height = 8;
        if (rect2.Contains(pt))
          return TableHitTest.BottomLeft;

        rect2.Location = new Point(rect.Right - 4, rect.Bottom - 4);
        rect2.Width = 8;
        rect2.Height = 8;
        if (rect2.Contains(pt))
          return TableHitTest.BottomRight;

        // Edges are tested next within 8 pixels; the rest of the caption band comes before the
        // column area.
        if (System.Math.Abs(pt.X - rect.Left) < 8)
          return TableHitTest.Left;
        if (System.Math.Abs(pt.X - rect.Right) < 8)
          return TableHitTest.Right;
        if (System.Math.Abs(pt.Y - rect.Top) < 8)
          return TableHitTest.Top;
        if (System.Math.Abs(pt.Y - rect.Bottom) < 8)
          return TableHitTest.Bottom;

        if ((pt.Y - rect.Top) < m_yCaption)
          return TableHitTest.Caption;

        return TableHitTest.Columns;
      }

      return TableHitTest.None;
    }

    /// <summary>
    /// Paints to a Graphics surface.
    /// </summary>
    /// <param name="graphics">The Graphics surface.</param>
    /// <param name="selected">Indicates whether or not the table is selected.</param>
    public void Paint(Graphics graphics, bool selected)
    {
      Pen penRect = new Pen(m_color);
      Brush brush = new SolidBrush(m_color);

      Rectangle rect = this.Bounds;
      Font fontKey = new Font(m_columnFont, FontStyle.Bold);

      graphics.FillRectangle(Brushes.White, this.Bounds);

      rect.Height = m_yCaption;
      graphics.FillRectangle(brush, rect);
      rect.Inflate(-4, -4);

      graphics.DrawString(this.Name, m_captionFont, Brushes.White, rect);

      // Starts one row above the first column because the loop moves down one row before drawing
      // each column.
      rect.Location = new Point(rect.Left, this.Bounds.Top + m_yCaption - m_yColumn);
      rect.Height = m_yColumn;

      // The schema is loaded on demand the first time a table without columns is painted.
      if (this.Table.Columns.Count == 0)
        this.Table.LoadSchema();

      for (int i = 0; i < this.Table.Columns.Count; i++)
      {
        rect.Location = new Point(rect.Left, rect.Top + m_yColumn);

        // Stops when a row falls outside the bounds, so the column list is cut off by the table
        // height.
        Rectangle rectClip = Rectangle.Intersect(rect, this.Bounds);
        if (rectClip.IsEmpty || rectClip.Height < 1)
          break;

        DbColumn col = this.Table.Columns[i];
        StringBuilder buffer = new StringBuilder();

        buffer.Append(col.Name);
        if (m_columnDisplay != ColumnDisplay.None)
        {
          buffer.Append(" ");

          // full name includes type size and precision info
          if (m_columnDisplay == ColumnDisplay.FullTypeName)
            buffer.Append(col.FullSqlType);
          else
            buffer.Append(col.Type.SqlTypeName);
        }

        if (col.IsKey)
          graphics.DrawString(buffer.ToString(), fontKey, brush, rectClip);
        else
          graphics.DrawString(buffer.ToString(), m_columnFont, brush, rectClip);
      }

      // A selected table gets a dotted border instead of a solid one.
      if (selected)
        penRect.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

      graphics.DrawRectangle(penRect, this.Bounds);

      penRect.Dispose();
      brush.Dispose();
      fontKey.Dispose();
    }
  }
}
