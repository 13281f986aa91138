using System;
using System.Text;
using System.ComponentModel;
using Dallerex.Remote;

namespace DataPortConsole.Database.Properties
{
    /// <summary>
    /// Represents a set of properties for a RemoteFileInfo class instance.
    /// </summary>
    public class FileProperties
    {
        /// <summary>
        /// Every property reads straight from this object's public fields, so changes to it show
        /// the next time the grid refreshes.
        /// </summary>
        private RemoteFileInfo m_fileInfo;

        public FileProperties(RemoteFileInfo fileInfo)
        {
            m_fileInfo = fileInfo;
        }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        [Category("File"), DisplayName("File name")]
        public string FileName
        {
            get { return m_fileInfo.m_strFileName; }
        }

        /// <summary>
        /// Gets the raw file size.
        /// </summary>
        [Category("File"), DisplayName("File size")]
        [Description("File size in bytes.")]
        public ulong RawSize
        {
            // Exact byte count, kept apart from Size so the grid still shows the precise value
            // when Size rounds down.
            get { return m_fileInfo.m_ulFileSize; }
        }

        /// <summary>
        /// Gets the file size.
        /// </summary>
        [Category("File")]
        public string Size
        {
            get
            {
                StringBuilder strSize = new StringBuilder();
                 // Under 1024 bytes the exact count is shown, for example 700 gives "700 Bytes".
                 if (m_fileInfo.m_ulFileSize < 1024)
                {
                    strSize.Append(m_fileInfo.m_ulFileSize).Append(" Bytes");
                }
                else
                {
                    // Integer division truncates, so 1536 bytes shows "1 KB" and 1048576 bytes
                    // shows "1024 KB"; no unit above KB is used.
                    strSize.Append(m_fileInfo.m_ulFileSize / 1024).Append(" KB");
                }
                return strSize.ToString();
            }
        }

        /// <summary>
        /// Gets the creation date of the file.
        /// </summary>
        [Category("Dates"), DisplayName("Create date")]
        public DateTime Creation
        {
            get { return m_fileInfo.m_dtCreation; }
        }

        /// <summary>
        /// Gets the last write date of the file.
        /// </summary>
        [Category("Dates"), DisplayName("Last write date")]
        public DateTime LastWrite
        {
            get { return m_fileInfo.m_dtLastWrite; }
        }

        /// <summary>
        /// Gets the last access date of the file.
        /// </summary>
        [Category("Dates"), DisplayName("Last access date")]
        public DateTime LastAccess
        {
            get { return m_fileInfo.m_dtLastAccess; }
        }
    }
}
