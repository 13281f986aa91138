// Stand-in for DgvFilterPopup.DgvTextBoxColumnFilter: keeps the rows whose value, as text,
// contains the text entered.
using System.Text;
using System.Windows.Forms;

namespace DgvFilterPopup
{
    public class DgvTextBoxColumnFilter : DgvBaseColumnFilter
    {
        private TextBox m_txtValue = new TextBox();

        public DgvTextBoxColumnFilter()
        {
            Label label = new Label();
            label.Text = "Contains:";
            label.SetBounds(4, 8, 64, 20);
            m_txtValue.SetBounds(72, 4, 120, 20);
            this.Controls.Add(label);
            this.Controls.Add(m_txtValue);
            this.Size = new System.Drawing.Size(200, 32);
        }

        internal override string Expression(string strColumn)
        {
            if (m_txtValue.Text.Length == 0)
                return null;
            // LIKE takes * and % as wildcards; brackets make them (and brackets) plain characters.
            StringBuilder sb = new StringBuilder();
            foreach (char c in m_txtValue.Text)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append('[').Append(c).Append(']');
                else
                    sb.Append(c);
            }
            return "CONVERT(" + strColumn + ", 'System.String') LIKE " + Literal("*" + sb + "*");
        }
    }
}
