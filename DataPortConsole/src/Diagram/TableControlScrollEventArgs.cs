using System;

namespace DataPortConsole.Diagram
{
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
