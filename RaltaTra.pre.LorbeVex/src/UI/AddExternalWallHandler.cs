/*
 * Creates an external wall between two picked points, on a layer that the document chooses for
 * that span.
 */
using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    class AddExternalWallHandler : AddTwoPointsDataHandler
    {
        #region CadMouseHandler メンバ

        public override DocumentData CreateData(int story, Geometry.PointF2D a, Geometry.PointF2D b)
        {
            var layer = Document.Instance.GetExternalWallLayer(story, a, b);
            // A negative layer means the document found no layer for this span, so no wall is
            // built and null is returned.
            if (layer < 0)
                return null;

            return new ExternalWall(story, a, b, layer, hint.Type);
        }

        private HintExternalWallPanel hint = new HintExternalWallPanel();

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
