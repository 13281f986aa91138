using System;

namespace DataPortConsole.Diagram
{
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
}
