using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
    /// <summary>
    /// Shows the HTML page that DocumentationGenerator writes for a database. The page is written
    /// to a file of its own, which Save As copies; the file is deleted when the window closes.
    /// Mono has no browser engine (its WebBrowser shows nothing), so the window shows the page as
    /// text: headings and table rows on lines of their own, cells separated by tabs.
    /// </summary>
    public partial class DocumentationForm : ConsoleDockContent
    {
        private DatabaseProperties m_dbProps;
        private string m_strFileName;

        public DocumentationForm(ConsoleForm mainForm, DatabaseProperties dbProps, DocumentationSettings settings)
        {
            InitializeComponent();

            this.TabPageContextMenuStrip = this.menuTab;
            m_dbProps = dbProps;
            TabText = this.Text = "Documentation: " + dbProps.GetDisplayName();

            m_strFileName = Path.Combine(Path.GetTempPath(),
                "DataPortConsole-" + Guid.NewGuid().ToString("N") + ".html");
            using (StreamWriter writer = new StreamWriter(m_strFileName, false, Encoding.UTF8))
            {
                new DocumentationGenerator(settings, dbProps).Generate(writer);
            }

            txtDoc.Text = PageText(File.ReadAllText(m_strFileName));
        }

        private static string PageText(string strPage)
        {
            string strText = Regex.Replace(strPage, "<style.*?</style>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            strText = Regex.Replace(strText, "</(h[1-6]|tr|p|table)>|<br */?>", "\r\n", RegexOptions.IgnoreCase);
            strText = Regex.Replace(strText, "</t[dh]>", "\t", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(strText, "<[^>]*>", ""));
        }

        private void toolSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "html";
            dlg.Filter = "HTML files|*.html;*.htm|All files|*.*";
            dlg.FileName = Path.GetFileNameWithoutExtension(m_dbProps.FileName) + ".html";
            dlg.Title = "Save Documentation";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                File.Copy(m_strFileName, dlg.FileName, true);
            }
        }

        private void DocumentationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            File.Delete(m_strFileName);
        }

        private void menuTabClose_Click(object sender, EventArgs e)
        {
            CloseThis();
        }

        private void menuTabCloseAllButThis_Click(object sender, EventArgs e)
        {
            CloseAllButThis();
        }
    }
}
