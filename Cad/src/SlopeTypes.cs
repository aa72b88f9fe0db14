/*
 * Declares the slope kinds as one enum.
 */
namespace Cad
{
	/// <summary>
	/// Inclined shares Diagonal's value 2, so the two compare equal and LeadingRight becomes 3.
	/// </summary>
	public enum SlopeTypes
	{ Horizontal, Vertical, Diagonal, Inclined = Diagonal, LeadingRight };
}
