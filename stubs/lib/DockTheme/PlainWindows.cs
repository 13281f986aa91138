// Stand-in parts of a DockPanelSuite theme (see PlainTheme): the dock windows along the panel's
// edges, their splitters, and the window that slides out for auto-hidden content.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace StandIn.Docking
{
    internal class PlainDockWindow : DockWindow
    {
        public PlainDockWindow(DockPanel dockPanel, DockState dockState)
            : base(dockPanel, dockState)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The document area gets a border.
            if (DockState == DockState.Document)
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            base.OnPaint(e);
        }
    }

    /// <summary>
    /// The splitter between a dock window (or the auto-hide window) and the rest of the panel;
    /// dragging it resizes the window.
    /// </summary>
    internal class PlainWindowSplitter : SplitterBase
    {
        private ISplitterHost m_host;

        public PlainWindowSplitter(ISplitterHost host)
        {
            m_host = host;
        }

        protected override int SplitterSize
        {
            get { return m_host.DockPanel.Theme.Measures.SplitterSize; }
        }

        protected override void StartDrag()
        {
            m_host.DockPanel.BeginDrag(m_host, ((Control)m_host).RectangleToScreen(Bounds));
        }
    }

    /// <summary>
    /// Shows the active auto-hidden pane, with the splitter on the side that faces the panel.
    /// </summary>
    internal class PlainAutoHideWindow : DockPanel.AutoHideWindowControl
    {
        public PlainAutoHideWindow(DockPanel dockPanel)
            : base(dockPanel)
        {
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            switch (DockState)
            {
                case DockState.DockLeftAutoHide: m_splitter.Dock = DockStyle.Right; break;
                case DockState.DockRightAutoHide: m_splitter.Dock = DockStyle.Left; break;
                case DockState.DockTopAutoHide: m_splitter.Dock = DockStyle.Bottom; break;
                case DockState.DockBottomAutoHide: m_splitter.Dock = DockStyle.Top; break;
            }
            Rectangle rect = DisplayingRectangle;
            foreach (Control control in Controls)
            {
                DockPane pane = control as DockPane;
                if (pane != null)
                    pane.Bounds = pane == ActivePane ? rect : new Rectangle(-rect.Width, rect.Y, rect.Width, rect.Height);
            }
            base.OnLayout(levent);
        }
    }
}
