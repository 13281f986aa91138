namespace Dallerex.Data.Gui
{
    partial class TransferErrorsDialog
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
            this.listErrors = new System.Windows.Forms.ListView();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listErrors
            // 
            this.listErrors.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listErrors.Columns.Add("Table", 100);
            this.listErrors.Columns.Add("Error", 300);
            this.listErrors.FullRowSelect = true;
            this.listErrors.MultiSelect = false;
            this.listErrors.View = System.Windows.Forms.View.Details;
            this.listErrors.Location = new System.Drawing.Point(12, 12);
            this.listErrors.Name = "listErrors";
            this.listErrors.Size = new System.Drawing.Size(418, 232);
            this.listErrors.TabIndex = 1;
            this.listErrors.DoubleClick += new System.EventHandler(this.listErrors_DoubleClick);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(355, 254);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // TransferErrorsDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(442, 289);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.listErrors, this.btnOK });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TransferErrorsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transfer Errors";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listErrors;
        private System.Windows.Forms.Button btnOK;
    }
}
