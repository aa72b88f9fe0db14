/*
 * A float 2D point that also serves as a vector. It has arithmetic, dot and cross products, sort
 * comparers, rounding copies and a screen mapping. Equality is by value: ==, != and Equals all
 * compare the two coordinates exactly, and GetHashCode is built from the same two fields. Because
 * x, y and Move change the point in place, and the hash follows the coordinates, a point must not
 * be changed while it is a key in a hash-based collection.
 */
using System;

namespace Geometry
{
    /// <summary>
    /// Float twin of Point2D. == and Equals compare the coordinates, not the objects.
    /// </summary>
    [Serializable]
    public class PointF2D
    {
        private float mx;
        private float my;

        public PointF2D() { mx = 0; my = 0; }
        public PointF2D(float a, float b) { mx = a; my = b; }
        public PointF2D(PointF2D org) { mx = org.x; my = org.y; }
        public PointF2D(Point2D org) { mx = (float)org.x; my = (float)org.y; }

        /// <summary>
        /// Copies org rounded to the given number of decimals (1 keeps 0.1, as SetPoint does).
        /// </summary>
        public PointF2D(Point2D org, double decimals)
        {
            // The decimals count is truncated by the int cast, so 1.9 acts as 1. Math.Round rounds
            // half to even by default: 0.25 with one decimal gives 0.2. The rounded double is then
            // narrowed to the nearest float.
            mx = (float)Math.Round(org.x, (int)decimals);
            my = (float)Math.Round(org.y, (int)decimals);
        }
        public PointF2D(PointF2D org, int decimals)
        {
            mx = (float)Math.Round(org.x, decimals);
            my = (float)Math.Round(org.y, decimals);
        }

        public float x { get { return mx; } set { mx = value; } }
        public float y { get { return my; } set { my = value; } }

        public float this[int i]
        {
            // Read-only: only 0 (x) and 1 (y) are valid, and any other index throws.
            get { switch (i) { case 0: return mx; case 1: return my; default: throw new IndexOutOfRangeException(); } }
        }

        public float Length
        {
            get { return (float)Math.Sqrt(mx * mx + my * my); }
        }

        /// <summary>
        /// A zero vector gives NaN coordinates.
        /// </summary>
        public PointF2D GetNormalized()
        {
            // Example: (3,4) has length 5, which gives (0.6,0.8).
            float l = Length;
            return new PointF2D(mx / l, my / l);
        }

        public void Move(PointF2D delta) { mx += delta.x; my += delta.y; }

        public static float DotProduct(PointF2D a, PointF2D b) { return a.x * b.x + a.y * b.y; }
        /// <summary>
        /// The z part of the 3D cross product. It is positive when b turns counterclockwise from a
        /// in y-up coordinates, so (1,0)×(0,1) = 1.
        /// </summary>
        public static float CrossProduct(PointF2D a, PointF2D b) { return a.x * b.y - a.y * b.x; }

        /// <summary>
        /// Orders by x, then y (for List.Sort).
        /// </summary>
        public static int CompareXY(PointF2D a, PointF2D b)
        {
            // float.CompareTo puts NaN before every number, so the sort stays consistent even with
            // NaN coordinates.
            int c = a.x.CompareTo(b.x);
            return c != 0 ? c : a.y.CompareTo(b.y);
        }
        /// <summary>
        /// Orders by y, then x (for List.Sort).
        /// </summary>
        public static int CompareYX(PointF2D a, PointF2D b)
        {
            int c = a.y.CompareTo(b.y);
            return c != 0 ? c : a.x.CompareTo(b.x);
        }

        /// <summary>
        /// Screen mapping as Point2D.pointF: y is negated.
        /// </summary>
        public System.Drawing.PointF pointF(double scale, int ox, int oy)
        {
            // Example: scale 0.1, origin (100,200) and point (1000,500) give screen (200,150). A
            // larger model y moves up the screen.
            return new System.Drawing.PointF((float)(scale * mx + ox), (float)(-scale * my + oy));
        }

        public static PointF2D operator +(PointF2D l, PointF2D r) { return new PointF2D(l.x + r.x, l.y + r.y); }
        public static PointF2D operator -(PointF2D l, PointF2D r) { return new PointF2D(l.x - r.x, l.y - r.y); }
        public static PointF2D operator *(float l, PointF2D r) { return new PointF2D(l * r.x, l * r.y); }

        public static bool operator ==(PointF2D l, PointF2D r)
        {
            // ReferenceEquals avoids calling this operator again. Two nulls compare equal, while
            // null against a point does not.
            if (ReferenceEquals(l, r)) return true;
            if (ReferenceEquals(l, null) || ReferenceEquals(r, null)) return false;
            // Exact float comparison with no tolerance. A NaN coordinate never compares equal,
            // even to itself.
            return l.x == r.x && l.y == r.y;
        }
        public static bool operator !=(PointF2D l, PointF2D r) { return !(l == r); }

        /// <summary>
        /// Any object that is not a PointF2D, including null, gives false; subclass instances are
        /// accepted through the as-cast.
        /// </summary>
        public override bool Equals(object obj) { PointF2D p = obj as PointF2D; return !ReferenceEquals(p, null) && mx == p.x && my == p.y; }
        public override int GetHashCode() { return mx.GetHashCode() ^ (my.GetHashCode() * 31); }

        public override string ToString() { return "(" + mx.ToString() + "," + my.ToString() + ")"; }
    }
}
