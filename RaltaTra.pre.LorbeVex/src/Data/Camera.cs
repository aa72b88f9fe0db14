/*
 * Represents a camera as a directed segment on a story plus a height. It is drawn as a blue line
 * with a dot at the start point, and the view-based Draw adds an arrowhead at the end. ToString
 * and Parse form a comma-separated text round trip with values rounded to Decimals places. The
 * story is not part of that text and must be passed to Parse. Selection switches the view drawing
 * to SelectionLineColor, and the printing, marker and keyed drawing passes draw nothing.
 */
using System;
using System.Globalization;
using Geometry;
using System.Drawing;

using RaltaTra.pre.LorbeVex.UI;
using System.Drawing.Drawing2D;

namespace RaltaTra.pre.LorbeVex.Data
{
	public class Camera : TwoPointsData
	{
		private float height;

		private static readonly Color color = Color.Blue;

		public Camera(int story, PointF2D p1, PointF2D p2, float height)
			: base(story, p1, p2)
		{
			this.height = height;
		}

		public float Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		/// <summary>
		/// Screen points come from the view. The arrowhead is drawn in a frame translated to the
		/// start point and rotated by the segment angle, so the end point sits at (len, 0).
		/// </summary>
		public override void Draw(Graphics g, CadView view)
		{
			Pen p = new Pen(this.Selected ? SelectionLineColor : color);
			Brush b = new SolidBrush(this.Selected ? SelectionLineColor : color);

			Point s = view.RealToClient(GetPoint(0));
			Point e = view.RealToClient(GetPoint(1));

			g.DrawLine(p, s, e);
			g.FillEllipse(b, new Rectangle(s.X-3,s.Y-3,6,6));

			int dx = e.X - s.X;
			int dy = e.Y - s.Y;
			// Example: a screen segment from (10,10) to (40,50) has dx 30 and dy 40, so len is 50
			// and the angle is about 53 degrees.
			float len = (float)Math.Sqrt(dx * dx + dy * dy);
			
			float degree = (float)(Math.Atan2(dy, dx) * 180 / Math.PI);
			
			System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
			m.Translate(s.X, s.Y);
			m.Rotate(degree);

			// Assigning Transform replaces any transform already on g, and ResetTransform
			// afterwards returns to the identity, not to that earlier transform.
			g.Transform = m;
			// The two strokes run from the tip back 8 pixels along the segment and 4 pixels to
			// each side.
			g.DrawLine(p, len, 0, len-8, -4);
			g.DrawLine(p, len, 0, len-8, +4);
			g.ResetTransform();
		}

		public override string ToString()
		{
			PointF2D s = GetPoint(0);
			PointF2D e = GetPoint(1);

			// Produces CAMERA,x1,y1,x2,y2,height,class in invariant culture, with the class
			// written by enum name, e.g. CAMERA,100,200,300,200,1500,Existing.
			return string.Format(CultureInfo.InvariantCulture, "CAMERA,{0},{1},{2},{3},{4},{5}", Math.Round(s.x, Decimals), Math.Round(s.y, Decimals)
				, Math.Round(e.x, Decimals), Math.Round(e.y, Decimals), Math.Round(height, Decimals), DataClass);
		}

		/// <summary>
		/// Expects the layout written by ToString: field 0 is the tag and is not checked, and
		/// fields 1 to 6 are read in order. A line with fewer than seven fields or a non-numeric
		/// value throws.
		/// </summary>
		public static Camera Parse(string s,int story)
		{
			string[] items = s.Split(',');

			PointF2D s2 = new PointF2D((float)Math.Round(float.Parse(items[1], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(items[2], CultureInfo.InvariantCulture), Decimals));
			PointF2D e2 = new PointF2D((float)Math.Round(float.Parse(items[3], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(items[4], CultureInfo.InvariantCulture), Decimals));
			float h = (float)Math.Round(float.Parse(items[5], CultureInfo.InvariantCulture),Decimals);

			Camera l = new Camera(story, s2, e2, h);
			// Enum.Parse accepts the name written by ToString and also a numeric value.
			l.DataClass = (DataClasses)Enum.Parse(typeof(DataClasses), items[6]);
			return l;

		}

		/// <summary>
		/// This drawing skips hidden cameras and always uses blue, without the arrowhead or the
		/// selection colour.
		/// </summary>
		public override void Draw(Graphics g, double scale, int ox, int oy)
		{
			if (!Visible) return;
			PointF s = GetPoint(0).pointF(scale, ox, oy);
			PointF e = GetPoint(1).pointF(scale, ox, oy);
			Pen p = new Pen(color);
			g.DrawLine(p, s, e);
			g.FillEllipse(new SolidBrush(color), s.X - 3, s.Y - 3, 6, 6);
		}

		public override void Print(Graphics g, double scale, int ox, int oy)
		{
		}

		public override void DrawMarker(Graphics g, double scale, int ox, int oy)
		{
		}

		public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
		{
			g.DrawLine(new Pen(HighLightLineColor, 3), GetPoint(0).pointF(scale, ox, oy), GetPoint(1).pointF(scale, ox, oy));
		}

		public override void Draw(Graphics g, double scale, int ox, int oy, int key)
		{
		}

		/// <summary>
		/// A point hit is decided by At, and the result is only ever True or Exclude.
		/// </summary>
		public override IncludeProperty Intersects(Point2D p)
		{
			return At(new PointF2D(p)) ? IncludeProperty.True : IncludeProperty.Exclude;
		}

		public override Rectangle2D Bounds()
		{
			return new Segment2D(GetPoint(0), GetPoint(1)).Bounds();
		}

		/// <summary>
		/// Shallow copy: height and data class are copied by value, and any reference-type fields
		/// are shared with the original.
		/// </summary>
		public override DocumentData Clone()
		{
			return (DocumentData)this.MemberwiseClone();
		}
	}
}
