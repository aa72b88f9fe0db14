/*
 * Places a fixed-size furniture box at the cursor with one click, and draws a gray outline of the
 * same box as a preview. The size, height and weight come from the hint panel, and snapping is off
 * while the tool is active.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class AddFurnitureHandler : CadMouseHandler
    {
        private HintFurniturePanel hint = new HintFurniturePanel();

        #region CadMouseHandler メンバ

        public override void OnBegin(CadView view)
        {
            view.IsSnapping = false;
        }
        public override void OnEnd(CadView view)
        {
            view.IsSnapping = true;
        }

        public override void OnClick(System.Drawing.Point p, CadView view)
        {
            var a = view.CursorPosition;
            // The cursor is one corner and the opposite corner is offset by the panel's X and Y
            // widths. For example, a cursor at (1000, 2000) with widths 900 and 450 gives a second
            // corner at (1900, 2450).
            var b = a + new PointF2D(hint.WidthX, hint.WidthY);

            var furniture = new Furniture(view.ShownStory, a, b, hint.Height, hint.Weight);

            Document.Instance.Add(furniture);
        }

        public override void Draw(Graphics g, CadView view)
        {
            var a = view.RealToClient(view.CursorPosition);
            var b = view.RealToClient(view.CursorPosition + new PointF2D(hint.WidthX, hint.WidthY));

            // Min and Abs normalise the corners, so the rectangle gets a non-negative width and
            // height however the client mapping orders them.
            var x = Math.Min(a.X, b.X);
            var y = Math.Min(a.Y, b.Y);
            var w = Math.Abs(a.X - b.X);
            var h = Math.Abs(a.Y - b.Y);

            g.DrawRectangle(new Pen(Color.Gray), x, y, w, h);
        }

        public override Control HintPanel
        {
            get
            {
                return hint;
            }
        }

        #endregion
    }
}
