/*
 * Runs the building-standard-law wall-quantity check and the precise diagnosis for up to three
 * stories; the shared arrays and helpers belong to the rest of this partial class. Check_law
 * compares capped wall ratio × length in each direction against the larger of the floor-area
 * demand and the wind demand, then computes eccentricity and the quarter-strip ratios.
 * MakeWallCompositions_precise builds the precise wall sets for each story. Check_precise sets
 * story weights, and Ai factors for the AI method, before computing required strength, then
 * reduces wall strength by eccentricity and by stiffness ratio to get the scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 精密診断法（精算法・Ai法）と建築基準法の壁量計算
    /// </summary>
    public partial class DocumentChecker
    {
        #region 建築基準法
        /// <summary>
        /// 床面積に乗ずる数値(cm/m2) [屋根(軽い,重い)][階数-1][階]
        /// </summary>
        public static readonly double[][][] LawFloorTable = {
            new[] { new[] { 11.0 }, new[] { 29.0, 15.0 }, new[] { 46.0, 34.0, 18.0 } },
            new[] { new[] { 15.0 }, new[] { 33.0, 21.0 }, new[] { 50.0, 39.0, 24.0 } },
        };

        /// <summary>
        /// 見付面積に乗ずる数値(cm/m2)
        /// </summary>
        public const double LawWindFactor = 50;

        /// <summary>
        /// 見付面積(m2)：見付幅 × (建物高さ - 床の高さ - 1.35m) [階, 方向]
        /// </summary>
        public double[,] ProjectedArea_law = new double[3, 2];
        /// <summary>
        /// Required wall length in metres for each story as X/Y, the larger of the floor and wind
        /// demands.
        /// </summary>
        public Point2D[] RequiredLength_law = new Point2D[3];
        public Point2D[] G_law = new Point2D[3];
        /// <summary>
        /// 側端部分(1/4)の壁量充足率 [北,南,東,西, 階] と方向ごとの壁率比
        /// </summary>
        public double[,] EdgeRatio_law = new double[4, 3];
        public Point2D[] WallRateRatio_law = new Point2D[3];
        /// <summary>
        /// Counted walls per [story, direction], rebuilt by Check_law and reused there for
        /// eccentricity and for the strip sums.
        /// </summary>
        private List<WallRow>[,] _lawRows = new List<WallRow>[3, 2];

        /// <summary>
        /// 建築基準法の壁量計算：存在壁量(壁倍率×長さ)と必要壁量(床面積・見付面積)、側端部分の壁量充足率と壁率比
        /// </summary>
        private void Check_law()
        {
            int storyCount = Document.Instance.StoryCount;
            // WeightRank 0 selects the light-roof row of LawFloorTable, and any other rank selects
            // the heavy row.
            int roof = DocumentManager.WeightRank == 0 ? 0 : 1;
            // Height of the current story's floor, the sum of the story heights below it.
            double floorLevel = 0;
            for (int s = 0; s < storyCount; s++)
            {
                Outline outline = Document.Instance.GetOutlineOnStory(s);
                // The table is indexed by story count minus one, so it covers one to three
                // stories; a light roof, two stories and the ground story give 29.
                floorLoad_law[s] = LawFloorTable[roof][storyCount - 1][s];
                // Floor demand in metres is (area + attic storeroom) × factor ÷ 100, so 50 m2 at
                // 29 gives 14.5 m.
                double byFloor = (Area[s] + AtticStoreRoomArea[s]) * floorLoad_law[s] / 100;
                double[] required = new double[2], existing = new double[2];
                for (int d = X; d <= Y; d++)
                {
                    // X方向の壁は、X方向に見た見付面積(幅はY方向の長さ)の風圧を受ける
                    double width = 0;
                    // Without an outline the width stays 0, and only the floor demand applies.
                    if (outline != null)
                    {
                        Rectangle2D b = outline.Bounds();
                        // Bounds are in mm and are divided by 1000. The X direction takes the Y
                        // extent and the Y direction takes the X extent.
                        width = (d == X ? Math.Abs(b.top() - b.bottom()) : b.right() - b.left()) / 1000;
                    }
                    // With 8 m width, house height 6.5 and floor level 0, the area is 8 × 5.15 =
                    // 41.2 m2. That is a wind demand of 20.6 m, which beats a floor demand of 14.5
                    // m.
                    ProjectedArea_law[s, d] = width * Math.Max(0, DocumentManager.HouseHeight - floorLevel - 1.35);
                    required[d] = Math.Max(byFloor, ProjectedArea_law[s, d] * LawWindFactor / 100);
                    _lawRows[s, d] = LawWallRows(s, d);
                    existing[d] = _lawRows[s, d].Sum(r => r.Q);
                }
                // The level is raised only after both directions, so the next story starts from
                // the higher floor.
                floorLevel += DocumentManager.StoryHeight[s];
                // Qr_law keeps only the floor demand, while the score and the shortfall use the
                // larger required length.
                Qr_law[s] = byFloor;
                RequiredLength_law[s] = new Point2D(required[X], required[Y]);
                Qw_law[s] = new Point2D(existing[X], existing[Y]);
                edQu_law[s] = Qw_law[s];
                // Existing length of 24 m against 20.6 m required scores about 1.17. A direction
                // with no requirement scores 0.
                Scores_law[s] = new Point2D(required[X] > 0 ? existing[X] / required[X] : 0, required[Y] > 0 ? existing[Y] / required[Y] : 0);
                WantingQu_law[s] = new Point2D(Math.Max(0, required[X] - existing[X]), Math.Max(0, required[Y] - existing[Y]));

                // 偏心率（壁倍率×長さを剛性とみなす）
                SetEccentricity(s, _lawRows, G_law, S_law, E_law, re_law, Re_law);

                // 側端部分(1/4)の壁量充足率と壁率比
                for (int e = 0; e < 4; e++)
                {
                    // Edges 0 and 1 (north, south) check X walls; edges 2 and 3 (east, west) check
                    // Y walls.
                    int d = e <= South ? X : Y;
                    // The demand uses the strip's own floor area and the table row for the number
                    // of stories over that strip.
                    double need = edgeArea[e, s, 0] * LawFloorTable[roof][RegionStories(e, s) - 1][s] / 100;
                    // Rows with Area 2 count for north and east, and rows with Area 0 count for
                    // south and west.
                    double have = _lawRows[s, d].Where(r => r.Area == (e == North || e == East ? 2 : 0)).Sum(r => r.Q);
                    // An edge with no demand counts as fully satisfied.
                    EdgeRatio_law[e, s] = need > 0 ? have / need : 1;
                }
                WallRateRatio_law[s] = new Point2D(WallRateRatio(EdgeRatio_law[North, s], EdgeRatio_law[South, s]), WallRateRatio(EdgeRatio_law[East, s], EdgeRatio_law[West, s]));
            }
        }

        /// <summary>
        /// 壁率比：充足率が共に1を超えるときは1
        /// </summary>
        private static double WallRateRatio(double a, double b)
        {
            if (a > 1 && b > 1) { return 1; }
            double max = Math.Max(a, b);
            // Otherwise the ratio is the smaller over the larger, so 0.8 and 1.2 give 0.67. When
            // both are 0 the result is 0 instead of a division by zero.
            return max > 0 ? Math.Min(a, b) / max : 0;
        }

        /// <summary>
        /// 建築基準法の存在壁量：無開口の耐力壁の壁倍率(最大5)×長さ(m)
        /// </summary>
        private List<WallRow> LawWallRows(int s, int d)
        {
            List<WallRow> rows = new List<WallRow>();
            // Diagonal walls are scanned for both directions, and each contributes its effective
            // length in that direction.
            foreach (int axis in new[] { d, Diagonal })
            {
                foreach (VirtualWall wall in _VirtualWalls_standard[axis][s].SelectMany(w => w))
                {
                    // Effective length comes in mm and is converted to metres.
                    double length = wall.EffectiveLength()[d] / 1000;
                    // Ratios above 5 count as 5, and walls with no length or no ratio in this
                    // direction are skipped.
                    double ratio = Math.Min(5, WallRatio(wall));
                    if (length <= 0 || ratio <= 0) { continue; }
                    // A wall on the direction's own axis uses its line position. A diagonal wall
                    // uses its centre coordinate across the direction, y for X and x for Y, and
                    // this position also picks its strip area.
                    double position = axis == d ? wall.Position() : (d == X ? wall.CenterPoint.y : wall.CenterPoint.x);
                    rows.Add(new WallRow { Wall = wall, Fw = ratio, L = length, Q = ratio * length, IsSolid = true, Position = position, Area = AreaOf(d, s, position) });
                }
            }
            return rows;
        }
        #endregion

        #region 精密診断法
        /// <summary>
        /// 見なし壁の組を作り、壁構成を一覧にする（精密診断法）
        /// </summary>
        private void MakeWallCompositions_precise()
        {
            _wallCompositions = new List<WallComposition>();
            // All three story slots are reset, including those above StoryCount, so unused stories
            // hold empty lists.
            for (int s = 0; s < 3; s++)
            {
                for (int axis = 0; axis <= 2; axis++) { _VirtualWallSets_precise[axis][s] = new List<List<VirtualWallSet>>(); }
                for (int axis = X; axis <= Y; axis++) { _VirtualWallSetsXY_precise[axis][s] = new List<VirtualWallSet>(); }
                if (s >= Document.Instance.StoryCount) { continue; }
                UnionVirtualWalls_precise(s, 0, _VirtualWalls_precise, _VirtualWallSets_precise);
                for (int axis = 0; axis <= 2; axis++)
                {
                    // Compositions from all three axes go into the single list created above.
                    foreach (VirtualWall wall in _VirtualWalls_precise[axis][s].SelectMany(w => w)) { MakeWallCompositions(wall); }
                }
            }
            // Validity is set once, after every story has its sets.
            SetVirtualWallSetsValid(_VirtualWallSets_precise);
        }

        /// <summary>
        /// [階, 方向] の壁の内訳（精密診断法）
        /// </summary>
        public List<WallRow>[,] WallRows_precise = new List<WallRow>[3, 2];
        /// <summary>
        /// Required strength per unit area for each story; for the AI method it is back-computed
        /// from Qr_precise.
        /// </summary>
        public double[] QrUnit_precise = new double[3];

        /// <summary>
        /// 精密診断法：必要耐力(CheckQrMethods.Precise は床面積を考慮した必要耐力、AI は Ai分布)、
        /// 壁の耐力、偏心率と床仕様による低減、剛性率による低減、劣化、評点
        /// </summary>
        private void Check_precise()
        {
            int storyCount = Document.Instance.StoryCount;
            SetFloorRatiosAndShortFactors(storyCount);
            // Weights must exist before SetAi, which divides each story's weight by the ground
            // story's.
            SetWeights_precise();
            bool ai = DocumentManager.Method_Qr == DocumentManager.CheckQrMethods.AI;
            if (ai) { SetAi(); }
            double qs = SnowQrUnit;
            for (int s = 0; s < storyCount; s++)
            {
                // This is written after SetWeights_precise, which replaces each story's
                // SupportWeightInfo array and leaves index 2 unset.
                SupportWeightInfo[s][2] = shortFactor_standard[s];
                SnowUnit_standard[s] = ai ? 0 : qs;
                if (ai)
                {
                    // For the AI method, Qr is Ci × the weight the story carries, and its unit
                    // value is 0 when the story has no area.
                    Qr_precise[s] = Ci[s] * StoryWeight_precise[s];
                    QrUnit_precise[s] = AreaForQr[s] > 0 ? Qr_precise[s] / AreaForQr[s] : 0;
                }
                else
                {
                    QrUnit_precise[s] = QrUnit(storyCount, s, true);
                    // With an area of 30, a unit value of 0.6, snow of 0.2 and every factor 1,
                    // this gives 24.
                    Qr_precise[s] = AreaForQr[s] * (QrUnit_precise[s] + qs) * FactorZ * SoftFactor * shortFactor_standard[s] * HybridFactor[s];
                }
                for (int d = X; d <= Y; d++) { WallRows_precise[s, d] = MakeWallRows(s, d, _VirtualWalls_precise); }
                // 壁の剛性 Sw×L：階の剛性(剛性率)と剛心に使う。階に壁の剛性がなければ剛心は耐力による
                List<WallRow> storyRows = WallRows_precise[s, X].Concat(WallRows_precise[s, Y]).ToList();
                storyRows.ForEach(r => r.K = Rigidity(r.Wall) * r.L);
                // Sw_precise is taken before any fallback, so a story without wall rigidity keeps
                // Sw at 0 for the stiffness ratio.
                Sw_precise[s] = new Point2D(WallRows_precise[s, X].Sum(r => r.K), WallRows_precise[s, Y].Sum(r => r.K));
                // If every wall on the story has zero rigidity, strength Q stands in for K so the
                // rigidity centre can still be found.
                if (storyRows.All(r => r.K == 0)) { storyRows.ForEach(r => r.K = r.Q); }
                // Solid walls and walls with openings are summed separately, and Qu is their
                // total.
                double qwx = WallRows_precise[s, X].Where(r => r.IsSolid).Sum(r => r.Q), qwy = WallRows_precise[s, Y].Where(r => r.IsSolid).Sum(r => r.Q);
                double qex = WallRows_precise[s, X].Where(r => !r.IsSolid).Sum(r => r.Q), qey = WallRows_precise[s, Y].Where(r => !r.IsSolid).Sum(r => r.Q);
                Qw_precise[s] = new Point2D(qwx, qwy);
                Qwo_precise[s] = new Point2D(qex, qey);
                Qu_precise[s] = new Point2D(qwx + qex, qwy + qey);
                SetEccentricity(s, WallRows_precise, G_precise, S_precise, E_precise, re_precise, Re_precise);
                Fe_precise[s] = new Point2D(EKflByRe(Re_precise[s].x, SlabGrade), EKflByRe(Re_precise[s].y, SlabGrade));
            }
            // 剛性率：階の壁の剛性 K(kN/rad) = Sw_precise = Σ壁基準剛性 Sw(kN/rad/m)×長さ(m)、rs = K/Qr（層間変形角 Qr/K の逆数）、
            // Rs = rs/rsの平均。剛性のない階の rs は0。どの階にも剛性がなければ階の差はなく Rs = 1
            double[] rsx = new double[storyCount], rsy = new double[storyCount];
            for (int s = 0; s < storyCount; s++)
            {
                rsx[s] = Qr_precise[s] > 0 ? Sw_precise[s].x / Qr_precise[s] : 0;
                rsy[s] = Qr_precise[s] > 0 ? Sw_precise[s].y / Qr_precise[s] : 0;
                rs_precise[s] = new Point2D(rsx[s], rsy[s]);
            }
            // The average counts every story, including stories whose rs is 0.
            rs_bar = new Point2D(rsx.Average(), rsy.Average());
            for (int s = 0; s < storyCount; s++)
            {
                // rs values of 2.0 and 1.0 average 1.5, giving Rs of 1.33 and 0.67. A zero average
                // gives Rs of 1.
                Rs_precise[s] = new Point2D(rs_bar.x > 0 ? rsx[s] / rs_bar.x : 1, rs_bar.y > 0 ? rsy[s] / rs_bar.y : 1);
                Fs_precise[s] = new Point2D(StiffnessFactor(Rs_precise[s].x), StiffnessFactor(Rs_precise[s].y));
                delta_precise[s] = new Point2D(Fe_precise[s].x * Fs_precise[s].x, Fe_precise[s].y * Fs_precise[s].y);
                // Design strength per direction is Qu × Fe × Fs × dK.
                edQu_precise[s] = new Point2D(Qu_precise[s].x * delta_precise[s].x * dK, Qu_precise[s].y * delta_precise[s].y * dK);
                Scores_precise[s] = Qr_precise[s] > 0 ? new Point2D(edQu_precise[s].x / Qr_precise[s], edQu_precise[s].y / Qr_precise[s]) : new Point2D(0, 0);
                // The extra Qu needed for a score of 1 solves (Qu + x) × delta × dK = Qr, clamped
                // at 0.
                WantingQu_precise[s] = new Point2D(Math.Max(0, Qr_precise[s] / (delta_precise[s].x * dK) - Qu_precise[s].x),
                    Math.Max(0, Qr_precise[s] / (delta_precise[s].y * dK) - Qu_precise[s].y));
            }
        }

        /// <summary>
        /// 剛性率による低減：Rs≧0.6は1、それ未満は 1/(2 - Rs/0.6)
        /// </summary>
        public static double StiffnessFactor(double rs)
        {
            // Both branches give 1 at Rs 0.6. Rs 0.3 gives 1/1.5 = 0.67, and Rs 0 gives 0.5.
            return rs >= 0.6 ? 1.0 : 1.0 / (2.0 - rs / 0.6);
        }

        /// <summary>
        /// 各階の支える床面積・荷重 [階][0床,1屋根,3上階内外壁,4下階内外壁,5床・積載,7屋根,8積雪,12バルコニー×0.4,14小屋裏物置]
        /// </summary>
        public double[][] SupportWeightInfo = new double[3][];

        /// <summary>
        /// 各階の重量(kN)：当該階の上の床(最上階は屋根)の面積×(上下階の壁の半分＋床・積載)、屋根(下屋)×(屋根＋積雪)、
        /// バルコニー・小屋裏物置×床・積載。支える重量は上の階からの和。
        /// </summary>
        private void SetWeights_precise()
        {
            int storyCount = Document.Instance.StoryCount, top = storyCount - 1;
            TotalWeight_precise = 0;
            // Going from the top down lets TotalWeight_precise accumulate the weight each story
            // carries.
            for (int s = top; s >= 0; s--)
            {
                // The top story uses its own floor and live load, and each lower story uses the
                // one above.
                int upper = Math.Min(s + 1, top);
                double[] d = new double[15];
                // The top story takes its own area for both floor and roof. A lower story takes
                // the area of the floor above and its own lean-to roof area.
                d[0] = s == top ? Area[s] : Area[s + 1];
                d[1] = s == top ? Area[s] : RoofArea[s];
                d[3] = s == top ? 0 : 0.5 * (DocumentManager.ExternalWallLoad[s + 1] + DocumentManager.InternalWallLoad[s + 1]);
                d[4] = 0.5 * (DocumentManager.ExternalWallLoad[s] + DocumentManager.InternalWallLoad[s]);
                d[5] = DocumentManager.FloorLoad[upper] + DocumentManager.LiveLoad[upper];
                d[7] = DocumentManager.RoofLoad[s];
                d[8] = 1.3 * DocumentManager.SnowDepth;
                d[12] = s == top ? 0 : CantiBalconyAreaNet[s + 1];
                d[14] = AtticStoreRoomArea[s];
                SupportWeightInfo[s] = d;
                // isLower removes the upper walls and the floor load from the top story, which
                // keeps only half of its own walls.
                double isLower = s == top ? 0 : 1;
                FloorWeight_precise[s] = d[0] * (isLower * d[3] + d[4] + isLower * d[5]);
                RoofWeight_precise[s] = d[1] * (d[7] + d[8]);
                BalconyWeight_precise[s] = d[12] * d[5];
                AtticWeight_precise[s] = d[14] * d[5];
                double own = FloorWeight_precise[s] + RoofWeight_precise[s] + BalconyWeight_precise[s] + AtticWeight_precise[s];
                TotalWeight_precise += own;
                // Weights are cumulative, so own weights of 100 on top and 150 below give 100 and
                // 250.
                StoryWeight_precise[s] = TotalWeight_precise;
                RoofLoad_precise[s] = d[7] + d[8];
                FloorLoad_precise[s] = d[5];
                StoryLoad_precise[s] = AreaForQr[s] > 0 ? own / AreaForQr[s] : 0;
            }
        }

        /// <summary>
        /// Ai分布：T = 0.03h、Rt、αi = 当該階が支える重量/地上部の全重量、Ai = 1 + (1/√αi - αi)×2T/(1+3T)
        /// </summary>
        private void SetAi()
        {
            int storyCount = Document.Instance.StoryCount;
            // Period T is 0.03 × house height, so a height of 6 gives 0.18.
            HousePeriod = 0.03 * DocumentManager.HouseHeight;
            GroundPeriod = DocumentManager.GroundPeriod;
            Alpha = DocumentManager.Alpha;
            double t = HousePeriod, tc = GroundPeriod;
            // Rt is 1 below Tc, a parabola between Tc and 2Tc, and 1.6Tc/T beyond that. With T
            // 0.18 and Tc 0.6 it is 1.
            Rt = t < tc ? 1.0 : t < 2 * tc ? 1 - 0.2 * Math.Pow(t / tc - 1, 2) : 1.6 * tc / t;
            for (int s = 0; s < storyCount; s++)
            {
                // Weights of 100 over 250 give an αi of 0.4. A ground-story weight of 0 gives 1.
                alpha_i[s] = StoryWeight_precise[0] > 0 ? StoryWeight_precise[s] / StoryWeight_precise[0] : 1;
                // α 0.4 and T 0.18 give (1.581 − 0.4) × 0.36 ÷ 1.54 ≈ 0.276, so Ai ≈ 1.28. The
                // ground story, with α 1, gets Ai 1.
                Ai[s] = alpha_i[s] > 0 ? 1 + (1 / Math.Sqrt(alpha_i[s]) - alpha_i[s]) * 2 * t / (1 + 3 * t) : 1;
                // Check_precise multiplies this Ci by the story weight to get Qr.
                Ci[s] = FactorZ * Rt * Ai[s] * 0.2;
            }
        }
        #endregion
    }
}
