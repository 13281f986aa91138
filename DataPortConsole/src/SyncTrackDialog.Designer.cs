namespace DataPortConsole
{
    partial class SyncTrackDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listRows = new System.Windows.Forms.ListView();
            this.colTable = new System.Windows.Forms.ColumnHeader();
            this.colChange = new System.Windows.Forms.ColumnHeader();
            this.colGuid = new System.Windows.Forms.ColumnHeader();
            this.lblCount = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listRows
            // 
            this.listRows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listRows.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.colTable,
                this.colChange,
                this.colGuid});
            this.listRows.FullRowSelect = true;
            this.listRows.Location = new System.Drawing.Point(12, 12);
            this.listRows.Name = "listRows";
            this.listRows.Size = new System.Drawing.Size(468, 250);
            this.listRows.TabIndex = 0;
            this.listRows.View = System.Windows.Forms.View.Details;
            // 
            // colTable
            // 
            this.colTable.Text = "Table";
            this.colTable.Width = 140;
            // 
            // colChange
            // 
            this.colChange.Text = "Change";
            this.colChange.Width = 70;
            // 
            // colGuid
            // 
            this.colGuid.Text = "Row GUID";
            this.colGuid.Width = 235;
            // 
            // lblCount
            // 
            this.lblCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(12, 274);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(0, 13);
            this.lblCount.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(405, 269);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // SyncTrackDialog
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(492, 304);
            this.Controls.Add(this.listRows);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "SyncTrackDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tracked Changes";
            this.Load += new System.EventHandler(this.SyncTrackDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listRows;
        private System.Windows.Forms.ColumnHeader colTable;
        private System.Windows.Forms.ColumnHeader colChange;
        private System.Windows.Forms.ColumnHeader colGuid;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Button btnClose;
    }
}
