/*
 * Places a single point: the first click that IsPlaceable accepts is stored as the point and
 * completes the tool at once through CallFinish, so there is no intermediate state. Clearing and
 * undo do nothing here, and the last stored point stays in place.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Cad
{
    /// <summary>
    /// 점을 작도하기 위한 도구
    /// </summary>
    public abstract class PointGlyphTool : CadTool
    {
        protected Geometry.Point2D _point = null;

        protected PointGlyphTool() : base() { }

        #region CadTool member
        public override Geometry.Point2D    StartPoint  { get { return _point; } }
        public override string Name
        {
            get { return "PointGlyphTool"; }
        }
        public override bool IsGridSnap     { get { return true;  } }
        public override bool IsStartPointSnap   { get { return false; } }

        /// <summary>
        /// A rejected click returns False and leaves any previously stored point untouched.
        /// </summary>
        public override AddPointStatus AddPoint(Geometry.Point2D p,CadDocument document)
        {
            if( IsPlaceable(p, document))
            {
                _point = p;
                    
                // 주의: 완료
                CallFinish(this);
                return AddPointStatus.Finish;
            }
            else
                return AddPointStatus.False;
        }
        public override void RemoveAll()                 { }
        public override void RemovePoint()
        {
            RemoveAll();
        }        
        #endregion CadTool member
    }
}
