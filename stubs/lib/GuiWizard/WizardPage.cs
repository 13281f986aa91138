// Stand-in for Gui.Wizard.WizardPage: one page of a Wizard, shown while it is the current page.
using System;
using System.Windows.Forms;

namespace Gui.Wizard
{
    public class WizardPage : Panel
    {
        private bool m_bIsFinishPage;

        public event EventHandler ShowFromNext;
        public event PageEventHandler CloseFromNext;
        public event PageEventHandler CloseFromBack;

        /// <summary>
        /// On a finish page (as on the last page) the Next button reads "Finish" and closes the
        /// wizard's form with DialogResult.OK.
        /// </summary>
        public bool IsFinishPage
        {
            get { return m_bIsFinishPage; }
            set { m_bIsFinishPage = value; }
        }

        internal void OnShowFromNext()
        {
            if (ShowFromNext != null)
                ShowFromNext(this, EventArgs.Empty);
        }

        internal void OnCloseFromNext(PageEventArgs e)
        {
            if (CloseFromNext != null)
                CloseFromNext(this, e);
        }

        internal void OnCloseFromBack(PageEventArgs e)
        {
            if (CloseFromBack != null)
                CloseFromBack(this, e);
        }
    }
}
