/*
 * Builds a Room from two clicked opposite corners and the room type chosen in the static hint
 * panel. It reuses the base class's two-click flow but previews a rectangle instead of a line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using Cad;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class AddRoomHandler : AddTwoPointsDataHandler
    {
        public override Data.DocumentData CreateData(int story, Geometry.PointF2D a, Geometry.PointF2D b)
        {
            // The type is read at the second click, so changing the panel between clicks affects
            // the room.
            RoomType type = hint.RoomType;
            PointF2D[] points = new PointF2D[2] { a, b };
            return new Room(story, points, type);
        }

        public override void Draw(Graphics g, CadView view)
        {
            if (HasPrevPoint)
            {
                Pen pen = new Pen(Color.LightGreen, 3);
                Point p = view.RealToClient(PrevPoint);
                Point cp = view.RealToClient(view.CursorPosition);
                // Normalises the corners so dragging in any direction gives a non-negative size.
                // For example, (50,40) and (10,70) give x=10, y=40, w=40, h=30.
                int x = System.Math.Min(p.X, cp.X);
                int y = System.Math.Min(p.Y, cp.Y);
                int w = System.Math.Abs(p.X - cp.X);
                int h = System.Math.Abs(p.Y - cp.Y);
                g.DrawRectangle(pen, x, y, w, h);
            }
        }

        static HintRoomPanel hint = new HintRoomPanel();
        public override Control HintPanel
        {
            get
            {
                return hint;
            }
        }
    }
}
