using System;

namespace Dallerex.Data.Sync
{
    /// <summary>
    /// A row being synchronized (JetDatabaseSync's events).
    /// </summary>
    public class SyncEventArgs : EventArgs
    {
    }

    public delegate void SyncEventHandler(object sender, SyncEventArgs e);
}
