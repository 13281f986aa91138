// Stand-in for ScintillaNet's Lexing and ConfigurationManager helpers and its Lexer enum: the
// configuration file names each language's keywords, and the "sql" lexer colours keywords,
// comments and quoted strings of the editor's text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

namespace ScintillaNet
{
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
        private bool m_bColouring;

        internal Lexing(Scintilla scintilla)
        {
            m_scintilla = scintilla;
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
            set { m_strLexerName = value; Colourize(); }
        }

        public string LineCommentPrefix
        {
            get { return m_strLineCommentPrefix; }
            set { m_strLineCommentPrefix = value; Colourize(); }
        }

        public string StreamCommentPrefix
        {
            get { return m_strStreamCommentPrefix; }
            set { m_strStreamCommentPrefix = value; Colourize(); }
        }

        public string StreamCommentSufix
        {
            get { return m_strStreamCommentSufix; }
            set { m_strStreamCommentSufix = value; Colourize(); }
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
        /// Colours the whole text with the sql lexer: comments green, quoted strings red,
        /// keywords of the configured language blue, the rest in the text colour.
        /// </summary>
        internal void Colourize()
        {
            if (m_bColouring || m_scintilla.Initializing || m_strLexerName != "sql")
                return;
            m_bColouring = true;
            int nSelStart = m_scintilla.SelectionStart;
            int nSelLength = m_scintilla.SelectionLength;
            string strText = m_scintilla.Text;
            HashSet<string> keywords = m_scintilla.ConfigurationManager.Keywords;

            m_scintilla.SelectAll();
            m_scintilla.SelectionColor = m_scintilla.ForeColor;
            int i = 0;
            while (i < strText.Length)
            {
                int nStart = i;
                Color color = Color.Empty;
                if (StartsAt(strText, i, m_strLineCommentPrefix))
                {
                    i = strText.IndexOf('\n', i);
                    i = i < 0 ? strText.Length : i;
                    color = Color.Green;
                }
                else if (StartsAt(strText, i, m_strStreamCommentPrefix))
                {
                    i = strText.IndexOf(m_strStreamCommentSufix, i + m_strStreamCommentPrefix.Length, StringComparison.Ordinal);
                    i = i < 0 ? strText.Length : i + m_strStreamCommentSufix.Length;
                    color = Color.Green;
                }
                else if (strText[i] == '\'')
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
                    i = Math.Min(i + 1, strText.Length);
                    color = Color.Red;
                }
                else if (char.IsLetter(strText[i]) || strText[i] == '_' || strText[i] == '@')
                {
                    while (i < strText.Length && (char.IsLetterOrDigit(strText[i]) || strText[i] == '_' || strText[i] == '@'))
                        i++;
                    if (keywords.Contains(strText.Substring(nStart, i - nStart)))
                        color = Color.Blue;
                }
                else
                    i++;

                if (color != Color.Empty)
                {
                    m_scintilla.Select(nStart, i - nStart);
                    m_scintilla.SelectionColor = color;
                }
            }
            m_scintilla.Select(nSelStart, nSelLength);
            m_bColouring = false;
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
