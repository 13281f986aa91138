namespace DataPortConsole
{
    partial class UpdateWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateWizard));
            this.wizard = new Gui.Wizard.Wizard();
            this.wpDownload = new Gui.Wizard.WizardPage();
            this.btnInstall = new System.Windows.Forms.Button();
            this.lblPercent = new System.Windows.Forms.Label();
            this.lblSizeInfo = new System.Windows.Forms.Label();
            this.progBarDownload = new System.Windows.Forms.ProgressBar();
            this.lblDownloadStatus = new System.Windows.Forms.Label();
            this.header2 = new Gui.Wizard.Header();
            this.wpDetect = new Gui.Wizard.WizardPage();
            this.lblAction = new System.Windows.Forms.Label();
            this.lblNewVersion = new System.Windows.Forms.Label();
            this.header1 = new Gui.Wizard.Header();
            this.wpIntro = new Gui.Wizard.WizardPage();
            this.infoCntMain = new Gui.Wizard.InfoContainer();
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblCurrentVersion = new System.Windows.Forms.Label();
            this.wizard.SuspendLayout();
            this.wpDownload.SuspendLayout();
            this.wpDetect.SuspendLayout();
            this.wpIntro.SuspendLayout();
            this.infoCntMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizard.Controls.Add(this.wpIntro);
            this.wizard.Controls.Add(this.wpDetect);
            this.wizard.Controls.Add(this.wpDownload);
            this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new Gui.Wizard.WizardPage[] {
            this.wpIntro,
            this.wpDetect,
            this.wpDownload});
            this.wizard.Size = new System.Drawing.Size(444, 324);
            this.wizard.TabIndex = 0;
            this.wizard.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.wizard_CloseFromCancel);
            // 
            // wpDownload
            // 
            this.wpDownload.Controls.Add(this.btnInstall);
            this.wpDownload.Controls.Add(this.lblPercent);
            this.wpDownload.Controls.Add(this.lblSizeInfo);
            this.wpDownload.Controls.Add(this.progBarDownload);
            this.wpDownload.Controls.Add(this.lblDownloadStatus);
            this.wpDownload.Controls.Add(this.header2);
            this.wpDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDownload.IsFinishPage = false;
            this.wpDownload.Location = new System.Drawing.Point(0, 0);
            this.wpDownload.Name = "wpDownload";
            this.wpDownload.Size = new System.Drawing.Size(444, 276);
            this.wpDownload.TabIndex = 3;
            this.wpDownload.ShowFromNext += new System.EventHandler(this.wpDownload_ShowFromNext);
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(357, 250);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(75, 23);
            this.btnInstall.TabIndex = 5;
            this.btnInstall.Text = "Install";
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Visible = false;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // lblPercent
            // 
            this.lblPercent.Location = new System.Drawing.Point(380, 71);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(52, 13);
            this.lblPercent.TabIndex = 4;
            this.lblPercent.Text = "100%";
            this.lblPercent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSizeInfo
            // 
            this.lblSizeInfo.AutoSize = true;
            this.lblSizeInfo.Location = new System.Drawing.Point(13, 111);
            this.lblSizeInfo.Name = "lblSizeInfo";
            this.lblSizeInfo.Size = new System.Drawing.Size(35, 13);
            this.lblSizeInfo.TabIndex = 3;
            this.lblSizeInfo.Text = "0 of 0";
            // 
            // progBarDownload
            // 
            this.progBarDownload.Location = new System.Drawing.Point(13, 88);
            this.progBarDownload.Name = "progBarDownload";
            this.progBarDownload.Size = new System.Drawing.Size(419, 20);
            this.progBarDownload.TabIndex = 2;
            // 
            // lblDownloadStatus
            // 
            this.lblDownloadStatus.AutoSize = true;
            this.lblDownloadStatus.Location = new System.Drawing.Point(13, 71);
            this.lblDownloadStatus.Name = "lblDownloadStatus";
            this.lblDownloadStatus.Size = new System.Drawing.Size(38, 13);
            this.lblDownloadStatus.TabIndex = 1;
            this.lblDownloadStatus.Text = "Status";
            // 
            // header2
            // 
            this.header2.BackColor = System.Drawing.SystemColors.Control;
            this.header2.CausesValidation = false;
            this.header2.Description = "Downloading version ";
            this.header2.Dock = System.Windows.Forms.DockStyle.Top;
            this.header2.Image = global::DataPortConsole.Properties.Resources.Download48;
            this.header2.Location = new System.Drawing.Point(0, 0);
            this.header2.Name = "header2";
            this.header2.Size = new System.Drawing.Size(444, 64);
            this.header2.TabIndex = 0;
            this.header2.Title = "Data Port Console Update Wizard";
            // 
            // wpDetect
            // 
            this.wpDetect.Controls.Add(this.lblAction);
            this.wpDetect.Controls.Add(this.lblNewVersion);
            this.wpDetect.Controls.Add(this.header1);
            this.wpDetect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDetect.IsFinishPage = false;
            this.wpDetect.Location = new System.Drawing.Point(0, 0);
            this.wpDetect.Name = "wpDetect";
            this.wpDetect.Size = new System.Drawing.Size(444, 276);
            this.wpDetect.TabIndex = 2;
            this.wpDetect.ShowFromNext += new System.EventHandler(this.wpDetect_ShowFromNext);
            // 
            // lblAction
            // 
            this.lblAction.AutoSize = true;
            this.lblAction.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAction.Location = new System.Drawing.Point(12, 90);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(77, 16);
            this.lblAction.TabIndex = 2;
            this.lblAction.Text = "Please wait.";
            // 
            // lblNewVersion
            // 
            this.lblNewVersion.AutoSize = true;
            this.lblNewVersion.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewVersion.Location = new System.Drawing.Point(12, 74);
            this.lblNewVersion.Name = "lblNewVersion";
            this.lblNewVersion.Size = new System.Drawing.Size(162, 16);
            this.lblNewVersion.TabIndex = 1;
            this.lblNewVersion.Text = "Determining new version...";
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            this.header1.Description = "Determine available version online";
            this.header1.Dock = System.Windows.Forms.DockStyle.Top;
            this.header1.Image = global::DataPortConsole.Properties.Resources.Download48;
            this.header1.Location = new System.Drawing.Point(0, 0);
            this.header1.Name = "header1";
            this.header1.Size = new System.Drawing.Size(444, 64);
            this.header1.TabIndex = 0;
            this.header1.Title = "Data Port Console Update Wizard";
            // 
            // wpIntro
            // 
            this.wpIntro.Controls.Add(this.infoCntMain);
            this.wpIntro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpIntro.IsFinishPage = false;
            this.wpIntro.Location = new System.Drawing.Point(0, 0);
            this.wpIntro.Name = "wpIntro";
            this.wpIntro.Size = new System.Drawing.Size(444, 276);
            this.wpIntro.TabIndex = 1;
            // 
            // infoCntMain
            // 
            this.infoCntMain.BackColor = System.Drawing.Color.White;
            this.infoCntMain.Controls.Add(this.lblDesc);
            this.infoCntMain.Controls.Add(this.lblCurrentVersion);
            this.infoCntMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoCntMain.Image = ((System.Drawing.Image)(resources.GetObject("infoCntMain.Image")));
            this.infoCntMain.Location = new System.Drawing.Point(0, 0);
            this.infoCntMain.Name = "infoCntMain";
            this.infoCntMain.PageTitle = "Data Port Console Online Update Wizard";
            this.infoCntMain.Size = new System.Drawing.Size(444, 276);
            this.infoCntMain.TabIndex = 0;
            // 
            // lblDesc
            // 
            this.lblDesc.Location = new System.Drawing.Point(172, 56);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(260, 112);
            this.lblDesc.TabIndex = 8;
            this.lblDesc.Text = resources.GetString("lblDesc.Text");
            // 
            // lblCurrentVersion
            // 
            this.lblCurrentVersion.AutoSize = true;
            this.lblCurrentVersion.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentVersion.Location = new System.Drawing.Point(172, 168);
            this.lblCurrentVersion.Name = "lblCurrentVersion";
            this.lblCurrentVersion.Size = new System.Drawing.Size(84, 16);
            this.lblCurrentVersion.TabIndex = 9;
            this.lblCurrentVersion.Text = "1.0.0000.00";
            // 
            // UpdateWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 324);
            this.ControlBox = false;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UpdateWizard";
            this.ShowInTaskbar = false;
            this.Text = "Update Wizard";
            this.wizard.ResumeLayout(false);
            this.wpDownload.ResumeLayout(false);
            this.wpDownload.PerformLayout();
            this.wpDetect.ResumeLayout(false);
            this.wpDetect.PerformLayout();
            this.wpIntro.ResumeLayout(false);
            this.infoCntMain.ResumeLayout(false);
            this.infoCntMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private Gui.Wizard.Wizard wizard;
        private Gui.Wizard.WizardPage wpIntro;
        private Gui.Wizard.InfoContainer infoCntMain;
        private Gui.Wizard.WizardPage wpDetect;
        private Gui.Wizard.Header header1;
        private Gui.Wizard.WizardPage wpDownload;
        private Gui.Wizard.Header header2;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Label lblCurrentVersion;
        private System.Windows.Forms.Label lblNewVersion;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.ProgressBar progBarDownload;
        private System.Windows.Forms.Label lblDownloadStatus;
        private System.Windows.Forms.Label lblSizeInfo;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.Button btnInstall;
    }
}
