// Stand-in for Gui.Wizard (the wizard control library of DbTransferWizard, TableDiffWizard and
// UpdateWizard): the arguments of a page's CloseFromNext/CloseFromBack events.
using System;

namespace Gui.Wizard
{
    public delegate void PageEventHandler(object sender, PageEventArgs e);

    /// <summary>
    /// Names the page the wizard is about to show and its index in Wizard.Pages. A handler may set
    /// Page to another page (e.g. Pages[PageIndex - 1] keeps the wizard where it is).
    /// </summary>
    public class PageEventArgs : EventArgs
    {
        private WizardPage m_page;
        private int m_nPageIndex;

        internal PageEventArgs(WizardPage page, int nPageIndex)
        {
            m_page = page;
            m_nPageIndex = nPageIndex;
        }

        public WizardPage Page
        {
            get { return m_page; }
            set { m_page = value; }
        }

        public int PageIndex
        {
            get { return m_nPageIndex; }
        }
    }
}
