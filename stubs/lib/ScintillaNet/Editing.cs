// Stand-in for ScintillaNet's Selection, UndoRedo, Clipboard and Indentation helpers of the
// Scintilla editor control.
using System.Collections.Generic;
using System.Windows.Forms;

namespace ScintillaNet
{
    public class Selection
    {
        private Scintilla m_scintilla;

        internal Selection(Scintilla scintilla)
        {
            m_scintilla = scintilla;
        }

        public int Start
        {
            get { return m_scintilla.SelectionStart; }
        }

        public int Length
        {
            get { return m_scintilla.SelectionLength; }
        }

        public string Text
        {
            get { return m_scintilla.SelectedText; }
        }

        public void SelectAll()
        {
            m_scintilla.SelectAll();
        }
    }

    /// <summary>
    /// The editor's own history of its text: each change is a step, except that characters typed
    /// one after another on a line make one step.
    /// </summary>
    public class UndoRedo
    {
        private class State
        {
            public string Text;
            public int Caret;

            public State(string strText, int nCaret)
            {
                Text = strText;
                Caret = nCaret;
            }
        }

        private Scintilla m_scintilla;
        private Stack<State> m_undo = new Stack<State>();
        private Stack<State> m_redo = new Stack<State>();
        private State m_current = new State("", 0);
        private bool m_bTyping;
        private bool m_bApplying;

        internal UndoRedo(Scintilla scintilla)
        {
            m_scintilla = scintilla;
        }

        public bool CanUndo
        {
            get { return m_undo.Count > 0; }
        }

        public bool CanRedo
        {
            get { return m_redo.Count > 0; }
        }

        public void Undo()
        {
            if (m_undo.Count == 0)
                return;
            m_redo.Push(m_current);
            Apply(m_undo.Pop());
        }

        public void Redo()
        {
            if (m_redo.Count == 0)
                return;
            m_undo.Push(m_current);
            Apply(m_redo.Pop());
        }

        private void Apply(State state)
        {
            m_bApplying = true;
            m_scintilla.Text = state.Text;
            m_scintilla.SelectionStart = state.Caret;
            m_bApplying = false;
            m_current = new State(m_scintilla.Text, state.Caret);
            m_bTyping = false;
        }

        /// <summary>
        /// Called on each change of the text.
        /// </summary>
        internal void Record()
        {
            string strText = m_scintilla.Text;
            if (m_bApplying || strText == m_current.Text)
                return;
            int nCaret = m_scintilla.SelectionStart;
            bool bTyping = strText.Length == m_current.Text.Length + 1 && nCaret == m_current.Caret + 1
                && nCaret > 0 && strText[nCaret - 1] != '\n';
            if (!(bTyping && m_bTyping))
                m_undo.Push(m_current);
            m_redo.Clear();
            m_bTyping = bTyping;
            m_current = new State(strText, nCaret);
        }
    }

    public class Clipboard
    {
        private Scintilla m_scintilla;

        internal Clipboard(Scintilla scintilla)
        {
            m_scintilla = scintilla;
        }

        public bool CanPaste
        {
            get { return System.Windows.Forms.Clipboard.ContainsText(); }
        }

        public void Cut()
        {
            m_scintilla.Cut();
        }

        public void Copy()
        {
            m_scintilla.Copy();
        }

        /// <summary>
        /// Pastes the clipboard's plain text over the selection.
        /// </summary>
        public void Paste()
        {
            if (CanPaste)
                m_scintilla.SelectedText = System.Windows.Forms.Clipboard.GetText();
        }
    }

    /// <summary>
    /// Tab indents with spaces to the next multiple of IndentWidth; a tab character counts as
    /// TabWidth columns. With BackspaceUnindents, Backspace in a line's leading blanks goes back to
    /// the previous indent stop.
    /// </summary>
    public class Indentation
    {
        private Scintilla m_scintilla;
        private bool m_bBackspaceUnindents;
        private int m_nIndentWidth = 8;
        private int m_nTabWidth = 8;

        internal Indentation(Scintilla scintilla)
        {
            m_scintilla = scintilla;
        }

        public bool BackspaceUnindents
        {
            get { return m_bBackspaceUnindents; }
            set { m_bBackspaceUnindents = value; }
        }

        public int IndentWidth
        {
            get { return m_nIndentWidth; }
            set { m_nIndentWidth = value; }
        }

        public int TabWidth
        {
            get { return m_nTabWidth; }
            set { m_nTabWidth = value; }
        }

        /// <summary>
        /// The column of a position in its line, tabs expanded.
        /// </summary>
        private int Column(string strText, int nLineStart, int nPosition)
        {
            return ExpandTabs(strText.Substring(nLineStart, nPosition - nLineStart)).Length;
        }

        /// <summary>
        /// The line with its tabs replaced by the blanks up to the next tab stop.
        /// </summary>
        internal string ExpandTabs(string strLine)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in strLine)
            {
                if (c == '\t')
                    sb.Append(' ', m_nTabWidth - sb.Length % m_nTabWidth);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        internal void Indent()
        {
            string strText = m_scintilla.Text;
            int nStart = m_scintilla.SelectionStart;
            int nLineStart = nStart == 0 ? 0 : strText.LastIndexOf('\n', nStart - 1) + 1;
            int nColumn = Column(strText, nLineStart, nStart);
            m_scintilla.SelectedText = new string(' ', m_nIndentWidth - nColumn % m_nIndentWidth);
        }

        /// <summary>
        /// Removes the blanks back to the previous indent stop when the caret stands in the
        /// leading blanks of its line; false when Backspace should delete as usual.
        /// </summary>
        internal bool Unindent()
        {
            string strText = m_scintilla.Text;
            int nStart = m_scintilla.SelectionStart;
            if (!m_bBackspaceUnindents || m_scintilla.SelectionLength > 0 || nStart == 0)
                return false;
            int nLineStart = strText.LastIndexOf('\n', nStart - 1) + 1;
            if (nLineStart == nStart)
                return false;
            for (int i = nLineStart; i < nStart; i++)
            {
                if (strText[i] != ' ' && strText[i] != '\t')
                    return false;
            }
            int nColumn = Column(strText, nLineStart, nStart);
            int nStop = (nColumn - 1) / m_nIndentWidth * m_nIndentWidth;
            int nFrom = nStart;
            while (nFrom > nLineStart && Column(strText, nLineStart, nFrom) > nStop)
                nFrom--;
            m_scintilla.Select(nFrom, nStart - nFrom);
            m_scintilla.SelectedText = "";
            return true;
        }
    }
}
