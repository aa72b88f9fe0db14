/*
 * Polygon tool that builds a Room glyph either from two rectangle corners or from clicked points,
 * with the room type taken from the shared static hint panel. The constructor starts in rectangle
 * mode and registers the tool with that panel. Rubber-band and in-progress drawing depend on
 * InputMode. MakeGlyph expands a two-corner rectangle into a closed ring before building the room.
 * AddPoint refuses input until a type is chosen, and point placement defers to the
 * DocumentManager's room check.
 */
using System.Drawing;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using Cad;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class RoomTool : PolygonGlyphTool
    {

        public RoomTool()
        {
            InputMode = InputModes.Rect;
            // The panel is static, so it refers to the most recently constructed RoomTool, clones
            // included.
            _hintPanel.RoomTool = this;
        }

        public override void DrawRubberBand(Graphics g, Point p1, Point p2)
        {
            // キャンバスに矩形を描く
            Pen pen = new Pen(Color.LightGreen, 3);
            if (InputMode == InputModes.Rect)
            {
                // Normalises the two corners so the rectangle is drawn correctly for a drag in any
                // direction.
                int x = System.Math.Min(p1.X, p2.X);
                int y = System.Math.Min(p1.Y, p2.Y);
                int w = System.Math.Abs(p1.X - p2.X);
                int h = System.Math.Abs(p1.Y - p2.Y);
                g.DrawRectangle(pen, x, y, w, h);
            }
            else
            {
                g.DrawLine(pen, p1, p2);
            }
        }

        /// <summary>
        /// Runs only in point mode with two or more points. Each point is scaled, y is negated
        /// because screen y grows downward, and the origin offsets are added. For example, point
        /// (2,3) with scale 10, ox 100 and oy 200 gives (120,170).
        /// </summary>
        public override void DrawProcess(Graphics g, float scale, int ox, int oy)
        {
            // ポリゴン描画処理中の描画
            if (InputMode == InputModes.Point && _points.Count > 1)
            {
                Point[] array = new Point[_points.Count];
                for (int i = 0; i < _points.Count; i++)
                {
                    PointF fp = new PointF((float)(_points[i].x * scale), -(float)(_points[i].y * scale));
                    array[i] = Point.Round(fp);
                    array[i].X += ox;
                    array[i].Y += oy;
                }
                // Black with alpha 150 of 255, so the in-progress outline is semi-transparent.
                Color color = Color.FromArgb(150, Color.Black);
                g.DrawLines(new Pen(color, 4), array);
            }
        }

        /// <summary>
        /// No preview is drawn for this tool.
        /// </summary>
        public override void DrawPreview(Graphics g, double scale, int ox, int oy, int cx, int cy, Point2D cp)
        {
        }

        /// <summary>
        /// Modifies _points in place. Rectangle mode expects exactly two opposite corners in it.
        /// </summary>
        public override Glyph[] MakeGlyph()
        {
            Glyph[] array = new Glyph[1];
            RoomType type = _hintPanel.RoomType;
            PointF2D c;
            PointF2D d;

            // For example, corners (0,0) and (4,3) give c=(4,0) and d=(0,3), so the list becomes
            // (0,0),(4,0),(4,3),(0,3),(0,0).
            if (InputMode == InputModes.Rect)
            {
                c = new PointF2D(_points[1].x, _points[0].y);
                d = new PointF2D(_points[0].x, _points[1].y);
                // c は _points[0] ,_points[1]の間
                _points.Insert(1, c);
                _points.Add(d);
                // _points[0]を一番後ろに追加
                _points.Add(new PointF2D(_points[0]));
            }
            // The type is read from the shared panel when the glyph is made.
            array[0] = new Room(_points, type);
            array[0].Name = "用途（部屋）";
            return array;
        }

        /// <summary>
        /// Returns a new tool in rectangle mode; no points or mode are carried over.
        /// </summary>
        public override CadTool Clone()
        {
            return new RoomTool();
        }

        public override string Name
        {
            get
            {
                return "RoomTool";
            }
        }

        private static HintRoomPanel _hintPanel = new HintRoomPanel();
        public override Control HintPanel
        {
            get
            {
                if (_hintPanel == null || _hintPanel.IsDisposed)
                {
                    _hintPanel = new HintRoomPanel();
                }
                return _hintPanel; 
            }
        }

        private static RoomInfoPanel _infoPanel = new RoomInfoPanel();
        public static RoomInfoPanel InfoPanel
        {
            get
            {
                if (_infoPanel == null || _infoPanel.IsDisposed)
                {
                    _infoPanel = new RoomInfoPanel();
                }
                return _infoPanel;
            }
        }

        public override bool IsGridSnap
        {
            get
            {
                return true;
            }
        }

        public override bool IsStartPointSnap
        {
            get
            {
                // Start-point snapping is on only in point mode.
                if (InputMode == InputModes.Point)
                {
                    return true;
                }
                return false;
            }
        }

        private bool IsSelfPlaceable(Point2D p)
        {
            return true;
        }

        public override bool IsPlaceable(Point2D p, CadDocument document)
        {
            DocumentManager dm = document as DocumentManager;
            // Whether a point is placeable depends on the currently selected room type.
            return dm.IsRoomPlaceable(p, _hintPanel.RoomType);
        }

        public override bool IsPlaceable(Glyph g, CadDocument document)
        {
            return true;
        }

        public override AddPointStatus AddPoint(Point2D p, CadDocument document)
        {
            // Without a chosen type, a modal alert appears and Invalid is returned, so no point is
            // added.
            if(_hintPanel.RoomType == RoomType.Null)
            {
                AlertForm form = new AlertForm("仕様の未選択", "用途・室名を選択してください。",false,false);
                form.ShowDialog();
                return AddPointStatus.Invalid;
            }
            return base.AddPoint(p, document);
        }

        /// <summary>
        /// Resets the shared hint panel, which affects every RoomTool.
        /// </summary>
        public static void Initialize()
        {
            _hintPanel.Initialize();
        }
    }
}
