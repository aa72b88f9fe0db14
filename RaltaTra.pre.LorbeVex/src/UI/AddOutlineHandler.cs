/*
 * Collects clicked points into a polyline whose segments are all horizontal or vertical. When the
 * user clicks back on the first point after more than three points, it adds an Outline for the
 * shown story to the document and starts over. Each click and the live preview pass the cursor
 * through MakeValidPoint, which snaps it to line up with the last point. The points list is the
 * only state, and OnClick and Draw both use it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using Cad;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class AddOutlineHandler : CadMouseHandler
    {
        List<PointF2D> points = new List<PointF2D>();
        public override void OnClick(Point p, CadView view)
        {
            PointF2D cp = MakeValidPoint(view.CursorPosition);
            // Closing needs four or more collected points and an exact match with the first point.
            // With only three points, a click on the start point falls through to the duplicate
            // check below and is ignored.
            if (points.Count > 3 && points[0] == cp)
            {
                Outline outline = new Outline(view.ShownStory, points);
                Data.Document.Instance.Add(outline);
                points.Clear();
            }
            else if(!points.Contains(cp))
            {
                points.Add(cp);
            }
        }

        /// <summary>
        /// Keeps whichever of the two candidates is nearer to the cursor. For example, with last
        /// point (0,0) and cursor (10,3), "vertical" is (10,0) at distance 3 and "horizontal" is
        /// (0,3) at distance 10, so (10,0) is returned. On a tie the "horizontal" candidate wins.
        /// </summary>
        private PointF2D MakeValidPoint(PointF2D p)
        {
            if(points.Count==0)
            {
                return p;
            }
            PointF2D last = points[points.Count - 1];
            PointF2D vertical = new PointF2D( p.x , last.y );
            PointF2D horizontal = new PointF2D(last.x,p.y );
            if((p-vertical).Length<(p-horizontal).Length )
            {
                return vertical;
            }
            else
            {
                return horizontal;
            }
        }

        public override void Draw(Graphics g, CadView view)
        {
            // Draws the placed segments, then a rubber-band line from the last point to the
            // snapped cursor.
            Pen pen = new Pen(Color.Blue, 3);
            for (int i = 0; i < points.Count - 1; i++)
            {
                Point p0 = view.RealToClient(points[i]);
                Point p1 = view.RealToClient(points[i + 1]);
                g.DrawLine(pen, p0, p1);
            }
            if (points.Count > 0)
            {
                Point p = view.RealToClient(points[points.Count - 1]);
                Point cur = view.RealToClient(MakeValidPoint( view.CursorPosition));
                g.DrawLine(pen, p, cur);
            }
        }

        /// <summary>
        /// Static, so every AddOutlineHandler shows the same hint panel.
        /// </summary>
        static Control hint = new HintOutlinePanel();
        public override Control HintPanel
        {
            get
            {
                return hint;
            }
        }
    }
}
