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
            List<string> memo = snowMode == "多雪" ? ReportMemo_Precise_heavySnow : ReportMemo_Precise;
            int storyCount = Document.Instance.StoryCount;
            memo.Clear();
            WritePlan(memo);
            memo.Add("必要耐力算定用床面積");
            memo.Add("階,合計[m2],床面積[m2],下屋面積[m2],小屋裏物置[m2],CB×0.4[m2],CB[m2]");
            for (int s = 0; s < storyCount; s++)
            {
                memo.Add(Row(StoryName(s), AreaForQr[s], Area[s], RoofArea[s], AtticStoreRoomArea[s], CantiBalconyAreaNet[s], CantiBalconyArea[s]));
            }
            memo.Add("");
            WriteDemand(memo, Qr_precise, QrUnit_precise, SnowUnit_standard);
            WriteCompositions(memo);
            WritePillars(memo);
            WriteEccentricity(memo, WallRows_precise, G_precise, S_precise, E_precise, re_precise, Re_precise, Fe_precise);
            WriteScores(memo, Qu_precise, delta_precise, edQu_precise, Qr_precise, Scores_precise);
            WriteCost(memo);
        }
    }
}
