/*
 * Lists the view modes. Normal is an alias that shares View2D's value.
 */
namespace Cad
{
	public enum ViewModes
	{ View2D, Parspective, OrthoGraphic, Normal = View2D };
}
