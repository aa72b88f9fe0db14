/*
 * A pillar of a story: a 250 mm square centred on one float point. The top and bottom joints are
 * serialized by name only. The joint objects are cached and looked up again through
 * PillarJoint.FindByName when the cache is empty. Links to connected segments, to virtual walls by
 * direction and to lower-story pillars are non-serialized fields that the diagnosis fills in.
 * CleaningWallConnection clears them and prunes them. Text records, editor and diagram drawing,
 * the required-joint marker and square hit tests round out the class.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

using SlopeTypes = Cad.SlopeTypes;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 柱。柱頭・柱脚の接合部仕様は診断者の入力で、記録に名前で残る。
    /// The wall and lower-pillar links are set by the diagnosis and are not serialized.
    /// </summary>
    [Serializable]
    public class Pillar : DocumentData
    {
        public static bool IsVisible = true;

        /// <summary>
        /// 柱の一辺(mm)
        /// </summary>
        private const float width = 250f;
        /// <summary>
        /// Pillars with IsCorner set are drawn in the darker cornerColor instead.
        /// </summary>
        private static readonly Color faceColor = Color.Gray;
        private static readonly Color cornerColor = Color.FromArgb(0x60, 0x60, 0x60);

        /// <summary>
        /// The constructor stores the given point without copying it. Point and Position return
        /// this same object, and Move changes it in place, so every holder sees the move.
        /// </summary>
        private PointF2D _point;
        private int _deteriorationGrade;
        private bool _isCorner;
        private string _topJointName;
        private string _bottomJointName;

        /// <summary>
        /// Only the names are serialized. After deserialization these caches are null, and the
        /// getters resolve them again from the names.
        /// </summary>
        [NonSerialized]
        private PillarJoint _topJoint;
        [NonSerialized]
        private PillarJoint _bottomJoint;

        /// <summary>
        /// With formatter-based deserialization this initializer does not run, and the list stays
        /// null until it is assigned.
        /// </summary>
        [NonSerialized]
        public List<SegmentData> ConnectedData = new List<SegmentData>();

        [NonSerialized]
        public VirtualWall EastWall, WestWall, NorthWall, SouthWall;
        [NonSerialized]
        public List<VirtualWall> EastWalls = new List<VirtualWall>(), WestWalls = new List<VirtualWall>(),
            NorthWalls = new List<VirtualWall>(), SouthWalls = new List<VirtualWall>();

        [NonSerialized]
        public Pillar UnderEastPillar, UnderWestPillar, UnderNorthPillar, UnderSouthPillar,
            UnderJustPillar, UnderDiagonalEastPillar, UnderDiagonalWestPillar;

        /// <summary>
        /// 診断で付ける番号、最上階の柱か、N値とその必要接合部
        /// </summary>
        public int Number { get; set; } = -1;
        /// <summary>
        /// IsTop and NValue are filled in by the diagnosis.
        /// </summary>
        public bool IsTop { get; set; }
        public double NValue { get; set; }
        /// <summary>
        /// field: puts NonSerialized on the compiler-generated backing field of this auto-property.
        /// </summary>
        [field: NonSerialized]
        public PillarJoint RequiredJoint { get; set; }

        public Pillar(PointF2D p)
        {
            _point = p;
            name = "柱";
            // New pillars start with the first predefined joint at both the top and the bottom.
            TopJoint = PillarJoint.PreDefinedList[0];
            BottomJoint = PillarJoint.PreDefinedList[0];
        }

        public Pillar(int story, PointF2D p) : this(p)
        {
            // Story is set after the chained constructor has run.
            Story = story;
        }

        public PointF2D Point
        {
            get { return _point; }
        }

        public PointF2D Position
        {
            get { return _point; }
        }

        public int DeteriorationGrade
        {
            get { return _deteriorationGrade; }
            set { _deteriorationGrade = value; }
        }

        public bool IsCorner
        {
            get { return _isCorner; }
            set { _isCorner = value; }
        }

        /// <summary>
        /// 柱頭の接合部
        /// </summary>
        public PillarJoint TopJoint
        {
            get
            {
                // A null lookup result is not cached, so the lookup runs again on the next read.
                if (_topJoint == null && _topJointName != null) _topJoint = PillarJoint.FindByName(_topJointName);
                return _topJoint;
            }
            set
            {
                _topJoint = value;
                // Setting the joint keeps the cache and the serialized name in step; null clears
                // both of them.
                _topJointName = value == null ? null : value.Name;
            }
        }

        /// <summary>
        /// 柱脚の接合部
        /// </summary>
        public PillarJoint BottomJoint
        {
            get
            {
                if (_bottomJoint == null && _bottomJointName != null) _bottomJoint = PillarJoint.FindByName(_bottomJointName);
                return _bottomJoint;
            }
            set
            {
                _bottomJoint = value;
                _bottomJointName = value == null ? null : value.Name;
            }
        }

        /// <summary>
        /// 通し柱：柱頭か柱脚の接合部が通し柱
        /// </summary>
        public bool IsThroughColumn
        {
            get
            {
                // A missing joint counts as not through.
                return (TopJoint != null && TopJoint.IsThroughColumn) || (BottomJoint != null && BottomJoint.IsThroughColumn);
            }
        }

        /// <summary>
        /// 高仕様の柱：通し柱でない接合部が、仕様II以上の強さ(FindByRank(Second)と同じ3.0kN以上)
        /// </summary>
        public bool IsHighSpec()
        {
            // Example: a through top joint of strength 5 is skipped. A bottom joint of 3.0 then
            // gives true, while 2.9 would give false.
            foreach (PillarJoint joint in new[] { TopJoint, BottomJoint })
            {
                if (joint != null && !joint.IsThroughColumn && joint.Strength >= 3.0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ログ壁B：この柱でログ壁が他の部材とつながっている
        /// </summary>
        public bool IsLogWallTypeBWithConnectedData()
        {
            // Spec is checked for null before IsLogWall is read.
            bool hasLogWall = false;
            foreach (SegmentData data in ConnectedData)
            {
                ExternalWall wall = data as ExternalWall;
                if (wall != null && wall.Spec != null && wall.IsLogWall)
                {
                    hasLogWall = true;
                }
            }
            // The count includes the log wall itself. One log wall plus any other segment gives
            // true; a log wall alone gives false.
            return hasLogWall && ConnectedData.Count >= 2;
        }

        public bool HasHorizontalWall()
        {
            return HasWall(SlopeTypes.Horizontal);
        }

        public bool HasVerticalWall()
        {
            return HasWall(SlopeTypes.Vertical);
        }

        private bool HasWall(SlopeTypes slopeType)
        {
            foreach (SegmentData data in ConnectedData)
            {
                // Only BearingWall subtypes count, so an InternalWall in the same direction does
                // not.
                if (data is BearingWall && data.SlopeType() == slopeType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 見なし壁とのつながりを消し、端がこの柱にない部材とのつながりを外す
        /// </summary>
        public void CleaningWallConnection()
        {
            // The direction links are cleared here and are expected to be set again by the
            // diagnosis.
            EastWall = WestWall = NorthWall = SouthWall = null;
            EastWalls.Clear();
            WestWalls.Clear();
            NorthWalls.Clear();
            SouthWalls.Clear();

            // A new list is built instead of removing items during the foreach, which would throw.
            List<SegmentData> connected = new List<SegmentData>();
            foreach (SegmentData data in ConnectedData)
            {
                // == on PointF2D compares exact float coordinates, so only segments whose end lies
                // exactly on the pillar stay. Repeated entries are dropped.
                if ((data.StartPoint == _point || data.EndPoint == _point) && !connected.Contains(data))
                {
                    connected.Add(data);
                }
            }
            ConnectedData = connected;
        }

        public override string ToString()
        {
            // string.Format writes a null joint name as an empty field, and Parse turns an empty
            // field back into null.
            return string.Format(CultureInfo.InvariantCulture, "PILLAR,{0},{1},{2},{3},{4},{5}",
                (float)Math.Round(_point.x, Decimals), (float)Math.Round(_point.y, Decimals),
                _topJointName, _bottomJointName, DeteriorationGrade, DataClass);
        }

        /// <summary>
        /// PILLAR,x,y,柱頭接合部,柱脚接合部,劣化,DataClass. Joint names go through FindByName, which
        /// maps the old "(両端通し)" names.
        /// </summary>
        public static Pillar Parse(string s, int story)
        {
            string[] toks = s.Split(',');
            PointF2D p = new PointF2D((float)Math.Round(float.Parse(toks[1], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(toks[2], CultureInfo.InvariantCulture), Decimals));
            Pillar pillar = new Pillar(story, p);
            // An empty field gives no joint. Otherwise FindByName may still return null for an
            // unknown name.
            pillar.TopJoint = toks[3] == "" ? null : PillarJoint.FindByName(toks[3]);
            pillar.BottomJoint = toks[4] == "" ? null : PillarJoint.FindByName(toks[4]);
            pillar.DeteriorationGrade = int.Parse(toks[5]);
            pillar.DataClass = (DataClasses)Enum.Parse(typeof(DataClasses), toks[6]);
            return pillar;
        }

        private RectangleF Rect(double scale, int ox, int oy)
        {
            PointF c = _point.pointF(scale, ox, oy);
            // Example: at scale 0.1 the square is 25 pixels on a side, centred on the mapped
            // point.
            float w = (float)(scale * width);
            return new RectangleF(c.X - w / 2, c.Y - w / 2, w, w);
        }

        public override void Draw(Graphics g, CadView view)
        {
            Point p = view.RealToClient(_point);
            float l = view.RealToClientLength(width);
            // This view-based draw ignores the visibility flags, transparency and corner colour;
            // it only shows selection.
            g.FillRectangle(new SolidBrush(Selected ? SelectionFaceColor : faceColor), p.X - l / 2, p.Y - l / 2, l, l);
        }

        public override void Draw(Graphics g, double scale, int ox, int oy)
        {
            if (!Visible || !IsVisible) return;
            Color color = _isCorner ? cornerColor : faceColor;
            if (Transparent)
            {
                color = Color.FromArgb(TransparentAlpha, color);
            }
            RectangleF r = Rect(scale, ox, oy);
            g.FillRectangle(new SolidBrush(color), r);
            // 通し柱は×印を付ける
            if (IsThroughColumn)
            {
                g.DrawLine(Pens.White, r.Left, r.Top, r.Right, r.Bottom);
                g.DrawLine(Pens.White, r.Left, r.Bottom, r.Right, r.Top);
            }
        }

        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        /// <summary>
        /// 必要金物を表示する時、N値から求めた必要な接合部を告示1460号の記号で柱の右上に書く
        /// </summary>
        public override void DrawMarker(Graphics g, double scale, int ox, int oy)
        {
            // All three conditions must hold: the global display flag is on, the diagnosis has set
            // RequiredJoint, and pillars are visible.
            if (!DocumentManager.ShowRequiredJoint || RequiredJoint == null || !IsVisible) return;
            RectangleF r = Rect(scale, ox, oy);
            using (Font font = new Font(SystemFonts.DefaultFont.FontFamily, 8))
            using (Brush brush = new SolidBrush(DocumentManager.AccentColor))
            {
                // The text begins at the right edge, one font height above the top, so it sits at
                // the upper right of the square.
                g.DrawString("(" + RequiredJoint.Name1460 + ")", font, brush, r.Right, r.Top - font.Height);
            }
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
        {
            RectangleF r = Rect(scale, ox, oy);
            // The highlight grows by 3 pixels on each side: a 25 pixel square becomes 31.
            r.Inflate(3, 3);
            g.FillRectangle(new SolidBrush(HighLightFaceColor), r);
        }

        public override void Draw(Graphics g, double scale, int ox, int oy, int key)
        {
        }

        public override bool At(PointF2D p)
        {
            // The bounds are inclusive, with a half-width of 125 mm. For a pillar at (0,0),
            // (125,-100) hits and (126,0) misses.
            return Math.Abs(p.x - _point.x) <= width / 2 && Math.Abs(p.y - _point.y) <= width / 2;
        }

        public override IncludeProperty Intersects(Point2D p)
        {
            return Bounds().intersects(p);
        }

        public override Rectangle2D Bounds()
        {
            // The y range is passed first, then the x range, each centre ±125 mm.
            return new Rectangle2D(_point.y - width / 2, _point.y + width / 2, _point.x - width / 2, _point.x + width / 2);
        }

        public override void Move(Point2D dp)
        {
            // The double delta is narrowed to float and added to the shared point object in place.
            _point.Move(new PointF2D(dp));
        }

        /// <summary>
        /// 位置は複製し、接合部は共有する。壁・下階の柱とのつながりは持たない。
        /// </summary>
        public override DocumentData Clone()
        {
            Pillar o = DeepCopy(this);
            // Assigning through the properties sets both the cached joint and its name on the
            // copy.
            o.TopJoint = TopJoint;
            o.BottomJoint = BottomJoint;
            o.ConnectedData = new List<SegmentData>();
            o.EastWalls = new List<VirtualWall>();
            o.WestWalls = new List<VirtualWall>();
            o.NorthWalls = new List<VirtualWall>();
            o.SouthWalls = new List<VirtualWall>();
            return o;
        }
    }
}
