/*
 * A read-only float polygon. The constructor walks the input once and copies each point, so later
 * changes to the caller's list or points do not reach it. The indexer returns the stored copies
 * themselves.
 */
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
    }
}
