/*
 * Creates a Window between two clicked points on the shown story, using the window type selected
 * in this handler's own hint panel at the second click.
 */
using System.Windows.Forms;
using Cad;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class AddWindowHandler : AddTwoPointsDataHandler
    {
        public override Data.DocumentData CreateData(int story, Geometry.PointF2D a, Geometry.PointF2D b)
        {
            return new Window(story, a, b,hint.WindowType);
        }

        HintWindowPanel hint = new HintWindowPanel();
        public override Control HintPanel
        {
            get { return hint; }
        }

    }
}
