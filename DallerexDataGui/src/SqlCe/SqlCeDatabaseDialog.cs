/*
 * Lets the user create or open a SQL Compact database file by editing the caller's SqlCeDatabase
 * object in place. The constructor loads the combos and text boxes from that object. The browse
 * button writes the file name and version back at once, using local file dialogs for a serial pipe
 * and a remote file dialog otherwise. The OK handler copies the text fields and turns combo
 * indexes into enum values. The version and encryption combos are read by position, so their item
 * order must match the index mappings in the constructor, the browse handler, the
 * connection-string handler and the OK handler. CreateMode is meant to be set after construction
 * and HasPassword read after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Dallerex.Remote;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole;

namespace Dallerex.Data.Gui.SqlCe
{
    /// <summary>
    /// Dialog that edits the SqlCeDatabase passed in directly. Fields are written back when the
    /// user browses, loads a connection string, changes the locale or presses OK, so a cancelled
    /// dialog may still have changed it.
    /// </summary>
    public class SqlCeDatabaseDialog : Form
    {
        #region Constructor
        public SqlCeDatabaseDialog(SqlCeDatabase database, Pipe pipe)
        {
            // Placeholder that is only used when a matching culture is found, and is overwritten
            // in that case.
            CultureInfo currentCultureInfo = CultureInfo.InvariantCulture;
            bool bFound = false;

            // 
            // Initialize Components
            // 
            InitializeComponent();

            // Window position and size are kept under this registry key between sessions.
            m_windowState = new PersistWindowState();
            // Ties the persisted window state to this form, so its position and size are kept
            // under the key below.
            m_windowState.Parent = this;
            m_windowState.RegistryPath = @"Software\Dallerex\Common\OpenDatabaseDialog";

            m_database = database;
            // The wrapper is built from the same database instance, so the property grid and this
            // dialog edit one object.
            m_openProps = new SqlCeOpenProperties(database);
            m_pipe = pipe;

            // 
            // Enumerate Locales
            // 
            m_cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);

            // 
            // Default
            // 
            cbxLocale.Items.Add("(Default)");

            // Every framework culture is listed. The one whose LCID equals the database locale is
            // remembered for selection.
            foreach (CultureInfo cultureInfo in m_cultures)
            {
                // LCID is compared as a plain integer. If the database holds 0 or an unknown
                // number, nothing matches and bFound stays false.
                if (cultureInfo.LCID == database.Locale)
                {
                    currentCultureInfo = cultureInfo;
                    bFound = true;
                }

                cbxLocale.Items.Add(cultureInfo);
            }

            // If no culture matches, the database keeps no specific locale and the default entry
            // is chosen.
            if (bFound == true)
            {
                // This assignment raises cbxLocale_SelectedIndexChanged, which writes the locale
                // back into m_database and reassigns the grid's object, all before the dialog is
                // shown.
                cbxLocale.SelectedItem = currentCultureInfo;
            }
            else if (m_bCreateMode == true)
            {
                cbxLocale.SelectedItem = CultureInfo.InstalledUICulture;
            }
            else
            {
                cbxLocale.SelectedIndex = 0;
            }

            // The grid shows the open properties wrapper rather than the database itself.
            propDB.SelectedObject = m_openProps;
            // The encryption combo starts at no encryption and the version combo at the database
            // version. A loaded password or a browsed file changes these afterwards.
            cbxEncrypt.SelectedIndex = 0;
            cbxVersion.SelectedIndex = 0;
            // SqlCe200 and any unlisted version leave index 0. That index maps back to SqlCe200 in
            // btnOK_Click. For example, a SqlCe350 database selects index 2, and OK stores
            // SqlCe350 again.
            switch (database.Version)
            {
                case SqlCeVersion.SqlCe300:
                    cbxVersion.SelectedIndex = 1;
                    break;
                case SqlCeVersion.SqlCe350:
                    cbxVersion.SelectedIndex = 2;
                    break;
                case SqlCeVersion.SqlCe356:
                    cbxVersion.SelectedIndex = 3;
                    break;
                case SqlCeVersion.SqlCe400:
                    cbxVersion.SelectedIndex = 4;
                    break;
            }

            txtFileName.Focus();
            txtTempPath.Text = database.TempPath;
            txtFileName.Text = database.FileName;
            // Assigning the same text as the box already holds, for example an empty name, raises
            // no TextChanged. The handler is called directly so the colour and the OK button
            // always match the starting name.
            txtFileName_TextChanged(txtFileName, EventArgs.Empty);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting this after construction overrides the locale chosen in the constructor. Create
        /// mode picks the installed UI culture. Open mode forces the default entry and locks the
        /// combo, since the locale only applies when creating.
        /// </summary>
        public bool CreateMode
        {
            get
            {
                return m_bCreateMode;
            }
            set
            {
                m_bCreateMode = value;

                if (m_bCreateMode == true)
                {
                    this.Text = "Create Database";
                    cbxLocale.SelectedItem = CultureInfo.InstalledUICulture;
                    cbxLocale.Enabled = true;
                }
                else
                {
                    this.Text = "Open Database";
                    cbxLocale.SelectedIndex = 0;
                    cbxLocale.Enabled = false;
                }
                // Only the encryption label follows the mode here. The encryption combo keeps its
                // enabled state.
                lblEncrypt.Enabled = m_bCreateMode;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true only when the user picked a file, and in that case m_database.FileName has
        /// already been written. A new local file also sets the version from the chosen filter, and
        /// a new remote file takes the version from the remote dialog. Cancel, or a pipe with no
        /// connection type, returns false and leaves m_database untouched.
        /// </summary>
        private bool SelectDatabaseFileName(FileSelectMode mode)
        {
            // A serial connection browses the local file system with the standard dialogs. Any
            // other set connection type browses the device through the pipe.
            if (m_pipe.ConnectionType == PipeConnectionType.Serial)
            {
                if (mode == FileSelectMode.New)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.DefaultExt = "sdf";
                    dlg.Filter = "SQL Compact Edition 3.5|*.sdf|SQL Compact Edition 3.5 SP1|*.sdf|SQL Compact Edition 4.0|*.sdf";
                    dlg.Title = "Create a SQL Compact Edition file";

                    // Version combo indexes 2 to 4 map to the one-based save filters 1 to 3. For
                    // example, index 4 (4.0) gives FilterIndex 3. Indexes 0 and 1 have no filter
                    // of their own and fall back to filter 2.
                    if (cbxVersion.SelectedIndex >= 2)
                    {
                        dlg.FilterIndex = cbxVersion.SelectedIndex - 1;
                    }
                    else
                    {
                        dlg.FilterIndex = 2;
                    }

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        m_database.FileName = dlg.FileName;

                        // FilterIndex is one-based and reflects the filter the user left selected,
                        // so the version comes from the chosen filter rather than from the combo.
                        switch (dlg.FilterIndex)
                        {
                            case 1: m_database.Version = SqlCeVersion.SqlCe350;
                                break;
                            case 2: m_database.Version = SqlCeVersion.SqlCe356;
                                break;
                            case 3: m_database.Version = SqlCeVersion.SqlCe400;
                                break;
                            default: m_database.Version = SqlCeVersion.SqlCe356;
                                break;

                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.DefaultExt = "sdf";
                    dlg.Filter = "SQL Compact Edition|*.sdf|All files|*.*";
                    dlg.Multiselect = false;
                    dlg.Title = "Select a SQL Compact Edition file";

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        m_database.FileName = dlg.FileName;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            else if (m_pipe.ConnectionType != PipeConnectionType.NotSet)
            {
                // The remote dialog browses through the pipe, so it needs a connected pipe of a
                // non-serial type.
                RemoteFileOpenDialog dlg = new RemoteFileOpenDialog(m_pipe);

                if (mode == FileSelectMode.New)
                {
                    dlg.Text = "Create Database File";
                    dlg.SaveMode = true;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        m_database.FileName = dlg.FileName;
                        // The remote save dialog supplies its own version, which replaces whatever
                        // the combo showed.
                        m_database.Version = dlg.Version;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Opening returns only a file name, so m_database.Version is left as it was.
                    dlg.EnableVersion = false;
                    dlg.SaveMode = false;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        m_database.FileName = dlg.FileName;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            // With no connection type set, nothing is selected and the caller keeps the current
            // file name.
            return false;

        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Browsing updates m_database before OK is pressed. The text box and the version combo are
        /// then refreshed from it so OK writes the same values back.
        /// </summary>
        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            // Create mode asks for a new file and open mode for an existing one.
            FileSelectMode mode = m_bCreateMode ? FileSelectMode.New : FileSelectMode.Open;

            if (this.SelectDatabaseFileName(mode) == true)
            {

                // Setting the text raises txtFileName_TextChanged, which enables OK for a
                // non-empty name.
                txtFileName.Text = m_database.FileName;

                // These indexes must follow the order of the version combo items and mirror the
                // switch in btnOK_Click. Otherwise a browsed version would be saved as a different
                // one.
                switch (m_database.Version)
                {
                    case SqlCeVersion.SqlCe200:
                        cbxVersion.SelectedIndex = 0;
                        break;
                    case SqlCeVersion.SqlCe300:
                        cbxVersion.SelectedIndex = 1;
                        break;
                    case SqlCeVersion.SqlCe350:
                        cbxVersion.SelectedIndex = 2;
                        break;
                    case SqlCeVersion.SqlCe356:
                        cbxVersion.SelectedIndex = 3;
                        break;
                    case SqlCeVersion.SqlCe400:
                        cbxVersion.SelectedIndex = 4;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs before the form closes, because btnOK carries DialogResult.OK. This is the only
        /// place where the password, temp path, encryption mode and HasPassword are committed, and
        /// where the file name and version are taken from the controls.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string fileName;
            string fileExtension;

            fileName = txtFileName.Text;
            // Path.GetExtension returns an empty string for a name without a dot-extension, and
            // that empty result is what the test below checks.
            fileExtension = Path.GetExtension(fileName);

            // Only a name without any extension gets ".sdf" appended. For example, "data" becomes
            // "data.sdf", while "data.db" is kept as is.
            if (fileExtension.Length == 0)
            {
                fileName += ".sdf";
            }

            // The stored name may differ from the text box when ".sdf" was appended, because the
            // box itself is not updated.
            m_database.FileName = fileName;
            m_database.Password = txtPassword.Text;
            m_database.TempPath = txtTempPath.Text;
            // This cast relies on the encryption combo items being in the same order as the
            // SqlCeEncryptionMode values. btnConn_Click maps the same values back by explicit
            // cases.
            m_database.EncryptionMode = (SqlCeEncryptionMode)cbxEncrypt.SelectedIndex;

            // This is captured on OK, so HasPassword reflects the password that was accepted, not
            // later edits.
            m_bHasPassword = (txtPassword.Text.Length > 0) ? true : false;
            // A SelectedIndex of -1, meaning no item, matches no case and keeps the previous
            // version. For example, index 3 stores SqlCe356.
            switch (cbxVersion.SelectedIndex)
            {
                case 0: m_database.Version = SqlCeVersion.SqlCe200;
                    break;
                case 1: m_database.Version = SqlCeVersion.SqlCe300;
                    break;
                case 2: m_database.Version = SqlCeVersion.SqlCe350;
                    break;
                case 3: m_database.Version = SqlCeVersion.SqlCe356;
                    break;
                case 4: m_database.Version = SqlCeVersion.SqlCe400;
                    break;
            }
        }

        /// <summary>
        /// False until OK is pressed. After that it tells whether a non-empty password was
        /// committed.
        /// </summary>
        public bool HasPassword
        {
            get
            {
                return m_bHasPassword;
            }
        }

        /// <summary>
        /// The connection string dialog receives m_database itself. After OK, the fields are read
        /// back from m_database, so whatever that dialog stored there is what the text boxes and
        /// combo show.
        /// </summary>
        private void btnConn_Click(object sender, EventArgs e)
        {
            ConnectionStringDialog dlg = new ConnectionStringDialog(m_database);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Setting the text raises txtFileName_TextChanged, so the OK button follows the
                // loaded name.
                txtFileName.Text = m_database.FileName;
                // Setting the password fires txtPassword_TextChanged, which can change cbxEncrypt.
                // The switch below must run afterwards so the loaded mode wins.
                txtPassword.Text = m_database.Password;
                txtTempPath.Text = m_database.TempPath;

                // An encryption mode outside these four cases leaves the combo as
                // txtPassword_TextChanged set it.
                switch (m_database.EncryptionMode)
                {
                    case SqlCeEncryptionMode.None:
                        cbxEncrypt.SelectedIndex = 0;
                        break;
                    case SqlCeEncryptionMode.Encrypted_AES_128:
                        cbxEncrypt.SelectedIndex = 1;
                        break;
                    case SqlCeEncryptionMode.Encrypted_AES_256:
                        cbxEncrypt.SelectedIndex = 2;
                        break;
                    case SqlCeEncryptionMode.Encrypted_XOE:
                        cbxEncrypt.SelectedIndex = 3;
                        break;
                }
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// A non-empty password with no encryption selected switches to the first encryption entry.
        /// An explicit choice is kept. Clearing the password always resets to no encryption.
        /// </summary>
        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            if (txtPassword.Text.Length > 0)
            {
                if (cbxEncrypt.SelectedIndex == 0)
                {
                    // Index 1 is the first encryption entry in cbxEncrypt's item order.
                    cbxEncrypt.SelectedIndex = 1;
                }
            }
            else
            {
                cbxEncrypt.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Wired to TextChanged and also called directly from the constructor, so it must depend
        /// only on the current text.
        /// </summary>
        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            // An empty file name is shown in yellow, and OK stays disabled until a name is
            // entered.
            txtFileName.BackColor = txtFileName.Text.Length > 0 ? System.Drawing.SystemColors.Window : System.Drawing.Color.Yellow;
            btnOK.Enabled = txtFileName.Text.Length > 0;
        }

        /// <summary>
        /// The "(Default)" entry is a string, not a CultureInfo, so it stores locale 0. Reassigning
        /// SelectedObject makes the grid show values that may depend on the new locale.
        /// </summary>
        private void cbxLocale_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when no entry is selected, and then neither the database nor
            // the grid is touched.
            if (cbxLocale.SelectedItem != null)
            {
                if (cbxLocale.SelectedItem is CultureInfo)
                {
                    CultureInfo cultureInfo = cbxLocale.SelectedItem as CultureInfo;

                    // Writes straight into the caller's database, so cancelling the dialog does
                    // not undo a locale change.
                    m_database.Locale = cultureInfo.LCID;
                } 
                else
                {
                    m_database.Locale = 0;
                }
                propDB.SelectedObject = m_openProps;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The components container owns the image list created with it, so disposing the container
        /// releases that list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Container passed to the ImageList constructor, so Dispose can release the list through
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabCtrlDb;
        private System.Windows.Forms.TabPage tabPageFile;
        private System.Windows.Forms.Button btnBrowseFile;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.TabPage tabPageProperties;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtTempPath;
        private System.Windows.Forms.Label lblTempPath;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.PropertyGrid propDB;
        private System.Windows.Forms.ImageList imlIcon;
        private System.Windows.Forms.ComboBox cbxEncrypt;
        private System.Windows.Forms.Label lblEncrypt;
        private System.Windows.Forms.Button btnConn;
        private System.Windows.Forms.ComboBox cbxVersion;
        private System.Windows.Forms.Label lblVersion;
        
        /// <summary>
        /// Builds and lays out every control and wires the click, text-changed and selection
        /// handlers. It must run before the constructor touches any control. Item texts for the
        /// version and encryption combos come from resources, and their order defines the index
        /// mappings used elsewhere. cbxLocale is sorted, so item positions follow the displayed
        /// text rather than the order items are added. AcceptButton and CancelButton map Enter and
        /// Escape to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlCeDatabaseDialog));
            this.tabCtrlDb = new System.Windows.Forms.TabControl();
            this.tabPageFile = new System.Windows.Forms.TabPage();
            this.cbxLocale = new System.Windows.Forms.ComboBox();
            this.lblLocale = new System.Windows.Forms.Label();
            this.cbxVersion = new System.Windows.Forms.ComboBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.cbxEncrypt = new System.Windows.Forms.ComboBox();
            this.lblEncrypt = new System.Windows.Forms.Label();
            this.txtTempPath = new System.Windows.Forms.TextBox();
            this.lblTempPath = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.btnBrowseFile = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.tabPageProperties = new System.Windows.Forms.TabPage();
            this.propDB = new System.Windows.Forms.PropertyGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.imlIcon = new System.Windows.Forms.ImageList(this.components);
            this.btnConn = new System.Windows.Forms.Button();
            this.tabCtrlDb.SuspendLayout();
            this.tabPageFile.SuspendLayout();
            this.tabPageProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlDb
            // 
            resources.ApplyResources(this.tabCtrlDb, "tabCtrlDb");
            this.tabCtrlDb.Controls.Add(this.tabPageFile);
            this.tabCtrlDb.Controls.Add(this.tabPageProperties);
            this.tabCtrlDb.Name = "tabCtrlDb";
            this.tabCtrlDb.SelectedIndex = 0;
            // 
            // tabPageFile
            // 
            this.tabPageFile.Controls.Add(this.cbxLocale);
            this.tabPageFile.Controls.Add(this.lblLocale);
            this.tabPageFile.Controls.Add(this.cbxVersion);
            this.tabPageFile.Controls.Add(this.lblVersion);
            this.tabPageFile.Controls.Add(this.cbxEncrypt);
            this.tabPageFile.Controls.Add(this.lblEncrypt);
            this.tabPageFile.Controls.Add(this.txtTempPath);
            this.tabPageFile.Controls.Add(this.lblTempPath);
            this.tabPageFile.Controls.Add(this.txtPassword);
            this.tabPageFile.Controls.Add(this.lblPassword);
            this.tabPageFile.Controls.Add(this.btnBrowseFile);
            this.tabPageFile.Controls.Add(this.txtFileName);
            this.tabPageFile.Controls.Add(this.lblFileName);
            resources.ApplyResources(this.tabPageFile, "tabPageFile");
            this.tabPageFile.Name = "tabPageFile";
            this.tabPageFile.UseVisualStyleBackColor = true;
            // 
            // cbxLocale
            // 
            resources.ApplyResources(this.cbxLocale, "cbxLocale");
            this.cbxLocale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLocale.FormattingEnabled = true;
            this.cbxLocale.Name = "cbxLocale";
            this.cbxLocale.Sorted = true;
            this.cbxLocale.SelectedIndexChanged += new System.EventHandler(this.cbxLocale_SelectedIndexChanged);
            // 
            // lblLocale
            // 
            resources.ApplyResources(this.lblLocale, "lblLocale");
            this.lblLocale.Name = "lblLocale";
            // 
            // cbxVersion
            // 
            resources.ApplyResources(this.cbxVersion, "cbxVersion");
            this.cbxVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxVersion.FormattingEnabled = true;
            this.cbxVersion.Items.AddRange(new object[] {
            resources.GetString("cbxVersion.Items"),
            resources.GetString("cbxVersion.Items1"),
            resources.GetString("cbxVersion.Items2"),
            resources.GetString("cbxVersion.Items3"),
            resources.GetString("cbxVersion.Items4")});
            this.cbxVersion.Name = "cbxVersion";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // cbxEncrypt
            // 
            resources.ApplyResources(this.cbxEncrypt, "cbxEncrypt");
            this.cbxEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxEncrypt.FormattingEnabled = true;
            this.cbxEncrypt.Items.AddRange(new object[] {
            resources.GetString("cbxEncrypt.Items"),
            resources.GetString("cbxEncrypt.Items1"),
            resources.GetString("cbxEncrypt.Items2"),
            resources.GetString("cbxEncrypt.Items3")});
            this.cbxEncrypt.Name = "cbxEncrypt";
            // 
            // lblEncrypt
            // 
            resources.ApplyResources(this.lblEncrypt, "lblEncrypt");
            this.lblEncrypt.Name = "lblEncrypt";
            // 
            // txtTempPath
            // 
            resources.ApplyResources(this.txtTempPath, "txtTempPath");
            this.txtTempPath.Name = "txtTempPath";
            // 
            // lblTempPath
            // 
            resources.ApplyResources(this.lblTempPath, "lblTempPath");
            this.lblTempPath.Name = "lblTempPath";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // btnBrowseFile
            // 
            resources.ApplyResources(this.btnBrowseFile, "btnBrowseFile");
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.UseVisualStyleBackColor = true;
            this.btnBrowseFile.Click += new System.EventHandler(this.btnBrowseFile_Click);
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.BackColor = System.Drawing.Color.Yellow;
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // tabPageProperties
            // 
            this.tabPageProperties.Controls.Add(this.propDB);
            resources.ApplyResources(this.tabPageProperties, "tabPageProperties");
            this.tabPageProperties.Name = "tabPageProperties";
            this.tabPageProperties.UseVisualStyleBackColor = true;
            // 
            // propDB
            // 
            resources.ApplyResources(this.propDB, "propDB");
            this.propDB.Name = "propDB";
            this.propDB.ToolbarVisible = false;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // imlIcon
            // 
            this.imlIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcon.ImageStream")));
            this.imlIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcon.Images.SetKeyName(0, "openHS.png");
            this.imlIcon.Images.SetKeyName(1, "DocumentHS.png");
            // 
            // btnConn
            // 
            resources.ApplyResources(this.btnConn, "btnConn");
            this.btnConn.Name = "btnConn";
            this.btnConn.UseVisualStyleBackColor = true;
            this.btnConn.Click += new System.EventHandler(this.btnConn_Click);
            // 
            // SqlCeDatabaseDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnConn);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabCtrlDb);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SqlCeDatabaseDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.tabCtrlDb.ResumeLayout(false);
            this.tabPageFile.ResumeLayout(false);
            this.tabPageFile.PerformLayout();
            this.tabPageProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Members
        /// <summary>
        /// The caller's instance, edited in place by the browse, connection-string, locale and OK
        /// handlers.
        /// </summary>
        private SqlCeDatabase m_database;
        /// <summary>
        /// Wrapper over m_database that the property grid displays. It is reassigned after locale
        /// changes to refresh the grid.
        /// </summary>
        private SqlCeOpenProperties m_openProps;
        /// <summary>
        /// Its ConnectionType decides whether browsing uses local dialogs, the remote dialog, or
        /// nothing.
        /// </summary>
        private Pipe m_pipe;
        /// <summary>
        /// Holds the persisted window state for the lifetime of the dialog.
        /// </summary>
        private PersistWindowState m_windowState;
        /// <summary>
        /// Written only in btnOK_Click and read through HasPassword.
        /// </summary>
        private bool m_bHasPassword = false;
        /// <summary>
        /// Starts false, so the constructor always runs in open mode. The CreateMode setter changes
        /// it, and the browse handler reads it to choose between a new file and an existing one.
        /// </summary>
        private bool m_bCreateMode = false;
        /// <summary>
        /// All specific cultures known to the framework, used only in the constructor to fill the
        /// locale combo.
        /// </summary>
        private CultureInfo[] m_cultures;
        private Label lblLocale;
        private ComboBox cbxLocale;
        #endregion
    }
}
