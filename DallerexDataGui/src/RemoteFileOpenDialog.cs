using System;
using System.Windows.Forms;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;

namespace Dallerex.Data.Gui
{
    /// <summary>
    /// Picks a database file on the far end of a pipe (device or socket server): folders and
    /// .sdf files are listed through the pipe, and in save mode a new name and its version are
    /// chosen.
    /// </summary>
    public partial class RemoteFileOpenDialog : Form
    {
        // The order of the version combo items, as in the database dialog.
        private static readonly SqlCeVersion[] s_versions = new SqlCeVersion[] {
            SqlCeVersion.SqlCe200, SqlCeVersion.SqlCe300, SqlCeVersion.SqlCe350,
            SqlCeVersion.SqlCe356, SqlCeVersion.SqlCe400 };

        private Pipe m_pipe;
        private string m_strFolder = @"\";
        private string m_strFileName = "";

        public RemoteFileOpenDialog(Pipe pipe)
        {
            InitializeComponent();
            m_pipe = pipe;
            cbxVersion.SelectedIndex = 2;
        }

        /// <summary>
        /// Save mode names a new file (created by the caller); otherwise an existing one is opened.
        /// </summary>
        public bool SaveMode
        {
            set { btnOK.Text = value ? "Create" : "Open"; }
        }

        public bool EnableVersion
        {
            set
            {
                cbxVersion.Enabled = value;
                lblVersion.Enabled = value;
            }
        }

        /// <summary>
        /// The full path of the chosen file on the far end.
        /// </summary>
        public string FileName
        {
            get { return m_strFileName; }
        }

        public SqlCeVersion Version
        {
            get { return s_versions[cbxVersion.SelectedIndex]; }
        }

        private static string Combine(string strFolder, string strName)
        {
            return strFolder.EndsWith(@"\") ? strFolder + strName : strFolder + @"\" + strName;
        }

        /// <summary>
        /// Lists the subfolders, then the .sdf files, of strFolder.
        /// </summary>
        private void ListFolder(string strFolder)
        {
            CeFileBrowser browser = new CeFileBrowser(m_pipe, Combine(strFolder, "*.*"), 0);

            m_strFolder = strFolder;
            txtFolder.Text = strFolder;
            listFiles.BeginUpdate();
            listFiles.Items.Clear();
            for (int nPass = 0; nPass < 2; nPass++)
            {
                for (int i = 0; i < browser.FileCount; i++)
                {
                    RemoteFileInfo info = browser[i];
                    bool bFolder = (info.m_dwAttr & (uint)FileAttribute.FILE_ATTRIBUTE_DIRECTORY) != 0;

                    if (info.m_strFileName == "." || info.m_strFileName == "..")
                        continue;
                    if (bFolder != (nPass == 0))
                        continue;
                    if (!bFolder && !info.m_strFileName.EndsWith(".sdf", StringComparison.OrdinalIgnoreCase))
                        continue;

                    ListViewItem item = listFiles.Items.Add(info.m_strFileName);
                    item.Tag = bFolder;
                    item.SubItems.Add(bFolder ? "" : info.m_ulFileSize.ToString());
                    item.SubItems.Add(info.m_dtLastWrite.ToString());
                }
            }
            listFiles.EndUpdate();
        }

        private void RemoteFileOpenDialog_Load(object sender, EventArgs e)
        {
            ListFolder(m_strFolder);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            int nIndex = m_strFolder.TrimEnd('\\').LastIndexOf('\\');
            if (nIndex >= 0)
            {
                ListFolder(nIndex == 0 ? @"\" : m_strFolder.Substring(0, nIndex));
            }
        }

        private void listFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listFiles.SelectedItems.Count == 1 && !(bool)listFiles.SelectedItems[0].Tag)
            {
                txtFileName.Text = listFiles.SelectedItems[0].Text;
            }
        }

        private void listFiles_DoubleClick(object sender, EventArgs e)
        {
            if (listFiles.SelectedItems.Count != 1)
                return;

            ListViewItem item = listFiles.SelectedItems[0];
            if ((bool)item.Tag)
            {
                ListFolder(Combine(m_strFolder, item.Text));
            }
            else
            {
                btnOK.PerformClick();
            }
        }

        /// <summary>
        /// A name without extension gets ".sdf"; with no name the dialog stays open. Whether the
        /// file exists is left to the engine that opens or creates it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string strName = txtFileName.Text.Trim();

            if (strName.Length == 0)
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            if (System.IO.Path.GetExtension(strName).Length == 0)
                strName += ".sdf";

            m_strFileName = Combine(m_strFolder, strName);
        }
    }
}
