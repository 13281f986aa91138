/*
 * Declares six kernel32.dll entry points for platform invoke; results come back raw, with BOOL as
 * int and handles as IntPtr, so each caller checks them.
 */
using System;
using System.Runtime.InteropServices;

namespace Dallerex.Win32
{
    /// <summary>
    /// The kernel32.dll calls of CeFileSystem and FileCopyDialog. Under Mono, kernel32.dll is
    /// mapped to the stand-in library stubs/rapi (see App.config).
    /// </summary>
    public class Kernel32
    {
        /// <summary>
        /// CharSet.Unicode passes the path as UTF-16; a failed open returns INVALID_HANDLE_VALUE
        /// (-1), not zero.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess,
            uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition,
            uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll")]
        public static extern int ReadFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToRead,
            ref uint lpNumberOfBytesRead, IntPtr lpOverlapped);

        [DllImport("kernel32.dll")]
        public static extern int WriteFile(IntPtr hFile, byte[] lpBuffer,
            uint nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        /// <summary>
        /// Returns the low 32 bits and writes the high 32 bits to lpFileSizeHigh; a 5 GiB file
        /// gives high 1 and low 1 GiB.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetFileSize(IntPtr hFile, ref uint lpFileSizeHigh);

        [DllImport("kernel32.dll")]
        public static extern int CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll")]
        public static extern int WaitForSingleObject(IntPtr hHandle, int dwMilliseconds);
    }
}
