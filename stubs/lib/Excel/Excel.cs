// Stand-in for the Excel program as Microsoft.Office.Interop.Excel reaches it (QueryForm and
// TableGridForm export their rows to a new workbook): the workbooks keep the cells as written, and
// making the application visible shows each workbook's sheet in a window of its own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }

    public interface Application
    {
        bool Visible { get; set; }

        Workbooks Workbooks { get; }
    }

    public class ApplicationClass : Application
    {
        private Workbooks m_workbooks = new Workbooks();
        private bool m_bVisible;

        /// <summary>
        /// Showing the application opens a window on each of its workbooks.
        /// </summary>
        public bool Visible
        {
            get { return m_bVisible; }
            set
            {
                m_bVisible = value;
                foreach (Workbook workbook in m_workbooks.List)
                    workbook.ShowWindow(value);
            }
        }

        public Workbooks Workbooks
        {
            get { return m_workbooks; }
        }
    }

    public class Workbooks
    {
        internal List<Workbook> List = new List<Workbook>();

        /// <summary>
        /// A new workbook from the template; xlWBATWorksheet holds one empty worksheet.
        /// </summary>
        public Workbook Add(XlWBATemplate template)
        {
            Workbook workbook = new Workbook("Book" + (List.Count + 1));
            List.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        private string m_strName;
        private Worksheet m_sheet = new Worksheet();
        private Form m_window;

        internal Workbook(string strName)
        {
            m_strName = strName;
        }

        public object ActiveSheet
        {
            get { return m_sheet; }
        }

        /// <summary>
        /// The workbook's window: the sheet's cells in a grid with Excel's column letters and row
        /// numbers, titled with the workbook's and the sheet's names.
        /// </summary>
        internal void ShowWindow(bool bVisible)
        {
            if (!bVisible)
            {
                if (m_window != null)
                    m_window.Hide();
                return;
            }
            if (m_window == null || m_window.IsDisposed)
            {
                DataGridView grid = new DataGridView();
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.RowHeadersWidth = 60;
                int nRows = 0;
                int nColumns = 0;
                foreach (Point cell in m_sheet.Cells.Values.Keys)
                {
                    nRows = Math.Max(nRows, cell.Y);
                    nColumns = Math.Max(nColumns, cell.X);
                }
                for (int col = 1; col <= nColumns; col++)
                    grid.Columns.Add("C" + col, ColumnLetters(col));
                for (int row = 1; row <= nRows; row++)
                {
                    grid.Rows.Add();
                    grid.Rows[row - 1].HeaderCell.Value = row.ToString();
                }
                foreach (KeyValuePair<Point, object> cell in m_sheet.Cells.Values)
                    grid.Rows[cell.Key.Y - 1].Cells[cell.Key.X - 1].Value = Convert.ToString(cell.Value);

                m_window = new Form();
                m_window.Text = m_strName + " - " + m_sheet.Name;
                m_window.Size = new Size(640, 480);
                m_window.Controls.Add(grid);
            }
            m_window.Show();
        }

        private static string ColumnLetters(int nColumn)
        {
            string strLetters = "";
            for (; nColumn > 0; nColumn = (nColumn - 1) / 26)
                strLetters = (char)('A' + (nColumn - 1) % 26) + strLetters;
            return strLetters;
        }
    }

    public class Worksheet
    {
        private string m_strName = "Sheet1";
        private Range m_cells = new Range();

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// All the cells of the sheet.
        /// </summary>
        public Range Cells
        {
            get { return m_cells; }
        }
    }

    public class Range
    {
        internal Dictionary<Point, object> Values = new Dictionary<Point, object>();

        /// <summary>
        /// Writes a cell's value; rows and columns count from 1.
        /// </summary>
        public object this[int nRow, int nColumn]
        {
            set { Values[new Point(nColumn, nRow)] = value; }
        }
    }
}
