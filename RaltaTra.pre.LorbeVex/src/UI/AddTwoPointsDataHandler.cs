/*
 * Base for tools that create one document item from two clicks. The first click stores a point;
 * the second builds the item through CreateData and adds it to the document. Subclasses supply
 * CreateData and can read HasPrevPoint and PrevPoint to draw their own preview.
 */
using System.Drawing;
using System.Windows.Forms;
using Cad;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI
{
    public abstract class AddTwoPointsDataHandler : CadMouseHandler
    {
        /// <summary>
        /// May return null, in which case nothing is added.
        /// </summary>
        public abstract Data.DocumentData CreateData(int story, PointF2D a, PointF2D b);

        bool hasPrev = false;
        PointF2D prev;

        public override void OnClick(Point p, CadView view)
        {
            PointF2D cp = view.CursorPosition;
            // A second click on the same spot as the first counts as a fresh first click. It only
            // replaces prev, so no zero-length item is built.
            if (hasPrev && cp != prev)
            {
                Data.DocumentData info = CreateData(view.ShownStory, prev,cp);
                if (info != null)
                {
                    Data.Document.Instance.Add(info);
                }
                // This reset also happens when CreateData returns null, so the next click always
                // starts a new pair.
                hasPrev = false;
            }
            else
            {
                prev = cp;
                hasPrev = true;
            }
        }

        public override void Draw(Graphics g, CadView view)
        {
            if (hasPrev)
            {
                Pen pen = new Pen(Color.LightGreen, 3);
                Point p = view.RealToClient(prev);
                Point cp = view.RealToClient(view.CursorPosition);
                g.DrawLine(pen, p, cp);
            }
        }

        public bool HasPrevPoint
        {
            get
            {
                return hasPrev;
            }
        }

        private PointF2D _prev;
        public PointF2D PrevPoint
        {
            get
            {
                return prev;
            }
        }
    }
}
