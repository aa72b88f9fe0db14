/*
 * Base for document objects outlined by a closed list of points, giving them edge hit tests,
 * bounds, moving, area, centroid, a corner test and the text form of the point list used in
 * records. The polygon is closed implicitly: every loop pairs the last point with the first
 * through a modulo index, so the first point is never stored twice.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Geometry;

namespace RaltaTra.pre.LorbeVex.Data
{
    [Serializable]
    public abstract class PolygonData : DocumentData
    {
        protected List<PointF2D> points = new List<PointF2D>();

        public PolygonData(int story, IEnumerable<PointF2D> points) : base(story) {
            this.points = new List<PointF2D>(points);
        }

        /// <summary>
        /// Builds a new PointF2D from each input point, while the other constructor keeps the given
        /// elements in a new list.
        /// </summary>
        public PolygonData(IEnumerable<PointF2D> _points) {
            this.points = new List<PointF2D>();
            foreach (var p in _points) {
                this.points.Add(new PointF2D(p, 1));
            }
        }

        /// <summary>
        /// The wrapper reads the live list, so it shows later changes but cannot add or remove
        /// points.
        /// </summary>
        public ReadOnlyCollection<PointF2D> Points
        {
            get
            {
                return new ReadOnlyCollection<PointF2D>(points);
            }
        }

        /// <summary>
        /// True when p lies within 30 of any edge, including the closing edge from the last point
        /// back to the first; an empty list gives false.
        /// </summary>
        public override bool At(PointF2D p)
        {
            int n = points.Count;
            for (int i = 0; i < n; i++)
            {
                int k = (i + 1) % n;
                if (Util.DistFromSegment(points[i], points[k], p) < 30.0f)
                {
                    return true;
                }
            }
            return false;
        }

        public override Rectangle2D Bounds()
        {
            return new Polygon2D(points).bounds();
        }

        public override void Move(Point2D dp)
        {
            // Moves each stored point in place, so the Points view shows the new positions.
            foreach (var p in points)
            {
                p.Move(new PointF2D((float)dp.x, (float)dp.y));
            }
        }

        public float Area
        {
            get
            {
                // Shoelace sum, made positive with Math.Abs so orientation does not matter, then
                // divided by 2 and by 1,000,000. A 1000 by 1000 square gives S = 2,000,000 and an
                // area of 1.
                float S = 0;
                int n = points.Count;
                for (int i = 0; i < n; i++)
                {
                    var p = points[i];
                    var q = points[(i + 1) % n];
                    S += (p.x - q.x) * (p.y + q.y);
                }
                return Math.Abs(S) / 2 / 1000000;
            }
        }

        /// <summary>
        /// n,x1,y1,...,xn,yn with coordinates rounded to 0.1, the point list of the OUTLINE and ROOM
        /// records.
        /// </summary>
        public static string PointsString(List<PointF2D> points)
        {
            var sb = new System.Text.StringBuilder(points.Count.ToString());
            foreach (var p in points)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, ",{0},{1}", (float)Math.Round(p.x, Decimals), (float)Math.Round(p.y, Decimals));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads a point list written by PointsString from toks[start]; next is the index after it.
        /// </summary>
        public static List<PointF2D> ParsePoints(string[] toks, int start, out int next)
        {
            // For tokens ["ROOM","2","0","0","10","5"] with start 1: n = 2, points (0,0) and
            // (10,5), next = 6.
            int n = int.Parse(toks[start]);
            var list = new List<PointF2D>();
            for (int i = 0; i < n; i++)
            {
                list.Add(new PointF2D((float)Math.Round(float.Parse(toks[start + 1 + 2 * i], CultureInfo.InvariantCulture), Decimals),
                    (float)Math.Round(float.Parse(toks[start + 2 + 2 * i], CultureInfo.InvariantCulture), Decimals)));
            }
            next = start + 1 + 2 * n;
            return list;
        }

        protected System.Drawing.PointF[] ScreenPoints(double scale, int ox, int oy)
        {
            return points.ConvertAll(p => p.pointF(scale, ox, oy)).ToArray();
        }

        public Polygon2D Polygon2D{
            get {
                return new Polygon2D(points);
            }
        }

        public PolygonF2D PolygonF2D {
            get {
                return new PolygonF2D(points);
            }
        }

        public Point2D Centroid {
            get {
                return this.Polygon2D.centroid();
            }
        }

        /// <summary>
        /// Works on the polygon after standardForm. The first vertex equal to p is compared with
        /// its neighbours, wrapping at both ends, and the cross product of the incoming and
        /// outgoing edges must be positive: (0,0)→(10,0)→(10,10) gives 10*10 - 0 = 100, so true. A
        /// straight run (0) or a point that is not a vertex gives false.
        /// </summary>
        public bool IsCorner(PointF2D p) {
            var poly = this.Polygon2D;
            poly.standardForm();
            bool isCorner = false;
            for (int i = 0; i < poly.n(); i++) {
                var p0 = poly[i];
                if (p0.Equals(p)) {
                    Point2D p1, p2;
                    if (i == poly.n() - 1) {
                        p2 = poly[0];
                    }
                    else {
                        p2 = poly[i + 1];
                    }
                    if (i == 0) {
                        p1 = poly[poly.n() - 1];
                    }
                    else {
                        p1 = poly[i - 1];
                    }
                    double rqx = p0.x - p1.x;
                    double rqy = p0.y - p1.y;
                    double pqx = p2.x - p0.x;
                    double pqy = p2.y - p0.y;
                    if (rqx * pqy - pqx * rqy > 0) {
                        isCorner = true;
                        break;
                    }
                }
            }
            return isCorner;
        }
    }
}
