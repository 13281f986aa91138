// Stand-in for ScintillaNet's Printing helper: page setup and printing of the editor's text, line
// by line in the editor's font, tabs expanded to TabWidth columns.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ScintillaNet
{
    public class Printing
    {
        private Scintilla m_scintilla;
        private PrintDocument m_document = new PrintDocument();
        private string[] m_lines;
        private int m_nLine;

        internal Printing(Scintilla scintilla)
        {
            m_scintilla = scintilla;
            m_document.BeginPrint += new PrintEventHandler(document_BeginPrint);
            m_document.PrintPage += new PrintPageEventHandler(document_PrintPage);
        }

        public void ShowPageSetupDialog()
        {
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                dialog.Document = m_document;
                dialog.ShowDialog(m_scintilla.TopLevelControl);
            }
        }

        /// <summary>
        /// Prints the text, after the print dialog when asked for (nothing when it is cancelled).
        /// </summary>
        public void Print(bool bShowPrintDialog)
        {
            if (bShowPrintDialog)
            {
                using (PrintDialog dialog = new PrintDialog())
                {
                    dialog.Document = m_document;
                    if (dialog.ShowDialog(m_scintilla.TopLevelControl) != DialogResult.OK)
                        return;
                }
            }
            m_document.Print();
        }

        private void document_BeginPrint(object sender, PrintEventArgs e)
        {
            m_lines = m_scintilla.Text.Split('\n');
            for (int i = 0; i < m_lines.Length; i++)
                m_lines[i] = m_scintilla.Indentation.ExpandTabs(m_lines[i]);
            m_nLine = 0;
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font font = m_scintilla.Font;
            float fLineHeight = font.GetHeight(e.Graphics);
            float y = e.MarginBounds.Top;
            while (m_nLine < m_lines.Length && (y + fLineHeight <= e.MarginBounds.Bottom || y == e.MarginBounds.Top))
            {
                // Each line is drawn in black in the Font property's font, so the printout has
                // none of the syntax colours, unlike ScintillaNet, which prints through
                // Scintilla's own styled rendering.
                e.Graphics.DrawString(m_lines[m_nLine], font, Brushes.Black, e.MarginBounds.Left, y);
                y += fLineHeight;
                m_nLine++;
            }
            e.HasMorePages = m_nLine < m_lines.Length;
        }
    }
}
