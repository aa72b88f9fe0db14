using System.Drawing;

namespace Cad
{
	/// <summary> 마우스 포인터의 이동을 감시하는 핸들러</summary>
	public delegate void PointerMovedHandler(object sender,  System.Drawing.PointF point);
}
