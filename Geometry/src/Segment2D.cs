/*
 * Models a straight segment between two Point2D endpoints and answers geometric queries on it:
 * perpendicular distance to its carrying line, colinearity within a tolerance, point-on-segment
 * tests, overlap of colinear segments, offset copies and a bounding box. The tolerance-based
 * methods build on distance, and Intersects, Laped and LapedLength check colinearity first, then
 * compare coordinate ranges. Next, Prev and IsInserted are plain settable properties that callers
 * use to chain segments; nothing in this class reads them.
 */
using System;

namespace Geometry
{
    [Serializable]
    public class Segment2D
    {
        protected Point2D _start;
        protected Point2D _end;
        public Segment2D(Point2D s, Point2D e)
        {
            _start = new Point2D(s);
            _end = new Point2D(e);
        }
        public Segment2D(PointF2D s, PointF2D e)
        {
            _start = new Point2D(s);
            _end = new Point2D(e);
        }

        /// <summary>
        /// Unlike the other constructors, this one takes org's endpoint values as they are instead
        /// of passing them through new Point2D.
        /// </summary>
        public Segment2D(Segment2D org)
        {
            _start = org._start;
            _end = org._end;
        }

        public Point2D StartPoint
        {
            get
            {
                return _start;
            }
        }
        public Point2D EndPoint
        {
            get
            {
                return _end;
            }
        }
        /// <summary>
        /// Gives the distance from p to the infinite line through the segment, not to the segment
        /// itself: |outerProduct| of the two endpoint offsets divided by the length. For
        /// (0,0)-(10,0) and p (5,3), the offsets are (5,-3) and (-5,-3), the product is 30 and the
        /// distance is 3; p (20,0) gives 0. A zero-length segment divides by zero and yields NaN or
        /// infinity.
        /// </summary>
        public double distance(Point2D p) 
        {
            Point2D a=_end-p;
            Point2D b=_start-p;
            double dis=Math.Abs(Geometry.Point2D.outerProduct(b, a)/this.Length);
            
            
            return dis;
        }

        public double Length
        {
            get
            {
                return ((_end - _start).norm());
            }
        }

        /// <summary>
        /// True only when both endpoints of sg lie within threshold of this segment's line, so sg
        /// may lie anywhere along that line, even far past the ends.
        /// </summary>
        public bool isColinear(Segment2D sg, double threshold=1)
        {
            double d1, d2;
            d1 = distance(sg.StartPoint);
            d2 = distance(sg.EndPoint);
            if (d1 <= threshold && d2 <= threshold)
            {
                return true;
            }
            return false;
        }

        public bool isColinear(Point2D p, double threshold=1)
        {
            if (this.distance(p) <= threshold)
            {
                return true;
            }
            return false;
        }
        public bool isColinear(PointF2D p, double threshold=1)
        {
            if (this.distance(new Point2D(p)) <= threshold)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a rectangle of half-width offset around the segment from the unit normal (-vy,
        /// vx)/length. For (0,0)-(10,0) and offset 2, the corners are (0,-2), (10,-2), (10,2) and
        /// (0,2).
        /// </summary>
        public Polygon2D OffsetPolygon(double offset)
        {
            double vx = _end.x - _start.x;
            double vy = _end.y - _start.y;
            double length = Math.Sqrt(vx * vx + vy * vy);
            double nvx, nvy;
            nvx = -vy / length;
            nvy = vx / length;
            double f1x, f1y;
            f1x = nvx * offset;
            f1y = nvy * offset;
            return new Polygon2D(new Point2D[] { new Point2D(_start.x - f1x, _start.y - f1y), new Point2D(_end.x - f1x,
                _end.y - f1y), new Point2D(_end.x + f1x, _end.y + f1y), new Point2D(_start.x + f1x, _start.y + f1y) });
        }

        /// <summary>
        /// Shifts both endpoints by offset along the same unit normal. For (0,0)-(10,0), offset 2
        /// gives (0,2)-(10,2), and a negative offset moves the segment the other way.
        /// </summary>
        public Segment2D OffsetSegment(double offset)
        {
            double vx = _end.x - _start.x;
            double vy = _end.y - _start.y;
            double length = Math.Sqrt(vx * vx + vy * vy);
            double nvx, nvy;
            nvx = -vy / length;
            nvy = vx / length;
            double f1x, f1y;
            f1x = nvx * offset;
            f1y = nvy * offset;
            Point2D[] p = new Point2D[2];
            p[0] = new Point2D(_start.x + f1x, _start.y + f1y);
            p[1] = new Point2D(_end.x + f1x, _end.y + f1y);
            return new Segment2D(p[0], p[1]);
        }

        /// <summary>
        /// Tolerant point test: p must lie within threshold of the line, then inside the bounding
        /// box along y when the box has exactly zero width, otherwise along x. Any nonzero width,
        /// however small, takes the x test.
        /// </summary>
        public bool Intersects(Point2D p, double threshold=1)
        {
            if (this.isColinear(p, threshold))
            {
                Rectangle2D rect = this.Bounds();
                if (rect.width() == 0)
                {
                    // vertical
                    if (rect.bottom() <= p.y && p.y <= rect.top())
                    {
                        return true;
                    }

                }
                else
                {
                    if (rect.left() <= p.x && p.x <= rect.right())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Exact classification with no tolerance: p must have zero outerProduct with the
        /// direction, and then the inner product and lengths place it before the start, at an end,
        /// inside, or past the end. For (0,0)-(4,0), the points (0,0) and (4,0) give Boundary,
        /// (2,0) gives IncludingNotBoundary, and (6,0) and (-1,0) give DoNotIntersects.
        /// </summary>
        public IncludeProperty intersects(Point2D p)
        {

            Point2D ap, ba;
            ap = p - _start;
            ba = _end - _start;

            double outerProduct = Point2D.outerProduct(ap, ba);
            double innerProduct = Point2D.innerProduct(ap, ba);
            double apLen = ap.norm();
            double baLen = ba.norm();

            if (outerProduct == 0)
            {
                if (innerProduct > 0)
                {
                    if (apLen == baLen)
                    {
                        //innerProduct == baLen*baLen
                        return IncludeProperty.Boundary;
                    }
                    else if (apLen < baLen)
                    {
                        //innerProduct < baLen*baLen
                        return IncludeProperty.IncludingNotBoundary;
                    }
                    else
                    {
                        return IncludeProperty.DoNotIntersects;
                    }
                }
                else if (innerProduct == 0)
                {
                    // With zero outerProduct and zero inner product, p either coincides with the
                    // start or the segment has zero length, so only an ap of length zero counts as
                    // Boundary.
                    if (apLen == 0)
                    {
                        return IncludeProperty.Boundary;
                        //ap is zero
                    }
                    else
                    {
                        return IncludeProperty.DoNotIntersects;
                    }
                }
                else
                {
                    return IncludeProperty.DoNotIntersects;
                }
            }
            else
            {
                return IncludeProperty.DoNotIntersects;
            }
        }

        /// <summary>
        /// Bottom is the smaller y and top the larger, as in model coordinates.
        /// </summary>
        public Rectangle2D Bounds()
        {
            double left = Math.Min(this._start.x, this._end.x);
            double right = Math.Max(this._start.x, this._end.x);
            double top = Math.Max(this._start.y, this._end.y);
            double bottom = Math.Min(this._start.y, this._end.y);

            return new Rectangle2D(bottom, top, left, right);
        }

        public Point2D Center
        {
            get
            {
                return 0.5 * (_start + _end);
            }
        }

        public string ToString(string format)
        {
            // Format "m" divides each coordinate by 1000; any other value, including null, prints
            // them unchanged. The output is comma-separated as start x, start y, end x, end y.
            if (format == "m")
            {
                return (_start.x / 1000).ToString() + "," + (_start.y / 1000).ToString() + "," + (_end.x / 1000).ToString() + "," + (_end.y / 1000).ToString();
            }
            else
            {
                return _start.x.ToString() + "," + _start.y.ToString() + "," + _end.x.ToString() + "," + _end.y.ToString();
            }

        }

        public override string ToString()
        {
            return _start.x.ToString() + "\t" + _start.y.ToString() + "\t" + _end.x.ToString() + "\t" + _end.y.ToString();
        }

        /// <summary>
        /// Overlap test for colinear segments with a fixed tolerance of 1: both segments are
        /// reduced to intervals on y if this segment is exactly vertical, else on x. The shared
        /// length must be positive, so x ranges 0..10 and 10..20, which only touch, give false,
        /// while 0..10 and 5..15 give true.
        /// </summary>
        public bool Laped(Segment2D other)
        {
            if (isColinear(other, 1))
            {
                double st = 0, end = 0, sto = 0, endo = 0;
                if ((EndPoint-StartPoint).x == 0)
                {
                    st = Math.Min(StartPoint.y, EndPoint.y);
                    end = Math.Max(StartPoint.y, EndPoint.y);
                    sto = Math.Min(other.StartPoint.y, other.EndPoint.y);
                    endo = Math.Max(other.StartPoint.y, other.EndPoint.y);
                }
                else
                {
                    st = Math.Min(StartPoint.x, EndPoint.x);
                    end = Math.Max(StartPoint.x, EndPoint.x);
                    sto = Math.Min(other.StartPoint.x, other.EndPoint.x);
                    endo = Math.Max(other.StartPoint.x, other.EndPoint.x);
                }

                if ((endo <= st) || (end <= sto))
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the smaller end minus the larger start on the same axis as Laped; for example,
        /// 0..10 and 4..12 give 6. The value is measured along that axis rather than along the
        /// segment, and colinear segments with a gap give a negative value (0..10 and 15..20 give
        /// -5). A result of -1 means the segments are not colinear within 1.
        /// </summary>
        public double LapedLength(Segment2D other)
        {
            if (isColinear(other, 1))
            {
                double st = 0, end = 0, sto = 0, endo = 0;
                if ((EndPoint - StartPoint).x == 0)
                {
                    st = Math.Min(StartPoint.y, EndPoint.y);
                    end = Math.Max(StartPoint.y, EndPoint.y);
                    sto = Math.Min(other.StartPoint.y, other.EndPoint.y);
                    endo = Math.Max(other.StartPoint.y, other.EndPoint.y);
                }
                else
                {
                    st = Math.Min(StartPoint.x, EndPoint.x);
                    end = Math.Max(StartPoint.x, EndPoint.x);
                    sto = Math.Min(other.StartPoint.x, other.EndPoint.x);
                    endo = Math.Max(other.StartPoint.x, other.EndPoint.x);
                }

                
                double st2 = Math.Max(st, sto);
                return Math.Min(end, endo) - st2;
                
            }
            else
            {
                return -1;
            }
        }

        public Segment2D Next { get; set; }

        public Segment2D Prev { get; set; }
        public bool IsInserted { get; set; }
    }

}
