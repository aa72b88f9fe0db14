/*
 * Holds an axis-aligned rectangle as four doubles with y pointing up. It tests points and other
 * rectangles against itself, grows or shrinks in place, and converts to screen rectangles or
 * corner points by scaling, flipping y and adding a pixel origin.
 */
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
namespace Geometry
{
    public class Rectangle2D
    {
        private double _top;
        private double _bottom;
        private double _left;
        private double _right;

        /// <summary>
        /// Arguments come in bottom, top, left, right order, which is not the order in which the
        /// fields are declared.
        /// </summary>
        public Rectangle2D(double b, double t, double l, double r)
        {
            this._bottom = b;
            this._top = t;
            this._left = l;
            this._right = r;
        }

        //properties
        public double bottom() { return _bottom; }
        public double top() { return _top; }
        public double right() { return _right; }
        public double left() { return _left; }
        public double x()
        {
            return _left;
        }
        public double y()
        {
            return _bottom;
        }

        public double height()
        {
            return _top - _bottom;
        }
        public double width()
        {
            return _right - _left;
        }
        public double area()
        {
            return this.width() * this.height();
        }

        public Point2D Center()
        {
            double x = 0.5 * (this.left() + this.right());
            double y = 0.5 * (this.top() + this.bottom());
            return new Point2D(x, y);
        }
        //its poition relative to p
        public IncludeProperty intersects(Point2D p)
        {
            // Edges count as inside, so a point exactly on the border is reported as
            // IncludingOrBoundary.
            if (this._left <= p.x && p.x <= this._right
             && this._bottom <= p.y && p.y <= this._top)
            {
                return IncludeProperty.IncludingOrBoundary;
            }
            else
            {
                return IncludeProperty.DoNotIntersects;
            }
        }
        //its poition relative to polygon bound box
        public IncludeProperty intersects(Rectangle2D rect)
        {
            double _bottom1 = this._bottom, _bottom2 = rect.bottom();
            double _top1 = this._top, _top2 = rect.top();
            double _left1 = this._left, _left2 = rect.left();
            double _right1 = this._right, _right2 = rect.right();
            // Rectangles that only share an edge count as not intersecting, because the
            // comparisons use >= and <=.
            if (_bottom1 >= _top2 || _top1 <= _bottom2 || _left1 >= _right2 || _right1 <= _left2)
            {
                return IncludeProperty.DoNotIntersects;
            }
            else if (_bottom1 <= _bottom2 && _top1 >= _top2 && _left1 <= _left2 && _right1 >= _right2)
            {
                return IncludeProperty.IncludingOrBoundary;//完全包含(p1包含p2)
            }
            else if (_bottom2 <= _bottom1 && _top2 >= _top1 && _left2 <= _left1 && _right2 >= _right1)
            {
                return IncludeProperty.Included;//被完全包含
            }
            else
            {
                return IncludeProperty.Intersects;
            }
        }

        /// <summary>
        /// Moves every edge outward by offset, or inward when isInnerOffset is set; e.g. an inner
        /// offset of 3 on left 0, right 10 gives left 3, right 7. A non-positive offset leaves the
        /// rectangle unchanged. So does an inner offset that is at least as large as the width or
        /// the height.
        /// </summary>
        public void Offset(double offset, bool isInnerOffset = false)
        {
            if (offset <= 0)
                return;

            double i = offset;
            if (isInnerOffset)
            {
                if (this.width() <= offset)
                    return;
                if (this.height() <= offset)
                    return;
                i = -offset;
            }

            this._left -= i;
            this._right += i;
            this._top += i;
            this._bottom -= i;
        }

        /// <summary>
        /// Writes one tab-separated line in l, r, t, b order.
        /// </summary>
        public void write(StreamWriter sw)
        {
            sw.Write("l=");
            sw.Write(this._left);
            sw.Write("\t");

            sw.Write("r=");
            sw.Write(this._right);
            sw.Write("\t");

            sw.Write("t=");
            sw.Write(this._top);
            sw.Write("\t");

            sw.Write("b=");
            sw.WriteLine(this._bottom);
        }

        public System.Drawing.RectangleF rectangleF(double scale, int ox, int oy)
        { 
             // Screen y grows downward, so the top edge gives the smaller y2, which is used as the
             // corner; e.g. bottom 0, top 10, scale 2, oy 100 gives y1 100 and y2 80, a rectangle
             // at y 80 of height 20.
             float y1 = (float)(-scale * _bottom + oy);
            float y2 = (float)(-scale * _top + oy);
            float x1 = (float)(scale * _left + ox);
            float x2 = (float)(scale * _right + ox);
            return new System.Drawing.RectangleF(x1, y2, x2 - x1, y1 - y2);
        }

        public System.Drawing.Rectangle rectangle(double scale, int ox, int oy)
        {
            // Each edge is truncated to int on its own, before the width and height are taken as
            // differences.
            int y1 = (int)(-scale * _bottom + oy);
            int y2 = (int)(-scale * _top + oy);
            int x1 = (int)(scale * _left + ox);
            int x2 = (int)(scale * _right + ox);
            return new System.Drawing.Rectangle(x1, y2, x2 - x1, y1 - y2);
        }

        public System.Drawing.PointF[] pointF(double scale, int ox, int oy)
        {
            // Corners go left-bottom, left-top, right-top, right-bottom, and each is mapped to
            // screen by Point2D.pointF with the same scale and origin.
            Point2D[] p = new Point2D[4];
            p[0] = new Point2D(_left, _bottom);
            p[1] = new Point2D(_left, _top);
            p[2] = new Point2D(_right, _top);
            p[3] = new Point2D(_right, _bottom);
            System.Drawing.PointF[] v = new System.Drawing.PointF[4];
            for (int i = 0; i < 4; i++)
            {
                v[i] = p[i].pointF(scale, ox, oy);
            }
            return v;
        }
    }
}
