using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DataPortConsole
{
    /// <summary>
    /// The main window: an MDI container whose DockPanel holds the Data Explorer, the property
    /// pane, the message list and the documents the explorer opens. It keeps the configuration
    /// (the databases of each connection and their diagrams) in a file of the user's
    /// application-data folder.
    /// </summary>
    public partial class ConsoleForm : Form
    {
        private ConsoleLicense m_license = new ConsoleLicense();
        private DataSet m_dsConfig;
        private DataExplorer m_dataExplorer;
        private PropertyEditor m_propEditor;
        private MessageList m_messageList;
        private object m_dragData;
        private bool m_bBusy;
        private bool m_bAnimateFiller;
        private bool m_bAnimateRapi;
        private Form m_activeDocument;

        public ConsoleForm(string[] args)
        {
            InitializeComponent();
            dockPanel.Theme = new StandIn.Docking.PlainTheme();
            dockPanel.ContentAdded += new EventHandler<DockContentEventArgs>(dockPanel_ContentAdded);
            m_dsConfig = LoadConfigFile();

            m_propEditor = new PropertyEditor();
            m_messageList = new MessageList();
            m_dataExplorer = new DataExplorer(this, m_propEditor, args);
            m_dataExplorer.Show(dockPanel, DockState.DockLeft);
            m_propEditor.Show(m_dataExplorer.Pane, DockAlignment.Bottom, 0.4);
            m_messageList.Show(dockPanel, DockState.DockBottomAutoHide);
            DeleteInstallerFiles();
        }

        #region Configuration

        /// <summary>
        /// The configuration file: Config.xml in the DataPortConsole folder of the user's
        /// application data.
        /// </summary>
        public static string ConfigFileName
        {
            get
            {
                string strFolder = Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData), "DataPortConsole");
                return Path.Combine(strFolder, "Config.xml");
            }
        }

        /// <summary>
        /// The schema (Config.xsd, embedded) gives the tables Device, Database, Diagram and
        /// DiagTable; the file, when there is one, gives their rows.
        /// </summary>
        private static DataSet LoadConfigFile()
        {
            DataSet ds = new DataSet();

            using (Stream stream = typeof(ConsoleForm).Assembly.GetManifestResourceStream("DataPortConsole.Config.xsd"))
            {
                ds.ReadXmlSchema(stream);
            }
            if (File.Exists(ConfigFileName))
            {
                try
                {
                    ds.ReadXml(ConfigFileName, XmlReadMode.IgnoreSchema);
                }
                catch (Exception ex)
                {
                    ds.Clear();
                    MessageBox.Show("The configuration file " + ConfigFileName + " could not be read: " +
                        ex.Message, "Configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return ds;
        }

        public DataSet ConfigData
        {
            get { return m_dsConfig; }
        }

        public void SaveConfigFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFileName));
            m_dsConfig.WriteXml(ConfigFileName);
        }

        #endregion

        #region Parts of the window

        public ConsoleLicense License
        {
            get { return m_license; }
        }

        public DockPanel DockPanel
        {
            get { return dockPanel; }
        }

        public DataExplorer DataExplorer
        {
            get { return m_dataExplorer; }
        }

        public PropertyEditor PropertyEditor
        {
            get { return m_propEditor; }
        }

        public MessageList MessageList
        {
            get { return m_messageList; }
        }

        public ToolStrip MainToolStrip
        {
            get { return toolStripMain; }
        }

        /// <summary>
        /// The object last dragged from the explorer tree.
        /// </summary>
        public object DragData
        {
            get { return m_dragData; }
            set { m_dragData = value; }
        }

        /// <summary>
        /// Set while a window runs a long operation; a query window starts none while it is set.
        /// </summary>
        public bool IsBusy
        {
            get { return m_bBusy; }
            set { m_bBusy = value; }
        }

        #endregion

        #region Status strip

        /// <summary>
        /// The status text; it may be set from a worker thread.
        /// </summary>
        public string StatusLabel
        {
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new SetStatusLabelDelegate(SetStatusLabel), value);
                }
                else
                {
                    SetStatusLabel(value);
                }
            }
        }

        /// <summary>
        /// The progress bar's percentage; -1 hides the bar. It may be set from a worker thread.
        /// </summary>
        public int StatusProgressBar1
        {
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new SetStatusProgressDelegate(SetStatusProgress), 1, value);
                }
                else
                {
                    SetStatusProgress(1, value);
                }
            }
        }

        private void SetStatusLabel(string strText)
        {
            statusLabel.Text = strText;
        }

        private void SetStatusProgress(int nBar, int nPercent)
        {
            statusProgressBar1.Visible = nPercent >= 0;
            statusProgressBar1.Value = Math.Max(0, Math.Min(100, nPercent));
        }

        /// <summary>
        /// Animates the filler of the status strip while a window works.
        /// </summary>
        public void AnimateFiller(bool bAnimate)
        {
            m_bAnimateFiller = bAnimate;
            statusFiller.Image = Properties.Resources.Fill_0;
            timerAnimate.Enabled = m_bAnimateFiller || m_bAnimateRapi;
        }

        /// <summary>
        /// Animates the ActiveSync icon of the status strip while the explorer connects.
        /// </summary>
        public void AnimateRapi(bool bAnimate)
        {
            m_bAnimateRapi = bAnimate;
            statusRapi.Visible = bAnimate;
            timerAnimate.Enabled = m_bAnimateFiller || m_bAnimateRapi;
        }

        private void timerAnimate_Tick(object sender, EventArgs e)
        {
            timerAnimate.Tag = timerAnimate.Tag == null ? (object)true : null;
            if (m_bAnimateFiller)
            {
                statusFiller.Image = timerAnimate.Tag == null ? Properties.Resources.Fill_0 : Properties.Resources.Fill_01;
            }
            if (m_bAnimateRapi)
            {
                statusRapi.Image = timerAnimate.Tag == null ? Properties.Resources.ActiveSync : Properties.Resources.ActiveSyncOff;
            }
        }

        #endregion

        #region Start and close

        private void ConsoleForm_Shown(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.CheckUpdateOnLoad)
            {
                menuToolsUpdate_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Once the update wizard's installer has run, the files it unpacked to the temporary
        /// folder are deleted.
        /// </summary>
        private void DeleteInstallerFiles()
        {
            string strFiles = Properties.Settings.Default.InstallerFilesToDelete;

            if (Properties.Settings.Default.InstallPending || string.IsNullOrEmpty(strFiles))
            {
                return;
            }
            foreach (string strFile in strFiles.Split(','))
            {
                File.Delete(Path.Combine(Path.GetTempPath(), strFile));
            }
            Properties.Settings.Default.InstallerFilesToDelete = "";
        }

        private void ConsoleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_dataExplorer.Save();
            SaveConfigFile();
            m_dataExplorer.ClosePipes();
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The documents are docked windows, not MDI children (Mono's MDI fails when a docked MDI
        /// child closes), so the main window does what MDI does for them: it merges the active
        /// document's menu into its own and tells documents when they become active and inactive,
        /// as their Activated and Deactivate handlers (tool strip merging) expect.
        /// </summary>
        private void dockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            ActivateDocument(dockPanel.ActiveDocument as Form);
        }

        /// <summary>
        /// Mono gives DockPanelSuite no focus tracking, so its ActiveDocument stays with the first
        /// document shown: the document its pane shows (a tab clicked, a document shown or closed)
        /// is taken as the active one when it becomes visible.
        /// </summary>
        private void dockPanel_ContentAdded(object sender, DockContentEventArgs e)
        {
            ((Form)e.Content).VisibleChanged += new EventHandler(document_VisibleChanged);
        }

        private void document_VisibleChanged(object sender, EventArgs e)
        {
            Form form = (Form)sender;
            if (form.Visible && form != m_activeDocument && ((IDockContent)form).DockHandler.DockState == DockState.Document)
            {
                // The panel takes its ActiveDocument (which a tab's Close closes) again from the
                // document pane, and raises ActiveDocumentChanged.
                dockPanel.SuspendLayout(true);
                dockPanel.ResumeLayout(true, true);
                if (form != m_activeDocument)
                {
                    ActivateDocument(form);
                }
            }
        }

        private void ActivateDocument(Form document)
        {
            DeactivateDocument();
            m_activeDocument = document;
            if (m_activeDocument != null)
            {
                if (m_activeDocument.MainMenuStrip != null)
                {
                    ToolStripManager.Merge(m_activeDocument.MainMenuStrip, menuStripMain);
                    m_activeDocument.Controls.Add(m_activeDocument.MainMenuStrip);
                }
                RaiseFormEvent(m_activeDocument, "OnActivated");
                m_activeDocument.FormClosed += new FormClosedEventHandler(activeDocument_FormClosed);
            }
        }

        private void activeDocument_FormClosed(object sender, FormClosedEventArgs e)
        {
            DeactivateDocument();
        }

        private void DeactivateDocument()
        {
            if (m_activeDocument != null)
            {
                m_activeDocument.FormClosed -= new FormClosedEventHandler(activeDocument_FormClosed);
                if (m_activeDocument.MainMenuStrip != null)
                {
                    ToolStripManager.RevertMerge(menuStripMain, m_activeDocument.MainMenuStrip);
                    // Mono puts back an item that a document's menu item replaced (QueryForm's
                    // File > Open...) only when the drop-down itself is reverted.
                    foreach (ToolStripItem item in m_activeDocument.MainMenuStrip.Items)
                    {
                        foreach (ToolStripItem mainItem in menuStripMain.Items)
                        {
                            if (mainItem is ToolStripMenuItem && item is ToolStripMenuItem && mainItem.Text == item.Text)
                            {
                                ToolStripManager.RevertMerge(((ToolStripMenuItem)mainItem).DropDown, ((ToolStripMenuItem)item).DropDown);
                            }
                        }
                    }
                    // Mono gives a shortcut key to the first menu item made that has it and whose
                    // own menu (merged or not) is in the window: only the active document's hidden
                    // menu is kept in it.
                    m_activeDocument.Controls.Remove(m_activeDocument.MainMenuStrip);
                }
                RaiseFormEvent(m_activeDocument, "OnDeactivate");
                m_activeDocument = null;
            }
        }

        private static void RaiseFormEvent(Form form, string strMethod)
        {
            typeof(Form).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
        }

        #endregion

        #region Menus

        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            m_dataExplorer.MenuOpen();
        }

        private void menuFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void menuViewExplorer_Click(object sender, EventArgs e)
        {
            m_dataExplorer.Show(dockPanel);
        }

        private void menuViewProperties_Click(object sender, EventArgs e)
        {
            m_propEditor.Show(dockPanel);
        }

        private void menuViewMessages_Click(object sender, EventArgs e)
        {
            m_messageList.Show(dockPanel);
        }

        private void menuToolsOptions_Click(object sender, EventArgs e)
        {
            using (OptionsDialog dlg = new OptionsDialog())
            {
                dlg.ShowDialog(this);
            }
        }

        private void menuToolsUpdate_Click(object sender, EventArgs e)
        {
            using (UpdateWizard dlg = new UpdateWizard())
            {
                dlg.ShowDialog(this);
            }
            // The wizard's Install runs the installer and calls Application.Exit, which closes the
            // windows (the configuration and settings are saved as they close); under Mono its quit
            // message ends only the wizard's own message loop and the program's loop waits on with
            // no window, so the program ends here once this window is gone.
            if (IsDisposed)
            {
                Environment.Exit(0);
            }
        }

        private void menuHelpAbout_Click(object sender, EventArgs e)
        {
            using (CopyrightDialog dlg = new CopyrightDialog())
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// The Window menu lists the open documents; a click activates one.
        /// </summary>
        private void menuWindow_DropDownOpening(object sender, EventArgs e)
        {
            while (menuWindow.DropDownItems.Count > 2)
            {
                menuWindow.DropDownItems.RemoveAt(2);
            }
            foreach (IDockContent content in dockPanel.DocumentsToArray())
            {
                ToolStripMenuItem item = new ToolStripMenuItem(content.DockHandler.TabText);
                item.Checked = content == dockPanel.ActiveDocument;
                item.Tag = content;
                item.Click += new EventHandler(menuWindowDocument_Click);
                menuWindow.DropDownItems.Add(item);
            }
        }

        private void menuWindowDocument_Click(object sender, EventArgs e)
        {
            ((IDockContent)((ToolStripMenuItem)sender).Tag).DockHandler.Activate();
        }

        private void menuWindowCloseAll_Click(object sender, EventArgs e)
        {
            foreach (IDockContent content in dockPanel.DocumentsToArray())
            {
                content.DockHandler.Close();
            }
        }

        #endregion
    }
}
