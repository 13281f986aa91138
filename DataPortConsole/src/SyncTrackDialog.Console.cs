using Dallerex.Data.Jet;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole
{
    /// <summary>
    /// The explorer's forms of SyncTrackDialog: owned by the main window, they track first.
    /// </summary>
    public partial class SyncTrackDialog
    {
        public SyncTrackDialog(ConsoleForm mainForm, JetDatabaseTracker tracker)
            : this(tracker, mainForm)
        {
        }

        public SyncTrackDialog(ConsoleForm mainForm, SqlCeDatabaseTracker tracker)
            : this(tracker, mainForm)
        {
        }
    }
}
