// Stand-in for DgvFilterPopup.DgvDateRangeColumnFilter: keeps the rows whose date falls between
// the checked bounds, both days included.
using System;
using System.Windows.Forms;

namespace DgvFilterPopup
{
    public class DgvDateRangeColumnFilter : DgvBaseColumnFilter
    {
        private DateTimePicker m_dtpFrom = new DateTimePicker();
        private DateTimePicker m_dtpTo = new DateTimePicker();

        public DgvDateRangeColumnFilter()
        {
            Label lblFrom = new Label();
            lblFrom.Text = "From:";
            lblFrom.SetBounds(4, 8, 40, 20);
            m_dtpFrom.SetBounds(48, 4, 148, 20);
            Label lblTo = new Label();
            lblTo.Text = "To:";
            lblTo.SetBounds(4, 34, 40, 20);
            m_dtpTo.SetBounds(48, 30, 148, 20);
            foreach (DateTimePicker picker in new DateTimePicker[] { m_dtpFrom, m_dtpTo })
            {
                picker.Format = DateTimePickerFormat.Short;
                picker.ShowCheckBox = true;
            }
            this.Controls.AddRange(new Control[] { lblFrom, m_dtpFrom, lblTo, m_dtpTo });
            this.Size = new System.Drawing.Size(200, 56);
        }

        internal override string Expression(string strColumn)
        {
            string strFrom = m_dtpFrom.Checked ? strColumn + " >= " + Literal(m_dtpFrom.Value.Date) : null;
            string strTo = m_dtpTo.Checked ? strColumn + " < " + Literal(m_dtpTo.Value.Date.AddDays(1)) : null;
            if (strFrom != null && strTo != null)
                return strFrom + " AND " + strTo;
            return strFrom != null ? strFrom : strTo;
        }
    }
}
