namespace Cad
{
	/// <summary> 툴을 선택했을 때의 핸들러</summary>
	public delegate void ToolSelectedEventHandler(object sender, ToolSelectedEventArgs e);
}
