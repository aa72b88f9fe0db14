namespace Cad
{
	/// <summary>
	/// Modes a host passes to CadPanel.setMode (the InputPanel modes).
	/// </summary>
	public static class CadControlModes
	{
		public const int EditMode = InputPanel.INPUTMODE;
		public const int SelectMode = InputPanel.SELECTMODE;
	}
}
