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
}
