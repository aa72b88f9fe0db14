/*
 * Builds a rectangle from two clicks. The first placeable click becomes the start corner and sets
 * _hasPrev, and the second becomes the end corner and completes the tool through CallFinish. The
 * second click is refused only when it equals the start point, so corners that share an x or y
 * value are accepted.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Cad
{
    /// <summary>
    /// 직사각형을 작도하기 위한 도구.
    /// </summary>
    public abstract class RectangleGlyphTool : CadTool
    {
        protected Geometry.Point2D _start               = null;
        protected Geometry.Point2D _end                 = null;
        /// <summary>
        /// True once the start corner is stored; it decides whether the next click is treated as
        /// the first or the second corner.
        /// </summary>
        protected bool _hasPrev                         = false;

        protected RectangleGlyphTool() : base() { }

        #region CadTool member
        public override Geometry.Point2D    StartPoint  { get { return _start; } }
        public override string Name
        {
            get { return "RectangleGlyphTool"; }
        }
        public override bool IsGridSnap                 { get { return true;   } }
        public override bool IsStartPointSnap           { get { return false;  } }
        public override AddPointStatus AddPoint(Geometry.Point2D p,CadDocument document)
        {
            if( IsPlaceable(p, document))
            {
                if( _hasPrev)
                {
                    if (!_start.Equals(p))
                    {
                        _end                = p;
                    
                        // 주의: 완료
                        CallFinish(this);
                        return AddPointStatus.Finish;
                    }
                    else
                        return AddPointStatus.False;
                }
                else
                {
                    _hasPrev    = true;
                    _start      = p;
                    return AddPointStatus.True;
                }
            }
            else
                return AddPointStatus.False;
        }
        /// <summary>
        /// Dummy 글리프(미완료 글리프)에 입력된 점을 제거한다.
        /// </summary>
        public override void RemoveAll()                 { _start   = null;  _end    = null;  _hasPrev   = false; }
        /// <summary>
        /// Clears both corners at once, because a held start corner is the only incomplete state.
        /// </summary>
        public override void RemovePoint()
        {
            RemoveAll();
        }        
        #endregion CadTool member
    }
}
