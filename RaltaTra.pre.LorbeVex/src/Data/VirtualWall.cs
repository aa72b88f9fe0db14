/*
 * Represents one span of wall between pillars on a grid line, built by the diagnosis, and
 * classifies it by whether it has an opening Window and whether its WallComposition is empty.
 * Exactly one of IsTarekabe, IsSolidWall and IsUnionTarget holds for any wall. Two validity flags
 * are set from outside, the opening one by VirtualWallSet.SetOpeningsValid, and they gate
 * Fw_standard. Qw_standard multiplies that strength by the effective length from the base class's
 * IsEffective and ProjectedLength. Union merges adjacent spans, and the drawing colour and dash
 * style follow the same classification.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 見なし壁：通り上の柱間一つ分。耐力壁の構成と、開口があればその窓（たれ壁・腰壁）を持つ。
    /// Made by the diagnosis; not saved.
    /// </summary>
    [Serializable]
    public class VirtualWall : SegmentData
    {
        private const float lineWidth = 100f;
        private static readonly Color solidColor = Color.FromArgb(160, Color.Blue);
        private static readonly Color openingColor = Color.FromArgb(160, Color.Green);
        private static readonly Color nullColor = Color.FromArgb(160, Color.Gray);

        /// <summary>
        /// 開口（たれ壁・腰壁）。開口のない見なし壁では null。
        /// </summary>
        public Window opening;
        /// <summary>
        /// Never null, because the constructor substitutes an empty composition; with no opening,
        /// that makes the wall a union target.
        /// </summary>
        private WallComposition _walls;
        /// <summary>
        /// Starts true, so a wall counts as long enough until told otherwise; the opening flag
        /// starts false, so an opening adds no strength until it is set.
        /// </summary>
        private bool _isBoardValid = true;
        private bool _isOpeningStregthValid;
        /// <summary>
        /// Stays -1 until Number is set; Union does not carry it over.
        /// </summary>
        private int _number = -1;

        public VirtualWall(int story, PointF2D start, PointF2D end, WallComposition walls, Window opening)
            : base(story, start, end)
        {
            _walls = walls ?? new WallComposition();
            this.opening = opening;
        }

        public VirtualWall(VirtualWall org)
            : base(org.Story, new PointF2D(org.StartPoint), new PointF2D(org.EndPoint))
        {
            // Shares the same WallComposition and Window objects with org instead of copying them,
            // so edits through either wall show in both; only the end points are new objects.
            _walls = org._walls;
            opening = org.opening;
            SPillar = org.SPillar;
            EPillar = org.EPillar;
            DataClass = org.DataClass;
            _isBoardValid = org._isBoardValid;
            _isOpeningStregthValid = org._isOpeningStregthValid;
            _number = org._number;
        }

        private static VirtualWallInfoPanel _infoPanel;
        public static VirtualWallInfoPanel InfoPanel
        {
            get
            {
                // Created on first use and again after the form has been disposed; a single panel
                // is shared by all walls.
                if (_infoPanel == null || _infoPanel.IsDisposed)
                {
                    _infoPanel = new VirtualWallInfoPanel();
                }
                return _infoPanel;
            }
        }

        public WallComposition WallComposition
        {
            get { return _walls; }
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// たれ壁・腰壁：開口を持つ見なし壁
        /// </summary>
        public bool IsTarekabe
        {
            get { return opening != null; }
        }

        /// <summary>
        /// 無開口の壁：開口がなく耐力壁がある
        /// </summary>
        public bool IsSolidWall
        {
            get { return opening == null && !_walls.IsNull; }
        }

        /// <summary>
        /// 開口も耐力壁もない柱間。たれ壁の連なりに含めて結合できる。
        /// </summary>
        public bool IsUnionTarget
        {
            // These walls are drawn dashed in the scaled Draw.
            get { return opening == null && _walls.IsNull; }
        }

        /// <summary>
        /// 連続する無開口壁の長さが600mm以上か
        /// </summary>
        public bool IsBoardValid
        {
            get { return _isBoardValid; }
            set { _isBoardValid = value; }
        }

        /// <summary>
        /// 開口の耐力を算入できるか（隣に耐力のある無開口壁がある）
        /// </summary>
        public bool IsOpeningStregthValid
        {
            get { return _isOpeningStregthValid; }
            set { _isOpeningStregthValid = value; }
        }

        /// <summary>
        /// 端が一つでも一致すれば接続している
        /// </summary>
        public bool IsConnect(VirtualWall other)
        {
            // Start–start and end–end matches count too, so walls stored in opposite directions
            // still connect.
            return EndPoint == other.StartPoint || StartPoint == other.EndPoint
                || StartPoint == other.StartPoint || EndPoint == other.EndPoint;
        }

        /// <summary>
        /// 一般診断法の壁基準耐力(kN/m)。無開口壁は600mm以上続くときに壁構成の耐力、開口は隣に耐力壁があるとき
        /// 開口上下の壁構成の耐力、それ以外は0。補強の見なし壁では既存専用の仕様を数えない（DocumentChecker の
        /// InvalidateExistingOnly と同じ）。
        /// </summary>
        public double Fw_standard()
        {
            // Reinforce walls pass true, so specifications for existing walls only drop out of the
            // strength.
            bool invalidateExistingOnly = DataClass == DataClasses.Reinforce;
            if (IsSolidWall)
            {
                // Example: a solid wall in a run shorter than 600 mm has _isBoardValid false and
                // yields 0, however strong its composition.
                return _isBoardValid ? _walls.Strength(10, invalidateExistingOnly) : 0;
            }
            if (IsTarekabe && _isOpeningStregthValid)
            {
                // The strength comes from the composition held by the opening's Window, not from
                // _walls.
                return opening.Walls.Strength(10, invalidateExistingOnly);
            }
            return 0;
        }

        /// <summary>
        /// 壁の耐力(kN)のX,Y成分 = Fw × 有効長さ(m)
        /// </summary>
        public Point2D Qw_standard()
        {
            // Example: Fw 2.0 kN/m and an effective length of (910, 0) mm give (1.82, 0) kN.
            return (0.001 * Fw_standard()) * EffectiveLength();
        }

        /// <summary>
        /// X,Y方向の有効長さ(mm)：効く方向（IsEffective）ごとの投影長さ。45°±1 の壁は両方向に効く。
        /// </summary>
        public Point2D EffectiveLength()
        {
            bool[] e = IsEffective();
            PointF2D m = ProjectedLength();
            // Zeroes the component for each direction the wall does not act in; a wall near 45°
            // keeps both.
            return new Point2D(e[0] ? m.x : 0, e[1] ? m.y : 0);
        }

        /// <summary>
        /// 並んだ二つの見なし壁を一つにする。a の始点から b の終点まで、壁構成は両方の壁を重複なく、開口は
        /// 両方の開口をつないだもの（つなげないときは a の開口）。
        /// </summary>
        public static VirtualWall Union(VirtualWall a, VirtualWall b)
        {
            WallComposition walls = new WallComposition();
            // The flag passed to AddWall differs between a's walls and b's walls.
            for (int i = 0; i < a._walls.Count; i++) walls.AddWall(a._walls[i], false);
            for (int i = 0; i < b._walls.Count; i++) walls.AddWall(b._walls[i], true);

            // When only one side has an opening, that opening is kept; when both do and
            // Window.Union returns null, a's opening is kept.
            Window opening = a.opening ?? b.opening;
            if (a.opening != null && b.opening != null)
            {
                Window union = Window.Union(a.opening, b.opening);
                if (union != null)
                {
                    // The merged window takes its composition and deterioration grade from a only.
                    union.Walls = a.opening.Walls;
                    union.DeteriorationGrade = a.opening.DeteriorationGrade;
                    opening = union;
                }
            }

            VirtualWall wall = new VirtualWall(a.Story, new PointF2D(a.StartPoint), new PointF2D(b.EndPoint), walls, opening);
            wall.SPillar = a.SPillar;
            wall.EPillar = b.EPillar;
            wall.DataClass = a.DataClass;
            // The merged wall is board-valid only if both parts are, and its opening counts if
            // either part's did. Example: a with board true and opening false, and b with board
            // false and opening true, give board false and opening true.
            wall._isBoardValid = a._isBoardValid && b._isBoardValid;
            wall._isOpeningStregthValid = a._isOpeningStregthValid || b._isOpeningStregthValid;
            return wall;
        }

        public override float LineWidth
        {
            get { return lineWidth; }
        }

        private Color LineColor
        {
            get
            {
                // The selection colour wins over the classification colours.
                if (Selected) return SelectionLineColor;
                if (IsSolidWall) return solidColor;
                if (IsTarekabe) return openingColor;
                return nullColor;
            }
        }

        public override void Draw(Graphics g, CadView view)
        {
            using (Pen pen = new Pen(LineColor, view.RealToClientLength(lineWidth)))
            {
                g.DrawLine(pen, view.RealToClient(StartPoint), view.RealToClient(EndPoint));
            }
        }

        public override void Draw(Graphics g, double scale, int ox, int oy)
        {
            // Keeps the pen at least 1 pixel wide: scale 0.005 gives 0.5, raised to 1, and scale
            // 0.02 gives 2.
            float w = Math.Max(1f, (float)(lineWidth * scale));
            using (Pen pen = new Pen(LineColor, w))
            {
                if (IsUnionTarget) pen.DashStyle = DashStyle.Dash;
                g.DrawLine(pen, StartPoint.pointF(scale, ox, oy), EndPoint.pointF(scale, ox, oy));
            }
        }

        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawMarker(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
        {
            // The highlight is twice the normal width, with the same 1-pixel minimum.
            float w = Math.Max(1f, (float)(lineWidth * scale * 2));
            using (Pen pen = new Pen(HighLightLineColor, w))
            {
                g.DrawLine(pen, StartPoint.pointF(scale, ox, oy), EndPoint.pointF(scale, ox, oy));
            }
        }

        public override void Draw(Graphics g, double scale, int ox, int oy, int key)
        {
        }

        public override DocumentData Clone()
        {
            // Through the copy constructor, the clone shares the composition and the opening with
            // this wall.
            return new VirtualWall(this);
        }
    }
}
