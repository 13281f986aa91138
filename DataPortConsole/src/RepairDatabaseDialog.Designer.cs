namespace DataPortConsole
{
    partial class RepairDatabaseDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepairDatabaseDialog));
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnBrowseFile = new System.Windows.Forms.Button();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblTempPath = new System.Windows.Forms.Label();
            this.txtTempPath = new System.Windows.Forms.TextBox();
            this.groupNote = new System.Windows.Forms.GroupBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnRepair = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblRepairOption = new System.Windows.Forms.Label();
            this.cbxRepairOption = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxEngine = new System.Windows.Forms.ComboBox();
            this.cbxEncription = new System.Windows.Forms.ComboBox();
            this.groupNote.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // txtFileName
            // 
            this.txtFileName.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::DataPortConsole.Properties.Settings.Default, "SqlCeFileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Text = global::DataPortConsole.Properties.Settings.Default.SqlCeFileName;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // btnBrowseFile
            // 
            resources.ApplyResources(this.btnBrowseFile, "btnBrowseFile");
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.UseVisualStyleBackColor = true;
            this.btnBrowseFile.Click += new System.EventHandler(this.btnBrowseFile_Click);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // lblTempPath
            // 
            resources.ApplyResources(this.lblTempPath, "lblTempPath");
            this.lblTempPath.Name = "lblTempPath";
            // 
            // txtTempPath
            // 
            resources.ApplyResources(this.txtTempPath, "txtTempPath");
            this.txtTempPath.Name = "txtTempPath";
            // 
            // groupNote
            // 
            this.groupNote.Controls.Add(this.lblNote);
            resources.ApplyResources(this.groupNote, "groupNote");
            this.groupNote.Name = "groupNote";
            this.groupNote.TabStop = false;
            // 
            // lblNote
            // 
            resources.ApplyResources(this.lblNote, "lblNote");
            this.lblNote.Name = "lblNote";
            // 
            // btnRepair
            // 
            this.btnRepair.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnRepair, "btnRepair");
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.UseVisualStyleBackColor = true;
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblRepairOption
            // 
            resources.ApplyResources(this.lblRepairOption, "lblRepairOption");
            this.lblRepairOption.Name = "lblRepairOption";
            // 
            // cbxRepairOption
            // 
            this.cbxRepairOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRepairOption.FormattingEnabled = true;
            this.cbxRepairOption.Items.AddRange(new object[] {
            resources.GetString("cbxRepairOption.Items"),
            resources.GetString("cbxRepairOption.Items1")});
            resources.ApplyResources(this.cbxRepairOption, "cbxRepairOption");
            this.cbxRepairOption.Name = "cbxRepairOption";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbxEngine
            // 
            this.cbxEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxEngine.FormattingEnabled = true;
            this.cbxEngine.Items.AddRange(new object[] {
            resources.GetString("cbxEngine.Items"),
            resources.GetString("cbxEngine.Items1")});
            resources.ApplyResources(this.cbxEngine, "cbxEngine");
            this.cbxEngine.Name = "cbxEngine";
            this.cbxEngine.SelectedIndexChanged += new System.EventHandler(this.cbxEngine_SelectedIndexChanged);
            // 
            // cbxEncription
            // 
            this.cbxEncription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxEncription.FormattingEnabled = true;
            resources.ApplyResources(this.cbxEncription, "cbxEncription");
            this.cbxEncription.Name = "cbxEncription";
            // 
            // RepairDatabaseDialog
            // 
            this.AcceptButton = this.btnRepair;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cbxEncription);
            this.Controls.Add(this.cbxEngine);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbxRepairOption);
            this.Controls.Add(this.lblRepairOption);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRepair);
            this.Controls.Add(this.groupNote);
            this.Controls.Add(this.txtTempPath);
            this.Controls.Add(this.lblTempPath);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.btnBrowseFile);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lblFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RepairDatabaseDialog";
            this.ShowInTaskbar = false;
            this.groupNote.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnBrowseFile;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblTempPath;
        private System.Windows.Forms.TextBox txtTempPath;
        private System.Windows.Forms.GroupBox groupNote;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Button btnRepair;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblRepairOption;
        private System.Windows.Forms.ComboBox cbxRepairOption;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxEngine;
        private System.Windows.Forms.ComboBox cbxEncription;
    }
}
