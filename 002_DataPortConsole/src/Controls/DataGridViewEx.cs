namespace DataPortConsole.Controls
{
    using DataPortConsole.Properties;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    public class DataGridViewEx : DataGridView
    {
        public DataGridViewEx()
        {
            this.DoubleBuffered = true;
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
