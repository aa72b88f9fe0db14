/*
 * Serializable 2D point or vector with arithmetic, dot and 2D cross products, a homogeneous form
 * and conversion to drawing coordinates.
 */
using System;

namespace Geometry {
	[System.Serializable]
	public class Point2D {
		private double mx;
		private double my;

		public Point2D(double a, double b) { mx = a; my = b; }
		public Point2D() { mx = 0; my = 0; }
		public Point2D(Point2D org) { mx = org.x; my = org.y; }
		public Point2D(PointF2D org) { mx = org.x; my = org.y; }

		public double x { get { return mx; } set { mx = value; } }
		public double y { get { return my; } set { my = value; } }
		public double X { get { return mx; } set { mx = value; } }
		public double Y { get { return my; } set { my = value; } }

		public float xF() { return (float)mx; }
		public float yF() { return (float)my; }

		/// <summary>
		/// Any index other than 0 yields y, unlike the indexer, which throws outside 0 and 1.
		/// </summary>
		public double Get(int index) { if (index == 0) return mx; else return my; }

		public double this[int i] {
			get { switch (i) {case 0: return mx; case 1: return my; default : throw new IndexOutOfRangeException();}}
			set { switch (i) {case 0: mx = value; break; case 1 : my = value; break; default: throw new IndexOutOfRangeException();}}
		}

		public double norm() { return Math.Sqrt(mx*mx + my*my); }

		public System.Drawing.PointF pointF() { return new System.Drawing.PointF((float)x, (float)y); }
		/// <summary>
		/// Maps to screen space with y flipped. For example, scale 2 and origin (100,50) send (3,4)
		/// to (106,42).
		/// </summary>
		public System.Drawing.PointF pointF(double scale, int ox, int oy) {
			float htx = (float)(scale*x + ox);
			float hty = (float)(-scale*y + oy);
			return new System.Drawing.PointF(htx, hty); 
		}
		public System.Drawing.PointF pointF(double xscale, double yscale, int ox, int oy) {
			float htx = (float)(xscale*x + ox);
			float hty = (float)(-yscale*y + oy);
			return new System.Drawing.PointF(htx, hty); 
		}
		/// <summary>
		/// Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
		/// </summary>
		public System.Drawing.Point round() {
			return new System.Drawing.Point((int)Math.Round(x), (int)Math.Round(y));
		}

		public Point2D Round(int decimals) {
			return new Point2D(Math.Round(x, decimals), Math.Round(y, decimals));
		}

		public static Point2D operator *(double l, Point2D r) { return new Point2D(l*r.x, l*r.y); }
		/// <summary>
		/// Componentwise product, not a dot product.
		/// </summary>
		public static Point2D operator *(Point2D l, Point2D r) { return new Point2D(l.x*r.x, l.y*r.y); }
		public static Point2D operator +(Point2D l, Point2D r) { return new Point2D(l.x+r.x, l.y+r.y); }
		public static Point2D operator -(Point2D l, Point2D r) { return new Point2D(l.x-r.x, l.y-r.y); }
		public static Point2D operator /(Point2D l, double r) { 	return new Point2D(l.x/r, l.y/r); }
		/// <summary>
		/// The z component of the 3D cross product, positive when b lies counter-clockwise of a;
		/// for example, (1,0) and (0,1) give 1.
		/// </summary>
		public static double outerProduct(Point2D a, Point2D b) { return a.x*b.y - a.y*b.x; }
		public static double innerProduct(Point2D a, Point2D b) { return a.x*b.x + a.y*b.y; }
		public void move(Point2D dl) { mx += dl.x; my += dl.y; }
		public override string ToString() {return "(" + mx.ToString() + "," + my.ToString() + ")"; }
		public string ToStringForDebug() {return mx.ToString() + "," + my.ToString(); }
		/// <summary>
		/// Appends 1 as a third coordinate for use with 3×3 transforms.
		/// </summary>
		public Vector homogenous() { return new Vector(3){[0] = mx, [1] = my, [2] = 1};}

		/// <summary>
		/// Exact floating-point comparison; a null argument gives false.
		/// </summary>
		public bool Equals(Point2D another) {
		bool result = false;
			if ((another != null) && (x == another.x) && (y == another.y)) result = true;
			return result;
		}

		public bool Equals(PointF2D another) {
		bool result = false;
			if (x == another.x && y == another.y) result = true;
			return result;
		}
	}
}
