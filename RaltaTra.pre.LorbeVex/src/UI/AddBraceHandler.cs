/*
 * Places a brace between two picked points. The base two-point handler supplies the story and both
 * endpoints.
 */
using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class AddBraceHandler : AddTwoPointsDataHandler
    {
        #region CadMouseHandler メンバ

        public override DocumentData CreateData(int story, Geometry.PointF2D a, Geometry.PointF2D b)
        {
            // The brace type is read from the hint panel only at the moment of creation.
            return new Brace(story, a, b, hint.Type);
        }

        public override Control HintPanel
        {
            get
            {
                return hint;
            }
        }

        #endregion

        private HintBracePanel hint = new HintBracePanel();
    }
}
