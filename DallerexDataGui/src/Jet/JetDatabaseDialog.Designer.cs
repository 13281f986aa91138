namespace Dallerex.Data.Gui.Jet
{
    partial class JetDatabaseDialog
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
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblProvider = new System.Windows.Forms.Label();
            this.cbxProvider = new System.Windows.Forms.ComboBox();
            this.lblFilePassword = new System.Windows.Forms.Label();
            this.txtFilePassword = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblWorkgroup = new System.Windows.Forms.Label();
            this.txtWorkgroup = new System.Windows.Forms.TextBox();
            this.btnBrowseWorkgroup = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(12, 15);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Text = "&File:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(120, 12);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(230, 20);
            this.txtFileName.TabIndex = 1;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(356, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblProvider
            // 
            this.lblProvider.AutoSize = true;
            this.lblProvider.Location = new System.Drawing.Point(12, 42);
            this.lblProvider.Name = "lblProvider";
            this.lblProvider.Text = "P&rovider:";
            // 
            // cbxProvider
            // 
            this.cbxProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxProvider.Items.AddRange(new object[] { "Microsoft Jet 4.0 (.mdb)", "Microsoft ACE 12.0 (.accdb)" });
            this.cbxProvider.Location = new System.Drawing.Point(120, 39);
            this.cbxProvider.Name = "cbxProvider";
            this.cbxProvider.Size = new System.Drawing.Size(266, 21);
            this.cbxProvider.TabIndex = 3;
            // 
            // lblFilePassword
            // 
            this.lblFilePassword.AutoSize = true;
            this.lblFilePassword.Location = new System.Drawing.Point(12, 69);
            this.lblFilePassword.Name = "lblFilePassword";
            this.lblFilePassword.Text = "&Database password:";
            // 
            // txtFilePassword
            // 
            this.txtFilePassword.Location = new System.Drawing.Point(120, 66);
            this.txtFilePassword.Name = "txtFilePassword";
            this.txtFilePassword.PasswordChar = '*';
            this.txtFilePassword.Size = new System.Drawing.Size(266, 20);
            this.txtFilePassword.TabIndex = 4;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(12, 96);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Text = "&User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(120, 93);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(266, 20);
            this.txtUserName.TabIndex = 5;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 123);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Pass&word:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(120, 120);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(266, 20);
            this.txtPassword.TabIndex = 6;
            // 
            // lblWorkgroup
            // 
            this.lblWorkgroup.AutoSize = true;
            this.lblWorkgroup.Location = new System.Drawing.Point(12, 150);
            this.lblWorkgroup.Name = "lblWorkgroup";
            this.lblWorkgroup.Text = "Wor&kgroup file:";
            // 
            // txtWorkgroup
            // 
            this.txtWorkgroup.Location = new System.Drawing.Point(120, 147);
            this.txtWorkgroup.Name = "txtWorkgroup";
            this.txtWorkgroup.Size = new System.Drawing.Size(230, 20);
            this.txtWorkgroup.TabIndex = 7;
            // 
            // btnBrowseWorkgroup
            // 
            this.btnBrowseWorkgroup.Location = new System.Drawing.Point(356, 145);
            this.btnBrowseWorkgroup.Name = "btnBrowseWorkgroup";
            this.btnBrowseWorkgroup.Size = new System.Drawing.Size(30, 23);
            this.btnBrowseWorkgroup.TabIndex = 8;
            this.btnBrowseWorkgroup.Text = "...";
            this.btnBrowseWorkgroup.Click += new System.EventHandler(this.btnBrowseWorkgroup_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(230, 186);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(311, 186);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            // 
            // JetDatabaseDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(398, 221);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblFileName, this.txtFileName, this.btnBrowse,
                this.lblProvider, this.cbxProvider, this.lblFilePassword, this.txtFilePassword, this.lblUserName, this.txtUserName,
                this.lblPassword, this.txtPassword, this.lblWorkgroup, this.txtWorkgroup, this.btnBrowseWorkgroup, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JetDatabaseDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblProvider;
        private System.Windows.Forms.ComboBox cbxProvider;
        private System.Windows.Forms.Label lblFilePassword;
        private System.Windows.Forms.TextBox txtFilePassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblWorkgroup;
        private System.Windows.Forms.TextBox txtWorkgroup;
        private System.Windows.Forms.Button btnBrowseWorkgroup;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
