/*
 * Turns a drawn segment into one InternalWall glyph with a Japanese name. Placement is never
 * restricted and no alert is shown. The hint and info panels are static and are rebuilt on access
 * when missing or disposed, so all instances share one panel of each kind.
 */
using RaltaTra.pre.LorbeVex.Data;
using Cad;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class InternalWallTool : SegmentGlyphTool
    {
        public override Glyph[] MakeGlyph()
        {
            // The name is set after construction, and the wall is returned as a one-element array.
            Glyph[] g = { new InternalWall(new PointF2D(_start, 1.0), new PointF2D(_end, 1.0)) };
            g[0].Name = "間仕切り";
            return g;
        }
        
        public override bool IsPlaceable(Geometry.Point2D p, CadDocument document)
        {
            return true;
        }

        public override bool IsPlaceable(Glyph g, CadDocument document)
        {
            return true;
        }

        public override void ShowAlert()
        {
        }

        private static HintInternalWallPanel _hintPanel = new HintInternalWallPanel();
        public override System.Windows.Forms.Control HintPanel
        {
            get
            {
                // A disposed control cannot be shown again, so a fresh panel replaces it.
                if (_hintPanel == null || _hintPanel.IsDisposed)
                {
                    _hintPanel = new HintInternalWallPanel();
                }
                return _hintPanel;
            }
        }

        public override Glyph Dummy
        {
            get
            {
                // Builds a new, unnamed wall from the current segment on each access.
                return new InternalWall(new PointF2D(_start, 1.0), new PointF2D(_end, 1.0));
            }
        }

        private static System.Windows.Forms.Panel _infoPanel = new System.Windows.Forms.Panel();
        public static System.Windows.Forms.Control InfoPanel
        {
            get
            {
                if (_infoPanel == null || _infoPanel.IsDisposed)
                {
                    _infoPanel = new System.Windows.Forms.Panel();
                }
                return _infoPanel;
            }
        }

    }
}
