/*
 * Builds the precise-diagnosis memo, a list of comma-separated lines, by clearing the chosen list
 * and appending sections in a fixed order: plan, areas, an optional Ai block, demand,
 * compositions, pillars, wall tables, the rigidity-ratio and eccentricity reductions, scores and
 * cost. It only formats values already held in shared fields such as Qr_precise, Rs_precise,
 * Fs_precise, Fe_precise and WallRows_precise, so those must be computed before Write_precise
 * runs. The Ai block and the floor-ratio block never both appear: which one is written depends on
 * whether Method_Qr is AI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 精密診断法のメモ（001 HouseOverviewForm_ReportPrecise の Work_ReportPrecise が読む行の形式）
    /// </summary>
    public partial class DocumentChecker
    {
        private void Write_precise(string snowMode)
        {
            // Writes into the heavy-snow list when snowMode is "多雪" and into the normal list
            // otherwise. The list is cleared first, so each call replaces the earlier contents
            // instead of appending to them.
            List<string> memo = snowMode == "多雪" ? ReportMemo_Precise_heavySnow : ReportMemo_Precise;
            int storyCount = Document.Instance.StoryCount;
            // ai chooses between two sections: the Ai load block is written only for the AI
            // method, and the floor-ratio block only for the other methods.
            bool ai = DocumentManager.Method_Qr == DocumentManager.CheckQrMethods.AI;
            memo.Clear();
            WritePlan(memo);
            WriteAreaForQr(memo);
            if (ai) { WriteAi(memo); }
            // The snow column reuses SnowUnit_standard, which Check_standard fills, so its values
            // come from that pass.
            WriteDemand(memo, Qr_precise, QrUnit_precise, SnowUnit_standard);
            WriteCompositions(memo);
            WritePillars(memo);
            WriteWalls_precise(memo);
            if (!ai)
            {
                WriteFloorRatios(memo, QrUnit_precise);
            }

            memo.Add("剛性率による低減係数");
            for (int d = X; d <= Y; d++)
            {
                memo.Add(DirName(d) + "方向");
                memo.Add("階,必要耐力Qr[kN],壁の剛性[kN/rad],層間変形角[rad],rs(層間変形角の逆数),剛性率Rs,Fs");
                // The average row leaves four columns blank so that rs_bar lines up under the rs
                // column.
                memo.Add(Row("平均値", "", "", "", rs_bar[d]));
                for (int s = 0; s < storyCount; s++)
                {
                    double k = Sw_precise[s][d];
                    // The drift angle is Qr divided by wall stiffness, written as 0 when the
                    // stiffness is 0 or negative. It is pre-formatted with F(…, 6) because Row
                    // rounds a double to two decimals: 12.3 / 4500 prints as 0.002733 here but
                    // would print as 0.00.
                    memo.Add(Row(StoryName(s) + DirName(d), Qr_precise[s], k, F(k > 0 ? Qr_precise[s] / k : 0, 6), rs_precise[s][d], Rs_precise[s][d], Fs_precise[s][d]));
                }
                memo.Add("");
            }

            WriteEccentricity(memo, WallRows_precise, G_precise, S_precise, E_precise, re_precise, Re_precise);
            // 精密診断法の床倍率と偏心率による低減係数
            memo.Add("偏心率と床仕様による低減係数");
            memo.Add("建物全体の平均床倍率");
            // A missing angle-brace spec counts as magnification 0, and the same brace value is
            // added on every story.
            double braceMag = DocumentManager.AngleBraceSpec == null ? 0 : DocumentManager.AngleBraceSpec.Mag;
            for (int s = 0; s < storyCount; s++)
            {
                // 最上階の床構面は屋根構面
                DiaphragmSpec plane = s == storyCount - 1 ? DocumentManager.RoofSpec : DocumentManager.FloorSpec;
                // A missing floor or roof spec counts as magnification 0.
                double floorMag = plane == null ? 0 : plane.Mag;
                memo.Add(StoryName(s) + ",");
                memo.Add("名称,面積[m2],床構面倍率,火打構面倍率,合計床倍率,面積×倍率");
                // Each story has a single floor entry, so the total row repeats its area and
                // product, and the average equals floorMag + braceMag. For example, floor 1.0 plus
                // brace 0.24 on 60 m2 gives 1.24 and 74.4.
                memo.Add(Row("床", Area[s], floorMag, braceMag, floorMag + braceMag, Area[s] * (floorMag + braceMag)));
                memo.Add(Row("合計", Area[s], "", "", "", Area[s] * (floorMag + braceMag)));
                memo.Add(Row("平均床倍率", floorMag + braceMag));
            }
            memo.Add("");
            memo.Add("階・方向,偏心率,低減係数eKfl");
            for (int s = 0; s < storyCount; s++)
            {
                // These labels are the bare story number plus the axis, for example "1X", not
                // StoryName.
                memo.Add(Row((s + 1) + "X", Re_precise[s].x, Fe_precise[s].x));
                memo.Add(Row((s + 1) + "Y", Re_precise[s].y, Fe_precise[s].y));
            }
            memo.Add("");

            // Fs_precise goes into the ekfl slot and Fe_precise into fe, which switches
            // WriteScores to its Fs/Fe header.
            WriteScores(memo, Qu_precise, Fs_precise, edQu_precise, Qr_precise, Scores_precise, Fe_precise);
            WriteCost(memo);
        }

        /// <summary>
        /// Ai法：荷重表、各階の支える床面積・荷重、振動特性、Ai、必要耐力
        /// </summary>
        private void WriteAi(List<string> memo)
        {
            int storyCount = Document.Instance.StoryCount;
            memo.Add("荷重表");
            memo.Add("階,屋根[kN/m2],外壁[kN/m2],内壁[kN/m2],床[kN/m2],積載[kN/m2]");
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(Row(StoryName(s), DocumentManager.RoofLoad[s], DocumentManager.ExternalWallLoad[s], DocumentManager.InternalWallLoad[s], DocumentManager.FloorLoad[s], DocumentManager.LiveLoad[s]));
            }
            memo.Add("支える床面積・荷重");
            memo.Add("階,床,屋根,-,上階内外壁,下階内外壁,床・積載,-,屋根,積雪,-,-,-,バルコニー×0.4,-,小屋裏物置");
            for (int s = 0; s < storyCount; s++)
            {
                // Each supported-area row is the story name followed by every entry of
                // SupportWeightInfo[s], so its column count follows that entry rather than the
                // header.
                memo.Add(Row(new object[] { StoryName(s) }.Concat(SupportWeightInfo[s].Cast<object>()).ToArray()));
            }
            memo.Add("振動特性");
            memo.Add("h[m],T[s],Rt,Z,C0");
            // C0 is written as the constant 0.2 both here and in the Qr table below.
            memo.Add(Row(DocumentManager.HouseHeight, HousePeriod, Rt, (double)FactorZ, 0.2));
            memo.Add("Ai");
            memo.Add("階,Wi[kN],αi,Ai");
            for (int s = 0; s < storyCount; s++) { memo.Add(Row(StoryName(s), StoryWeight_precise[s], alpha_i[s], Ai[s])); }
            memo.Add("必要耐力(Ai法)");
            memo.Add("階,Z,Rt,Ai,C0,Ci,Wi[kN],Qr[kN]");
            for (int s = 0; s < storyCount; s++) { memo.Add(Row(StoryName(s), (double)FactorZ, Rt, Ai[s], 0.2, Ci[s], StoryWeight_precise[s], Qr_precise[s])); }
            memo.Add("");
        }

        /// <summary>
        /// 壁の耐力、壁リスト、開口部リスト
        /// </summary>
        private void WriteWalls_precise(List<string> memo)
        {
            int storyCount = Document.Instance.StoryCount;
            memo.Add("壁の耐力");
            for (int s = 0; s < storyCount; s++)
            {
                for (int d = X; d <= Y; d++)
                {
                    memo.Add(StoryName(s) + DirName(d) + "方向");
                    memo.Add("座標,壁番号,壁構成,柱1,柱2,基礎,Fw,Sw,Kj,dKw,Ko,L,Sw×L,Qw,区分,反転,開口,接合部1,接合部2,Fw2,Sw2,Kj2");
                    // Rows come from WallRows_precise in their stored order. dKw and Ko are always
                    // written as 1.0, and the joint, Fw, stiffness and Kj values are written twice
                    // to fill the paired header columns.
                    foreach (WallRow r in WallRows_precise[s, d])
                    {
                        double sw = Rigidity(r.Wall);
                        string open = r.IsSolid ? "無開口壁" : Window.WindowTypeString(r.Wall.opening.WindowType);
                        memo.Add(Row(F(r.Position, 1), WallNumber(r.Wall), r.Wall.Number + 1, PillarNumber(r.Wall.SPillar), PillarNumber(r.Wall.EPillar), r.Foundation,
                            r.Fw, sw, r.Kj, 1.0, 1.0, r.L, sw * r.L, r.Q, HasReinforce(r.Wall) ? "補強" : "既存", IsReverse(r.Wall) ? "反転" : "", open,
                            JointNames[r.Joint], JointNames[r.Joint], r.Fw, sw, r.Kj));
                    }
                    memo.Add(Row("合計", WallRows_precise[s, d].Sum(r => r.Q)));
                }
            }
            memo.Add("");

            memo.Add("壁リスト");
            List<List<VirtualWall>>[][] walls = CurrentVirtualWalls;
            for (int s = 0; s < storyCount; s++)
            {
                for (int axis = 0; axis <= 2; axis++)
                {
                    memo.Add(StoryName(s) + (axis == Diagonal ? "斜め" : DirName(axis)) + "方向");
                    memo.Add("壁番号,壁構成,Sx[mm],Sy[mm],Ex[mm],Ey[mm],柱1,柱2,開口番号,基礎,Fw,Sw,Kj1,Kj2,dKw,Ko,修正Fw1,修正Fw2,修正Sw1,修正Sw2,Lx,Ly,Lsx,Lsy,方向,角度,開口,Fw2,Sw2,Kj2_1,Kj2_2");
                    // Walls along X, Y and the diagonal axis are all listed, skipping any whose
                    // Fw_standard is not positive.
                    foreach (VirtualWall wall in walls[axis][s].SelectMany(w => w).Where(w => w.Fw_standard() > 0))
                    {
                        double fw = wall.Fw_standard(), sw = Rigidity(wall);
                        // Kj is computed only for solid walls and is 1 for walls with an opening,
                        // as in MakeWallRows.
                        double kj = wall.IsSolidWall ? JointFactor(fw, JointGradeOf(wall), FoundationOf(wall), s == storyCount - 1) : 1;
                        // EffectiveLength is in mm. Scaling by 0.001 gives the Lx and Ly columns
                        // in m, as Width / 1000 does for Lsx and Lsy.
                        Point2D length = 0.001 * wall.EffectiveLength();
                        bool[] effective = wall.IsEffective();
                        memo.Add(Row(WallNumber(wall), wall.IsSolidWall ? (wall.Number + 1).ToString() : Window.WindowTypeString(wall.opening.WindowType),
                            F(wall.StartPoint.x, 1), F(wall.StartPoint.y, 1), F(wall.EndPoint.x, 1), F(wall.EndPoint.y, 1), PillarNumber(wall.SPillar), PillarNumber(wall.EPillar),
                            wall.IsTarekabe ? WallNumber(wall).ToString() : "", FoundationOf(wall), fw, sw, kj, kj, 1.0, 1.0, fw, fw, sw, sw,
                            length.x, length.y, wall.Width / 1000, wall.Width / 1000, effective[X] && effective[Y] ? "XY" : effective[X] ? "X" : "Y", (double)wall.Angle,
                            wall.IsTarekabe ? 1 : 0, fw, sw, kj, kj));
                    }
                }
            }
            memo.Add("");

            memo.Add("開口部リスト");
            for (int s = 0; s < storyCount; s++)
            {
                for (int axis = 0; axis <= 2; axis++)
                {
                    memo.Add(StoryName(s) + (axis == Diagonal ? "斜め" : DirName(axis)) + "方向");
                    memo.Add("開口部番号,壁構成,Sx[mm],Sy[mm],Ex[mm],Ey[mm],柱1,柱2,基礎,Fw,Sw,有効");
                    // Only walls whose IsTarekabe is true appear in the opening list. The last
                    // column marks those with IsOpeningStregthValid.
                    foreach (VirtualWall wall in walls[axis][s].SelectMany(w => w).Where(w => w.IsTarekabe))
                    {
                        memo.Add(Row(WallNumber(wall), Window.WindowTypeString(wall.opening.WindowType), F(wall.StartPoint.x, 1), F(wall.StartPoint.y, 1),
                            F(wall.EndPoint.x, 1), F(wall.EndPoint.y, 1), PillarNumber(wall.SPillar), PillarNumber(wall.EPillar), wall.opening.FoundationGrade,
                            wall.Fw_standard(), Rigidity(wall), wall.IsOpeningStregthValid ? "有効" : ""));
                    }
                }
            }
            memo.Add("");
        }

        /// <summary>
        /// Takes stiffness from the opening's wall composition for IsTarekabe walls and from the
        /// wall's own composition otherwise, passing InvalidateExistingOnly through in both cases.
        /// </summary>
        private double Rigidity(VirtualWall wall)
        {
            return (wall.IsTarekabe ? wall.opening.Walls : wall.WallComposition).Rigidity(InvalidateExistingOnly);
        }

        /// <summary>
        /// True when any element of the wall's composition is a Brace whose Inverted flag is set;
        /// an empty composition gives false.
        /// </summary>
        private static bool IsReverse(VirtualWall wall)
        {
            return Enumerable.Range(0, wall.WallComposition.Count).Any(j => wall.WallComposition[j] is Brace && ((Brace)wall.WallComposition[j]).Inverted);
        }
    }
}
