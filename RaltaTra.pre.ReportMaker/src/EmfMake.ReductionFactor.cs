/*
 * Draws the report section that tabulates, for each story, direction and area, the required
 * strength Qr, the strength of walls without openings Qw, their ratio Qw/Qr and the reduction
 * factor eKfl, either for the normal case or for heavy snow. ReductionFactor appends a heading and
 * the FloorSpec text to the hangar list, then builds a WriteTable in stages: column and row line
 * positions first, then ruled lines, header labels and cell texts, and finally it appends the
 * table. Each story takes four rows, stories run from the top down, and story 1 is left out for
 * mixed structures. Every loop repeats that order and skip, which keeps cell text in the rows its
 * lines were drawn for. The ref bp_y comes in as the top of the section and goes out as the
 * table's bottom edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        /// <summary>
        /// 低減係数
        /// </summary>
        private void ReductionFactor(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {
            // The heavy-snow heading has no section number, and only the normal heading is flagged
            // as contents text.
            var str = IsHeavySnow ? "耐力要素の配置等による低減係数(多雪)" : "6. 耐力要素の配置等による低減係数";

            hangar.Add(
                new WriteLineText
                {
                    text = str,
                    IsContentsText = !IsHeavySnow,
                    stringPoint = StringPoint.CenterLeft,
                    font = new Tuple<string, float>("ＭＳ ゴシック", 12),
                    IsOuttoEnd = false,
                    pos = new PointF(0, bp_y + Mm(3))
                });
            if (!IsHeavySnow)
            {
                // Only the normal variant is registered as section 6 in the table of contents, so
                // calling both variants still yields one contents entry.
                contents.Add(new Contents
                {
                    Rank = 0,
                    SectionNo = 6,
                    Text = "6. 耐力要素の配置等による低減係数"
                });
            }

            // The spec text comes from wallReducInfo_ in both variants and is right-aligned at the
            // drawing area's right edge.
            hangar.Add(
                new WriteLineText
                {
                    text = wm_.wallReducInfo_.FloorSpec,
                    stringPoint = StringPoint.CenterRight,
                    font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(2 + DrawAria.Width, bp_y + Mm(8.5))
                });


            WriteTable lTable = new WriteTable();

            float lX = 0, lY = 0;
            float rowH = 6;

            List<float> ColOffSetX = new List<float>();

            // Eight column line positions give seven columns: story, direction, area, Qr, Qw,
            // Qw/Qr and eKfl, the last one taking whatever width remains up to the right edge.
            lX = 2;
            ColOffSetX.Add(lX);
            lX += Mm(7);
            ColOffSetX.Add(lX);
            lX += Mm(11);
            ColOffSetX.Add(lX);
            lX += Mm(11);
            ColOffSetX.Add(lX);
            lX += Mm(28);
            ColOffSetX.Add(lX);
            lX += Mm(28);
            ColOffSetX.Add(lX);
            lX += Mm(28);
            ColOffSetX.Add(lX);
            ColOffSetX.Add(2 + DrawAria.Width);
            lTable.ColLinePos = ColOffSetX;

            List<float> RowOffSetY = new List<float>();
            // Each line tuple holds a horizontal flag, the index of the row or column line, and
            // the first and last index of the crossing lines it spans.
            List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
            int lk = 0;

            var lW = ColOffSetX.Last();

            // The table starts below the heading and the spec text; RowOffSetY indices 0 to 2
            // bound the two header rows.
            lY = bp_y + Mm(11);
            RowOffSetY.Add(lY);
            lines.Add(new Tuple<bool, int, int, int>(true, lk++, 0, ColOffSetX.Count() - 1));

            lY += Mm(rowH);
            RowOffSetY.Add(lY);
            // Index 1 gets a position but no rule, so each two-line header reads as a single cell
            // across both header rows.
            lk++;

            lY += Mm(rowH);
            RowOffSetY.Add(lY);
            lines.Add(new Tuple<bool, int, int, int>(true, lk++, 0, ColOffSetX.Count() - 1));

            // Each story adds four rows: X area a, X area b, Y area イ, Y area ロ. Stories are
            // listed from the highest down.
            foreach (var d in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && d == 1) continue;

                foreach (var nn in Enumerable.Range(0, 4))
                    {
                        lY += Mm(rowH);
                        RowOffSetY.Add(lY);
                        var d1 = 2;
                        var d2 = ColOffSetX.Count - 1;
                        // The rule under each row spans only part of the table. After rows 0 and 2
                        // it runs from the area column to the Qw/Qr column, leaving eKfl merged
                        // across the direction. After row 1 it starts at the direction column, and
                        // after row 3 it crosses the full width and closes the story.
                        if (nn == 1) d1 = 1;
                        if (nn == 3) d1 = 0;
                        if (nn % 2 == 0) d2--;

                        lines.Add(new Tuple<bool, int, int, int>(true, lk++, d1, d2));
                    }
            }
            lTable.RowLinePos = RowOffSetY;

            lTable.Lines = lines;

            // Vertical rules run from the top line to the last row line. For example, with two
            // stories and no mixed structure there are 11 row lines, so lk is 10.
            lk = lTable.RowLinePos.Count - 1;
            foreach (var nn in Enumerable.Range(0, ColOffSetX.Count()))
            { lTable.Lines.Add(new Tuple<bool, int, int, int>(false, nn, 0,  lk)); }

            // A label tuple holds the text, a font kind, and the centre x and y.
            List<Tuple<string, int, float, float>> labels = new List<Tuple<string, int, float, float>>();

            lX = (ColOffSetX[0] + ColOffSetX[1]) / 2 - 2;
            lY = (RowOffSetY[0] + RowOffSetY[2]) / 2;
            labels.Add(new Tuple<string, int, float, float>("階", 0, lX, lY));

            lX = (ColOffSetX[1] + ColOffSetX[2]) / 2 - 2;
            lY = (RowOffSetY[0] + RowOffSetY[2]) / 2;
            labels.Add(new Tuple<string, int, float, float>("方向", 0, lX, lY));

            lX = (ColOffSetX[2] + ColOffSetX[3]) / 2 - 2;
            lY = (RowOffSetY[0] + RowOffSetY[2]) / 2;
            labels.Add(new Tuple<string, int, float, float>("領域", 0, lX, lY));

            lX = (ColOffSetX[3] + ColOffSetX[4]) / 2 - 2;
            lY = (RowOffSetY[0] + RowOffSetY[1]) / 2 + 4;
            labels.Add(new Tuple<string, int, float, float>("領域の必要耐力", 0, lX, lY));

            lX = (ColOffSetX[3] + ColOffSetX[4]) / 2 - 2;
            lY = (RowOffSetY[1] + RowOffSetY[2]) / 2 - 4;
            labels.Add(new Tuple<string, int, float, float>("Qr", 1, lX, lY));

            lX = (ColOffSetX[4] + ColOffSetX[5]) / 2 - 2;
            lY = (RowOffSetY[0] + RowOffSetY[1]) / 2 + 4;
            labels.Add(new Tuple<string, int, float, float>("領域の無開口壁", 0, lX, lY));

            lX = ColOffSetX[4] + Mm(11);
            lY = (RowOffSetY[1] + RowOffSetY[2]) / 2 - 4;
            labels.Add(new Tuple<string, int, float, float>("の耐力", 0, lX, lY));

            lX = ColOffSetX[4] + Mm(19);
            lY = (RowOffSetY[1] + RowOffSetY[2]) / 2 - 4;
            labels.Add(new Tuple<string, int, float, float>("Qw", 1, lX, lY));

            lX = (ColOffSetX[5] + ColOffSetX[6]) / 2 - 2;
            lY =( RowOffSetY[0] + RowOffSetY[1]) / 2+4;
            labels.Add(new Tuple<string, int, float, float>("充足率", 0, lX, lY));

            lX = (ColOffSetX[5] + ColOffSetX[6]) / 2 - 2;
            lY = (RowOffSetY[1] + RowOffSetY[2]) / 2 - 4;
            labels.Add(new Tuple<string, int, float, float>("Qw/Qr", 1, lX, lY));

            lX = (ColOffSetX[6] + ColOffSetX[7]) / 2 - 2;
            lY = (RowOffSetY[0] + RowOffSetY[1]) / 2 + 4;
            labels.Add(new Tuple<string, int, float, float>("耐力要素の配置等による", 0, lX, lY));

            lX = ColOffSetX[6] + Mm(17);
            lY = (RowOffSetY[1] + RowOffSetY[2]) / 2 - 4;
            labels.Add(new Tuple<string, int, float, float>("低減係数", 0, lX, lY));

            lX = ColOffSetX[6] + Mm(28);
            lY = (RowOffSetY[1] + RowOffSetY[2]) / 2 - 4;
            labels.Add(new Tuple<string, int, float, float>("eKfl", 1, lX, lY));

            foreach (var d in labels)
            {
                Tuple<string, float> f = null;
                // Font kind 0 is Mincho for Japanese text, kind 1 is Times New Roman for symbols,
                // and kind 2 is a 6-point Times New Roman.
                switch (d.Item2)
                {
                    case 0:
                        f = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
                        break;
                    case 1:
                        f = new Tuple<string, float>("Times New Roman", 10.5f);
                        break;
                    case 2:
                        f = new Tuple<string, float>("Times New Roman", 6f);
                        break;
                }

                lTable.text.Add(
                    new WriteLineText
                    {
                        text = d.Item1,
                        stringPoint = StringPoint.CenterCenter,
                        font = f,
                        IsOuttoEnd = false,
                        pos = new PointF(d.Item3, d.Item4)
                    });
                lk++;
            }

            //----表
            lX = (ColOffSetX[0] + ColOffSetX[1]) / 2 - 2;
            // Data rows start at row line index 2, just under the header.
            lk = 2;
            foreach (var d in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && d == 1) continue;

                // The story number is centred across its four rows, so it is placed between lines
                // lk and lk+4.
                lY = (RowOffSetY[lk] + RowOffSetY[lk + 4]) / 2 ;

                lTable.text.Add(
                    new WriteLineText
                    {
                        text = d.ToString(),
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("Times New Roman", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(lX, lY)
                    });
                lk += 4;

            }

            lX = (ColOffSetX[1] + ColOffSetX[2]) / 2 - 2;
            lk = 2;
            foreach (var d in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && d == 1) continue;

                foreach (var d1 in new string[] {"X", "Y"})
                {
                    lTable.text.Add(
                    new WriteLineText
                    {
                        text = d1,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("Times New Roman", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(lX, (RowOffSetY[lk] + RowOffSetY[lk + 2]) / 2)
                    });
                    lk += 2;
                }
            }

            lX = (ColOffSetX[2] + ColOffSetX[3]) / 2 - 2;
            lk = 2;
            foreach (var d in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && d == 1) continue;

                foreach (var d1 in new[] {"a", "b", "イ", "ロ" })
                {
                    lTable.text.Add(
                    new WriteLineText
                    {
                        text = d1,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(lX, (RowOffSetY[lk] + RowOffSetY[lk + 1]) / 2)
                    });
                    lk += 1;
                }
            }

            lk = 2;
            foreach (var d in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && d == 1) continue;

                // The heavy-snow variant reads its values from a separate result set. The column
                // layout is the same for both.
                var clc = !IsHeavySnow ? wm_.wallReducInfo_ : wm_.wallReducInfo_heavySnow;

                foreach (var d1 in Enumerable.Range(0, 2))
                    foreach (var area in Enumerable.Range(0, 2))
                    {
                        lY = (RowOffSetY[lk] + RowOffSetY[lk + 1]) / 2;

                        foreach (var d2 in Enumerable.Range(0, 4))
                        {
                            lX = (ColOffSetX[d2 + 3] + ColOffSetX[d2 + 4]) / 2 - 2;

                            string lStr = string.Empty;

                            // eKfl is written once per direction, during the area 0 pass, so the
                            // area 1 pass stops after the three per-area columns.
                            if (area == 1 && d2 == 3) break;

                            switch (d2)
                            {
                                case 0:
                                    // Values are looked up by story, direction (0 for X, 1 for Y)
                                    // and area, then formatted with two decimals; for example
                                    // 1.234 becomes "1.23".
                                    lStr = clc.qr_p.FirstOrDefault(dd => dd.Item1 == d && dd.Item2 == d1 && dd.Item3 == area).Item4.ToString("f2");
                                    break;
                                case 1:
                                    lStr = clc.qw_p.FirstOrDefault(dd => dd.Item1 == d && dd.Item2 == d1 && dd.Item3 == area).Item4.ToString("f2");

                                    break;
                                case 2:
                                    lStr = clc.qwqr_p.FirstOrDefault(dd => dd.Item1 == d && dd.Item2 == d1 && dd.Item3 == area).Item4.ToString("f2");
                                    break;
                                case 3:
                                    // eKfl is keyed by story and direction only, and its value is
                                    // in Item3 rather than Item4.
                                    lStr = clc.ekfl_p.FirstOrDefault(dd => dd.Item1 == d && dd.Item2 == d1).Item3.ToString("f2");
                                    // Placing eKfl on the line between the two area rows centres
                                    // it vertically in its merged cell.
                                    lY = RowOffSetY[lk + 1];
                                    break;
                            }
                            lTable.text.Add(
                                new WriteLineText
                                {
                                    text = lStr,
                                    stringPoint = StringPoint.CenterCenter,
                                    font = new Tuple<string, float>("Times New Roman", 10),
                                    IsOuttoEnd = false,
                                    pos = new PointF(lX, lY)
                                });
                        }
                        // lk advances one row per direction and area pair, four per story, which
                        // matches the rows laid out above.
                        lk++;
                    }
            }

            // The caller gets the table's bottom edge back through bp_y and can place the next
            // content from there.
            bp_y = RowOffSetY.Last();
            hangar.Add(lTable);
        }
    }
}
