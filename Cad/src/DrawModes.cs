/*
 * Names two drawing states: normal rendering and highlighted rendering.
 */
namespace Cad
{
	public enum DrawModes
	{ NormalMode, HighLightMode };
}
