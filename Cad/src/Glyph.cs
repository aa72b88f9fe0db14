/*
 * Declares the contract for a shape element. It has several drawing passes (plain, bound, print,
 * marker, highlight and keyed), a selection flag and point and rectangle hit tests that return an
 * IncludeProperty. It also has bounds, a name, a change listener, translation and visibility and
 * transparency flags.
 */
using System.Drawing;
using Geometry;

namespace Cad
{
	///<summary> 도형원소 인터페이스. </summary>
	public interface Glyph
	{
		void Draw(Graphics g, double scale, int ox, int oy);
		void DrawBound(Graphics g, double scale, int ox, int oy);
		void Print(Graphics g, double scale, int ox, int oy);
		void DrawMarker(Graphics g, double scale, int ox, int oy);
		void DrawHighlight(Graphics g, double scale, int ox, int oy);
		void Draw(Graphics g, double scale, int ox, int oy, int key);

		bool Selected { get; set; }
		IncludeProperty Intersects(Point2D p);
		IncludeProperty Intersects(Rectangle2D bounds);
		Rectangle2D Bounds();

		string Name { get; set; }
		GlyphListener Listener { set; }
		void Move(Point2D dp);

		bool Visible { get; set; }
		bool Transparent { get; set; }
	}
}
