namespace Dallerex.Data.Text.Gui
{
    partial class TransferSqlTestDialog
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
            this.gridRows = new System.Windows.Forms.DataGridView();
            this.lblRows = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // gridRows
            // 
            this.gridRows.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gridRows.AllowUserToAddRows = false;
            this.gridRows.AllowUserToDeleteRows = false;
            this.gridRows.ReadOnly = true;
            this.gridRows.Location = new System.Drawing.Point(12, 12);
            this.gridRows.Name = "gridRows";
            this.gridRows.Size = new System.Drawing.Size(518, 262);
            this.gridRows.TabIndex = 1;
            // 
            // lblRows
            // 
            this.lblRows.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblRows.AutoSize = true;
            this.lblRows.Location = new System.Drawing.Point(12, 289);
            this.lblRows.Name = "lblRows";
            this.lblRows.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(455, 284);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // TransferSqlTestDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(542, 319);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.gridRows, this.lblRows, this.btnOK });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TransferSqlTestDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test SQL Command";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView gridRows;
        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.Button btnOK;
    }
}
