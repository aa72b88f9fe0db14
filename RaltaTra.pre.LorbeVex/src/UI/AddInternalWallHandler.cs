/*
 * Turns two clicked points into an InternalWall on the shown story, using the two-click flow of
 * AddTwoPointsDataHandler, and shows a hint panel that belongs to each handler instance.
 */
using System.Windows.Forms;
using Cad;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class AddInternalWallHandler : AddTwoPointsDataHandler
    {
        public override Data.DocumentData CreateData(int story, Geometry.PointF2D a, Geometry.PointF2D b)
        {
            return new InternalWall(story, a, b);
        }

        HintInternalWallPanel hint = new HintInternalWallPanel();
        public override Control HintPanel
        {
            get
            {
                return hint;
            }
        }
    }
}
