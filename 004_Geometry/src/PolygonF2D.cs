using System;
using System.Collections.Generic;

namespace Geometry
{
    /// <summary>
    /// Float twin of Polygon2D; the constructor copies the points.
    /// </summary>
    [Serializable]
    public class PolygonF2D
    {
        protected PointF2D[] _points;

        public PolygonF2D(IEnumerable<PointF2D> points)
        {
            var l = new List<PointF2D>();
            foreach (var p in points) l.Add(new PointF2D(p));
            _points = l.ToArray();
        }

        public int n()
        {
            return _points.Length;
        }

        public PointF2D this[int i]
        {
            get { return _points[i]; }
        }

        public Rectangle2D bounds()
        {
            double maxx = _points[0].x, minx = _points[0].x, maxy = _points[0].y, miny = _points[0].y;
            for (int i = 1; i < _points.Length; i++)
            {
                maxx = Math.Max(maxx, _points[i].x);
                minx = Math.Min(minx, _points[i].x);
                maxy = Math.Max(maxy, _points[i].y);
                miny = Math.Min(miny, _points[i].y);
            }
            return new Rectangle2D(miny, maxy, minx, maxx);
        }
    }
}
