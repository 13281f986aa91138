// Stand-in parts of a DockPanelSuite theme (see PlainTheme): the tab strip of a pane, the caption
// of a tool window pane (with its auto-hide and close buttons) and the strip of tabs of the
// auto-hidden windows along the panel's edges.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace StandIn.Docking
{
    /// <summary>
    /// One tab per content in a row, shrunk to fit the width; documents show the row always,
    /// tool windows only for two or more contents.
    /// </summary>
    internal class PlainPaneStrip : DockPaneStripBase
    {
        private const TextFormatFlags TabTextFormat = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;

        public PlainPaneStrip(DockPane pane)
            : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        protected override int MeasureHeight()
        {
            if (Appearance == DockPane.AppearanceStyle.ToolWindow && (Tabs.Count <= 1 || DockPane.IsAutoHide))
                return 0;
            return Font.Height + 8;
        }

        private void LayoutTabs()
        {
            int[] widths = new int[Tabs.Count];
            int nTotal = 0;
            for (int i = 0; i < Tabs.Count; i++)
            {
                widths[i] = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText, Font).Width + 16;
                nTotal += widths[i];
            }
            int nAvailable = ClientSize.Width - 4;
            int x = 2;
            for (int i = 0; i < Tabs.Count; i++)
            {
                // DockPanelSuite's own document strips move the tabs that do not fit into an
                // overflow list; here every tab stays in the row and all are shrunk by the same
                // ratio instead. For example, tabs measuring 100 and 60 in 120 free pixels become
                // 100*120/160 = 75 and 60*120/160 = 45 wide.
                int nWidth = nTotal > nAvailable ? widths[i] * nAvailable / nTotal : widths[i];
                int y = Appearance == DockPane.AppearanceStyle.Document ? 2 : 0;
                Tabs[i].Rectangle = new Rectangle(x, y, nWidth, ClientSize.Height - 2);
                x += nWidth;
            }
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            LayoutTabs();
            return tab.Rectangle.Value;
        }

        protected override int HitTest(Point point)
        {
            LayoutTabs();
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].Rectangle.Value.Contains(point))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The pane's area and the tab, on the screen.
        /// </summary>
        public override GraphicsPath GetOutline(int index)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(DockPane.RectangleToScreen(DockPane.DisplayingRectangle));
            path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
            return path;
        }

        /// <summary>
        /// Every tab fits in the row, so showing the content's tab is repainting the row.
        /// </summary>
        protected override void EnsureTabVisible(IDockContent content)
        {
            Invalidate();
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
            LayoutTabs();
            foreach (Tab tab in Tabs)
            {
                Rectangle rect = tab.Rectangle.Value;
                e.Graphics.FillRectangle(tab.Content == DockPane.ActiveContent ? SystemBrushes.Window : SystemBrushes.ControlLight, rect);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, rect, SystemColors.ControlText, TabTextFormat);
            }
        }
    }

    /// <summary>
    /// The title bar of a tool window pane, in the active or inactive caption colours, with a
    /// button that auto-hides the pane (or docks it again) and one that closes its content.
    /// </summary>
    internal class PlainPaneCaption : DockPaneCaptionBase
    {
        public PlainPaneCaption(DockPane pane)
            : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        protected override int MeasureHeight()
        {
            return Font.Height + 6;
        }

        private static DockState ToggleAutoHide(DockState state)
        {
            switch (state)
            {
                case DockState.DockLeft: return DockState.DockLeftAutoHide;
                case DockState.DockRight: return DockState.DockRightAutoHide;
                case DockState.DockTop: return DockState.DockTopAutoHide;
                case DockState.DockBottom: return DockState.DockBottomAutoHide;
                case DockState.DockLeftAutoHide: return DockState.DockLeft;
                case DockState.DockRightAutoHide: return DockState.DockRight;
                case DockState.DockTopAutoHide: return DockState.DockTop;
                case DockState.DockBottomAutoHide: return DockState.DockBottom;
            }
            return state;
        }

        /// <summary>
        /// The caption has only two buttons, close and auto-hide, placed from the right edge one
        /// caption height apart; DockPanelSuite's own captions also have an options button, which
        /// this one lacks.
        /// </summary>
        private Rectangle CloseButton
        {
            get { return new Rectangle(Width - Height, 2, Height - 4, Height - 4); }
        }

        private Rectangle AutoHideButton
        {
            get { return new Rectangle(Width - 2 * Height, 2, Height - 4, Height - 4); }
        }

        private bool HasCloseButton
        {
            get { return DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButtonVisible; }
        }

        private bool HasAutoHideButton
        {
            get { return ToggleAutoHide(DockPane.DockState) != DockPane.DockState; }
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            bool bActive = DockPane.IsActivated;
            Color text = bActive ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
            e.Graphics.Clear(bActive ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
            Rectangle rect = new Rectangle(4, 0, AutoHideButton.Left - 4, Height);
            TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, rect, text,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            using (Pen pen = new Pen(text, 2))
            {
                if (HasCloseButton)
                {
                    Rectangle x = Rectangle.Inflate(CloseButton, -3, -3);
                    e.Graphics.DrawLine(pen, x.Left, x.Top, x.Right, x.Bottom);
                    e.Graphics.DrawLine(pen, x.Left, x.Bottom, x.Right, x.Top);
                }
                if (HasAutoHideButton)
                {
                    // A pin: upright while the pane is docked, lying down while it is auto-hidden.
                    Rectangle pin = Rectangle.Inflate(AutoHideButton, -3, -3);
                    Point center = new Point(pin.Left + pin.Width / 2, pin.Top + pin.Height / 2);
                    if (DockPane.IsAutoHide)
                    {
                        e.Graphics.DrawLine(pen, pin.Left, center.Y, pin.Right - 3, center.Y);
                        e.Graphics.DrawLine(pen, pin.Right - 3, pin.Top, pin.Right - 3, pin.Bottom);
                    }
                    else
                    {
                        e.Graphics.DrawLine(pen, center.X, pin.Top, center.X, pin.Bottom - 3);
                        e.Graphics.DrawLine(pen, pin.Left, pin.Bottom - 3, pin.Right, pin.Bottom - 3);
                    }
                }
            }
        }

        /// <summary>
        /// A press on a button acts on it; elsewhere it starts dragging the pane.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && HasCloseButton && CloseButton.Contains(e.Location))
                DockPane.CloseActiveContent();
            else if (e.Button == MouseButtons.Left && HasAutoHideButton && AutoHideButton.Contains(e.Location))
                DockPane.SetDockState(ToggleAutoHide(DockPane.DockState));
            else
                base.OnMouseDown(e);
        }
    }

    /// <summary>
    /// The tabs of the auto-hidden contents along each edge (written downwards on the left and
    /// right edges); pointing at one slides its window out.
    /// </summary>
    internal class PlainAutoHideStrip : AutoHideStripBase
    {
        private static readonly DockState[] States = new DockState[] {
            DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };

        public PlainAutoHideStrip(DockPanel panel)
            : base(panel)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        protected override int MeasureHeight()
        {
            return Font.Height + 8;
        }

        private static bool IsVertical(DockState state)
        {
            return state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
        }

        private List<KeyValuePair<Tab, Rectangle>> LayoutTabs()
        {
            List<KeyValuePair<Tab, Rectangle>> tabs = new List<KeyValuePair<Tab, Rectangle>>();
            foreach (DockState state in States)
            {
                Rectangle strip = GetTabStripRectangle(state);
                int nPosition = IsVertical(state) ? strip.Y : strip.X;
                foreach (Pane pane in GetPanes(state))
                {
                    foreach (Tab tab in pane.AutoHideTabs)
                    {
                        int nLength = TextRenderer.MeasureText(tab.Content.DockHandler.TabText, Font).Width + 16;
                        Rectangle rect = IsVertical(state) ? new Rectangle(strip.X, nPosition, strip.Width, nLength)
                            : new Rectangle(nPosition, strip.Y, nLength, strip.Height);
                        tabs.Add(new KeyValuePair<Tab, Rectangle>(tab, rect));
                        nPosition += nLength;
                    }
                    nPosition += 8;
                }
            }
            return tabs;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            foreach (KeyValuePair<Tab, Rectangle> pair in LayoutTabs())
            {
                if (pair.Key.Content == tab.Content)
                    return pair.Value;
            }
            return Rectangle.Empty;
        }

        protected override IDockContent HitTest(Point point)
        {
            foreach (KeyValuePair<Tab, Rectangle> pair in LayoutTabs())
            {
                if (pair.Value.Contains(point))
                    return pair.Key.Content;
            }
            return null;
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        /// <summary>
        /// The panel gives the strip its whole area and shapes it to the edges with a region, which
        /// Mono does not cut out of the window; kept behind the dock windows (also those the panel
        /// adds later), the strip shows only along the edges, which the dock windows leave free.
        /// </summary>
        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                Parent.Layout += delegate { KeepBehind(); };
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            KeepBehind();
        }

        private void KeepBehind()
        {
            if (Parent != null && Parent.Controls.GetChildIndex(this) != Parent.Controls.Count - 1)
                SendToBack();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(DockPanel.DockBackColor);
            foreach (DockState state in States)
            {
                if (GetPanes(state).Count > 0)
                    e.Graphics.FillRectangle(SystemBrushes.ControlLight, GetTabStripRectangle(state));
            }
            const TextFormatFlags format = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine;
            foreach (KeyValuePair<Tab, Rectangle> pair in LayoutTabs())
            {
                Rectangle rect = pair.Value;
                e.Graphics.FillRectangle(SystemBrushes.Control, rect);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                string strText = pair.Key.Content.DockHandler.TabText;
                if (rect.Height > rect.Width)
                {
                    // Written downwards: the text is drawn across a bitmap that is then turned.
                    using (Bitmap bitmap = new Bitmap(rect.Height, rect.Width))
                    {
                        using (Graphics g = Graphics.FromImage(bitmap))
                        {
                            g.Clear(SystemColors.Control);
                            TextRenderer.DrawText(g, strText, Font, new Rectangle(0, 0, rect.Height, rect.Width), SystemColors.ControlText, format);
                        }
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        e.Graphics.DrawImage(bitmap, rect.X, rect.Y);
                    }
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }
                else
                    TextRenderer.DrawText(e.Graphics, strText, Font, rect, SystemColors.ControlText, format);
            }
        }
    }
}
