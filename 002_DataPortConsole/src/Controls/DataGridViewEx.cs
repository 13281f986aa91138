namespace DataPortConsole.Controls
{
    using DataPortConsole.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    public class DataGridViewEx : DataGridView
    {
        /// <summary>
        /// Mono's grid ends the program (an index out of range) when the user leaves a cell of its
        /// new-row line, as it turns the line into a row of the data source. Under Mono the line is
        /// left out and rows are added with the navigator's Add button.
        /// </summary>
        private static readonly bool s_bMono = Type.GetType("Mono.Runtime") != null;

        public DataGridViewEx()
        {
            this.DoubleBuffered = true;
            this.AllowUserToAddRows = true;
        }

        public new bool AllowUserToAddRows
        {
            get { return base.AllowUserToAddRows; }
            set { base.AllowUserToAddRows = value && !s_bMono; }
        }

        private CurrencyManager m_manager;

        /// <summary>
        /// Mono's DataView reports a row added through the navigator twice, when it is added and
        /// when its edit ends, and Mono's grid then shows a second line bound to another row. Once
        /// the grid holds more lines than the list, it is filled again from the list.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            CurrencyManager manager = this.DataSource == null ? null : this.BindingContext[this.DataSource, this.DataMember] as CurrencyManager;
            if (s_bMono && manager != m_manager)
            {
                if (m_manager != null)
                    m_manager.ListChanged -= new ListChangedEventHandler(manager_ListChanged);
                m_manager = manager;
                if (m_manager != null)
                    m_manager.ListChanged += new ListChangedEventHandler(manager_ListChanged);
            }
        }

        private void manager_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded && this.IsHandleCreated)
                this.BeginInvoke(new MethodInvoker(this.RemoveExtraRows));
        }

        private void RemoveExtraRows()
        {
            if (m_manager != null && this.Rows.Count > m_manager.Count + (this.AllowUserToAddRows ? 1 : 0))
                m_manager.Refresh();
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            base.OnDataError(displayErrorDialogIfNoHandler, e);
            if (e.Context == DataGridViewDataErrorContexts.Display)
            {
                // A value that cannot be shown hides its whole column, so one bad cell removes
                // that column for every row.
                this.Columns[e.ColumnIndex].Visible = false;
            }
            else if (e.Context == DataGridViewDataErrorContexts.Commit)
            {
                MessageBox.Show(e.Exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Cancelling keeps the edit open so the user can correct the value.
                e.Cancel = true;
            }
            // Suppresses the exception in every context, including ones not handled above.
            e.ThrowException = false;
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (Settings.Default.NumberGridRows)
            {
                using (SolidBrush solidBrush = new SolidBrush(base.RowHeadersDefaultCellStyle.ForeColor))
                {
                    string s = (e.RowIndex + 1).ToString();
                    SizeF sizeF = e.Graphics.MeasureString(s, this.Font);
                    // The header only widens, to fit the text plus a 20-pixel margin; it never
                    // shrinks back.
                    if (base.RowHeadersWidth < (int)(sizeF.Width + 20.0f))
                    {
                        base.RowHeadersWidth = (int)(sizeF.Width + 20.0f);
                    }
                    // Row numbers are 1-based, drawn 15 pixels in and centred vertically.
                    e.Graphics.DrawString(s, this.Font, solidBrush, (float)(e.RowBounds.Location.X + 15), (float)e.RowBounds.Location.Y + ((float)e.RowBounds.Height - sizeF.Height) / 2.0f);
                }
            }
        }
    }
}
