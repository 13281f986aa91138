using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

using Dallerex.Data.Gui;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Diagram
{
  public delegate void TableControlDroppedEventHandler(object sender, EventArgs e);
  public delegate void TableControlScrollEventHandler(object sender, TableControlScrollEventArgs e);

  /// <summary>
  /// How much type information a diagram column shows.
  /// </summary>
  public enum ColumnDisplay
  {
    None,
    TypeName,
    FullTypeName
  }

  /// <summary>
  /// Part of a table control under a point: edges and corners for resizing, caption or column
  /// area.
  /// </summary>
  public enum TableHitTest
  {
    None,
    Top,
    Bottom,
    Left,
    Right,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Caption,
    Columns
  }

  /// <summary>
  /// Owner-drawn list box showing a table's columns, with Win32 styles and scroll notifications for
  /// the diagram.
  /// </summary>
  public class TableControl : ListBox
  {
    public event TableControlScrollEventHandler Scrolling;

    private SqlCeTable m_table;
    private TableControlDroppedEventHandler m_eventDropped;

    public TableControl(SqlCeTable table)
    {
      m_table = table;

      this.ScrollAlwaysVisible = true;
      this.DrawMode = DrawMode.OwnerDrawFixed;

      // The control subscribes to the table's Dropped event and passes it on through its own
      // Dropped event.
      table.Dropped += new EventHandler<EventArgs>(table_Dropped);
      this.RefreshTable();
    }

    public event TableControlDroppedEventHandler Dropped
    {
      add { m_eventDropped += value; }
      remove { m_eventDropped -= value; }
    }

    void table_Dropped(object sender, EventArgs e)
    {
      if (m_eventDropped != null)
        m_eventDropped(this, e);
    }

    public void RefreshTable()
    {
      // Setting the caption reads Handle, which creates the window if it does not exist yet.
      this.Caption = m_table.Name; 

      // The schema is reloaded on every refresh; the items are the column objects, which
      // OnDrawItem indexes by position.
      m_table.LoadSchema();
      this.Items.Clear();

      for (int i = 0; i < m_table.Columns.Count; i++)
        this.Items.Add(m_table.Columns[i]);
    }

    /// <summary>
    /// Sets the title of the table display.
    /// </summary>
    public string Caption
    {
      set { Win32.SetWindowText(this.Handle, value); }
    }

    /// <summary>
    /// Retrives the table name.
    /// </summary>
    public string TableName
    {
      get { return m_table.Name; }
    }

    /// <summary>
    /// Retrieves the SqlCeTable contained in the display.
    /// </summary>
    public SqlCeTable Table
    {
      get { return m_table; }
    }
    /// <summary>
    /// Returns the vertical offset of a column in the table display based on
    /// its database name.
    /// </summary>
    /// <param name="strName">The database column name.</param>
    /// <returns>The column vertical offset.</returns>
    public int GetItemOffset(string strName)
    {
      for (int i = 0; i < this.Items.Count; i++)
      {
        SqlCeColumn col = this.Items[i] as SqlCeColumn;
        if (col != null && col.Name == strName)
        {
          // center of column name
          int iRet = (i - this.TopIndex) * this.ItemHeight + this.ItemHeight / 2;
          if (iRet < 0)
            iRet = 0;
          if (iRet > this.ClientSize.Height)
            iRet = this.ClientSize.Height;

          return iRet;
        }
      }

      // 0 is returned for unknown names, which is the same as the top edge.
      return 0;
    }

    /// <summary>
    /// Called when the user double-clicks on the control.
    /// </summary>
    /// <param name="e">The event.</param>
    protected override void OnDoubleClick(EventArgs e)
    {
      // zero out the double-click event
    }

    /// <summary>
    /// Called when control loses focus.
    /// </summary>
    /// <param name="e">The event.</param>
    protected override void OnLostFocus(EventArgs e)
    {
      this.Invalidate();

      base.OnLostFocus (e);
    }

    /// <summary>
    /// Called to draw the table contents.
    /// </summary>
    /// <param name="e">The event.</param>
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      if (e.Index < 0)
        return;

      // Reads columns from the table by item index, so the table's columns must stay in step with
      // Items.
      DbColumn col = m_table.Columns[e.Index];
      Font font;
      Brush brush = Brushes.Black;

      e.DrawBackground();

      if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        brush = Brushes.White;

      // Key columns are drawn in bold; the font is made per item and disposed after drawing.
      if (col.IsKey)
        font = new Font(e.Font, FontStyle.Bold);
      else
        font = new Font(e.Font, FontStyle.Regular);

      e.Graphics.DrawString(col.Name, font, brush, e.Bounds);
      font.Dispose();

      e.DrawFocusRectangle();
      base.OnDrawItem(e);
    }

    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;

        cp.Style = 0x54E50110;

        cp.ExStyle = 0x100; // WS_EX_WINDOWEDGE

        return cp;
      }
    }

    public void ChangeStyle()
    {
      // The value read here is discarded.
      Win32.GetWindowLong(this.Handle, Win32.GWL_STYLE);

      Win32.SetWindowLong(this.Handle, Win32.GWL_STYLE, 0x54C40000u);

      // store in ex style
      Win32.SetWindowLong(this.Handle, Win32.GWL_EXSTYLE, 0x100u);

      // SWP_NOSIZE | SWP_NOMOVE | SWP_FRAMECHANGED | SWP_NOOWNERZORDER
      Win32.SetWindowPos(this.Handle, IntPtr.Zero, 0, 0, 0, 0, 0x223);
    }

    protected override void WndProc (ref Message m)
    {
      // The base handler runs first so TopIndex already shows the new scroll position.
      base.WndProc(ref m);

      // vertical scroll
      if (m.Msg == Win32.WM_VSCROLL)
      {
        // The low word of WParam is the scroll request code.
        int iType = m.WParam.ToInt32() & 0xFFFF;
        // Only codes 8 and 5 raise Scrolling, with the flag true for 5. Scrolling is only
        // raised when a handler has subscribed.
        if ((iType == 8 || iType == 5) && Scrolling != null)
          Scrolling(this, new TableControlScrollEventArgs(this.TopIndex, iType == 5));
      }
    }
  }
}
