namespace DataPortConsole.Controls
{
    using DataPortConsole.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    public class DataGridViewEx : DataGridView
    {
        // Works around Mono's DataGridView, whose new-row line on a bound grid starts two new rows
        // when it is entered and commits the first one empty, commits the row as soon as one cell
        // edit ends, and shows every committed row twice. Under Mono the grid runs the row added
        // through the new-row line itself, so that Mono's own handling (OnUserAddedRow) never
        // starts: AddNew when the line is entered, EndCurrentEdit when the row is left after a
        // value was set, CancelCurrentEdit when it is left untouched or on Escape, as on Windows.
        private static readonly bool s_bMono = Type.GetType("Mono.Runtime") != null;
        private bool m_bNewRow;
        private bool m_bNewRowChanged;
        private bool m_bDiscarding;

        public DataGridViewEx()
        {
            this.DoubleBuffered = true;
        }

        private CurrencyManager m_manager;

        private DataGridViewCellMouseEventHandler m_headerClick;

        /// <summary>
        /// Windows raises CellMouseClick for a click on a column header too (row -1), where the
        /// table and query windows open their column filter menu; Mono raises only
        /// ColumnHeaderMouseClick (its OnCellMouseClick fails on row -1), so under Mono the
        /// handlers of CellMouseClick are called for a header click here.
        /// </summary>
        public new event DataGridViewCellMouseEventHandler CellMouseClick
        {
            add { base.CellMouseClick += value; m_headerClick += value; }
            remove { base.CellMouseClick -= value; m_headerClick -= value; }
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (s_bMono && m_headerClick != null)
                m_headerClick(this, e);
            base.OnColumnHeaderMouseClick(e);
        }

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

        private CurrencyManager BoundList
        {
            get
            {
                return s_bMono && this.DataSource != null && this.BindingContext != null ? (CurrencyManager)this.BindingContext[this.DataSource, this.DataMember] : null;
            }
        }

        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            CurrencyManager list = this.BoundList;
            if (list == null)
            {
                base.OnUserAddedRow(e);
            }
            else if (!m_bDiscarding)
            {
                AddNewRow(list);
            }
        }

        /// <summary>
        /// Mono puts the list's new item before the new-row line and moves the current cell to it.
        /// </summary>
        private void AddNewRow(CurrencyManager list)
        {
            list.AddNew();
            m_bNewRow = true;
            m_bNewRowChanged = false;
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            m_bNewRowChanged |= m_bNewRow && e.RowIndex == this.CurrentCellAddress.Y;
            base.OnCellValueChanged(e);
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            if (m_bDiscarding)
            {
                // Mono moves the current cell while the list drops the row; it stays on the new-row line.
                return false;
            }
            if (this.IsCurrentCellInEditMode && this.BoundList != null && this.Rows.Count > this.BoundList.Count + (this.NewRowIndex >= 0 ? 1 : 0))
            {
                // Mono moves the current cell off a row the list has dropped and would commit the row's
                // open edit into the row now at its index; as on Windows, the edit goes with the row, and
                // the grid keeps the focus that Mono leaves nowhere.
                CancelEdit();
                Focus();
            }
            if (rowIndex == this.NewRowIndex && this.BoundList != null && this.Rows.Count > this.BoundList.Count + 1)
            {
                // Mono moves the current cell off a removed last row to the new-row line, which would add a
                // row; as on Windows, it goes to the row above (nowhere when no row is left).
                base.SetCurrentCellAddressCore(rowIndex > 1 ? columnIndex : -1, rowIndex - 2, setAnchorCellAddress, false, false);
                return false;
            }
            if (m_bNewRow && rowIndex != this.CurrentCellAddress.Y)
            {
                if (!EndEdit())
                {
                    return false;
                }
                CurrencyManager list = this.BoundList;
                if (m_bNewRowChanged)
                {
                    try
                    {
                        list.EndCurrentEdit();
                    }
                    catch (Exception ex)
                    {
                        // A value the table refuses (a NOT NULL column left empty) keeps the user in the row.
                        OnDataError(false, new DataGridViewDataErrorEventArgs(ex, this.CurrentCellAddress.X, this.CurrentCellAddress.Y, DataGridViewDataErrorContexts.Commit));
                        Focus();
                        return false;
                    }
                    m_bNewRow = false;
                    // The list announces the committed row once more and Mono adds a second grid row for it.
                    while (this.Rows.Count - 1 > list.Count)
                    {
                        this.Rows.RemoveAt(list.Count);
                    }
                }
                else if (rowIndex == this.NewRowIndex)
                {
                    return false;
                }
                else
                {
                    DiscardNewRow(list);
                }
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        /// <summary>
        /// Mono moves the current cell off a removed row while the row is still in the grid and sets the
        /// list's position from that row index, one row too far; the position follows the current row.
        /// </summary>
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            CurrencyManager list = this.BoundList;
            if (list != null && this.CurrentCell != null && this.CurrentCell.RowIndex < list.Count)
            {
                list.Position = this.CurrentCell.RowIndex;
                // Mono's current cell address can still hold the row's index from before the removal,
                // where the arrow keys start from; it is read again from the current cell.
                base.SetCurrentCellAddressCore(this.CurrentCell.ColumnIndex, this.CurrentCell.RowIndex, true, false, false);
            }
        }

        private void DiscardNewRow(CurrencyManager list)
        {
            m_bNewRow = false;
            m_bDiscarding = true;
            try
            {
                base.SetCurrentCellAddressCore(this.CurrentCellAddress.X, this.NewRowIndex, true, false, false);
                list.CancelCurrentEdit();
            }
            finally
            {
                m_bDiscarding = false;
            }
        }

        /// <summary>
        /// An added row still untouched when the focus leaves the grid is dropped, so that a form's
        /// own EndCurrentEdit (TableDesignDialog's OK) does not commit it empty.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (m_bNewRow && !m_bNewRowChanged)
            {
                DiscardNewRow(this.BoundList);
                this.CurrentCell = this.NewRowIndex > 0 ? this[this.CurrentCellAddress.X, this.NewRowIndex - 1] : null;
            }
        }

        /// <summary>
        /// Escape on the added row undoes the cell being edited when the row already holds a value,
        /// else discards the row and starts a new one on the new-row line. Mono leaves the focus
        /// nowhere after Escape, so the grid takes it back.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape || !m_bNewRow)
            {
                return base.ProcessDataGridViewKey(e);
            }
            CurrencyManager list = this.BoundList;
            bool bDiscard = !(this.IsCurrentCellInEditMode && m_bNewRowChanged);
            CancelEdit();
            if (bDiscard)
            {
                DiscardNewRow(list);
                AddNewRow(list);
            }
            Focus();
            return true;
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
