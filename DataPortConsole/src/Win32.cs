/*
 * Declares P/Invoke entry points into user32.dll, together with the index constants that
 * GetWindowLong and SetWindowLong take for a window's style and extended style.
 */
using System;
using System.Runtime.InteropServices;

namespace DataPortConsole
{
    /// <summary>
    /// The user32.dll calls with which TableControl gives its list box a caption and frame.
    /// </summary>
    internal static class Win32
    {
        public const int GWL_STYLE = -16;
        public const int GWL_EXSTYLE = -20;
        /// <summary>
        /// The message a window receives when its vertical scroll bar is used.
        /// </summary>
        public const int WM_VSCROLL = 0x0115;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetWindowText(IntPtr hWnd, string strText);

        /// <summary>
        /// Reads the 32-bit value at nIndex, such as GWL_STYLE, so its bits can be changed and
        /// written back with SetWindowLong.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern uint SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
    }
}
