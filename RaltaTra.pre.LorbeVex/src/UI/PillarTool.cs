/*
 * Places single pillars at a point and previews a translucent gray square at the cursor. Placement
 * is checked through the DocumentManager. The hint and info panels are static, shared, and rebuilt
 * once disposed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class PillarTool : Cad.PointGlyphTool
    {
        private static HintPillarPanel _hintPanel = new HintPillarPanel();
        private static PillarInfoPanel _infoPanel = new PillarInfoPanel();

        //続けて書くのを防止する
        public override void DrawRubberBand(Graphics g, Point p1, Point p2)
        {
        }

        //続けて書くのを防止する
        public override void DrawProcess(Graphics g, float scale, int ox, int oy)
        {
        }

        /// <summary>
        /// The square is 250 units wide, scaled to the screen and centred on the cursor; at scale
        /// 0.1, for example, it is 25 pixels. Its alpha is 100 out of 255.
        /// </summary>
        public override void DrawPreview(Graphics g, double scale, int ox, int oy, int cx, int cy, Geometry.Point2D cp)
        {
            var center = cp.pointF(scale, ox, oy);
            var width = (float)(scale * 250);

            var rect = new RectangleF(center.X - width / 2, center.Y - width / 2, width, width);

            Brush brush = new SolidBrush(Color.FromArgb(100, Color.Gray));

            g.FillRectangle(brush, rect);
        }

        public override Cad.Glyph[] MakeGlyph()
        {
            var a = new[] { new Data.Pillar(new Geometry.PointF2D(this._point, 1)) };
            a[0].Name = "柱";
            // Pillars always get deterioration grade 2, while the brace and wall tools take
            // DocumentManager's default.
            a[0].DeteriorationGrade = 2;
            return a;
        }

        public override bool IsPlaceable(Geometry.Point2D p, Cad.CadDocument document)
        {
            return (document as  DocumentManager).IsPillarPlaceable(p);
        }

        public override bool IsPlaceable(Cad.Glyph g, Cad.CadDocument document)
        {
            var pil = g as Data.Pillar;
            // This reuses the point check at the pillar's position, so a glyph passes exactly when
            // its point would.
            return IsPlaceable(new Geometry.Point2D(pil.Point), document);
        }

        public override Control HintPanel
        {
            get
            {
                if (_hintPanel == null || _hintPanel.IsDisposed)
                    _hintPanel = new HintPillarPanel();
                return _hintPanel;
            }
        }

        public static PillarInfoPanel InfoPanel
        {
            get
            {
                if (_infoPanel == null || _infoPanel.IsDisposed)
                    _infoPanel = new PillarInfoPanel();
                return _infoPanel;
            }
        }
    }
}
