/*
 * Each test builds a small plan, runs DocumentChecker under one combination of check mode and
 * method, and compares its results with values worked out by hand or with what the report reader
 * classes parse from its memos. Plan sets the static DocumentManager settings before it builds a
 * two-storey document, then gets ExistingChecker, sets dK and calls Check. Some tests change a
 * setting and call Check again, then restore the setting. Settings live in static state shared
 * with the other test class in the same collection, so Dispose returns the ones tests change to
 * fixed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using RaltaTra.pre.ReportMaker;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 診断(DocumentChecker)：2階建ての小さな平面で一般診断法・精密診断法・建築基準法
    /// </summary>
    [Collection("LorbeVexDocument")]
    public class DocumentCheckerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so these resets
        /// run after every test in the class. Settings a test may have changed then do not leak
        /// into the next test.
        /// </summary>
        public void Dispose()
        {
            DocumentManager.CheckMode = CheckModes.Standard;
            DocumentManager.CheckMethod = DocumentManager.CheckQrMethods.Precise;
            DocumentManager.WeightRank = 0;
            DocumentManager.IsSnowRegion = false;
            DocumentManager.SnowDepth = 0;
            DocumentManager.PillarJointGrade = PillarJointGrade.First;
            DocumentManager.FloorSpec = DocumentManager.RoofSpec = null;
        }

        static PointF2D F(float x, float y) { return new PointF2D(x, y); }

        /// <summary>
        /// Board reads this when a board is built, so changing it affects only walls added
        /// afterwards. The no-rigidity test sets it to 0 and restores 100 in a finally block.
        /// </summary>
        static double ks = 100;

        /// <summary>
        /// The strength goes into both Info and Name, so 2.5 gives "板2.5" and "W2.5".
        /// </summary>
        static BoardSpec Board(double strength)
        {
            return new BoardSpec { Info = "板" + strength, Name = "W" + strength, Sign = "W", WallStrengthRatio = strength, Ks = ks, WallListNo = "" };
        }

        static void Wall(Document doc, int story, float x1, float y1, float x2, float y2, double strength = 2.5)
        {
            doc.Add(new ExternalWall(story, F(x1, y1), F(x2, y2), 1, "板", Board(strength)));
        }

        /// <summary>
        /// Takes flat x,y pairs. An odd count makes xy[i + 1] run past the end and throw.
        /// </summary>
        static void Pillars(Document doc, int story, params float[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2) { doc.Add(new Pillar(story, F(xy[i], xy[i + 1]))); }
        }

        /// <summary>
        /// 1階・2階とも 7280×5460（39.75m2、重い建物）。1階：X方向は南に壁1820＋窓(腰壁0.6kN/m)1820＋壁3640、北に壁7280。
        /// Y方向は西に壁5460、東に壁1820と短い壁450（数えない）。2階：X方向は南に壁3640、北に壁7280、Y方向は東西に壁5460。
        /// </summary>
        static DocumentChecker Plan(DocumentManager.CheckQrMethods method = DocumentManager.CheckQrMethods.Simple, CheckModes mode = CheckModes.Standard)
        {
            // The static settings are written before the checker is fetched and Check runs, so
            // every result below is computed under them.
            var doc = new Document { StoryCount = 2 };
            DocumentManager.CheckMode = mode;
            DocumentManager.CheckMethod = method;
            DocumentManager.WeightRank = 1;
            DocumentManager.FactorZ = 1;
            DocumentManager.SoftGroundFactor = 1;
            DocumentManager.IsSnowRegion = false;
            DocumentManager.IsHybrid = false;
            DocumentManager.Method_Qe = 0;
            DocumentManager.SlabGrade = 0;
            DocumentManager.PillarJointGrade = PillarJointGrade.First;
            DocumentManager.HouseHeight = 6.0;
            // Both storeys get the same outline plus the west wall (Y, 5.46 m) and the north wall
            // (X, 7.28 m).
            for (int s = 0; s < 2; s++)
            {
                doc.Add(new Outline(s, new[] { F(0, 0), F(7280, 0), F(7280, 5460), F(0, 5460) }));
                Wall(doc, s, 0, 0, 0, 5460);
                Wall(doc, s, 0, 5460, 7280, 5460);
            }
            Wall(doc, 0, 0, 0, 1820, 0);
            // A 1820 window on the south side between the two ground-floor X walls, carrying a
            // wall of strength 0.6.
            var window = new Window(0, F(1820, 0), F(3640, 0), WindowType.KoshiMado);
            window.AddWall(new ExternalWall(0, F(1820, 0), F(3640, 0), 1, "腰壁", Board(0.6)));
            doc.Add(window);
            Wall(doc, 0, 3640, 0, 7280, 0);
            Wall(doc, 0, 7280, 0, 7280, 1820);
            // A 450-long piece on the east side. The general-method test expects it to be left out
            // of the Y total.
            Wall(doc, 0, 7280, 4550, 7280, 5000);
            Pillars(doc, 0, 0, 0, 1820, 0, 3640, 0, 7280, 0, 0, 5460, 3640, 5460, 7280, 5460, 7280, 1820, 7280, 4550, 7280, 5000);
            Wall(doc, 1, 0, 0, 3640, 0);
            Wall(doc, 1, 7280, 0, 7280, 5460);
            Pillars(doc, 1, 0, 0, 3640, 0, 7280, 0, 0, 5460, 7280, 5460);
            var checker = new DocumentManager().ExistingChecker;
            // dK is set before Check, which is why the expected scores below carry a factor of
            // 0.9.
            checker.dK = 0.9;
            checker.Check();
            return checker;
        }

        /// <summary>
        /// 7.28 × 5.46 = 39.7488 m2, used as the floor area of both storeys.
        /// </summary>
        const double Area = 7.28 * 5.46;

        [Fact]
        public void GeneralMethod_TwoStoryPlan_MatchesHandValues()
        {
            // Worked values: Qw x = (1.82 + 3.64 + 7.28) × 2.5 = 31.85, Qe x = 1.092, and Qw y =
            // (5.46 + 1.82) × 2.5 = 18.2. The ground-floor Y score is 18.2 × 0.8 × 0.9 / 42.13 ≈
            // 0.311. The X score is 32.942 × 0.9 / 42.13 ≈ 0.704. Upper storey X: 27.3 × 0.9 /
            // 21.07 ≈ 1.17, with no window on that storey.
            var c = Plan();
            // Qr = 床面積 × 1.06 (2階建ての1階) / 0.53 (2階)
            Assert.Equal(Area * 1.06, c.Qr_standard[0], 3);
            Assert.Equal(Area * 0.53, c.Qr_standard[1], 3);
            // 1階X：無開口 (1.82+3.64+7.28)×2.5、開口 1.82×0.6；Y：(5.46+1.82)×2.5（450の壁は数えない）
            Assert.Equal(12.74 * 2.5, c.Qw[0].x, 3);
            Assert.Equal(1.82 * 0.6, c.Qe[0].x, 3);
            Assert.Equal(7.28 * 2.5, c.Qw[0].y, 3);
            // 4分割：1階Y 東 1.82×2.5/(9.9372×1.06) < 1、壁率比 1/3 < 0.5 → 床仕様Iで0.8；X は両側1以上で1.0
            Assert.Equal(1.82 * 2.5 / (Area / 4 * 1.06), c.edgeQuQrRatio[DocumentChecker.East, 0], 3);
            Assert.Equal(0.8, c.eKfl_standard[0].y, 3);
            Assert.Equal(1.0, c.eKfl_standard[0].x, 3);
            // 評点 = Qu × eKfl × dK / Qr
            Assert.Equal(7.28 * 2.5 * 0.8 * 0.9 / (Area * 1.06), c.Scores_standard[0].y, 3);
            Assert.Equal((12.74 * 2.5 + 1.82 * 0.6) * 0.9 / (Area * 1.06), c.Scores_standard[0].x, 3);
            Assert.Equal(10.92 * 2.5 * 0.9 / (Area * 0.53), c.Scores_standard[1].x, 3);
        }

        [Fact]
        public void GeneralMethod_Memos_ParseWithReportReaders()
        {
            var memo = Plan().ReportMemo_GeneSimple;
            // Collects the lines after a title up to the first empty line. If the title is
            // missing, IndexOf gives -1 and the block starts at the top of the memo.
            Func<string, List<string>> block = title => memo.Skip(memo.IndexOf(title) + 1).TakeWhile(l => l != "").ToList();
            // 無開口壁：1階X方向の合計
            var rows = block("無開口壁の耐力").TakeWhile(l => !l.StartsWith("1階Y")).Skip(2).Select(l => new Tuple<int, string, List<string>>(1, "X", l.Split(',').ToList())).ToList();
            Assert.Equal(12.74 * 2.5, new NonOpenWallStrength(rows).Sig_Qw, 2);
            // 柱リスト：N値の行
            var pillarRow = memo.Skip(memo.IndexOf("柱リスト") + 3).First().Split(',');
            // The reader expects the storey and direction in front of the row's own columns, so
            // those two are prepended.
            var info = new PillarInfo(new List<string> { "1", "X", pillarRow[0] }.Concat(pillarRow.Skip(1)).ToList());
            Assert.Equal(1, info.Story);
            // Only the constructor runs here; the test passes if the block parses without an
            // exception.
            new BearingWallLine(block("通り芯（耐力壁線）"));
            // 上部構造評点：階ごとに2行、評点は8列目
            var score = memo[memo.IndexOf("上部構造評点") + 3].Split(',');
            // A second Plan() rebuilds and rechecks under the same settings, so its score must
            // match the memo's.
            Assert.Equal(Plan().Scores_standard[0].y, double.Parse(score[7]), 2);
        }

        [Fact]
        public void OpeningMethod12_AlphaFromKn_MemoRowsPerFaceAndDirection()
        {
            var c = Plan();
            // The method is switched only for this Check and restored straight away. The results
            // stay in the checker.
            DocumentManager.Method_Qe = 1;
            c.Check();
            DocumentManager.Method_Qe = 0;
            // 1階X：南面の無開口壁率 (1.82+3.64)/7.28 = 0.75 → αw = 0.25-0.2×0.75、Qe = αw×Qr
            Assert.Equal(0.75, c.Kn[0, 0], 3);
            // αw = 0.25 − 0.2 × 0.75 = 0.10, so Qe = 0.10 × 39.7488 × 1.06 ≈ 4.21.
            Assert.Equal((0.25 - 0.2 * 0.75) * Area * 1.06, c.Qe[0].x, 3);
            // 001 の方法(1-2)の読み取り：面の行は 外周長,有開口壁長,Kn、方向の行は4～6列が αw,Qr,Qe
            var memo = c.ReportMemo_GeneSimple;
            var rows = memo.Skip(memo.FindIndex(l => l.Contains("有開口壁の耐力（方法1-2）")) + 2).TakeWhile(l => l != "").ToList();
            // Picks rows by their third character, which holds the face or direction label.
            var south = rows.First(l => l.Substring(2, 1) == "南").Split(',');
            Assert.Equal(new[] { 7.28, 1.82, 0.75 }, south.Skip(1).Take(3).Select(double.Parse));
            var x = rows.First(l => l.Substring(2, 1) == "X").Split(',').Skip(4).Take(3).Select(double.Parse).ToArray();
            // Columns 4 and 5 of the direction row are multiplied back, to one decimal place.
            Assert.Equal(c.Qe[0].x, x[0] * x[1], 1);
        }

        [Fact]
        public void Snow_HeavySnowRegion_AddsToQr()
        {
            DocumentManager.SnowDepth = 1.0f;
            DocumentManager.IgnoreSnowLoad = false;
            // SnowDepth is set first, but Plan clears IsSnowRegion, so the first check has no
            // snow.
            var doc = Plan();
            Assert.Equal(Area * 1.06, doc.Qr_standard[0], 3);
            DocumentManager.IsSnowRegion = true;
            doc.Check();
            DocumentManager.IsSnowRegion = false;
            // With the region on and a depth of 1.0, the test expects 0.26 added to the 1.06
            // ratio: 39.7488 × 1.32 ≈ 52.47.
            Assert.Equal(Area * (1.06 + 0.26), doc.Qr_standard[0], 3);
            Assert.Contains("上部構造評点", doc.ReportMemo_GeneSimple_heavySnow);
        }

        [Fact]
        public void Reductions_JointTableAndDeterioration()
        {
            // 接合部IV：Fw 2.5 は 最上階で 0.7 と 0.6 の間 → 0.65、下階で 0.85
            Assert.Equal(0.65, DocumentChecker.JointFactor(2.5, 4, 0, true), 3);
            Assert.Equal(0.85, DocumentChecker.JointFactor(2.5, 4, 0, false), 3);
            Assert.Equal(1.0, DocumentChecker.JointFactor(7.0, 1, 2, true), 3);
            var c = Plan();
            DocumentManager.PillarJointGrade = PillarJointGrade.Forth;
            c.dK = 0.7;
            c.Check();
            DocumentManager.PillarJointGrade = PillarJointGrade.First;
            // Upper storey X is 10.92 m × 2.5 = 27.3; × 0.65 gives 17.745, and × dK 0.7 gives
            // about 12.42.
            Assert.Equal(10.92 * 2.5 * 0.65, c.Qu_standard[1].x, 3);
            Assert.Equal(10.92 * 2.5 * 0.65 * 0.7, c.edQu_standard[1].x, 2);
        }

        [Fact]
        public void Eccentricity_ReFormulaAndFloorSpec()
        {
            // Worked values: Re 0.3 gives 1 / (0.99 + 0.5) ≈ 0.671. Re 0.5 with the last argument
            // at 2 gives 0.5 / 2.15 ≈ 0.233. A last argument of 0 or 1 gives the same value at Re
            // 0.3.
            Assert.Equal(1.0, DocumentChecker.EKflByRe(0.1, 0), 3);
            Assert.Equal(1 / (3.3 * 0.3 + 0.5), DocumentChecker.EKflByRe(0.3, 0), 3);
            Assert.Equal(DocumentChecker.EKflByRe(0.3, 0), DocumentChecker.EKflByRe(0.3, 1), 3);
            Assert.Equal(0.5 / (3.3 * 0.5 + 0.5), DocumentChecker.EKflByRe(0.5, 2), 3);
            var c = Plan(DocumentManager.CheckQrMethods.Precise);
            // 1階Y：剛心 x = (1.82×2.5×7280)/(7.28×2.5)、重心 3640
            double sx = 1.82 * 7280 / 7.28;
            Assert.Equal(sx, c.S_standard[0].x, 1);
            Assert.Equal(Math.Abs(sx - 3640) / 1000 / c.re_standard[0].y, c.Re_standard[0].y, 3);
            Assert.Equal(DocumentChecker.EKflByRe(c.Re_standard[0].y, 0), c.eKfl_standard[0].y, 3);
            Assert.Contains("偏心率の算定", c.ReportMemo_GenePrecise);
            // 精算：K1 = 0.4+0.6Rf、K2 = 1.3+0.07/Rf（Rf=1）
            Assert.Equal(Area * 0.92 * 1.0, c.Qr_standard[0], 3);
            Assert.Equal(Area * 0.40 * 1.37, c.Qr_standard[1], 3);
        }

        [Fact]
        public void Eccentricity_NoTorsionalStiffness_BraceOnAnotherLineRaisesStrength()
        {
            // 8190×5460、間仕切り x=5460。面材は南(X)と西(Y)の一通りずつ：ねじり剛性0で偏心 → 低減係数0
            var doc = new Document { StoryCount = 2 };
            DocumentManager.CheckMode = CheckModes.Standard;
            DocumentManager.CheckMethod = DocumentManager.CheckQrMethods.Precise;
            DocumentManager.Method_Qe = 0;
            DocumentManager.SlabGrade = 0;
            for (int s = 0; s < 2; s++) { doc.Add(new Outline(s, new[] { F(0, 0), F(8190, 0), F(8190, 5460), F(0, 5460) })); }
            doc.Add(new InternalWall(0, F(5460, 0), F(5460, 5460)));
            Wall(doc, 0, 0, 0, 1820, 0);
            Wall(doc, 0, 0, 0, 0, 1820);
            var dm = new DocumentManager();
            // Each call reruns the check on the current document, so later calls see the members
            // added since.
            Func<Point2D> check = () => { dm.Check(DocumentData.DataClasses.Existing); return dm.ExistingChecker.edQu_standard[0]; };
            var before = check();
            // One panel wall per direction, and both at the south-west corner. The test expects
            // both directions reduced to zero.
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { before.x, before.y });
            // 間仕切りに筋かい(Y)：X も Y も下がらない
            doc.Add(new Brace(0, F(5460, 0), F(5460, 1820), "筋かい") { Spec = new BraceSpec("B", "筋かい", 1, "B", System.Drawing.Color.Red, 1.5, 100, 1.5, 1, 1, 10000) });
            var braced = check();
            Assert.True(braced.x > 0 && braced.y > 0);
            // 北に面材(X)：X は上がる
            Wall(doc, 0, 0, 5460, 1820, 5460);
            Assert.True(check().x > braced.x);
        }

        [Fact]
        public void NValue_BraceCorrectionByWhereTheBraceMeetsThePillar()
        {
            // 平屋 3640×2730、南の 0～910 に 45×90 の筋かい（倍率2.0）だけ、両端に柱
            Func<Brace.BraceShapes, double[]> a1 = shape =>
            {
                var doc = new Document { StoryCount = 1 };
                DocumentManager.CheckMode = CheckModes.Standard;
                doc.Add(new Outline(0, new[] { F(0, 0), F(3640, 0), F(3640, 2730), F(0, 2730) }));
                doc.Add(new Brace(F(0, 0), F(910, 0), "筋かい", new BraceSpec("B", "筋かい45×90", 1, "B", System.Drawing.Color.Red, 3.2, 100, 2.0, 1, 0, 0), shape) { Story = 0 });
                Pillars(doc, 0, 0, 0, 910, 0);
                var c = new DocumentManager().ExistingChecker;
                c.Check();
                return doc.GetDataOnStory<Pillar>(0).Select(p => c.NValues[p][DocumentChecker.X]).Select(n => n.A1 - n.SideRatio.Sum()).ToArray();
            };
            // 右上がり：柱頭は x=910 の柱、柱脚は x=0 の柱
            Assert.Equal(new[] { -0.5, 0.5 }, a1(Brace.BraceShapes.Right).Select(v => Math.Round(v, 6)));
            Assert.Equal(new[] { 0.0, 0.0 }, a1(Brace.BraceShapes.Cross).Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void PreciseMethod_AiDistribution()
        {
            var c = Plan(DocumentManager.CheckQrMethods.AI, CheckModes.Precise);
            // t = 0.03 × 6.0 = 0.18, so 2t / (1 + 3t) = 0.36 / 1.54 ≈ 0.234 scales the (1/√α − α)
            // term of Ai for the upper storey.
            double t = 0.03 * 6.0;
            double alpha2 = c.StoryWeight_precise[1] / c.StoryWeight_precise[0];
            Assert.Equal(1.0, c.Ai[0], 3);
            Assert.Equal(1 + (1 / Math.Sqrt(alpha2) - alpha2) * 2 * t / (1 + 3 * t), c.Ai[1], 3);
            Assert.Equal(0.2 * c.Ai[1] * c.StoryWeight_precise[1], c.Qr_precise[1], 3);
            Assert.Equal(c.edQu_precise[0].x / c.Qr_precise[0], c.Scores_precise[0].x, 3);
            Assert.Contains("上部構造評点", c.ReportMemo_Precise);
        }

        [Fact]
        public void PreciseMemo_ParsesWithReportReaders()
        {
            // Set before Plan so the precise check uses them; Dispose resets both to null.
            DocumentManager.FloorSpec = DiaphragmSpec.GetFloorSpec(0);
            DocumentManager.RoofSpec = DiaphragmSpec.GetRoofSpec(0);
            var c = Plan(DocumentManager.CheckQrMethods.Precise, CheckModes.Precise);
            var memo = c.ReportMemo_Precise;
            // 腰窓は隣の耐力壁で有効（見なし壁の組でも）
            Assert.Equal(1.82 * 0.6, c.Qwo_precise[0].x, 3);
            // Skips the three lines after the title and stops at the first line naming a direction
            // or an empty line, so only the first direction block is parsed.
            Func<string, List<Tuple<int, string, List<string>>>> firstBlock = title => memo.Skip(memo.IndexOf(title) + 3).TakeWhile(l => !l.Contains("方向") && l != "")
                .Select(l => Tuple.Create(1, "X", l.Split(',').ToList())).ToList();
            Assert.Equal(c.WallRows_precise[0, 0].Sum(r => r.Q), new WallStrength_precise(firstBlock("壁の耐力")).Sig_Qw, 2);
            Assert.Equal(c.WallRows_precise[0, 0].Count, new WallList_Precise(firstBlock("壁リスト")).Info.Count);
            // 平均床倍率：下の階は床構面、最上階は屋根構面
            var floor = memo.Skip(memo.IndexOf("偏心率と床仕様による低減係数") + 2).TakeWhile(l => l != "").ToList();
            Assert.Equal(new[] { 2.0, 0.7 }, new FloorStiffRatio_Average_Precise(floor).FloorStiffRatio_ave);
        }

        [Fact]
        public void PreciseMethod_NoRigidity_StoreysCountAsAlike()
        {
            // 剛性の入力がない仕様（同梱の仕様リスト）：剛性率は全階1、低減なし、メモに NaN や無限大は出ない
            ks = 0;
            try
            {
                var c = Plan(DocumentManager.CheckQrMethods.Precise, CheckModes.Precise);
                Assert.Equal(new[] { 1.0, 1.0, 1.0, 1.0 }, new[] { c.Rs_precise[0].x, c.Rs_precise[1].y, c.Fs_precise[0].x, c.Fs_precise[1].y });
                Assert.DoesNotContain(c.ReportMemo_Precise, l => l.Contains("NaN") || l.Contains("∞") || l.Contains("Infinity"));
            }
            finally { ks = 100; }
        }

        [Fact]
        public void Law_WallQuantity_PassFailPerDirection()
        {
            var c = Plan(DocumentManager.CheckQrMethods.Simple, CheckModes.Law);
            // 必要壁量：床面積×33cm/m2(重い屋根の2階建ての1階)と見付面積×50cm/m2 の大きい方
            Assert.Equal(Area * 0.33, c.Qr_law[0], 3);
            // 7.28 × (6.0 − 1.35) × 0.5 ≈ 16.93 exceeds 39.7488 × 0.33 ≈ 13.12, so the wind value
            // sets the Y requirement.
            double windY = 7.28 * (6.0 - 1.35) * 0.5;
            Assert.Equal(Math.Max(Area * 0.33, windY), c.RequiredLength_law[0].y, 3);
            // 存在壁量：倍率(2.5/1.96)×長さ
            Assert.Equal(7.28 * 2.5 / 1.96, c.Qw_law[0].y, 3);
            Assert.True(c.Scores_law[0].x >= 1);
            Assert.True(c.Scores_law[0].y < 1);
            // 4分割：東側端部の充足率 1.82×倍率/(9.94×0.33) と西側の比 1/3 < 0.5
            Assert.Equal(1.82 * 2.5 / 1.96 / (Area / 4 * 0.33), c.EdgeRatio_law[DocumentChecker.East, 0], 3);
            Assert.Equal(1.0 / 3, c.WallRateRatio_law[0].y, 3);
        }
    }
}
