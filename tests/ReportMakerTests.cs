/*
 * Tests for the report writer. Each test sets up a fresh temporary work folder, fills a WorkMain
 * with sample data and runs the general, precise, cost-list or presentation output. It then checks
 * the exact set of .emf files written, or reads private EmfMake members through reflection. Sample
 * builds on WorkMain.DammySet, and SamplePrecise builds on Sample, so later assignments replace
 * earlier ones. Some tests call private layout methods directly with a list that collects the
 * groups they lay out, then check where the text ends up. NewDir changes the process-wide current
 * directory on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using RaltaTra.pre.ReportMaker;
using Xunit;

namespace Tests
{
    public class ReportMakerTests
    {
        /// <summary>
        /// Reflection flags used to reach EmfMake's private instance fields and methods.
        /// </summary>
        const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Builds a new work folder under the temp path, named with a GUID in "N" format so runs
        /// never share a folder, and puts one blank 40×30 PNG in its 平面図 subfolder.
        /// </summary>
        static string NewDir()
        {
            // WallFigRegend reads lib\平面図凡例.jpg from the current directory (copied next to ReportMaker.exe)
            Directory.SetCurrentDirectory(Path.GetDirectoryName(new Uri(typeof(WorkMain).Assembly.CodeBase).LocalPath));
            var dir = Path.Combine(Path.GetTempPath(), "rm_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "平面図"));
            // 003's plan image of figure 0 (標準法・現況, 1F): one plan page in that report only
            using (var bmp = new Bitmap(40, 30)) bmp.Save(Path.Combine(dir, "平面図", "平面図_0.png"));
            return dir;
        }

        /// <summary>WorkMain.DammySet plus what it leaves out: areas, wall lines, pillars, 詳細法 factors and eccentricity.</summary>
        static WorkMain Sample(string dir)
        {
            // WorkPath sends all output into the temp folder; DammySet runs first so every
            // assignment below overrides what it filled.
            var wm = new WorkMain(1f, "") { WorkPath = dir };
            wm.DammySet();
            // Area rows per storey, five values each; for 1F the first value is the sum of the
            // next two (39.75 + 19.87 = 59.62).
            wm.demandStInfo_.area0 = new List<Tuple<int, double[]>> { Tuple.Create(1, new[] { 59.62, 39.75, 19.87, 0, 0.0 }), Tuple.Create(2, new[] { 39.75, 0, 39.75, 0, 0.0 }) };
            // Each storey heading is followed by its wall lines, giving X1 and X2 on both storeys.
            wm.bwallLine = new BearingWallLine(new List<string> { "1階", "X1,0,0,5460", "X2,7280,0,5460", "2階", "X1,0,0,5460", "X2,7280,0,5460" });
            // One PillarInfo is added per pillar of every wall line. Its fourth field is
            // pillarInfos.Count + 1, evaluated before Add, so the numbers run 1, 2, 3 without
            // gaps.
            foreach (var l in wm.bwallLine.WallLineInfo)
                foreach (var p in l.Pillar)
                    wm.pillarInfos.Add(new PillarInfo(($"{l.Story},X,{l.Name},{wm.pillarInfos.Count + 1},{p.X},{p.Y},TRUE,FALSE,FALSE,1,1,5.2,0,0,0,0,1,2,5.2,0,0,0,0,0,0,0,0.8,0.5,0.6,0,0.55,0,0,0,0,0,0,ろ,ろ,3.4,3.4,TRUE,ろ,ろ,ろ").Split(',').ToList()));
            // one wall on line X1 (1F, pillars 1-2): its frame gets an N-value figure page in 詳細法 and the precise methods
            wm.nonOpenWallStrengths.Add(new NonOpenWallStrength(new[] { "側端部", "A,0,1,土壁,1,2,1,2.0,100,1,1.82,0,3.64,,,3.64,ろ,ろ,0,0,0", "合計,3.64" }.Select(r => Tuple.Create(1, "Y", r.Split(',').ToList())).ToList()));
            // Other_factor and Other_floor hold the 詳細法 factors; 1F carries 0.67 in the middle
            // place.
            wm.Other_factor = new[] { 0.67, 0.67, 0.67, 0.67 };
            wm.Other_floor = new List<Tuple<int, double[]>> { Tuple.Create(1, new[] { 1.0, 0.67, 1.0 }), Tuple.Create(2, new[] { 1.0, 1.0, 1.0 }) };
            // Identical Re and eKfl entries are added for each storey and direction: four of each.
            foreach (var s in new[] { 1, 2 })
                foreach (var xy in new[] { "X", "Y" })
                {
                    wm.eccentricity.Re.Add(Tuple.Create(s, xy, new[] { 3.64, 3.5, 0.14, 3.2, 0.04 }));
                    wm.eccentricity.eKfl.Add(Tuple.Create(s, xy, 0.04, 1.0));
                }
            return wm;
        }

        /// <summary>What the precise reports read besides the general data (as 001 fills it from the precise memo).</summary>
        static WorkMain SamplePrecise(string dir)
        {
            // Starts from Sample, so every general item above is also present in the precise data.
            var wm = Sample(dir);
            wm.buildingOv_.FloorSpec = new[] { "1階 : 火打ち+荒板", "", "", "", "", "", "" };
            wm.buildingOv_.StoryHight = "1階 2.9m";
            // One StiffnessDistribution for X and one for Y, each with rows for storeys 1 and 2.
            foreach (var x in new[] { true, false })
                wm.stiffDist.Add(new StiffnessDistribution { IsDirectX = x, Average = 1, data = new List<Tuple<int, double[]>> { Tuple.Create(1, new[] { 30.0, 2.9, 0, 150, 1, 1.0 }), Tuple.Create(2, new[] { 20.0, 2.8, 0, 140, 1, 1.0 }) } });
            // Parsed from text: each storey heading, then its room rows, a 合計 row and a 平均床倍率 row.
            wm.eccentricity.fStiffR_ave = new FloorStiffRatio_Average_Precise(new List<string> { "1階,", "床1,20,1,0.5,1.5,30", "合計,20,,,,30", "平均床倍率,1.5", "2階,", "床2,20,1,0.5,1.5,30", "合計,20,,,,30", "平均床倍率,1.5" });
            var ai = wm.demandSt_AiInfo_;
            // Init comes before the lists are filled. Storeys are then added top first (2, then
            // 1), the order the supported-weight test expects back.
            ai.Init();
            foreach (var st in new[] { 2, 1 })
            {
                ai.WeightTable.Add(Tuple.Create(st, new[] { 0.9, 0.75, 0.2, 0.6, 0.6 }));
                // 0床,1屋根,3上階内外壁,4下階内外壁,5床・積載,7屋根,8積雪,12バルコニー×0.4,14小屋裏物置
                ai.SupportW_info.Add(Tuple.Create(st, st == 2 ? new[] { 39.75, 0, 1, 0, 0.95, 0, 0, 0.9, 0, 0, 0, 0, 0, 0, 0.0 } : new[] { 39.75, 19.87, 1, 0.95, 0.95, 1.8, 0, 0.9, 0, 0, 0, 0, 0, 0, 0.0 }));
                ai.Calc_Ai.Add(Tuple.Create(st, new[] { 0.0, 1, 1 }));
                ai.DemandStrength.Add(Tuple.Create(st, new[] { 1.0, 1, 1, 0.2, 0.2, 0, 0 }));
            }
            ai.VibCharactor = new[] { 5.7, 0.171, 1.0, 1.0, 0.2 };
            return wm;
        }

        /// <summary>
        /// Each case checks that the folder holds exactly the two cover files plus P001 to P{last};
        /// one file more or fewer fails the test.
        /// </summary>
        [Theory]
        [InlineData(0, 0, "一般診断法_標準法_現況診断", 12)]
        [InlineData(0, 1, "一般診断法_標準法_補強設計", 11)]
        [InlineData(1, 0, "一般診断法_詳細法_現況診断", 13)]
        [InlineData(1, 1, "一般診断法_詳細法_補強設計", 13)]
        public void GeneralReport_WritesCoverNotesAndNumberedPages(int method, int design, string folder, int last)
        {
            var dir = NewDir();
            var wm = Sample(dir);
            wm.Work_emf(new Tuple<int, int>(method, design), false);

            // Both sides are sorted with the same comparer, so the order GetFiles returns does not
            // matter.
            var names = Directory.GetFiles(Path.Combine(dir, folder)).Select(Path.GetFileName).OrderBy(d => d).ToList();
            var expect = new[] { "P000-2.emf", "P000.emf" }.Concat(Enumerable.Range(1, last).Select(n => $"P{n:000}.emf")).OrderBy(d => d);
            Assert.Equal(expect, names);
            // the temporary floor figures are embedded and deleted
            Assert.DoesNotContain(names, d => d.StartsWith("F_"));
            // every table-of-contents entry got the page its heading was written on
            var contents = (List<Contents>)typeof(EmfMake).GetField("contents", Priv).GetValue(wm.emfMake);
            Assert.All(contents, c => Assert.InRange(c.PageNo, 1, last));
            Assert.Contains(contents, c => c.Text == "3. 必要耐力の算出");
        }

        /// <summary>
        /// The first two cases differ only in wall count: 70 extra wall rows raise the page count
        /// from 14 to 16.
        /// </summary>
        [Theory]
        [InlineData(1, "精密診断法1_精算法_現況診断", 14, 0)]
        [InlineData(1, "精密診断法1_精算法_現況診断", 16, 70)]
        [InlineData(2, "精密診断法1_Ai法_現況診断", 13, 0)]
        public void PreciseReport_WritesPages_WallTableContinuesOnNextPages(int method, string folder, int last, int walls)
        {
            var dir = NewDir();
            var wm = SamplePrecise(dir);
            // 70 walls on 1F X: a 436 mm table, continued over the next two pages
            var rows = Enumerable.Range(1, walls).Select(n => Tuple.Create(1, "X", $"{n * 100},{n},A,1,2,1,1.96,100,1,1,1,0.91,90,1.78,,,,告示,告示,0,0,0".Split(',').ToList())).ToList();
            if (walls > 0) wm.wallStrengths_pre.Add(new WallStrength_precise(rows));
            wm.Work_emf_Precise(new Tuple<int, int>(method, 0), true);

            var names = Directory.GetFiles(Path.Combine(dir, folder)).Select(Path.GetFileName).OrderBy(d => d).ToList();
            Assert.Equal(new[] { "P000-2.emf", "P000.emf" }.Concat(Enumerable.Range(1, last).Select(n => $"P{n:000}.emf")).OrderBy(d => d), names);
        }

        [Fact]
        public void OpeningWallTable_ReservesRowsOnlyForTheWallsItPrints()
        {
            var wm = Sample(NewDir());
            // 1F X: an opening wall without strength (not printed) before one with strength
            wm.openWallStrengths.Add(new OpenWallStrength(new[] { "側端部,455,1,掃出し窓,1,2,0,0.91,0,既存,0,0", ",1365,2,腰窓,2,3,0.6,0.91,0.55,既存,0.55,0.55", "中央部", "側端部", "合計,0.55" }
                .Select(r => Tuple.Create(1, "X", r.Split(',').ToList())).ToList()));
            // hangar receives the groups the private method lays out, starting at y = 0, without
            // writing a page.
            var hangar = new List<WriteGroup>();
            typeof(EmfMake).GetMethod("OpenWallStrength", Priv).Invoke(new EmfMake(wm), new object[] { 0f, hangar });
            // Single also asserts that exactly one table was laid out.
            var table = hangar.OfType<WriteTable>().Single();
            var rows = table.RowLinePos;
            // the 合計 row is the table's last row
            Assert.Equal((rows[rows.Count - 2] + rows[rows.Count - 1]) / 2, table.text.Single(t => t.text == "合 計").pos.Y);
        }

        [Fact]
        public void WeightCenterSummary_AStoreyWithoutEntryKeepsItsEmptyRow()
        {
            var wm = Sample(NewDir());
            // Only storey 1 has an entry, and its Data list is empty.
            wm.eccentricity.preWeightCenters = new List<PreWeightCenter> { new PreWeightCenter { Story = 1, Data = new List<Tuple<string, double[]>>() } };
            wm.eccentricity.WeightCenterInfo = new List<Tuple<int, List<double>>> { Tuple.Create(1, new List<double> { 1, 2, 3.5, 4, 5 }) };
            var hangar = new List<WriteGroup>();
            typeof(EmfMake).GetMethod("CalcWeightCenter", Priv).Invoke(new EmfMake(wm), new object[] { 0f, hangar, 6, true, false });
            var table = hangar.OfType<WriteTable>().Last();
            var rows = table.RowLinePos;
            // 1F's total weight stands on the 1F row, under the empty 2F row
            Assert.Equal((rows[3] + rows[4]) / 2, table.text.Single(t => t.text == "3.50").pos.Y);
        }

        [Fact]
        public void PreciseReport_FloorRatioTableGivesAStoreyWithoutRoomsItsRow()
        {
            var dir = NewDir();
            var wm = SamplePrecise(dir);
            // 1F has no room rows, only a zero 合計 and average; the report must still give it a row
            // and finish all 16 files.
            wm.eccentricity.fStiffR_ave = new FloorStiffRatio_Average_Precise(new List<string> { "1階,", "合計,0,,,,0", "平均床倍率,0", "2階,", "床2,20,1,0.5,1.5,30", "合計,20,,,,30", "平均床倍率,1.5" });
            wm.Work_emf_Precise(new Tuple<int, int>(1, 0), true);
            Assert.Equal(16, Directory.GetFiles(Path.Combine(dir, "精密診断法1_精算法_現況診断")).Length);
        }

        [Fact]
        public void AiMethod_SupportedWeightsSumFromTheTopStorey()
        {
            var em = SamplePrecise(NewDir()).emfMake;
            // Each returned tuple is a storey followed by four weights.
            var w = (List<Tuple<int, double, double, double, double>>)typeof(EmfMake).GetMethod("SupportWeights_Ai", Priv).Invoke(em, new object[] { false });
            // 2F: 39.75 × 0.95 (lower walls only); 1F: 39.75 × (0.95 + 0.95 + 1.8) + 19.87 × 0.9
            Assert.Equal(new[] { 2, 1 }, w.Select(d => d.Item1));
            // 39.75 × 0.95 = 37.7625, which is 37.76 at the two-decimal precision used here.
            Assert.Equal(37.76, w[0].Item4, 2);
            // 39.75 × 3.7 = 147.075 plus 19.87 × 0.9 = 17.883 gives 164.958, which checks as
            // 164.96.
            Assert.Equal(164.96, w[1].Item4, 2);
            // Running total from the top: 37.76 + 164.96 = 202.72.
            Assert.Equal(202.72, w[1].Item5, 2);
            Assert.Equal(99.37, w[1].Item3, 2);
        }

        [Fact]
        public void CostList_AndPresentationSheet_WriteTheirFolders()
        {
            var dir = NewDir();
            var wm = Sample(dir);
            // Cost matches UnitCost × WallLength: 30000 × 1.82 = 54600.
            wm.approximateCosts.Add(new ApproximateCost { Name = "構造用合板", Qw0 = 10, WallLength = 1.82, Qw = 15, UnitCost = 30000, Cost = 54600 });
            wm.Work_emf(new Tuple<int, int>(0, 0), false);
            wm.emfMake.OverviewCost(dir + "\\補強工法リスト&概算コスト");
            // numbered from 1 again, not after the report just written
            Assert.Equal(new[] { "P001.emf" }, Directory.GetFiles(Path.Combine(dir, "補強工法リスト&概算コスト")).Select(Path.GetFileName));

            var rows = new List<string>();
            // Twelve rows: three values of t × two storeys × two directions.
            foreach (var t in new[] { 0, 1, 2 })
                foreach (var st in new[] { 1, 2 })
                    foreach (var xy in new[] { "X", "Y" })
                        rows.Add($"{t},0,{st}階,{xy},30.5,0.9,0.82,22.5,40.1,0.56");
            // written twice: the second run replaces the sheet; the print step names the PDF after it
            wm.emfMake.PresentationSheet(dir + "\\プレゼンシート", rows, 2);
            wm.emfMake.PresentationSheet(dir + "\\プレゼンシート", rows, 2);
            // After two runs the folder holds exactly one file, so the second run did not add a
            // new name.
            Assert.Equal(new[] { "プレゼンシート_精密診断法.emf" }, Directory.GetFiles(Path.Combine(dir, "プレゼンシート")).Select(Path.GetFileName));
        }

        [Fact]
        public void GroupWrite_ContinuesLongTableOnNextPages_AndBreaksAtMarker()
        {
            var dir = NewDir();
            var em = new EmfMake(Sample(dir));
            typeof(EmfMake).GetField("outDir", Priv).SetValue(em, dir);
            var font = Tuple.Create("ＭＳ 明朝", 9f);
            var tb = new WriteTable();
            // Three column lines span the table from x = 2 to 633.
            tb.ColLinePos.AddRange(new[] { 2f, 300f, 633f });
            // 100 rows of 6 mm (24 units) from y = 40: 2440 units, three pages of 960
            foreach (var i in Enumerable.Range(0, 101))
            {
                // 101 row lines bound 100 rows; each text sits 12 units below its row's top line
                // (52 = 40 + 12).
                tb.RowLinePos.Add(40 + 24 * i);
                tb.Lines.Add(Tuple.Create(true, i, 0, 2));
                if (i < 100) tb.text.Add(new WriteLineText { text = i.ToString(), font = font, stringPoint = StringPoint.CenterCenter, pos = new PointF(150, 52 + 24 * i) });
            }
            tb.Lines.Add(Tuple.Create(false, 0, 0, 100));
            // "after" starts at y = 2500, below the table's last line at 40 + 24 × 100 = 2440.
            var after = new WriteLineText { text = "after", font = font, pos = new PointF(0, 2500) };
            var last = new WriteLineText { text = "next group", font = font, pos = new PointF(0, 20) };
            // The bare WriteGroup between "after" and "next group" is the page-break marker.
            var items = new List<WriteGroup> { new WriteLineText { text = "title", font = font, pos = new PointF(0, 12) }, tb, after, new WriteGroup(), last };

            var gw = typeof(EmfMake).GetMethod("GroupWrite", Priv);
            // Reflection copies a by-ref argument back into the array, so args[0] carries the new
            // top y from one call to the next.
            var args = new object[] { 0f, items };
            gw.Invoke(em, args);
            float top = (float)args[0];
            // the first page ends on a row line; exactly the rows above it are done, the rest wait
            Assert.False(tb.IsOuttoEnd);
            Assert.Contains(top, tb.RowLinePos);
            Assert.True(top <= 960);
            // A text is marked done exactly when it lies above the page break.
            Assert.All(tb.text, t => Assert.Equal(t.pos.Y < top, t.IsOuttoEnd));

            int pages = 1;
            // Each call writes one page; the limit of 10 stops the loop if groups never finish.
            while (!items.All(d => d.IsOuttoEnd))
            {
                gw.Invoke(em, args);
                pages++;
                Assert.True(pages < 10);
            }
            // table on 3 pages (the text after it shares the last), the marker starts a new page
            Assert.Equal(4, pages);
            // One P*.emf file was written per call, so the file count matches the page count.
            Assert.Equal(4, Directory.GetFiles(dir, "P*.emf").Length);
        }

        [Fact]
        public void WaterMark_OnlyForLicenceLabels_HalfTheCopiesForTest()
        {
            // Draws the watermark for a label onto a white bitmap and counts sampled pixels whose
            // red value is below 250. Only every second pixel in each direction is sampled.
            Func<string, int> ink = label =>
            {
                // No WorkMain is given; only the label is used by the watermark.
                var em = new EmfMake(null, 1f, label);
                using (var bmp = new Bitmap(640, 980))
                using (var g = Graphics.FromImage(bmp))
                using (var f = new Font("ＭＳ 明朝", 12))
                {
                    g.Clear(Color.White);
                    var d = new Draw2D_BMP();
                    d.Init(g, new RectangleF(2, 2, 631, 486), new PointF(100, 100), new PointF(0, 0), new float[] { 2, 2, 2, 2 }, f);
                    // as JudgePage and Spoil_JudgeSuperstructure draw it first on their pages
                    typeof(EmfMake).GetMethod("DrawWaterMark", Priv).Invoke(em, new object[] { d });
                    int n = 0;
                    for (int x = 0; x < bmp.Width; x += 2)
                        for (int y = 0; y < bmp.Height; y += 2)
                            if (bmp.GetPixel(x, y).R < 250) n++;
                    return n;
                }
            };
            int demo = ink("Demo"), test = ink("Test"), exam = ink("審査用");
            Assert.Equal(0, ink(""));
            // 100 copies of "Demo" against 50 of "Test" (same length); 25 for 審査用
            Assert.True(demo > test * 3 / 2 && test > 0 && exam > 0, $"{demo} {test} {exam}");
        }
    }
}
