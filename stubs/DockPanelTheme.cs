// Stand-in for the DockPanelSuite theme packages (ThemeVS2015 and the like), which are not served for 3.1.1.
// DockPanel 3.1.1 refuses DockContent.Show unless its Theme is a ThemeBase subclass set by the program;
// this plain theme copies the factories, skin, palette and services of the panel's built-in initial theme.
using WeifenLuo.WinFormsUI.Docking;

namespace Stubs
{
    public class PlainDockTheme : ThemeBase
    {
        public PlainDockTheme(DockPanel dockPanel)
        {
            ThemeBase initial = dockPanel.Theme;
            DockPanelExtender from = initial.Extender;
            Extender.AutoHideStripFactory = from.AutoHideStripFactory;
            Extender.AutoHideWindowFactory = from.AutoHideWindowFactory;
            Extender.WindowSplitterControlFactory = from.WindowSplitterControlFactory;
            Extender.DockWindowFactory = from.DockWindowFactory;
            Extender.DockPaneSplitterControlFactory = from.DockPaneSplitterControlFactory;
            Extender.DockPaneCaptionFactory = from.DockPaneCaptionFactory;
            Extender.DockPaneStripFactory = from.DockPaneStripFactory;
            Extender.DockIndicatorFactory = from.DockIndicatorFactory;
            Extender.DockOutlineFactory = from.DockOutlineFactory;
            Extender.PaneIndicatorFactory = from.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = from.PanelIndicatorFactory;
            Skin = initial.Skin;
            ColorPalette = initial.ColorPalette;
            ImageService = initial.ImageService;
            PaintingService = initial.PaintingService;
        }
    }
}
