// Stand-in for DockPanelSuite's VS2015 light theme, which is not served: a plain theme that draws
// the document tabs and the pane captions itself, so panes can be shown, tabbed, docked beside
// one another, activated and closed.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2015LightTheme : ThemeBase
    {
        private static readonly Color Accent = Color.FromArgb(0, 122, 204);
        private static readonly Color Inactive = Color.FromArgb(204, 206, 219);

        public VS2015LightTheme()
        {
            Skin = new DockPanelSkin();
            Extender.DockPaneStripFactory = new Factory();
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = new Factory();
            Extender.DockWindowFactory = new Factory();
            Extender.DockPaneSplitterControlFactory = new Factory();
            Extender.WindowSplitterControlFactory = new Factory();
            // Drag docking is not offered (Mono turns end-user docking off), so these stay empty.
            Extender.DockIndicatorFactory = new Factory();
            Extender.DockOutlineFactory = new Factory();
            Extender.PaneIndicatorFactory = new Factory();
            Extender.PanelIndicatorFactory = new Factory();
        }

        /// <summary>
        /// Draws the close glyph in the given box.
        /// </summary>
        private static void DrawClose(Graphics g, Rectangle box, Color color)
        {
            using (var pen = new Pen(color, 1.6f))
            {
                g.DrawLine(pen, box.Left + 4, box.Top + 4, box.Right - 4, box.Bottom - 4);
                g.DrawLine(pen, box.Right - 4, box.Top + 4, box.Left + 4, box.Bottom - 4);
            }
        }

        private class Factory : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockIndicatorFactory,
            DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new Strip(pane);
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new Caption(pane);
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new DockPanel.AutoHideWindowControl(panel);
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new Window(dockPanel, dockState);
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new Splitter();
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => null;
            public DockOutlineBase CreateDockOutline() => null;
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => null;
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => null;
        }

        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState)
            {
            }
        }

        private class Splitter : SplitterBase
        {
            protected override int SplitterSize => 4;
        }

        /// <summary>
        /// The auto-hide strip starts hidden, so it never covers the docked panes.
        /// </summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel)
            {
                Visible = false;
            }

            /// <summary>
            /// No tab bounds, hit or height are reported, so auto-hidden content gets no edge tab,
            /// unlike in the real theme's strip.
            /// </summary>
            protected override Rectangle GetTabBounds(Tab tab) => Rectangle.Empty;
            protected override IDockContent HitTest(Point point) => null;
            protected override int MeasureHeight() => 0;
        }

        /// <summary>
        /// The tab row of a pane: one tab per content, the active one highlighted with its close
        /// glyph.
        /// </summary>
        private class Strip : DockPaneStripBase
        {
            private const int TabHeight = 24;
            private Rectangle _closeBox;

            public Strip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                         ControlStyles.OptimizedDoubleBuffer, true);
                Font = SystemFonts.MenuFont;
            }

            protected override int MeasureHeight() => TabHeight;

            /// <summary>
            /// Tabs are never scrolled into view and no overflow list is drawn, so tabs past the
            /// strip's width stay out of reach, unlike in the real theme.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                LayoutTabs();
                return tab.Rectangle ?? Rectangle.Empty;
            }

            public override GraphicsPath GetOutline(int index)
            {
                var path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                return path;
            }

            protected override int HitTest(Point point)
            {
                LayoutTabs();
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Tabs[i].Rectangle?.Contains(point) == true)
                    {
                        return i;
                    }
                }
                return -1;
            }

            private void LayoutTabs()
            {
                int x = 0;
                _closeBox = Rectangle.Empty;
                foreach (Tab tab in Tabs)
                {
                    var handler = tab.Content.DockHandler;
                    bool closable = tab.Content == DockPane.ActiveContent && handler.CloseButtonVisible;
                    int width = TextRenderer.MeasureText(handler.TabText ?? "", Font).Width + 16 + (closable ? 18 : 0);
                    tab.Rectangle = new Rectangle(x, 0, width, TabHeight);
                    if (closable)
                    {
                        _closeBox = new Rectangle(x + width - 20, 4, 16, 16);
                    }
                    x += width + 1;
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                LayoutTabs();
                var g = e.Graphics;
                g.Clear(Color.FromArgb(238, 238, 242));
                bool activePane = DockPane.IsActivated || DockPane.IsActiveDocumentPane;
                foreach (Tab tab in Tabs)
                {
                    var rect = tab.Rectangle.Value;
                    bool active = tab.Content == DockPane.ActiveContent;
                    var back = active ? (activePane ? Accent : Inactive) : Color.FromArgb(238, 238, 242);
                    var fore = active && activePane ? Color.White : Color.Black;
                    using (var brush = new SolidBrush(back))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    TextRenderer.DrawText(g, tab.Content.DockHandler.TabText, Font, new Rectangle(rect.X + 8, rect.Y, rect.Width - 8, rect.Height),
                        fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    if (active && !_closeBox.IsEmpty)
                    {
                        DrawClose(g, _closeBox, fore);
                    }
                }
                using (var brush = new SolidBrush(activePane ? Accent : Inactive))
                {
                    g.FillRectangle(brush, 0, TabHeight - 2, Width, 2);
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (e.Button == MouseButtons.Left && _closeBox.Contains(e.Location))
                {
                    DockPane.CloseActiveContent();
                }
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }
        }

        /// <summary>
        /// The caption of a docked tool pane: its text and a close glyph.
        /// </summary>
        private class Caption : DockPaneCaptionBase
        {
            private const int CaptionHeight = 22;

            public Caption(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                         ControlStyles.OptimizedDoubleBuffer, true);
                Font = SystemFonts.MenuFont;
            }

            /// <summary>
            /// Only a close glyph is offered, while the real theme's caption also carries auto-hide
            /// and options buttons.
            /// </summary>
            private Rectangle CloseBox => new Rectangle(Width - 20, 3, 16, 16);

            protected override int MeasureHeight() => CaptionHeight;

            protected override void OnPaint(PaintEventArgs e)
            {
                var back = DockPane.IsActivated ? Accent : Inactive;
                var fore = DockPane.IsActivated ? Color.White : Color.Black;
                e.Graphics.Clear(back);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(6, 0, Width - 30, Height), fore,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                if (DockPane.ActiveContent?.DockHandler.CloseButtonVisible == true)
                {
                    DrawClose(e.Graphics, CloseBox, fore);
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (e.Button == MouseButtons.Left && CloseBox.Contains(e.Location) &&
                    DockPane.ActiveContent?.DockHandler.CloseButtonVisible == true)
                {
                    DockPane.CloseActiveContent();
                }
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }
        }
    }
}
