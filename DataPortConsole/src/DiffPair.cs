/*
 * Holds a source name and a target name as a pair. Both start as empty strings, and Clear sets
 * them back to empty.
 */
namespace DataPortConsole
{
    public class DiffPair
    {
        private string m_strSrcName = "";
        private string m_strTgtName = "";

        public DiffPair()
        {
        }

        public string Source {
            get { return m_strSrcName; }
            set { m_strSrcName = value; }
        }

        public string Target
        {
            get { return m_strTgtName; }
            set { m_strTgtName = value; }
        }

        public void Clear()
        {
            m_strSrcName = "";
            m_strTgtName = "";
        }


    }
}
