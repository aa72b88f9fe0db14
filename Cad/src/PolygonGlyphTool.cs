/*
 * Collects clicked points into a list to build either a closed polygon or an axis-aligned
 * rectangle, chosen by InputMode each time a point is added. In polygon mode, points accumulate
 * until a click lands on the first point, which closes the shape. In rectangle mode, two opposite
 * corners are enough. Both modes return True while more points are needed, False for a refused
 * click, and Finish after calling CallFinish. RemovePoint steps back one point and RemoveAll
 * starts over.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Linq;
using Geometry;

namespace Cad
{
    /// <summary>
    /// 다각형을 작도하기 위한 도구.
    /// </summary>
    public abstract class PolygonGlyphTool : CadTool
    {
        protected List<PointF2D>    _points;

        protected InputModes        _inputMode;

        public PolygonGlyphTool()
            : base()
        {
            _points     = new List<PointF2D>();
        }
        public enum InputModes
        {
            /// <summary>
            /// Point and Rect are aliases with the same values as Polygon and Rectangle, so either
            /// name selects the same mode.
            /// </summary>
            Polygon,Rectangle,Point = Polygon,Rect = Rectangle
        }
        #region CadTool member
        /// <summary>
        /// Builds a fresh Point2D from the first stored point on each call, or returns null before
        /// any point exists; polygon closing compares clicks against it.
        /// </summary>
        public override Geometry.Point2D    StartPoint      { get { return _points.Count > 0 ? new Geometry.Point2D (_points[0]) : null; } }
        public          InputModes InputMode
        {
            get { return _inputMode; }
            set { _inputMode = value; }
        }
        public override string Name
        {
            get { return "PolygonGlyphTool"; }
        }
        public override bool IsGridSnap     { get { return true; } } 
        public override bool IsStartPointSnap   { get { return true; } }
        public override AddPointStatus AddPoint(Geometry.Point2D p, CadDocument document)
        {
            if( _points == null) _points    = new List<PointF2D>();
            if( InputMode == InputModes.Polygon)
                return AddPointPolygon(p, document);
            else
                return AddPointRectangle(p, document);
        }
        protected AddPointStatus AddPointPolygon(Geometry.Point2D p,CadDocument document)
        {
            if(IsPlaceable(p, document))
            {
                if( _points.Count == 0)
                {
                    _points.Add(new PointF2D(p));
                    return AddPointStatus.True;
                }
                else
                {
                    if( IsSelfPlaceable(new PointF2D(p)))
                    {
                        // Clicking on the first point closes the polygon. The area is taken from
                        // the points before the closing one, and a zero area keeps the tool open.
                        // For example, after (0,0), (10,0), (10,10), a click at (0,0) is appended,
                        // leaving four points whose last repeats the first.
                        if( StartPoint.Equals(p))
                        {
                            Polygon2D polygon    = new Polygon2D(_points);
                            if( polygon.area() == 0) return AddPointStatus.False;
                            _points.Add(new PointF2D(p));
                            CallFinish(this);
                            return AddPointStatus.Finish;
                        }
                        else
                        {
                            _points.Add(new PointF2D(p));
                            return AddPointStatus.True;
                        }
                    }
                    else
                        return AddPointStatus.False;
                }
            }
            else
                return AddPointStatus.False;
        }
        protected AddPointStatus AddPointRectangle(Geometry.Point2D p, CadDocument document)
        {
            if( IsPlaceable(p, document))
            {
                if( _points.Count > 0)
                {
                    PointF2D    pf = new PointF2D(p);
                    // The second corner must differ from the first in both coordinates. With the
                    // first corner at (0,0), a click at (5,0) is refused, while (5,3) finishes
                    // with the two opposite corners stored.
                    if( _points[0].x != pf.x && _points[0].y != pf.y)
                    {
                        _points.Add(pf);
                        CallFinish(this);
                        return AddPointStatus.Finish;
                    }
                    else
                        return AddPointStatus.False;
                }
                else
                {
                    _points.Add(new PointF2D(p));
                    return AddPointStatus.True;
                }
            }
            else
                return AddPointStatus.False;
        }
        /// <summary>
        /// Dummy 글리프(미완료 글리프)에 입력된 점을 제거한다.
        /// </summary>
        public override void RemoveAll()                 
        {
            _points     = new List<PointF2D>();
        }
        public override void RemovePoint()
        {
            // Drops only the most recent point, so one undo step in polygon mode removes one
            // vertex.
            if( _points != null && _points.Count > 0) _points.RemoveAt(_points.Count-1);
        }        
        /// <summary>
        /// 최종으로 추가한 점이 배치될 수 있는지 알아본다.
        /// </summary>
        private bool IsSelfPlaceable(PointF2D p)
        {
            // Compares the new point with the last stored one using PointF2D's == operator; a
            // click judged equal to the previous one is refused.
            if (this._points.Last() == p)
                return false;
            else
                return true;
        }
        #endregion CadTool member
    }
}
