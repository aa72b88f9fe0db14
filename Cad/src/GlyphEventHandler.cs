namespace Cad
{
	/// <summary> GlyphEventHandler에 대한 정의</summary>
	public delegate void GlyphEventHandler(object sender, GlyphEventArgs e);

	/// <summary> 도형원소 변경을 받는 리스너</summary>
	public interface GlyphListener
	{
		/// <summary>
		/// Called after a glyph changes so the listener can refresh.
		/// </summary>
		void HandleGlyphChanged(object sender, GlyphEventArgs e);
	}
}
