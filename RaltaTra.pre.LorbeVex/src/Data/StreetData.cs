/*
 * Represents a grid line of a story. Horizontal and vertical lines are fixed by one coordinate of
 * their first point; diagonal lines are the line through two points. The constructor rounds points
 * to 0.1 and duplicates a single point, so Point(1), Segment2D and ToString can always index two
 * entries. Appearance turns the stored points into a long segment that drawing, highlighting and
 * hit tests share, while Bounds uses only the stored points. Parse and ToString use the same token
 * order, and ResetName derives the name from the document-wide Module.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

using SlopeTypes = Cad.SlopeTypes;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 通り芯。水平・垂直の通りは一点で決まり（二点目は同じ点）、斜めの通りは二点を通る。
    /// Record: STREET,SlopeType,x1,y1,x2,y2,Name,DataClass.
    /// </summary>
    [Serializable]
    public class StreetData : DocumentData, Cad.Street
    {
        /// <summary>
        /// 水平・垂直の通りを描く長さの半分(mm)
        /// </summary>
        private const double drawLength = 100000;
        private static readonly Color lineColor = Color.FromArgb(255, 202, 10, 59);

        private SlopeTypes _slopeType;
        /// <summary>
        /// After construction from one or two points this holds two entries; they are new Point2D
        /// objects, so the caller's list and points are not shared.
        /// </summary>
        private List<Point2D> _points = new List<Point2D>();

        public StreetData(SlopeTypes slopeType, List<Point2D> points)
        {
            _slopeType = slopeType;
            foreach (Point2D p in points)
            {
                // Rounds to one decimal: 1820.04 becomes 1820.0 and 1820.06 becomes 1820.1.
                _points.Add(new Point2D(Math.Round(p.x, 1), Math.Round(p.y, 1)));
            }
            // A one-point horizontal or vertical line gets a copy of that point as its second
            // point, so every member that reads _points[1] still works.
            if (_points.Count == 1)
            {
                _points.Add(new Point2D(_points[0]));
            }
        }

        public SlopeTypes SlopeType
        {
            get { return _slopeType; }
        }

        public Point2D Point(int index)
        {
            return _points[index];
        }

        public Segment2D Segment2D
        {
            get { return new Segment2D(_points[0], _points[1]); }
        }

        /// <summary>
        /// 垂直の通りは x、水平の通りは y。斜めの通りは 0 で、設定しても動かない。
        /// </summary>
        public double Position
        {
            // A diagonal line has no single position and reports 0.
            get
            {
                switch (_slopeType)
                {
                    case SlopeTypes.Vertical: return _points[0].x;
                    case SlopeTypes.Horizontal: return _points[0].y;
                }
                return 0;
            }
            set
            {
                // Moves every stored point, so both copies of a one-point line move; unlike the
                // constructor, this does not round.
                foreach (Point2D p in _points)
                {
                    if (_slopeType == SlopeTypes.Vertical) p.x = value;
                    else if (_slopeType == SlopeTypes.Horizontal) p.y = value;
                }
            }
        }

        /// <summary>
        /// 点が通りの上にあるか（許容 1mm）
        /// </summary>
        public bool OverLap(Point2D point)
        {
            // The test is strictly under 1 mm: against x = 1000, a point at x = 1000.9 overlaps
            // and one at x = 1001 does not. Horizontal and vertical lines ignore the other
            // coordinate, so any point along the infinite line counts.
            switch (_slopeType)
            {
                case SlopeTypes.Vertical: return Math.Abs(point.x - _points[0].x) < 1;
                case SlopeTypes.Horizontal: return Math.Abs(point.y - _points[0].y) < 1;
            }
            // A diagonal line is tested against the line of its two stored points, with tolerance
            // 1.
            return Segment2D.isColinear(point, 1);
        }

        /// <summary>
        /// 線分の両端が通りの上にあるか
        /// </summary>
        public bool OverLap(Cad.SegmentGlyph sg)
        {
            return OverLap(sg.StartPoint) && OverLap(sg.EndPoint);
        }

        /// <summary>
        /// 水平・垂直の通りの名前を位置とモジュールから付け直す（Y2.0, X3.5）。斜めの通りはそのまま。
        /// </summary>
        public void ResetName()
        {
            // Example: with Module 910, y = 1820 gives "Y2.0" and x = 3185 gives "X3.5".
            if (_slopeType == SlopeTypes.Horizontal)
                Name = "Y" + (_points[0].y / Document.Instance.Module).ToString("0.0");
            else if (_slopeType == SlopeTypes.Vertical)
                Name = "X" + (_points[0].x / Document.Instance.Module).ToString("0.0");
        }

        public override string ToString()
        {
            // Coordinates are written as float with the invariant culture; Story is not written,
            // and Parse takes it from its caller.
            return string.Format(CultureInfo.InvariantCulture, "STREET,{0},{1},{2},{3},{4},{5},{6}", _slopeType,
                (float)_points[0].x, (float)_points[0].y, (float)_points[1].x, (float)_points[1].y, Name, DataClass);
        }

        public static StreetData Parse(string s, int story)
        {
            string[] toks = s.Split(',');
            List<Point2D> points = new List<Point2D>();
            // Tokens 2–5 always give two points, so the constructor's one-point duplication never
            // runs for parsed streets.
            points.Add(new Point2D(double.Parse(toks[2], CultureInfo.InvariantCulture), double.Parse(toks[3], CultureInfo.InvariantCulture)));
            points.Add(new Point2D(double.Parse(toks[4], CultureInfo.InvariantCulture), double.Parse(toks[5], CultureInfo.InvariantCulture)));
            StreetData street = new StreetData((SlopeTypes)Enum.Parse(typeof(SlopeTypes), toks[1]), points);
            street.Story = story;
            street.Name = toks[6];
            street.DataClass = (DataClasses)Enum.Parse(typeof(DataClasses), toks[7]);
            return street;
        }

        /// <summary>
        /// 描く線分：水平・垂直の通りは十分長く、斜めの通りは二点間を両側に延ばしたもの
        /// </summary>
        private Segment2D Appearance()
        {
            Point2D p = _points[0];
            switch (_slopeType)
            {
                case SlopeTypes.Vertical:
                    // A vertical or horizontal line extends drawLength (100000 mm) each way from
                    // its first point, giving a 200 m segment.
                    return new Segment2D(new Point2D(p.x, p.y - drawLength), new Point2D(p.x, p.y + drawLength));
                case SlopeTypes.Horizontal:
                    return new Segment2D(new Point2D(p.x - drawLength, p.y), new Point2D(p.x + drawLength, p.y));
            }
            Point2D d = _points[1] - _points[0];
            double len = d.norm();
            // Two equal points would make len zero; the degenerate segment is returned instead of
            // dividing by it.
            if (len == 0) return new Segment2D(p, _points[1]);
            // Example: p0 = (0,0) and p1 = (3000,4000) give len 5000 and ext = (60000,80000), so
            // the drawn segment runs from (-60000,-80000) to (63000,84000).
            Point2D ext = (drawLength / len) * d;
            return new Segment2D(_points[0] - ext, _points[1] + ext);
        }

        private void DrawLine(Graphics g, double scale, int ox, int oy, Pen pen)
        {
            Segment2D s = Appearance();
            g.DrawLine(pen, s.StartPoint.pointF(scale, ox, oy), s.EndPoint.pointF(scale, ox, oy));
        }

        public override void Draw(Graphics g, double scale, int ox, int oy)
        {
            // Only the instance Visible flag is checked here.
            if (!Visible) return;
            using (Pen pen = new Pen(lineColor, 1))
            {
                pen.DashStyle = DashStyle.DashDot;
                DrawLine(g, scale, ox, oy, pen);
            }
            if (!string.IsNullOrEmpty(Name))
            {
                // The name is placed at the first stored point, not at an end of the drawn
                // segment.
                g.DrawString(Name, new Font("Arial", 8), new SolidBrush(lineColor), _points[0].pointF(scale, ox, oy));
            }
        }

        public override void Draw(Graphics g, CadView view)
        {
        }

        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawMarker(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
        {
            using (Pen pen = new Pen(HighLightLineColor, 3))
            {
                DrawLine(g, scale, ox, oy, pen);
            }
        }

        public override void Draw(Graphics g, double scale, int ox, int oy, int key)
        {
        }

        public override bool At(PointF2D p)
        {
            // Both hit tests measure against the drawn segment; At accepts 150 while Intersects
            // accepts 100.
            return Appearance().Intersects(new Point2D(p), 150);
        }

        public override IncludeProperty Intersects(Point2D p)
        {
            // A miss returns Exclude rather than False.
            return Appearance().Intersects(p, 100) ? IncludeProperty.True : IncludeProperty.Exclude;
        }

        public override Rectangle2D Bounds()
        {
            // Uses the stored points, not Appearance, so the bounds of a horizontal or vertical
            // line are just its single point.
            return Segment2D.Bounds();
        }

        public override void Move(Point2D dp)
        {
            foreach (Point2D p in _points)
            {
                // Moves the stored points in place.
                p.move(dp);
            }
        }

        public override DocumentData Clone()
        {
            // The constructor copies the points, so the clone does not share them with this
            // street.
            StreetData o = new StreetData(_slopeType, _points);
            o.Story = Story;
            o.Name = Name;
            o.DataClass = DataClass;
            o.ReadOnly = ReadOnly;
            return o;
        }
    }
}
