using System;
using System.Runtime.InteropServices;
using Dallerex.Win32;
using System.IO;

namespace Dallerex.RemoteCE
{
    // Used for the FindAllFiles function
    // Value must be a multiple of 0x00000100
    [Flags]
    public enum FindAllOption : int
    {
        /// <summary>
        /// Every value is a multiple of 0x100, so adding 0xFF in FindAllFiles never carries into
        /// these bits. For example, Children becomes 0x1000 + 0xFF = 0x10FF, the same as an OR.
        /// </summary>
        None = 0,
        Children = 0x1000,
        NoHidden = 0x2000,
        FoldersOnly = 0x4000,
        NoROM = 0x8000,
    }

    /// <summary>
    /// This class represents a single file on the device.
    /// </summary>
    public class CeFileInfo
    {
        RAPI.CE_FIND_DATA m_fileInfo = new RAPI.CE_FIND_DATA();

        /// <summary>
        /// The record is copied into a managed structure, so this object stays usable after
        /// FindAllFiles frees the native buffer with CeRapiFreeBuffer.
        /// </summary>
        public CeFileInfo(IntPtr pFindData)
        {
            // Convert the unmanaged memory back into a managed structure
            // Mutable: despite MSDN stating these are mutable.
            m_fileInfo = (RAPI.CE_FIND_DATA) Marshal.PtrToStructure(pFindData, m_fileInfo.GetType());
        }


        public string Name
        {
            get
            {
                return m_fileInfo.cFileName;
            }
        }

        public long Size
        {
            get
            {
               // The high word is shifted into the upper 32 bits. High 1 and low 5 give 4294967296
               // + 5 = 4294967301 bytes.
               return ((long)m_fileInfo.nFileSizeHigh << 32) + m_fileInfo.nFileSizeLow;
            }
        }

        public DateTime CreationTime
        {
            get
            {
                // DateTime.FromFileTime converts the stored UTC file time to the local time zone
                // of the desktop, not of the device.
                return DateTime.FromFileTime(m_fileInfo.ftCreationTime);
            }
        }

        public DateTime LastAccessTime
        {
            get
            {
                return DateTime.FromFileTime(m_fileInfo.ftLastAccessTime);
            }

        }
        public DateTime LastWriteTime
        {
            get
            {
                return DateTime.FromFileTime(m_fileInfo.ftLastWriteTime);
            }
        }

        public FileAttributes Attributes
        {
            get
            {
                // The raw attribute bits are cast straight to FileAttributes, so any bit the enum
                // does not name is kept as it is.
                return (FileAttributes)m_fileInfo.dwFileAttributes;
            }
        }

    }
}
