/*
 * Options dialog that shows five boolean application settings as check boxes on the General,
 * Update and Table Editing tabs. The constructor loads each check box from
 * Properties.Settings.Default, and the OK click handler copies the boxes back. Cancel closes the
 * dialog without writing anything.
 */
namespace DataPortConsole
    {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for OptionsDialog.
    /// </summary>
    public class OptionsDialog : System.Windows.Forms.Form
        {

        /// <summary>
        /// Designer-created controls; each check box matches one setting read in the constructor
        /// and written in btnOK_Click.
        /// </summary>
        private System.Windows.Forms.TabControl tabOptions;
        private System.Windows.Forms.TabPage tabPageUpdate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkAutoDetect;
        private System.Windows.Forms.TabPage tabPageTableEdit;
        private System.Windows.Forms.CheckBox chkTableAutoCommit;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.CheckBox chkShowHomePage;
        private System.Windows.Forms.CheckBox chkAlertNewVersion;
        private System.Windows.Forms.CheckBox chkNumberGridRows;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
            {
            // components is disposed only on an explicit Dispose, not during finalization.
            if( disposing )
                {
                if( components != null )
                    components.Dispose();
                }
            base.Dispose( disposing );
            }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            this.tabOptions = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.chkShowHomePage = new System.Windows.Forms.CheckBox();
            this.tabPageUpdate = new System.Windows.Forms.TabPage();
            this.chkAlertNewVersion = new System.Windows.Forms.CheckBox();
            this.chkAutoDetect = new System.Windows.Forms.CheckBox();
            this.tabPageTableEdit = new System.Windows.Forms.TabPage();
            this.chkTableAutoCommit = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkNumberGridRows = new System.Windows.Forms.CheckBox();
            this.tabOptions.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageUpdate.SuspendLayout();
            this.tabPageTableEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabOptions
            // 
            this.tabOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabOptions.Controls.Add(this.tabPageGeneral);
            this.tabOptions.Controls.Add(this.tabPageUpdate);
            this.tabOptions.Controls.Add(this.tabPageTableEdit);
            this.tabOptions.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabOptions.Location = new System.Drawing.Point(12, 12);
            this.tabOptions.Multiline = true;
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.SelectedIndex = 0;
            this.tabOptions.Size = new System.Drawing.Size(370, 219);
            this.tabOptions.TabIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.chkNumberGridRows);
            this.tabPageGeneral.Controls.Add(this.chkShowHomePage);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(362, 193);
            this.tabPageGeneral.TabIndex = 2;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // chkShowHomePage
            // 
            this.chkShowHomePage.AutoSize = true;
            this.chkShowHomePage.Location = new System.Drawing.Point(7, 7);
            this.chkShowHomePage.Name = "chkShowHomePage";
            this.chkShowHomePage.Size = new System.Drawing.Size(184, 17);
            this.chkShowHomePage.TabIndex = 0;
            this.chkShowHomePage.Text = "&Show home page at startup";
            this.chkShowHomePage.UseVisualStyleBackColor = true;
            // 
            // tabPageUpdate
            // 
            this.tabPageUpdate.Controls.Add(this.chkAlertNewVersion);
            this.tabPageUpdate.Controls.Add(this.chkAutoDetect);
            this.tabPageUpdate.Location = new System.Drawing.Point(4, 22);
            this.tabPageUpdate.Name = "tabPageUpdate";
            this.tabPageUpdate.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUpdate.Size = new System.Drawing.Size(362, 193);
            this.tabPageUpdate.TabIndex = 0;
            this.tabPageUpdate.Text = "Update";
            this.tabPageUpdate.UseVisualStyleBackColor = true;
            // 
            // chkAlertNewVersion
            // 
            this.chkAlertNewVersion.AutoSize = true;
            this.chkAlertNewVersion.Location = new System.Drawing.Point(7, 30);
            this.chkAlertNewVersion.Name = "chkAlertNewVersion";
            this.chkAlertNewVersion.Size = new System.Drawing.Size(273, 17);
            this.chkAlertNewVersion.TabIndex = 1;
            this.chkAlertNewVersion.Text = "&Show a dialog to warn about a new version";
            this.chkAlertNewVersion.UseVisualStyleBackColor = true;
            // 
            // chkAutoDetect
            // 
            this.chkAutoDetect.AutoSize = true;
            this.chkAutoDetect.Location = new System.Drawing.Point(7, 7);
            this.chkAutoDetect.Name = "chkAutoDetect";
            this.chkAutoDetect.Size = new System.Drawing.Size(227, 17);
            this.chkAutoDetect.TabIndex = 0;
            this.chkAutoDetect.Text = "&Automatically detect newer version";
            this.chkAutoDetect.UseVisualStyleBackColor = true;
            // 
            // tabPageTableEdit
            // 
            this.tabPageTableEdit.Controls.Add(this.chkTableAutoCommit);
            this.tabPageTableEdit.Location = new System.Drawing.Point(4, 22);
            this.tabPageTableEdit.Name = "tabPageTableEdit";
            this.tabPageTableEdit.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTableEdit.Size = new System.Drawing.Size(362, 193);
            this.tabPageTableEdit.TabIndex = 1;
            this.tabPageTableEdit.Text = "Table Editing";
            this.tabPageTableEdit.UseVisualStyleBackColor = true;
            // 
            // chkTableAutoCommit
            // 
            this.chkTableAutoCommit.AutoSize = true;
            this.chkTableAutoCommit.Location = new System.Drawing.Point(7, 7);
            this.chkTableAutoCommit.Name = "chkTableAutoCommit";
            this.chkTableAutoCommit.Size = new System.Drawing.Size(134, 17);
            this.chkTableAutoCommit.TabIndex = 0;
            this.chkTableAutoCommit.Text = "&Auto commit mode";
            this.chkTableAutoCommit.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(226, 237);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(307, 237);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // chkNumberGridRows
            // 
            this.chkNumberGridRows.AutoSize = true;
            this.chkNumberGridRows.Location = new System.Drawing.Point(7, 31);
            this.chkNumberGridRows.Name = "chkNumberGridRows";
            this.chkNumberGridRows.Size = new System.Drawing.Size(128, 17);
            this.chkNumberGridRows.TabIndex = 1;
            this.chkNumberGridRows.Text = "Number grid rows";
            this.chkNumberGridRows.UseVisualStyleBackColor = true;
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.tabOptions.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageUpdate.ResumeLayout(false);
            this.tabPageUpdate.PerformLayout();
            this.tabPageTableEdit.ResumeLayout(false);
            this.tabPageTableEdit.PerformLayout();
            this.ResumeLayout(false);

            }
        #endregion

        /// <summary>
        /// Main Constructor.
        /// </summary>
        public OptionsDialog()
            {
            // The settings are read only after InitializeComponent, because the check boxes do not
            // exist before it runs.
            InitializeComponent();
            chkShowHomePage.Checked = DataPortConsole.Properties.Settings.Default.ShowHomePageAtStartup;
            chkAutoDetect.Checked = DataPortConsole.Properties.Settings.Default.CheckUpdateOnLoad;
            chkTableAutoCommit.Checked = DataPortConsole.Properties.Settings.Default.TableAutoCommitMode;
            chkAlertNewVersion.Checked = DataPortConsole.Properties.Settings.Default.ShowDialogOnNewVersion;
            // Any new option needs a line here and a matching line in btnOK_Click.
            chkNumberGridRows.Checked = DataPortConsole.Properties.Settings.Default.NumberGridRows;
            }

        /// <summary>
        /// Called when the user clicks on button OK
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
            {
            // btnOK also has DialogResult OK, so this handler runs and then the dialog closes. The
            // values are only assigned to Settings.Default here; this method does not save them to
            // storage.
            DataPortConsole.Properties.Settings.Default.CheckUpdateOnLoad = chkAutoDetect.Checked;
            DataPortConsole.Properties.Settings.Default.TableAutoCommitMode = chkTableAutoCommit.Checked;
            DataPortConsole.Properties.Settings.Default.ShowHomePageAtStartup = chkShowHomePage.Checked;
            DataPortConsole.Properties.Settings.Default.ShowDialogOnNewVersion = chkAlertNewVersion.Checked;
            DataPortConsole.Properties.Settings.Default.NumberGridRows = chkNumberGridRows.Checked;
            }
        }
    }
