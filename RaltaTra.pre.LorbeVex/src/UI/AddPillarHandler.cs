/*
 * Each click adds a Pillar at the cursor on the shown story. Draw previews it as a gray square
 * centred on the cursor.
 */
using System.Drawing;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using Cad;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class AddPillarHandler : CadMouseHandler
    {
        public override void OnClick(Point p, CadView view)
        {
            Pillar pillar = new Pillar(view.ShownStory, view.CursorPosition);
            Document.Instance.Add(pillar);
        }

        public override void Draw(Graphics g, CadView view)
        {
            Point p = view.RealToClient(view.CursorPosition);
            // The side is 250 in real units, converted so the preview scales with the zoom.
            float l = view.RealToClientLength(250);
            RectangleF r = new RectangleF(p.X - l / 2, p.Y - l / 2, l, l);
            Brush b = new SolidBrush(Color.Gray);
            g.FillRectangle(b, r);
        }

        static HintPillarPanel hint = new HintPillarPanel();
        public override Control HintPanel
        {
            get
            {
                return hint;
            }
        }
    }
}
