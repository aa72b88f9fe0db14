/*
 * Lists the grid drawing styles, including an option for no grid.
 */
namespace Cad
{
	public enum GridStyle
	{ NONE, DOT, LINE, CrossWeight };
}
