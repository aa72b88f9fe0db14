using System;
using System.Drawing;
using Geometry;

namespace Cad
{
	///    <summary> 입체인터페이스.</summary>
	///  3차원공간으로 되쓰기 위해 z축이 가질수 있는 값에 따르는 구역을 구분하여 관리한다.
	public interface Glyph3D : Glyph
	{

		void Draw3D(Graphics g, double scale, int ox, int oy);
		/// <summary>
		/// The matrix m and the 2D offset t place the shape in the projected view.
		/// </summary>
		void Draw3D(Graphics g, double scale, int ox, int oy, Geometry.SquareMatrix m, Geometry.Point2D t);
		void Draw3D(Graphics g, Geometry.SquareMatrix n, Geometry.SquareMatrix m);

		void MakeProjection(Geometry.SquareMatrix m);
		/// <summary>
		/// The elevation is the side view seen from the given direction.
		/// </summary>
		void DrawElevation(System.Drawing.Graphics g, double scale, int ox, int oy, Orientation orientation);
		void PrintElevation(System.Drawing.Graphics g, double scale, int ox, int oy, Orientation orientation);
	}

	/// <summary>
	/// Other covers views not aligned to a compass direction.
	/// </summary>
	public enum Orientation { North, South, East, West, Other, XY };

	//<summary> 입체도형을 그릴 수 있는 입체도형제작기를 만들 때 인터페이스 </summary>
	public interface Glyph3DMaker
	{
		/// <summary>
		/// Draws the temporary line while the pointer moves between p1 and p2.
		/// </summary>
		void drawRubberBand(Graphics g, Point p1, Point p2);
		void drawProcess(Graphics g, float scale, int ox, int oy);
		Glyph3D makeGlyph3D();
		void addPoint(PointF p);
		void removePoint();
		void removeAll();
		void removeHandler();

		string Name
		{
			get;
			set;
		}
		System.Drawing.PointF StartPoint
		{
			get;
		}
		/// <summary>
		/// Raised when point input ends so the caller can make the shape.
		/// </summary>
		event EventHandler InputFinish;

	}
}
