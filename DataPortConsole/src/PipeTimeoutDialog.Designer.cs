namespace DataPortConsole
{
    partial class PipeTimeoutDialog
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
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnWait = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(300, 44);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "The connection did not answer in time. Wait for the answer, or abort the request and close the connection?";
            // 
            // btnWait
            // 
            this.btnWait.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnWait.Location = new System.Drawing.Point(156, 64);
            this.btnWait.Name = "btnWait";
            this.btnWait.Size = new System.Drawing.Size(75, 23);
            this.btnWait.TabIndex = 1;
            this.btnWait.Text = "&Wait";
            this.btnWait.UseVisualStyleBackColor = true;
            // 
            // btnAbort
            // 
            this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbort.Location = new System.Drawing.Point(237, 64);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(75, 23);
            this.btnAbort.TabIndex = 2;
            this.btnAbort.Text = "&Abort";
            this.btnAbort.UseVisualStyleBackColor = true;
            // 
            // PipeTimeoutDialog
            // 
            this.AcceptButton = this.btnWait;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbort;
            this.ClientSize = new System.Drawing.Size(324, 99);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnWait);
            this.Controls.Add(this.btnAbort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PipeTimeoutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection Time-out";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnWait;
        private System.Windows.Forms.Button btnAbort;
    }
}
