/*
 * Models a brace as a bearing-wall segment between two points whose strength, rigidity and wall
 * ratio come from an attached BraceSpec, doubled for the Cross shape and length-dependent for
 * Aiwan specs. Two drawing paths exist: Draw with a CadView marks the stored segment with a
 * triangle, while the scale/offset overloads choose draw_default or draw_aiwan from the spec.
 * Bounds, Intersects, draw_aiwan and DrawMarker work on the layer-shifted segment returned by
 * appearance. ToString and Parse write and read one comma-separated line, but Parse and two of the
 * constructors leave the spec null, so Spec must be assigned before any spec-based member is used.
 * The static IsVisible flag hides every brace at once in the scale-based Draw.
 */
using System.Drawing;
using System.Globalization;
using System.Drawing.Text;

using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using RaltaTra.pre.WallCharaTable.Data;

using Geometry;

using Point = System.Drawing.Point;


namespace RaltaTra.pre.LorbeVex.Data {

    /// <summary>
    /// 筋かい
    /// </summary>
    [System.Serializable]
    public class Brace : BearingWall {
        //...フィールド定義

        /// <summary>
        /// 筋かいの名前
        /// </summary>
        private string type;

        /// <summary>
        /// Sideways shift in mm that appearance applies to a brace on any nonzero layer; each layer
        /// beyond the first adds layerOffset, so |layer| 1 gives 145 and |layer| 2 gives 210.
        /// </summary>
        private const int offset = 145;

        /// <summary>
        /// レイヤオフセット(mm)
        /// </summary>
        private const int layerOffset = 65;

        /// <summary>
        /// 線間の距離(mm)
        /// </summary>
        private const float verticalOffset = (400.0f);

        /// <summary>
        /// 線幅(mm)
        /// </summary>
        private const float lineWidth = (50.0f);

        /// <summary>
        ///  図形 底辺幅(mm)
        /// </summary>
        private const float triangleWidth = (1.0f);
        /// <summary>
        /// Display layer; appearance uses only its absolute value, so layers 2 and -2 shift the
        /// brace the same distance to the same side, and 0 leaves it on its stored points.
        /// </summary>
        private int layer;

        /// <summary>
        /// Left null by the two point-only constructors and by Parse; IsAiwan, UnitPrice, WallName,
        /// the strength methods and the scale-based drawing all dereference it.
        /// </summary>
        [System.NonSerialized]
        private BraceSpec _spec;

        /// <summary>
        /// 筋かいの形状
        /// </summary>
        private BraceShapes _shape;

        /// <summary>
        /// 筋かいの形状
        /// </summary>
        public enum BraceShapes {

            /// <summary>
            /// 右上がり
            /// </summary>
            Right,

            /// <summary>
            /// 左上がり
            /// </summary>
            Left,

            /// <summary>
            /// たすき掛
            /// </summary>
            Cross,

            /// <summary>
            /// 無効
            /// </summary>
            Null
        }

        //...コンストラクタ

        /// <summary>
        /// (インポート等で)左上から右下(↘)の向きで作成されたコンストラクタ
        /// </summary>
        public Brace(int story, PointF2D p1, PointF2D p2, string type) : base(story, p1, p2) {
            // No spec or shape is set here, so _spec stays null and _shape holds its default,
            // Right, the first enum value.
            this.type = type;
        }

        /// <summary>
        /// 向きを考慮して生成するコンストラクタ
        /// </summary>
        public Brace(PointF2D p1, PointF2D p2, string type) : base(p1, p2) {
            // Like the story constructor, no spec is attached and the shape stays Right until
            // BraceShape is set.
            this.type = type;
        }

        /// <summary>
        /// 向きと筋かい詳細を考慮して生成するコンストラクタ
        /// </summary>
        public Brace(PointF2D p1, PointF2D p2, string type, BraceSpec spec, BraceShapes shape) : base(p1, p2) {
            this.type = type;
            _spec = spec;
            _shape = shape;
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="org"></param>
        public Brace(Brace org) : base(org.Story, org.StartPoint, org.EndPoint) {
            type = org.type;
            // BraceSpec, _shape and layer are copied as well.
            _spec = new BraceSpec(org._spec);
            _shape = org._shape;
            layer = org.layer;
        }

        //...プロパティ

        /// <summary>
        /// 筋かいの名前
        /// </summary>
        public string Type {
            get { return type; }

            set { type = value; }
        }

        /// <summary>
        /// Uses the layer-shifted segment rather than the stored points, so the bounds match where
        /// draw_aiwan and DrawMarker place the brace.
        /// </summary>
        public override Rectangle2D Bounds() {
            return appearance().Bounds();
        }

        /// <summary>
        /// 筋かいの仕様
        /// </summary>
        public BraceSpec Spec {
            get {
                return _spec;
            }

            set {
                // Assigning a spec also overwrites Type with the spec's Info, keeping the two in
                // step; setting Type afterwards breaks that link.
                _spec = value;
                type = _spec.Info;
            }
        }

        /// <summary>
        /// 線幅(mm)
        /// </summary>
        public override float LineWidth {
            get {
                return lineWidth;
            }
        }

        /// <summary>
        /// 表示されるレイヤ
        /// </summary>
        public override int Layer {
            get {
                return layer;
            }

            set {
                layer = value;
            }
        }

        //...メソッド

        /// <summary>
        /// 筋かいの色
        /// </summary>
        private static readonly Color lineColor = Color.FromArgb(249, 134, 59);

        /// <summary>
        /// 筋かいの向き
        /// </summary>
        public BraceShapes BraceShape {
            get {
                return _shape;
            }

            set {
                _shape = value;
            }
        }

        /// <summary>
        /// 筋かいを表示するか
        /// </summary>
        public static bool IsVisible = true;

        /// <summary>
        /// 筋交いの形
        /// </summary>
        public string BraceShapeString {
            get {
                // Null has no case of its own and falls to the default, so it reads as
                // right-rising.
                switch (_shape) {
                    case BraceShapes.Cross:
                        return "たすき掛け";
                    case BraceShapes.Left:
                        return "片筋かい(左上がり)";
                    default:
                        return "片筋かい(右上がり)";
                }
            }
        }

        /// <summary>
        /// アイワンかどうか
        /// </summary>
        public bool IsAiwan {
            get {
                return _spec.IsAiwan;
            }
        }

        /// <summary>
        /// 単価
        /// </summary>
        public override int UnitPrice {
            get {
                return Spec.UnitPrice;
            }
        }

        /// <summary>
        /// 壁名
        /// </summary>
        public override string WallName {
            get {
                // Aiwan walls get the fixed prefix "W-013" ahead of the spec's Info; every other
                // brace uses Info alone.
                if(IsAiwan) {
                    return "W-013" + Spec.Info;
                } else {
                    return Spec.Info;
                }
            }
        }

        /// <summary>
        /// 認定No
        /// </summary>
        public override string Authorization {
            get {
                // Both the "減災協" list number and an empty one are reported as user-defined; any
                // other list number is passed through.
                if(Spec.WallListNo == "減災協") {
                    return "ユーザー定義";
                } else if(Spec.WallListNo == "") {
                    return "ユーザー定義";
                } else {
                    return Spec.WallListNo;
                }
            }
        }

        /// <summary>
        /// A型かどうか
        /// </summary>
        public bool IsTypeA {
            get {
                // Tests the Type string, not Spec, by ordinal prefix, so a brace built by Parse
                // can answer from its name field before a spec is attached.
                if(Type.StartsWith("A", System.StringComparison.Ordinal)) return true;
                else if(Type.StartsWith("アイワン", System.StringComparison.Ordinal)) return true;
                else return false;
            }
        }

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="g"></param>
        /// <param name="view"></param>
        public override void Draw(Graphics g, CadView view) {
            // Draws the stored segment, not the layer-shifted one, with a pen whose width is the
            // 50 mm line width converted to client length, in the selection color while selected.
            PointF2D p1 = GetPoint(0);
            PointF2D p2 = GetPoint(1);

            Point c1 = view.RealToClient(p1);
            Point c2 = view.RealToClient(p2);

            Pen p = new Pen((Selected ? DocumentData.SelectionLineColor : lineColor), view.RealToClientLength(lineWidth));
            g.DrawLine(p, c1, c2);

            // The unit vector (xb, yb) along the brace and its left normal (xc, yc) place the
            // triangle marker beside the line.
            float dx = p2.x - p1.x;
            float dy = p2.y - p1.y;
            float length = (float)System.Math.Sqrt(dx * dx + dy * dy);

            float xb = dx / length;
            float yb = dy / length;

            float xc = -yb;
            float yc = xb;

            // Worked example: a 4000 mm brace gives a height of 1000, so A sits 1000 mm in from p1
            // and 400 mm out, B 1000 mm in from p2 and 400 mm out, and C above B at 800 mm out;
            // the edges form a right triangle with its right angle at B and its tip at A.
            float triangleHeight = length / 4.0f;

            float vector1X = xb * triangleHeight + xc * verticalOffset;
            float vector1Y = yb * triangleHeight + yc * verticalOffset;

            float vector2X = -xb * triangleHeight + xc * verticalOffset;
            float vector2Y = -yb * triangleHeight + yc * verticalOffset;

            float vector3X = -xb * triangleHeight + xc * verticalOffset * 2.0f;
            float vector3Y = -yb * triangleHeight + yc * verticalOffset * 2.0f;

            Point vertexA = view.RealToClient(new PointF2D(p1.x + vector1X, p1.y + vector1Y));
            Point vertexB = view.RealToClient(new PointF2D(p2.x + vector2X, p2.y + vector2Y));
            Point vertexC = view.RealToClient(new PointF2D(p2.x + vector3X, p2.y + vector3Y));

            // Unlike the main line, triangleWidth is not converted with RealToClientLength, so the
            // outline width does not follow the view scale.
            Pen p2_ = new Pen(Selected ? DocumentData.SelectionLineColor : lineColor, triangleWidth);
            g.DrawLine(p2_, vertexA, vertexB);
            g.DrawLine(p2_, vertexB, vertexC);
            g.DrawLine(p2_, vertexC, vertexA);
        }

        /// <summary>
        /// 文字列化
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // Writes 13 comma-separated fields in the order Parse reads them: the BRACE tag, four
            // coordinates rounded to Decimals, Spec.Info, the shape's enum name, then the grades,
            // the three flags and DataClass; layer and story are not written.
            var p1 = GetPoint(0);
            var p2 = GetPoint(1);
            return string.Format(CultureInfo.InvariantCulture, "BRACE,{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                ((float)System.Math.Round(p1.x, Decimals)), ((float)System.Math.Round(p1.y, Decimals)), ((float)System.Math.Round(p2.x, Decimals)), ((float)System.Math.Round(p2.y, Decimals)),
                Spec.Info, BraceShape, DeteriorationGrade, FoundationGrade, IsTarekabe, IsShortWall, InvalidateShortWall, DataClass);
}

        /// <summary>
        /// 文字列からインスタンスを生成する
        /// </summary>
        /// <param name="s"></param>
        /// <param name="story"></param>
        /// <returns></returns>
        public static Brace Parse(string s, int story) {
            // Field 0 is the tag and is skipped; field 5 only becomes Type, so the returned brace
            // has no Spec and the caller must assign one before drawing or computing. Shape and
            // DataClass are matched by enum name as ToString writes them, and a line with fewer
            // than 13 fields throws IndexOutOfRangeException.
            var tmp = s.Split(',');
            var p1 = new PointF2D((float)System.Math.Round(float.Parse(tmp[1], CultureInfo.InvariantCulture), Decimals), (float)System.Math.Round(float.Parse(tmp[2], CultureInfo.InvariantCulture), Decimals));
            var p2 = new PointF2D((float)System.Math.Round(float.Parse(tmp[3], CultureInfo.InvariantCulture), Decimals), (float)System.Math.Round(float.Parse(tmp[4], CultureInfo.InvariantCulture), Decimals));
            var type = tmp[5];
            return new Brace(story, p1, p2, type) {
                BraceShape = (BraceShapes)System.Enum.Parse(typeof(BraceShapes), tmp[6]),
                DeteriorationGrade = int.Parse(tmp[7]),
                FoundationGrade = int.Parse(tmp[8]),
                IsTarekabe = bool.Parse(tmp[9]),
                IsShortWall = bool.Parse(tmp[10]),
                InvalidateShortWall = bool.Parse(tmp[11]),
                DataClass = (DataClasses)System.Enum.Parse(typeof(DataClasses), tmp[12]),
            };
        }

        public override void Draw(Graphics g, double scale, int ox, int oy) {
            // Returns when this brace is hidden or when the static IsVisible flag hides all
            // braces; DrawHighlight checks neither.
            if(!Visible || !IsVisible)
                return;
            // Pixel width truncates to int and is kept at least 1: at scale 0.01 the 50 mm line
            // gives 0.5, which truncates to 0 and becomes 1.
            int size = (int)(lineWidth * scale);
            if(size==0) {
                size = 1;
            }
            Pen pen = new Pen(_spec.Color, (float)size);
            // Transparent mode replaces the pen with one in the spec color at TransparentAlpha
            // opacity.
            if(Transparent) {
                pen = new Pen(Color.FromArgb(TransparentAlpha, _spec.Color), (float)size);
            }

            // Aiwan specs draw only the labelled, layer-shifted line; every other spec draws the
            // stored line with its shape marks.
            if(_spec.IsAiwan) {
                draw_aiwan(g, scale, ox, oy, pen);
                return;
            }
            draw_default(g, scale, ox, oy, pen);
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy) {
            int size = (int)(lineWidth * scale * 2);//ハイライト線は2倍
            if(size==0) {
                size = 1;
            }
            // Goes through the same helpers as Draw, so the highlight covers the same geometry,
            // including the Aiwan layer shift.
            Pen pen = new Pen(HighLightLineColor, (float)size);

            if(_spec.IsAiwan) {
                draw_aiwan(g, scale, ox, oy, pen);
                return;
            }
            draw_default(g, scale, ox, oy, pen);
        }

        /// <summary>
        /// Unlike draw_aiwan, this draws at the stored points without the shift from appearance;
        /// pen draws the main line and pen2, 2 pixels wide with the same brush, draws the shape
        /// marks.
        /// </summary>
        private void draw_default(Graphics g, double scale, int ox, int oy, Pen pen) {
            PointF2D sp = GetPoint(0);
            PointF2D ep = GetPoint(1);
            PointF start = sp.pointF(scale, ox, oy);
            PointF end = ep.pointF(scale, ox, oy);
            g.DrawLine(pen, start, end);
            Pen pen2 = new Pen(pen.Brush, 2.0f);

            float dx = ep.x - sp.x;
            float dy = ep.y - sp.y;
            float length = (float)System.Math.Sqrt(dx * dx + dy * dy);

            float xb = dx / length;
            float yb = dy / length;

            float xc = -yb;
            float yc = xb;

            // Worked example for a 1820 mm brace: height 455, so A = start + 455 along + 400 out,
            // B = end − 455 along + 400 out, C lies at B's position but 560 out, and D at A's
            // position but 560 out.
            float triangleHeight = length / 4;

            float vector1X = xb * triangleHeight + xc * verticalOffset;
            float vector1Y = yb * triangleHeight + yc * verticalOffset;

            float vector2X = -xb * triangleHeight + xc * verticalOffset;
            float vector2Y = -yb * triangleHeight + yc * verticalOffset;

            float vector3X = -xb * triangleHeight + xc * verticalOffset * 1.4f;
            float vector3Y = -yb * triangleHeight + yc * verticalOffset * 1.4f;

            float vector4X = xb * triangleHeight + xc * verticalOffset * 1.4f;
            float vector4Y = yb * triangleHeight + yc * verticalOffset * 1.4f;

            PointF vertexA = new PointF2D(sp.x + vector1X, sp.y + vector1Y).pointF(scale, ox, oy);
            PointF vertexB = new PointF2D(ep.x + vector2X, ep.y + vector2Y).pointF(scale, ox, oy);
            PointF vertexC = new PointF2D(ep.x + vector3X, ep.y + vector3Y).pointF(scale, ox, oy);
            PointF vertexD = new PointF2D(sp.x + vector4X, sp.y + vector4Y).pointF(scale, ox, oy);

            // The A–B edge is drawn for every shape, Null included; Right adds triangle A-B-C
            // raised at the end point, Left adds A-D-B raised at the start point, and Cross draws
            // both.
            g.DrawLine(pen2, vertexA, vertexB);
            if(_shape == BraceShapes.Right || _shape == BraceShapes.Cross) {
                g.DrawLine(pen2, vertexB, vertexC);
                g.DrawLine(pen2, vertexC, vertexA);
            }
            if(_shape == BraceShapes.Left || _shape == BraceShapes.Cross) {
                g.DrawLine(pen2, vertexA, vertexD);
                g.DrawLine(pen2, vertexD, vertexB);
            }
        }

        private void draw_aiwan(Graphics g, double scale, int ox, int oy, Pen pen) {
            // Works in pixel space: moves the origin to the midpoint of the layer-shifted segment
            // and rotates the x-axis onto it, so the line and label can be drawn as if horizontal.
            Segment2D app = appearance();
            PointF start = app.StartPoint.pointF(scale, ox, oy);
            PointF end = app.EndPoint.pointF(scale, ox, oy);
            PointF c = new PointF((start.X + end.X) / 2, (start.Y + end.Y) / 2);

            float xo = end.X - start.X;
            float yo = end.Y - start.Y;
            float length = (float)System.Math.Sqrt(xo * xo + yo * yo);
            float angle = 0;
            // Vertical segments get ±90 degrees directly; otherwise Atan2 gives radians converted
            // to degrees, e.g. 100 pixels right and 100 down gives 45.
            if(xo == 0) {
                if(yo < 0) {
                    angle = -90;
                } else {
                    angle = 90;
                }
            } else {
                angle = (float)(180.0 * System.Math.Atan2(yo, xo) / System.Math.PI);
            }

            g.TranslateTransform(c.X + 0, c.Y + 0);
            g.RotateTransform(angle);
            g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            // The line spans −length/2 to length/2 on the rotated axis; the label box is the
            // 10-pixel strip just above it, from y −10 to 0, centered both ways.
            g.DrawLine(pen, -length / 2, 0, length / 2, 0);
            Font aiwanFont = new Font("Arial", 7);
            RectangleF rect = new RectangleF(-length / 2, -10, length, 10);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            g.DrawString("AIWAN", aiwanFont, new SolidBrush(pen.Color), rect, stringFormat);
            // Restores the identity transform, which also discards any transform g carried on
            // entry; the TextRenderingHint set above stays changed.
            g.ResetTransform();
        }

        private Segment2D appearance() {
            // Returns the segment moved sideways along its left normal (−dy, dx)/length: layer 0
            // gives no shift, otherwise offset + (|layer| − 1) × layerOffset mm. A brace from
            // (0,0) to (1000,0) on layer 1 has normal (0,1) and becomes (0,145) to (1000,145).
            PointF2D sp = GetPoint(0);
            PointF2D ep = GetPoint(1);
            float dx = ep.x - sp.x;
            float dy = ep.y - sp.y;
            float length = (float)System.Math.Sqrt(dx * dx + dy * dy);
            float xt = -dy / length;
            float yt = dx / length;
            float toffset = 0;
            float poffset = 0;
            if(layer != 0) {
                toffset = (xt * (System.Math.Abs(layer) - 1) * layerOffset) + (xt * offset);
                poffset = (yt * (System.Math.Abs(layer) - 1) * layerOffset) + (yt * offset);
            }
            Point2D p1 = new Point2D(sp.x + toffset, sp.y + poffset);
            Point2D p2 = new Point2D(ep.x + toffset, ep.y + poffset);
            return new Segment2D(p1, p2);
        }

        public override void DrawMarker(Graphics g, double scale, int ox, int oy) {

            // Only invalid braces get a mark: an X of two diagonals 20 pixels wide, drawn 4 pixels
            // thick in the translucent invalidColor at the shifted segment's midpoint, and never
            // rotated with the brace.
            if(Invalid) {
                Segment2D app = appearance();
                PointF start = app.StartPoint.pointF(scale, ox, oy);
                PointF end = app.EndPoint.pointF(scale, ox, oy);
                PointF p = new PointF((start.X + end.X) / 2, (start.Y + end.Y) / 2);
                g.TranslateTransform(p.X + 0, p.Y + 0);

                float x = (end.X - start.X);
                float y = (end.Y - start.Y);
                float length = (float)System.Math.Sqrt(x * x + y * y);

                int factor = 10;
                PointF start_mark = new PointF(-factor, -factor);
                PointF end_mark = new PointF(factor, factor);
                PointF start_mark1 = new PointF(-factor, factor);
                PointF end_mark1 = new PointF(factor, -factor);
                Pen markPen = new Pen(invalidColor, 4);

                g.DrawLine(markPen, start_mark, end_mark);
                g.DrawLine(markPen, start_mark1, end_mark1);
                g.ResetTransform();

            }
        }

        /// <summary>
        /// 点との交差判定
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public override IncludeProperty Intersects(Point2D p) {
            var app = appearance();
            // Hit-tests against OffsetPolygon(80) of the layer-shifted segment, so a point counts
            // near the drawn line rather than the stored one.
            return app.OffsetPolygon(80).Intersects(p, 0);
        } // IntersectsWithPoint

        /// <summary>
        /// 接合部による低減
        /// </summary>
        /// <returns></returns>
        public double JointDeterior() {
            // A constant 1.0, so it leaves the products in ModifiedStrength and ModifiedRigidity
            // unchanged.
            return 1.0;
        }

        /// <summary>
        /// 柱頭に接合しているか
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool JointToCapital(Pillar p) {
            bool isjoint = false;
            // Right compares the end point and Left the start point with the pillar's Position;
            // Cross, and Null through the unmatched switch, give false.
            switch(BraceShape) {
                case BraceShapes.Right:
                    if(EndPoint == p.Position) {
                        isjoint = true;
                    } else {
                        isjoint = false;
                    }
                    break;
                case BraceShapes.Left:
                    if(StartPoint == p.Position) {
                        isjoint = true;
                    } else {
                        isjoint = false;
                    }
                    break;
                case BraceShapes.Cross:
                    isjoint = false;
                    break;
            }
            return isjoint;
        }

        /// <summary>
        /// 柱に接合しているか
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool JointToPillar(Pillar p) {
            // Compares with p.Point, not the p.Position used by JointToCapital; a match at either
            // end is enough.
            return
                StartPoint == p.Point ||
                EndPoint == p.Point
            ? true : false;
        }

        /// <summary>
        /// 倍率つき耐力値(kN)
        /// </summary>
        /// <param name="InvalidateExistingOnly"></param>
        /// <returns></returns>
        public override double ModifiedStrength(bool InvalidateExistingOnly = false) {
            // With InvalidateExistingOnly set, a spec whose EffectiveState is 1 gives 0 first;
            // Strength is then called without the flag because that case has already returned.
            // Example: height factor 0.845 × 1.0 × strength 2.0 gives about 1.69.
            if(InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0.0;
            }

            if(Invalid == false) {
                return HeightFactor()* JointDeterior() * Strength();
            } else {
                return 0.0;// 存在壁以外は無効
            }
        }

        /// <summary>
        /// 倍率つき剛性(kN/mm)
        /// </summary>
        /// <returns></returns>
        public override double ModifiedRigidity(bool InvalidateExistingOnly = false) {
            if(InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0.0;
            }
            if(Invalid == false) {
                return HeightFactor() * JointDeterior() * Rigidity();
            } else {
                return 0.0;// 存在壁以外は無効
            }
        }

        /// <summary>
        /// 筋かいの長さあたりの耐力(kN/m)(新基準)
        /// </summary>
        /// <param name="InvalidateExistingOnly"></param>
        /// <returns></returns>
        public override double Strength(bool InvalidateExistingOnly = false) {
            if(InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0.0;
            }

            // Aiwan strength depends on the brace's Width through the spec; any other spec gives a
            // fixed value, doubled for Cross, which has two diagonals.
            if(IsAiwan) {
                return Spec.AiwanStrength(Width);
            } else if(BraceShape == BraceShapes.Cross) {
                    return 2.0 * Spec.Strength;
            } else {
                return Spec.Strength;
            }
        }

        /// <summary>
        /// 筋かいの長さあたりの剛性(kN/mm/m)(新基準)
        /// </summary>
        /// <param name="InvalidateExistingOnly"></param>
        /// <returns></returns>
        public override double Rigidity(bool InvalidateExistingOnly = false) {
            if(InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0.0;
            }

            // Same branches as Strength: Aiwan by Width, Cross doubled, otherwise the spec value
            // as is.
            if(IsAiwan) {
                return Spec.AiwanRigidity(Width);
            } else if(BraceShape == BraceShapes.Cross) {
                    return 2.0 * Spec.Rigidity;
            } else {
                return Spec.Rigidity;
            }
        }

        /// <summary>
        /// 倍率
        /// </summary>
        /// <returns></returns>
        public override double Ratio(bool InvalidateExistingOnly = false) {
            if(InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0.0;
            }

            // There is no Aiwan branch here, so an Aiwan brace returns the spec's WallRatio,
            // doubled when its shape is Cross.
            if(BraceShape == BraceShapes.Cross) {
                return 2.0 * Spec.WallRatio;
            } else {
                return Spec.WallRatio;
            }
        }

        /// <summary>
        /// 照合
        /// </summary>
        /// <param name="another"></param>
        /// <returns></returns>
        public override bool Match(BearingWall another) {
            if(another == null) {
                return false;
            }

            // Needs another Brace with a matching spec; an Aiwan brace then matches on equal
            // Width, and with unequal widths it can still match on equal shape, which is also the
            // test for any non-Aiwan brace.
            if(another is Brace) {
                var br = another as Brace;
                if(Spec.Match(br.Spec)) {
                    if(IsAiwan && Width == another.Width) {
                        return true;
                    } else if(_shape == br._shape) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns></returns>
        public override DocumentData Clone() {
            var One_ = DeepCopy(this);
            // Spec is reassigned after DeepCopy, which also resets the copy's Type to Spec.Info;
            // the copy shares this brace's BraceSpec object and its SPillar and EPillar
            // references.
            One_.Spec = Spec; // 併せて設定しておく

            One_.SPillar = SPillar; // 接合している柱の情報も複製する
            One_.EPillar = EPillar;

            return One_;
        }

        /// <summary>
        /// 筋交いの高さによる低減係数
        /// </summary>
        /// <returns></returns>
        public double HeightFactor() {
            // Only Precise check mode reduces: the ratio of story height to Width is capped at 3.5
            // by returning 3.5/ratio. Example: a 2.9 m story over 700 mm gives 4.14 and a factor
            // of about 0.845; over 910 mm it gives 3.19 and 1.0.
            if(DocumentManager.CheckMode == CheckModes.Precise) {
                double factor = 1000 * DocumentManager.StoryHeight[Story] / Width; // 階高(m)を mm に
                if(factor > 3.5) {
                    return 3.5/factor;
                }
            }
            return 1.0;
        }


        /// <summary>
        /// Translucent color, alpha 160, of the X that DrawMarker puts on invalid braces.
        /// </summary>
        private static readonly Color invalidColor = Color.FromArgb(160, 232, 84, 240);

        public bool IsInvalidLength {
            get {
                // Aiwan braces are valid from 700 to 2730 mm inclusive, with the lower bound
                // raised to 910 for the two specs named here; any other brace is invalid below 900
                // mm and has no upper limit.
                if(IsAiwan) {
                    double max = 2730;
                    double min = 700;
                    if(Spec.Info == "アイワン_ずれ大" || Spec.Info == "アイワン_ずれ極") {
                        min = 910;
                    }
                    double length = Width;
                    return length < min || max < length;
                } else {
                    return Width < 900;
                }
            }
        }

        /// <summary>
        /// 反転しているか
        /// </summary>
        public bool Inverted {
            get {
                // True when the brace runs toward negative x or, if vertical, toward negative y;
                // e.g. (1000,0) to (0,0) is inverted, (0,0) to (0,1000) is not.
                var dir = EndPoint - StartPoint;

                if(dir.x == 0) {
                    return (dir.y < 0);
                } else {
                    return (dir.x < 0);
                }
            }
        }

        /// <summary>
        /// 見た目に有効な倍率を返します
        /// </summary>
        /// <param name="InvalidateExistingOnly"></param>
        /// <returns></returns>
        public override double ModifiedRatio(bool InvalidateExistingOnly = false) {
            if(InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0.0;
            }

            double spec_wallratio = Ratio();
            double min_wallratio = 0;
            double real_wallratio = 0;

            if(BraceShape == BraceShapes.Cross) {
                min_wallratio *= 2;
            }

            if(spec_wallratio <= min_wallratio) {
                real_wallratio = spec_wallratio;
            }

            return real_wallratio;
        }

        /// <summary>
        /// 計算として有効な倍率を返します
        /// </summary>
        /// <param name="InvalidateExistingOnly"></param>
        /// <returns></returns>
        public override double EffectiveRatio(bool InvalidateExistingOnly = false) {
            if(InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0.0;
            }

            if(Invalid == false) {
                // Turns the height-reduced strength into a ratio by dividing by 1.96: a
                // ModifiedStrength of 3.92 gives 2.0; the flag is not passed on because its case
                // has already returned.
                return ModifiedStrength() / 1.96;
            } else {
                return 0.0;
            }
        }

        /// <summary>
        /// 計算として有効な耐力を返します
        /// </summary>
        /// <param name="InvalidateExistingOnly"></param>
        /// <returns></returns>
        public double EffectiveStrength(bool InvalidateExistingOnly = false) {
            if(InvalidateExistingOnly && Spec.EffectiveState == 1) {
                return 0.0;
            }
            // Unlike ModifiedStrength, no height factor is applied; only the Invalid flag and the
            // EffectiveState check bring it to 0.
            if(Invalid == false) {
                return Strength();
            } else {
                return 0.0;
            }
        }
    }//class
}//namespace
