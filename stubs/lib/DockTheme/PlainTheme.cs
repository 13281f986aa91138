// Stand-in for a DockPanelSuite theme (the theme packages of DockPanelSuite 3.1.1 are not served,
// and a DockPanel without a theme cannot show content): a plain theme in system colours whose
// factories let DockContent windows dock, tab, float and auto-hide. The main window sets it:
//     dockPanel.Theme = new StandIn.Docking.PlainTheme();
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace StandIn.Docking
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme()
        {
            this.Measures.SplitterSize = 4;
            this.Extender.DockPaneStripFactory = new Factory();
            this.Extender.DockPaneCaptionFactory = new Factory();
            this.Extender.AutoHideStripFactory = new Factory();
            this.Extender.AutoHideWindowFactory = new Factory();
            this.Extender.DockWindowFactory = new Factory();
            this.Extender.WindowSplitterControlFactory = new Factory();
            this.Extender.DockPaneSplitterControlFactory = new Factory();
            this.Extender.DockOutlineFactory = new Factory();
            this.Extender.DockIndicatorFactory = new Factory();
            this.Extender.PaneIndicatorFactory = new Factory();
            this.Extender.PanelIndicatorFactory = new Factory();
        }

        /// <summary>
        /// Makes the parts of the theme for DockPanelSuite.
        /// </summary>
        private class Factory : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IWindowSplitterControlFactory,
            DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IDockOutlineFactory,
            DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new PlainPaneStrip(pane);
            }

            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
            {
                return new PlainPaneCaption(pane);
            }

            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                return new PlainAutoHideStrip(panel);
            }

            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel)
            {
                return new PlainAutoHideWindow(panel);
            }

            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState)
            {
                return new PlainDockWindow(dockPanel, dockState);
            }

            public SplitterBase CreateSplitterControl(ISplitterHost host)
            {
                return new PlainWindowSplitter(host);
            }

            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane)
            {
                // Unlike the other parts, the splitter between panes is the library's own base
                // class, not a Plain subclass.
                return new DockPane.SplitterControlBase(pane);
            }

            public DockOutlineBase CreateDockOutline()
            {
                return new PlainDockOutline();
            }

            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler)
            {
                return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            }

            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme)
            {
                return new PlainPaneIndicator();
            }

            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme)
            {
                return new PlainPanelIndicator(style);
            }
        }
    }
}
