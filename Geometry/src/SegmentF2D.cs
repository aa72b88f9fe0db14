/*
 * Models a line segment between two PointF2D ends and answers proximity questions about it. These
 * include distance to its supporting line, tolerance-based colinearity, point-on-segment tests and
 * the overlap of colinear segments along a shared axis. It also builds offset copies, either a
 * parallel segment or a rectangular band polygon, from the unit left normal of its direction. Most
 * tests go through distance, which divides by Length, so they expect distinct ends.
 */
using System;
using System.Xml.Serialization;


namespace Geometry
{
    [Serializable]
    public class SegmentF2D
    {
        protected PointF2D _start;
        protected PointF2D _end;

        public SegmentF2D(PointF2D s, PointF2D e)
        {
            this._start = new PointF2D(s);
            this._end = new PointF2D(e);
        }

        public SegmentF2D(SegmentF2D org)
        {
            this._start = org._start;
            this._end = org._end;
        }

        //property
        public PointF2D StartPoint
        {
            get
            {
                return this._start;
            }
        }
        public PointF2D EndPoint
        {
            get
            {
                return this._end;
            }
        }

        //distance from a point to this model
        public double distance(PointF2D p)
        {
            // The cross product of the vectors from p to each end is twice the triangle's area, so
            // dividing by the base gives the distance to the infinite line, not to the nearest
            // end. E.g. ends (0,0),(10,0) and p (5,3) give cross 30, and 30/10 = 3.
            PointF2D A = _start - p;
            PointF2D B = _end - p;

            return Math.Abs(PointF2D.CrossProduct(A, B) / Length);
        }

        //length of this segment
        public double Length
        {
            get
            {
                return (_end - _start).Length;
            }
        }

        //是否共线的
        public bool isColinear(SegmentF2D sg, double threshold = 1.0)
        {
            // Only the distances of sg's ends to this segment's infinite line are checked, so sg
            // may lie well beyond this segment's ends and still count.
            double d1 = this.distance(sg.StartPoint);
            double d2 = this.distance(sg.EndPoint);
            if ((d1 <= threshold) && (d2 <= threshold))
            {
                return true;
            }
            return false;
        }
        //a point在模型线上
        public bool isColinear(PointF2D p, double threshold = 1.0)
        {
            if (this.distance(p) <= threshold)
            {
                return true;
            }
            return false;
        }

        //构造一个Polygon2D
        public Polygon2D OffsetPolygon(double offset)
        {
            // Builds a band of half-width offset around the segment; (nx, ny) is the unit normal
            // pointing left of start-to-end. E.g. (0,0)-(10,0) with offset 2 gives normal (0,1)
            // and corners (0,-2), (10,-2), (10,2), (0,2).
            double dx = this._end.x - this._start.x,
            dy = this._end.y - this._start.y,
            L = Math.Sqrt(dx * dx + dy * dy);

            double nx = -dy / L;
            double ny = dx / L;
            double ox = nx * offset;
            double oy = ny * offset;

            Polygon2D p = new Polygon2D(new Point2D[]{
            new Point2D(this._start.x-ox,this._start.y-oy),
            new Point2D(this._end.x-ox,this._end.y-oy),
            new Point2D(this._end.x+ox,this._end.y+oy),
            new Point2D(this._start.x+ox,this._start.y+oy)});
            return p;
        }
        //构造一个offset后的new
        public SegmentF2D OffsetSegment(double offset)
        {
            // Uses the same normal as OffsetPolygon but in float, and shifts both ends by +offset
            // along it: left for a positive offset, right for a negative one. The same example
            // yields (0,2)-(10,2).
            float dx = this._end.x - this._start.x,
            dy = this._end.y - this._start.y;
            double L = Math.Sqrt(dx * dx + dy * dy);

            double nx = -dy / L;
            double ny = dx / L;
            float ox = (float)(nx * offset);
            float oy = (float)(ny * offset);

            PointF2D[] p = new PointF2D[2];
            p[0] = new PointF2D(this._start.x + ox, this._start.y + oy);
            p[1] = new PointF2D(this._end.x + ox, this._end.y + oy);
            return new SegmentF2D(p[0], p[1]);
        }

        public bool Intersects(PointF2D p, double threshold = 1.0)
        {
            // Accepts p within threshold of the line, then limits it to the bounding box. A
            // vertical segment (zero width) is checked by y, any other segment by x only.
            if (this.isColinear(p, threshold))
            {
                Rectangle2D BOX = this.Bounds();
                if (BOX.width() == 0)
                {//如果是竖线
                    if ((BOX.bottom() <= p.y) && (p.y <= BOX.top()))
                        return true;
                }
                else
                {
                    if ((BOX.left() <= p.x) && (p.x <= BOX.right()))
                        return true;
                }
            }
            return false;
        }

        public IncludeProperty intersects(PointF2D p)
        {
            // This test is exact, with no tolerance. A zero cross product puts p on the line, and
            // a positive dot product puts it ahead of start. Comparing |PS| with |ES| then
            // separates the end point (Boundary), the interior, and points past the end.
            PointF2D PS = p - _start;
            PointF2D ES = _end - _start;
            double pe = PointF2D.CrossProduct(PS, ES);
            double dot = PointF2D.DotProduct(PS, ES);

            double l1 = PS.Length;
            double l2 = ES.Length;


            if (pe == 0)//如果共线
            {
                if (dot > 0)
                {
                    if (l1 == l2)
                    {
                        return IncludeProperty.Boundary;
                    }
                    else if (l1 < l2)
                    {
                        return IncludeProperty.IncludingNotBoundary;
                    }
                    else
                    {
                        return IncludeProperty.DoNotIntersects;
                    }
                }
                else if (dot == 0)
                {
                    // With both cross and dot products zero, either PS or ES is zero; only p equal
                    // to start gives Boundary.
                    if (l1 == 0)
                    {
                        return IncludeProperty.Boundary;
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
        //获取线段的Bound
        public Rectangle2D Bounds()
        {
            double x1 = Math.Min(_start.x, _end.x), x2 = Math.Max(_start.x, _end.x);
            double y1 = Math.Min(_start.y, _end.y), y2 = Math.Max(_start.y, _end.y);
            // Rectangle2D takes bottom, top, left, right, hence y1, y2, x1, x2.
            return new Rectangle2D(y1, y2, x1, x2);
        }

        //计算中点位置
        public PointF2D Center
        {
            get
            {
                return 0.5f * (_start + _end);
            }
        }

        public string ToString(string format)
        {
            // Format "m" divides every coordinate by 1000; any other format gives raw
            // comma-separated values, whereas ToString() uses tabs.
            if (format == "m")
            {
                return (_start.x / 1000).ToString() + "," + (_start.y / 1000).ToString() + ","
                 + (_end.x / 1000).ToString() + "," + (_end.y / 1000).ToString();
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

        public bool Laped(SegmentF2D other)
        {
            bool bok;
            if (this.isColinear(other))
            {

                double ymin1 = 0;
                double ymax1 = 0;
                double ymin2 = 0;
                double ymax2 = 0;

                // Both segments are projected onto y when this segment is vertical and onto x
                // otherwise; the ymin/ymax names hold x values in the second case.
                if ((this.EndPoint - this.StartPoint).x == 0)//Start and End has the same x value,y has different
                {
                    ymin1 = Math.Min(this.StartPoint.y, this.EndPoint.y);
                    ymax1 = Math.Max(this.StartPoint.y, this.EndPoint.y);

                    ymin2 = Math.Min(other.StartPoint.y, other.EndPoint.y);
                    ymax2 = Math.Max(other.StartPoint.y, other.EndPoint.y);
                }
                else //Compute x
                {
                    ymin1 = Math.Min(this.StartPoint.x, this.EndPoint.x);
                    ymax1 = Math.Max(this.StartPoint.x, this.EndPoint.x);

                    ymin2 = Math.Min(other.StartPoint.x, other.EndPoint.x);
                    ymax2 = Math.Max(other.StartPoint.x, other.EndPoint.x);
                }
                // Ranges that only touch, such as [0,5] and [5,9], give false because the test
                // uses <=.
                if (ymax2 <= ymin1 || ymax1 <= ymin2)
                {
                    bok = false;
                }
                else
                {
                    bok = true;
                }
            }
            else
            {
                bok = false;
            }
            return bok;
        }

        public double LapedLength(SegmentF2D other)
        {
            if (this.isColinear(other))
            {
                double ymin1 = 0;
                double ymax1 = 0;
                double ymin2 = 0;
                double ymax2 = 0;
                // As in Laped, a slanted pair is measured along its x projection, so the result is
                // shorter than the overlap along the segments themselves.
                if ((this.EndPoint - this.StartPoint).x == 0)//Start and End has the same x value,y has different
                {
                    ymin1 = Math.Min(this.StartPoint.y, this.EndPoint.y);
                    ymax1 = Math.Max(this.StartPoint.y, this.EndPoint.y);
                    ymin2 = Math.Min(other.StartPoint.y, other.EndPoint.y);
                    ymax2 = Math.Max(other.StartPoint.y, other.EndPoint.y);
                }
                else //Compute x
                {
                    ymin1 = Math.Min(this.StartPoint.x, this.EndPoint.x);
                    ymax1 = Math.Max(this.StartPoint.x, this.EndPoint.x);
                    ymin2 = Math.Min(other.StartPoint.x, other.EndPoint.x);
                    ymax2 = Math.Max(other.StartPoint.x, other.EndPoint.x);
                }
                // Takes the smaller maximum minus the larger minimum; e.g. x ranges [0,10] and
                // [4,15] give 10 - 4 = 6. Disjoint ranges give a negative result, and segments
                // that are not colinear give -1.
                double ymax = Math.Max(ymin1, ymin2);
                double ymin = Math.Min(ymax1, ymax2);
                return ymin - ymax;
            }
            return -1;
        }
    }
}
