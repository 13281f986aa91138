namespace DataPortConsole
{
	partial class MessageList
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageList));
            this.listMsg = new System.Windows.Forms.ListView();
            this.colDesc = new System.Windows.Forms.ColumnHeader();
            this.imlList = new System.Windows.Forms.ImageList(this.components);
            this.menuList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuListClear = new System.Windows.Forms.ToolStripMenuItem();
            this.menuList.SuspendLayout();
            this.SuspendLayout();
            // 
            // listMsg
            // 
            this.listMsg.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDesc});
            this.listMsg.ContextMenuStrip = this.menuList;
            this.listMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listMsg.FullRowSelect = true;
            this.listMsg.Location = new System.Drawing.Point(0, 0);
            this.listMsg.Margin = new System.Windows.Forms.Padding(0);
            this.listMsg.Name = "listMsg";
            this.listMsg.Size = new System.Drawing.Size(292, 162);
            this.listMsg.SmallImageList = this.imlList;
            this.listMsg.TabIndex = 1;
            this.listMsg.UseCompatibleStateImageBehavior = false;
            this.listMsg.View = System.Windows.Forms.View.Details;
            this.listMsg.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listMsg_MouseDoubleClick);
            this.listMsg.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listMsg_ColumnWidthChanged);
            // 
            // colDesc
            // 
            this.colDesc.Text = "Description";
            this.colDesc.Width = global::DataPortConsole.Properties.Settings.Default.MsgLstDescriptionWidth;
            // 
            // imlList
            // 
            this.imlList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlList.ImageStream")));
            this.imlList.TransparentColor = System.Drawing.Color.Transparent;
            this.imlList.Images.SetKeyName(0, "eventlogInfo.ico");
            this.imlList.Images.SetKeyName(1, "eventlogWarn.ico");
            this.imlList.Images.SetKeyName(2, "eventlogError.ico");
            // 
            // menuList
            // 
            this.menuList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuListClear});
            this.menuList.Name = "menuList";
            this.menuList.Size = new System.Drawing.Size(102, 26);
            // 
            // menuListClear
            // 
            this.menuListClear.Name = "menuListClear";
            this.menuListClear.Size = new System.Drawing.Size(101, 22);
            this.menuListClear.Text = "&Clear";
            this.menuListClear.Click += new System.EventHandler(this.menuListClear_Click);
            // 
            // MessageList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 162);
            this.Controls.Add(this.listMsg);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MessageList";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.TabText = "Messages";
            this.Text = "MessageList";
            this.menuList.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.ListView listMsg;
		private System.Windows.Forms.ImageList imlList;
		private System.Windows.Forms.ColumnHeader colDesc;
        private System.Windows.Forms.ContextMenuStrip menuList;
        private System.Windows.Forms.ToolStripMenuItem menuListClear;
	}
}
