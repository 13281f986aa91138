using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DataPortConsole
{
    /// <summary>
    /// Keeps a form's bounds and window state under RegistryPath in HKEY_CURRENT_USER: they are
    /// restored when the form loads and saved when it closes. A minimized form is saved as normal.
    /// </summary>
    public class PersistWindowState
    {
        private Form m_parent;
        private string m_strRegistryPath;
        private Rectangle m_rectNormal;
        private FormWindowState m_windowState;

        public Form Parent
        {
            set
            {
                m_parent = value;
                m_parent.Load += new EventHandler(Parent_Load);
                m_parent.Move += new EventHandler(Parent_Resize);
                m_parent.Resize += new EventHandler(Parent_Resize);
                m_parent.FormClosed += new FormClosedEventHandler(Parent_FormClosed);
            }
        }

        public string RegistryPath
        {
            set { m_strRegistryPath = value; }
        }

        void Parent_Load(object sender, EventArgs e)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(m_strRegistryPath);
            if (key == null)
            {
                // A form that is never moved still saves the bounds it was shown with.
                Parent_Resize(sender, e);
                return;
            }

            m_rectNormal = new Rectangle((int)key.GetValue("Left", m_parent.Left),
                (int)key.GetValue("Top", m_parent.Top),
                (int)key.GetValue("Width", m_parent.Width),
                (int)key.GetValue("Height", m_parent.Height));
            m_windowState = (FormWindowState)(int)key.GetValue("WindowState", (int)FormWindowState.Normal);
            key.Close();

            m_parent.StartPosition = FormStartPosition.Manual;
            m_parent.Bounds = m_rectNormal;
            m_parent.WindowState = m_windowState;
        }

        /// <summary>
        /// Only the bounds of the normal window are kept, so a maximized form comes back to its
        /// former size when it is restored after the next start.
        /// </summary>
        void Parent_Resize(object sender, EventArgs e)
        {
            if (m_parent.WindowState == FormWindowState.Normal)
                m_rectNormal = m_parent.Bounds;
            if (m_parent.WindowState != FormWindowState.Minimized)
                m_windowState = m_parent.WindowState;
        }

        void Parent_FormClosed(object sender, FormClosedEventArgs e)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(m_strRegistryPath);
            key.SetValue("Left", m_rectNormal.Left);
            key.SetValue("Top", m_rectNormal.Top);
            key.SetValue("Width", m_rectNormal.Width);
            key.SetValue("Height", m_rectNormal.Height);
            key.SetValue("WindowState", (int)m_windowState);
            key.Close();
        }
    }
}
