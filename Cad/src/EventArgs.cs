using System;
using System.Drawing;
using Geometry;

namespace Cad
{
	///<summary> 도형원소가 변했을 때의 메시지를 정의했다. </summary>
	public class GlyphEventArgs :System.EventArgs
	{
		private Glyph _glyph;
		private Point2D _point;

		/// <summary>
		/// The point starts at the origin until the sender sets it.
		/// </summary>
		public GlyphEventArgs(Glyph glyph) { _glyph = glyph; _point = new Geometry.Point2D(0, 0); }
		public Glyph Glyph { get { return _glyph; } }
		public Geometry.Point2D Point { get { return _point; } set { _point = value; } }
	}


	///<summary> 마우스 선택에 대한 메시지를 설계할 수 있도록 한다.
	///</summary>
	public class SelectionEventArgs : System.EventArgs
	{
		private System.Drawing.Point _location;
		private bool _append;

		public SelectionEventArgs(Point location, bool append) 
		{ _location = location; _append = append; }
		public Point Location { get { return _location; } }
		public bool Append { get { return _append; } }
	}

	///<summary> 툴이 바뀔 때을 정의했다.</summary>
	public class ModeChangedEventArgs : System.EventArgs
	{
		CadTool m_oldtool;
		CadTool m_newtool;

		public ModeChangedEventArgs(CadTool oldtool, CadTool newtool)
		{ m_oldtool = oldtool; m_newtool = newtool; }
		public CadTool OldTool { get { return m_oldtool;} }
		public CadTool NewTool { get { return m_newtool;} }
	}


	/// <summary> 툴이 선택되었을 때의 이벤트 핸들러</summary>
	public class ToolSelectedEventArgs:System.EventArgs
	{
		private string tool;
		public ToolSelectedEventArgs(string t) { tool = t; }
		public string Tool { get {return tool;} }
	}
}
