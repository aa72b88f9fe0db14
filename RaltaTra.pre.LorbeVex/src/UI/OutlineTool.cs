/*
 * Tool for drawing a building's outer wall line as a polyline. It collects points in the inherited
 * _points list and, through MakeGlyph, turns them into a single Outline glyph. Colors, name and
 * both panels are static, so every instance shares them, and each panel is rebuilt on access if it
 * has been disposed. Placement is always allowed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

using Geometry;
using Cad;

using RaltaTra.pre.LorbeVex.Data;


namespace RaltaTra.pre.LorbeVex.UI
{
	[Serializable]
	[DefaultProperty("Name")]
	public class OutlineTool : PolygonGlyphTool
	{
		private static Color _lineColor;
		private static Color _backColor;
		private static Color _foreColor;
		private static Brush backBrush = null;

		public const int MAXSIZE = 100;	// 最大コンボ数

		private static string _name ;
		private static Panel _infoPanel;
		private static HintOutlinePanel _hintPanel;

		static OutlineTool()
		{
			_name = "外壁線" ;
			_lineColor = Color.Black;
			_backColor = Color.White;
			_foreColor = Color.White;
			_hintPanel = new HintOutlinePanel() ;
			_infoPanel = new Panel() ;
		}

		public OutlineTool()
		{
		}

        public override Glyph Dummy
        {
            // The getter always returns null, and the setter discards whatever value it is given.
            get { return null; }
            set { ; }
        }

        public static Control InfoPanel 
		{
			get {
				// Recreating the panel lets callers keep using InfoPanel after a form that hosted
				// it has disposed it.
				if ( _infoPanel == null || _infoPanel.IsDisposed ) {
				    _infoPanel = new Panel() ;
				}
				return _infoPanel;
			}
		}

		public override Control HintPanel 
		{
			get {
				if ( _hintPanel == null || _hintPanel.IsDisposed ) {
					_hintPanel = new HintOutlinePanel() ;
				}
				return _hintPanel;
			}
		}

		public override void DrawRubberBand(Graphics g, Point p1, Point p2)
		{
			Pen pen = new Pen(System.Drawing.Color.LightGreen, 3) ;
			g.DrawLine(pen, p1, p2) ;
		}

		public override void DrawProcess(Graphics g, float scale, int ox, int oy)
		{
			// Graphics.DrawLines needs at least two points, so nothing is drawn for zero or one
			// point.
			if ( _points.Count > 1 ) {
				Point[] ar = new Point[_points.Count];

				for ( int i=0 ; i<_points.Count ; i++ ) {
					// Y is negated because screen Y grows downward. For example, point (2,3) at
					// scale 10 gives (20,-30), and offsets (100,50) move it to (120,20).
					PointF pft = new PointF(_points[i].x * scale, -(_points[i].y * scale));
					ar[i] = Point.Round(pft);
					ar[i].X += ox ;
					ar[i].Y += oy ;
				}
				Color c = Color.FromArgb(150,Color.Black);
				g.DrawLines(new Pen(c, 4), ar);	// 輪郭線を書く
			}
		}

		public override void DrawPreview(Graphics g, double scale, int ox, int oy, int cx, int cy, Point2D cp)
		{
		}

		/// <summary>
		///  このツールが保持するオブジェクトを作成し戻り値で返す
		/// </summary>
        public override Glyph[] MakeGlyph()
        {
			// All collected points go into one Outline.
			Outline[]  g1 = { 
							new Outline(_points)
						} ;

			g1[0].Name = "外周線" ;
			Glyph[] ret =  g1 ;
            return ret;
        }

		/// <summary>
		/// 自分の複製を作る
		/// </summary>
        public override CadTool Clone()
		{
			// Nothing is copied from this instance; the shared settings live in static fields.
			OutlineTool clone = new OutlineTool();
			return clone;
		}

		public override bool IsPlaceable(Point2D p, CadDocument document)
		{
			return true;
		}

		public override bool IsPlaceable(Glyph g, CadDocument document)
		{
            return true;
        }
    }
}
