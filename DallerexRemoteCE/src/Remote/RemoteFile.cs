using System;
using System.Collections.Generic;
using System.IO;

namespace Dallerex.Remote
{
    /// <summary>
    /// One entry of a server folder listing.
    /// </summary>
    public class RemoteFileInfo
    {
        public string m_strFileName;
        public uint m_dwAttr;
        public ulong m_ulFileSize;
        public DateTime m_dtCreation;
        public DateTime m_dtLastAccess;
        public DateTime m_dtLastWrite;

        internal RemoteFileInfo(object[] entry)
        {
            m_strFileName = (string)entry[0];
            m_dwAttr = unchecked((uint)(int)entry[1]);
            m_ulFileSize = (ulong)(long)entry[2];
            m_dtCreation = (DateTime)entry[3];
            m_dtLastAccess = (DateTime)entry[4];
            m_dtLastWrite = (DateTime)entry[5];
        }
    }

    /// <summary>
    /// The entries of a server folder that match a filter such as "\My Documents\*.*"; a
    /// non-zero attribute mask keeps only the entries that have one of its attributes.
    /// </summary>
    public class CeFileBrowser
    {
        private List<RemoteFileInfo> m_files = new List<RemoteFileInfo>();

        public CeFileBrowser(Pipe pipe, string strFilter, uint dwAttributes)
        {
            PipeMessage error;
            object[] results = pipe.Call("FindFiles", out error, strFilter);
            if (results == null)
            {
                return;
            }
            foreach (object entry in (object[])results[0])
            {
                RemoteFileInfo info = new RemoteFileInfo((object[])entry);
                if (dwAttributes == 0 || (info.m_dwAttr & dwAttributes) != 0)
                {
                    m_files.Add(info);
                }
            }
        }

        public int FileCount
        {
            get { return m_files.Count; }
        }

        public RemoteFileInfo this[int nIndex]
        {
            get { return m_files[nIndex]; }
        }
    }

    /// <summary>
    /// A file on the server, opened by Create; LastError holds the Win32 error of the last
    /// failed call.
    /// </summary>
    public class RemoteFile : IDisposable
    {
        private Pipe m_pipe;
        private int m_nHandle;
        private uint m_dwLastError;

        public RemoteFile(Pipe pipe)
        {
            m_pipe = pipe;
        }

        public uint LastError
        {
            get { return m_dwLastError; }
        }

        private object[] Call(string strCommand, params object[] args)
        {
            PipeMessage error;
            object[] results = m_pipe.Call(strCommand, out error, args);
            if (results == null)
            {
                m_dwLastError = error.NativeError != 0 ? (uint)error.NativeError : unchecked((uint)error.HResult);
            }
            return results;
        }

        public bool Create(string strFileName, CreateFileAccess access, FileShare share, CreateFileDisposition disposition, FileAttribute attributes)
        {
            Dispose();
            object[] results = Call("FileOpen", strFileName, unchecked((int)access), (int)share, (int)disposition, (int)attributes);
            if (results == null)
            {
                return false;
            }
            m_nHandle = (int)results[0];
            return true;
        }

        /// <summary>Reads up to nCount bytes into buffer; returns the count read, 0 at the end
        /// or on failure.</summary>
        public int Read(byte[] buffer, int nCount)
        {
            object[] results = Call("FileRead", m_nHandle, nCount);
            if (results == null)
            {
                return 0;
            }
            byte[] data = (byte[])results[0];
            data.CopyTo(buffer, 0);
            return data.Length;
        }

        /// <summary>Writes the first nCount bytes of buffer; returns the count written.</summary>
        public int Write(byte[] buffer, int nCount)
        {
            byte[] data = new byte[nCount];
            Array.Copy(buffer, data, nCount);
            object[] results = Call("FileWrite", m_nHandle, data);
            return results == null ? 0 : (int)results[0];
        }

        public bool Move(string strFrom, string strTo)
        {
            return Call("FileMove", strFrom, strTo) != null;
        }

        public void Dispose()
        {
            if (m_nHandle != 0)
            {
                Call("FileClose", m_nHandle);
                m_nHandle = 0;
            }
        }
    }

    /// <summary>
    /// Creates and removes folders on the server; LastError holds the Win32 error of the last
    /// failed call.
    /// </summary>
    public class RemoteDirectory : IDisposable
    {
        private Pipe m_pipe;
        private uint m_dwLastError;

        public RemoteDirectory(Pipe pipe)
        {
            m_pipe = pipe;
        }

        public uint LastError
        {
            get { return m_dwLastError; }
        }

        private bool Call(string strCommand, string strPath)
        {
            PipeMessage error;
            if (m_pipe.Call(strCommand, out error, strPath) != null)
            {
                return true;
            }
            m_dwLastError = error.NativeError != 0 ? (uint)error.NativeError : unchecked((uint)error.HResult);
            return false;
        }

        public bool Create(string strPath)
        {
            return Call("DirCreate", strPath);
        }

        public bool Remove(string strPath)
        {
            return Call("DirRemove", strPath);
        }

        /// <summary>The directory object holds no server handle; it lets go of its pipe.</summary>
        public void Dispose()
        {
            m_pipe = null;
        }
    }

    public partial class Pipe
    {
        public bool CopyFile(string strFrom, string strTo, bool bFailIfExists)
        {
            PipeMessage error;
            return Call("FileCopy", out error, strFrom, strTo, bFailIfExists) != null;
        }

        public bool DeleteFile(string strFileName)
        {
            uint dwError = 0;
            return DeleteFile(strFileName, ref dwError);
        }

        /// <summary>Deletes a file; on failure dwLastError gets the Win32 error.</summary>
        public bool DeleteFile(string strFileName, ref uint dwLastError)
        {
            PipeMessage error;
            if (Call("FileDelete", out error, strFileName) != null)
            {
                return true;
            }
            dwLastError = error.NativeError != 0 ? (uint)error.NativeError : unchecked((uint)error.HResult);
            return false;
        }
    }
}
