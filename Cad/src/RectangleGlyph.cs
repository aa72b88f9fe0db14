/*
 * Provides an abstract base for shapes defined by two points held in _points. Bounds, size, area,
 * length, hit tests and moves are all derived from the first two entries only. The drawing methods
 * are empty virtual hooks except DrawBound, which marks the four corners of the bounds in screen
 * space. The selection flag, listener, view mode and the ValueChanged event are excluded from
 * serialization, so a deserialized glyph starts unselected with no listener and no subscribers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Geometry;

namespace Cad
{
	///<summary> 
	/// 2점으로 만들어지는 기본도형(직선, 사각형, 타원 등)을 표현하는 클래스
	///</summary>
	[Serializable()]
	[DefaultProperty("Name")]
	public abstract class RectangleGlyph : Glyph
	{
		protected string _name;
		protected Geometry.Point2D[] _points;
		/// <summary>
		/// Defaults to 2. The vertexCount-only constructor leaves it at 2 whatever array size it
		/// allocates, while the point-array constructor sets it to vertexCount.
		/// </summary>
		protected int _pCount = 2;
		protected bool _showLine;
		protected bool _showFace;
		[NonSerialized] protected bool _selected;
		[NonSerialized] protected GlyphListener _listener;
		[NonSerialized] protected GlyphViewMode _viewMode;
		public string sign;
		[field: NonSerialized] public event EventHandler ValueChanged;

		/// <summary>
		/// Allocates vertexCount empty slots. Slots 0 and 1 must be filled before Bounds, Move,
		/// Length or DrawBound run, since those read them directly.
		/// </summary>
		public RectangleGlyph(int vertexCount)
		{
			_points = new Geometry.Point2D[vertexCount];
			_showLine	= true;
			_showFace = false;
		}

		/// <summary>
		/// Builds a new Point2D from each of the first vertexCount entries of pnts, so pnts must
		/// hold at least that many points.
		/// </summary>
		public RectangleGlyph(int vertexCount, Geometry.Point2D[] pnts)
		{
			_points = new Geometry.Point2D[vertexCount];
			for(int i = 0;i < vertexCount;i++)
				_points[i] = new Geometry.Point2D(pnts[i].x, pnts[i].y);
			_pCount = vertexCount;
			_showLine	= true;
			_showFace = false;
		}

		public RectangleGlyph(Geometry.Point2D s, Geometry.Point2D e)
		{
			_points = new Geometry.Point2D[2];
			_points[0] = new Geometry.Point2D(s);
			_points[1] = new Geometry.Point2D(e);
			_pCount = 2;
			_showLine	= true;
			_showFace = false;
		}
		public GlyphListener Listener { set { _listener = value; } }
		public virtual void Draw(Graphics g, double scale, int ox, int oy) {}
		public virtual void Print(Graphics g, double scale, int ox, int oy) {}
		public virtual void Draw(Graphics g, double scale, int ox, int oy, int key) {}
		public virtual void DrawMarker(Graphics g, double scale, int ox, int oy) {}
		public virtual void DrawHighlight(Graphics g, double scale, int ox, int oy) {}


		#region draw public function
		/// <summary>
		/// Fills a 4-by-4 pixel black square centred on each corner of the screen-space bounds. For
		/// example, with s = 2 and a corner at (100, 50), the square spans x 98 to 102 and y 48 to
		/// 52.
		/// </summary>
		public virtual void DrawBound(Graphics g, double scale, int ox, int oy)
		{
			int s = 2;
			System.Drawing.RectangleF rect = Bounds().rectangleF(scale, ox, oy);
			RectangleF[] rectangles = new RectangleF[4];
			rectangles[0] = new RectangleF(rect.Left-s, rect.Top-s, s*2, s*2);
			rectangles[1] = new RectangleF(rect.Right-s, rect.Top-s, s*2, s*2);
			rectangles[2] = new RectangleF(rect.Right-s, rect.Bottom-s, s*2, s*2);
			rectangles[3] = new RectangleF(rect.Left-s, rect.Bottom-s, s*2, s*2);
			g.FillRectangles(System.Drawing.Brushes.Black, rectangles);
		}

		#endregion

		#region normal functions
		/// <summary>
		/// Takes min and max of points 0 and 1 so their order does not matter, with top as the
		/// larger y. For example, (5,1) and (2,4) give left 2, right 5, bottom 1 and top 4. Any
		/// further vertices are ignored.
		/// </summary>
		public Geometry.Rectangle2D Bounds()
		{
			double left = Math.Min(_points[0].x, _points[1].x);
			double rgt = Math.Max(_points[0].x, _points[1].x);
			double top = Math.Max(_points[0].y, _points[1].y);
			double btm = Math.Min(_points[0].y, _points[1].y);
			return new Geometry.Rectangle2D(btm, top, left, rgt);
		}
		public double Area()
		{ return this.Bounds().area(); }
		#endregion

		#region properties
		public bool Selected { get { return _selected; } set { _selected = value; } }
		/// <summary>
		/// The point test asks these bounds about p, while the rectangle test asks the given
		/// rectangle about these bounds, so the two queries run in opposite directions.
		/// </summary>
		public Geometry.IncludeProperty Intersects(Geometry.Point2D p){ return Bounds().intersects( p ); }
		public Geometry.IncludeProperty Intersects(Geometry.Rectangle2D rect){ return rect.intersects( Bounds() ); }
		public Geometry.IncludeProperty Intersects(RectangleGlyph rg){ return rg.Bounds().intersects( Bounds()); }
		#endregion

		#region IGlyph implementation
		public string Name { get { return _name; } set { _name = value; } }
		public int VertexCount { get{ return _pCount; } }
		/// <summary>
		/// The setter swaps in a new array without changing VertexCount.
		/// </summary>
		public Geometry.Point2D[] Vertex 
		{ 
			get{ return _points; } 
			set{ _points = value; }
		}

		public System.Windows.Forms.Control InfoPalette { get { return null; } }
		public void SetInfoPalette(System.Windows.Forms.Control InfoPalette){}
		public void AddInfoPalette(){}

		/// <summary>
		/// StartPoint and EndPoint map onto slots 0 and 1, the same points that Bounds, Move and
		/// Length use.
		/// </summary>
		public Geometry.Point2D StartPoint
		{
			get{ return _points[0]; }
			set{ _points[0] = value; }
		}

		public Geometry.Point2D EndPoint
		{
			get{ return _points[1]; }
			set{ _points[1] = value; }
		}
		public double Width { get { return this.Bounds().width(); } }
		public double Height { get { return this.Bounds().height(); } }

		/// <summary>
		/// Shifts only points 0 and 1 by dp. For example, (2,3) moved by (1,-1) becomes (3,2), and
		/// any other vertices stay where they are.
		/// </summary>
		public void Move(Geometry.Point2D dp)
		{
			_points[0].x += dp.x;
			_points[0].y += dp.y;

			_points[1].x += dp.x;
			_points[1].y += dp.y;
		}

		abstract public System.Windows.Forms.Control InformationPanel { get; }

		public RectangleGlyph Copy() { return null; }

		public bool Visible { get; set; }
		public bool Transparent { get; set; }
		/// <summary>
		/// Norm of the vector from point 0 to point 1.
		/// </summary>
		public double Length { get { return  (_points[1] - _points[0]).norm(); } }
		#endregion

		/// <summary>
		/// Assigns the other glyph's delegate, so this glyph raises ValueChanged to the same
		/// handlers. Because delegates are immutable, later subscriptions to either glyph do not
		/// reach the other.
		/// </summary>
		protected void CopyValueChanged(RectangleGlyph another)
		{ ValueChanged = another.ValueChanged; }
	}
}
