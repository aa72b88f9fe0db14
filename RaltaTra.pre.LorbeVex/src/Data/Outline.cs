/*
 * The outline polygon of a story. It is written to an OUTLINE text record and parsed back from
 * one. It is drawn as a closed polyline, in the selection colour when selected and dotted when
 * UseDotLine is set. IsVisible and UseDotLine are static, so they act on every outline at once.
 * Hit testing goes through At, and Clone copies every point together with DataClass, Name and
 * Story.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 外周線。各階に一つ（Document.Add が置き換える）。
    /// Record: OUTLINE,n,x1,y1,...,xn,yn,DataClass, as the report reads it.
    /// </summary>
    [Serializable]
    public class Outline : PolygonData
    {
        /// <summary>
        /// A static switch that hides every outline in the scaled Draw; the CadView draw and the
        /// highlight ignore it.
        /// </summary>
        public static bool IsVisible = true;
        /// <summary>
        /// 下の階の外周線を点線で描くときに立てる
        /// </summary>
        public static bool UseDotLine = false;

        private static readonly Color lineColor = Color.FromArgb(0x20, 0x40, 0x80);

        public Outline(IEnumerable<PointF2D> points) : base(points)
        {
            name = "外周線";
        }

        public Outline(int story, IEnumerable<PointF2D> points) : base(story, points)
        {
            name = "外周線";
        }

        public override string ToString()
        {
            // DataClass comes after the points, where Parse reads it.
            return "OUTLINE," + PolygonData.PointsString(points) + "," + DataClass;
        }

        public static Outline Parse(string s, int story)
        {
            // ParsePoints starts at token 1 and reports through next the index just after the
            // points; DataClass is read from there.
            string[] toks = s.Split(',');
            int next;
            Outline outline = new Outline(story, PolygonData.ParsePoints(toks, 1, out next));
            outline.DataClass = (DataClasses)Enum.Parse(typeof(DataClasses), toks[next]);
            return outline;
        }

        private Pen MakePen(float width)
        {
            // Because UseDotLine is static, setting it dots every outline drawn afterwards,
            // selected ones included.
            Pen pen = new Pen(Selected ? SelectionLineColor : lineColor, width);
            if (UseDotLine) pen.DashStyle = DashStyle.Dot;
            return pen;
        }

        public override void Draw(Graphics g, CadView view)
        {
            if (points.Count < 2) return;
            // Each float point is mapped to an integer client point by the view.
            Point[] ps = points.ConvertAll(p => view.RealToClient(p)).ToArray();
            using (Pen pen = MakePen(2))
            {
                g.DrawPolygon(pen, ps);
            }
        }

        public override void Draw(Graphics g, double scale, int ox, int oy)
        {
            // Two points still pass, and draw as a single line traced there and back.
            if (!Visible || !IsVisible || points.Count < 2) return;
            using (Pen pen = MakePen(2))
            {
                // Transparency is applied after MakePen, so the selection colour is faded as well.
                if (Transparent) pen.Color = Color.FromArgb(TransparentAlpha, pen.Color);
                g.DrawPolygon(pen, ScreenPoints(scale, ox, oy));
            }
        }

        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawMarker(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
        {
            if (points.Count < 2) return;
            // The 6 pixel width stays fixed at every scale.
            using (Pen pen = new Pen(HighLightLineColor, 6))
            {
                g.DrawPolygon(pen, ScreenPoints(scale, ox, oy));
            }
        }

        public override void Draw(Graphics g, double scale, int ox, int oy, int key)
        {
        }

        public override IncludeProperty Intersects(Point2D p)
        {
            // Only the two results True and Exclude can come from here. The double point is
            // narrowed to float before the test.
            return At(new PointF2D(p)) ? IncludeProperty.True : IncludeProperty.Exclude;
        }

        public override DocumentData Clone()
        {
            // Each point is copied into a new PointF2D, so moving the clone does not move the
            // original.
            Outline o = new Outline(Story, points.ConvertAll(p => new PointF2D(p)));
            o.DataClass = DataClass;
            o.Name = Name;
            return o;
        }
    }
}
