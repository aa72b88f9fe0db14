namespace Cad
{
	/// <summary> 선택에 대한 핸들러</summary>
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}
