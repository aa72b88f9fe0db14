namespace Cad
{
	public enum SlopeTypes
	{ Horizontal, Vertical, Diagonal };
}
