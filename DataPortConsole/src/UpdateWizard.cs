/*
 * Runs a three-page online update. The intro page shows the running version. The detect page
 * downloads a version string and compares it with the product version. The download page then
 * fetches a zip named after that version into the temp folder without blocking. The completion
 * handler records the zip's entry names in settings, extracts them to the temp folder, flags an
 * install as pending and reveals Install, which starts Setup.exe from there and exits.
 * m_strNewVersion and m_strTempPath link these steps, so the pages must be reached in order.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net;
using Ionic.Utils.Zip;
using System.Diagnostics;
using System.IO;

namespace DataPortConsole
{
    /// <summary>
    /// Wizard to update the Data Port Console using ONLINE UPDATE.
    /// </summary>
    public partial class UpdateWizard : Form
    {
        public UpdateWizard()
        {
            InitializeComponent();
            lblCurrentVersion.Text = Application.ProductVersion;
            m_strTempPath = System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// Detect the new version.
        /// </summary>
        private void wpDetect_ShowFromNext(object sender, EventArgs e)
        {
            byte[] data;
            WebClient downloader = new WebClient();

            this.Cursor = Cursors.WaitCursor;
            try
            {
                // This call blocks the UI thread until the version text arrives, with the wait
                // cursor shown meanwhile.
                data = downloader.DownloadData("http://www.updates.example/Downloads/DPConsoleVER.txt");
            }
            catch (WebException ex)
            {
                downloader.Dispose();
                MessageBox.Show(ex.Message, "Version Check Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // With Next disabled, the download page cannot be reached without a version
                // string.
                wizard.NextEnabled = false;
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            // The response bytes are used as-is, so any whitespace in the file becomes part of the
            // version and of the download file name.
            m_strNewVersion = Encoding.ASCII.GetString(data);
            lblNewVersion.Text = "New version is " + m_strNewVersion;
            // This is a plain string comparison. For example, "1.0.0000.00" running against
            // "1.0.0000.01" online offers the download, and any other textual difference does too.
            // Identical text disables Next.
            if (Application.ProductVersion != m_strNewVersion)
            {
                lblAction.Text = "Click next to download and install the new version.";
                
                header2.Description = "Downloading version " + m_strNewVersion;
            }
            else
            {
                lblAction.Text = "You have the latest available version of Data Port Console.";
                wizard.NextEnabled = false;
            }   
            downloader.Dispose();
        }

        /// <summary>
        /// Download the latest version.
        /// </summary>
        private void wpDownload_ShowFromNext(object sender, EventArgs e)
        {
            // For version 1.0.0000.01 this gives DPConsole_1.0.0000.01.zip, saved under the same
            // name in the temp folder.
            string strFileName = "DPConsole_" + m_strNewVersion + ".zip";
            string url = @"http://www.updates.example/Downloads/" + strFileName;
            Uri uri = new Uri(url);

            m_strZipFileName = System.IO.Path.Combine(m_strTempPath,strFileName);

            // Navigation stays locked until the completion handler re-enables it.
            wizard.BackEnabled = false;
            wizard.NextEnabled = false;

            // A new client is created for each download, and CancelAsync in the cancel handler
            // acts on this instance.
            m_webClient = new WebClient();
            m_webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(m_webClient_DownloadFileCompleted);
            m_webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(m_webClient_DownloadProgressChanged);

            // incase its already there
            System.IO.File.Delete(m_strZipFileName);

            // The download starts without blocking, and progress and completion arrive through the
            // handlers attached above. The File.Delete before it does not throw when no earlier
            // copy exists.
            m_webClient.DownloadFileAsync(uri, m_strZipFileName);
        }

        

        /// <summary>
        /// Set by the detect page; read when building the download name and status text.
        /// </summary>
        private string m_strNewVersion;
        private string m_strZipFileName;
        private string m_strTempPath;

        /// <summary>
        /// Download progress event handler.
        /// </summary>
        private void m_webClient_DownloadProgressChanged(object sender,DownloadProgressChangedEventArgs e)
        {
            StringBuilder str = new StringBuilder();
            str.Append("Downloading version ");
            str.Append(m_strNewVersion);

            // ProgressPercentage runs from 0 to 100, which matches the progress bar's default
            // range.
            progBarDownload.Value = e.ProgressPercentage;
            lblDownloadStatus.Text = str.ToString();
            
            str.Length = 0;
            // This produces text such as "Downloaded 512000 of 1024000 bytes.".
            // TotalBytesToReceive is -1 when the server sends no length.
            str.Append("Downloaded ").Append(e.BytesReceived);
            str.Append(" of ").Append(e.TotalBytesToReceive).Append(" bytes.");
            lblSizeInfo.Text = str.ToString();

            str.Length = 0;
            str.Append(e.ProgressPercentage).Append("%");
            lblPercent.Text = str.ToString();
        }

        /// <summary>
        /// Replaced when the download page is shown; the cancel handler checks IsBusy on whichever
        /// instance is current.
        /// </summary>
        private WebClient m_webClient = new WebClient();

        /// <summary>
        /// Download completed event handler.
        /// </summary>
        private void m_webClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Navigation is restored whether or not the download succeeded.
            wizard.BackEnabled = true;
            wizard.NextEnabled = true;
            if (e.Error == null)
            {
                ZipFile zip = new ZipFile(m_strZipFileName);
                StringBuilder files = new StringBuilder();
                // Entry names are joined with commas, for example "Setup.exe,data.cab", and stored
                // in the InstallerFilesToDelete setting.
                foreach (string strFile in zip.EntryFilenames)
                {
                    if( files.Length > 0 )
                        files.Append(",");
                    files.Append(strFile);
                }
                Properties.Settings.Default.InstallerFilesToDelete = files.ToString();
                

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Extraction overwrites existing files and puts Setup.exe where
                    // btnInstall_Click looks for it. The Install button and pending flag are set
                    // only if this succeeds.
                    zip.ExtractAll(m_strTempPath, true);
                    zip.Dispose();
                    btnInstall.Visible = true;
                    Properties.Settings.Default.InstallPending = true;
                    System.IO.File.Delete(m_strZipFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error Expanding ZIP", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                MessageBox.Show(e.Error.Message, "Download Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // no need to do anything if failed;
        }

        /// <summary>
        /// Wizard is canceling.
        /// </summary>
        private void wizard_CloseFromCancel(object sender, CancelEventArgs e)
        {
            if (m_webClient != null)
            {
                if (m_webClient.IsBusy)
                {
                    m_webClient.CancelAsync();
                    // Keeps the wizard open while the download is cancelled; a later cancel, once
                    // the client is no longer busy, is not blocked.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Install the update
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            // On Yes, Setup.exe is started from the temp folder, the pending flag is cleared and
            // the application exits. On No, nothing changes.
            if (MessageBox.Show("Data Port Console will now close. Proceed?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                Process proc = new Process();
                proc.StartInfo.FileName = System.IO.Path.Combine(m_strTempPath, "Setup.exe");
                proc.StartInfo.Verb = "open";
                proc.Start();
                Properties.Settings.Default.InstallPending = false;
                Application.Exit();
            }
        }
    }
}
