/*
 * Shows the rows a DatabaseTracker holds as changed, one line per row with table, change kind and
 * row GUID, plus a count per kind. Both tracker types go through one private constructor; giving
 * an owner form makes Load first run TrackChanges from the tracker's last generation, while
 * without one the rows already held are listed as they are.
 */
using System;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.Jet;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Sync.Core;

namespace DataPortConsole
{
    /// <summary>
    /// Lists the rows a tracker found changed. Opened from the main window's explorer, the dialog
    /// first tracks the changes since the database's last synchronization itself.
    /// </summary>
    public partial class SyncTrackDialog : Form
    {
        private DatabaseTracker m_tracker;
        /// <summary>
        /// True only when an owner was given; decides whether Load tracks first.
        /// </summary>
        private bool m_bTrack;

        public SyncTrackDialog(JetDatabaseTracker tracker)
            : this(tracker, null)
        {
        }

        public SyncTrackDialog(SqlCeDatabaseTracker tracker)
            : this(tracker, null)
        {
        }

        private SyncTrackDialog(DatabaseTracker tracker, Form owner)
        {
            InitializeComponent();
            m_tracker = tracker;
            m_bTrack = owner != null;
            Owner = owner;
        }

        private void SyncTrackDialog_Load(object sender, EventArgs e)
        {
            if (m_bTrack)
            {
                Cursor = Cursors.WaitCursor;
                try
                {
                    m_tracker.TrackChanges(m_tracker.LastGeneration());
                }
                catch (DbException ex)
                {
                    // The cursor is reset before the error dialog so it does not show as waiting;
                    // listing still runs afterwards with whatever rows the tracker holds.
                    Cursor = Cursors.Default;
                    new DbExceptionDialog(ex).ShowDialog();
                }
                Cursor = Cursors.Default;
            }

            ChangedRowCollection rows = m_tracker.Rows;
            for (int i = 0; i < rows.Count; i++)
            {
                ListViewItem item = new ListViewItem(rows[i].TableName);
                item.SubItems.Add(rows[i].Status.ToString());
                item.SubItems.Add(rows[i].RowGuid.ToString());
                listRows.Items.Add(item);
            }
            lblCount.Text = string.Format("{0} inserted, {1} updated, {2} deleted",
                rows.InsertCount, rows.UpdateCount, rows.DeleteCount);
        }
    }
}
