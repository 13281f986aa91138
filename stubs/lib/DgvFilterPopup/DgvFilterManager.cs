// Stand-in for DgvFilterPopup.DgvFilterManager (the column filter library of the query and table
// grids): keeps one filter per grid column, shows a column's filter in a popup under its header
// and narrows the grid's rows through the RowFilter of the DataView the grid is bound to.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DgvFilterPopup
{
    public class DgvFilterManager
    {
        private DataGridView m_dataGridView;
        private Dictionary<int, DgvBaseColumnFilter> m_filters = new Dictionary<int, DgvBaseColumnFilter>();

        public DgvFilterManager(DataGridView dataGridView)
        {
            m_dataGridView = dataGridView;
            m_dataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(mDataGridView_CellMouseClick);
        }

        /// <summary>
        /// Sets the filter of a column; a new filter starts inactive.
        /// </summary>
        public DgvBaseColumnFilter this[int nColumnIndex]
        {
            set
            {
                DgvBaseColumnFilter old;
                if (m_filters.TryGetValue(nColumnIndex, out old) && old.Active)
                {
                    m_filters.Remove(nColumnIndex);
                    RebuildFilter();
                }
                value.Manager = this;
                value.ColumnIndex = nColumnIndex;
                m_filters[nColumnIndex] = value;
            }
        }

        /// <summary>
        /// A right click on a column header shows that column's filter.
        /// </summary>
        protected virtual void mDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex >= 0 && e.Button == MouseButtons.Right)
                ShowPopup(e.ColumnIndex);
        }

        /// <summary>
        /// Shows the column's filter (a text filter when none was set) in a popup below the
        /// column header; Apply activates it, Remove deactivates it.
        /// </summary>
        public void ShowPopup(int nColumnIndex)
        {
            if (!m_filters.ContainsKey(nColumnIndex))
                this[nColumnIndex] = new DgvTextBoxColumnFilter();
            DgvBaseColumnFilter filter = m_filters[nColumnIndex];
            if (filter is DgvComboBoxColumnFilter)
                ((DgvComboBoxColumnFilter)filter).Setup(this.DataView, this.DataView.Table.Columns[DataColumnName(nColumnIndex)]);

            Rectangle rect = m_dataGridView.GetCellDisplayRectangle(nColumnIndex, -1, false);
            FilterPopup popup = new FilterPopup(filter, m_dataGridView.Columns[nColumnIndex].HeaderText);
            popup.Location = m_dataGridView.PointToScreen(new Point(rect.Left, rect.Bottom));
            popup.Show(m_dataGridView.TopLevelControl);
        }

        public void ActivateFilter(bool bActive, int nColumnIndex)
        {
            DgvBaseColumnFilter filter;
            if (m_filters.TryGetValue(nColumnIndex, out filter))
            {
                filter.Active = bActive;
                RebuildFilter();
            }
        }

        public void ActivateAllFilters(bool bActive)
        {
            foreach (DgvBaseColumnFilter filter in m_filters.Values)
                filter.Active = bActive;
            RebuildFilter();
        }

        /// <summary>
        /// The view the grid shows: the DataView itself, the DataTable's default view, or the list
        /// of the BindingSource in between.
        /// </summary>
        private DataView DataView
        {
            get
            {
                object source = m_dataGridView.DataSource;
                if (source is BindingSource)
                    source = ((BindingSource)source).List;
                if (source is DataTable)
                    source = ((DataTable)source).DefaultView;
                return (DataView)source;
            }
        }

        private string DataColumnName(int nColumnIndex)
        {
            return m_dataGridView.Columns[nColumnIndex].DataPropertyName;
        }

        /// <summary>
        /// Joins the expressions of the active filters with AND into the view's RowFilter.
        /// </summary>
        private void RebuildFilter()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<int, DgvBaseColumnFilter> pair in m_filters)
            {
                if (!pair.Value.Active)
                    continue;
                string strExpression = pair.Value.Expression("[" + DataColumnName(pair.Key).Replace("]", "\\]") + "]");
                if (strExpression == null)
                    continue;
                if (sb.Length > 0)
                    sb.Append(" AND ");
                sb.Append("(").Append(strExpression).Append(")");
            }
            this.DataView.RowFilter = sb.ToString();
        }

        /// <summary>
        /// The popup window holding a column's filter control.
        /// </summary>
        private class FilterPopup : Form
        {
            private DgvBaseColumnFilter m_filter;

            public FilterPopup(DgvBaseColumnFilter filter, string strColumn)
            {
                m_filter = filter;
                this.Text = "Filter: " + strColumn;
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                this.StartPosition = FormStartPosition.Manual;
                this.ShowInTaskbar = false;

                Button btnApply = new Button();
                btnApply.Text = "Apply";
                btnApply.Click += new EventHandler(btnApply_Click);
                Button btnRemove = new Button();
                btnRemove.Text = "Remove";
                btnRemove.Click += new EventHandler(btnRemove_Click);

                FlowLayoutPanel buttons = new FlowLayoutPanel();
                buttons.FlowDirection = FlowDirection.RightToLeft;
                buttons.Dock = DockStyle.Bottom;
                buttons.Height = 32;
                buttons.Controls.AddRange(new Control[] { btnRemove, btnApply });

                filter.Dock = DockStyle.Fill;
                this.Controls.Add(filter);
                this.Controls.Add(buttons);
                this.ClientSize = new Size(Math.Max(filter.Width, 180), filter.Height + buttons.Height);
                this.AcceptButton = btnApply;
            }

            private void btnApply_Click(object sender, EventArgs e)
            {
                m_filter.Manager.ActivateFilter(true, m_filter.ColumnIndex);
                this.Close();
            }

            private void btnRemove_Click(object sender, EventArgs e)
            {
                m_filter.Manager.ActivateFilter(false, m_filter.ColumnIndex);
                this.Close();
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                // The filter control outlives the popup: it keeps its values for the next time.
                this.Controls.Remove(m_filter);
                base.OnFormClosed(e);
            }
        }
    }
}
