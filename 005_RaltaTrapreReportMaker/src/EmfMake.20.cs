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
        /// 見出し＋表（1行目は項目名、行高6mm、列幅は比率）を出力リストに追加し、bp_yを表の下端へ進める
        /// </summary>
        private void AddListTable(ref float bp_y, List<WriteGroup> hangar, string title, List<string> head, List<List<string>> rows, float[] widths)
        {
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
            float x = 2;
            tb.ColLinePos.Add(x);
            foreach (var w in widths)
            {
                x += DrawAria.Width * w / widths.Sum();
                tb.ColLinePos.Add(x);
            }
            float y = bp_y + Mm(1);
            var all = new List<List<string>> { head };
            all.AddRange(rows);
            foreach (var r in all.Select((cells, no) => new { cells, no }))
            {
                tb.RowLinePos.Add(y);
                tb.Lines.Add(new Tuple<bool, int, int, int>(true, r.no, 0, widths.Length));
                foreach (var c in r.cells.Select((s, no) => new { s, no }).Where(d => d.no < widths.Length))
                {
                    tb.text.Add(new WriteLineText
                    {
                        text = c.s, stringPoint = StringPoint.CenterCenter,
                        font = r.no == 0 || c.no == 0 ? new Tuple<string, float>("ＭＳ 明朝", 9.5f) : new Tuple<string, float>("Times New Roman", 9.5f),
                        IsOuttoEnd = false, pos = new PointF((tb.ColLinePos[c.no] + tb.ColLinePos[c.no + 1]) / 2, y + Mm(3))
                    });
                }
                y += Mm(6);
            }
            tb.RowLinePos.Add(y);
            tb.Lines.Add(new Tuple<bool, int, int, int>(true, all.Count, 0, widths.Length));
            foreach (var i in Enumerable.Range(0, widths.Length + 1))
            {
                tb.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, all.Count));
            }
            hangar.Add(tb);
            bp_y = y;
        }

        /// <summary>
        /// 精算法 各階・各方向の壁の耐力と剛性の表
        /// </summary>
        private void WallStrength_Precise_Table(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, int story, string dir)
        {
            var ws = (IsHeavySnow ? wm_.wallStrengths_pre_heavySnow : wm_.wallStrengths_pre).FirstOrDefault(d => d.Story == story && d.Direct == dir);
            var info = ws != null ? ws.Info : new List<Wall_Info_Precise>();
            var rows = info.Select(d => new List<string> {
                $"{d.No}({d.Name})", d.Pos.ToString("f0"), d.Fw.ToString("f2"), d.Sw.ToString("f2"), d.Kj.ToString("f2"),
                d.dKw.ToString("f2"), d.Ko.ToString("f2"), d.L.ToString("f2"), d.Qw.ToString("f2"), d.sw_.ToString("f2") }).ToList();
            rows.Add(new List<string> { "合計", "", "", "", "", "", "", "", (ws != null ? ws.Sig_Qw : 0).ToString("f2"), info.Sum(d => d.sw_).ToString("f2") });
            AddListTable(ref bp_y, hangar, $"{story}階 {dir}方向", new List<string> { "壁", "座標", "Fw", "Sw", "Kj", "dKw", "Ko", "L", "耐力", "剛性" }, rows,
                new float[] { 3, 2, 1.4f, 1.4f, 1.2f, 1.2f, 1.2f, 1.2f, 1.6f, 1.6f });
        }

        /// <summary>
        /// 斜め壁リスト(精算法)：正負の耐力・剛性
        /// </summary>
        private void DiagonalWallList_Precise(ref float bp_y, List<WriteGroup> hangar)
        {
            var dw = wm_.IsMixedStructure ? wm_.diagonalWallInfos.Where(d => d.Story > 1).ToList() : wm_.diagonalWallInfos;
            var rows = new List<List<string>>();
            foreach (var i in Enumerable.Range(1, Story).Reverse())
            {
                foreach (var rec in dw.Where(d => d.Story == i).GroupBy(d => d.No).Select(g => g.First()))
                {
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
            AddVerticalSpacing(ref bp_y, 4);
            AddListTable(ref bp_y, hangar, "各階の支える床面積・重量",
                new List<string> { "階", "床面積[m2]", "支える床面積[m2]", "重量 wi[kN]", "支える重量 Wi[kN]" }, rows, new float[] { 1, 2, 2, 2, 2 });
        }

        /// <summary>
        /// 各階の (階, 床面積, 支える床面積, 重量wi, 支える重量Wi)。上の階から
        /// </summary>
        private List<Tuple<int, double, double, double, double>> SupportWeights_Ai(bool IsHeavySnow)
        {
            var dt = (!IsHeavySnow) ? wm_.demandSt_AiInfo_.SupportW_info : wm_.demandSt_AiInfo_heavySnow.SupportW_info;
            var ret = new List<Tuple<int, double, double, double, double>>();
            double sA = 0, sW = 0;
            foreach (var st_ in Enumerable.Range(1, Story).Reverse())
            {
                var d = dt.First(e => e.Item1 == st_).Item2;
                // 最上階は上階内外壁・床積載なし（重量表で"-"の欄）
                double top = st_ == Story ? 0 : 1;
                double area = d[0] + d[1] + d[12] + d[14];
                double w = d[0] * (top * d[3] + d[4] + top * d[5]) + d[1] * (d[7] + d[8]) + (d[12] + d[14]) * d[5];
                sA += area;
                sW += w;
                ret.Add(new Tuple<int, double, double, double, double>(st_, area, sA, w, sW));
            }
            return ret;
        }

        /// <summary>
        /// Ai法 各階の必要保有水平耐力 Qr = Z・Rt・Ai・C0・Wi（VibCharactor：建物高さ h, 固有周期 T, Rt, Z, C0）
        /// </summary>
        private void Qr_Ai(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {
            var ai = !IsHeavySnow ? wm_.demandSt_AiInfo_ : wm_.demandSt_AiInfo_heavySnow;
            var v = ai.VibCharactor;
            hangar.Add(new WriteLineText
            {
                text = $"h = {v[0]:f2} [m]   T = {v[1]:f3} [s]   Rt = {v[2]:f2}   Z = {v[3]:f2}   C0 = {v[4]:f2}",
                stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("Times New Roman", 10.5f),
                IsOuttoEnd = false, pos = new PointF(Mm(6), bp_y + Mm(10))
            });
            AddVerticalSpacing(ref bp_y, 12);
            var rows = Qr_Ai_Rows(IsHeavySnow).Select(d => new List<string> {
                d.Item1.ToString(), d.Item2.ToString("f2"), d.Item3.ToString("f3"), d.Item4.ToString("f3"), d.Item5.ToString("f3"), d.Item6.ToString("f2") }).ToList();
            AddListTable(ref bp_y, hangar, "各階の必要保有水平耐力 (Ai法)",
                new List<string> { "階", "Wi[kN]", "αi", "Ai", "Ci", "Qr[kN]" }, rows, new float[] { 1, 2, 1.5f, 1.5f, 1.5f, 2 });
        }

        /// <summary>
        /// 各階の (階, Wi, αi, Ai, Ci, Qr)。αi = Wi/W1、Ai = 1 + (1/√αi − αi)・2T/(1+3T)、Ci = Z・Rt・Ai・C0
        /// </summary>
        private List<Tuple<int, double, double, double, double, double>> Qr_Ai_Rows(bool IsHeavySnow)
        {
            var ai = !IsHeavySnow ? wm_.demandSt_AiInfo_ : wm_.demandSt_AiInfo_heavySnow;
            var v = ai.VibCharactor;
            double T = v[1], Rt = v[2], Z = v[3], C0 = v[4];
            var sw = SupportWeights_Ai(IsHeavySnow);
            double W1 = sw.Last().Item5;
            return sw.Select(d =>
            {
                double alp = d.Item5 / W1;
                double Ai = 1 + (1 / Math.Sqrt(alp) - alp) * 2 * T / (1 + 3 * T);
                double Ci = Z * Rt * Ai * C0;
                return new Tuple<int, double, double, double, double, double>(d.Item1, d.Item5, alp, Ai, Ci, Ci * d.Item5);
            }).ToList();
        }

        /// <summary>
        /// 精密診断法の総合評価：地盤・基礎・水平構面・接合部・屋根葺き材・その他
        /// </summary>
        private void JudgePage_Precise()
        {
            var wrt = new List<WriteGroup>();
            var Qmax = 0.0f;

            Judge_Precise_Front(ref Qmax, wrt);
            // 表題の分（Frontはbp_yを進めない）
            AddVerticalSpacing(ref Qmax, 12);
            Judge_Precise_Geo(ref Qmax, wrt);
            Judge_Precise_FootingBeam(ref Qmax, wrt);
            Judge_Precise_HorizontalDiaphragm(ref Qmax, wrt);
            Judge_Precise_BeamJoint(ref Qmax, wrt);
            Judge_Precise_FallRoofingMaterials(ref Qmax, wrt);
            Judge_Precise_OtherProblem(ref Qmax, wrt);

            Qmax = 0.0f;
            while (!wrt.All((d) => d.IsOuttoEnd))
            {
                GroupWrite(ref Qmax, wrt);
            }
        }
    }
}
