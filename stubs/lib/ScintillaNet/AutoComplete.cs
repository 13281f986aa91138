// Stand-in for ScintillaNet's AutoComplete helper: Ctrl+Space completes the word before the caret
// from ListString (entries split at ListSeparator); with several candidates a list opens below the
// caret, where Enter, Tab or a double click picks one and Escape closes it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNet
{
    public class AutoComplete
    {
        private Scintilla m_scintilla;
        private char m_cListSeparator = ' ';
        private bool m_bIsCaseSensitive = true;
        private string m_strListString = "";
        private ListBox m_list;
        private int m_nWordStart;

        internal AutoComplete(Scintilla scintilla)
        {
            m_scintilla = scintilla;
        }

        public char ListSeparator
        {
            get { return m_cListSeparator; }
            set { m_cListSeparator = value; }
        }

        public bool IsCaseSensitive
        {
            get { return m_bIsCaseSensitive; }
            set { m_bIsCaseSensitive = value; }
        }

        public string ListString
        {
            get { return m_strListString; }
            set { m_strListString = value; }
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '[' || c == '"';
        }

        /// <summary>
        /// The entries that begin with the prefix, or do so without their opening bracket or quote.
        /// </summary>
        private List<string> Candidates(string strPrefix)
        {
            StringComparison comparison = m_bIsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            List<string> candidates = new List<string>();
            foreach (string strEntry in m_strListString.Split(new char[] { m_cListSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (strEntry.StartsWith(strPrefix, comparison) || strEntry.TrimStart('[', '"').StartsWith(strPrefix, comparison))
                    candidates.Add(strEntry);
            }
            return candidates;
        }

        internal void Show()
        {
            string strText = m_scintilla.Text;
            int nCaret = m_scintilla.SelectionStart;
            m_nWordStart = nCaret;
            while (m_nWordStart > 0 && IsWordChar(strText[m_nWordStart - 1]))
                m_nWordStart--;
            List<string> candidates = Candidates(strText.Substring(m_nWordStart, nCaret - m_nWordStart));
            if (candidates.Count == 1)
                Accept(candidates[0]);
            if (candidates.Count < 2 || m_scintilla.Parent == null)
                return;

            Close();
            // The list here is a WinForms ListBox placed on the editor's parent, and nothing opens
            // when the editor has no parent; ScintillaNET shows Scintilla's own autocompletion
            // popup instead.
            m_list = new ListBox();
            m_list.Items.AddRange(candidates.ToArray());
            m_list.SelectedIndex = 0;
            m_list.Height = Math.Min(candidates.Count, 8) * m_list.ItemHeight + 4;
            Point caret = m_scintilla.GetPositionFromCharIndex(nCaret);
            caret.Y += m_scintilla.Font.Height;
            m_list.Location = m_scintilla.Parent.PointToClient(m_scintilla.PointToScreen(caret));
            m_list.PreviewKeyDown += new PreviewKeyDownEventHandler(list_PreviewKeyDown);
            m_list.KeyDown += new KeyEventHandler(list_KeyDown);
            m_list.DoubleClick += new EventHandler(list_DoubleClick);
            m_list.Leave += new EventHandler(list_Leave);
            m_scintilla.Parent.Controls.Add(m_list);
            m_list.BringToFront();
            m_list.Focus();
        }

        private void Accept(string strEntry)
        {
            int nCaret = m_scintilla.SelectionStart;
            m_scintilla.Select(m_nWordStart, nCaret - m_nWordStart);
            m_scintilla.SelectedText = strEntry;
        }

        private void Close()
        {
            if (m_list == null)
                return;
            ListBox list = m_list;
            m_list = null;
            list.Parent.Controls.Remove(list);
            list.Dispose();
            m_scintilla.Focus();
        }

        private void list_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape)
                e.IsInputKey = true;
        }

        private void list_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                string strEntry = (string)m_list.SelectedItem;
                Close();
                Accept(strEntry);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                Close();
                e.Handled = true;
            }
        }

        private void list_DoubleClick(object sender, EventArgs e)
        {
            string strEntry = (string)m_list.SelectedItem;
            Close();
            Accept(strEntry);
        }

        private void list_Leave(object sender, EventArgs e)
        {
            Close();
        }
    }
}
