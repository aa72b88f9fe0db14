/*
 * Lays out two report tables: one gives each wall's share in locating the stiffness centre, per
 * story and direction, and the other gives each story's eccentricity ratio. Both methods follow
 * the same steps. Each adds a heading, and a table-of-contents entry unless it draws the
 * heavy-snow variant. It then builds column x positions and row y positions downward from bp_y,
 * adds rule tuples and centred text to a WriteTable, and adds the table to hangar. Finally it
 * moves bp_y to the last row line so the next section starts below. Results come from wm_, either
 * the normal or the heavy-snow eccentricity set, chosen by the flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        /// <summary>
        /// Each included story gets an X block and then a Y block. A block has one row per wall and
        /// a total row, or a single "要素なし" row when the direction has no usable data. On entry bp_y
        /// is the top anchor; on return it holds the bottom row line. secNo only feeds the
        /// numbering: for example, 6 gives the heading "6.2" and SectionNo 62.
        /// </summary>
        private void CalcStiffnessCenter(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, bool IsGene, int secNo = 6)
        {
            string title = IsHeavySnow ? "剛心の算定(多雪)" : $"{secNo}.2 剛心の算定" ;
            hangar.Add(new WriteLineText()
            {
                text = title,
                IsContentsText = !IsHeavySnow,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(0 + 0, bp_y + Mm(10)),
            });
            // Only the normal case registers a contents entry, which matches IsContentsText being
            // false for the heavy-snow heading.
            if (!IsHeavySnow)
            {
                contents.Add(new Contents() { Rank = 1, SectionNo = secNo * 10 + 2, Text = $"{secNo}.2 剛心の算定" });
            }

            // The note sits between the heading at Mm(10) and the table top at Mm(18), so the
            // table position is the same whether or not the note is drawn.
            if (wm_.HasDiagonalWall)
            {
                hangar.Add(new WriteLineText()
                {
                    text = "斜め壁はその中点位置に長辺方向の長さ成分を耐力要素として見込む。",
                    stringPoint = StringPoint.CenterLeft,
                    font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(0 + Mm(4), bp_y + Mm(14.5)),
                });
            }

            var wt = new WriteTable();
            var x = 0f;
            var y = 0f;
            // Row height unit passed to Mm for every data row.
            var @const = 6f;
            var lstCol = new List<float>();
            {
                // Nine column lines give eight cells: story, direction, wall number, coordinate,
                // stiffness or strength, first moment, stiffness centre and second moment. The
                // last line is pinned to the drawing area's right edge, so the final column takes
                // whatever width remains.
                x = 2;
                lstCol.Add(x);
                x += Mm(8);
                lstCol.Add(x);
                x += Mm(10);
                lstCol.Add(x);
                x += Mm(15);
                lstCol.Add(x);
                x += Mm(20);
                lstCol.Add(x);
                x += Mm(25);
                lstCol.Add(x);
                x += Mm(32.37f);
                lstCol.Add(x);
                x += Mm(15);
                lstCol.Add(x);
                lstCol.Add(2 + DrawAria.Width);
                wt.ColLinePos = lstCol;
            }

            var ec = IsHeavySnow ? wm_.eccentricity_heavySnow : wm_.eccentricity;
            // In a mixed structure story 1 is dropped here, and every story loop below skips it
            // too, so all the walks step through the same sequence of blocks.
            var lstSCI = wm_.IsMixedStructure
                ? ec.stiffCenterInfos.Where(d => d.Story > 1).ToList()
                : ec.stiffCenterInfos.ToList();

            // A direction whose first summed value, the one printed in the total row's stiffness
            // column, is within 1e-6 of zero counts as having no elements. A missing or empty
            // Sig_Data returns false here, leaving the decision to the Data checks in validData.
            Func<StiffCenterInfo, bool> isZeroStiffness = info =>
            {
                if (info?.Sig_Data == null || info.Sig_Data.Length == 0)
                    return false;
                return Math.Abs(info.Sig_Data[0]) < 1e-6;
            };

            Func<StiffCenterInfo, bool> validData = info =>
            {
                return info != null
                    && !isZeroStiffness(info)
                    && info.Data != null
                    && info.Data.Count > 0;
            };

            // Gets two entries per included story, X at even indices and Y at odd ones, holding
            // the wall count or 0 when validData rejects the direction. Later passes rely on this
            // order to map blocks to rows.
            var lst_wallNum = new List<int>();
            foreach (var story in Enumerable.Range(1, Story))
            {
                if (wm_.IsMixedStructure && story == 1) continue;

                foreach (var d in new[] { "X", "Y" })
                {
                    // The first match is used, so any duplicate entries for a story and direction
                    // are ignored.
                    var info = lstSCI.FirstOrDefault(d_ => d_.Story == story && d_.Direct == d);
                    lst_wallNum.Add(validData(info) ? info.Data.Count : 0);
                }
            }

            var arr_wallnum = lst_wallNum.ToArray();

            // Gives the rows a block occupies: its walls plus the total row, or one placeholder
            // row. For example, 3 walls give 4 and 0 walls give 1.
            Func<int, int> calcWbalnum = n => n > 0 ? n + 1 : 1;
            var lst_rowPos = new List<float>();
            // A true entry holds a row-line index and a column span. False entries, added further
            // down, hold a column-line index and a row span.
            var lst_line = new List<Tuple<bool, int, int, int>>();

            var lpw = lstCol.Last();
            // The header row is 1.8 units tall, which leaves room for the two-line second-moment
            // heading.
            y = bp_y + Mm(18);
            lst_rowPos.Add(y);
            lst_line.Add(new Tuple<bool, int, int, int>(true, 0, 0, lstCol.Count - 1));
            y += Mm(@const * 1.8f);
            lst_rowPos.Add(y);
            lst_line.Add(new Tuple<bool, int, int, int>(true, 1, 0, lstCol.Count - 1));

            foreach (var nn_ in arr_wallnum.Select((n, i) => new { n, i }))
            {
                var colfrom = nn_.i % 2 == 1 ? 0 : 1;
                // An empty block is one row whose bottom line closes the block.
                if (nn_.n == 0)
                {
                    y += Mm(@const);
                    lst_rowPos.Add(y);
                    var rowno = lst_rowPos.Count - 1;
                    lst_line.Add(new Tuple<bool, int, int, int>(true, rowno, colfrom, lstCol.Count - 1));
                    continue;
                }
                // Wall rows get lines only across columns 2–6 and 7–8. The gap at 0–2 keeps the
                // story and direction cells merged. The gap at 6–7 keeps the stiffness-centre cell
                // merged down the walls and total row.
                foreach (var num in Enumerable.Range(0, nn_.n))
                {
                    y += Mm(@const);
                    lst_rowPos.Add(y);
                    var rowno = lst_rowPos.Count - 1;
                    lst_line.Add(new Tuple<bool, int, int, int>(true, rowno, 2, 6));
                    lst_line.Add(new Tuple<bool, int, int, int>(true, rowno, 7, 8));
                }
                // The total row follows the walls, and its bottom line closes the block.
                y += Mm(@const);
                lst_rowPos.Add(y);
                var rowno2 = lst_rowPos.Count - 1;
                lst_line.Add(new Tuple<bool, int, int, int>(true, rowno2, colfrom, lstCol.Count - 1));
            }

            wt.RowLinePos = lst_rowPos;
            wt.Lines = lst_line;

            var endrowNo = (wt.RowLinePos.Count) - 1;
            foreach (var endcolidx in new[] { 0, 1, 2, 4, 5, 6, 7, 8 })
            {
                wt.Lines.Add(new Tuple<bool, int, int, int>(false, endcolidx, 0, endrowNo));
            }

            var ranges = new List<Tuple<int, int>>();
            {
                var idx = 1;
                //最終行の行番号を求める
                for (var i = 0; i < arr_wallnum.Length; i++)
                {
                    var wc = arr_wallnum[i];

                    if (wc == 0)
                    {
                        var idxn = idx + 1;
                        ranges.Add(Tuple.Create(idx, idxn));
                        idx = idxn;
                        continue;
                    }

                    var idxe = idx + wc;
                    var idxne = idxe + 1;
                    ranges.Add(Tuple.Create(idxe, idxne));
                    idx = idxne;
                }

                ranges = ranges.OrderBy(g => g.Item1).ToList();
            }

            // Merges touching or overlapping pairs, so the example's (3,4) and (4,5) become (3,5)
            // and no empty segment is drawn between them.
            var Ranges2 = new List<Tuple<int, int>>();
            foreach (var currg in ranges)
            {
                if (Ranges2.Count == 0)
                {
                    Ranges2.Add(currg);
                    continue;
                }
                var prevg = Ranges2[Ranges2.Count - 1];
                if (currg.Item1 <= prevg.Item2)
                {
                    Ranges2[Ranges2.Count - 1] = Tuple.Create(prevg.Item1, Math.Max(prevg.Item2, currg.Item2));
                }
                else
                {
                    Ranges2.Add(currg);
                }
            }

            var prevTop = 0;
            foreach (var g in Ranges2)
            {
                var top = g.Item1;
                if (top > prevTop)
                {
                    wt.Lines.Add(new Tuple<bool, int, int, int>(false, 3, prevTop, top));
                }
                prevTop = g.Item2;
            }
            if (endrowNo > prevTop)
            {
                wt.Lines.Add(new Tuple<bool, int, int, int>(false, 3, prevTop, endrowNo));
            }

            // Each entry holds text, font kind, x and y. Here x is the cell centre shifted left by
            // 2, and y is the middle of the header row.
            var lst = new List<Tuple<string, int, float, float>>();
            //文字
            {
                x = (lstCol[0] + lstCol[1]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("階", 0, x, y));
                x = (lstCol[1] + lstCol[2]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("方向", 0, x, y));
                x = (lstCol[2] + lstCol[3]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("壁番号", 0, x, y));
                x = (lstCol[3] + lstCol[4]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("座標[m]", 0, x, y));
                x = (lstCol[4] + lstCol[5]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                // IsGene changes only this heading; the values below are printed the same way
                // either way.
                lst.Add(new Tuple<string, int, float, float>(IsGene ? "耐力[kN]" : "剛性[kN/rad.]", 0, x, y));
                x = (lstCol[5] + lstCol[6]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("1次モーメント", 0, x, y));
                x = (lstCol[6] + lstCol[7]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("剛心[m]", 0, x, y));
                x = (lstCol[7] + lstCol[8]) / 2 - 2;
                // The second-moment heading is split into two lines, placed 8 above and 8 below
                // the header middle.
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2 - 8;
                lst.Add(new Tuple<string, int, float, float>("剛心回りの", 0, x, y));
                x = (lstCol[7] + lstCol[8]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2 + 8;
                lst.Add(new Tuple<string, int, float, float>("2次モーメント", 0, x, y));

            }
            foreach (var txtdata in lst)
            {
                Tuple<string, float> font = null;
                // Font kind 0 is Mincho, 1 is Times and 2 is small Times. Any other code leaves
                // font null.
                switch (txtdata.Item2)
                {
                    case 0:
                        font = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
                        break;
                    case 1:
                        font = new Tuple<string, float>("Times New Roman", 10.5f);
                        break;
                    case 2:
                        font = new Tuple<string, float>("Times New Roman", 6);
                        break;
                }
                wt.text.Add(new WriteLineText()
                {
                    text = txtdata.Item1,
                    stringPoint = StringPoint.CenterCenter,
                    font = font,
                    IsOuttoEnd = false,
                    pos = new PointF(txtdata.Item3, txtdata.Item4),
                });
            }

            // 階のデータ
            {
                x = (lstCol[0] + lstCol[1]) / 2 - 2;
                var strgnum = 1;
                var ii = 0;
                foreach (var story in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && story == 1)
                        continue;

                    var n1 = ii < arr_wallnum.Length ? arr_wallnum[ii] : 0;
                    var n2 = ii + 1 < arr_wallnum.Length ? arr_wallnum[ii + 1] : 0;
                    var nn1 = calcWbalnum(n1);
                    var nn2 = calcWbalnum(n2);
                    var n12 = nn1 + nn2;
                    // This bounds check keeps indices inside lst_rowPos. strgnum still advances
                    // when a label is skipped, so later stories stay aligned.
                    if (strgnum + n12 < lst_rowPos.Count)
                    {
                        var p1y = lst_rowPos[strgnum];
                        var p2y = lst_rowPos[strgnum + n12];
                        wt.text.Add(new WriteLineText()
                        {
                            text = story.ToString(),
                            stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("Times New Roman", 10.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(x, (p1y + p2y) / 2),
                        });
                    }
                    strgnum += n12;
                    ii += 2;
                }
            }

            // This walk matches the story labels, but steps one block at a time so each X or Y
            // label is centred on its own block.
            x = (lstCol[1] + lstCol[2]) / 2 - 2;
            {
                var strgnum = 1;
                var ii = 0;
                foreach (var story in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && story == 1)
                        continue;

                    foreach (var dd in new[] { 0, 1 })
                    {
                        var n1 = ii < arr_wallnum.Length ? arr_wallnum[ii] : 0;
                        var nn1 = calcWbalnum(n1);
                        if (strgnum + nn1 < lst_rowPos.Count)
                        {
                            var p1y = lst_rowPos[strgnum];
                            var p2y = lst_rowPos[strgnum + nn1];
                            wt.text.Add(new WriteLineText()
                            {
                                text = dd == 0 ? "X" : "Y",
                                stringPoint = StringPoint.CenterCenter,
                                font = new Tuple<string, float>("Times New Roman", 10.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(x, (p1y + p2y) / 2),
                            });
                        }
                        strgnum += nn1;
                        ii++;
                    }
                }
            }

            var no = 1;
            var nn = 0;
            foreach (var story in Enumerable.Range(1, Story))
            {
                if (wm_.IsMixedStructure && story == 1)
                    continue;

                foreach (var dd in new[] { 0, 1 })
                {
                    var n1 = nn < arr_wallnum.Length ? arr_wallnum[nn] : 0;
                    // An empty block has no total row, so it is only stepped over; its placeholder
                    // text comes in the wall-row pass.
                    if (n1 == 0)
                    {
                        no++;
                        nn++;
                        continue;
                    }

                    no += n1;
                    if (no + 1 < lst_rowPos.Count)
                    {
                        y = (lst_rowPos[no] + lst_rowPos[no + 1]) / 2;
                    }
                    else
                    {
                        // This fallback is only reached when no row line lies below the total row.
                        y = no < lst_rowPos.Count ? lst_rowPos[no] : lst_rowPos[lst_rowPos.Count - 1];
                    }
                    var data = lstSCI.FirstOrDefault(d => d.Story == story && d.Direct == (dd == 0 ? "X" : "Y"));
                    // Fills four cells: the label across columns 2–4, then Sig_Data[0], [1] and
                    // [2] in the stiffness, first-moment and second-moment columns. A cell stays
                    // empty when Sig_Data is missing or too short.
                    foreach (var n in Enumerable.Range(0, 4))
                    {
                        switch (n)
                        {
                            case 0:
                                x = (lstCol[2] + lstCol[4]) / 2 - 2;
                                break;
                            case 1:
                            case 2:
                                x = (lstCol[n + 3] + lstCol[n + 4]) / 2 - 2;
                                break;
                            case 3:
                                x = (lstCol[7] + lstCol[8]) / 2 - 2;
                                break;
                        }
                        var stxt = string.Empty;
                        if (n == 0)
                        {
                            stxt = "合 計";
                        }
                        else if (data != null && data.Sig_Data != null && data.Sig_Data.Length > n - 1)
                        {
                            stxt = data.Sig_Data[n - 1].ToString("f2");
                        }

                        wt.text.Add(new WriteLineText()
                        {
                            text = stxt,
                            stringPoint = StringPoint.CenterCenter,
                            font = n == 0 ? new Tuple<string, float>("ＭＳ 明朝", 10.5f) : new Tuple<string, float>("Times New Roman", 9.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(x, y),
                        });
                    }
                    // Steps past the total row to the next block's top line.
                    no++;
                    nn++;
                }
            }

            // Writes one stiffness centre per block, centred over the 6–7 cell that spans the
            // walls and the total row. The text stays empty for a block with no walls.
            x = (lstCol[6] + lstCol[7]) / 2 - 2;
            {
                var strgnum = 1;
                var narrnum = 0;
                foreach (var story in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && story == 1)
                        continue;

                    foreach (var dd in new[] { 0, 1 })
                    {
                        var d = dd == 0 ? "X" : "Y";
                        var data = lstSCI.FirstOrDefault(d_ => d_.Story == story && d_.Direct == d);
                        var n1 = narrnum < arr_wallnum.Length ? arr_wallnum[narrnum] : 0;
                        var nn1 = calcWbalnum(n1);
                        var stxt = data != null && n1 > 0 ? data.StiffCenter.ToString("f2") : string.Empty;
                        if (strgnum + nn1 < lst_rowPos.Count)
                        {
                            var p1y = lst_rowPos[strgnum];
                            var p2y = lst_rowPos[strgnum + nn1];
                            wt.text.Add(new WriteLineText()
                            {
                                text = stxt,
                                stringPoint = StringPoint.CenterCenter,
                                font = new Tuple<string, float>("Times New Roman", 9.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(x, (p1y + p2y) / 2),
                            });
                        }
                        strgnum += nn1;
                        narrnum++;
                    }
                }
            }

            // This third walk uses the same counters. no advances once per wall row and once more
            // past the total row, or once for a placeholder row.
            no = 1;
            nn = 0;
            foreach (var story in Enumerable.Range(1, Story))
            {
                if (wm_.IsMixedStructure && story == 1)
                    continue;

                foreach (var dd in new[] { 0, 1 })
                {
                    var d = dd == 0 ? "X" : "Y";
                    var data = lstSCI.FirstOrDefault(d_ => d_.Story == story && d_.Direct == d);
                    var n1 = nn < arr_wallnum.Length ? arr_wallnum[nn] : 0;
                    nn++;
                    if (!validData(data) || n1 == 0)
                    {
                        if (no + 1 < lst_rowPos.Count)
                        {
                            y = (lst_rowPos[no] + lst_rowPos[no + 1]) / 2;
                        }
                        else
                        {
                            y = no < lst_rowPos.Count ? lst_rowPos[no] : lst_rowPos[lst_rowPos.Count - 1];
                        }
                        x = (lstCol[2] + lstCol[4]) / 2 - 2;
                        wt.text.Add(new WriteLineText()
                        {
                            text = "要素なし",
                            stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(x, y),
                        });
                        no += 1;
                        continue;
                    }
                    // Item1 is shown as the wall number. Item2[0..3] go to coordinate, stiffness
                    // or strength, first moment and second moment, so Item2 must hold at least
                    // four values.
                    foreach (var it in data.Data)
                    {
                        if (no + 1 < lst_rowPos.Count)
                        {
                            y = (lst_rowPos[no] + lst_rowPos[no + 1]) / 2;
                            foreach (var n in Enumerable.Range(0, 5))
                            {
                                switch (n)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                        x = (lstCol[n + 2] + lstCol[n + 3]) / 2 - 2;
                                        break;
                                    case 4:
                                        x = (lstCol[7] + lstCol[8]) / 2 - 2;
                                        break;
                                }
                                var stxt = n == 0 ? it.Item1.ToString() : it.Item2[n - 1].ToString("f2");
                                // Wall numbers longer than 8 characters drop to 7 pt to fit the
                                // narrow wall-number column.
                                var fsize = n == 0&&stxt.Length > 8 ? 7f : 9.5f;

                                wt.text.Add(new WriteLineText()
                                {
                                    text = stxt,
                                    stringPoint = StringPoint.CenterCenter,
                                    font = new Tuple<string, float>("Times New Roman", fsize),
                                    IsOuttoEnd = false,
                                    pos = new PointF(x, y),
                                });
                            }
                        }
                        // no advances even when a row is skipped by the bounds check, keeping the
                        // counter in step with the row lines.
                        no++;
                    }
                    // Skips the total row, which the totals pass has already filled.
                    no++;
                }
            }
            // Moves the caller's anchor to the table bottom so the next section is placed below
            // it.
            bp_y = lst_rowPos.Last();

            hangar.Add(wt);
        }

        /// <summary>
        /// Lists one row per story, top story first. For X and Y it shows centre of gravity,
        /// stiffness centre, eccentric distance, elastic radius and eccentricity ratio. bp_y is the
        /// top anchor on entry and the bottom row line on return; secNo 6 gives heading "6.3" and
        /// SectionNo 63.
        /// </summary>
        private void EccentricityRatio(ref float bp_y, List<WriteGroup> hangar, bool IsHeavysnow, int secNo = 6)
        {
            string title = IsHeavysnow ? "偏心率の算定(多雪)" : $"{secNo}.3 偏心率の算定";
            hangar.Add(new WriteLineText()
            {
                text = title,
                IsContentsText = !IsHeavysnow,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(0 + 0, bp_y + Mm(3)),
            });
            if (!IsHeavysnow)
            {
                contents.Add(new Contents() { Rank = 1, SectionNo = secNo * 10 + 3, Text = $"{secNo}.3 偏心率の算定" });
            }

            var wt = new WriteTable();
            var x = 0f;
            var y = 0f;
            var @const = 6f;
            var lstCol = new List<float>();
            {
                // After the story column the remaining width is split into ten: nine steps of w
                // plus the right edge, so all ten value columns are equal apart from rounding.
                x = 2;
                lstCol.Add(x);
                x += Mm(8);
                lstCol.Add(x);

                var w = ((2 + DrawAria.Width) - x) / 10;
                foreach (var i in Enumerable.Range(0, 9))
                {
                    x += w;
                    lstCol.Add(x);
                }

                lstCol.Add(2 + DrawAria.Width);
                wt.ColLinePos = lstCol;
            }

            var lst_rowPos = new List<float>();
            var lst_line = new List<Tuple<bool, int, int, int>>();

            var rowNo = 0;
            var lpw = lstCol.Last();

            y = bp_y + Mm(10);
            lst_rowPos.Add(y);
            lst_line.Add(new Tuple<bool, int, int, int>(true, rowNo++, 0, lstCol.Count - 1));

            y += Mm(@const);
            lst_rowPos.Add(y);
            lst_line.Add(new Tuple<bool, int, int, int>(true, rowNo++, 1, lstCol.Count - 1));

            y += Mm(@const);
            lst_rowPos.Add(y);
            lst_line.Add(new Tuple<bool, int, int, int>(true, rowNo++, 0, lstCol.Count - 1));

            // Stories are added in descending order, unlike the stiffness table, so the top story
            // comes first.
            foreach (var story in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && story == 1)
                    continue;

                y += Mm(@const);
                lst_rowPos.Add(y);
                lst_line.Add(new Tuple<bool, int, int, int>(true, rowNo++, 0, lstCol.Count - 1));
            }

            wt.RowLinePos = lst_rowPos;
            wt.Lines = lst_line;

            rowNo = wt.RowLinePos.Count - 1;
            foreach (var colno in Enumerable.Range(0, lstCol.Count()))
            {
                var colfrom = 0;
                if (colno > 0 && colno % 2 == 0)
                {
                    colfrom = 1;
                }
                wt.Lines.Add(new Tuple<bool, int, int, int>(false, colno, colfrom, rowNo));
            }

            var lst = new List<Tuple<string, int, float, float>>();
            //文字
            {
                x = (lstCol[0] + lstCol[1]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("階", 0, x, y));
                x = (lstCol[1] + lstCol[3]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("重 心", 0, x, y));
                x = (lstCol[1] + lstCol[2]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("GX [m]", 1, x, y));
                x = (lstCol[2] + lstCol[3]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("GY [m]", 1, x, y));

                x = (lstCol[3] + lstCol[5]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("剛 心", 0, x, y));
                x = (lstCol[3] + lstCol[4]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("SX [m]", 1, x, y));
                x = (lstCol[4] + lstCol[5]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("SY [m]", 1, x, y));

                x = (lstCol[5] + lstCol[7]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("偏心距離", 0, x, y));
                x = (lstCol[5] + lstCol[6]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("ex [m]", 1, x, y));
                x = (lstCol[6] + lstCol[7]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("ey [m]", 1, x, y));

                x = (lstCol[7] + lstCol[9]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("弾力半径", 0, x, y));
                x = (lstCol[7] + lstCol[8]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("X方向", 0, x, y));
                x = (lstCol[8] + lstCol[9]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("Y方向", 0, x, y));

                x = (lstCol[9] + lstCol[11]) / 2 - 2;
                y = (lst_rowPos[0] + lst_rowPos[1]) / 2;
                lst.Add(new Tuple<string, int, float, float>("偏心率", 0, x, y));
                x = (lstCol[9] + lstCol[10]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("X方向", 0, x, y));
                x = (lstCol[10] + lstCol[11]) / 2 - 2;
                y = (lst_rowPos[1] + lst_rowPos[2]) / 2;
                lst.Add(new Tuple<string, int, float, float>("Y方向", 0, x, y));
            }
            foreach (var txtdata in lst)
            {
                Tuple<string, float> font = null;
                switch (txtdata.Item2)
                {
                    case 0:
                        font = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
                        break;
                    case 1:
                        font = new Tuple<string, float>("Times New Roman", 10.5f);
                        break;
                    case 2:
                        font = new Tuple<string, float>("Times New Roman", 6);
                        break;
                }
                wt.text.Add(new WriteLineText()
                {
                    text = txtdata.Item1,
                    stringPoint = StringPoint.CenterCenter,
                    font = font,
                    IsOuttoEnd = false,
                    pos = new PointF(txtdata.Item3, txtdata.Item4),
                });
                rowNo++;
            }

            //データ

            var ec = IsHeavysnow ? wm_.eccentricity_heavySnow : wm_.eccentricity;
            rowNo = 2;
            foreach (var story in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && story == 1)
                    continue;

                // Each listed story needs both an X and a Y entry in ec.Re with at least five
                // values in Item3, because Item3 is read directly.
                var d1 = ec.Re.FirstOrDefault(d => d.Item1 == story && d.Item2 == "X");
                var d2 = ec.Re.FirstOrDefault(d => d.Item1 == story && d.Item2 == "Y");

                y = (lst_rowPos[rowNo] + lst_rowPos[rowNo + 1]) / 2;
                foreach (var col in Enumerable.Range(0, lstCol.Count() - 1))
                {
                    x = (lstCol[col] + lstCol[col + 1]) / 2 - 2;

                    var data = string.Empty;
                    // Going by the headings, Item3 holds stiffness centre at [0], centre of
                    // gravity at [1], eccentric distance at [2], elastic radius at [3] and
                    // eccentricity ratio at [4]. X values come from d1 and Y values from d2, so
                    // the gravity columns print index 1 before the stiffness columns print index
                    // 0.
                    switch (col)
                    {
                        case 0:
                            data = story.ToString();
                            break;
                        case 1:
                            data = d1.Item3[1].ToString("f2");
                            break;
                        case 2:
                            data = d2.Item3[1].ToString("f2");
                            break;
                        case 3:
                            data = d1.Item3[0].ToString("f2");
                            break;
                        case 4:
                            data = d2.Item3[0].ToString("f2");
                            break;
                        case 5:
                            data = d1.Item3[2].ToString("f2");
                            break;
                        case 6:
                            data = d2.Item3[2].ToString("f2");
                            break;
                        case 7:
                            data = d1.Item3[3].ToString("f2");
                            break;
                        case 8:
                            data = d2.Item3[3].ToString("f2");
                            break;
                        case 9:
                            data = d1.Item3[4].ToString("f2");
                            break;
                        case 10:
                            data = d2.Item3[4].ToString("f2");
                            break;
                    }
                    wt.text.Add(new WriteLineText()
                    {
                        text = data,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("Times New Roman", 9.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(x, y),
                    });
                }
                rowNo++;
            }
            // Moves the anchor to the bottom row line so the next section starts below this table.
            bp_y = lst_rowPos.Last();
            hangar.Add(wt);
        }
    }
}
