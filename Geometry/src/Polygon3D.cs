using System.Drawing;

namespace Geometry {
	/// <summary>
	/// A face in space. The constructor copies the array and its points, so a caller may reuse one
	/// array for several faces.
	/// </summary>
	public class Polygon3D : Figure3D {
		private Point3D[] _points;
		private Color lineColor;

		public Polygon3D(Point3D[] p) {
			_points = new Point3D[p.Length];
			for (int i = 0; i < p.Length; i++) _points[i] = new Point3D(p[i]);
		}

		public int n() { return _points.Length; }
		public Point3D this[int i] { get { return _points[i]; } }

		public void setLineColor(Color c) { lineColor = c; }

		/// <summary>
		/// Projects every corner with Point3D.projection into a figure drawn in the line colour.
		/// </summary>
		public Figure2D projection(SquareMatrix m, Point3D t) {
			var f = new Polygon2DFigure(_points.Length);
			for (int i = 0; i < _points.Length; i++) f[i] = _points[i].projection(m, t);
			f.setLineColor(lineColor);
			return f;
		}
	}
}
