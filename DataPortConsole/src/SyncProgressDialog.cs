/*
 * Runs a two-sided change-tracking pass, then a merge, between a Jet source database and a SQL
 * Compact client database reached through a pipe connection. Start builds both trackers, sizes the
 * progress bars and launches two background workers that track changes in parallel. Tracker events
 * are passed on through ReportProgress, so the bars and change labels are updated on the UI
 * thread. When both workers finish without error, OnTrackingFinished counts rows changed on both
 * sides and enables the merge buttons. Merge runs a JetDatabaseSync on a third worker and closes
 * the dialog on success; closing disposes both trackers' databases.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Dallerex.Remote;

using SqlDb = Dallerex.Data.SqlCe;
using OleDb = Dallerex.Data.OleDb;
using DataPortConsole.Database.Properties;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Gui;

namespace DataPortConsole
{
    public partial class SyncProgressDialog : Form
    {
        private Dallerex.ProductLicense m_license;
        private PipeConnection m_pipeConn;
        private SyncProperties m_syncProps;
        private SyncClientProperties m_syncClientProps;
        private Dallerex.Data.SqlCe.Core.SqlCeDatabaseTracker m_trackerSqlCe;
        private Dallerex.Data.Jet.JetDatabaseTracker m_trackerAccess;
        /// <summary>
        /// Generation passed to both TrackChanges calls and to the merge; it is set by the source
        /// tracker and then overwritten by the client tracker's last generation.
        /// </summary>
        private int m_nGeneration;
        /// <summary>
        /// Expected number of StartTable progress events for the client; btnStart_Click adjusts it
        /// by the chosen track option before sizing the bar.
        /// </summary>
        private int m_nCliTables;
        private int m_iCliTable;
        private int m_nSrcTables;
        private int m_iSrcTable;
        /// <summary>
        /// Set by either tracking worker on error, so the other worker's completion handler skips
        /// OnTrackingFinished.
        /// </summary>
        private bool m_bTrackFailed;

        public SyncProgressDialog(SyncProperties syncProps, SyncClientProperties syncClientProps, PipeConnection pipeConn)
        {
            m_license = pipeConn.Pipe.License;
            m_syncProps = syncProps;
            m_syncClientProps = syncClientProps;
            m_pipeConn = pipeConn;
            InitializeComponent();

            // Must follow InitializeComponent, because the combo box only exists after it; index 0
            // selects "All rows".
            cbxCliTrackOption.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the Jet tracker and reads the table count and the client's generation from the
        /// source's client list. A source type other than Database creates no tracker and still
        /// returns true.
        /// </summary>
        private bool CreateSourceTracker()
        {
            Dallerex.Data.Sync.SyncSource syncSrc = m_syncProps.Source;

            if (syncSrc.SyncSourceType == Dallerex.Data.Sync.SyncSourceType.Database)
            {
                Dallerex.Data.Jet.JetDatabase db = syncSrc.Database as Dallerex.Data.Jet.JetDatabase;
                Dallerex.Data.Sync.SyncSource srcSrc = m_syncProps.Source;

                m_trackerAccess = new Dallerex.Data.Jet.JetDatabaseTracker(db);
                m_trackerAccess.TrackProgress += new Dallerex.Data.TrackProgressEventHandler(m_trackerAccess_TrackProgress);

                // We need both the number of tables and the client's generation.
                m_nSrcTables = m_trackerAccess.LoadTrackedTables();

                // Clients are loaded only on first use, so repeated starts reuse the list already
                // held by the source.
                if (srcSrc.Clients.Count == 0)
                {
                    srcSrc.LoadClients();
                }

                int index = srcSrc.FindClient(m_syncClientProps.Client.Guid);

                if (index != -1)
                {
                    m_nGeneration = srcSrc.Clients[index].Generation;
                }
                else
                {
                    // Should never occur if the synchronization is set up correctly.
                    return false;
                }
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Opens the SQL Compact client database over the pipe and builds its tracker. It returns
        /// false after showing an error when the connection string fails to parse, the open fails
        /// or the database has no MSysSyncTables table. A null pipe connection returns true without
        /// creating a tracker.
        /// </summary>
        private bool CreateClientTracker(PipeConnection pipeConn)
        {
            if (pipeConn != null)
            {
                SqlCeDatabase dbCli = new SqlCeDatabase(pipeConn.Pipe);
                SqlCeConnectionString cnParse = new SqlCeConnectionString();

                try
                {
                    cnParse.Parse(m_syncClientProps.Connection, dbCli);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // On a failed open, the first queued pipe error is wrapped in an SqlCeException
                // and shown in a dialog; with no queued error, false is returned without a
                // message.
                if (!dbCli.Open())
                {
                    Dallerex.Remote.Pipe pipe = pipeConn.Pipe;

                    if (pipe.ErrorCount > 0)
                    {
                        PipeMessage msg = pipe.GetError();
                        SqlDb.SqlCeException ex = new SqlDb.SqlCeException(msg);
                        DbExceptionDialog dlgEx = new DbExceptionDialog(ex);
                        dlgEx.ShowDialog();
                        dbCli.Dispose();
                    }

                    return false;
                }

                dbCli.LoadSchema();

                // MSysSyncTables marks a tracked database; without it there is nothing for the
                // tracker to load.
                if (dbCli.Tables.IndexOf("MSysSyncTables") != -1)
                {
                    m_trackerSqlCe = new Dallerex.Data.SqlCe.Core.SqlCeDatabaseTracker(dbCli);
                    m_trackerSqlCe.TrackProgress += new Dallerex.Data.TrackProgressEventHandler(m_trackerSqlCe_TrackProgress);
                    m_nCliTables = m_trackerSqlCe.LoadTrackedTables();
                    // This replaces the generation that CreateSourceTracker read, because
                    // btnStart_Click calls the source tracker first.
                    m_nGeneration = m_trackerSqlCe.LastGeneration();
                }
                else
                {
                    MessageBox.Show("This SQL Compact database is not being tracked.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Raised on the worker thread during TrackChanges; ReportProgress carries the event args
        /// to the UI thread as UserState, and the percentage of 0 is ignored by the handler.
        /// </summary>
        private void m_trackerSqlCe_TrackProgress(object sender, Dallerex.Data.TrackProgressEventArgs e)
        {
            backgroundTrackClient.ReportProgress(0, e);
        }

        private void m_trackerAccess_TrackProgress(object sender, Dallerex.Data.TrackProgressEventArgs e)
        {
            backgroundTrackSource.ReportProgress(0, e);
        }

        /// <summary>
        /// Builds the change summary from the collection's counts, joining only the non-zero parts
        /// with commas. Example: 3 inserts, 0 updates, 1 delete gives "Changes: 3 Inserts, 1
        /// Delete"; all zero gives just "Changes: ".
        /// </summary>
        private string GetTrackingInfoString(Dallerex.Data.ChangedRowCollection rowCol)
        {
            StringBuilder sb = new StringBuilder();

            int nInsertCount = rowCol.InsertCount;
            int nUpdateCount = rowCol.UpdateCount;
            int nDeleteCount = rowCol.DeleteCount;

            sb.Append("Changes: ");

            if (nInsertCount > 0)
            {
                sb.Append(nInsertCount).Append(" Insert");
            }

            // Safe outside the previous block, since a count above 1 is also above 0.
            if (nInsertCount > 1)
            {
                sb.Append("s");
            }

            if (nUpdateCount > 0)
            {
                if (nInsertCount > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(nUpdateCount).Append(" Update");

                if (nUpdateCount > 1)
                {
                    sb.Append("s");
                }
            }

            if (nDeleteCount > 0)
            {
                if (nInsertCount > 0 || nUpdateCount > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(nDeleteCount).Append(" Delete");

                if (nDeleteCount > 1)
                {
                    sb.Append("s");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Runs once both tracking workers are done. It counts a conflict for each source row whose
        /// RowGuid also appears among the client's changed rows, then enables merging if either
        /// side has changes and conflict management if any conflict was found.
        /// </summary>
        private void OnTrackingFinished()
        {
            int index;
            int nConflicts = 0;

            for (index = 0; index < m_trackerAccess.Rows.Count; index++)
            {
                Dallerex.Data.ChangedRow row = m_trackerAccess.Rows[index];

                int find = m_trackerSqlCe.Rows.Find(row.RowGuid);

                if (find != -1)
                {
                    nConflicts++;
                }
            }

            if ((m_trackerSqlCe.Rows.Count > 0) || (m_trackerAccess.Rows.Count > 0))
            {
                progBarMerge.Enabled = true;
                btnMerge.Enabled = true;
            }

            if (nConflicts > 0)
            {
                btnConflicts.Enabled = true;
            }
        }

        private void backgroundTrackSource_DoWork(object sender, DoWorkEventArgs e)
        {
            // The source side always tracks all rows; only the client side offers the marked-rows
            // option.
            m_trackerAccess.TrackOption = Dallerex.Data.DatabaseTrackOption.AllRows;
            m_trackerAccess.TrackChanges(m_nGeneration);
        }

        /// <summary>
        /// Each StartTable advances the bar one step, and each changed row rebuilds the label from
        /// the tracker's whole row collection, so the label always shows running totals.
        /// </summary>
        private void backgroundTrackSource_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Dallerex.Data.TrackProgressEventArgs tpea = e.UserState as Dallerex.Data.TrackProgressEventArgs;

            if (tpea == null)
            {
                return;
            }

            switch (tpea.State)
            {
                case Dallerex.Data.TrackProgressState.StartTable:
                    progBarSrc.PerformStep();
                    break;
                case Dallerex.Data.TrackProgressState.TrackRow:
                    if (tpea.Row.Status != Dallerex.Data.ChangeStatus.Unchanged)
                    {
                        lblSrcChanges.Text = GetTrackingInfoString(m_trackerAccess.Rows);
                    }
                    break;
                case Dallerex.Data.TrackProgressState.FinishedTable:
                    break;
                case Dallerex.Data.TrackProgressState.FinishedTracking:
                    progBarSrc.Enabled = false;
                    break;
            }
        }

        private void backgroundTrackSource_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On error the flag stops the other worker's completion from starting the merge stage.
            if (e.Error != null)
            {
                m_bTrackFailed = true;
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (m_trackerAccess.Rows.Count == 0)
            {
                lblSrcChanges.Text = "Changes: None";
            }
            else
            {
                btnSrcDetails.Enabled = true;
            }

            // Both completion handlers run on the UI thread, and a worker stays busy until its own
            // completion begins. So this call runs only in whichever handler comes second.
            if (!m_bTrackFailed && !this.backgroundTrackClient.IsBusy)
            {
                OnTrackingFinished();
            }
        }

        private void backgroundTrackClient_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the combo box index passed by btnStart_Click; index 1 is "Marked
            // rows".
            if ((int) e.Argument == 1)
            {
                m_trackerSqlCe.TrackOption = Dallerex.Data.DatabaseTrackOption.MarkedOnly;
            }
            else
            {
                m_trackerSqlCe.TrackOption = Dallerex.Data.DatabaseTrackOption.AllRows;
            }

            m_trackerSqlCe.TrackChanges(m_nGeneration);
        }

        private void backgroundTrackClient_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Dallerex.Data.TrackProgressEventArgs tpea = e.UserState as Dallerex.Data.TrackProgressEventArgs;

            if (tpea == null)
            {
                return;
            }

            switch (tpea.State)
            {
                case Dallerex.Data.TrackProgressState.StartTable:
                    progBarCli.PerformStep();
                    break;
                case Dallerex.Data.TrackProgressState.TrackRow:
                    if (tpea.Row.Status != Dallerex.Data.ChangeStatus.Unchanged)
                    {
                        lblCliChanges.Text = GetTrackingInfoString(m_trackerSqlCe.Rows);
                    }
                    break;
                case Dallerex.Data.TrackProgressState.FinishedTable:
                    break;
                case Dallerex.Data.TrackProgressState.FinishedTracking:
                    progBarCli.Enabled = false;
                    break;
            }
        }

        private void backgroundTrackClient_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                m_bTrackFailed = true;
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (m_trackerSqlCe.Rows.Count == 0)
            {
                lblCliChanges.Text = "Changes: None";
            }
            else
            {
                btnCliDetails.Enabled = true;
            }

            if (!m_bTrackFailed && !this.backgroundTrackSource.IsBusy)
            {
                OnTrackingFinished();
            }
        }

        /// <summary>
        /// Runs the merge on the worker thread; each row event from either side becomes one
        /// progress step, matching the bar maximum set in btnMerge_Click.
        /// </summary>
        private void backgroundMerge_DoWork(object sender, DoWorkEventArgs e)
        {
            Dallerex.Data.Jet.JetDatabaseSync dbSync = new Dallerex.Data.Jet.JetDatabaseSync(m_trackerAccess, m_trackerSqlCe, m_nGeneration);
            dbSync.SynchronizingJetRow += new Dallerex.Data.Sync.SyncEventHandler(sync_SynchronizingJetRow);
            dbSync.SynchronizingSqlCeRow += new Dallerex.Data.Sync.SyncEventHandler(sync_SynchronizingSqlCeRow);

            dbSync.Synchronize();
        }

        private void sync_SynchronizingSqlCeRow(object sender, Dallerex.Data.Sync.SyncEventArgs e)
        {
            this.backgroundMerge.ReportProgress(0, e);
        }

        private void sync_SynchronizingJetRow(object sender, Dallerex.Data.Sync.SyncEventArgs e)
        {
            this.backgroundMerge.ReportProgress(0, e);
        }

        private void backgroundMerge_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progBarMerge.PerformStep();
        }

        private void backgroundMerge_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A successful merge closes the dialog, which triggers FormClosed and disposes both
            // databases.
            this.Close();
        }

        /// <summary>
        /// The &amp;&amp; means the client tracker is only created when the source tracker
        /// succeeded. On success the bars are sized from the table counts and both workers start,
        /// the client one receiving the track option index.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if ((CreateSourceTracker() == true) && (CreateClientTracker(m_pipeConn) == true))
            {
                btnStart.Enabled = false;

                if (cbxCliTrackOption.SelectedIndex == 1)
                {
                    // With marked rows the client gets two steps more than its table count; with
                    // all rows the count is doubled.
                    m_nCliTables += 2;
                }
                else
                {
                    // Includes Row Collection Events
                    m_nCliTables *= 2;
                }

                progBarSrc.Minimum = 0;
                // Each StartTable event steps once, and the bar clamps at Maximum. Example: 4
                // tables give Maximum 3, and the steps reach 1, 2, 3, 3, so the bar is full when
                // the last table starts.
                progBarSrc.Maximum = m_nSrcTables - 1;
                progBarSrc.Step = 1;
                progBarSrc.Value = 0;
                progBarSrc.Enabled = true;

                progBarCli.Minimum = 0;
                progBarCli.Maximum = m_nCliTables - 1;
                progBarCli.Step = 1;
                progBarCli.Value = 0;
                progBarCli.Enabled = true;

                cbxCliTrackOption.Enabled = false;

                backgroundTrackClient.RunWorkerAsync(cbxCliTrackOption.SelectedIndex);
                backgroundTrackSource.RunWorkerAsync();
                btnStart.Enabled = false;
            }
        }

        /// <summary>
        /// Releases the databases held by whichever trackers were created; a tracker is null if
        /// Start was never pressed or failed before creating it.
        /// </summary>
        private void SyncProgressDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_trackerAccess != null)
            {
                m_trackerAccess.Database.Dispose();
            }

            if (m_trackerSqlCe != null)
            {
                m_trackerSqlCe.Database.Dispose();
            }
        }

        /// <summary>
        /// Maximum is the total of changed rows on both sides, one step per synchronized row. The
        /// Jet database is opened here before the worker starts.
        /// </summary>
        private void btnMerge_Click(object sender, EventArgs e)
        {
            progBarMerge.Enabled = true;
            progBarMerge.Minimum = 0;
            progBarMerge.Maximum = m_trackerSqlCe.Rows.Count + m_trackerAccess.Rows.Count;
            progBarMerge.Step = 1;
            progBarMerge.Value = 0;
            btnMerge.Enabled = false;
            m_trackerAccess.Database.Open();
            this.backgroundMerge.RunWorkerAsync();
        }

        /// <summary>
        /// The button is only enabled when client tracking found changed rows; the null check
        /// covers a tracker that was never created.
        /// </summary>
        private void btnCliDetails_Click(object sender, EventArgs e)
        {
            if (m_trackerSqlCe != null)
            {
                SyncTrackDialog dlg = new SyncTrackDialog(m_trackerSqlCe);
                dlg.ShowDialog();
            }
        }

        private void btnSrcDetails_Click(object sender, EventArgs e)
        {
            if (m_trackerAccess != null)
            {
                SyncTrackDialog dlg = new SyncTrackDialog(m_trackerAccess);
                dlg.ShowDialog();
            }
        }
    }
}
