/*
 * Carries a single status-label string as event data; the constructor sets it, and the property
 * can read or replace it afterwards.
 */
using System;
using System.Windows.Forms;

namespace DataPortConsole
{
    public class MainStatusStripEventArgs : EventArgs
    {
        public MainStatusStripEventArgs(string strStatusLabel)
        {
            m_strStatusLabel = strStatusLabel;
        }

        public string StatusLabel
        {
            get
            {
                return m_strStatusLabel;
            }

            set
            {
                m_strStatusLabel = value;
            }
        }

        
        private string m_strStatusLabel = "";
    }
}
