using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dallerex.RemoteCE;

namespace Dallerex.API
{
    /// <summary>
    /// WParam of the message a DeviceMonitor posts; the values of WM_DEVICECHANGE's events.
    /// </summary>
    public enum DeviceMonitorMsg
    {
        DBT_DEVICEARRIVAL = 0x8000,
        DBT_DEVICEREMOVECOMPLETE = 0x8004
    }

    /// <summary>
    /// Watches the ActiveSync link and posts message 0x0631 to a window when a device connects
    /// (WParam DBT_DEVICEARRIVAL, LParam the device address) and when it goes away (WParam
    /// DBT_DEVICEREMOVECOMPLETE). It stops once the window is destroyed.
    /// </summary>
    public class DeviceMonitor
    {
        private const int WM_DEVICEMONITOR = 0x0631;
        private const int m_nPollInterval = 500;

        private IntPtr m_hwnd;
        private Thread m_thread;

        public DeviceMonitor(IntPtr hwnd)
        {
            m_hwnd = hwnd;
            m_thread = new Thread(new ThreadStart(Watch));
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        private void Watch()
        {
            bool bConnected = false;

            while (NativeWindow.FromHandle(m_hwnd) != null)
            {
                // A RAPI connect succeeds while a device is there; it waits for one up to 5 s.
                bool bNow;
                using (CeFileSystem fs = new CeFileSystem())
                {
                    bNow = fs.Connect();
                }

                if (bNow != bConnected)
                {
                    bConnected = bNow;
                    // RAPI names no address for the device, so the arrival carries 0.
                    Post(bNow ? DeviceMonitorMsg.DBT_DEVICEARRIVAL :
                        DeviceMonitorMsg.DBT_DEVICEREMOVECOMPLETE, IntPtr.Zero);
                }
                Thread.Sleep(m_nPollInterval);
            }
        }

        /// <summary>
        /// Mono's Windows Forms has no user32 PostMessage; its own message queue takes the message
        /// through the internal XplatUI.PostMessage(IntPtr, Msg, IntPtr, IntPtr), safe from any
        /// thread, and the window's message loop hands it to its WndProc.
        /// </summary>
        private void Post(DeviceMonitorMsg msg, IntPtr lParam)
        {
            Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");

            foreach (MethodInfo mi in xplatUI.GetMethods(BindingFlags.Static | BindingFlags.NonPublic))
            {
                ParameterInfo[] pars = mi.GetParameters();
                if (mi.Name == "PostMessage" && pars.Length == 4)
                {
                    mi.Invoke(null, new object[] { m_hwnd,
                        Enum.ToObject(pars[1].ParameterType, WM_DEVICEMONITOR),
                        new IntPtr((int)msg), lParam });
                    return;
                }
            }
        }
    }
}
