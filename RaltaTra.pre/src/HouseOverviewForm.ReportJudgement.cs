/*
 * Loads one of two report judgement sets from form input, choosing the heavy-snow set or the
 * normal one by a flag. Set_SuperStJudgePoint parses comma-separated rows, one per story and
 * direction, into six per-story value lists. It also records the lowest judge value in sJudge_min,
 * clamped at zero. Set_Conclusion copies that stored minimum, along with the form's memo texts and
 * combo selections, into the matching judgement info. It should therefore run after
 * Set_SuperStJudgePoint for the same flag.
 */
using RaltaTra.pre.LorbeVex;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.ReportMaker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RaltaTra.pre
{
    public partial class HouseOverviewForm : Form
    {
        private enum BuildingSpec
        {
            light,
            heavy,
            veryheavy
        }

        private double Set_SuperStJudgePoint(List<string> da_, bool IsSnowRegion)
        {
            var superStInfo = IsSnowRegion ? report_.superStJudge_heavySnow : report_.superStJudge_;
            // Pairs run story by story: with Story = 2 the order is (1,0), (1,1), (2,0), (2,1).
            // Row i of da_ belongs to pair i, so da_ needs at least 2 × Story rows.
            var storyDirections = from a in Enumerable.Range(1, report_.Story)
                                  from b in Enumerable.Range(0, 2)
                                  select new
                                  {
                                      a,
                                      b
                                  };
            double result = 100.0;
            superStInfo.AllClear();
            int row = 0;
            int col = 0;
            foreach (var item in storyDirections)
            {
                string[] cols = da_[row++].Split(new char[]
                {
                    ','
                });
                // Columns 0 and 1 are skipped and columns 2 to 7 fill the six lists, so a row with
                // fewer than eight fields throws.
                col = 2;
                double value;
                // A field that fails to parse is stored as 0.
                double.TryParse(cols[col++], out value);
                superStInfo.qu_p.Add(new Tuple<int, int, double>(item.a, item.b, value));
                double.TryParse(cols[col++], out value);
                superStInfo.ekfl_p.Add(new Tuple<int, int, double>(item.a, item.b, value));
                double.TryParse(cols[col++], out value);
                superStInfo.dk_p.Add(new Tuple<int, int, double>(item.a, item.b, value));
                double.TryParse(cols[col++], out value);
                superStInfo.edQu_p.Add(new Tuple<int, int, double>(item.a, item.b, value));
                double.TryParse(cols[col++], out value);
                superStInfo.qr_p.Add(new Tuple<int, int, double>(item.a, item.b, value));
                double.TryParse(cols[col++], out value);
                superStInfo.sJudge_p.Add(new Tuple<int, int, double>(item.a, item.b, value));
                // When combo index 1 is selected, story 1 rows are still stored but do not count
                // toward the minimum.
                if (cb_MixedRCorS.SelectedIndex != 1 || item.a != 1)
                {
                    if (result > value)
                    {
                        result = value;
                    }
                    // A negative value counts as 0; for example, judges 1.2 and -0.3 give 0. If
                    // every row is excluded, the minimum stays at 100.
                    if (result < 0.0)
                    {
                        result = 0.0;
                    }
                }
            }
            superStInfo.sJudge_min = result;
            return result;
        }

        private void Set_Conclusion(bool IsSnowRegion)
        {
            var judgeInfo = IsSnowRegion ? report_.judgeInfo_heavySnow : report_.judgeInfo_;
            var superStInfo = IsSnowRegion ? report_.superStJudge_heavySnow : report_.superStJudge_;
            judgeInfo.OwnerName = tbx_ClientName.Text;
            judgeInfo.judgePoint_min = superStInfo.sJudge_min;
            judgeInfo.geoMessage = tb_GeoStateMemo.Text;
            judgeInfo.groundMessage = tb_GroundStateMemo.Text;
            judgeInfo.foundMessage = tb_BaseStateMemo.Text;
            judgeInfo.otherMessage = tb_OtherMemo.Text;
            // Integer division maps indices 0–1 to 0 and 2–3 to 1; no selection (-1) also gives 0.
            judgeInfo.groundMark = cb_GroundState.SelectedIndex / 2;
            judgeInfo.geoMark = cb_GeoState.SelectedIndex;
            judgeInfo.foundMark = cb_BaseState.SelectedIndex;
        }
    }
}
