/*
 * Lays out the report section on the eccentricity-based reduction factor as drawable items. It
 * appends headings, a description line and two tables to the caller's hangar list. It also adds
 * table-of-contents entries to contents, except in the heavy-snow variant. The first table lists,
 * per floor from the top storey down, each element's start and end points, centroid, area, first
 * moments and unit weight. The second table lists each floor's totals and centre of gravity. Both
 * tables read the eccentricity data of wm_, picked by IsHeavySnow, and bp_y carries the running
 * vertical position in and out, so items placed later by the caller start below the second table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        /// <summary>
        /// bp_y is read as the top of the section and left at the bottom line of the second table.
        /// secNo numbers the headings and contents entries. IsGeneral only picks the heading
        /// wording. IsHeavySnow switches both the data source and the heading style.
        /// </summary>
        private void CalcWeightCenter(ref float bp_y, List<WriteGroup> hangar, int secNo = 6, bool IsGeneral = true,bool IsHeavySnow = false)
        {
            // Both titles say "calculation of the reduction factor"; the second also names the
            // floor specification. This choice does not change any of the data that is read.
            string sec = IsGeneral ? "偏心率による低減係数の算定" : "偏心率と床仕様による低減係数の算定";

            // The heavy-snow variant has no top-level numbered heading and no rank-0 contents
            // entry. It is presumably printed after the general variant of the same section.
            if (!IsHeavySnow)
            {
                hangar.Add(new WriteLineText()
                {
                    text = $"{secNo}. {sec}",
                    IsContentsText = true,
                    stringPoint = StringPoint.CenterLeft,
                    font = new Tuple<string, float>("ＭＳ ゴシック", 12),
                    IsOuttoEnd = false,
                    pos = new PointF(0, bp_y + Mm(3))
                });
                // Rank 0 is the section level. The same formatted text as the heading is stored so
                // the contents page matches the body.
                contents.Add(new Contents() { Rank = 0, SectionNo = secNo, Text = $"{secNo}. {sec}" });
            }

            // The heavy-snow subheading is unnumbered and is not flagged as contents text, so it
            // stays out of the table of contents.
            string sec1 = !IsHeavySnow ? $"{secNo}.1 重心の算定" : $"重心の算定(多雪)" ;
            hangar.Add(new WriteLineText()
            {
                text = sec1,
                IsContentsText = !IsHeavySnow,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(10))
            });
            if (!IsHeavySnow)
            {
                // SectionNo packs section and subsection into one integer. For example, secNo 6
                // gives 61 for subsection 6.1.
                contents.Add(new Contents() { Rank = 1, SectionNo = secNo * 10 + 1, Text = $"{secNo}.1 重心の算定" });
            }

            // This line only states the area method; the areas themselves come precomputed in the
            // eccentricity data.
            hangar.Add(new WriteLineText()
            {
                text = "面積の算定：外周ポリゴンの各辺と原点(0,0)による三角形分割より求める。",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(Mm(4), bp_y + Mm(16))
            });

            // wtable is the per-element table and wtable2 the per-floor summary. They are filled
            // in that order, and each is added to hangar once its layout is complete.
            WriteTable wtable = new WriteTable();
            WriteTable wtable2;

            float x = 0f;
            float y = 0f;//開始位置
            float lineSpace = 6f;//6mm間隔

            //列線
            List<float> colPos = new List<float>();
            // Column edges start at x = 2. Two narrow columns hold the floor and the element No.;
            // the value columns follow them.
            x = 2;
            colPos.Add(x);
            x += Mm(8);
            colPos.Add(x);
            x += Mm(8);
            colPos.Add(x);
            // The six coordinate columns (SX, SY, EX, EY, Xi, Yi) share equally the width from the
            // current x up to 55% of DrawAria.Width.
            float xWidth = (2 + DrawAria.Width * 0.55f - x) / 6;
            foreach (int i in Enumerable.Range(0, 6))
            {
                x += xWidth;
                colPos.Add(x);
            }
            // The area, the two first moments and the unit weight then share equally what remains
            // up to the right edge, 2 + DrawAria.Width.
            xWidth = (2 + DrawAria.Width - x) / 4;
            foreach (int i in Enumerable.Range(0, 4))
            {
                x += xWidth;
                colPos.Add(x);
            }
            colPos.Add(2 + DrawAria.Width);
            wtable.ColLinePos = colPos;

            //水平線
            List<float> linePos = new List<float>();
            // Each line is stored as (horizontal?, index of the row or column line it lies on,
            // start index, end index). The last two are positions on the crossing axis, so values
            // other than 0 and the last index give partial lines.
            List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
            int id = 0;
            float end = wtable.ColLinePos.Last();
            // Header rows 0–2: linePos[0] is the top border, linePos[1] splits the two-level
            // headers, and linePos[2] closes the header. Data rows begin at index 2.
            y = bp_y + Mm(25);
            linePos.Add(y);
            lines.Add(new Tuple<bool, int, int, int>(true, id++, 0, colPos.Count - 1));

            y += Mm(lineSpace);
            linePos.Add(y);
            // The middle header line is drawn only across columns 2–8 and 9 onward. It leaves a
            // gap over the floor/No. cells and the area column, whose labels span both header
            // rows.
            lines.Add(new Tuple<bool, int, int, int>(true, id, 2, 8));
            lines.Add(new Tuple<bool, int, int, int>(true, id++, 9, colPos.Count - 2));

            y += Mm(lineSpace);
            linePos.Add(y);
            lines.Add(new Tuple<bool, int, int, int>(true, id++, 0, colPos.Count - 1));

            // e is the heavy-snow or the general eccentricity result. The same choice is repeated
            // further down for the summary table.
            var e = IsHeavySnow ? wm_.eccentricity_heavySnow : wm_.eccentricity;
            // In a mixed structure the storey-1 entries are dropped. Storey 1 then gets a single
            // blank row in the element table and no row in the summary table.
            var pwcList = wm_.IsMixedStructure
                         ? e.preWeightCenters.Where(d => d.Story > 1).ToList()
                         : e.preWeightCenters;

            // Floors are laid out top storey first. Each storey gets one row per element across
            // all its entries, or one blank row when it has none.
            foreach (int i in Enumerable.Range(1, Story).Reverse())
            {
                var cnt = pwcList.Where(d => d.Story == i).Sum(d => d.Data.Count);

                // A blank storey still needs a full-width closing line so the row count stays in
                // step with the id walks used below.
                if (cnt == 0)
                {
                    y += Mm(lineSpace);
                    linePos.Add(y);
                    lines.Add(new Tuple<bool, int, int, int>(true, id++, 0, colPos.Count - 1));
                    continue;
                }
                foreach (int item in Enumerable.Range(1, cnt))
                {
                    // For example, a storey with cnt = 3 gets third items 1, 1, 0. Its inner lines
                    // start at column 1, leaving the storey number cell undivided, and only its
                    // last line spans the full width.
                    int IsHalfUnder = (item != cnt) ? 1 : 0;//階最下部線以外はハーフ線にする

                    y += Mm(lineSpace);
                    linePos.Add(y);
                    lines.Add(new Tuple<bool, int, int, int>(true, id++, IsHalfUnder, colPos.Count - 1));
                }
            }
            wtable.RowLinePos = linePos;
            wtable.Lines = lines;
            // id is now the index of the bottom border, so every vertical line is drawn down to
            // the table's last row line.
            id = wtable.RowLinePos.Count - 1;

            //垂直線
            foreach (int i in Enumerable.Range(0, colPos.Count))
            {
                var _hline = 0;//フルライン
                switch (i)
                {
                    case 3:
                    case 5:
                    case 7:
                    case 10:
                        _hline = 1;//ハーフライン
                        break;
                }

                wtable.Lines.Add(new Tuple<bool, int, int, int>(false, i, _hline, id));
            }

            // Each entry is (text, font class, x, y), centred on the cell. Font class 0 is the
            // Japanese heading font, 1 is Times New Roman for symbols, and 2 is a small 6 pt
            // superscript.
            List<Tuple<string, int, float, float>> textHangar = new List<Tuple<string, int, float, float>>();
            x = (colPos[0] + colPos[1]) / 2;
            y = (linePos[0] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("階", 0, x, y));

            x = (colPos[1] + colPos[2]) / 2;
            y = (linePos[0] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("No.", 1, x, y));

            x = (colPos[2] + colPos[4]) / 2;
            y = (linePos[0] + linePos[1]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("始 点", 0, x, y));

            x = (colPos[2] + colPos[3]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("SX[m]", 1, x, y));

            x = (colPos[3] + colPos[4]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("SY[m]", 1, x, y));

            x = (colPos[4] + colPos[6]) / 2;
            y = (linePos[0] + linePos[1]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("終 点", 0, x, y));

            x = (colPos[4] + colPos[5]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("EX[m]", 1, x, y));

            x = (colPos[5] + colPos[6]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("EY[m]", 1, x, y));

            x = (colPos[6] + colPos[8]) / 2;
            y = (linePos[0] + linePos[1]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("要素の重心", 0, x, y));

            x = (colPos[6] + colPos[7]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("Xi[m]", 1, x, y));

            x = (colPos[7] + colPos[8]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("Yi[m]", 1, x, y));

            x = (colPos[8] + colPos[9]) / 2;
            y = (linePos[0] + linePos[1]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("要素面積", 0, x, y));

            x = (colPos[8] + colPos[9]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            // The blank inside "m " is filled by the class-2 "2" placed just after it and slightly
            // above the cell centre. The moment and unit weight units are handled the same way
            // with "3" and "2".
            textHangar.Add(new Tuple<string, int, float, float>("Ai[m ]", 1, x, y));

            x = (colPos[8] + colPos[9]) / 2 + 14;
            y = linePos[1] + 9;//2
            textHangar.Add(new Tuple<string, int, float, float>("2", 2, x, y));

            x = (colPos[9] + colPos[11]) / 2;
            y = (linePos[0] + linePos[1]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("1次モーメント", 0, x, y));

            x = (colPos[9] + colPos[10]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("AiXi[m ]", 1, x, y));

            x = (colPos[9] + colPos[10]) / 2 + 20;
            y = linePos[1] + 9;//3
            textHangar.Add(new Tuple<string, int, float, float>("3", 2, x, y));

            x = (colPos[10] + colPos[11]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("AiYi[m ]", 1, x, y));

            x = (colPos[10] + colPos[11]) / 2 + 20;
            y = linePos[1] + 9;//3
            textHangar.Add(new Tuple<string, int, float, float>("3", 2, x, y));

            x = (colPos[11] + colPos[12]) / 2;
            y = (linePos[0] + linePos[1]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("単位重量", 0, x, y));

            x = (colPos[11] + colPos[12]) / 2;
            y = (linePos[1] + linePos[2]) / 2;
            textHangar.Add(new Tuple<string, int, float, float>("W[kN/m ]", 1, x, y));

            x = (colPos[11] + colPos[12]) / 2 + 22;
            y = linePos[1] + 9;//2
            textHangar.Add(new Tuple<string, int, float, float>("2", 2, x, y));

            //インフォを描く
            foreach (var item in textHangar)
            {
                // An unexpected class value leaves font null; only 0, 1 and 2 are used in the
                // lists built here.
                Tuple<string, float> font = null;
                switch (item.Item2)
                {
                    case 0:
                        font = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
                        break;
                    case 1:
                        font = new Tuple<string, float>("Times New Roman", 10.5f);
                        break;
                    case 2:
                        font = new Tuple<string, float>("Times New Roman", 6f);
                        break;
                }
                wtable.text.Add(new WriteLineText()
                {
                    text = item.Item1,
                    stringPoint = StringPoint.CenterCenter,
                    font = font,
                    IsOuttoEnd = false,
                    pos = new PointF(item.Item3, item.Item4)
                });
                id++;
            }

            // Storey labels are shifted 2 units left of the cell centre. Each label is centred
            // vertically over all of its storey's rows: for cnt = 2 starting at id = 2, it sits
            // midway between linePos[2] and linePos[4].
            x = (colPos[0] + colPos[1]) / 2 - 2;
            id = 2;
            foreach (int item in Enumerable.Range(1, Story).Reverse())
            {
                var cnt = pwcList.Where(d => d.Story == item).Sum(d => d.Data.Count);
                if (cnt > 0)
                {
                    wtable.text.Add(new WriteLineText()
                    {
                        text = item.ToString(),
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("Times New Roman", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(x, (linePos[id] + linePos[id + cnt]) / 2)
                    });
                }

                // Math.Max(cnt, 1) mirrors the row-building loop, where an empty storey still took
                // one row. Without it, every later label would shift up by one row.
                id += Math.Max(cnt, 1);
            }

            // This second walk fills the element rows, again starting at data row index 2 and
            // visiting storeys in the same top-down order.
            id = 2;
            foreach (int item in Enumerable.Range(1, Story).Reverse())
            {
                var pwc = pwcList.FirstOrDefault(d => d.Story == item);
                if (pwc != null)
                {
                    foreach (var data in pwc.Data)
                    {
                        // Each data item takes one row, centred between its own top and bottom
                        // lines.
                        y = (linePos[id] + linePos[id + 1]) / 2;

                        foreach (int i in Enumerable.Range(1, 11))
                        {
                            x = (colPos[i] + colPos[i + 1]) / 2 - 2;

                            // Column 1 shows the element number Item1. Columns 2–11 show
                            // Item2[0..9] to two decimals, in header order SX, SY, EX, EY, Xi, Yi,
                            // Ai, AiXi, AiYi, W.
                            var text = i == 1 ? data.Item1.ToString() : data.Item2[i - 2].ToString("f2");

                            wtable.text.Add(new WriteLineText()
                            {
                                text = text,
                                stringPoint = StringPoint.CenterCenter,
                                font = new Tuple<string, float>("Times New Roman", 9.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(x, y)
                            });
                        }

                        id++;
                    }
                }
                // This keeps id aligned with the single blank row reserved for a storey with no
                // elements. That row also serves storey 1 in a mixed structure, since it was
                // filtered from pwcList.
                if (pwc == null || pwc.Data.Count == 0)
                {
                    id++;
                }
            }

            // bp_y moves to the bottom border of the element table before the summary table is
            // positioned.
            bp_y = linePos.Last();
            
            hangar.Add(wtable);
            // The summary table reuses x, y, xWidth, lineSpace, id and textHangar from the first
            // table, so each is reset before use.
            wtable2 = new WriteTable();
            {
                x = 0f;
                y = 0f;//開始位置
                // The summary table starts right at the spaced-down bp_y (Mm(0) offset). All of
                // the gap between the two tables therefore comes from this call.
                AddVerticalSpacing(ref bp_y, 7);
                lineSpace = 6f;//6mm間隔

                //列線
                List<float> colPos2 = new List<float>();
                x = 2;
                colPos2.Add(x);
                x += Mm(8);
                colPos2.Add(x);
                // After the floor column, five equal columns span to the right edge: total weight,
                // the two first-moment sums, Gx and Gy.
                xWidth = (2 + DrawAria.Width - x) / 5;
                foreach (int i in Enumerable.Range(0, 4))
                {
                    x += xWidth;
                    colPos2.Add(x);
                }
                colPos2.Add(2 + DrawAria.Width);
                wtable2.ColLinePos = colPos2;

                //水平線
                List<float> linePos2 = new List<float>();
                List<Tuple<bool, int, int, int>> lines2 = new List<Tuple<bool, int, int, int>>();
                id = 0;
                end = wtable2.ColLinePos.Last();
                y = bp_y + Mm(0);
                linePos2.Add(y);
                lines2.Add(new Tuple<bool, int, int, int>(true, id++, 0, colPos2.Count - 1));

                y += Mm(lineSpace);
                linePos2.Add(y);
                lines2.Add(new Tuple<bool, int, int, int>(true, id++, 4, colPos2.Count - 1));

                y += Mm(lineSpace);
                linePos2.Add(y);
                lines2.Add(new Tuple<bool, int, int, int>(true, id++, 0, colPos2.Count - 1));

                // The summary table has one row per storey, top down, and in a mixed structure
                // storey 1 gets no row at all. These rows must match the id walks below.
                foreach (int i in Enumerable.Range(1, Story).Reverse())
                {
                    if (wm_.IsMixedStructure && i == 1) continue;

                    y += Mm(lineSpace);
                    linePos2.Add(y);
                    lines2.Add(new Tuple<bool, int, int, int>(true, id++, 0, colPos2.Count - 1));
                }
                wtable2.RowLinePos = linePos2;
                wtable2.Lines = lines2;
                id = wtable2.RowLinePos.Count - 1;

                //垂直線
                foreach (int i in Enumerable.Range(0, colPos2.Count))
                {
                    int hline = i == 5 ? 1 : 0;
                    wtable2.Lines.Add(new Tuple<bool, int, int, int>(false, i, hline, id));
                }

                // The weight and moment sum labels use the symbol font because they are formulas.
                // They span both header rows since they have no sub-header.
                textHangar = new List<Tuple<string, int, float, float>>();
                x = (colPos2[0] + colPos2[1]) / 2 - 0;
                y = (linePos2[0] + linePos2[2]) / 2;
                textHangar.Add(new Tuple<string, int, float, float>("階", 0, x, y));

                x = (colPos2[1] + colPos2[2]) / 2;
                y = (linePos2[0] + linePos2[1]) / 2;
                textHangar.Add(new Tuple<string, int, float, float>("総重量", 0, x, y));

                x = (colPos2[1] + colPos2[2]) / 2;
                y = (linePos2[1] + linePos2[2]) / 2;
                textHangar.Add(new Tuple<string, int, float, float>("ΣΣWAi [kN]", 1, x, y));

                x = (colPos2[2] + colPos2[3]) / 2;
                y = (linePos2[0] + linePos2[2]) / 2;
                textHangar.Add(new Tuple<string, int, float, float>("ΣΣWAiXi", 1, x, y));

                x = (colPos2[3] + colPos2[4]) / 2;
                y = (linePos2[0] + linePos2[2]) / 2;
                textHangar.Add(new Tuple<string, int, float, float>("ΣΣWAiYi", 1, x, y));

                x = (colPos2[4] + colPos2[6]) / 2;
                y = (linePos2[0] + linePos2[1]) / 2;
                textHangar.Add(new Tuple<string, int, float, float>("重心", 0, x, y));

                x = (colPos2[4] + colPos2[5]) / 2;
                y = (linePos2[1] + linePos2[2]) / 2;
                textHangar.Add(new Tuple<string, int, float, float>("Gx [m]", 1, x, y));

                x = (colPos2[5] + colPos2[6]) / 2;
                y = (linePos2[1] + linePos2[2]) / 2;
                textHangar.Add(new Tuple<string, int, float, float>("Gy [m]", 1, x, y));

                //インフォを描く
                foreach (var item in textHangar)
                {
                    Tuple<string, float> font = null;
                    switch (item.Item2)
                    {
                        case 0:
                            font = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
                            break;
                        case 1:
                            font = new Tuple<string, float>("Times New Roman", 10.5f);
                            break;
                        case 2:
                            font = new Tuple<string, float>("Times New Roman", 6f);
                            break;
                    }
                    wtable2.text.Add(new WriteLineText()
                    {
                        text = item.Item1,
                        stringPoint = StringPoint.CenterCenter,
                        font = font,
                        IsOuttoEnd = false,
                        pos = new PointF(item.Item3, item.Item4)
                    });
                    id++;
                }

                // Storey labels step one row at a time, and id only advances for storeys that were
                // given a row.
                x = (colPos2[0] + colPos2[1]) / 2 - 2;
                id = 2;
                foreach (int item in Enumerable.Range(1, Story).Reverse())
                {
                    if (!wm_.IsMixedStructure || item != 1)
                    {
                        wtable2.text.Add(new WriteLineText()
                        {
                            text = item.ToString(),
                            stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("Times New Roman", 10.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(x, (linePos2[id] + linePos2[id + 1]) / 2)
                        });
                        id += 1;
                    }


                }

                // This walk reads the unfiltered preWeightCenters, but it skips storey 1 in a
                // mixed structure by the same rule as the row layout.
                id = 2;
                foreach (int item in Enumerable.Range(1, Story).Reverse())
                {
                    if (!wm_.IsMixedStructure || item != 1)
                    {
                        var pwc = IsHeavySnow ? wm_.eccentricity_heavySnow.preWeightCenters.FirstOrDefault(d => d.Story == item) :
                                                wm_.eccentricity.preWeightCenters.FirstOrDefault(d => d.Story == item);
                        // A floor with no preWeightCenters entry keeps its row empty, and id still
                        // advances past it.
                        if (pwc != null)
                        {
                            // wci is looked up by storey number in WeightCenterInfo of the same
                            // variant, and its Item2 supplies the five summary values.
                            var wci = !IsHeavySnow ? wm_.eccentricity.WeightCenterInfo.FirstOrDefault(d => d.Item1 == item) :
                                                        wm_.eccentricity_heavySnow.WeightCenterInfo.FirstOrDefault(d => d.Item1 == item);

                            y = (linePos2[id] + linePos2[id + 1]) / 2;

                            foreach (int i in Enumerable.Range(1, 5))
                            {
                                x = (colPos2[i] + colPos2[i + 1]) / 2 - 2;

                                var text = wci.Item2[i - 1].ToString("f2");
                                // The switch reorders Item2 to match the headers. Column 1 (ΣΣWAi)
                                // takes Item2[2], columns 2 and 3 take Item2[0] and Item2[1], and
                                // Gx and Gy take Item2[3] and Item2[4].
                                switch (i)
                                {
                                    case 1:
                                        text = wci.Item2[2].ToString("f2");
                                        break;
                                    case 2:
                                        text = wci.Item2[0].ToString("f2");
                                        break;
                                    case 3:
                                        text = wci.Item2[1].ToString("f2");
                                        break;
                                    case 4:
                                        text = wci.Item2[3].ToString("f2");
                                        break;
                                    case 5:
                                        text = wci.Item2[4].ToString("f2");
                                        break;
                                }

                                wtable2.text.Add(new WriteLineText()
                                {
                                    text = text,
                                    stringPoint = StringPoint.CenterCenter,
                                    font = new Tuple<string, float>("Times New Roman", 9.5f),
                                    IsOuttoEnd = false,
                                    pos = new PointF(x, y)
                                });
                            }
                        }
                        id++;
                    }
                }

                // bp_y ends at the summary table's bottom border, giving the caller the position
                // to continue from.
                bp_y = linePos2.Last();
                hangar.Add(wtable2);
            }

        }
    }
}
