// Stand-in for DgvFilterPopup.DgvNumRangeColumnFilter: keeps the rows whose number lies between
// the bounds entered (either may be left empty).
using System.Globalization;
using System.Windows.Forms;

namespace DgvFilterPopup
{
    public class DgvNumRangeColumnFilter : DgvBaseColumnFilter
    {
        private TextBox m_txtFrom = new TextBox();
        private TextBox m_txtTo = new TextBox();

        public DgvNumRangeColumnFilter()
        {
            Label lblFrom = new Label();
            lblFrom.Text = "From:";
            lblFrom.SetBounds(4, 8, 40, 20);
            m_txtFrom.SetBounds(48, 4, 148, 20);
            Label lblTo = new Label();
            lblTo.Text = "To:";
            lblTo.SetBounds(4, 34, 40, 20);
            m_txtTo.SetBounds(48, 30, 148, 20);
            this.Controls.AddRange(new Control[] { lblFrom, m_txtFrom, lblTo, m_txtTo });
            this.Size = new System.Drawing.Size(200, 56);
        }

        internal override string Expression(string strColumn)
        {
            string strFrom = Bound(strColumn, ">=", m_txtFrom.Text);
            string strTo = Bound(strColumn, "<=", m_txtTo.Text);
            if (strFrom != null && strTo != null)
                return strFrom + " AND " + strTo;
            return strFrom != null ? strFrom : strTo;
        }

        /// <summary>
        /// The bound as entered in the user's number format; text that is no number gives none.
        /// </summary>
        private static string Bound(string strColumn, string strOperator, string strText)
        {
            decimal value;
            if (!decimal.TryParse(strText, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                return null;
            return strColumn + " " + strOperator + " " + Literal(value);
        }
    }
}
