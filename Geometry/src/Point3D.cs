using System;
using System.IO;

namespace Geometry {
	[System.Serializable]
	public class Point3D {
		private double mx;
		private double my;
		private double mz;

		public Point3D() { mx = 0; my = 0; mz = 0; }
		public Point3D(double a, double b, double c) { mx = a; my = b; mz = c; }
		public Point3D(Point3D org) { mx = org.x; my = org.y; mz = org.z; }

		public double x { get { return mx; } set { mx = value; } }
		public double y { get { return my; } set { my = value; } }
		public double z { get { return mz; } set { mz = value; } }

		public double norm() { return Math.Sqrt(mx*mx + my*my + mz*mz); }
		/// <summary>
		/// In place; a zero vector gives NaN coordinates.
		/// </summary>
		public void normalize() { double l = norm(); mx /= l; my /= l; mz /= l; }

		public static Point3D operator *(double l, Point3D r) { return new Point3D(l*r.x, l*r.y, l*r.z); }
		public static Point3D operator +(Point3D l, Point3D r) { return new Point3D(l.x+r.x, l.y+r.y, l.z+r.z); }
		public static Point3D operator -(Point3D l, Point3D r) { return new Point3D(l.x-r.x, l.y-r.y, l.z-r.z); }
		public static Point3D outerProduct(Point3D a, Point3D b) {
			return new Point3D(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x);
		}
		public static double innerProduct(Point3D a, Point3D b) { return a.x*b.x + a.y*b.y + a.z*b.z; }

		/// <summary>
		/// Matrix times vector. A 4x4 matrix takes the homogeneous form (w = 1) and the first three
		/// rows are returned without dividing by w.
		/// </summary>
		public static Point3D operator *(SquareMatrix m, Point3D p) {
			Vector v = (m.dimension == 4) ? p.homogenous() : new Vector(3){[0] = p.x, [1] = p.y, [2] = p.z};
			v = m*v;
			return new Point3D(v[0], v[1], v[2]);
		}
		/// <summary>
		/// Homogeneous transform by a 4x4 matrix: w = 1 in, the result divided by its w.
		/// </summary>
		public static Point3D operator %(SquareMatrix m, Point3D p) {
			Vector v = m*p.homogenous();
			return new Point3D(v[0]/v[3], v[1]/v[3], v[2]/v[3]);
		}

		/// <summary>
		/// this = m·this, with m a 3x3 matrix.
		/// </summary>
		public void leftMulti(SquareMatrix m) {
			double a = m[0,0]*mx + m[0,1]*my + m[0,2]*mz;
			double b = m[1,0]*mx + m[1,1]*my + m[1,2]*mz;
			double c = m[2,0]*mx + m[2,1]*my + m[2,2]*mz;
			mx = a; my = b; mz = c;
		}

		/// <summary>
		/// Homogeneous form with w = 1, so translations apply through a 4x4 matrix.
		/// </summary>
		public Vector homogenous() { return new Vector(4){[0] = mx, [1] = my, [2] = mz, [3] = 1};}

		/// <summary>
		/// Moves by -t, transforms by m (3x3, or 4x4 homogeneous) and drops z.
		/// </summary>
		public Point2D projection(SquareMatrix m, Point3D t) {
			Point3D q = this - t;
			q = (m.dimension == 4) ? m%q : m*q;
			return new Point2D(q.x, q.y);
		}
		public Point2D projection(SquareMatrix m) { return projection(m, new Point3D()); }

		public string povrayString() { return "<" + mx.ToString() + "," + my.ToString() + "," + mz.ToString() + ">"; }
		public override string ToString() {return "(" + mx.ToString() + "," + my.ToString() + "," + mz.ToString() + ")"; }

		public void write(StreamWriter sw) {
			sw.Write(mx); sw.Write("\t");
			sw.Write(my); sw.Write("\t");
			sw.Write(mz); sw.Write("\t");
			sw.WriteLine();
		}
	}
}
