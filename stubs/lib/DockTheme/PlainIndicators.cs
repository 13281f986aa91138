// Stand-in parts of a DockPanelSuite theme (see PlainTheme): what a drag shows, the outline of
// where the window will go, and the targets to drop it on: one at each edge of the panel and a
// cross of five in the pane under the mouse.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace StandIn.Docking
{
    /// <summary>
    /// A half transparent window over the place where the dragged window would go.
    /// </summary>
    internal class PlainDockOutline : DockOutlineBase
    {
        private DragForm m_dragForm = new DragForm();

        public PlainDockOutline()
        {
            m_dragForm.BackColor = SystemColors.ActiveCaption;
            m_dragForm.Opacity = 0.5;
        }

        protected override void OnShow()
        {
            Rectangle rect = Rectangle.Empty;
            if (!FloatWindowBounds.IsEmpty)
                rect = FloatWindowBounds;
            else if (DockTo is DockPanel)
                rect = PanelArea((DockPanel)DockTo);
            else if (DockTo is DockPane)
                rect = PaneArea((DockPane)DockTo);

            if (rect.IsEmpty)
            {
                m_dragForm.Hide();
                return;
            }
            m_dragForm.Bounds = rect;
            if (!m_dragForm.Visible)
                m_dragForm.Show(false);
        }

        protected override void OnClose()
        {
            m_dragForm.Close();
        }

        /// <summary>
        /// The edge of the panel (or of its document area) as wide as that edge's dock window.
        /// </summary>
        private Rectangle PanelArea(DockPanel panel)
        {
            Rectangle rect = panel.RectangleToScreen(FlagFullEdge ? panel.DockArea : panel.DocumentWindowBounds);
            switch (Dock)
            {
                case DockStyle.Top:
                    return new Rectangle(rect.X, rect.Y, rect.Width, panel.GetDockWindowSize(DockState.DockTop));
                case DockStyle.Bottom:
                    int nHeight = panel.GetDockWindowSize(DockState.DockBottom);
                    return new Rectangle(rect.X, rect.Bottom - nHeight, rect.Width, nHeight);
                case DockStyle.Left:
                    return new Rectangle(rect.X, rect.Y, panel.GetDockWindowSize(DockState.DockLeft), rect.Height);
                case DockStyle.Right:
                    int nWidth = panel.GetDockWindowSize(DockState.DockRight);
                    return new Rectangle(rect.Right - nWidth, rect.Y, nWidth, rect.Height);
                case DockStyle.Fill:
                    return panel.RectangleToScreen(panel.DocumentWindowBounds);
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// The pane itself for Fill, else its half on the side of Dock.
        /// </summary>
        private Rectangle PaneArea(DockPane pane)
        {
            Rectangle rect = pane.RectangleToScreen(pane.DisplayingRectangle);
            switch (Dock)
            {
                case DockStyle.Top:
                    return new Rectangle(rect.X, rect.Y, rect.Width, rect.Height / 2);
                case DockStyle.Bottom:
                    return new Rectangle(rect.X, rect.Y + rect.Height / 2, rect.Width, rect.Height - rect.Height / 2);
                case DockStyle.Left:
                    return new Rectangle(rect.X, rect.Y, rect.Width / 2, rect.Height);
                case DockStyle.Right:
                    return new Rectangle(rect.X + rect.Width / 2, rect.Y, rect.Width - rect.Width / 2, rect.Height);
                case DockStyle.Fill:
                    return rect;
            }
            return Rectangle.Empty;
        }
    }

    /// <summary>
    /// A drop target at an edge of the panel: a square with a bar on that edge, highlighted while
    /// the mouse is on it.
    /// </summary>
    internal class PlainPanelIndicator : Control, DockPanel.IPanelIndicator
    {
        private DockStyle m_style;
        private DockStyle m_status = DockStyle.None;

        public PlainPanelIndicator(DockStyle style)
        {
            m_style = style;
            this.Size = new Size(32, 32);
            this.Visible = false;
        }

        public DockStyle Status
        {
            get { return m_status; }
            set { m_status = value; Invalidate(); }
        }

        public DockStyle HitTest(Point pt)
        {
            return Visible && ClientRectangle.Contains(PointToClient(pt)) ? m_style : DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintTarget(e.Graphics, ClientRectangle, m_style, m_status == m_style);
        }

        /// <summary>
        /// A target square: a frame with a filled bar on the docking side (all filled for Fill).
        /// </summary>
        internal static void PaintTarget(Graphics g, Rectangle rect, DockStyle style, bool bHot)
        {
            g.FillRectangle(bHot ? SystemBrushes.Highlight : SystemBrushes.Window, rect);
            g.DrawRectangle(SystemPens.ControlDarkDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            Rectangle bar = Rectangle.Inflate(rect, -6, -6);
            switch (style)
            {
                case DockStyle.Left: bar.Width /= 3; break;
                case DockStyle.Right: bar.X += bar.Width * 2 / 3; bar.Width /= 3; break;
                case DockStyle.Top: bar.Height /= 3; break;
                case DockStyle.Bottom: bar.Y += bar.Height * 2 / 3; bar.Height /= 3; break;
            }
            g.FillRectangle(SystemBrushes.ActiveCaption, bar);
        }
    }

    /// <summary>
    /// The drop targets in a pane: left, right, top, bottom and, in the middle, fill (as a tab).
    /// </summary>
    internal class PlainPaneIndicator : Control, DockPanel.IPaneIndicator
    {
        private const int Cell = 32;
        private DockStyle m_status = DockStyle.None;
        private GraphicsPath m_path = new GraphicsPath();

        public PlainPaneIndicator()
        {
            this.Size = new Size(3 * Cell, 3 * Cell);
            this.Visible = false;
            foreach (DockStyle style in new DockStyle[] { DockStyle.Left, DockStyle.Right, DockStyle.Top, DockStyle.Bottom, DockStyle.Fill })
                m_path.AddRectangle(CellOf(style));
            this.Region = new Region(m_path);
        }

        private static Rectangle CellOf(DockStyle style)
        {
            switch (style)
            {
                case DockStyle.Left: return new Rectangle(0, Cell, Cell, Cell);
                case DockStyle.Right: return new Rectangle(2 * Cell, Cell, Cell, Cell);
                case DockStyle.Top: return new Rectangle(Cell, 0, Cell, Cell);
                case DockStyle.Bottom: return new Rectangle(Cell, 2 * Cell, Cell, Cell);
            }
            return new Rectangle(Cell, Cell, Cell, Cell);
        }

        public DockStyle Status
        {
            get { return m_status; }
            set { m_status = value; Invalidate(); }
        }

        public GraphicsPath DisplayingGraphicsPath
        {
            get { return m_path; }
        }

        public DockStyle HitTest(Point pt)
        {
            if (!Visible)
                return DockStyle.None;
            Point point = PointToClient(pt);
            foreach (DockStyle style in new DockStyle[] { DockStyle.Left, DockStyle.Right, DockStyle.Top, DockStyle.Bottom, DockStyle.Fill })
            {
                if (CellOf(style).Contains(point))
                    return style;
            }
            return DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (DockStyle style in new DockStyle[] { DockStyle.Left, DockStyle.Right, DockStyle.Top, DockStyle.Bottom, DockStyle.Fill })
                PlainPanelIndicator.PaintTarget(e.Graphics, CellOf(style), style, m_status == style);
        }
    }
}
