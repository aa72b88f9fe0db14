/*
 * Builds the report content for the precise diagnosis: wall strength and stiffness tables, wall,
 * opening and diagonal-wall lists, Ai-method weight and demand tables, the overall judgement page
 * and the presentation sheet. Most tables go through AddListTable, which appends a WriteTable to a
 * list of WriteGroup items and moves a running y position passed by ref to the table's bottom.
 * Callers chain these calls with AddVerticalSpacing so each block sits below the last. Pages are
 * emitted by calling GroupWrite repeatedly until every group reports IsOuttoEnd. The data is read
 * from fields of wm_.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
    /// <summary>精密診断法（精算法・Ai法）の表</summary>
    public partial class EmfMake
    {
        /// <summary>
        /// 基礎仕様の番号（0:I 1:II 2:III）の表示名
        /// </summary>
        public static string FoundationName(int grade)
        {
            // Only 0–2 are valid; any other value throws IndexOutOfRangeException.
            return new[] { "I", "II", "III" }[grade];
        }

        /// <summary>
        /// 見出し＋表（1行目は項目名、行高6mm、列幅は比率）を出力リストに追加し、bp_yを表の下端へ進める
        /// </summary>
        private void AddListTable(ref float bp_y, List<WriteGroup> hangar, string title, List<string> head, List<List<string>> rows, float[] widths)
        {
            // A title takes a 6 mm band above the table; with no title the table starts at bp_y.
            if (!string.IsNullOrEmpty(title))
            {
                hangar.Add(new WriteLineText
                {
                    text = title, stringPoint = StringPoint.CenterLeft,
                    font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f), IsOuttoEnd = false, pos = new PointF(0, bp_y + Mm(3))
                });
                AddVerticalSpacing(ref bp_y, 6);
            }
            var tb = new WriteTable();
            // Column lines start at x=2, and each column takes its share of DrawAria.Width. For
            // widths {1,2,2,2,2} the sum is 9, so the first column gets 1/9 of the width.
            float x = 2;
            tb.ColLinePos.Add(x);
            foreach (var w in widths)
            {
                x += DrawAria.Width * w / widths.Sum();
                tb.ColLinePos.Add(x);
            }
            // This leaves a 1 mm gap between the title band and the table.
            float y = bp_y + Mm(1);
            // The header becomes row 0, which the font choice below tests for.
            var all = new List<List<string>> { head };
            all.AddRange(rows);
            foreach (var r in all.Select((cells, no) => new { cells, no }))
            {
                tb.RowLinePos.Add(y);
                // Each tuple is (horizontal, line index, from, to), so this draws the rule above
                // row r.no across every column.
                tb.Lines.Add(new Tuple<bool, int, int, int>(true, r.no, 0, widths.Length));
                // Cells beyond the column count are dropped, and short rows leave the remaining
                // cells empty.
                foreach (var c in r.cells.Select((s, no) => new { s, no }).Where(d => d.no < widths.Length))
                {
                    // The header row and first column use the Mincho font and other cells use
                    // Times. Text is centred in its column and in its 6 mm row.
                    tb.text.Add(new WriteLineText
                    {
                        text = c.s, stringPoint = StringPoint.CenterCenter,
                        font = r.no == 0 || c.no == 0 ? new Tuple<string, float>("ＭＳ 明朝", 9.5f) : new Tuple<string, float>("Times New Roman", 9.5f),
                        IsOuttoEnd = false, pos = new PointF((tb.ColLinePos[c.no] + tb.ColLinePos[c.no + 1]) / 2, y + Mm(3))
                    });
                }
                y += Mm(6);
            }
            // This closes the table with the rule under the last row.
            tb.RowLinePos.Add(y);
            tb.Lines.Add(new Tuple<bool, int, int, int>(true, all.Count, 0, widths.Length));
            // Vertical rules run on all widths.Length+1 column lines, from row 0 to the bottom.
            foreach (var i in Enumerable.Range(0, widths.Length + 1))
            {
                tb.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, all.Count));
            }
            hangar.Add(tb);
            // A header plus three rows moves bp_y down by 1 mm + 4×6 mm.
            bp_y = y;
        }

        /// <summary>
        /// 精算法 各階・各方向の壁の耐力と剛性の表、壁リスト、開口部リスト
        /// </summary>
        private void WallStrength_Precise_Table(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, int story, string dir)
        {
            // With no record for this story and direction, the info list is empty, and the table
            // still prints its header and a total row of zeros.
            var ws = (IsHeavySnow ? wm_.wallStrengths_pre_heavySnow : wm_.wallStrengths_pre).FirstOrDefault(d => d.Story == story && d.Direct == dir);
            var info = ws != null ? ws.Info : new List<Wall_Info_Precise>();
            var rows = info.Select(d => new List<string> {
                $"{d.No}({d.Name})", d.Pos.ToString("f0"), d.Fw.ToString("f2"), d.Sw.ToString("f2"), d.Kj.ToString("f2"),
                d.dKw.ToString("f2"), d.Ko.ToString("f2"), d.L.ToString("f2"), d.Qw.ToString("f2"), d.sw_.ToString("f2") }).ToList();
            // The strength total comes from the stored Sig_Qw, while the stiffness total is summed
            // here.
            rows.Add(new List<string> { "合計", "", "", "", "", "", "", "", (ws != null ? ws.Sig_Qw : 0).ToString("f2"), info.Sum(d => d.sw_).ToString("f2") });
            AddListTable(ref bp_y, hangar, $"{story}階 {dir}方向", new List<string> { "壁", "座標", "Fw", "Sw", "Kj", "dKw", "Ko", "L", "耐力", "剛性" }, rows,
                new float[] { 3, 2, 1.4f, 1.4f, 1.2f, 1.2f, 1.2f, 1.2f, 1.6f, 1.6f });

            //壁リスト・開口部リスト（座標[mm]）
            var wl = (IsHeavySnow ? wm_.wallList_pre_heavySnow : wm_.wallList_pre).Where(d => d.Story == story && d.Direct == dir).SelectMany(d => d.Info).ToList();
            if (wl.Any())
            {
                AddVerticalSpacing(ref bp_y, 4);
                AddListTable(ref bp_y, hangar, $"{story}階 {dir}方向 壁リスト", new List<string> { "壁", "SX", "SY", "EX", "EY", "柱1", "柱2", "開口", "基礎", "Fw", "Sw", "Kj" },
                    wl.Select(d => new List<string> { $"{d.No}({d.Name})", d.Sx.ToString("f0"), d.Sy.ToString("f0"), d.Ex.ToString("f0"), d.Ey.ToString("f0"),
                        d.PillarNo[0].ToString(), d.PillarNo[1].ToString(), d.OpenNo, FoundationName(d.BaseSpec), d.Fw.ToString("f2"), d.Sw.ToString("f2"), $"{d.Kj[0]:f2}/{d.Kj[1]:f2}" }).ToList(),
                    new float[] { 2.4f, 1, 1, 1, 1, 0.7f, 0.7f, 0.8f, 0.7f, 1, 1, 1.4f });
            }
            // The opening list comes from a single source whatever IsHeavySnow is.
            var ol = wm_.openingInfo_Precises.Where(d => d.Story == story && d.Direct == dir).SelectMany(d => d.Info).ToList();
            if (ol.Any())
            {
                AddVerticalSpacing(ref bp_y, 4);
                AddListTable(ref bp_y, hangar, $"{story}階 {dir}方向 開口部リスト", new List<string> { "開口", "SX", "SY", "EX", "EY", "柱1", "柱2", "基礎", "Fw", "Sw", "判定" },
                    ol.Select(d => new List<string> { $"{d.No}({d.Name})", d.Sx.ToString("f0"), d.Sy.ToString("f0"), d.Ex.ToString("f0"), d.Ey.ToString("f0"),
                        d.PillarNo[0].ToString(), d.PillarNo[1].ToString(), FoundationName(d.BaseSpec), d.Fw.ToString("f2"), d.Sw.ToString("f2"), d.IsEnable ? "○" : "-" }).ToList(),
                    new float[] { 2.4f, 1, 1, 1, 1, 0.7f, 0.7f, 0.7f, 1, 1, 0.8f });
            }
        }

        /// <summary>
        /// 斜め壁リスト(精算法)：正負の耐力・剛性
        /// </summary>
        private void DiagonalWallList_Precise(ref float bp_y, List<WriteGroup> hangar)
        {
            // In a mixed structure, diagonal walls on story 1 are left out.
            var dw = wm_.IsMixedStructure ? wm_.diagonalWallInfos.Where(d => d.Story > 1).ToList() : wm_.diagonalWallInfos;
            var rows = new List<List<string>>();
            // Stories are listed from the top down.
            foreach (var i in Enumerable.Range(1, Story).Reverse())
            {
                // For each wall number within a story, only the first record is kept.
                foreach (var rec in dw.Where(d => d.Story == i).GroupBy(d => d.No).Select(g => g.First()))
                {
                    // Data() supplies the text columns. Entries 8–10 are replaced by the positive
                    // and negative Fw and Sw formatted here.
                    var tr = rec.Data();
                    rows.Add(new List<string> { i.ToString(), tr[0], tr[1], tr[2], tr[3], tr[4], tr[5], tr[6], tr[7],
                        rec.Fw.ToString("f2"), rec.Fw2.ToString("f2"), rec.Sw.ToString("f2"), rec.Sw2.ToString("f2"), tr[11], tr[12], tr[13] });
                }
            }
            AddListTable(ref bp_y, hangar, "【斜め壁リスト】",
                new List<string> { "階", "壁", "SX[m]", "SY[m]", "EX[m]", "EY[m]", "柱1", "柱2", "基礎", "Fw(正)", "Fw(負)", "Sw(正)", "Sw(負)", "方向", "L", "Ls" },
                rows, new float[] { 0.7f, 2, 1, 1, 1, 1, 0.8f, 0.8f, 0.8f, 1, 1, 1, 1, 0.8f, 1, 1 });
        }

        /// <summary>
        /// Ai法 各階の支える床面積・重量（SupportW_info：0床,1屋根,3上階内外壁,4下階内外壁,5床・積載,7屋根,8積雪,12バルコニー×0.4,14小屋裏物置）
        /// </summary>
        private void SupportWeight_Ai(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {
            var rows = SupportWeights_Ai(IsHeavySnow).Select(d => new List<string> {
                d.Item1.ToString(), d.Item2.ToString("f2"), d.Item3.ToString("f2"), d.Item4.ToString("f2"), d.Item5.ToString("f2") }).ToList();
            // This adds a 7 mm gap above the title.
            AddVerticalSpacing(ref bp_y, 7);
            AddListTable(ref bp_y, hangar, "各階の支える床面積・重量",
                new List<string> { "階", "床面積[m2]", "支える床面積[m2]", "重量 wi[kN]", "支える重量 Wi[kN]" }, rows, new float[] { 1, 2, 2, 2, 2 });
        }

        /// <summary>
        /// 各階の (階, 床面積, 支える床面積, 重量wi, 支える重量Wi)。上の階から
        /// </summary>
        private List<Tuple<int, double, double, double, double>> SupportWeights_Ai(bool IsHeavySnow)
        {
            // Each SupportW_info entry pairs a story with its value array; First throws if a story
            // 1..Story has no entry.
            var dt = (!IsHeavySnow) ? wm_.demandSt_AiInfo_.SupportW_info : wm_.demandSt_AiInfo_heavySnow.SupportW_info;
            var ret = new List<Tuple<int, double, double, double, double>>();
            double sA = 0, sW = 0;
            foreach (var st_ in Enumerable.Range(1, Story).Reverse())
            {
                var d = dt.First(e => e.Item1 == st_).Item2;
                // 最上階は上階内外壁・床積載なし（重量表で"-"の欄）
                double top = st_ == Story ? 0 : 1;
                // For a top story with d[0]=50, d[1]=60, d[12]=0 and d[14]=0, area=110 and
                // w=50×d[4]+60×(d[7]+d[8]).
                double area = d[0] + d[1] + d[12] + d[14];
                double w = d[0] * (top * d[3] + d[4] + top * d[5]) + d[1] * (d[7] + d[8]) + (d[12] + d[14]) * d[5];
                // The sums build up from the top. In two stories, story 2 gets sA=A2 and story 1
                // gets sA=A2+A1, and the weights add up the same way.
                sA += area;
                sW += w;
                ret.Add(new Tuple<int, double, double, double, double>(st_, area, sA, w, sW));
            }
            return ret;
        }

        /// <summary>
        /// Ai法 振動特性(VibCharactor：h, T, Rt, Z, C0)、Ai(Calc_Ai：Wi, αi, Ai)、必要耐力(DemandStrength：Z, Rt, Ai, C0, Ci, Wi, Qr)
        /// </summary>
        private void Qr_Ai(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {
            var ai = !IsHeavySnow ? wm_.demandSt_AiInfo_ : wm_.demandSt_AiInfo_heavySnow;
            var v = ai.VibCharactor;
            AddVerticalSpacing(ref bp_y, 4);
            hangar.Add(new WriteLineText
            {
                text = "振動特性", stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f), IsOuttoEnd = false, pos = new PointF(0, bp_y + Mm(3))
            });
            hangar.Add(new WriteLineText
            {
                text = $"h = {v[0]:f2} [m]   T = {v[1]:f3} [s]   Rt = {v[2]:f2}   Z = {v[3]:f2}   C0 = {v[4]:f2}",
                stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("Times New Roman", 10.5f),
                IsOuttoEnd = false, pos = new PointF(Mm(6), bp_y + Mm(9))
            });
            AddVerticalSpacing(ref bp_y, 14);
            // 上の階から
            Func<List<Tuple<int, double[]>>, string[], List<List<string>>> rows = (li, f) => Enumerable.Range(1, Story).Reverse()
                .Select(st => li.FirstOrDefault(d => d.Item1 == st)).Where(d => d != null)
                .Select(d => new[] { d.Item1.ToString() }.Concat(d.Item2.Take(f.Length).Select((x, n) => x.ToString(f[n]))).ToList()).ToList();
            AddListTable(ref bp_y, hangar, "Ai分布", new List<string> { "階", "Wi[kN]", "αi", "Ai" },
                rows(ai.Calc_Ai, new[] { "f2", "f3", "f3" }), new float[] { 1, 2, 2, 2 });
            AddVerticalSpacing(ref bp_y, 4);
            AddListTable(ref bp_y, hangar, "各階の必要保有水平耐力 (Ai法)", new List<string> { "階", "Z", "Rt", "Ai", "C0", "Ci", "Wi[kN]", "Qr[kN]" },
                rows(ai.DemandStrength, new[] { "f2", "f2", "f3", "f2", "f3", "f2", "f2" }), new float[] { 1, 1, 1, 1, 1, 1, 1.5f, 1.5f });
        }

        /// <summary>
        /// 精密診断法の総合評価：地盤・基礎・水平構面・接合部・屋根葺き材・その他
        /// </summary>
        private void JudgePage_Precise()
        {
            var wrt = new List<WriteGroup>();
            // Qmax serves as the running y position for this page.
            var Qmax = 0.0f;

            Judge_Precise_Front(ref Qmax, wrt);
            // 表題の分（Frontはbp_yを進めない）
            AddVerticalSpacing(ref Qmax, 5);
            Judge_Precise_Geo(ref Qmax, wrt);
            Judge_Precise_FootingBeam(ref Qmax, wrt);
            Judge_Precise_HorizontalDiaphragm(ref Qmax, wrt);
            Judge_Precise_BeamJoint(ref Qmax, wrt);
            Judge_Precise_FallRoofingMaterials(ref Qmax, wrt);
            Judge_Precise_OtherProblem(ref Qmax, wrt);

            // The position is reset to 0 before paging, because the blocks were laid out from the
            // top.
            Qmax = 0.0f;
            IsWaterMarkPage = true;
            // GroupWrite is called until every group reports IsOuttoEnd.
            while (!wrt.All((d) => d.IsOuttoEnd))
            {
                GroupWrite(ref Qmax, wrt);
            }
        }

        /// <summary>
        /// プレゼンシート：rows は "種別,多雪,階,方向,Qu,eKfl,dK,edQu,Qr,評点"（精密診断法の行は eKfl,dK に代えて Fs,Fe）
        /// （種別 0:一般診断法標準法の現況 1:現況 2:補強、多雪 1）
        /// </summary>
        /// <param name="calcType">0:一般診断法 1:精密診断法(精算法) 2:精密診断法(Ai法)</param>
        public void PresentationSheet(string dir_, List<string> rows, int calcType)
        {
            outDir = dir_;
            if (!System.IO.Directory.Exists(outDir)) { System.IO.Directory.CreateDirectory(outDir); }
            PageNo = 1;
            // Unparsable text becomes 0, because TryParse sets its out value to 0 on failure.
            Func<string, double> val = t => { double v; double.TryParse(t, out v); return v; };
            // Each row needs at least 10 comma-separated fields. The story is the first character
            // of the trimmed field, so "2階" gives 2. Any field containing "X" marks the X
            // direction.
            var memos = rows.Select(r => r.Split(',')).Select(c => new PresenMemo
            {
                CalcType = int.Parse(c[0]), IsHeavySnow = c[1].Trim() == "1", Story = int.Parse(c[2].Trim().Substring(0, 1)), IsDirectX = c[3].Contains("X"),
                Qw = val(c[4]), StateReduction = val(c[5]), DegradReduction = val(c[6]), Qu = val(c[7]), Qun = val(c[8]), JudgePoint = val(c[9])
            }).ToList();
            // The thresholds are 1.5, 1.0 and 0.7; a score of 0.85 gives 倒壊する可能性がある.
            Func<double, string> judge = v => v >= 1.5 ? "倒壊しない" : v >= 1.0 ? "一応倒壊しない" : v >= 0.7 ? "倒壊する可能性がある" : "倒壊する可能性が高い";
            string method = calcType == 0 ? "一般診断法 詳細法" : $"精密診断法1 {(calcType == 2 ? "Ai法" : "精算法")}";
            // CalcType 0–2 indexes this array, and any other value throws.
            var kinds = new[] { "一般診断法 標準法 (現況)", $"{method} (現況)", $"{method} (補強)" };

            var wrt = new List<WriteGroup>();
            float bp_y = 0;
            wrt.Add(new WriteLineText
            {
                text = "耐震診断結果", stringPoint = StringPoint.CenterCenter,
                font = new Tuple<string, float>("ＭＳ 明朝", 18), IsOuttoEnd = false, pos = new PointF(2 + DrawAria.Width / 2f, Mm(6))
            });
            wrt.Add(new WriteLineText
            {
                text = $"建物名称 : {wm_.buildingOv_.Name}", stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ 明朝", 12), IsOuttoEnd = false, pos = new PointF(2, Mm(16))
            });
            bp_y = Mm(20);
            // One table is made per calc type and snow case, in type order, with the normal case
            // before heavy snow because false sorts first.
            foreach (var g in memos.GroupBy(d => new { d.CalcType, d.IsHeavySnow }).OrderBy(d => d.Key.CalcType).ThenBy(d => d.Key.IsHeavySnow))
            {
                AddVerticalSpacing(ref bp_y, 5);
                // The top story comes first, and X comes before Y because !IsDirectX is false for
                // X.
                var list = g.OrderByDescending(d => d.Story).ThenBy(d => !d.IsDirectX).ToList();
                // Type-0 rows keep the general-method headers even on a precise-method sheet.
                bool precise = calcType != 0 && g.Key.CalcType > 0;   // 精密診断法の行は Fs, Fe
                AddListTable(ref bp_y, wrt, $"【{kinds[g.Key.CalcType]}{(g.Key.IsHeavySnow ? "(多雪)" : "")}】",
                    new List<string> { "階", "方向", "Qw[kN]", precise ? "剛性率低減" : "配置低減", precise ? "偏心率・床低減" : "劣化低減", "Qu[kN]", "必要耐力[kN]", "評点", "判定" },
                    list.Select(d => new List<string> { d.Story.ToString(), d.IsDirectX ? "X" : "Y", d.Qw.ToString("f2"), d.StateReduction.ToString("f2"),
                        d.DegradReduction.ToString("f2"), d.Qu.ToString("f2"), d.Qun.ToString("f2"), d.JudgePoint.ToString("f2"), judge(d.JudgePoint) }).ToList(),
                    new float[] { 0.6f, 0.6f, 1, 1, 1, 1, 1.2f, 0.8f, 2.2f });
                // The minimum score in the group is shown under its table along with its verdict.
                double min = list.Min(d => d.JudgePoint);
                wrt.Add(new WriteLineText
                {
                    text = $"上部構造評点のうち最小の値 : {min:f2} ({judge(min)})", stringPoint = StringPoint.CenterLeft,
                    font = new Tuple<string, float>("ＭＳ 明朝", 10.5f), IsOuttoEnd = false, pos = new PointF(Mm(4), bp_y + Mm(4))
                });
                AddVerticalSpacing(ref bp_y, 6);
            }

            // The layout restarts from 0 for paging.
            bp_y = 0;
            while (!wrt.All(d => d.IsOuttoEnd))
            {
                GroupWrite(ref bp_y, wrt);
            }
            // 印刷(PDF)はフォルダ内の最初のファイル名を出力名にする
            foreach (int n in Enumerable.Range(1, PageNo - 1))
            {
                // The page files P001.emf and onward are renamed. The _n suffix is added only when
                // PageNo>2, meaning at least two pages were written. The delete runs first because
                // File.Move throws if the target already exists.
                var name = $@"{outDir}\プレゼンシート_{(calcType == 0 ? "一般診断法" : "精密診断法")}{(PageNo > 2 ? $"_{n}" : "")}.emf";
                System.IO.File.Delete(name);
                System.IO.File.Move($@"{outDir}\P{n:000}.emf", name);
            }
        }
    }
}
