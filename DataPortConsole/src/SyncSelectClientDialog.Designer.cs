namespace DataPortConsole
{
	partial class SyncSelectClientDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncSelectClientDialog));
			this.lblInfo = new System.Windows.Forms.Label();
			this.listSync = new System.Windows.Forms.ListView();
			this.colConnection = new System.Windows.Forms.ColumnHeader();
			this.colClient = new System.Windows.Forms.ColumnHeader();
			this.colDatabase = new System.Windows.Forms.ColumnHeader();
			this.imlList = new System.Windows.Forms.ImageList(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new System.Drawing.Point(13, 13);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(144, 13);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Select synchronization client:";
			// 
			// listSync
			// 
			this.listSync.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listSync.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colConnection,
            this.colClient,
            this.colDatabase});
			this.listSync.FullRowSelect = true;
			this.listSync.Location = new System.Drawing.Point(12, 29);
			this.listSync.MultiSelect = false;
			this.listSync.Name = "listSync";
			this.listSync.Size = new System.Drawing.Size(330, 194);
			this.listSync.SmallImageList = this.imlList;
			this.listSync.TabIndex = 1;
			this.listSync.UseCompatibleStateImageBehavior = false;
			this.listSync.View = System.Windows.Forms.View.Details;
			this.listSync.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listSync_MouseDoubleClick);
			this.listSync.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listSync_ItemSelectionChanged);
			// 
			// colConnection
			// 
			this.colConnection.Text = "Connection";
			this.colConnection.Width = 120;
			// 
			// colClient
			// 
			this.colClient.Text = "Client";
			this.colClient.Width = 100;
			// 
			// colDatabase
			// 
			this.colDatabase.Text = "Database";
			// 
			// imlList
			// 
			this.imlList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlList.ImageStream")));
			this.imlList.TransparentColor = System.Drawing.Color.Transparent;
			this.imlList.Images.SetKeyName(0, "Computer.ico");
			this.imlList.Images.SetKeyName(1, "ActiveSync.ico");
			this.imlList.Images.SetKeyName(2, "servers.ico");
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(186, 229);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(267, 229);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// SyncSelectClientDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(354, 264);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.listSync);
			this.Controls.Add(this.lblInfo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(370, 300);
			this.Name = "SyncSelectClientDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Select Synchronization Client";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.ListView listSync;
		private System.Windows.Forms.ColumnHeader colConnection;
		private System.Windows.Forms.ImageList imlList;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ColumnHeader colClient;
		private System.Windows.Forms.ColumnHeader colDatabase;
	}
}
