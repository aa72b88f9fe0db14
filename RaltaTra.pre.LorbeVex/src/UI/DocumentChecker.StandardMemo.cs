/*
 * Formats general-diagnosis results, and several sections shared with the precise memo, into lists
 * of comma-separated lines. Write_standard clears the chosen list and calls the section writers in
 * a fixed order. The simple variant gets a four-division block and the precise variant an
 * eccentricity block. Each section is a title line, a header line and rows, usually ending with a
 * blank line. Every number passes through Row and F, which use the invariant culture, so the
 * output does not depend on the machine's locale. The writers mostly read fields that
 * Check_standard and the precise check have already filled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 一般診断法のメモ（001 HouseOverviewForm の Work_ReportGene が読む行の形式）
    /// </summary>
    public partial class DocumentChecker
    {
        /// <summary>
        /// 領域の行の並び：報告書の a(イ)・中央部・b(ロ)。a・イは北・東、b・ロは南・西（面の並び 北,南,東,西 と同じ）
        /// </summary>
        private static readonly string[] AreaNamesX = { "側端部(北)", "中央部", "側端部(南)" };
        /// <summary>
        /// Both name arrays are indexed by report row, so index 0 is the north or east side,
        /// whereas WallRow.Area 0 is the south or west side.
        /// </summary>
        private static readonly string[] AreaNamesY = { "側端部(東)", "中央部", "側端部(西)" };
        private static readonly string[] EdgeNames = { "北", "南", "東", "西" };
        /// <summary>
        /// Index 0 is empty so that WallRow.Joint values 1..4 index this array directly.
        /// </summary>
        private static readonly string[] JointNames = { "", "接合部I", "接合部II", "接合部III", "接合部IV" };

        private static string F(double value, int decimals = 2)
        {
            // For example, F(3.14159, 1) gives "3.1", and the default is two decimals.
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        private static string Row(params object[] values)
        {
            // Doubles go through F at two decimals and everything else through invariant
            // Convert.ToString, so null becomes an empty field and bools print as True or False.
            // Fields are joined with bare commas and never quoted, so callers replace commas in
            // names first, and callers needing other precision pass a string from F.
            return string.Join(",", values.Select(v => v is double ? F((double)v) : Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        private static string StoryName(int s)
        {
            // Story index 0 becomes "1階".
            return (s + 1) + "階";
        }

        private static string DirName(int d)
        {
            return d == X ? "X" : "Y";
        }

        private void Write_standard_simple(string snowMode)
        {
            Write_standard(snowMode == "多雪" ? ReportMemo_GeneSimple_heavySnow : ReportMemo_GeneSimple, false);
        }

        private void Write_standard_precise(string snowMode)
        {
            Write_standard(snowMode == "多雪" ? ReportMemo_GenePrecise_heavySnow : ReportMemo_GenePrecise, true);
        }

        private void Write_standard(List<string> memo, bool precise)
        {
            int storyCount = Document.Instance.StoryCount;
            memo.Clear();
            WritePlan(memo);
            WriteAreaForQr(memo);
            WriteDemand(memo, Qr_standard, QrUnit_standard, SnowUnit_standard);
            WriteCompositions(memo);
            WritePillars(memo);
            WriteWallStrengths(memo, WallRows);

            if (precise)
            {
                WriteFloorRatios(memo, QrUnit_standard);
            }

            // 壁の耐力の合計（領域ごと）
            memo.Add("壁の耐力");
            for (int s = 0; s < storyCount; s++)
            {
                for (int d = X; d <= Y; d++)
                {
                    memo.Add(StoryName(s) + DirName(d) + "方向");
                    memo.Add("エリア,Qw[kN],Qe[kN],Qu[kN]");
                    string[] names = d == X ? AreaNamesX : AreaNamesY;
                    // 領域ごとの耐力は Check_standard が edgeQw/edgeQe に集めたもの
                    int[] edges = d == X ? new[] { North, Xcenter, South } : new[] { East, Ycenter, West };
                    for (int a = 0; a < 3; a++)
                    {
                        // Region values come from edgeQw and edgeQe, while the total row uses Qw
                        // and Qe. When Method_Qe is not 0, Qe is Alpha_w × Qr, so the region Qe
                        // values need not add up to the total.
                        double qw = edgeQw[edges[a], s], qe = edgeQe[edges[a], s];
                        memo.Add(Row(names[a], qw, qe, qw + qe));
                    }
                    Point2D qwTotal = Qw[s], qeTotal = Qe[s];
                    memo.Add(Row("合計", qwTotal[d], qeTotal[d], qwTotal[d] + qeTotal[d]));
                }
            }
            memo.Add("");

            // The simple variant covers the four-division method: demand per edge, then the
            // sufficiency ratios and eKfl.
            if (!precise)
            {
                memo.Add("階,エリア,領域の階数,面積[m2],床荷重[kN/m2],積雪荷重[kN/m2],Z,軟弱地盤割増,短辺割増,混構造割増,必要耐力[kN]");
                for (int s = 0; s < storyCount; s++)
                {
                    foreach (int e in new[] { North, South, East, West })
                    {
                        memo.Add(Row(StoryName(s), EdgeNames[e], edgeStories[e, s], edgeAreaForQr[e, s], edgeQrUnit_standard[e, s], SnowUnit_standard[s],
                            (double)FactorZ, SoftFactor, shortFactor_standard[s], (double)HybridFactor[s], edgeQr_standard[e, s]));
                    }
                }
                memo.Add("");
                memo.Add("階,エリア,領域の必要耐力[kN],領域の無開口壁の耐力[kN], 充足率,充足率比,低減係数eKfl");
                for (int s = 0; s < storyCount; s++)
                {
                    for (int d = X; d <= Y; d++)
                    {
                        int e1 = d == X ? North : East, e2 = d == X ? South : West;
                        // The ratio column is recomputed as in EKfl4 (smaller over larger, or 1
                        // when both are 0), so it is the same for both edges of a direction.
                        double min = Math.Min(edgeQuQrRatio[e1, s], edgeQuQrRatio[e2, s]), max = Math.Max(edgeQuQrRatio[e1, s], edgeQuQrRatio[e2, s]);
                        foreach (int e in new[] { e1, e2 })
                        {
                            memo.Add(Row(StoryName(s), EdgeNames[e], edgeQr_standard[e, s], edgeQw[e, s], edgeQuQrRatio[e, s], max > 0 ? min / max : 1, eKfl_standard[s][d]));
                        }
                    }
                }
                memo.Add("");
            }
            else
            {
                WriteEccentricity(memo, WallRows, G_standard, S_standard, E_standard, re_standard, Re_standard);
                WriteEccentricityReduction(memo, Re_standard, eKfl_standard);
            }

            // Passing no fe makes WriteScores print dK as the third factor.
            WriteScores(memo, Qu_standard, eKfl_standard, edQu_standard, Qr_standard, Scores_standard);
            WriteCost(memo);
        }

        /// <summary>
        /// 必要耐力算定用床面積
        /// </summary>
        private void WriteAreaForQr(List<string> memo)
        {
            int storyCount = Document.Instance.StoryCount;
            memo.Add("必要耐力算定用床面積");
            memo.Add("階,合計[m2],床面積[m2],下屋面積[m2],小屋裏物置[m2],CB×0.4[m2],CB[m2]");
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(Row(StoryName(s), AreaForQr[s], Area[s], RoofArea[s], AtticStoreRoomArea[s], CantiBalconyAreaNet[s], CantiBalconyArea[s]));
            }
            memo.Add("");
        }

        /// <summary>
        /// 建物の重さ：床面積比Rf1・Rf2と、各階の床荷重（床面積を考慮した必要耐力）
        /// </summary>
        private void WriteFloorRatios(List<string> memo, double[] unit)
        {
            int storyCount = Document.Instance.StoryCount;
            memo.Add("建物の重さ");
            memo.Add(Row("Rf1", Rf1));
            memo.Add(Row("Rf2", Rf2));
            memo.Add("");
            memo.Add("階,床荷重[kN/m2],係数,K");
            for (int s = 0; s < storyCount; s++)
            {
                // unit is whatever the caller passes. The coefficient always comes from
                // QrPreciseTable, and K from k1k2Ratio, which QrUnit's precise path writes.
                memo.Add(Row(s + 1, unit[s], QrPreciseTable[WeightClass][storyCount - 1][s], k1k2Ratio[0, s]));
            }
            memo.Add("");
        }

        /// <summary>
        /// 通り芯・外周線・部屋・1/4分割線
        /// </summary>
        private void WritePlan(List<string> memo)
        {
            int storyCount = Document.Instance.StoryCount;
            memo.Add("通り芯（耐力壁線）");
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(StoryName(s));
                memo.Add("記号,位置[mm],柱位置[mm]");
                // Y-direction streets are written before X-direction ones. Each row is the sign,
                // the position and then every pillar position on that street, so row lengths vary.
                for (int d = Y; d >= X; d--)
                {
                    foreach (Street street in _Streets[d][s])
                    {
                        List<object> values = new List<object> { street.Sign, F(street.Position, 1) };
                        for (int i = 0; i < street.Count; i++) { values.Add(F(street[i], 1)); }
                        memo.Add(Row(values.ToArray()));
                    }
                }
            }
            memo.Add("");

            memo.Add("外周線");
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(StoryName(s));
                Outline outline = Document.Instance.GetOutlineOnStory(s);
                // A story without an outline gets only its name line.
                if (outline == null) { continue; }
                // The OUTLINE row gives the point count, then x and y for each point, then the
                // DataClass.
                List<object> values = new List<object> { "OUTLINE", outline.Points.Count };
                foreach (PointF2D p in outline.Points) { values.Add(F(p.x, 1)); values.Add(F(p.y, 1)); }
                values.Add(outline.DataClass);
                memo.Add(Row(values.ToArray()));
            }
            memo.Add("用途（部屋）");
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(StoryName(s));
                foreach (Room room in DocumentManager.GetVisibleData<Room>(s, _dataClass))
                {
                    Rectangle2D b = room.Bounds();
                    memo.Add(Row("ROOM", F(b.left(), 1), F(b.bottom(), 1), F(b.right(), 1), F(b.top(), 1), (double)room.Area, room.RoomName, room.DataClass));
                }
            }
            memo.Add("1/4分割線");
            for (int s = 0; s < storyCount; s++)
            {
                // East and West quarter lines are written under the X label, and North and South
                // under Y.
                memo.Add(Row(StoryName(s), "X", F(_edgeLine[East, s], 1)));
                memo.Add(Row(StoryName(s), "X", F(_edgeLine[West, s], 1)));
                memo.Add(Row(StoryName(s), "Y", F(_edgeLine[North, s], 1)));
                memo.Add(Row(StoryName(s), "Y", F(_edgeLine[South, s], 1)));
            }
        }

        /// <summary>
        /// 各階の必要耐力
        /// </summary>
        private void WriteDemand(List<string> memo, double[] qr, double[] unit, double[] snow)
        {
            memo.Add("必要耐力");
            memo.Add("階,必要耐力[kN],床荷重[kN/m2],積雪荷重[kN/m2],Z,軟弱地盤割増,短辺割増,混構造割増");
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                // The multiplying factors are the shared values Check_standard used; only qr, unit
                // and snow differ between the general and precise memos.
                memo.Add(Row(StoryName(s), qr[s], unit[s], snow[s], (double)FactorZ, SoftFactor, shortFactor_standard[s], (double)HybridFactor[s]));
            }
            memo.Add("");
        }

        /// <summary>
        /// 壁構成リストと斜め壁リスト
        /// </summary>
        private void WriteCompositions(List<string> memo)
        {
            memo.Add("壁構成リスト");
            memo.Add("番号,認定番号,壁仕様,─,耐力[kN/m],剛性");
            // A null composition list produces an empty section.
            List<WallComposition> compositions = _wallCompositions ?? new List<WallComposition>();
            for (int i = 0; i < compositions.Count; i++)
            {
                WallComposition c = compositions[i];
                for (int j = 0; j < c.Count; j++)
                {
                    // Each element of composition i gets its own row numbered i + 1, with commas
                    // in the authorization and name replaced so the field count holds.
                    memo.Add(Row(i + 1, c[j].Authorization.Replace(",", " "), c[j].WallName.Replace(",", " "), "─", c[j].Strength(InvalidateExistingOnly), c[j].Rigidity(InvalidateExistingOnly)));
                }
                // The total row uses the composition's Strength with the argument 10, plus a plain
                // sum of the element rigidities.
                memo.Add(Row("合計", "", "", "", c.Strength(10, InvalidateExistingOnly), Enumerable.Range(0, c.Count).Sum(j => c[j].Rigidity(InvalidateExistingOnly))));
            }
            memo.Add("");

            memo.Add("斜め壁リスト");
            List<List<VirtualWall>>[][] walls = CurrentVirtualWalls;
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                memo.Add(StoryName(s));
                memo.Add("壁番号,壁構成,始点x,始点y,終点x,終点y,柱1,柱2,基礎,Fw,Sw,Kj1,Kj2,Lx,Ly,Ls1,Ls2,向き,角度");
                foreach (VirtualWall wall in walls[Diagonal][s].SelectMany(w => w).Where(w => w.Fw_standard() > 0))
                {
                    Point2D length = 0.001 * wall.EffectiveLength();
                    double fw = wall.Fw_standard();
                    double rigidity = wall.WallComposition.Rigidity(InvalidateExistingOnly);
                    // Kj is computed only for solid walls and is 1 otherwise, as in MakeWallRows.
                    double kj = wall.IsSolidWall ? JointFactor(fw, JointGradeOf(wall), FoundationOf(wall), s == Document.Instance.StoryCount - 1) : 1;
                    memo.Add(Row(WallNumber(wall), wall.Number + 1, F(wall.StartPoint.x, 1), F(wall.StartPoint.y, 1), F(wall.EndPoint.x, 1), F(wall.EndPoint.y, 1),
                        PillarNumber(wall.SPillar), PillarNumber(wall.EPillar), FoundationOf(wall), fw, rigidity, kj, kj, length.x, length.y, wall.Width / 1000, wall.Width / 1000,
                        wall.IsEffective()[X] && wall.IsEffective()[Y] ? "XY" : wall.IsEffective()[X] ? "X" : "Y", (double)wall.Angle));
                }
            }
            memo.Add("");
        }

        private static int PillarNumber(Pillar pillar)
        {
            return pillar == null ? 0 : pillar.Number;
        }

        /// <summary>
        /// 柱リスト(N値)と柱接合部リスト
        /// </summary>
        private void WritePillars(List<string> memo)
        {
            memo.Add("柱リスト");
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                for (int d = X; d <= Y; d++)
                {
                    memo.Add(StoryName(s) + DirName(d) + "方向");
                    memo.Add("通り番号,柱番号,x,y,隅柱,最上階,通し柱,壁数,壁番号,倍率,...");
                    // The index k pairs each pillar group with the street at the same index, so
                    // _Streets[d][s] needs at least as many entries as _Pillars[d][s].
                    for (int k = 0; k < _Pillars[d][s].Count; k++)
                    {
                        string lineName = _Streets[d][s][k].Sign;
                        foreach (Pillar pillar in _Pillars[d][s][k])
                        {
                            // Uses a cached N value from NValues when one is present; otherwise
                            // NValueOf computes it for this direction.
                            PillarNValue n = NValues.ContainsKey(pillar) ? NValues[pillar][d] : NValueOf(pillar, d);
                            List<object> values = new List<object> { lineName, pillar.Number, F(pillar.Point.x, 1), F(pillar.Point.y, 1), pillar.IsCorner, pillar.IsTop, pillar.IsThroughColumn };
                            // The street sign is printed only on the first pillar of each street.
                            lineName = "";
                            for (int side = 0; side < 2; side++)
                            {
                                values.Add(n.SideWalls[side].Count);
                                // Each side writes its wall count and then at least three
                                // wall-number and ratio pairs, padded with 0. For example, one
                                // wall still gives three pairs, while five walls give five.
                                for (int i = 0; i < Math.Max(3, n.SideWalls[side].Count); i++)
                                {
                                    bool has = i < n.SideWalls[side].Count;
                                    values.Add(has ? WallNumber(n.SideWalls[side][i]) : 0);
                                    values.Add(has ? WallRatio(n.SideWalls[side][i]) : 0.0);
                                }
                            }
                            // Two blank fields come before the N-value terms, and the first term
                            // is A1 with Correction removed.
                            values.AddRange(new object[] { "", "", n.A1 - n.Correction, n.Correction, n.A1, n.B1, n.L, n.N, n.A2 * n.B2 });
                            foreach (Pillar under in new[] { pillar.UnderJustPillar, pillar.UnderEastPillar, pillar.UnderWestPillar, pillar.UnderNorthPillar, pillar.UnderSouthPillar })
                            {
                                values.Add(PillarNumber(under));
                            }
                            // Falls back to RequiredJoint(pillar.NValue) when no required joint is
                            // stored. A missing top or bottom joint gives an empty sign and 0
                            // strength, and a through-column joint also gives 0 strength.
                            PillarJoint top = pillar.TopJoint, bottom = pillar.BottomJoint, required = pillar.RequiredJoint ?? RequiredJoint(pillar.NValue);
                            values.Add(top == null ? "" : top.Sign);
                            values.Add(bottom == null ? "" : bottom.Sign);
                            values.Add(top == null || top.IsThroughColumn ? 0.0 : top.Strength);
                            values.Add(bottom == null || bottom.IsThroughColumn ? 0.0 : bottom.Strength);
                            values.Add(IsJointAdapted(pillar));
                            values.AddRange(new object[] { required.Sign, required.Name1460, required.Name });
                            memo.Add(Row(values.ToArray()));
                        }
                    }
                }
            }
            memo.Add("柱接合部リスト");
            memo.Add("記号,名称,告示1460号,N値,耐力[kN]");
            foreach (PillarJoint joint in PillarJoint.PreDefinedList)
            {
                memo.Add(Row(joint.Sign, joint.Name.Replace(",", " "), "告示1460号" + joint.Name1460, joint.GetN(), joint.Strength));
            }
            memo.Add("");
        }

        /// <summary>
        /// 無開口壁の耐力、有開口壁の耐力（方法1-1、方法1-2）
        /// </summary>
        private void WriteWallStrengths(List<string> memo, List<WallRow>[,] rows)
        {
            int storyCount = Document.Instance.StoryCount;
            for (int open = 0; open < 2; open++)
            {
                memo.Add(open == 0 ? "無開口壁の耐力" : "有開口壁の耐力（方法1-1）");
                for (int s = 0; s < storyCount; s++)
                {
                    for (int d = X; d <= Y; d++)
                    {
                        memo.Add(StoryName(s) + DirName(d) + "方向");
                        memo.Add(open == 0 ? "エリア,座標,壁番号,壁構成,柱1,柱2,基礎,Fw,Sw,Kj,L,Fw×L,Qwi,区分,反転,小計,接合部1,接合部2,Fw2,Sw2,Kj2"
                            : "エリア,座標,壁番号,壁構成,柱1,柱2,Fw,L,Qei,区分,Fw×L,小計");
                        string[] names = d == X ? AreaNamesX : AreaNamesY;
                        double total = 0;
                        for (int a = 0; a < 3; a++)
                        {
                            // WallRow.Area は 0 が南・西なので、北・東から
                            List<WallRow> areaRows = rows[s, d].Where(r => r.Area == 2 - a && r.IsSolid == (open == 0)).ToList();
                            // An empty area still gets a line with its name, so every area
                            // appears.
                            if (areaRows.Count == 0) { memo.Add(names[a]); }
                            double sum = 0;
                            for (int i = 0; i < areaRows.Count; i++)
                            {
                                WallRow r = areaRows[i];
                                sum += r.Q;
                                // The area name is printed only on the group's first row, and the
                                // subtotal column is a running sum within the area.
                                string label = i == 0 ? names[a] : "";
                                string kind = HasReinforce(r.Wall) ? "補強" : "既存";
                                if (open == 0)
                                {
                                    double sw = r.Wall.WallComposition.Rigidity(InvalidateExistingOnly);
                                    memo.Add(Row(label, F(r.Position, 1), WallNumber(r.Wall), r.Wall.Number + 1, PillarNumber(r.Wall.SPillar), PillarNumber(r.Wall.EPillar), r.Foundation,
                                        r.Fw, sw, r.Kj, r.L, r.Fw * r.L, r.Q, kind, IsReverse(r.Wall) ? "反転" : "", sum, JointNames[r.Joint], JointNames[r.Joint], r.Fw, sw, r.Kj));
                                }
                                else
                                {
                                    memo.Add(Row(label, F(r.Position, 1), WallNumber(r.Wall), r.Wall.opening.WindowType, PillarNumber(r.Wall.SPillar), PillarNumber(r.Wall.EPillar),
                                        r.Fw, r.L, r.Q, kind, r.Fw * r.L, sum));
                                }
                            }
                            total += sum;
                        }
                        memo.Add(Row("合計", total));
                    }
                }
                memo.Add("");
            }
            // Method 1-2 rows are added only when Method_Qe is not 0, the case in which
            // Check_standard takes Qe from Alpha_w × Qr.
            if (DocumentManager.Method_Qe != 0)
            {
                memo.Add("有開口壁の耐力（方法1-2）");
                memo.Add("階面/階方向,外周長[m],有開口壁長[m],無開口壁率Kn,αw,Qr[kN],Qe[kN]");
                for (int s = 0; s < storyCount; s++)
                {
                    foreach (int e in new[] { North, South, East, West })
                    {
                        memo.Add(Row(StoryName(s) + EdgeNames[e], OutlineLength[e, s], TarekabeLength[e, s], KnList[e, s]));
                    }
                    for (int d = X; d <= Y; d++)
                    {
                        memo.Add(Row(StoryName(s) + DirName(d), "", "", Kn[d, s], Alpha_w[d, s], Qr_standard[s], Qe[s][d]));
                    }
                }
                memo.Add("");
            }
        }

        private static bool HasReinforce(VirtualWall wall)
        {
            for (int j = 0; j < wall.WallComposition.Count; j++)
            {
                // A wall counts as reinforcement when any composition element, or its opening, has
                // the Reinforce data class.
                if (wall.WallComposition[j].DataClass == DocumentData.DataClasses.Reinforce) { return true; }
            }
            return wall.opening != null && wall.opening.DataClass == DocumentData.DataClasses.Reinforce;
        }

        /// <summary>
        /// 重心・剛心・偏心率
        /// </summary>
        private void WriteEccentricity(List<string> memo, List<WallRow>[,] rows, Point2D[] g, Point2D[] st, Point2D[] e, Point2D[] re, Point2D[] Re)
        {
            int storyCount = Document.Instance.StoryCount;
            memo.Add("重心の算定");
            memo.Add("番号,SX[m],SY[m],EX[m],EY[m],Xi[m],Yi[m],Ai[m2],AiXi[m3],AiYi[m3],単位重量[kN/m2],重量[kN]");
            double[] weights = new double[storyCount];
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(StoryName(s));
                Outline outline = Document.Instance.GetOutlineOnStory(s);
                // A story without an outline gets a zero total row, and its weight stays 0.
                if (outline == null) { memo.Add(Row("合計", 0.0, 0.0, 0.0)); continue; }
                Rectangle2D b = outline.Bounds();
                // The unit weight is StoryLoad_precise in precise mode when that is positive,
                // otherwise 1.0, which makes the weight equal the area.
                double area = outline.Area, unit = DocumentManager.CheckMode == CheckModes.Precise && StoryLoad_precise[s] > 0 ? StoryLoad_precise[s] : 1.0;
                double gx = g[s].x / 1000, gy = g[s].y / 1000;
                weights[s] = area * unit;
                // Each story is one row: the outline's bounding box in m, the centroid from g, the
                // area and the first moments.
                memo.Add(Row(1, b.left() / 1000, b.bottom() / 1000, b.right() / 1000, b.top() / 1000, gx, gy, area, area * gx, area * gy, unit, weights[s]));
                memo.Add(Row("合計", area, area * gx, area * gy));
            }
            memo.Add("");
            memo.Add("重心位置の算定");
            memo.Add("階,ΣWx,ΣWy,ΣW[kN],gx[m],gy[m]");
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(Row(StoryName(s), weights[s] * g[s].x / 1000, weights[s] * g[s].y / 1000, weights[s], g[s].x / 1000, g[s].y / 1000));
            }
            memo.Add("");
            memo.Add("剛心の算定");
            for (int s = 0; s < storyCount; s++)
            {
                for (int d = X; d <= Y; d++)
                {
                    memo.Add(StoryName(s) + DirName(d) + "方向");
                    // The unit reads kN/rad only for the precise rows on a story with wall
                    // stiffness; otherwise K is a strength in kN. The test compares array
                    // references.
                    memo.Add("壁番号,位置[m],K[" + (rows == WallRows_precise && Sw_precise[s].x + Sw_precise[s].y > 0 ? "kN/rad." : "kN") + "],K×位置,K×(位置-剛心)^2");
                    List<WallRow> solid = rows[s, d].Where(r => r.IsSolid).ToList();
                    // c is the stiffness-centre coordinate across direction d in m, and the total
                    // row prints it in the fourth column.
                    double c = (d == X ? st[s].y : st[s].x) / 1000;
                    foreach (WallRow r in solid) { memo.Add(Row(WallNumber(r.Wall), r.Position / 1000, r.K, r.K * r.Position / 1000, r.K * Math.Pow(r.Position / 1000 - c, 2))); }
                    memo.Add(Row("合計", "", solid.Sum(r => r.K), solid.Sum(r => r.K * r.Position / 1000), c, solid.Sum(r => r.K * Math.Pow(r.Position / 1000 - c, 2))));
                }
            }
            memo.Add("");
            memo.Add("偏心率の算定");
            memo.Add("階方向,剛心[m],重心[m],偏心距離e[m],弾力半径re[m],偏心率Re");
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(Row(StoryName(s) + "X方向", st[s].x / 1000, g[s].x / 1000, e[s].x, re[s].x, Re[s].x));
                memo.Add(Row(StoryName(s) + "Y方向", st[s].y / 1000, g[s].y / 1000, e[s].y, re[s].y, Re[s].y));
            }
            memo.Add("");
        }

        /// <summary>
        /// 偏心率と床仕様による低減係数（一般診断法の書式）
        /// </summary>
        private void WriteEccentricityReduction(List<string> memo, Point2D[] Re, Point2D[] ekfl)
        {
            memo.Add("偏心率と床仕様による低減係数");
            // SlabGrade is zero-based, so 1 is added for the report.
            memo.Add(Row("床仕様", SlabGrade + 1));
            memo.Add("階方向,偏心率Re,低減係数eKfl");
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                memo.Add(Row(StoryName(s) + "X方向", Re[s].x, ekfl[s].x));
                memo.Add(Row(StoryName(s) + "Y方向", Re[s].y, ekfl[s].y));
            }
            memo.Add("");
        }

        /// <summary>
        /// 上部構造評点：一般診断法は Qu, eKfl, dK、精密診断法は fe を渡して Qu, 剛性率低減Fs(ekfl), 偏心率・床仕様低減Fe
        /// </summary>
        private void WriteScores(List<string> memo, Point2D[] qu, Point2D[] ekfl, Point2D[] edQu, double[] qr, Point2D[] scores, Point2D[] fe = null)
        {
            memo.Add("上部構造評点");
            memo.Add(fe == null ? "階,方向,Qu[kN],eKfl,dK,edQu[kN],Qr[kN],評点" : "階,方向,Qu[kN],Fs,Fe,edQu[kN],Qr[kN],評点");
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                for (int d = X; d <= Y; d++)
                {
                    // The third factor is dK for the general method and fe[s][d] when fe is given.
                    memo.Add(Row(StoryName(s), DirName(d), qu[s][d], ekfl[s][d], fe == null ? dK : fe[s][d], edQu[s][d], qr[s], scores[s][d]));
                }
            }
            memo.Add("");
        }

        /// <summary>
        /// 概算補強費用：補強の耐力壁の仕様ごと
        /// </summary>
        private void WriteCost(List<string> memo)
        {
            memo.Add("概算補強費用");
            memo.Add("仕様,壁基準耐力[kN/m],壁長[m],耐力[kN],単価[円/m],費用[円]");
            List<BearingWall> walls = new List<BearingWall>();
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                // Collects reinforcement bearing walls on every story that are visible for
                // _dataClass.
                walls.AddRange(DocumentManager.GetVisibleData<BearingWall>(s, _dataClass).Where(w => w.DataClass == DocumentData.DataClasses.Reinforce));
            }
            double totalLength = 0, totalQw = 0, totalCost = 0;
            foreach (IGrouping<string, BearingWall> group in walls.GroupBy(w => w.WallName))
            {
                BearingWall first = group.First();
                // Each group uses its first wall's Strength and UnitPrice and the summed width in
                // m. For example, widths of 910 and 1820 mm at a unit price of 30000 give 2.73 m
                // and a cost of 81900.
                double length = group.Sum(w => w.Width) / 1000, fw = first.Strength(), cost = first.UnitPrice * length;
                // Names longer than one character have their commas replaced; shorter names get a
                // full-width space appended instead.
                memo.Add(Row(group.Key.Length > 1 ? group.Key.Replace(",", " ") : group.Key + "　", fw, length, fw * length, (double)first.UnitPrice, cost));
                totalLength += length; totalQw += fw * length; totalCost += cost;
            }
            // The per-metre columns are 0 in the total row, because only length, strength and cost
            // are summed.
            memo.Add(Row("合計", 0.0, totalLength, totalQw, 0.0, totalCost));
            memo.Add("");
        }
    }
}
