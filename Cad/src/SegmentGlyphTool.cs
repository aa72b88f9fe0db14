/*
 * Builds a segment from two clicks and checks placement twice. Each click must pass IsPlaceable as
 * a point, and on the second click the pending glyph from Dummy must pass IsPlaceable as well. The
 * first click stores the start and sets _hasPrev; a successful second click stores the end and
 * completes the tool through CallFinish. ShowAlert is abstract and is invoked while no start point
 * is held.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Cad
{
    /// <summary>
    /// 선분 글리프를 작도하기 위한 도구.
    /// </summary>
    public abstract class SegmentGlyphTool : CadTool
    {
        public abstract void ShowAlert();

        protected Geometry.Point2D _start               = null;
        protected Geometry.Point2D _end                 = null;
        protected bool _hasPrev                         = false;

        protected SegmentGlyphTool() : base() { }

        #region CadTool member
        public override Geometry.Point2D    StartPoint  { get { return _start;                  } }
        public           Geometry.Point2D    EndPoint    { get { return _end;                    } }
        public override string               Name        { get { return "SegmentGlyphTool";       } }
        public override bool                 IsGridSnap  { get { return true;                    } }
        public override bool                 IsStartPointSnap { get { return false;               } }

        public override AddPointStatus AddPoint(Geometry.Point2D p,CadDocument document)
        {
            // Runs before the placement check, so it fires on every click until a start point is
            // accepted, rejected clicks included.
            if( !_hasPrev)
                ShowAlert();
            if( IsPlaceable(p, document))
            {
                if( _hasPrev)
                {
                    if ( !_start.Equals(p))
                    { 
                        // _end is assigned before the Dummy check and reset to null when that
                        // check fails, so a refused end point leaves the tool still holding its
                        // start point.
                        _end                = p;
                        if( IsPlaceable(Dummy,document))
                        {
                            // 주의: 완료
                            CallFinish(this);
                            return AddPointStatus.Finish;
                        }
                        else
                        {
                            // 배치 금지
                            _end = null;
                            return AddPointStatus.False;
                        }
                    }
                    else
                        return AddPointStatus.False;
                }
                else
                {
                    _hasPrev = true;
                    _start = p;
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
        public override void RemovePoint()
        {
            RemoveAll();
        }
        
        #endregion CadTool member
        
        /// <summary>
        /// Draws the live segment between the two screen points as a 3-pixel light green line.
        /// </summary>
        public override void DrawRubberBand(Graphics g, Point p1, Point p2) 
        { 
            Pen p = new Pen(Color.LightGreen,3f);
            g.DrawLine(p,p1,p2);
        }
        public override void DrawProcess(Graphics g, float scale, int ox, int oy) 
        { 
        }

        public override void DrawPreview(Graphics g, double scale, int ox, int oy, int cx, int cy, Geometry.Point2D cp) 
        { 
        }
    }
}
