/*
 * Declares the contract for a drawing document. It handles pointer tracking, glyph creation,
 * change and removal, and selection events. It also covers building perspective objects from a
 * projection matrix, screen drawing and printing, undo and redo, and reporting the document's
 * overall bounds.
 */
using System.Drawing;
using System.Windows.Forms;
using Geometry;

namespace Cad
{
	///<summary> 도면인터페이스. </summary>
	public interface CadDocument
	{
		void HandlePointing(Point2D currentWorldPoint, Graphics g, double scale, int ox, int oy);
		void OnGlyphCreate(object sender, GlyphEventArgs e);
		void HandleGlyphChanged(object sender, GlyphEventArgs e);
		void OnGlyphRemove(object sender, GlyphEventArgs e);
		void HandleSelecting(object sender, SelectionEventArgs e, bool append = false);
		void MakePerspectiveObjects(SquareMatrix projector);
		void Draw(Graphics g, double scale, int ox, int oy);
		void Print(Graphics g);
		void Undo();
		void Redo();
		Rectangle2D Bounds { get; }
	}
}
