/*
 * Models one external bearing wall as a two-point segment with a story, layer index, type text,
 * board spec and dowel count, and converts it to and from a comma-separated WALL record. Drawing,
 * markers, hit tests and bounds all work from appearance(), which shifts the stored segment
 * sideways by an amount that grows with the layer, so stacked layers on one line appear apart.
 * Strength and rigidity come from the spec, except for log walls, where they are computed from the
 * dowel count and Width. The spec is not serialized, so it has to be assigned before drawing or
 * reading any value taken from it.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.Data {
    [Serializable]
    public class ExternalWall : BearingWall {
        /// <summary>
        /// Shared by every instance; the scale-based Draw paints a wall only when both this flag
        /// and the wall's own Visible are true.
        /// </summary>
        public static bool IsVisible = true;
        /// <summary>
        /// In appearance() this is the shift for layer 1; in the CadView Draw it is the step per
        /// layer.
        /// </summary>
        private const int offset = 145;  // 単板とラーチコアボードの厚み
        /// <summary>
        /// Each layer beyond the first adds this much to the shift: layer 3 gives (3-1)*65+145 =
        /// 275.
        /// </summary>
        private const int layerOffset = 65;      // 積層補強
        /// <summary>
        /// Scaled by the view to get the pen width in pixels.
        /// </summary>
        private const float lineWidth = 50f;// mm
        // 入力できる最大の間柱の間隔
        public const int LogMaxLength = 3640;
        // 入力できる最小の間柱の間隔
        public const int LogMinLength = 700;

        /// <summary>
        /// Skipped by serialization; Clone assigns it back to the copy.
        /// </summary>
        [NonSerialized]
        protected BoardSpec _spec;
        private int layer; // number; initialized as 0
        private int serialNumber; // number; initialized as 0
        private string type; // string; initialized as ""
        // ログドエル
        private int _dowellCount;
        private static readonly Color lineColor = Color.FromArgb(0xDE, 0x97, 0x14);
        /// <summary>
        /// Alpha 0xA0 makes the invalid marker semi-transparent.
        /// </summary>
        private static readonly Color invalidColor = Color.FromArgb(0xA0, 0xE8, 0x0F, 0x42);

        public ExternalWall() {
        }

        public ExternalWall(int story, PointF2D p1, PointF2D p2, int layer, string type) : base(story, p1, p2) {
            this.layer = layer;
            this.type = type;
        }

        public ExternalWall(int story, PointF2D p1, PointF2D p2, int layer, string type, BoardSpec spec) : base(story, p1, p2) {
            this.layer = layer;
            this.type = type;
            _spec = spec;
        }

        /// <summary>
        /// Leaves layer at 0, which appearance() draws with no sideways shift.
        /// </summary>
        public ExternalWall(PointF2D p1, PointF2D p2, string type) : base(p1, p2) {
            this.type = type;
        }

        public ExternalWall(PointF2D p1, PointF2D p2, string type, BoardSpec spec) : base(p1, p2) {
            this.type = type;
            _spec = spec;
        }

        public override int Layer {
            get { return layer; }
            set { layer = value; }
        }

        public int SerialNumber {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public string Type {
            get { return type; }
            set { type = value; }
        }

        public override float LineWidth {
            get { return lineWidth; }
        }

        /// <summary>
        /// Shifts both ends along the unit normal (-dy, dx)/L by (layer-1)*offset: for
        /// (0,0)-(1000,0) at layer 3 the normal is (0,1) and the line is drawn at y = 290.
        /// </summary>
        public override void Draw(Graphics g, CadView view) {
            PointF2D p0 = GetPoint(0);
            PointF2D p1 = GetPoint(1);

            float dx = p1.x - p0.x;
            float dy = p1.y - p0.y;
            float L = (float)Math.Sqrt(dx * dx + dy * dy);
            float nx = -dy / L;
            float ny = dx / L;
            float ox = nx * (layer - 1) * offset;
            float oy = ny * (layer - 1) * offset;

            Point cp0 = view.RealToClient(new PointF2D(p0.x + ox, p0.y + oy));
            Point cp1 = view.RealToClient(new PointF2D(p1.x + ox, p1.y + oy));
            Pen pen = new Pen(Selected ? DocumentData.SelectionLineColor : lineColor, view.RealToClientLength(lineWidth));
            g.DrawLine(pen, cp0, cp1);
        }

        /// <summary>
        /// Field order must match SetValue: tag, four rounded coordinates, type, layer, two grades,
        /// three flags, data class and dowel count at index 13.
        /// </summary>
        public override string ToString() {
            PointF2D p0 = GetPoint(0);
            PointF2D p1 = GetPoint(1);
            return string.Format(CultureInfo.InvariantCulture, "WALL,{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12}",
                (float)Math.Round(p0.x, Decimals), (float)Math.Round(p0.y, Decimals),
                (float)Math.Round(p1.x, Decimals), (float)Math.Round(p1.y, Decimals), type, Layer, DeteriorationGrade, FoundationGrade, IsTarekabe, IsShortWall, InvalidateShortWall, DataClass, _dowellCount);
        }

        public static ExternalWall Parse(string s, int story) {
            var wall = new ExternalWall();
            wall.SetValue(s, story);
            return wall;
        }

        /// <summary>
        /// toks[0] holds the record tag and is not read; bool.Parse accepts the True/False text
        /// that ToString writes.
        /// </summary>
        protected virtual void SetValue(string s, int story) {
            string[] toks = s.Split(',');
            var startPoint = new PointF2D((float)Math.Round(float.Parse(toks[1], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(toks[2], CultureInfo.InvariantCulture), Decimals));
            var endPoint = new PointF2D((float)Math.Round(float.Parse(toks[3], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(toks[4], CultureInfo.InvariantCulture), Decimals));

            Story = story;
            StartPoint = startPoint;
            EndPoint = endPoint;
            type = toks[5];
            layer = int.Parse(toks[6]);
            DeteriorationGrade = int.Parse(toks[7]);
            FoundationGrade = int.Parse(toks[8]);
            IsTarekabe = bool.Parse(toks[9]);
            IsShortWall = bool.Parse(toks[10]);
            InvalidateShortWall = bool.Parse(toks[11]);
            DataClass = (DocumentData.DataClasses)Enum.Parse(typeof(DocumentData.DataClasses), toks[12]);
            // Records with only 13 fields carry no dowel count and get 0.
            if (toks.Length >= 14) DowellCount = int.Parse(toks[13]); else DowellCount = 0;
        }

        // ----------
        // draw
        // ----------
        public override void Draw(Graphics g, double scale, int ox, int oy) {

            if (Visible && IsVisible) {
                // At scale 0.01 the width is 0.5 and truncates to 0, so it is forced to 1 pixel;
                // mud walls are then doubled to 2.
                int lineWidth = (int)(ExternalWall.lineWidth * scale);
                if (lineWidth == 0) lineWidth = 1;
                if (IsMudWall) lineWidth *= 2;
                // Reads _spec directly, so the spec must already be set.
                Pen pen = new Pen(_spec.Color, lineWidth);
                // Replaces the pen with one using the spec colour at
                // DocumentData.TransparentAlpha.
                if (Transparent) {
                    pen = new Pen(Color.FromArgb(DocumentData.TransparentAlpha, _spec.Color), lineWidth);
                    
                }
                draw_default(g, scale, ox, oy, pen);
            }

            
        }

        /// <summary>
        /// Draws a fixed 20-pixel X at the centre of the shifted segment, the same size at every
        /// zoom, only for invalid walls.
        /// </summary>
        public override void DrawMarker(Graphics g, double scale, int ox, int oy) {
            var appearance = this.appearance();
            if (Invalid) {
                PointF p = appearance.Center.pointF(scale, ox, oy);
                float width = 10; // pixel
                PointF p1 = new PointF(p.X - width, p.Y - width);
                PointF p2 = new PointF(p.X + width, p.Y + width);
                PointF p3 = new PointF(p.X - width, p.Y + width);
                PointF p4 = new PointF(p.X + width, p.Y - width);
                using (Pen pen = new Pen(invalidColor, 4f)) {
                    g.DrawLine(pen, p1, p2);
                    g.DrawLine(pen, p3, p4);
                }
            }
        }
        /// <summary>
        /// Twice the normal width and drawn whatever the visibility flags are.
        /// </summary>
        public override void DrawHighlight(Graphics g, double scale, int ox, int oy) {
            int lineWidth = (int)(ExternalWall.lineWidth * scale * 2);
            if (lineWidth == 0) lineWidth = 1;
            Pen pen = new Pen(DocumentData.HighLightLineColor, lineWidth);
            draw_default(g, scale, ox, oy, pen);
        }

        private void draw_default(Graphics g, double scale, int ox, int oy, Pen pen) {
            var appearance = this.appearance();
            PointF p0 = appearance.StartPoint.pointF(scale, ox, oy);
            PointF p1 = appearance.EndPoint.pointF(scale, ox, oy);
            g.DrawLine(pen, p0, p1);

            // For log walls the label is drawn in a frame moved to the segment midpoint and
            // rotated to the wall's angle, so the text runs along the wall in a 10-pixel-high band
            // beside it.
            if (IsLogWall) {
                PointF center = new PointF((p0.X + p1.X) / 2, (p0.Y + p1.Y) / 2);
                float dx = p1.X - p0.X;
                float dy = p1.Y - p0.Y;
                float L = (float)Math.Sqrt(dx * dx + dy * dy);
                float degree = 0;
                if (dx == 0) {
                    if (dy < 0) {
                        degree = -90;
                    }
                    else {
                        degree = 90;
                    }
                }
                else {
                    var angle = Math.Atan2(dy, dx);
                    degree = (float)(180 * angle / Math.PI);
                }
                g.TranslateTransform(center.X, center.Y);
                g.RotateTransform(degree);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                var font = new Font("Arial", 7);
                var rect = new RectangleF(-L / 2, -12, L, 10);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // The suffix is B only when both end pillars report type B; otherwise A.
                var name = "ログ";
                if (IsLogWallTypeB()) 
                    name += "B";
                else
                    name += "A";
                g.DrawString(name, font, new SolidBrush(pen.Color),rect,sf);
                // Leaves the graphics transform at identity, not at whatever it was before the
                // translation.
                g.ResetTransform();
            }
        }

        /// <summary>
        /// 壁の形状を求める
        /// </summary>
        private Segment2D appearance() {
            PointF2D p0 = GetPoint(0);
            PointF2D p1 = GetPoint(1);

            float dx = p1.x - p0.x;
            float dy = p1.y - p0.y;
            float L = (float)Math.Sqrt(dx * dx + dy * dy);
            float nx = -dy / L;
            float ny = dx / L;
            float ox = 0;
            float oy = 0;
            if (layer != 0) {
                ox = nx * ((Math.Abs(layer) - 1) * layerOffset + offset);
                oy = ny * ((Math.Abs(layer) - 1) * layerOffset + offset);
            }
            Point2D p0_new = new Point2D(p0.x + ox, p0.y + oy);
            Point2D p1_new = new Point2D(p1.x + ox, p1.y + oy);
            return new Segment2D(p0_new, p1_new);
        }

        public override IncludeProperty Intersects(Point2D p) {
            // A point hits when it lies inside the shifted segment widened by 48 on each side.
            return appearance().OffsetPolygon(48).Intersects(p, 0);
        }
        public override IncludeProperty Intersects(Rectangle2D bounds) {
            return bounds.intersects(Bounds());
        }
        public override Rectangle2D Bounds() {
            return appearance().Bounds();
        }

        public BoardSpec Spec {
            get { return _spec; }
            set { _spec = value; }
        }

        /// <summary>
        /// Log walls put the fixed prefix "W-035" in front of Spec.Info.
        /// </summary>
        public override string WallName {
            get {
                if (IsLogWall) {
                    return "W-035" + Spec.Info;
                }
                return Spec.Info;
            }
        }

        public override string Authorization {
            get {
                // Both this particular list number and an empty one return the same user-defined
                // label; any other value is returned as it is.
                if (Spec.WallListNo == "減災協") {
                    return "ユーザー定義";
                }
                else if (Spec.WallListNo == "") {
                    return "ユーザー定義";
                }
                return Spec.WallListNo;
            }
        }

        public bool IsTypeA {
            get {
                // True when Type starts with "A" or with the two-character log prefix.
                if (Type.Substring(0, 1) == "A")
                    return true;
                else if (Type.Substring(0, 2) == "ログ")
                    return true;
                else return false;
            }
        }

        // 変形性能が等しいか
        public override bool Match(BearingWall another) {
            // Only an ExternalWall whose spec matches this one's counts as equal; null and other
            // wall kinds give false.
            if (another == null)return false;
            
            if (another is ExternalWall) {
                ExternalWall exWall = another as ExternalWall;
                if (_spec.Match(exWall.Spec)){
                    return true;
                }
                else {
                    return false;
                }  
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Zero when only existing walls are being voided and the spec's EffectiveState is 1, or
        /// when the wall is invalid; otherwise the full Strength(), called without the flag.
        /// </summary>
        public override double ModifiedStrength(bool InvalidateExistingOnly = false) {
            if (InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0;
            }
            else {
                if (Invalid) {
                    return 0;
                }
                else {
                    // 100%
                    return Strength();
                }
            }
        }
        public override double ModifiedRigidity(bool InvalidateExistingOnly = false) {
            if (InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0;
            }
            else {
                if (Invalid) {
                    return 0;
                }
                else {
                    // 100%
                    return Rigidity();
                }
            }
        }
        /// <summary>
        /// Unlike the other Modified values, Invalid is not checked here.
        /// </summary>
        public override double ModifiedRatio(bool InvalidateExistingOnly = false) {
            if (InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0;
            }
            return Ratio(false);
        }
        /// <summary>
        /// Strength divided by 1.96: a strength of 3.92 gives 2.0.
        /// </summary>
        public override double EffectiveRatio(bool InvalidateExistingOnly = false) {
            if (InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0;
            }
            if (Invalid) {
                return 0;
            }
            else {
                // 100%
                return Strength() / 1.96;
            }
        }

        public override double Strength(bool InvalidateExistingOnly = false) {
            if (InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0;
            }
            // Dowel count 4 and Width 1820 give 100000*9.29/1820 = 510.44, floored to 510, so
            // 5.10; the floor truncates to two decimals.
            if (IsLogWall) {
                return 0.01 * Math.Floor(100000 * (_dowellCount + 5.29) / Width);
            }
            return Spec.Strength;
        }

        public override double Rigidity(bool InvalidateExistingOnly = false) {
            if (InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0;
            }
            if (IsLogWall) {
                // Dowel count 4 and Width 1820 give 100000*1219/1820 = 66978.02, floored and
                // scaled to 669.78.
                return 0.01 * Math.Floor(100000 * (156 * _dowellCount + 595) / Width);
            }
            return Spec.Rigidity;
        }

        public override double Ratio(bool InvalidateExistingOnly = false) {
            if (InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0;
            }
            // Log walls add nothing to the wall ratio.
            if (IsLogWall) {
                return 0;
            }
            return Spec.WallRatio;
        }

        /// <summary>
        /// After copying, the clone refers to the same Spec and end pillar objects as this wall.
        /// </summary>
        public override DocumentData Clone() {
            ExternalWall o = DeepCopy(this);
            o.Spec = Spec;
            o.SPillar = SPillar;
            o.EPillar = EPillar;
            return o;
        }

        public override int UnitPrice {
            get {
                return Spec.UnitPrice;
            }
        }

        public bool IsMudWall {
            get {
                return Spec.IsMudWall;
            }
        }

        public bool IsLogWall {
            get {
                return Spec.IsLogWall;
            }
        }

        public int DowellCount {
            get {
                return _dowellCount;
            }
            set {
                _dowellCount = value;
            }
        }

        public int MaxDowellCount() {
            // Width 1820 gives (1820-160)/180 - 1 = 8.22, floored to 8.
            return (int)Math.Floor((Width - 160) / 180 - 1); // ログドエルの』刺すことが出来る数
        }

        public void SetDowellCountComboBox(ComboBox comboBox) {
            comboBox.Items.Clear();
            // Offers counts from 2 up to the maximum; when the maximum is below 2 the list stays
            // empty.
            for (int i = 2; i <= MaxDowellCount(); i++) {
                comboBox.Items.Add(i);
            }
            comboBox.SelectedItem = _dowellCount;
        }

        public bool IsLogWallTypeB() {
            // Needs both end pillars to be set.
            if (EPillar.IsLogWallTypeBWithConnectedData() && SPillar.IsLogWallTypeBWithConnectedData()) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// 間に点を挿入する(端点を除く)
        /// </summary>
        /// <param name="interPoints"></param>
        /// <returns></returns>
        public List<ExternalWall> Divide(List<PointF2D> interPoints,DocumentData.DataClasses dataClass) {
            var points0 = new List<PointF2D>();
            points0.Add(StartPoint);
            points0.AddRange(interPoints);
            points0.Add(EndPoint);
            if (StartPoint.x == EndPoint.x) {
                // 縦
                points0.Sort(PointF2D.CompareYX);
                if (StartPoint.y > EndPoint.y) {
                    points0.Reverse();
                }
            }
            else {
                // 横
                points0.Sort(PointF2D.CompareXY);
                if (StartPoint.x > EndPoint.x) {
                    points0.Reverse();
                }
            }

            var output = new List<ExternalWall>();

            for (int i = 0; i < points0.Count - 1; i++) {
                var newWall = (ExternalWall)this.Clone();
                newWall.StartPoint = points0[i];
                newWall.EndPoint = points0[i + 1];
                newWall.DataClass = dataClass;
                output.Add(newWall);
            }
            return output;
        }
    }
}
