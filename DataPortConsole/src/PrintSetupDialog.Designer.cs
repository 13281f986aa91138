namespace DataPortConsole
{
    partial class PrintSetupDialog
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
            this.grpHeader = new System.Windows.Forms.GroupBox();
            this.grpFooter = new System.Windows.Forms.GroupBox();
            this.lblHeaderLeft = new System.Windows.Forms.Label();
            this.txtHeaderLeft = new System.Windows.Forms.TextBox();
            this.lblHeaderCenter = new System.Windows.Forms.Label();
            this.txtHeaderCenter = new System.Windows.Forms.TextBox();
            this.lblHeaderRight = new System.Windows.Forms.Label();
            this.txtHeaderRight = new System.Windows.Forms.TextBox();
            this.lblFooterLeft = new System.Windows.Forms.Label();
            this.txtFooterLeft = new System.Windows.Forms.TextBox();
            this.lblFooterCenter = new System.Windows.Forms.Label();
            this.txtFooterCenter = new System.Windows.Forms.TextBox();
            this.lblFooterRight = new System.Windows.Forms.Label();
            this.txtFooterRight = new System.Windows.Forms.TextBox();
            this.grpOrientation = new System.Windows.Forms.GroupBox();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.lblHint = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpHeader.SuspendLayout();
            this.grpFooter.SuspendLayout();
            this.grpOrientation.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpHeader
            // 
            this.grpHeader.Controls.Add(this.lblHeaderLeft);
            this.grpHeader.Controls.Add(this.txtHeaderLeft);
            this.grpHeader.Controls.Add(this.lblHeaderCenter);
            this.grpHeader.Controls.Add(this.txtHeaderCenter);
            this.grpHeader.Controls.Add(this.lblHeaderRight);
            this.grpHeader.Controls.Add(this.txtHeaderRight);
            this.grpHeader.Location = new System.Drawing.Point(12, 12);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(402, 66);
            this.grpHeader.TabIndex = 0;
            this.grpHeader.TabStop = false;
            this.grpHeader.Text = "Header";
            // 
            // grpFooter
            // 
            this.grpFooter.Controls.Add(this.lblFooterLeft);
            this.grpFooter.Controls.Add(this.txtFooterLeft);
            this.grpFooter.Controls.Add(this.lblFooterCenter);
            this.grpFooter.Controls.Add(this.txtFooterCenter);
            this.grpFooter.Controls.Add(this.lblFooterRight);
            this.grpFooter.Controls.Add(this.txtFooterRight);
            this.grpFooter.Location = new System.Drawing.Point(12, 82);
            this.grpFooter.Name = "grpFooter";
            this.grpFooter.Size = new System.Drawing.Size(402, 66);
            this.grpFooter.TabIndex = 1;
            this.grpFooter.TabStop = false;
            this.grpFooter.Text = "Footer";
            // 
            // lblHeaderLeft
            // 
            this.lblHeaderLeft.AutoSize = true;
            this.lblHeaderLeft.Location = new System.Drawing.Point(10, 20);
            this.lblHeaderLeft.Name = "lblHeaderLeft";
            this.lblHeaderLeft.TabIndex = 0;
            this.lblHeaderLeft.Text = "Left:";
            // 
            // txtHeaderLeft
            // 
            this.txtHeaderLeft.Location = new System.Drawing.Point(10, 36);
            this.txtHeaderLeft.Name = "txtHeaderLeft";
            this.txtHeaderLeft.Size = new System.Drawing.Size(120, 20);
            this.txtHeaderLeft.TabIndex = 1;
            // 
            // lblHeaderCenter
            // 
            this.lblHeaderCenter.AutoSize = true;
            this.lblHeaderCenter.Location = new System.Drawing.Point(140, 20);
            this.lblHeaderCenter.Name = "lblHeaderCenter";
            this.lblHeaderCenter.TabIndex = 2;
            this.lblHeaderCenter.Text = "Center:";
            // 
            // txtHeaderCenter
            // 
            this.txtHeaderCenter.Location = new System.Drawing.Point(140, 36);
            this.txtHeaderCenter.Name = "txtHeaderCenter";
            this.txtHeaderCenter.Size = new System.Drawing.Size(120, 20);
            this.txtHeaderCenter.TabIndex = 3;
            // 
            // lblHeaderRight
            // 
            this.lblHeaderRight.AutoSize = true;
            this.lblHeaderRight.Location = new System.Drawing.Point(270, 20);
            this.lblHeaderRight.Name = "lblHeaderRight";
            this.lblHeaderRight.TabIndex = 4;
            this.lblHeaderRight.Text = "Right:";
            // 
            // txtHeaderRight
            // 
            this.txtHeaderRight.Location = new System.Drawing.Point(270, 36);
            this.txtHeaderRight.Name = "txtHeaderRight";
            this.txtHeaderRight.Size = new System.Drawing.Size(120, 20);
            this.txtHeaderRight.TabIndex = 5;
            // 
            // lblFooterLeft
            // 
            this.lblFooterLeft.AutoSize = true;
            this.lblFooterLeft.Location = new System.Drawing.Point(10, 20);
            this.lblFooterLeft.Name = "lblFooterLeft";
            this.lblFooterLeft.TabIndex = 0;
            this.lblFooterLeft.Text = "Left:";
            // 
            // txtFooterLeft
            // 
            this.txtFooterLeft.Location = new System.Drawing.Point(10, 36);
            this.txtFooterLeft.Name = "txtFooterLeft";
            this.txtFooterLeft.Size = new System.Drawing.Size(120, 20);
            this.txtFooterLeft.TabIndex = 1;
            // 
            // lblFooterCenter
            // 
            this.lblFooterCenter.AutoSize = true;
            this.lblFooterCenter.Location = new System.Drawing.Point(140, 20);
            this.lblFooterCenter.Name = "lblFooterCenter";
            this.lblFooterCenter.TabIndex = 2;
            this.lblFooterCenter.Text = "Center:";
            // 
            // txtFooterCenter
            // 
            this.txtFooterCenter.Location = new System.Drawing.Point(140, 36);
            this.txtFooterCenter.Name = "txtFooterCenter";
            this.txtFooterCenter.Size = new System.Drawing.Size(120, 20);
            this.txtFooterCenter.TabIndex = 3;
            // 
            // lblFooterRight
            // 
            this.lblFooterRight.AutoSize = true;
            this.lblFooterRight.Location = new System.Drawing.Point(270, 20);
            this.lblFooterRight.Name = "lblFooterRight";
            this.lblFooterRight.TabIndex = 4;
            this.lblFooterRight.Text = "Right:";
            // 
            // txtFooterRight
            // 
            this.txtFooterRight.Location = new System.Drawing.Point(270, 36);
            this.txtFooterRight.Name = "txtFooterRight";
            this.txtFooterRight.Size = new System.Drawing.Size(120, 20);
            this.txtFooterRight.TabIndex = 5;
            // 
            // grpOrientation
            // 
            this.grpOrientation.Controls.Add(this.rbPortrait);
            this.grpOrientation.Controls.Add(this.rbLandscape);
            this.grpOrientation.Location = new System.Drawing.Point(12, 152);
            this.grpOrientation.Name = "grpOrientation";
            this.grpOrientation.Size = new System.Drawing.Size(402, 46);
            this.grpOrientation.TabIndex = 2;
            this.grpOrientation.TabStop = false;
            this.grpOrientation.Text = "Orientation";
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Location = new System.Drawing.Point(10, 19);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.TabIndex = 0;
            this.rbPortrait.Text = "&Portrait";
            this.rbPortrait.UseVisualStyleBackColor = true;
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(140, 19);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.TabIndex = 1;
            this.rbLandscape.Text = "&Landscape";
            this.rbLandscape.UseVisualStyleBackColor = true;
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(12, 204);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(402, 28);
            this.lblHint.TabIndex = 3;
            this.lblHint.Text = "Placeholders: {alias} {name} {date} {time} {datetime} {pagenumber}";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(258, 238);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(339, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PrintSetupDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(426, 273);
            this.Controls.Add(this.grpHeader);
            this.Controls.Add(this.grpFooter);
            this.Controls.Add(this.grpOrientation);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintSetupDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page Setup";
            this.Load += new System.EventHandler(this.PrintSetupDialog_Load);
            this.grpHeader.ResumeLayout(false);
            this.grpHeader.PerformLayout();
            this.grpFooter.ResumeLayout(false);
            this.grpFooter.PerformLayout();
            this.grpOrientation.ResumeLayout(false);
            this.grpOrientation.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpHeader;
        private System.Windows.Forms.GroupBox grpFooter;
        private System.Windows.Forms.Label lblHeaderLeft;
        private System.Windows.Forms.TextBox txtHeaderLeft;
        private System.Windows.Forms.Label lblHeaderCenter;
        private System.Windows.Forms.TextBox txtHeaderCenter;
        private System.Windows.Forms.Label lblHeaderRight;
        private System.Windows.Forms.TextBox txtHeaderRight;
        private System.Windows.Forms.Label lblFooterLeft;
        private System.Windows.Forms.TextBox txtFooterLeft;
        private System.Windows.Forms.Label lblFooterCenter;
        private System.Windows.Forms.TextBox txtFooterCenter;
        private System.Windows.Forms.Label lblFooterRight;
        private System.Windows.Forms.TextBox txtFooterRight;
        private System.Windows.Forms.GroupBox grpOrientation;
        private System.Windows.Forms.RadioButton rbPortrait;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
