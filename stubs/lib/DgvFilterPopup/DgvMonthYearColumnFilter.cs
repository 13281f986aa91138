// Stand-in for DgvFilterPopup.DgvMonthYearColumnFilter: keeps the rows whose date falls in the
// chosen month of the chosen year.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DgvFilterPopup
{
    public class DgvMonthYearColumnFilter : DgvBaseColumnFilter
    {
        private ComboBox m_cbxMonth = new ComboBox();
        private NumericUpDown m_numYear = new NumericUpDown();

        public DgvMonthYearColumnFilter()
        {
            m_cbxMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 0; i < 12; i++)
                m_cbxMonth.Items.Add(CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[i]);
            m_cbxMonth.SelectedIndex = DateTime.Today.Month - 1;
            m_cbxMonth.SetBounds(4, 4, 120, 20);
            m_numYear.Minimum = 1;
            m_numYear.Maximum = 9998;
            m_numYear.Value = DateTime.Today.Year;
            m_numYear.SetBounds(128, 4, 68, 20);
            this.Controls.Add(m_cbxMonth);
            this.Controls.Add(m_numYear);
            this.Size = new System.Drawing.Size(200, 32);
        }

        internal override string Expression(string strColumn)
        {
            DateTime first = new DateTime((int)m_numYear.Value, m_cbxMonth.SelectedIndex + 1, 1);
            return strColumn + " >= " + Literal(first) + " AND " + strColumn + " < " + Literal(first.AddMonths(1));
        }
    }
}
