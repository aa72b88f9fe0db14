/*
 * Represents a drawable segment glyph held as an array of vertices; the first two vertices act as
 * start and end for bounds, hit testing, direction and overlap checks. The public Bounds and
 * Intersects members wrap protected virtual _implement methods, so subclasses can change the
 * geometry tests while callers keep one entry point. Slope classification drives Position,
 * colinearity, overlap and containment. Horizontal and vertical segments are compared by exact
 * coordinates, while diagonal ones defer to Segment2D. Selection, listener, view mode and change
 * subscribers are excluded from serialization.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using Geometry;

namespace Cad
{
    /// <summary>
    /// 선분 글리프.
    /// 
    /// </summary>
    [Serializable()]
    [DefaultProperty("Name")]
    public abstract class SegmentGlyph : Glyph
    {
        /// <summary>
        /// Vertex storage. Slots 0 and 1 are the start and end read by the geometry members below,
        /// so the array must hold at least two points before those members are used.
        /// </summary>
        protected Point2D[] _points;
        protected bool _showLine,_showFace;
        [NonSerialized]protected bool _selected;
        [NonSerialized]
        protected GlyphListener _listener;
        [NonSerialized]
        protected GlyphViewMode        _viewMode;
        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate, so handlers are
        /// not persisted along with the glyph.
        /// </summary>
        [field:NonSerialized]
        public event EventHandler ValueChanged;  // 값 변경 이벤트 
        /// <summary>
        /// Count reported by VertexCount. It stays 2 unless the array-copying constructor sets it.
        /// </summary>
        protected int _pCount = 2;
        public string sign;

        public abstract Control InformationPanel { get; }

        /// <summary>
        /// Allocates vertexCount empty slots and leaves _pCount at its default of 2, so vertices
        /// must be assigned before any geometry member is used.
        /// </summary>
        public SegmentGlyph(int vertexCount)
        {
            this._points   = new Point2D[vertexCount];
            this._showLine = true;
            this._showFace = false;
        }
        /// <summary>
        /// 선분 글리프의 생성자.
        /// </summary>
        /// <param name="vertexCount"></param>
        public SegmentGlyph(int vertexCount, Point2D[] pnts)
        {
            // Each point is copied into a new Point2D, so later changes to the caller's array do
            // not move this glyph; pnts must have at least vertexCount entries.
            this._points   = new Point2D[vertexCount];
            for( int i  = 0;i<vertexCount;i++)
            {
                this._points[i] = new Point2D(pnts[i].x, pnts[i].y);
            }

            // 주의: vertexCount를 변경 하면 안된다.    
            this._pCount = vertexCount;
            this._showLine = true;
            this._showFace = false;
        }
        /// <summary>
        /// 선분 글리프의 생성자; 실제 구현에서 이 생성자를 직접 호출 해서는 안됨.
        /// </summary>
        public SegmentGlyph(Point2D s, Point2D e)
        {
            this._points   = new Point2D[2];
            this._points[0] = new Point2D(s);
            this._points[1] = new Point2D(e);

            this._pCount = 2;
            this._showLine = true;
            this._showFace = false;
        }
        public GlyphListener Listener { get { return _listener; } set { _listener = value; } }

        public virtual void Draw(Graphics g, double scale, int ox, int oy) {  }

        public virtual void DrawMarker(Graphics g, double scale, int ox, int oy) { }

        public virtual void Print(Graphics g, double scale, int ox, int oy) { }
        public virtual void Draw(Graphics g, double scale, int ox, int oy,int key) { }

        public virtual void DrawHighlight(Graphics g, double scale, int ox, int oy) { }

        /// <summary>
        /// Marks the four corners of the bounding box with black squares 2*dx = 4 pixels wide, each
        /// centred on a corner after the model bounds are converted to screen coordinates with
        /// scale and offset.
        /// </summary>
        public virtual void DrawBound(Graphics g, double scale, int ox, int oy)
        {
            int dx      = 2;
            RectangleF r= this.Bounds().rectangleF(scale,ox,oy);
            RectangleF[] bounds = new RectangleF[4];
            bounds[0]   = new RectangleF(r.Left - dx    , r.Top - dx     , dx*2  , dx*2);
            bounds[1]   = new RectangleF(r.Right - dx   , r.Top - dx     , dx*2  , dx*2);
            bounds[2]   = new RectangleF(r.Right - dx   , r.Bottom - dx  , dx*2  , dx*2);
            bounds[3]   = new RectangleF(r.Left - dx    , r.Bottom - dx  , dx*2  , dx*2);
            g.FillRectangles(Brushes.Black,bounds);
        }

        public Rectangle2D Bounds() {
            return Bounds_implement();
        }
        /// <summary>
        /// Only the first two vertices count. Bottom is the smaller y and top the larger, as in
        /// model coordinates.
        /// </summary>
        protected virtual Rectangle2D Bounds_implement()    
        {
            double l  = Math.Min(this._points[0].x,this._points[1].x);
            double r = Math.Max(this._points[0].x,this._points[1].x);
            double t = Math.Max(this._points[0].y,this._points[1].y);
            double b = Math.Min(this._points[0].y,this._points[1].y);
            return new Rectangle2D(b,t,l,r);
        }

        public bool Selected
        {
            get{ return _selected;}
            set{ _selected  = value;}
        }
        public IncludeProperty  Intersects(Point2D p)
        {
            return Intersects_implement(p);
        }
        /// <summary>
        /// Hit test against a band 75 units wide on each side of the segment: (dx, dy) is the
        /// segment direction turned by 90 degrees and scaled to length 75. For (0,0)-(10,0) this
        /// gives dx = 0 and dy = 75, with corners (0,-75), (10,-75), (10,75) and (0,75).
        /// </summary>
        protected virtual IncludeProperty Intersects_implement(Point2D p)
        {
            double dx   = this._points[0].y - this._points[1].y;
            double dy   = this._points[1].x - this._points[0].x;
            double dist = Math.Sqrt(dx*dx+dy*dy);
            dx          *= 75/dist; dy *= 75/dist;
            Polygon2D poly  = new Polygon2D(new Point2D[] { new Point2D(this._points[0].x-dx, this._points[0].y-dy), new Point2D(this._points[1].x-dx, this._points[1].y-dy), new Point2D(this._points[1].x+dx, this._points[1].y+dy),new Point2D(this._points[0].x+dx, this._points[0].y+dy)});
            return poly.Intersects(p, 0.0);
        }
        public IncludeProperty Intersects(Rectangle2D rect)
        {
            return Intersects_implement(rect);
        }
        /// <summary>
        /// The default rectangle test uses only the bounding box of the first two vertices, not the
        /// segment line itself.
        /// </summary>
        protected virtual IncludeProperty Intersects_implement(Rectangle2D rect)
        {
            return rect.intersects(this.Bounds());
        }
        protected string _name = "SegmentGlyph";
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 정점의 개수를 리턴 한다.
        /// </summary>
        public int VertexCount      { get { return this._pCount; } }

        /// <summary>
        /// 정점의 배열을 리턴 한다.
        /// </summary>
        public Point2D[] Vertex     
        {
            // The getter hands out the internal array, so edits made through it change the glyph
            // directly.
            get { return this._points; } 
            // Replaces the array itself without touching _pCount, so VertexCount keeps its earlier
            // value.
            set { this._points = value;}
        }

        /// <summary>
        /// 선분의 방향을 리턴 한다.
        /// </summary>
        public float Angle
        {
            // Angle in radians from start to end. Atan gives a value in (-π/2, π/2), and π is
            // added when the segment points toward negative x. For a segment from (0,0) to (-1,1),
            // Atan(1/-1) = -π/4 and the result is 3π/4.
            get
            {
                double dx           = this._points[1].x - this._points[0].x;
                double angle        = Math.Atan((this._points[1].y - this._points[0].y) / dx);
                if (dx < 0.0)
                {
                    angle           = angle + Math.PI;
                }
                return (float)angle;
            }
        }
        /// <summary>
        /// Classifies by end minus start. A segment whose x values match is Vertical even if its y
        /// values match too, so a zero-length segment counts as Vertical.
        /// </summary>
        public SlopeTypes SlopeType()
        {
            Point2D dist    = this._points[1] - this._points[0];
            if( dist.x == 0)                        return SlopeTypes.Vertical;
            else if( dist.y == 0)                   return SlopeTypes.Horizontal;
            else                                    return SlopeTypes.Diagonal; 
        }

        /// <summary>
        /// Returns the fixed coordinate of an axis-aligned segment: y for horizontal, x for
        /// vertical. Diagonal segments yield 0, so Position alone cannot tell them apart from a
        /// line at 0.
        /// </summary>
        public double Position()
        {
            double rtn      = 0.0;
            switch(this.SlopeType())
            {
                case SlopeTypes.Horizontal:         rtn     = this._points[0].y;        break;
                case SlopeTypes.Vertical:           rtn     = this._points[0].x;        break;
                case SlopeTypes.Diagonal:           rtn     = 0.0;
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// 다른 선분 글리프와 공선 상태에 있는 지 알아본다.
        /// </summary>
        /// <param name="sg"></param>
        /// <returns></returns>
        public bool isColinear(SegmentGlyph sg)
        {
            bool b          = false;
            switch(this.SlopeType())
            {
                // Axis-aligned segments are colinear only when sg has the same slope type and
                // exactly the same fixed coordinate; no tolerance is applied here.
                case SlopeTypes.Horizontal:         case SlopeTypes.Vertical:
                    b       = sg.SlopeType() == this.SlopeType() && this.Position() == sg.Position();
                    break;
                // Diagonal segments defer to Segment2D.isColinear with 1.0 as its second argument.
                // Because the branch depends on this glyph's slope, a diagonal glyph tested
                // against a horizontal sg lands here, while the reverse call returns false.
                case SlopeTypes.Diagonal:
                    Segment2D s1    = new Segment2D(this._points[0],this._points[1]);
                    Segment2D s2    = new Segment2D(sg._points[0],sg._points[1]);
                    b               = s1.isColinear(s2, 1.0);
                    break;
            }
            return b;
        }
        /// <summary>
        /// 대상 글리프가 다른 한 점과 공선 상태에 있는 지 알아본다.
        /// </summary>
        /// <param name="p">비교 대상의 점</param>
        /// <returns></returns>
        public bool isColinear(Point2D p)
        {
            Segment2D s1                        = new Segment2D(this._points[0],this._points[1]);
            return s1.isColinear(p, 1.0);
        }
        public bool Laped(SegmentGlyph sg)
        {
            bool b                              =false;
            // Overlap of two colinear segments is measured along y for vertical ones and along x
            // otherwise, with strict inequality. Ranges 0–10 and 10–20 give end1 = 10 <= start2 =
            // 10, so segments that merely touch end to end do not overlap.
            if( this.isColinear(sg))
            {
                double start1 = 0, end1 = 0, start2 = 0, end2 = 0;
                if( this.SlopeType() == SlopeTypes.Vertical)
                {
                    start1                      = Math.Min(this._points[0].y,this._points[1].y);               end1                    = Math.Max(this._points[0].y,this._points[1].y);
                    start2                      = Math.Min(sg.StartPoint.y,sg.EndPoint.y);                     end2                    = Math.Max(sg.StartPoint.y,sg.EndPoint.y);
                }
                else
                {
                    start1                      = Math.Min(this._points[0].x,this._points[1].x);               end1                    = Math.Max(this._points[0].x,this._points[1].x);
                    start2                      = Math.Min(sg.StartPoint.x,sg.EndPoint.x);                     end2                    = Math.Max(sg.StartPoint.x,sg.EndPoint.x);
                }
                if( end2 <= start1 || end1 <= start2)           b                   = false;
                else                                            b                   = true;
            }
            else
                b                               = false;
            return b;
        }
        /// <summary>
        /// 대상 글리프가 한 점과 겹치는 에 있는 지 알아본다.
        /// </summary>
        /// <param name="p">비교 대상의 점</param>
        /// <returns></returns>
        public bool Laped(Point2D p)
        {
            bool b                              =false;
            // The point must be colinear and lie strictly between the ends. For a segment spanning
            // x 0 to 10, p.x = 0 or 10 gives false and p.x = 4 gives true.
            if( this.isColinear(p))
            {
                double start1 = 0, end1 = 0, start2 = 0;
                if( this.SlopeType() == SlopeTypes.Vertical)
                {
                    start1                      = Math.Min(this._points[0].y,this._points[1].y);               end1                    = Math.Max(this._points[0].y,this._points[1].y);
                    start2                      = p.y;                                                          
                }
                else
                {
                    start1                      = Math.Min(this._points[0].x,this._points[1].x);               end1                    = Math.Max(this._points[0].x,this._points[1].x);
                    start2                      = p.x;
                }
                if( start2 <= start1 || end1 <= start2)           b                   = false;
                else                                              b                   = true;
            }
            else
                b                               = false;
            return b;
        }
        public Control InfoPalette
        {
            get { return GetInfoPalette(); }
        }
        protected virtual Control GetInfoPalette()
        {
            return null;
        }
        public virtual void SetInfoPalette(Control palette)
        {
        }
        public virtual void AddInfoPalette()
        {
            
        }
        /// <summary>
        /// Start and end map directly to array slots 0 and 1, and the setters store the given
        /// instance rather than a copy.
        /// </summary>
        public Point2D StartPoint
        {
            get { return _points[0];}
            set { _points[0]= value;}
        }
        public Point2D EndPoint
        {
            get { return this._points[1];}
            set { _points[1]= value;}
        }
        public double Width
        {
            get { return (_points[1] - _points[0]).norm(); }
        }
        /// <summary>
        /// Shifts start and end in place by dp; vertices beyond the first two are not moved.
        /// </summary>
        public void Move(Point2D dp)
        {
            _points[0].x    += dp.x;
            _points[0].y    += dp.y;
            _points[1].x    += dp.x;
            _points[1].y    += dp.y;
        }
        public virtual SegmentGlyph copy()
        {
            return null;
        }
        public bool Visible
        {
            get ; set ;
        }
        public bool Transparent
        {
            get; set;
        }
        public double Length
        {
            get { return (_points[1] - _points[0]).norm(); }
        }
        /// <summary>
        /// 반직선과 충돌 하는 지 알아 본다.
        /// 반직선의 y만 1개의 값을 가진다.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool Laped(double p)
        {
            bool rtn            = true;
            Rectangle2D bounds  = this.Bounds();

            // One number is tested against both axes: it hits when it lies strictly inside the
            // bounds' x range or, failing that, the y range. With bounds x 0–10 and y 20–30, p =
            // 25 hits through the y range.
            if( bounds.left() < p && p < bounds.right())
            {
                rtn             = true;
            }
            else if( bounds.bottom() < p && p < bounds.top())
            {
                rtn             = true;
            }
            else
            {
                rtn             = false;
            }
            return rtn;
        }
        /// <summary>
        /// True only for containment between parallel axis-aligned segments: both must be
        /// horizontal or both vertical, on the same fixed coordinate, and another's range must lie
        /// within this one's, ends included. With this spanning x 0–10, another at 2–10 gives true
        /// and 5–12 gives false; any diagonal segment gives false.
        /// </summary>
        public bool Intersects(SegmentGlyph another)
        {
            bool rtn            = false;
            if( another.SlopeType() == SlopeTypes.Horizontal)
            {
                // another의 slope는 수평이다.
                if( this.SlopeType() == SlopeTypes.Horizontal)
                {
                    if( another.Position() == this.Position())
                    {
                        double ls1, le1, ls2, le2;
                        ls1         = Math.Min(this.StartPoint.x,this.EndPoint.x);      le1         = Math.Max(this.StartPoint.x,this.EndPoint.x);
                        ls2         = Math.Min(another.StartPoint.x,another.EndPoint.x);le2         = Math.Max(another.StartPoint.x,another.EndPoint.x);
                        if(ls2 >= ls1 && le2 <= le1)                    rtn         = true;
                        else                                            rtn         = false;
                    }
                    else
                        rtn         = false;
                }
                else
                    rtn         = false;
            }
            else if( another.SlopeType() == SlopeTypes.Vertical)
            {
                if( this.SlopeType() == SlopeTypes.Vertical)
                {
                    if( another.Position() == this.Position())
                    {
                        double ls1, le1, ls2, le2;
                        ls1         = Math.Min(this.StartPoint.y,this.EndPoint.y);      le1         = Math.Max(this.StartPoint.y,this.EndPoint.y);
                        ls2         = Math.Min(another.StartPoint.y,another.EndPoint.y);le2         = Math.Max(another.StartPoint.y,another.EndPoint.y);
                        if(ls2 >= ls1 && le2 <= le1)                    rtn         = true;
                        else                                            rtn         = false;
                    }
                    else
                        rtn         = false;
                }
                else
                    rtn         = false;
            }
            else
                rtn             = false;
            return rtn;
        }

        public Orientation Orientation
        {
            get 
            {
                Orientation rtn = Cad.Orientation.Other;
                // A vertical segment with start Y <= end Y is West, otherwise East. A horizontal
                // one with start X <= end X is North, otherwise South. A diagonal one is Other,
                // and a zero-length segment meets the vertical test first and is West.
                if( this.StartPoint.X == this.EndPoint.X)
                {
                    if( this.StartPoint.Y <= this.EndPoint.Y)            rtn  = Orientation.West;
                    else                                                rtn  = Orientation.East;
                }
                else if( this.StartPoint.Y == this.EndPoint.Y)
                {
                    if( this.StartPoint.X <= this.EndPoint.X)            rtn  = Orientation.North;
                    else                                                rtn  = Orientation.South;
                }
                return rtn;
            }
        }

        protected void CopyValueChanged(SegmentGlyph another)
        {
            // Copies another's subscriber list as it is now. Delegates are immutable, so handlers
            // added to either glyph afterwards are not shared.
            this.ValueChanged                	= another.ValueChanged;
        }

        public Segment2D Segment2D
        {
            get
            {
                return new Segment2D(this.StartPoint,this.EndPoint);
            }
        }
    }
}
