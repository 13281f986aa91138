/*
 * Declares rapi.dll functions and the structures they marshal; CeRapiInitEx must succeed before
 * the other Ce calls, and CeRapiUninit ends the session.
 */
using System;
using System.Runtime.InteropServices;

namespace Dallerex.Win32
{
    /// <summary>
    /// ActiveSync's Remote API (rapi.dll) as CeFileSystem and the pipe's RAPI transport call it.
    /// Under Mono, rapi.dll is mapped to the stand-in library stubs/rapi (see App.config).
    /// </summary>
    public class RAPI
    {
        /// <summary>
        /// cbsize must be set to the structure's size before the call; heRapiInit is an event that
        /// is signalled when the connection completes, and hrRapiInit then holds its result.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RAPIINIT
        {
            public int cbsize;
            public IntPtr heRapiInit;
            public int hrRapiInit;
        }

        /// <summary>
        /// The file times are FILETIMEs read as one long each; Pack 4 keeps them at the offsets of
        /// the native record, so records of a CeFindAllFiles buffer lie Marshal.SizeOf apart.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
        public struct CE_FIND_DATA
        {
            public uint dwFileAttributes;
            public long ftCreationTime;
            public long ftLastAccessTime;
            public long ftLastWriteTime;
            /// <summary>
            /// The full size is nFileSizeHigh times 2^32 plus nFileSizeLow.
            /// </summary>
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwOID;
            /// <summary>
            /// A fixed buffer of 260 UTF-16 characters, stored inline as 520 bytes of the record.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public int dwProcessId;
            public int dwThreadId;
        }

        /// <summary>
        /// Takes a pointer rather than ref RAPIINIT, so the caller marshals the structure into
        /// unmanaged memory and reads hrRapiInit back from it.
        /// </summary>
        [DllImport("rapi.dll")]
        public static extern int CeRapiInitEx(IntPtr pRapiInit);

        [DllImport("rapi.dll")]
        public static extern int CeRapiUninit();

        /// <summary>
        /// Releases buffers that RAPI allocates, such as the array that CeFindAllFiles returns.
        /// </summary>
        [DllImport("rapi.dll")]
        public static extern int CeRapiFreeBuffer(IntPtr Buffer);

        /// <summary>
        /// lpdwFoundCount receives the number of CE_FIND_DATA records at ppFindDataArray, and
        /// dwFlags selects which fields are filled.
        /// </summary>
        [DllImport("rapi.dll", CharSet = CharSet.Unicode)]
        public static extern int CeFindAllFiles(string szPath, uint dwFlags,
            ref uint lpdwFoundCount, ref IntPtr ppFindDataArray);

        [DllImport("rapi.dll", CharSet = CharSet.Unicode)]
        public static extern int CeDeleteFile(string lpFileName);

        [DllImport("rapi.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CeCreateFile(string lpFileName, uint dwDesiredAccess,
            uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition,
            uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("rapi.dll")]
        public static extern int CeReadFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToRead,
            ref uint lpNumberOfBytesRead, IntPtr lpOverlapped);

        [DllImport("rapi.dll")]
        public static extern int CeWriteFile(IntPtr hFile, byte[] lpBuffer,
            uint nNumberOfbytesToWrite, ref uint lpNumberOfbytesWritten, IntPtr lpOverlapped);

        [DllImport("rapi.dll")]
        public static extern uint CeGetFileSize(IntPtr hFile, ref uint lpFileSizeHigh);

        [DllImport("rapi.dll")]
        public static extern int CeCloseHandle(IntPtr hObject);

        /// <summary>
        /// Returns nonzero on success; the process and thread handles in lpProcessInformation must
        /// be closed with CeCloseHandle.
        /// </summary>
        [DllImport("rapi.dll", CharSet = CharSet.Unicode)]
        public static extern int CeCreateProcess(string lpApplicationName, string lpCommandLine,
            IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, int fInheritHandles,
            int dwCreationFlags, IntPtr lpEnvironment, IntPtr lpCurrentDirectory,
            IntPtr lpStartupInfo, ref PROCESS_INFORMATION lpProcessInformation);

        /// <summary>
        /// Runs a named function in a device DLL; pcbOutput gives the byte length of the reply at
        /// ppOutput.
        /// </summary>
        [DllImport("rapi.dll", CharSet = CharSet.Unicode)]
        public static extern int CeRapiInvoke(string pDllPath, string pFunctionName, uint cbInput,
            IntPtr pInput, out uint pcbOutput, out IntPtr ppOutput, IntPtr ppIRAPIStream,
            uint dwReserved);
    }
}
