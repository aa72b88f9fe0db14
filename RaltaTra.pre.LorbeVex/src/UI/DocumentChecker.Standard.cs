/*
 * Computes the general-diagnosis result for each story: required strength Qr from unit tables,
 * wall strengths from effective lengths, the layout reduction eKfl by the four-division method or
 * by eccentricity, and the score edQu / Qr. Check_standard drives the flow. It first sets the
 * floor-area ratios and short-side factors, then for each story builds WallRow lists with
 * MakeWallRows, which applies JointFactor through JointGradeOf and FoundationOf. Next it sums
 * solid and opening strengths and fills the per-edge arrays for four-division, and it may replace
 * eKfl through SetEccentricity and EKflByRe. Results stay in shared fields that the memo writers
 * read later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 一般診断法：必要耐力Qr、壁の耐力(無開口壁Qw・有開口壁Qe)、接合部低減Kj、
    /// 配置による低減eKfl(4分割法・偏心率)、劣化低減dK、保有耐力edQu、上部構造評点
    /// </summary>
    public partial class DocumentChecker
    {
        #region 表
        /// <summary>
        /// 床面積あたりの必要耐力(kN/m2) [重さ(軽い,重い,非常に重い)][階数-1][階]
        /// </summary>
        public static readonly double[][][] QrTable = {
            new[] { new[] { 0.28 }, new[] { 0.83, 0.37 }, new[] { 1.34, 0.98, 0.43 } },
            new[] { new[] { 0.40 }, new[] { 1.06, 0.53 }, new[] { 1.66, 1.25, 0.62 } },
            new[] { new[] { 0.64 }, new[] { 1.41, 0.78 }, new[] { 2.07, 1.59, 0.91 } },
        };

        /// <summary>
        /// 各階の床面積を考慮した必要耐力の係数(kN/m2) [重さ][階数-1][階]（K1～K5を乗じる）
        /// </summary>
        public static readonly double[][][] QrPreciseTable = {
            new[] { new[] { 0.28 }, new[] { 0.72, 0.28 }, new[] { 1.16, 0.72, 0.28 } },
            new[] { new[] { 0.40 }, new[] { 0.92, 0.40 }, new[] { 1.44, 0.92, 0.40 } },
            new[] { new[] { 0.64 }, new[] { 1.22, 0.64 }, new[] { 1.80, 1.22, 0.64 } },
        };

        /// <summary>
        /// 接合部低減係数Kjの壁基準耐力(kN/m)の区分（区分の間は直線補間）
        /// </summary>
        private static readonly double[] KjFw = { 1.0, 2.0, 3.0, 5.0, 7.0 };

        /// <summary>
        /// 接合部低減係数Kj [0:平屋・最上階 1:その他の階][接合部II～IV][基礎I～III][Fw区分]。接合部Iは1.0。
        /// </summary>
        private static readonly double[][][][] KjTable = {
            new[] {
                new[] { new[] { 1, 1, 0.8, 0.65, 0.5 }, new[] { 1, 1, 0.8, 0.65, 0.5 }, new[] { 1, 1, 0.8, 0.65, 0.5 } },
                new[] { new[] { 1, 0.8, 0.65, 0.45, 0.35 }, new[] { 1, 0.8, 0.65, 0.45, 0.35 }, new[] { 1, 0.8, 0.65, 0.45, 0.35 } },
                new[] { new[] { 1, 0.7, 0.6, 0.35, 0.25 }, new[] { 1, 0.7, 0.6, 0.35, 0.25 }, new[] { 1, 0.7, 0.6, 0.35, 0.25 } },
            },
            new[] {
                new[] { new[] { 1, 1, 1, 0.85, 0.7 }, new[] { 1, 1, 0.9, 0.75, 0.6 }, new[] { 1, 1, 0.9, 0.75, 0.6 } },
                new[] { new[] { 1, 1, 0.9, 0.7, 0.6 }, new[] { 1, 0.9, 0.8, 0.6, 0.5 }, new[] { 1, 0.9, 0.8, 0.6, 0.5 } },
                new[] { new[] { 1, 0.9, 0.8, 0.6, 0.5 }, new[] { 1, 0.8, 0.7, 0.5, 0.4 }, new[] { 1, 0.8, 0.7, 0.5, 0.4 } },
            },
        };

        /// <summary>
        /// 4分割法の低減係数：充足率の小さい方が1.0未満かつ壁率比0.5未満のとき [床仕様I～III]
        /// </summary>
        public static readonly double[] EKfl4Division = { 0.8, 0.75, 0.7 };

        /// <summary>
        /// 積雪1mあたりの必要耐力の割増(kN/m2)
        /// </summary>
        public const double SnowLoadPerMeter = 0.26;

        /// <summary>
        /// 長さに算入できる短辺の割増（短辺4m未満の下階）
        /// </summary>
        public const double ShortSideFactor = 1.13;
        #endregion

        #region 結果
        /// <summary>
        /// 壁一つの耐力の内訳
        /// </summary>
        public class WallRow
        {
            /// <summary>
            /// One row per wall and direction, created by MakeWallRows. Q is Fw × L × Kj in kN,
            /// with L in m.
            /// </summary>
            public VirtualWall Wall;
            public int Area;            // 0:側端部(南・西) 1:中央部 2:側端部(北・東)
            public double Position;     // mm
            /// <summary>
            /// Kj keeps its default of 1, and Joint its default of 1, for walls with an opening.
            /// </summary>
            public double Fw, Kj = 1, L, Q;
            public double K;            // 剛心の算定に使う剛性（一般診断法と壁の剛性のない階は耐力Q）
            public int Joint = 1;       // 接合部仕様 1～4
            public int Foundation;      // 基礎仕様 0～2
            public bool IsSolid;
        }

        /// <summary>
        /// [階, 方向] の壁の内訳
        /// </summary>
        public List<WallRow>[,] WallRows = new List<WallRow>[3, 2];
        /// <summary>
        /// These per-story arrays hold three stories and are filled by Check_standard.
        /// </summary>
        public double[] QrUnit_standard = new double[3];
        public double[] SnowUnit_standard = new double[3];
        /// <summary>
        /// Indexed [edge, story] by North, South, East and West. It always comes from the simple
        /// QrTable, even when Qr itself uses the precise table.
        /// </summary>
        public double[,] edgeQrUnit_standard = new double[4, 3];
        #endregion

        /// <summary>
        /// Clamps WeightRank to 0..2 so it can index the first dimension of QrTable and
        /// QrPreciseTable; for example, a rank of 5 is read as 2.
        /// </summary>
        private static int WeightClass
        {
            get { return Math.Max(0, Math.Min(2, DocumentManager.WeightRank)); }
        }

        /// <summary>
        /// 接合部低減係数Kj
        /// </summary>
        public static double JointFactor(double fw, int joint, int foundation, bool isTopStory)
        {
            if (joint <= 1 || fw <= KjFw[0]) { return 1.0; }
            // Picks the table row by top story (0) or not (1), by joint grade 2..4 (grades above 4
            // read as 4), and by foundation clamped to 0..2.
            double[] row = KjTable[isTopStory ? 0 : 1][Math.Min(joint, 4) - 2][Math.Max(0, Math.Min(2, foundation))];
            if (fw >= KjFw[KjFw.Length - 1]) { return row[row.Length - 1]; }
            // Finds the segment whose upper breakpoint is at least fw and interpolates linearly.
            // For example, fw 4.0 with joint 3 and foundation 0 on the top story uses row {1, 0.8,
            // 0.65, 0.45, 0.35}. The loop stops at i = 2, giving 0.65 + (0.45 − 0.65) × 1/2 =
            // 0.55.
            int i = 0;
            while (fw > KjFw[i + 1]) { i++; }
            return row[i] + (row[i + 1] - row[i]) * (fw - KjFw[i]) / (KjFw[i + 1] - KjFw[i]);
        }

        /// <summary>
        /// 壁の接合部仕様：III/IVは構面の両端が通し柱ならIII
        /// </summary>
        private int JointGradeOf(VirtualWall wall)
        {
            // Adding 1 gives the 1-based grade used by JointFactor. Grades 1 and 2 pass through
            // unchanged. Any grade of 3 or more becomes 3 when IsThroughColumnAtBothEnds holds and
            // 4 otherwise.
            int grade = (int)DocumentManager.PillarJointGrade + 1;
            if (grade >= 3) { grade = IsThroughColumnAtBothEnds(wall) ? 3 : 4; }
            return grade;
        }

        private static int FoundationOf(VirtualWall wall)
        {
            // Takes the highest FoundationGrade among the composition elements, or 0 for an empty
            // composition.
            int grade = 0;
            for (int i = 0; i < wall.WallComposition.Count; i++) { grade = Math.Max(grade, wall.WallComposition[i].FoundationGrade); }
            return grade;
        }

        /// <summary>
        /// 4分割の領域：[側端部(南・西), 中央部, 側端部(北・東)]
        /// </summary>
        private int AreaOf(int d, int s, double position)
        {
            // For X-direction walls the position is a y coordinate compared with the North and
            // South quarter lines; for Y-direction walls it is an x coordinate compared with East
            // and West. The far side is tested first, so a position that passes both tests gets 2.
            if (d == X)
            {
                if (position >= _edgeLine[North, s]) { return 2; }
                return position <= _edgeLine[South, s] ? 0 : 1;
            }
            if (position >= _edgeLine[East, s]) { return 2; }
            return position <= _edgeLine[West, s] ? 0 : 1;
        }

        /// <summary>
        /// 方向dの壁の内訳を作る（斜め壁は有効長さの成分を中点の位置に）
        /// </summary>
        private List<WallRow> MakeWallRows(int s, int d, List<List<VirtualWall>>[][] virtualWalls)
        {
            List<WallRow> rows = new List<WallRow>();
            bool isTop = s == Document.Instance.StoryCount - 1;
            // Walls on the direction's own axis and on the diagonal axis both contribute; a
            // diagonal wall adds its effective-length component in direction d.
            foreach (int axis in new[] { d, Diagonal })
            {
                foreach (VirtualWall wall in virtualWalls[axis][s].SelectMany(w => w))
                {
                    // Converts mm to m. Walls with no length in this direction, or no positive Fw,
                    // are skipped.
                    double length = wall.EffectiveLength()[d] / 1000;
                    double fw = wall.Fw_standard();
                    if (length <= 0 || fw <= 0) { continue; }
                    WallRow row = new WallRow { Wall = wall, Fw = fw, L = length, IsSolid = wall.IsSolidWall };
                    // A diagonal wall has no single line position, so the coordinate of its centre
                    // point across direction d is used.
                    row.Position = axis == d ? wall.Position() : (d == X ? wall.CenterPoint.y : wall.CenterPoint.x);
                    row.Area = AreaOf(d, s, row.Position);
                    row.Foundation = FoundationOf(wall);
                    if (row.IsSolid)
                    {
                        row.Joint = JointGradeOf(wall);
                        row.Kj = JointFactor(fw, row.Joint, row.Foundation, isTop);
                    }
                    // K is set equal to Q here. For example, Fw 2.5 kN/m, L 1.82 m and Kj 0.9 give
                    // Q = K ≈ 4.10 kN.
                    row.K = row.Q = fw * length * row.Kj;
                    rows.Add(row);
                }
            }
            // Orders the rows south or west side first, then centre, then north or east, each by
            // ascending position.
            rows.Sort((a, b) => a.Area != b.Area ? a.Area.CompareTo(b.Area) : a.Position.CompareTo(b.Position));
            return rows;
        }

        /// <summary>
        /// 床面積あたりの必要耐力(kN/m2)。precise：各階の床面積を考慮(K1～K5)
        /// </summary>
        private double QrUnit(int storyCount, int s, bool precise)
        {
            // The simple path returns the QrTable value and leaves k1k2Ratio untouched.
            if (!precise) { return QrTable[WeightClass][storyCount - 1][s]; }
            double k = 1;
            // The precise path scales the per-floor coefficient by a factor k built from the
            // floor-area ratios; with one story k stays 1. For example, two stories with Rf1 = 0.5
            // in weight class 1 give 0.92 × 0.7 = 0.644 for story 1 and 0.40 × 1.44 = 0.576 kN/m2
            // for story 2.
            if (storyCount == 2)
            {
                // Rf is floored at 0.1 in the divisor, which keeps the upper-story factor finite
                // when Rf is 0.
                k = s == 0 ? 0.4 + 0.6 * Rf1 : 1.3 + 0.07 / Math.Max(Rf1, 0.1);
            }
            else if (storyCount == 3)
            {
                k = s == 0 ? (0.25 + 0.75 * Rf1) * (0.65 + 0.35 * Rf2) : s == 1 ? 0.4 + 0.6 * Rf2 : 1.3 + 0.07 / Math.Max(Rf2, 0.1);
            }
            // k is kept in k1k2Ratio for WriteFloorRatios to print.
            k1k2Ratio[0, s] = k;
            return QrPreciseTable[WeightClass][storyCount - 1][s] * k;
        }

        /// <summary>
        /// 4分割法の低減係数
        /// </summary>
        public static double EKfl4(double ratio1, double ratio2, int slabGrade)
        {
            // rv is the smaller ratio over the larger, or 1 when both are 0. A reduction applies
            // only if the smaller ratio is below 1 and rv is below 0.5. For example, 0.8 and 2.0
            // give rv 0.4, so the table value for the slab grade is used.
            double min = Math.Min(ratio1, ratio2), max = Math.Max(ratio1, ratio2);
            double rv = max > 0 ? min / max : 1;
            if (min >= 1 || rv >= 0.5) { return 1.0; }
            return EKfl4Division[Math.Max(0, Math.Min(2, slabGrade))];
        }

        /// <summary>
        /// 偏心率Reと床仕様による低減係数
        /// </summary>
        public static double EKflByRe(double re, int slabGrade)
        {
            // Below 0.15 there is no reduction, and an infinite Re from SetEccentricity gives 0.
            if (re < 0.15) { return 1.0; }
            if (double.IsPositiveInfinity(re)) { return 0; }
            // The base value is 1 / (3.3 Re + 0.5), about 0.862 for Re 0.2. From Re 0.3, slab
            // grades 1 and 2 reduce it further and other grades keep it. For example, Re 0.4 at
            // grade 2 gives 0.549 × 1.2 / 1.8 ≈ 0.366.
            double f = 1 / (3.3 * re + 0.5);
            double value = f;
            if (re >= 0.3)
            {
                switch (slabGrade)
                {
                    case 1: value = (2.3 - re) / 2 * f; break;
                    case 2: value = re < 0.45 ? (3.6 - 6 * re) / 1.8 * f : 0.5 * f; break;
                }
            }
            // Just above Re 0.15 the base formula exceeds 1, and this clamp caps it.
            return Math.Max(0, Math.Min(1.0, value));
        }

        private double SoftFactor { get { return DocumentManager.SoftGroundFactor; } }

        /// <summary>
        /// 側端部分の領域の階数（外周線のない階は当該階まで）
        /// </summary>
        private int RegionStories(int e, int s)
        {
            // Keeps the recorded region stories between the current story's number and StoryCount;
            // for example, a value of 0 on story index 1 becomes 2.
            return Math.Max(s + 1, Math.Min(Document.Instance.StoryCount, edgeStories[e, s]));
        }

        /// <summary>
        /// 積雪による必要耐力の割増(kN/m2)
        /// </summary>
        private double SnowQrUnit
        {
            // For example, a snow depth of 1.5 gives 0.26 × 1.5 = 0.39 kN/m2.
            get { return IsSnowRegion ? SnowLoadPerMeter * DocumentManager.SnowDepth : 0; }
        }

        /// <summary>
        /// 必要耐力の準備（一般診断法・精密診断法）：床面積比Rf1・Rf2と、各階の短辺の割増
        /// </summary>
        private void SetFloorRatiosAndShortFactors(int storyCount)
        {
            // Rf1 is the second floor's area over the first, or 0 when there is no second story or
            // the first floor's area is 0. Rf2 falls back to Rf1 below three stories. QrUnit reads
            // both ratios, so this must run before it.
            Rf1 = storyCount >= 2 && Area[0] > 0 ? Area[1] / Area[0] : 0;
            Rf2 = storyCount >= 3 && Area[1] > 0 ? Area[2] / Area[1] : Rf1;
            for (int s = 0; s < storyCount; s++)
            {
                // The short-side factor applies only below the top story, and only when the short
                // side is known and under 4 m.
                shortFactor_standard[s] = s < storyCount - 1 && _shortSideLength[s] > 0 && _shortSideLength[s] < 4.0 ? ShortSideFactor : 1.0;
            }
        }

        /// <summary>
        /// 一般診断法
        /// </summary>
        private void Check_standard()
        {
            int storyCount = Document.Instance.StoryCount;
            // Any Qr method other than Simple, the AI method included, takes the precise unit
            // path.
            bool precise = DocumentManager.Method_Qr != DocumentManager.CheckQrMethods.Simple;
            SetFloorRatiosAndShortFactors(storyCount);
            double qs = SnowQrUnit;
            for (int s = 0; s < storyCount; s++)
            {
                QrUnit_standard[s] = QrUnit(storyCount, s, precise);
                SnowUnit_standard[s] = qs;
                floorLoad_standard[s] = QrUnit_standard[s];
                // For example, an area of 50 m2 with unit 0.83, no snow and a factor of 1 gives Qr
                // = 41.5 kN.
                double factor = FactorZ * SoftFactor * shortFactor_standard[s] * HybridFactor[s];
                Qr_standard[s] = AreaForQr[s] * (QrUnit_standard[s] + qs) * factor;
                if (precise) { Ci_standard_precise[s] = (QrUnit_standard[s] + qs) * factor; } else { Ci_standard_simple[s] = (QrUnit_standard[s] + qs) * factor; }

                double[] qw = new double[2], qe = new double[2], ekfl = new double[2];
                for (int d = X; d <= Y; d++)
                {
                    WallRows[s, d] = MakeWallRows(s, d, _VirtualWalls_standard);
                    qw[d] = WallRows[s, d].Where(r => r.IsSolid).Sum(r => r.Q);
                    // With Method_Qe 0, the opening strength is the sum of the opening-wall rows.
                    // Otherwise it is Alpha_w × Qr, and those rows count only in the per-edge Qe.
                    qe[d] = DocumentManager.Method_Qe == 0 ? WallRows[s, d].Where(r => !r.IsSolid).Sum(r => r.Q) : Alpha_w[d, s] * Qr_standard[s];
                    // 4分割法：側端部分の必要耐力と無開口壁の耐力
                    int[] edges = d == X ? new[] { North, South } : new[] { East, West };
                    double[] ratio = new double[2];
                    for (int i = 0; i < 2; i++)
                    {
                        int e = edges[i];
                        edgeQrUnit_standard[e, s] = QrTable[WeightClass][RegionStories(e, s) - 1][s];
                        edgeFloorLoad_standard[e, s] = edgeQrUnit_standard[e, s];
                        edgeQr_standard[e, s] = edgeAreaForQr[e, s] * (edgeQrUnit_standard[e, s] + qs) * factor;
                        // North and East map to area 2, and South and West to area 0. Only
                        // solid-wall strength enters the sufficiency ratio, which is 1 when the
                        // edge demand is 0.
                        edgeQw[e, s] = WallRows[s, d].Where(r => r.IsSolid && r.Area == (e == North || e == East ? 2 : 0)).Sum(r => r.Q);
                        edgeQe[e, s] = WallRows[s, d].Where(r => !r.IsSolid && r.Area == (e == North || e == East ? 2 : 0)).Sum(r => r.Q);
                        edgeQu[e, s] = edgeQw[e, s] + edgeQe[e, s];
                        ratio[i] = edgeQr_standard[e, s] > 0 ? edgeQw[e, s] / edgeQr_standard[e, s] : 1;
                        edgeQuQrRatio[e, s] = ratio[i];
                    }
                    edgeQw[Xcenter + d, s] = WallRows[s, d].Where(r => r.IsSolid && r.Area == 1).Sum(r => r.Q);
                    edgeQe[Xcenter + d, s] = WallRows[s, d].Where(r => !r.IsSolid && r.Area == 1).Sum(r => r.Q);
                    edgeQu[Xcenter + d, s] = edgeQw[Xcenter + d, s] + edgeQe[Xcenter + d, s];
                    ekfl[d] = EKfl4(ratio[0], ratio[1], SlabGrade);
                }
                Qw[s] = new Point2D(qw[X], qw[Y]);
                Qe[s] = new Point2D(qe[X], qe[Y]);
                Qu_standard[s] = new Point2D(qw[X] + qe[X], qw[Y] + qe[Y]);
                // A non-Simple eKfl method overwrites the four-division factors, though the
                // per-edge values above are still recorded.
                if (DocumentManager.Method_eKfl != DocumentManager.CheckQrMethods.Simple)
                {
                    SetEccentricity(s, WallRows, G_standard, S_standard, E_standard, re_standard, Re_standard);
                    ekfl[X] = EKflByRe(Re_standard[s].x, SlabGrade);
                    ekfl[Y] = EKflByRe(Re_standard[s].y, SlabGrade);
                }
                eKfl_standard[s] = new Point2D(ekfl[X], ekfl[Y]);
                edQu_standard[s] = new Point2D(Qu_standard[s].x * ekfl[X] * dK, Qu_standard[s].y * ekfl[Y] * dK);
                Scores_standard[s] = Qr_standard[s] > 0 ? new Point2D(edQu_standard[s].x / Qr_standard[s], edQu_standard[s].y / Qr_standard[s]) : new Point2D(0, 0);
                // The shortfall is the Qu needed for a score of 1, floored at 0. For example, Qr
                // 40, eKfl 1, dK 0.9 and Qu 30 give 40 / 0.9 − 30 ≈ 14.4 kN.
                WantingQu[s] = new Point2D(Math.Max(0, Qr_standard[s] / (ekfl[X] * dK) - Qu_standard[s].x), Math.Max(0, Qr_standard[s] / (ekfl[Y] * dK) - Qu_standard[s].y));
            }
        }

        /// <summary>
        /// 重心・剛心・偏心率（壁の剛性は WallRow.K）
        /// </summary>
        private void SetEccentricity(int s, List<WallRow>[,] rows, Point2D[] g, Point2D[] st, Point2D[] e, Point2D[] re, Point2D[] Re)
        {
            Outline outline = Document.Instance.GetOutlineOnStory(s);
            g[s] = outline == null ? new Point2D(0, 0) : outline.Polygon2D.centroid();
            List<WallRow> xs = rows[s, X].Where(r => r.IsSolid).ToList(), ys = rows[s, Y].Where(r => r.IsSolid).ToList();
            double kx = xs.Sum(r => r.K), ky = ys.Sum(r => r.K);
            // X-direction walls give the y of the stiffness centre. With no stiffness, the centre
            // falls back to the centroid, which makes that eccentricity 0.
            double sy = kx > 0 ? xs.Sum(r => r.K * r.Position) / kx : g[s].y;
            double sx = ky > 0 ? ys.Sum(r => r.K * r.Position) / ky : g[s].x;
            st[s] = new Point2D(sx, sy);
            // ねじり剛性(m2)
            double kr = xs.Sum(r => r.K * Math.Pow((r.Position - sy) / 1000, 2)) + ys.Sum(r => r.K * Math.Pow((r.Position - sx) / 1000, 2));
            // For example, e.y = 1.2 m with re.x = 4 gives an X-direction Re of 0.3.
            e[s] = new Point2D(Math.Abs(sx - g[s].x) / 1000, Math.Abs(sy - g[s].y) / 1000);
            re[s] = new Point2D(kx > 0 ? Math.Sqrt(kr / kx) : 0, ky > 0 ? Math.Sqrt(kr / ky) : 0);
            // X方向の偏心率はY方向の偏心距離による。ねじり剛性がない(re=0)のに偏心していれば無限大
            Re[s] = new Point2D(re[s].x > 0 ? e[s].y / re[s].x : e[s].y > 0 ? double.PositiveInfinity : 0, re[s].y > 0 ? e[s].x / re[s].y : e[s].x > 0 ? double.PositiveInfinity : 0);
        }
    }
}
