// Stand-in for Gui.Wizard.Wizard: a control that shows one WizardPage of Pages at a time above a
// row of Back, Next (Finish on the last or a finish page) and Cancel buttons, and raises the
// pages' CloseFromNext, ShowFromNext and CloseFromBack events and its own CloseFromCancel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Gui.Wizard
{
    public class Wizard : UserControl
    {
        private List<WizardPage> m_pages = new List<WizardPage>();
        private WizardPage m_page;
        private FlowLayoutPanel m_panelButtons;
        private Button m_btnBack;
        private Button m_btnNext;
        private Button m_btnCancel;

        public event CancelEventHandler CloseFromCancel;

        public Wizard()
        {
            m_btnBack = NewButton("< &Back");
            m_btnNext = NewButton("&Next >");
            m_btnCancel = NewButton("Cancel");
            m_btnBack.Click += new EventHandler(btnBack_Click);
            m_btnNext.Click += new EventHandler(btnNext_Click);
            m_btnCancel.Click += new EventHandler(btnCancel_Click);

            m_panelButtons = new FlowLayoutPanel();
            m_panelButtons.FlowDirection = FlowDirection.RightToLeft;
            m_panelButtons.Dock = DockStyle.Bottom;
            m_panelButtons.Height = 40;
            m_panelButtons.Padding = new Padding(4, 8, 4, 0);
            m_panelButtons.Controls.AddRange(new Control[] { m_btnCancel, m_btnNext, m_btnBack });
            this.Controls.Add(m_panelButtons);
        }

        private static Button NewButton(string strText)
        {
            Button button = new Button();
            button.Text = strText;
            button.Size = new System.Drawing.Size(75, 23);
            return button;
        }

        /// <summary>
        /// The pages in the order Next walks through them; the first is shown when the wizard loads.
        /// </summary>
        public List<WizardPage> Pages
        {
            get { return m_pages; }
        }

        public bool BackEnabled
        {
            get { return m_btnBack.Enabled; }
            set { m_btnBack.Enabled = value; }
        }

        public bool NextEnabled
        {
            get { return m_btnNext.Enabled; }
            set { m_btnNext.Enabled = value; }
        }

        public bool CancelEnabled
        {
            get { return m_btnCancel.Enabled; }
            set { m_btnCancel.Enabled = value; }
        }

        /// <summary>
        /// Goes to the page after the current one; on the last or a finish page it closes the form
        /// with DialogResult.OK.
        /// </summary>
        public void Next()
        {
            int nIndex = m_pages.IndexOf(m_page);
            if (m_page.IsFinishPage || nIndex == m_pages.Count - 1)
                CloseForm(DialogResult.OK);
            else
                NextTo(m_pages[nIndex + 1]);
        }

        /// <summary>
        /// Goes forward to the given page: the current page's CloseFromNext may pick another page
        /// (its own page keeps the wizard where it is), then the new page raises ShowFromNext.
        /// </summary>
        public void NextTo(WizardPage page)
        {
            if (m_page != null)
            {
                PageEventArgs e = new PageEventArgs(page, m_pages.IndexOf(page));
                m_page.OnCloseFromNext(e);
                page = e.Page;
                if (page == m_page)
                    return;
            }
            ActivatePage(page);
            page.OnShowFromNext();
        }

        /// <summary>
        /// Goes back to the previous page after the current page's CloseFromBack.
        /// </summary>
        public void Back()
        {
            int nIndex = m_pages.IndexOf(m_page) - 1;
            PageEventArgs e = new PageEventArgs(m_pages[nIndex], nIndex);
            m_page.OnCloseFromBack(e);
            if (e.Page != m_page)
                ActivatePage(e.Page);
        }

        private void ActivatePage(WizardPage page)
        {
            if (!this.Controls.Contains(page))
                this.Controls.Add(page);
            m_page = page;
            foreach (Control control in this.Controls)
            {
                if (control is WizardPage)
                    control.Visible = control == page;
            }
            page.BringToFront();

            int nIndex = m_pages.IndexOf(page);
            m_btnBack.Enabled = nIndex > 0;
            m_btnNext.Enabled = true;
            m_btnNext.Text = (page.IsFinishPage || nIndex == m_pages.Count - 1) ? "&Finish" : "&Next >";
        }

        private void CloseForm(DialogResult result)
        {
            Form form = this.FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                if (!form.Modal)
                    form.Close();
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Pages fill what the button row leaves; only the current page is visible.
            if (e.Control is WizardPage)
            {
                e.Control.Visible = e.Control == m_page;
                m_panelButtons.SendToBack();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_page == null && m_pages.Count > 0)
                ActivatePage(m_pages[0]);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            if (CloseFromCancel != null)
                CloseFromCancel(this, args);
            if (!args.Cancel)
                CloseForm(DialogResult.Cancel);
        }
    }
}
