// Stand-in for DgvFilterPopup.DgvComboBoxColumnFilter: keeps the rows whose value equals the one
// chosen from the column's distinct values.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DgvFilterPopup
{
    public class DgvComboBoxColumnFilter : DgvBaseColumnFilter
    {
        private ComboBox m_cbxValue = new ComboBox();
        private List<object> m_values = new List<object>();

        public DgvComboBoxColumnFilter()
        {
            m_cbxValue.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbxValue.SetBounds(4, 4, 192, 20);
            this.Controls.Add(m_cbxValue);
            this.Size = new System.Drawing.Size(200, 32);
        }

        /// <summary>
        /// Called before the popup shows. Lists the distinct values of the column in the whole table, sorted; NULL comes first.
        /// </summary>
        internal void Setup(DataView view, DataColumn column)
        {
            object selected = m_cbxValue.SelectedIndex >= 0 ? m_values[m_cbxValue.SelectedIndex] : null;
            List<object> values = new List<object>();
            bool bNull = false;
            foreach (DataRow row in view.Table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                object value = row[column];
                if (value == DBNull.Value)
                    bNull = true;
                else if (!values.Contains(value))
                    values.Add(value);
            }
            if (typeof(IComparable).IsAssignableFrom(column.DataType))
                values.Sort();
            if (bNull)
                values.Insert(0, DBNull.Value);

            m_values = values;
            m_cbxValue.Items.Clear();
            foreach (object value in values)
                m_cbxValue.Items.Add(value == DBNull.Value ? "(null)" : value.ToString());
            if (values.Count > 0)
                m_cbxValue.SelectedIndex = Math.Max(0, values.IndexOf(selected));
        }

        internal override string Expression(string strColumn)
        {
            if (m_cbxValue.SelectedIndex < 0)
                return null;
            object value = m_values[m_cbxValue.SelectedIndex];
            if (value == DBNull.Value)
                return strColumn + " IS NULL";
            return strColumn + " = " + Literal(value);
        }
    }
}
