namespace Cad
{
	/// <summary> 입력방식이 바뀔 때의 핸들러. </summary>
	public delegate void InputModeChangedHandler(object sender, ModeChangedEventArgs e);
}
