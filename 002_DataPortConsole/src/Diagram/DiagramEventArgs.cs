using System;

namespace DataPortConsole.Diagram
{
  /// <summary>
  /// A relation line selected on the diagram canvas.
  /// </summary>
  public class ConnectionSelectedEventArgs : EventArgs
  {
    private TableConnection m_connection;

    public ConnectionSelectedEventArgs(TableConnection connection)
    {
      m_connection = connection;
    }

    public TableConnection Connection
    {
      get { return m_connection; }
    }
  }

  /// <summary>
  /// A table selected on the diagram canvas.
  /// </summary>
  public class TableSelectedEventArgs : EventArgs
  {
    private TableDrawing m_table;

    public TableSelectedEventArgs(TableDrawing table)
    {
      m_table = table;
    }

    public TableDrawing Table
    {
      get { return m_table; }
    }
  }

  /// <summary>
  /// The first visible row of a scrolled table control, and whether the thumb is still being
  /// dragged.
  /// </summary>
  public class TableControlScrollEventArgs : EventArgs
  {
    private int m_nTopIndex;
    private bool m_bTracking;

    public TableControlScrollEventArgs(int nTopIndex, bool bTracking)
    {
      m_nTopIndex = nTopIndex;
      m_bTracking = bTracking;
    }

    public int TopIndex
    {
      get { return m_nTopIndex; }
    }

    public bool Tracking
    {
      get { return m_bTracking; }
    }
  }
}
