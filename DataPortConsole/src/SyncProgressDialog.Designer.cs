namespace DataPortConsole
{
    partial class SyncProgressDialog
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncProgressDialog));
            this.grpSource = new System.Windows.Forms.GroupBox();
            this.btnSrcDetails = new System.Windows.Forms.Button();
            this.lblSrcChanges = new System.Windows.Forms.Label();
            this.progBarSrc = new System.Windows.Forms.ProgressBar();
            this.grpClient = new System.Windows.Forms.GroupBox();
            this.lblCliOptions = new System.Windows.Forms.Label();
            this.cbxCliTrackOption = new System.Windows.Forms.ComboBox();
            this.btnCliDetails = new System.Windows.Forms.Button();
            this.lblCliChanges = new System.Windows.Forms.Label();
            this.progBarCli = new System.Windows.Forms.ProgressBar();
            this.btnClose = new System.Windows.Forms.Button();
            this.backgroundTrackSource = new System.ComponentModel.BackgroundWorker();
            this.backgroundTrackClient = new System.ComponentModel.BackgroundWorker();
            this.btnStart = new System.Windows.Forms.Button();
            this.grpMerge = new System.Windows.Forms.GroupBox();
            this.progBarMerge = new System.Windows.Forms.ProgressBar();
            this.btnMerge = new System.Windows.Forms.Button();
            this.btnConflicts = new System.Windows.Forms.Button();
            this.backgroundMerge = new System.ComponentModel.BackgroundWorker();
            this.grpSource.SuspendLayout();
            this.grpClient.SuspendLayout();
            this.grpMerge.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.btnSrcDetails);
            this.grpSource.Controls.Add(this.lblSrcChanges);
            this.grpSource.Controls.Add(this.progBarSrc);
            this.grpSource.Location = new System.Drawing.Point(13, 13);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new System.Drawing.Size(359, 87);
            this.grpSource.TabIndex = 0;
            this.grpSource.TabStop = false;
            this.grpSource.Text = "Source Tracking";
            // 
            // btnSrcDetails
            // 
            this.btnSrcDetails.Enabled = false;
            this.btnSrcDetails.Location = new System.Drawing.Point(278, 49);
            this.btnSrcDetails.Name = "btnSrcDetails";
            this.btnSrcDetails.Size = new System.Drawing.Size(75, 23);
            this.btnSrcDetails.TabIndex = 2;
            this.btnSrcDetails.Text = "Details";
            this.btnSrcDetails.UseVisualStyleBackColor = true;
            this.btnSrcDetails.Click += new System.EventHandler(this.btnSrcDetails_Click);
            // 
            // lblSrcChanges
            // 
            this.lblSrcChanges.AutoSize = true;
            this.lblSrcChanges.Location = new System.Drawing.Point(6, 46);
            this.lblSrcChanges.Name = "lblSrcChanges";
            this.lblSrcChanges.Size = new System.Drawing.Size(52, 13);
            this.lblSrcChanges.TabIndex = 1;
            this.lblSrcChanges.Text = "Changes:";
            // 
            // progBarSrc
            // 
            this.progBarSrc.Enabled = false;
            this.progBarSrc.Location = new System.Drawing.Point(7, 20);
            this.progBarSrc.Name = "progBarSrc";
            this.progBarSrc.Size = new System.Drawing.Size(346, 23);
            this.progBarSrc.TabIndex = 0;
            // 
            // grpClient
            // 
            this.grpClient.Controls.Add(this.lblCliOptions);
            this.grpClient.Controls.Add(this.cbxCliTrackOption);
            this.grpClient.Controls.Add(this.btnCliDetails);
            this.grpClient.Controls.Add(this.lblCliChanges);
            this.grpClient.Controls.Add(this.progBarCli);
            this.grpClient.Location = new System.Drawing.Point(13, 106);
            this.grpClient.Name = "grpClient";
            this.grpClient.Size = new System.Drawing.Size(359, 112);
            this.grpClient.TabIndex = 1;
            this.grpClient.TabStop = false;
            this.grpClient.Text = "Client Tracking";
            // 
            // lblCliOptions
            // 
            this.lblCliOptions.AutoSize = true;
            this.lblCliOptions.Location = new System.Drawing.Point(9, 23);
            this.lblCliOptions.Name = "lblCliOptions";
            this.lblCliOptions.Size = new System.Drawing.Size(67, 13);
            this.lblCliOptions.TabIndex = 4;
            this.lblCliOptions.Text = "Tracking on:";
            // 
            // cbxCliTrackOption
            // 
            this.cbxCliTrackOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCliTrackOption.FormattingEnabled = true;
            this.cbxCliTrackOption.Items.AddRange(new object[] {
            "All rows",
            "Marked rows"});
            this.cbxCliTrackOption.Location = new System.Drawing.Point(82, 20);
            this.cbxCliTrackOption.Name = "cbxCliTrackOption";
            this.cbxCliTrackOption.Size = new System.Drawing.Size(121, 21);
            this.cbxCliTrackOption.TabIndex = 3;
            // 
            // btnCliDetails
            // 
            this.btnCliDetails.Enabled = false;
            this.btnCliDetails.Location = new System.Drawing.Point(278, 76);
            this.btnCliDetails.Name = "btnCliDetails";
            this.btnCliDetails.Size = new System.Drawing.Size(75, 23);
            this.btnCliDetails.TabIndex = 2;
            this.btnCliDetails.Text = "Details";
            this.btnCliDetails.UseVisualStyleBackColor = true;
            this.btnCliDetails.Click += new System.EventHandler(this.btnCliDetails_Click);
            // 
            // lblCliChanges
            // 
            this.lblCliChanges.AutoSize = true;
            this.lblCliChanges.Location = new System.Drawing.Point(6, 73);
            this.lblCliChanges.Name = "lblCliChanges";
            this.lblCliChanges.Size = new System.Drawing.Size(52, 13);
            this.lblCliChanges.TabIndex = 1;
            this.lblCliChanges.Text = "Changes:";
            // 
            // progBarCli
            // 
            this.progBarCli.Enabled = false;
            this.progBarCli.Location = new System.Drawing.Point(7, 47);
            this.progBarCli.Name = "progBarCli";
            this.progBarCli.Size = new System.Drawing.Size(346, 23);
            this.progBarCli.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(297, 319);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // backgroundTrackSource
            // 
            this.backgroundTrackSource.WorkerReportsProgress = true;
            this.backgroundTrackSource.WorkerSupportsCancellation = true;
            this.backgroundTrackSource.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundTrackSource_DoWork);
            this.backgroundTrackSource.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundTrackSource_RunWorkerCompleted);
            this.backgroundTrackSource.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundTrackSource_ProgressChanged);
            // 
            // backgroundTrackClient
            // 
            this.backgroundTrackClient.WorkerReportsProgress = true;
            this.backgroundTrackClient.WorkerSupportsCancellation = true;
            this.backgroundTrackClient.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundTrackClient_DoWork);
            this.backgroundTrackClient.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundTrackClient_RunWorkerCompleted);
            this.backgroundTrackClient.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundTrackClient_ProgressChanged);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 319);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // grpMerge
            // 
            this.grpMerge.Controls.Add(this.progBarMerge);
            this.grpMerge.Controls.Add(this.btnMerge);
            this.grpMerge.Controls.Add(this.btnConflicts);
            this.grpMerge.Location = new System.Drawing.Point(13, 225);
            this.grpMerge.Name = "grpMerge";
            this.grpMerge.Size = new System.Drawing.Size(359, 88);
            this.grpMerge.TabIndex = 4;
            this.grpMerge.TabStop = false;
            this.grpMerge.Text = "Merge";
            // 
            // progBarMerge
            // 
            this.progBarMerge.Enabled = false;
            this.progBarMerge.Location = new System.Drawing.Point(7, 50);
            this.progBarMerge.Name = "progBarMerge";
            this.progBarMerge.Size = new System.Drawing.Size(346, 23);
            this.progBarMerge.TabIndex = 2;
            // 
            // btnMerge
            // 
            this.btnMerge.Enabled = false;
            this.btnMerge.Location = new System.Drawing.Point(253, 20);
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.Size = new System.Drawing.Size(100, 23);
            this.btnMerge.TabIndex = 1;
            this.btnMerge.Text = "Merge Data";
            this.btnMerge.UseVisualStyleBackColor = true;
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // btnConflicts
            // 
            this.btnConflicts.Enabled = false;
            this.btnConflicts.Location = new System.Drawing.Point(7, 20);
            this.btnConflicts.Name = "btnConflicts";
            this.btnConflicts.Size = new System.Drawing.Size(100, 23);
            this.btnConflicts.TabIndex = 0;
            this.btnConflicts.Text = "Manage Conflicts";
            this.btnConflicts.UseVisualStyleBackColor = true;
            // 
            // backgroundMerge
            // 
            this.backgroundMerge.WorkerReportsProgress = true;
            this.backgroundMerge.WorkerSupportsCancellation = true;
            this.backgroundMerge.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundMerge_DoWork);
            this.backgroundMerge.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundMerge_RunWorkerCompleted);
            this.backgroundMerge.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundMerge_ProgressChanged);
            // 
            // SyncProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 356);
            this.Controls.Add(this.grpMerge);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpClient);
            this.Controls.Add(this.grpSource);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncProgressDialog";
            this.ShowInTaskbar = false;
            this.Text = "Synchronization Progress";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SyncProgressDialog_FormClosed);
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            this.grpClient.ResumeLayout(false);
            this.grpClient.PerformLayout();
            this.grpMerge.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpSource;
        private System.Windows.Forms.GroupBox grpClient;
        private System.Windows.Forms.ProgressBar progBarSrc;
        private System.Windows.Forms.ProgressBar progBarCli;
        private System.Windows.Forms.Label lblSrcChanges;
        private System.Windows.Forms.Button btnSrcDetails;
        private System.Windows.Forms.Button btnCliDetails;
        private System.Windows.Forms.Label lblCliChanges;
        private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.BackgroundWorker backgroundTrackSource;
        private System.ComponentModel.BackgroundWorker backgroundTrackClient;
        private System.Windows.Forms.Label lblCliOptions;
        private System.Windows.Forms.ComboBox cbxCliTrackOption;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.GroupBox grpMerge;
        private System.Windows.Forms.ProgressBar progBarMerge;
        private System.Windows.Forms.Button btnMerge;
        private System.Windows.Forms.Button btnConflicts;
        private System.ComponentModel.BackgroundWorker backgroundMerge;
    }
}
