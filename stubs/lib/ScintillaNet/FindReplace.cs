// Stand-in for ScintillaNet's FindReplace helper and its FindReplaceDialog: finds text in the
// editor (optionally matching case, wrapping at the end) and replaces one or all occurrences.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ScintillaNet
{
    public class FindReplace
    {
        private Scintilla m_scintilla;
        private FindReplaceDialog m_window;

        internal FindReplace(Scintilla scintilla)
        {
            m_scintilla = scintilla;
        }

        /// <summary>
        /// The find/replace window of the editor, owned by the window the editor is in.
        /// </summary>
        public FindReplaceDialog Window
        {
            get
            {
                if (m_window == null || m_window.IsDisposed)
                    m_window = new FindReplaceDialog(this);
                m_window.Owner = m_scintilla.TopLevelControl as Form;
                return m_window;
            }
        }

        /// <summary>
        /// Only ordinal matching, with or without case, is offered in this stub; ScintillaNET's own
        /// search also takes search flags such as whole word, word start and regular expression.
        /// </summary>
        private static StringComparison Comparison(bool bMatchCase)
        {
            return bMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        }

        /// <summary>
        /// Selects the next occurrence after the selection, going on from the top at the end;
        /// false when the text does not occur.
        /// </summary>
        internal bool FindNext(string strFind, bool bMatchCase)
        {
            string strText = m_scintilla.Text;
            if (strFind.Length == 0)
                return false;
            int nFrom = Math.Min(m_scintilla.SelectionStart + m_scintilla.SelectionLength, strText.Length);
            int nFound = strText.IndexOf(strFind, nFrom, Comparison(bMatchCase));
            if (nFound < 0)
                nFound = strText.IndexOf(strFind, 0, Comparison(bMatchCase));
            if (nFound < 0)
                return false;
            m_scintilla.Select(nFound, strFind.Length);
            m_scintilla.ScrollToCaret();
            return true;
        }

        /// <summary>
        /// Replaces the selection when it is an occurrence, then finds the next one.
        /// </summary>
        internal bool Replace(string strFind, string strReplace, bool bMatchCase)
        {
            if (strFind.Length > 0 && string.Equals(m_scintilla.SelectedText, strFind, Comparison(bMatchCase)))
                m_scintilla.SelectedText = strReplace;
            return FindNext(strFind, bMatchCase);
        }

        /// <summary>
        /// Replaces every occurrence in one change of the text; returns how many there were.
        /// </summary>
        internal int ReplaceAll(string strFind, string strReplace, bool bMatchCase)
        {
            string strText = m_scintilla.Text;
            if (strFind.Length == 0)
                return 0;
            StringBuilder sb = new StringBuilder();
            int nCount = 0;
            int nFrom = 0;
            int nFound;
            while ((nFound = strText.IndexOf(strFind, nFrom, Comparison(bMatchCase))) >= 0)
            {
                sb.Append(strText, nFrom, nFound - nFrom).Append(strReplace);
                nFrom = nFound + strFind.Length;
                nCount++;
            }
            if (nCount > 0)
                m_scintilla.Text = sb.Append(strText, nFrom, strText.Length - nFrom).ToString();
            return nCount;
        }
    }

    public class FindReplaceDialog : Form
    {
        private FindReplace m_findReplace;
        private TextBox m_txtFind = new TextBox();
        private TextBox m_txtReplace = new TextBox();
        private CheckBox m_chkMatchCase = new CheckBox();
        private Label m_lblStatus = new Label();

        /// <summary>
        /// This dialog has one page with a find box, a replace box and a match-case option, with no
        /// other search options; ScintillaNET's own find and replace dialog offers more of them.
        /// </summary>
        internal FindReplaceDialog(FindReplace findReplace)
        {
            m_findReplace = findReplace;
            this.Text = "Find and Replace";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(360, 120);

            AddLabel("Find what:", 12);
            AddLabel("Replace with:", 40);
            m_txtFind.SetBounds(96, 8, 160, 20);
            m_txtReplace.SetBounds(96, 36, 160, 20);
            m_chkMatchCase.Text = "Match case";
            m_chkMatchCase.SetBounds(8, 64, 120, 20);
            m_lblStatus.SetBounds(8, 92, 248, 20);
            this.Controls.AddRange(new Control[] { m_txtFind, m_txtReplace, m_chkMatchCase, m_lblStatus });

            Button btnFind = AddButton("Find Next", 8, new EventHandler(btnFind_Click));
            AddButton("Replace", 36, new EventHandler(btnReplace_Click));
            AddButton("Replace All", 64, new EventHandler(btnReplaceAll_Click));
            AddButton("Close", 92, new EventHandler(btnClose_Click));
            this.AcceptButton = btnFind;
        }

        private void AddLabel(string strText, int nTop)
        {
            Label label = new Label();
            label.Text = strText;
            label.SetBounds(8, nTop, 88, 20);
            this.Controls.Add(label);
        }

        private Button AddButton(string strText, int nTop, EventHandler handler)
        {
            Button button = new Button();
            button.Text = strText;
            button.SetBounds(264, nTop, 88, 23);
            button.Click += handler;
            this.Controls.Add(button);
            return button;
        }

        private void ShowFound(bool bFound)
        {
            m_lblStatus.Text = bFound ? "" : "\"" + m_txtFind.Text + "\" was not found.";
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            ShowFound(m_findReplace.FindNext(m_txtFind.Text, m_chkMatchCase.Checked));
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            ShowFound(m_findReplace.Replace(m_txtFind.Text, m_txtReplace.Text, m_chkMatchCase.Checked));
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            m_lblStatus.Text = m_findReplace.ReplaceAll(m_txtFind.Text, m_txtReplace.Text, m_chkMatchCase.Checked) + " occurrence(s) replaced.";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Closing only hides the window, so it keeps what was entered for the next search.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
