using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Geometry;
using RaltaTra.pre;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using RaltaTra.pre.ReportMaker;
using Xunit;

namespace Tests
{
    /// <summary>001: the report menu (診断書作成) for each method, from the handler through PrintLogForm to the page files.</summary>
    [Collection("LorbeVexDocument")]
    public class OverviewReportTests : OverviewTests
    {
        public OverviewReportTests(DialogsFixture fixture) : base(fixture) { }

        static BoardSpec Board() { return new BoardSpec { Info = "板2.5", Name = "W2.5", Sign = "W", WallStrengthRatio = 2.5, Ks = 100, WallListNo = "" }; }

        static void Wall(Document doc, int story, float x1, float y1, float x2, float y2, DocumentData.DataClasses cls = DocumentData.DataClasses.Existing)
        {
            doc.Add(new ExternalWall(story, new PointF2D(x1, y1), new PointF2D(x2, y2), 1, "板", Board()) { DataClass = cls });
        }

        /// <summary>
        /// A saved two-storey project (7280×5460 on both floors, walls both ways, pillars at their ends) with two
        /// reinforcement walls on the 1st floor; every overview item, memo, degradation list and finding set.
        /// </summary>
        void SavedProject(int method)
        {
            Call("NewData_NoCheck");
            DocumentManager.DefaultDeteriorationGrade = 0;   // no grade question when the method changes
            f.navigation.cb_CalcMethod.SelectedIndex = method;
            foreach (var n in new[] { "tbx_ArchName", "tbx_ClientName", "tbx_SurveyDate", "tbx_Address", "tb_OWallSpec", "tb_IWallSpec", "tb_RoofSpec",
                "tb_GroundStateMemo", "tb_GeoStateMemo", "tb_BaseStateMemo", "tb_OtherMemo" })
                Field<TextBox>(f, n).Text = "試験";
            foreach (var c in new[] { "cb_Story:1", "cb_MixedRCorS:0", "cb_BuildingAge:1", "combx_EraName:2", "combx_YearBuilded:50", "combx_BuildingUse:0", "cb_ArchType:1",
                "combx_AreaCoefficientZ:0", "combx_SnowDepth:0", "cb_GroundState:0", "cb_GeoState:0", "cb_BaseState:0", "cb_JointSpec:0", "combx_KoyauraProjectedArea_1F:0",
                "combx_KoyauraProjectedArea_2F:0", "cb_KoyauraInnerHeight_1F:0", "cb_KoyauraInnerHeight_2F:0", "cb_SEdge_1F:0", "cb_SEdge_2F:0", "cb_FloorSpec:0",
                "cb_StairWellOver4m:0", "combx_FloorPlane:0", "combx_RoofPlane:0", "combx_BracePlane:0" }.Select(s => s.Split(':')))
                Field<ComboBox>(f, c[0]).SelectedIndex = int.Parse(c[1]);

            var doc = HouseOverviewForm.e_cad.document;
            for (int s = 0; s < 2; s++)
            {
                doc.Add(new Outline(s, new[] { new PointF2D(0, 0), new PointF2D(7280, 0), new PointF2D(7280, 5460), new PointF2D(0, 5460) }));
                Wall(doc, s, 0, 0, 0, 5460);
                Wall(doc, s, 0, 5460, 7280, 5460);
                Wall(doc, s, 0, 0, 3640, 0);
                Wall(doc, s, 7280, 0, 7280, 1820);
                float[] xy = { 0, 0, 3640, 0, 7280, 0, 7280, 1820, 7280, 3640, 0, 5460, 7280, 5460 };
                for (int i = 0; i < xy.Length; i += 2) doc.Add(new Pillar(s, new PointF2D(xy[i], xy[i + 1])));
            }
            var window = new Window(1, new PointF2D(3640, 0), new PointF2D(7280, 0), WindowType.KoshiMado);
            window.AddWall(new ExternalWall(1, new PointF2D(3640, 0), new PointF2D(7280, 0), 1, "腰壁", Board()));
            doc.Add(window);
            Wall(doc, 0, 7280, 1820, 7280, 3640, DocumentData.DataClasses.Reinforce);
            Wall(doc, 0, 3640, 0, 7280, 0, DocumentData.DataClasses.Reinforce);
            HouseOverviewForm.e_cad.SetFormDatas(false);

            foreach (var menu in new[] { "現況診断用ToolStripMenuItem_Click", "補強診断用ToolStripMenuItem_Click" })
                OverviewDialogsTests.WhileModal<SpoiledCheckForm>(d => { foreach (var c in Field<CheckBox[]>(d, "cb_Existence")) c.Checked = true; },
                    () => Call(menu, null, EventArgs.Empty));
            var pc = Field<PrecisionCommentForm>(f, "preCommentForm");
            foreach (var tb in new[] { pc.tb_pGeo, pc.tb_pBase, pc.tb_pHP, pc.tb_pJoint, pc.tb_pRoof, pc.tb_pOther }) tb.Text = "所見";
            pc.CheckState();
            f.navigation.UppdateCheckMemo_Preci(pc.NonEffective_elem.ToList());

            SaveAs(Path.Combine(dir, "報告書" + method + ".txml"));
        }

        /// <summary>
        /// 診断書作成's readers put each memo value under the heading that names it: the side letters of the general report's
        /// table 5.1 (壁の耐力) agree with table 6 (north/south rows); the precise stiffness-ratio rows hold Qr, Rs and Fs in
        /// their columns; the precise scores keep Fs and Fe apart.
        /// </summary>
        [Fact]
        public void ReportTablesHoldTheValuesTheirHeadingsName()
        {
            Action make = () =>
            {
                using (var t = new Timer { Interval = 100 })
                {
                    t.Tick += (s, e) =>
                    {
                        var top = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
                        if (top is PrintLogForm && Field<Button>(top, "bt_Print").Enabled) top.Close();
                    };
                    t.Start();
                    Call("診断書作成ToolStripMenuItem_Click", null, EventArgs.Empty);
                }
            };
            SavedProject(0);
            make();   // the last report read is the presentation sheet's, from the existing standard memo
            var areas = f.report_.wallStrength0.Where(w => w.Item1 == 1 && w.Item2 == "X").ToList();
            var sides = f.report_.wallReducInfo_.qw_p.Where(q => q.Item1 == 1 && q.Item2 == 0).OrderBy(q => q.Item3).ToList();
            Assert.NotEqual(areas[0].Item4[0], areas[2].Item4[0], 2);
            Assert.Equal(sides[0].Item4, areas[0].Item4[0], 2);   // a
            Assert.Equal(sides[1].Item4, areas[2].Item4[0], 2);   // b
            Assert.All(f.report_.nonOpenWallStrengths.SelectMany(w => w.Info), w => Assert.Equal(0, w.BaseSpec));   // foundation I
            // 補強設計: only the walls that hold reinforcement read 補強
            var memo = HouseOverviewForm.e_cad._documentManager.ReinforceChecker.ReportMemo_GeneSimple;
            var rows = memo.Skip(memo.IndexOf("無開口壁の耐力") + 3).TakeWhile(l => !l.StartsWith("1階Y")).Select(l => Tuple.Create(1, "X", l.Split(',').ToList())).ToList();
            Assert.Equal(new[] { false, true }, new NonOpenWallStrength(rows).Info.Select(w => w.IsReinforce).Distinct().OrderBy(b => b));

            SavedProject(1);
            make();   // the last one read is the reinforcement design's precise memo
            var c = HouseOverviewForm.e_cad._documentManager.ReinforceChecker;
            var y = f.report_.stiffDist.Single(d => !d.IsDirectX);
            var row = y.data.Single(d => d.Item1 == 1).Item2;
            Assert.Equal(c.Qr_precise[0], row[0], 2);
            Assert.Equal(1, row[1] / row[0] / row[3], 3);   // rs = K / Qr
            Assert.Equal(row[3] / y.Average, row[4], 2);   // Rs = rs / average
            Assert.Equal(c.Fs_precise[0].y, row[5], 2);
            Assert.Equal(c.rs_bar.y, y.Average, 2);
            // K = ΣSw×L over the storey's walls, the window's too; 剛性 holds Sw×L; the centre of rigidity (7.2) takes the stiffness
            var walls = f.report_.wallStrengths_pre.Single(w => w.Story == 2 && w.Direct == "X").Info;
            Assert.Contains(walls, w => w.OpenType != "無開口壁" && w.Sw > 0);
            Assert.All(walls, w => Assert.Equal(w.Sw * w.L, w.sw_, 1));
            Assert.Equal(walls.Sum(w => w.sw_), f.report_.stiffDist.Single(d => d.IsDirectX).data.Single(d => d.Item1 == 2).Item2[1], 1);
            var centre = f.report_.eccentricity.stiffCenterInfos.Single(d => d.Story == 2 && d.Direct == "X");
            Assert.Equal(walls.Where(w => w.OpenType == "無開口壁").Sum(w => w.sw_), centre.Data.Sum(d => d.Item2[1]), 1);
            Assert.All(f.report_.wallList_pre.SelectMany(w => w.Info), w => Assert.Equal(0, w.BaseSpec));
            // 7.3 (剛心, 重心, 偏心距離 per direction): 2F's centre of mass is the outline's (3.64, 2.73); the solid walls of one
            // board give the centre of rigidity x = 7.28×1.82 / (5.46+1.82) = 1.82 and y = 5.46×7.28 / (7.28+3.64) = 3.64
            foreach (var d in new[] { Tuple.Create("X", new[] { 1.82, 3.64, 1.82 }), Tuple.Create("Y", new[] { 3.64, 2.73, 0.91 }) })
                Assert.Equal(d.Item2, f.report_.eccentricity.Re.Single(r => r.Item1 == 2 && r.Item2 == d.Item1).Item3.Take(3).Select(v => Math.Round(v, 2)));
            Assert.Contains("壁番号,位置[m],K[kN/rad.],K×位置,K×(位置-剛心)^2", c.ReportMemo_Precise);   // its heading names Sw×L's unit
            var scores = f.report_.superStJudge_;
            Assert.NotEqual(c.Fs_precise[1].x, c.Fe_precise[1].x, 2);   // the 2nd floor is eccentric
            Assert.Equal(c.Fs_precise[1].x, scores.ekfl_p.Single(d => d.Item1 == 2 && d.Item2 == 0).Item3, 2);
            Assert.Equal(c.Fe_precise[1].x, scores.dk_p.Single(d => d.Item1 == 2 && d.Item2 == 0).Item3, 2);
        }

        [Theory]
        [InlineData(0, "一般診断法_標準法_現況診断", "一般診断法_標準法_補強設計", "一般診断法_詳細法_現況診断", "一般診断法_詳細法_補強設計")]
        [InlineData(1, "精密診断法1_精算法_現況診断", "精密診断法1_精算法_補強設計")]
        [InlineData(2, "精密診断法1_Ai法_現況診断", "精密診断法1_Ai法_補強設計")]
        public void EachMethodWritesItsReportsAndOffersPrinting(int method, params string[] reports)
        {
            SavedProject(method);
            string[] complete = null, withPages = null;
            string printDialog = null;
            using (var t = new Timer { Interval = 100 })
            {
                t.Tick += (s, e) =>
                {
                    var top = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
                    if (!(top is PrintLogForm)) { if (top != null) { printDialog = top.Text; top.Close(); } return; }
                    if (!Field<Button>(top, "bt_Print").Enabled) return;
                    if (complete == null)
                    {
                        var dirs = Directory.GetDirectories(f.tempPath_);
                        // the cover (P000) is written last, once the table of contents is complete
                        complete = dirs.Where(d => File.Exists(Path.Combine(d, "P000.emf"))).Select(Path.GetFileName).OrderBy(d => d).ToArray();
                        withPages = dirs.Where(d => Directory.GetFiles(d, "*.emf").Any()).Select(Path.GetFileName).OrderBy(d => d).ToArray();
                        var print = Field<Button>(top, "bt_Print");
                        top.BeginInvoke((Action)(() => print.PerformClick()));
                    }
                    else if (printDialog != null) top.Close();
                };
                t.Start();
                Call("診断書作成ToolStripMenuItem_Click", null, EventArgs.Empty);
            }
            Assert.Equal(reports.OrderBy(d => d), complete);
            Assert.Equal(reports.Concat(new[] { "プレゼンシート", "補強工法リスト&概算コスト" }).OrderBy(d => d), withPages);
            Assert.NotNull(printDialog);
            Assert.False(Directory.Exists(f.tempPath_));
        }
    }
}
