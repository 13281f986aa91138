/*
 * Copies a list of files through a remote Pipe in either direction in a modal dialog with a
 * progress bar. The constructor totals the file sizes and starts a BackgroundWorker at once. That
 * worker copies each file in 256 KiB chunks between a RemoteFile and a local file opened through
 * Kernel32. Progress is a single percentage across all files, and the first failure stops the
 * whole run with an IOException. The completion handler shows that error and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dallerex.API;
using System.IO;
using Dallerex.Remote;
using DataPortConsole.Tool;

namespace DataPortConsole
{
    public partial class FileCopyDialog : Form
    {
        /// <summary>
        /// 256 * 1024 = 262144 bytes. One buffer is reused for every chunk of every file, so the
        /// copy methods must run one at a time, as they do on the single worker.
        /// </summary>
        private const int m_nBufferSize = 256 * 1024;
        private byte [] m_buffer = new byte[m_nBufferSize];
        private Pipe m_pipe = null;
        private List<FileCopyInfo> m_files = null;
        private string m_strTarget = "";
        private string m_strError = "";
        /// <summary>
        /// Total and copied byte counts are doubles so the percentage division in ReportProgress
        /// doesn't truncate before the multiply.
        /// </summary>
        private double m_dblTotalSize = 0.0;
        private double m_dblRunning = 0.0;
        private int m_nLastPercent = 0;
        private FileCopyMode m_mode = FileCopyMode.Download;
        private TimerDisplay m_timerDisplay = new TimerDisplay();

        public FileCopyDialog(Pipe pipe, List<FileCopyInfo> files, string strTarget,
            FileCopyMode mode)
        {
            InitializeComponent();
            m_pipe = pipe;
            m_files = files;
            m_strTarget = strTarget;
            m_mode = mode;

            // The sizes come from nFileSize in each FileCopyInfo, not from the file system. Both
            // the progress total and the number of bytes each copy loop moves depend on them.
            foreach (FileCopyInfo fci in m_files)
                m_dblTotalSize += fci.nFileSize;

            // Start of the background operation
            backgroundCopy.RunWorkerAsync();
        }

        /// <summary>
        /// Raises a progress event only when the whole-number percent changes. For example, with a
        /// 1,000,000-byte total and one 262144-byte chunk done, 262144 * 100 / 1000000 gives 26.
        /// When the total is zero, for example when all files are empty, nothing is reported.
        /// </summary>
        private void ReportProgress(string strFileName)
        {
            if (m_dblTotalSize > 0)
            {
                int nPercent = (int)(m_dblRunning * 100 / m_dblTotalSize);

                if (nPercent != m_nLastPercent)
                {
                    backgroundCopy.ReportProgress(nPercent, strFileName);
                    m_nLastPercent = nPercent;
                }
            }
        }

        /// <summary>
        /// Copies a local file to the remote target folder, keeping its file name. It returns false
        /// with m_strError set if the remote create, local open, read or remote write fails.
        /// </summary>
        private bool UploadFile(FileCopyInfo fci)
        {
            uint nRead = 0;
            bool bRetVal = true;
            string strSource = fci.strFileName;
            string strTarget = Path.Combine(m_strTarget, Path.GetFileName(fci.strFileName));

            // Open the remote target file to receive the source data
            using (RemoteFile remFile = new RemoteFile(m_pipe))
            {
                if (remFile.Create(strTarget, CreateFileAccess.GenericWrite, FileShare.None,
                    CreateFileDisposition.CreateAlways, FileAttribute.Normal))
                {
                    // Open the source file  
                    IntPtr ptrSrc = Kernel32.CreateFile(strSource, 1u, 
                        0u, IntPtr.Zero, 3u, 128u, IntPtr.Zero);

                    // -1 is treated here as the failed-open handle value.
                    if (ptrSrc.ToInt32() != -1)
                    {
                        uint nBytesToRead = 0;
                        ulong nRemaining = fci.nFileSize;

                        // Write the data to the target while there are still bytes remaining
                        while (nRemaining > 0)
                        {
                            // If this is last read if the file, get the
                            // appropriate number of bytes to be read
                            if (nRemaining > m_nBufferSize)
                                nBytesToRead = (uint)m_nBufferSize;
                            else
                                nBytesToRead = (uint)nRemaining;

                            // Read from the source file into the buffer
                            if (Kernel32.ReadFile(ptrSrc, m_buffer, nBytesToRead,
                                ref nRead, IntPtr.Zero) != 0)
                            {
                                // Write the data to the remote file
                                nRead = (uint)remFile.Write(m_buffer, (int)nRead);

                                // A remote write returning zero counts as failure. Otherwise
                                // nRemaining shrinks by the bytes the remote side accepted, which
                                // can be fewer than were read.
                                if (nRead > 0)
                                {
                                    nRemaining -= nRead;
                                    m_dblRunning += nRead;
                                    ReportProgress(strSource);
                                }
                                else
                                {
                                    m_strError = "Error writing to file " + strTarget;
                                    bRetVal = false;
                                    break;
                                }
                            }
                            else
                            {
                                m_strError = "Error reading from file " + strSource;
                                bRetVal = false;
                                break;
                            }
                        }
                        // The local handle is closed whether the loop finished or broke out on an
                        // error. The RemoteFile is disposed by the using block.
                        Kernel32.CloseHandle(ptrSrc);
                    }
                    else
                    {
                        m_strError = "Error opening file " + strSource;
                        bRetVal = false;
                    }
                }
                else
                {
                    m_strError = "Error creating file " + strTarget;
                    bRetVal = false;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Copies a remote file into the local target folder under the same file name. The loop
        /// runs until nFileSize bytes are written, so a remote read returning zero before then is
        /// reported as a read error.
        /// </summary>
        private bool DownloadFile(FileCopyInfo fci)
        {
            uint nRead = 0;
            bool bRetVal = true;
            string strSource = fci.strFileName;
            string strTarget = Path.Combine(m_strTarget, Path.GetFileName(fci.strFileName));

            // Open the remote file to transfer 
            using (RemoteFile remFile = new RemoteFile(m_pipe))
            {
                if (remFile.Create(strSource, CreateFileAccess.GenericRead, FileShare.None,
                    CreateFileDisposition.OpenExisting, FileAttribute.Normal))
                {
                    // Open the target file to receive the remote file's data
                    IntPtr ptrTarget = Kernel32.CreateFile(strTarget, 2u, 
                        0u, IntPtr.Zero, 2u, 
                        128u, IntPtr.Zero);

                    // A zero-byte file skips the loop, leaving only the newly created empty local
                    // file.
                    if (ptrTarget.ToInt32() != -1)
                    {
                        uint nBytesToRead = 0;
                        ulong nRemaining = fci.nFileSize;

                        // Read the data from the remote file and write it to the 
                        // target file until there are no more bytes remaining
                        while (nRemaining > 0)
                        {
                            // If this is the last read if the file, get the
                            // appropriate number of bytes to be read
                            if (nRemaining > m_nBufferSize)
                                nBytesToRead = (uint)m_nBufferSize;
                            else
                                nBytesToRead = (uint)nRemaining;

                            // Read from the remote file into the buffer
                            nRead = (uint)remFile.Read(m_buffer, (int)nBytesToRead);

                            // nRead is passed as WriteFile's out count, so after a successful
                            // write it holds the bytes actually written, and those are subtracted.
                            if (nRead > 0)
                            {
                                // Write the target file
                                if (Kernel32.WriteFile(ptrTarget, m_buffer, nRead,
                                    ref nRead, IntPtr.Zero) != 0)
                                {
                                    nRemaining -= nRead;
                                    m_dblRunning += nRead;
                                    ReportProgress(strSource);
                                }
                                else
                                {
                                    m_strError = "Error writing to file " + strTarget;
                                    bRetVal = false;
                                    break;
                                }
                            }
                            else
                            {
                                m_strError = "Error reading from file " + strSource;
                                bRetVal = false;
                                break;
                            }
                        }
                        Kernel32.CloseHandle(ptrTarget);
                    }
                    else
                    {
                        m_strError = "Error creating file " + strTarget;
                        bRetVal = false;
                    }
                }
                else
                {
                    m_strError = "Error opening file " + strSource;
                    bRetVal = false;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Runs on the worker thread. Cancellation is checked only between files, so a file already
        /// being copied finishes first. A failed copy throws, which ends the loop and reaches
        /// RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundCopy_DoWork(object sender, DoWorkEventArgs e)
        {
            // Start with no percent complete 
            backgroundCopy.ReportProgress(0); 

            foreach(FileCopyInfo fci in m_files)
            {
                if (backgroundCopy.CancellationPending)
                    break;

                switch(m_mode)
                {
                    // Each mode has its own copy method. Any other mode value copies nothing.
                    case FileCopyMode.Download:
                        if (!DownloadFile(fci))
                            throw new IOException(m_strError);
                        break;

                   case FileCopyMode.Upload:
                        if (!UploadFile(fci))
                            throw new IOException(m_strError);
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. Only the first 0% report comes without a file name, so the label
        /// shows the generic text until the first chunk is copied.
        /// </summary>
        private void backgroundCopy_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progCopy.Value = e.ProgressPercentage;

            if (e.UserState != null)
            {
                if (m_mode == FileCopyMode.Download)
                    lblCopy.Text = "Downloading file: " + (string)e.UserState;
                else if (m_mode == FileCopyMode.Upload)
                    lblCopy.Text = "Uploading file: " + (string)e.UserState;
            }
            else
            {
                if (m_mode == FileCopyMode.Download)
                    lblCopy.Text = "Downloading...";
                else if (m_mode == FileCopyMode.Upload)
                    lblCopy.Text = "Uploading...";
            }
        }

        /// <summary>
        /// Re-enables Cancel, which btnCancel_Click may have disabled. The dialog closes with OK
        /// after an error and after a cancel as well, so the result doesn't show whether every file
        /// was copied.
        /// </summary>
        private void backgroundCopy_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Enable the cancel button
            btnCancel.Enabled = true;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, 
                    "File Copy Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// While the worker runs, this only requests cancellation and disables the button to block
        /// repeat requests; RunWorkerCompleted then closes the form. If the worker is idle, the
        /// dialog closes at once.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (backgroundCopy.IsBusy)
            {
                backgroundCopy.CancelAsync();
                btnCancel.Enabled = false;
            }
            else
                Close();
        }

        /// <summary>
        /// Called each second by the designer timer, which is enabled from construction. The label
        /// shows TimerDisplay's text after each increment.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            m_timerDisplay.Increment();
            lblTimer.Text = m_timerDisplay.ToString();
        }
    }
}
