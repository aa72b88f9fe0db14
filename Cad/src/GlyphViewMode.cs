using System.Drawing.Drawing2D;

namespace Cad
{
	/// <summary> 도형 보이기 방식을 표현한다.</summary>
	public enum GlyphViewMode
	{
		/// <summary>
		/// HighLight has no ViewButton state.
		/// </summary>
		Visible, HalfVisible, InVisible, HighLight, Wireframe
	}
}
