// Stand-in for ScintillaNet's Lexing and ConfigurationManager helpers and its Lexer enum: the
// configuration file names each language's keywords, and the "sql" lexer colours keywords,
// comments and quoted strings of the editor's text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ScintillaNet
{
    /// <summary>
    /// This enum holds only Sql; ScintillaNET's Lexer enum names many more lexers.
    /// </summary>
    public enum Lexer
    {
        Sql
    }

    public class Lexing
    {
        private Scintilla m_scintilla;
        private string m_strLexerName = "";
        private string m_strLineCommentPrefix = "";
        private string m_strStreamCommentPrefix = "";
        private string m_strStreamCommentSufix = "";
        private const int MaxLineEdit = 1000;
        private bool m_bColouring;
        private string m_strColoured;
        private Timer m_timer = new Timer();

        internal Lexing(Scintilla scintilla)
        {
            m_scintilla = scintilla;
            // ScintillaNET styles text through Scintilla's native lexer as the text changes, while
            // this stub recolours only after 300 ms pass with no further ScheduleColourize call.
            m_timer.Interval = 300;
            m_timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// Choosing a lexer sets its name; the stand-in knows the "sql" lexer.
        /// </summary>
        public Lexer Lexer
        {
            set { this.LexerName = value.ToString().ToLowerInvariant(); }
        }

        public string LexerName
        {
            get { return m_strLexerName; }
            set { m_strLexerName = value; Colourize(true); }
        }

        public string LineCommentPrefix
        {
            get { return m_strLineCommentPrefix; }
            set { m_strLineCommentPrefix = value; Colourize(true); }
        }

        public string StreamCommentPrefix
        {
            get { return m_strStreamCommentPrefix; }
            set { m_strStreamCommentPrefix = value; Colourize(true); }
        }

        public string StreamCommentSufix
        {
            get { return m_strStreamCommentSufix; }
            set { m_strStreamCommentSufix = value; Colourize(true); }
        }

        internal bool Colouring
        {
            get { return m_bColouring; }
        }

        private static bool StartsAt(string strText, int nIndex, string strToken)
        {
            return strToken.Length > 0 && string.CompareOrdinal(strText, nIndex, strToken, 0, strToken.Length) == 0;
        }

        /// <summary>
        /// Colours the text again once typing pauses.
        /// </summary>
        internal void ScheduleColourize()
        {
            m_timer.Stop();
            m_timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            m_timer.Stop();
            if (!m_scintilla.IsDisposed)
                Colourize(false);
        }

        /// <summary>
        /// The end of the token at nStart and its colour (0 text, 1 comment, 2 string, 3 keyword).
        /// </summary>
        private int NextToken(string strText, int nStart, out int nColor)
        {
            int i = nStart;
            nColor = 0;
            if (StartsAt(strText, i, m_strLineCommentPrefix))
            {
                i = strText.IndexOf('\n', i);
                nColor = 1;
                return i < 0 ? strText.Length : i;
            }
            if (StartsAt(strText, i, m_strStreamCommentPrefix))
            {
                i = strText.IndexOf(m_strStreamCommentSufix, i + m_strStreamCommentPrefix.Length, StringComparison.Ordinal);
                nColor = 1;
                return i < 0 ? strText.Length : i + m_strStreamCommentSufix.Length;
            }
            if (strText[i] == '\'')
            {
                // '' inside a string is a quote, not its end.
                for (i++; i < strText.Length; i++)
                {
                    if (strText[i] != '\'')
                        continue;
                    if (i + 1 < strText.Length && strText[i + 1] == '\'')
                        i++;
                    else
                        break;
                }
                nColor = 2;
                return Math.Min(i + 1, strText.Length);
            }
            if (char.IsLetter(strText[i]) || strText[i] == '_' || strText[i] == '@')
            {
                while (i < strText.Length && (char.IsLetterOrDigit(strText[i]) || strText[i] == '_' || strText[i] == '@'))
                    i++;
                if (m_scintilla.ConfigurationManager.Keywords.Contains(strText.Substring(nStart, i - nStart)))
                    nColor = 3;
                return i;
            }
            return i + 1;
        }

        private Color[] Palette
        {
            // Colours here are fixed: comments green, strings red, keywords blue and the rest in
            // ForeColor; in ScintillaNET they come from the styles its configuration sets.
            get { return new Color[] { m_scintilla.ForeColor, Color.Green, Color.Red, Color.Blue }; }
        }

        /// <summary>
        /// Colours the text with the sql lexer: comments green, quoted strings red, keywords of
        /// the configured language blue, the rest in the text colour. An edit within lines that
        /// neither touches a quote or comment mark nor lies in a string or comment recolours only
        /// those lines; otherwise (or with bAll) the whole text goes into the box again as one RTF
        /// document.
        /// </summary>
        internal void Colourize(bool bAll)
        {
            if (m_bColouring || m_scintilla.Initializing || m_strLexerName != "sql")
                return;
            if (bAll)
                m_strColoured = null;
            string strText = m_scintilla.Text;
            m_bColouring = true;
            int nSelStart = m_scintilla.SelectionStart;
            int nSelLength = m_scintilla.SelectionLength;
            if (!ColourizeLines(strText))
                m_scintilla.Rtf = ColouredRtf(strText);
            m_scintilla.Select(nSelStart, nSelLength);
            m_strColoured = strText;
            m_bColouring = false;
        }

        private bool ColourizeLines(string strText)
        {
            if (m_strColoured == null)
                return false;
            int nPrefix = 0;
            int nMax = Math.Min(strText.Length, m_strColoured.Length);
            while (nPrefix < nMax && strText[nPrefix] == m_strColoured[nPrefix])
                nPrefix++;
            int nSuffix = 0;
            while (nSuffix < nMax - nPrefix && strText[strText.Length - 1 - nSuffix] == m_strColoured[m_strColoured.Length - 1 - nSuffix])
                nSuffix++;
            string strChanged = strText.Substring(nPrefix, strText.Length - nSuffix - nPrefix)
                + m_strColoured.Substring(nPrefix, m_strColoured.Length - nSuffix - nPrefix);
            if (strChanged.Length > MaxLineEdit || strChanged.IndexOfAny(("'" + m_strLineCommentPrefix + m_strStreamCommentPrefix + m_strStreamCommentSufix).ToCharArray()) >= 0)
                return false;

            int nLineStart = nPrefix == 0 ? 0 : strText.LastIndexOf('\n', nPrefix - 1) + 1;
            int nLineEnd = strText.IndexOf('\n', strText.Length - nSuffix);
            nLineEnd = nLineEnd < 0 ? strText.Length : nLineEnd;
            int nColor;
            int i = 0;
            while (i < nLineStart)
            {
                i = NextToken(strText, i, out nColor);
                if (i > nLineStart)
                    return false;
            }

            Color[] palette = Palette;
            m_scintilla.Select(nLineStart, nLineEnd - nLineStart);
            m_scintilla.SelectionColor = palette[0];
            for (i = nLineStart; i < nLineEnd; )
            {
                int nStart = i;
                i = NextToken(strText, i, out nColor);
                if (nColor != 0)
                {
                    m_scintilla.Select(nStart, i - nStart);
                    m_scintilla.SelectionColor = palette[nColor];
                }
            }
            return true;
        }

        /// <summary>
        /// The text as an RTF document in the box's font, coloured.
        /// </summary>
        private string ColouredRtf(string strText)
        {
            Font font = m_scintilla.DisplayFont;
            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0 ").Append(font.Name).Append(@";}}{\colortbl ;");
            foreach (Color color in Palette)
                rtf.Append(@"\red").Append(color.R).Append(@"\green").Append(color.G).Append(@"\blue").Append(color.B).Append(';');
            rtf.Append(@"}\f0\fs").Append((int)Math.Round(font.SizeInPoints * 2)).Append(' ');
            for (int i = 0; i < strText.Length; )
            {
                int nStart = i;
                int nColor;
                i = NextToken(strText, i, out nColor);
                rtf.Append(@"\cf").Append(nColor + 1).Append(' ');
                AppendRtfText(rtf, strText, nStart, i);
            }
            return rtf.Append('}').ToString();
        }

        private static void AppendRtfText(StringBuilder rtf, string strText, int nStart, int nEnd)
        {
            for (int i = nStart; i < nEnd; i++)
            {
                char c = strText[i];
                if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c == '\n')
                    rtf.Append(@"\par ");
                else if (c == '\t')
                    rtf.Append(@"\tab ");
                else if (c > 127)
                    rtf.Append(@"\u").Append((short)c).Append('?');
                else if (c != '\r')
                    rtf.Append(c);
            }
        }
    }

    /// <summary>
    /// Reads the editor's configuration file (CustomLocation, relative to the program's folder):
    /// &lt;ScintillaNET&gt;&lt;Language Name="sql"&gt;&lt;Keywords&gt;select from ...&lt;/Keywords&gt;
    /// &lt;/Language&gt;&lt;/ScintillaNET&gt;. The keywords of Language are matched without case.
    /// </summary>
    public class ConfigurationManager
    {
        private Scintilla m_scintilla;
        private string m_strCustomLocation = "";
        private string m_strLanguage = "";
        private HashSet<string> m_keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        internal ConfigurationManager(Scintilla scintilla)
        {
            m_scintilla = scintilla;
        }

        public string CustomLocation
        {
            get { return m_strCustomLocation; }
            set { m_strCustomLocation = value; }
        }

        public string Language
        {
            get { return m_strLanguage; }
            set { m_strLanguage = value; }
        }

        internal HashSet<string> Keywords
        {
            get { return m_keywords; }
        }

        /// <summary>
        /// Only the Keywords of the matching Language are read here; ScintillaNET's
        /// ConfigurationManager also applies styles and other settings from its configuration,
        /// built-in ones included.
        /// </summary>
        internal void Load()
        {
            m_keywords.Clear();
            string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_strCustomLocation);
            if (m_strCustomLocation.Length == 0 || !File.Exists(strPath))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(strPath);
            foreach (XmlElement language in doc.SelectNodes("/ScintillaNET/Language"))
            {
                if (string.Equals(language.GetAttribute("Name"), m_strLanguage, StringComparison.OrdinalIgnoreCase))
                {
                    foreach (XmlNode keywords in language.SelectNodes("Keywords"))
                        m_keywords.UnionWith(keywords.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }
            }
        }
    }
}
