using System.Windows.Forms;

namespace DataPortConsole.Database.UI
{
    /// <summary>
    /// Base clas for database user interface.
    /// </summary>
    public class BaseUI
    {
        /// <summary>
        /// Both references are kept for subclasses, which work on the shared tree and the console
        /// form.
        /// </summary>
        public BaseUI(ConsoleForm main, TreeView tree)
        {
            m_mainForm = main;
            m_tree = tree;
        }

        protected TreeView m_tree;
        protected ConsoleForm m_mainForm;
        protected string m_strName = "";

        /// <summary>
        /// Whether the tree node is currently selected.
        /// </summary>
        public virtual bool IsSelected
        {
            // The base always reports not selected; subclasses override this to reflect the tree
            // state.
            get { return false; }
        }

        public string Name
        {
            get { return m_strName; }
        }
    }
}
