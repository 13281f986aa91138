/*
 * Runs an OleDb-to-SqlCe import on a BackgroundWorker and shows its progress in a small modal
 * dialog. The constructor subscribes to the OleDbExport events, and Load sizes the main bar,
 * starts the clock and then the worker. Export events fire on the worker thread and are passed to
 * the UI thread through Invoke with the two stored delegates. Cancelling is cooperative: the
 * Cancel button or an attempt to close sets a flag, and the main progress handler copies it into
 * each event's Cancel property. On completion the dialog reports the outcome, closes the OleDb
 * database, and then either closes itself or shows the Errors button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Dallerex.Data;
using Dallerex.Data.OleDb;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Server.Core;
using Dallerex.Data.Gui;
using DataPortConsole.Tool;


namespace DataPortConsole
{
	public class OleDbProgressDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblProgMain;
		private System.Windows.Forms.ProgressBar progBarMain;
        private System.Windows.Forms.Label lblProg1;
		private System.Windows.Forms.ProgressBar progBarTable;
        private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.BackgroundWorker transferThread;
        private System.Windows.Forms.Label lblErrors;
        private System.Windows.Forms.Button btnErrors;
        private System.Windows.Forms.Label lblClock;
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// Counts elapsed time; timer_Tick advances it once per one-second tick.
        /// </summary>
        private TimerDisplay m_timeDisplay = new TimerDisplay();
        private OleDbDatabase m_dbOleDb;
        private SqlCeDatabase m_dbSqlCe;
        private DatabaseTransfer m_xfer;
        /// <summary>
        /// Holds the latest non-zero error count from row events. Zero after completion means a
        /// success message and an automatic close; otherwise the Errors button is shown.
        /// </summary>
        private int m_nErrors;
        /// <summary>
        /// Set on the UI thread. The exporter only sees it through e.Cancel at the next
        /// main-progress event, because row events never read it.
        /// </summary>
        private bool m_bCancel;
        private bool m_bSchemaOnly;

        /// <summary>
        /// Typed delegates so Control.Invoke can call the UI-thread handlers with the event args.
        /// </summary>
        private delegate void MainProgress(DataTransferCancelEventArgs e);
        private delegate void TableProgress(RowTransferCancelEventArgs e);
        private OleDbExport m_oleDbExport;
        private MainProgress m_mainProgress;
        private TableProgress m_tableProgress;

        protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
			base.Dispose( disposing );
		}

  #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OleDbProgressDialog));
            this.lblProgMain = new System.Windows.Forms.Label();
            this.progBarMain = new System.Windows.Forms.ProgressBar();
            this.lblProg1 = new System.Windows.Forms.Label();
            this.progBarTable = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.transferThread = new System.ComponentModel.BackgroundWorker();
            this.lblErrors = new System.Windows.Forms.Label();
            this.btnErrors = new System.Windows.Forms.Button();
            this.lblClock = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblProgMain
            // 
            this.lblProgMain.AutoSize = true;
            this.lblProgMain.Location = new System.Drawing.Point(12, 9);
            this.lblProgMain.Name = "lblProgMain";
            this.lblProgMain.Size = new System.Drawing.Size(93, 13);
            this.lblProgMain.TabIndex = 0;
            this.lblProgMain.Text = "Main progress text";
            // 
            // progBarMain
            // 
            this.progBarMain.Location = new System.Drawing.Point(12, 25);
            this.progBarMain.Name = "progBarMain";
            this.progBarMain.Size = new System.Drawing.Size(360, 20);
            this.progBarMain.TabIndex = 1;
            // 
            // lblProg1
            // 
            this.lblProg1.AutoSize = true;
            this.lblProg1.Location = new System.Drawing.Point(12, 59);
            this.lblProg1.Name = "lblProg1";
            this.lblProg1.Size = new System.Drawing.Size(80, 13);
            this.lblProg1.TabIndex = 2;
            this.lblProg1.Text = "Table progress:";
            // 
            // progBarTable
            // 
            this.progBarTable.Location = new System.Drawing.Point(12, 75);
            this.progBarTable.Name = "progBarTable";
            this.progBarTable.Size = new System.Drawing.Size(360, 20);
            this.progBarTable.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(297, 101);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // transferThread
            // 
            this.transferThread.WorkerSupportsCancellation = true;
            this.transferThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.transferThread_DoWork);
            this.transferThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.transferThread_RunWorkerCompleted);
            // 
            // lblErrors
            // 
            this.lblErrors.AutoSize = true;
            this.lblErrors.Location = new System.Drawing.Point(12, 106);
            this.lblErrors.Name = "lblErrors";
            this.lblErrors.Size = new System.Drawing.Size(46, 13);
            this.lblErrors.TabIndex = 6;
            this.lblErrors.Text = "Errors: 0";
            // 
            // btnErrors
            // 
            this.btnErrors.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnErrors.Location = new System.Drawing.Point(216, 101);
            this.btnErrors.Name = "btnErrors";
            this.btnErrors.Size = new System.Drawing.Size(75, 23);
            this.btnErrors.TabIndex = 7;
            this.btnErrors.Text = "Errors";
            this.btnErrors.UseVisualStyleBackColor = true;
            this.btnErrors.Visible = false;
            this.btnErrors.Click += new System.EventHandler(this.btnErrors_Click);
            // 
            // lblClock
            // 
            this.lblClock.AutoSize = true;
            this.lblClock.Location = new System.Drawing.Point(161, 106);
            this.lblClock.Name = "lblClock";
            this.lblClock.Size = new System.Drawing.Size(49, 13);
            this.lblClock.TabIndex = 8;
            this.lblClock.Text = "00:00:00";
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // OleDbProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 136);
            this.Controls.Add(this.lblClock);
            this.Controls.Add(this.btnErrors);
            this.Controls.Add(this.lblErrors);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progBarTable);
            this.Controls.Add(this.lblProg1);
            this.Controls.Add(this.progBarMain);
            this.Controls.Add(this.lblProgMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OleDbProgressDialog";
            this.ShowInTaskbar = false;
            this.Text = "Transfer Progress";
            this.Load += new System.EventHandler(this.JetProgressDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

  #endregion
        /// <summary>
        /// Accepts only ImportData or ImportSchema; any other option throws, but only after
        /// Construct has already built the controls.
        /// </summary>
        public OleDbProgressDialog(OleDbExport oleDbExport, SqlCeDatabase dbSqlCe, DatabaseTransfer xfer)
        {
            Construct(oleDbExport.Database, dbSqlCe, xfer);

            if (xfer == DatabaseTransfer.ImportData || xfer == DatabaseTransfer.ImportSchema)
            {
                m_oleDbExport = oleDbExport;
                // ImportSchema makes the export copy the schema without rows.
                m_oleDbExport.SchemaOnly = (xfer == DatabaseTransfer.ImportSchema);

                m_oleDbExport.ExportProgress += new DataTransferEventHandler(m_oleDbExport_ExportProgress);
                m_oleDbExport.RowExported += new RowTransferEventHandler(m_oleDbExport_RowExported);
                m_oleDbExport.TableExporting += new TableTransferEventHandler(m_oleDbExport_TableExporting);
            }
            else
                throw new InvalidOperationException("OleDbExport object does not match DatabaseTransfer option");
        }

        private void Construct(OleDbDatabase dbOleDb, SqlCeDatabase dbSqlCe, DatabaseTransfer xfer)
        {
            // Must run first because every later step touches the controls it creates.
            InitializeComponent();
            m_dbOleDb = dbOleDb;
            m_dbSqlCe = dbSqlCe;
            m_xfer = xfer;
            m_mainProgress = new MainProgress(MainExportProgressHandler);
            m_tableProgress = new TableProgress(TableExportProgressHandler);
            this.FormClosing += new FormClosingEventHandler(OleDbProgressDialog_FormClosing);
        }

        private void OleDbProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the worker runs, closing only requests a cancel; the dialog closes once the
            // worker completes.
            if (transferThread.IsBusy)
            {
                m_bCancel = true;
                btnCancel.Enabled = false;
                e.Cancel = true;
            }
        }

        private void MainExportProgressHandler(DataTransferCancelEventArgs e)
        {
            // Because Invoke blocks the worker until this handler returns, the exporter reads the
            // updated Cancel flag as soon as the event returns.
            e.Cancel = m_bCancel;

            switch (e.Action)
            {
                // The maximum is set in Load to four steps per table; with 5 tables the bar spans
                // 1..20, and each PerformStep below moves it by one.
                case DataTransferAction.ProgressBarBeginEmptyTables:
                    progBarMain.Minimum = 1;
                    progBarMain.Step = 1;
                    break;

                case DataTransferAction.ExportingTableSchema:
                    lblProgMain.Text = "Creating table " + e.Description;
                    progBarMain.PerformStep();
                    break;

                case DataTransferAction.SchemaTransferred:
                    lblProgMain.Text = e.Description;
                    progBarMain.PerformStep();
                    // Resets the table bar after the schema pass. The value 1 stays within the
                    // designer's default range of 0..100.
                    progBarTable.Value = 1;
                    break;

                case DataTransferAction.ExportingTableData:
                    // The constructor allows only import options, so in this dialog the text is
                    // always "Importing table".
                    if (m_xfer == DatabaseTransfer.ExportData || m_xfer == DatabaseTransfer.ExportSchema)
                        lblProgMain.Text = "Exporting table " + e.Description;
                    else
                        lblProgMain.Text = "Importing table " + e.Description;
               
                    progBarMain.PerformStep();
                    break;

                case DataTransferAction.ExportingRelation:
                    lblProgMain.Text = "Creating foreign key " + e.Description;
                    progBarMain.PerformStep();
                    break;

                case DataTransferAction.ProgressBarCompleted:
                    lblProgMain.Text = e.Description;
                    // Fills the bar whatever number of steps was actually performed.
                    progBarMain.Value = progBarMain.Maximum;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Rescales the table bar for each row event. For example, RowIndex 250 of RowCount 1000
        /// shows a quarter full. RowIndex must lie within 1..RowCount, or setting Value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void TableExportProgressHandler(RowTransferCancelEventArgs e)
        {
            progBarTable.Minimum = 1;

            progBarTable.Maximum = e.RowCount;
            progBarTable.Value = e.RowIndex;
            if (e.ErrorCount != 0)
            {
                // Updated only when non-zero, so a later row reporting zero does not clear the
                // count.
                m_nErrors = e.ErrorCount;
                lblErrors.Text = "Errors: " + e.ErrorCount;
            }
        }

        private void m_jetImport_TableImporting(object sender, TableTransferEventArgs e)
        {
        }

        private void m_jetImport_ImportProgress(object sender, DataTransferCancelEventArgs e)
        {
            this.Invoke(m_mainProgress, new object[] { e });
        }

        private void m_jetImport_RowImported(object sender, RowTransferCancelEventArgs e)
        {
            this.Invoke(m_tableProgress, new object[] { e });
        }
 
        private void m_oleDbExport_TableExporting(object sender, TableTransferEventArgs e)
        {
        }

        private void m_oleDbExport_RowExported(object sender, RowTransferCancelEventArgs e)
        {
            // Invoke blocks the worker until the UI thread has updated the table bar.
            this.Invoke(m_tableProgress, new object[] { e });
        }

        private void m_oleDbExport_ExportProgress(object sender, DataTransferCancelEventArgs e)
        {
            // Marshals main progress to the UI thread so the handler can both update controls and
            // return the cancel request.
            this.Invoke(m_mainProgress, new object[] { e });
        }
 
        /// <summary>
        /// Runs on a pool thread. Any exception from ExportDatabase reaches
        /// transferThread_RunWorkerCompleted as e.Error instead of being thrown here.
        /// </summary>
        private void transferThread_DoWork(object sender, DoWorkEventArgs e)
        {
            if (m_xfer == DatabaseTransfer.ImportData || m_xfer == DatabaseTransfer.ImportSchema)
                m_oleDbExport.ExportDatabase(m_dbSqlCe);
        }

        private void transferThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelling disabled the button; it comes back here and from now on acts as Close.
            btnCancel.Enabled = true;

            timer.Stop();

            if (e.Error != null)
            {
                // DbException's may have many hundreds of inner exceptions so we don't
                // want the user to have to cancel a whole bunch of MessageBox'es ...

                if (e.Error is DbException)
                {
                    DbExceptionDialog dlg = new DbExceptionDialog(e.Error as DbException);
                    dlg.ShowDialog();
                }
                else
                    MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // A cancel is reported only when no exception occurred, since an error takes
                // precedence.
                if (m_bCancel) 
                {
                    MessageBox.Show("User aborted database transfer.",
                                    "Data Transfer", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Error);
                }
                else if (m_nErrors == 0)
                {
                    string strMsg = "";
                    switch (m_xfer)
                    {
                        case DatabaseTransfer.ExportData:
                            strMsg = "Database successfully exported.";
                            break;
                        case DatabaseTransfer.ExportSchema:
                            strMsg = "Database schema successfully exported.";
                            break;
                        case DatabaseTransfer.ImportData:
                            strMsg = "Database successfully imported.";
                            break;
                        case DatabaseTransfer.ImportSchema:
                            strMsg = "Database schema successfully imported.";
                            break;
                    }
                    MessageBox.Show(strMsg,
                                    "Data Transfer",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
            }
            // The database is closed whatever the outcome: error, cancel or success.
            m_dbOleDb.Close();

            btnCancel.Text = "Close";
            // With errors the dialog stays open so the list can be viewed; otherwise this Close
            // succeeds because the worker is no longer busy.
            if (m_nErrors != 0)
            {
                btnErrors.Visible = true;
            }
            else
                Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While the worker runs, this only requests a cancel; after completion the button
            // closes the dialog with an OK result.
            if (transferThread.IsBusy)
            {
                m_bCancel = true;
                btnCancel.Enabled = false;
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void JetProgressDialog_Load(object sender, EventArgs e)
        {
            // For imports the step count comes from the OleDb source's table count.
            if (m_xfer == DatabaseTransfer.ImportData || m_xfer == DatabaseTransfer.ImportSchema)
                progBarMain.Maximum = m_dbOleDb.Tables.Count * 4;
            else
                progBarMain.Maximum = m_dbSqlCe.Tables.Count * 4;

            timer.Start();

			// Started last so the bar range and the clock are ready before the first progress
			// event arrives.
			transferThread.RunWorkerAsync();
		}

        private void btnErrors_Click(object sender, EventArgs e)
        {
            // Shows the errors collected by the exporter, which are available once the worker has
            // finished.
            TransferErrorsDialog dlg = new TransferErrorsDialog(m_oleDbExport.Errors);
            dlg.ShowDialog();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            m_timeDisplay.Increment();
            lblClock.Text = m_timeDisplay.ToString();
        }
    }
}
