/*
 * Adds a camera defined by two picked points, and turns snapping off while the tool is active so
 * the points follow the raw cursor.
 */
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class AddCameraHandler : AddTwoPointsDataHandler
    {
        private HintCameraPanel hint = new HintCameraPanel();
        #region CadMouseHandler メンバ

        public override void OnBegin(CadView view)
        {
            // OnEnd turns snapping back on, so OnBegin and OnEnd must be called in pairs or
            // snapping stays off.
            view.IsSnapping = false;
        }
        public override void OnEnd(CadView view)
        {
            view.IsSnapping = true;
        }

        public override DocumentData CreateData(int story, Geometry.PointF2D a, Geometry.PointF2D b)
        {
            // The camera height comes from the hint panel when the second point completes.
            return new Camera(story, a, b, hint.CameraHeight);
        }

        public override Control HintPanel
        {
            get
            {
                return hint;
            }
        }

        #endregion
    }
}
