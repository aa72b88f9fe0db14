/*
 * Lays out the pillar list section of a report page as a title, optional notes and a ruled table
 * with one row per pillar, all appended as drawable items to the caller's list.
 * PillarList_precision reads pillar records from wm_, picks the normal or heavy-snow set, and
 * builds a WriteTable in stages: fixed column boundaries first, then row boundaries sized from
 * each pillar's wall-list line count, then line segments, header labels and cell texts that all
 * index into those two boundary lists. The vertical cursor bp_y is shared with the caller by
 * reference; it moves past the notes and ends at the table's bottom edge, so the next section can
 * be placed below.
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
        /// Draws from the running position bp_y and leaves it at the table's bottom. IsSimple
        /// chooses the third joint-rank entry and suppresses the N-value note. IsHeavySnow switches
        /// both the title and the pillar source to the heavy-snow set.
        /// </summary>
        private void PillarList_precision(ref float bp_y, List<WriteGroup> hangar, bool IsSimple, bool IsHeavySnow)
        {
            var tableTitle = IsHeavySnow ? "【柱リスト】 (多雪)" : "【柱リスト】";
            // Font family and size pair, used only for the title line.
            var win = Tuple.Create("ＭＳ ゴシック", 12f);
            hangar.Add(new WriteLineText
            {
                text = tableTitle,
                stringPoint = StringPoint.CenterLeft,
                font = win,
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(2))
            });
            // AddVerticalSpacing takes bp_y by reference, so each note is positioned after the
            // cursor has been updated.
            AddVerticalSpacing(ref bp_y, 6);

            hangar.Add(new WriteLineText
            {
                text = "接合部仕様の\"告示\"は、平成12建告第1460号に適合する仕様であることを示す。",
                stringPoint = StringPoint.TopLeft,
                font = Tuple.Create("ＭＳ 明朝", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(Mm(4), bp_y)
            });
            // The diagonal-wall note appears only when the model has diagonal walls, so every
            // later note shifts down one spacing step when it is present.
            if (wm_.HasDiagonalWall)
            {
                AddVerticalSpacing(ref bp_y, 6);
                hangar.Add(new WriteLineText
                {
                    text = "斜め壁の相当壁倍率はその長辺方向に見込む。",
                    stringPoint = StringPoint.CenterLeft,
                    font = Tuple.Create("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(Mm(4), bp_y)
                });
            }
            AddVerticalSpacing(ref bp_y, 6);
            hangar.Add(new WriteLineText
            {
                text = "注) ・接合部仕様が\"告示\"の柱に対しては、別途根拠を示すこと。",
                stringPoint = StringPoint.TopLeft,
                font = Tuple.Create("ＭＳ 明朝", 10f),
                IsOuttoEnd = false,
                pos = new PointF(Mm(4), bp_y)
            });
            //※一般診断の場合はN値計算の記述を追加
            if (WorkMain.IsJBDP && !IsSimple)
            {
                // This note is added only when WorkMain.IsJBDP is set and IsSimple is false.
                AddVerticalSpacing(ref bp_y, 6);
                hangar.Add(new WriteLineText
                {
                    text = "　　・N値計算は(一財)日本建築防災協会による木造住宅耐震診断プログラム評価の対象外。",
                    stringPoint = StringPoint.TopLeft,
                    font = Tuple.Create("ＭＳ 明朝", 10f),
                    IsOuttoEnd = false,
                    pos = new PointF(Mm(4), bp_y)
                });
            }

            // Everything inside this block positions itself against the table's own column and row
            // boundary lists, so those lists must be filled before any line or text refers to
            // them.
            WriteTable wTable = new WriteTable();
            {
                float x = 0;
                float y = 0;
                // Each text line inside a pillar row adds h / 2 = 3.25 to that row's height,
                // through Mm.
                float h = 6.5f;

                #region 線分の膨大なリストを作る
                //★列の外線座標
                List<float> ColLinePos = new List<float>();

                // The fixed boundaries are 2, 50, 87, 132, 154, 176, 198, 233, 268, 303, 345, 455
                // and 493, which is thirteen entries (indices 0–12). Column i spans ColLinePos[i]
                // to ColLinePos[i + 1].
                x = 2; ColLinePos.Add(x);

                x += 48; ColLinePos.Add(x);
                x += 37; ColLinePos.Add(x);
                x += 45; ColLinePos.Add(x);
                x += 22; ColLinePos.Add(x);
                x += 22; ColLinePos.Add(x);
                x += 22; ColLinePos.Add(x);
                x += 35; ColLinePos.Add(x);
                x += 35; ColLinePos.Add(x);
                x += 35; ColLinePos.Add(x);
                x += 42; ColLinePos.Add(x);
                x += 110; ColLinePos.Add(x);
                x += 38; ColLinePos.Add(x);


                // The remaining width is split equally among the last four columns (A, B, L, N). x
                // ends at 493, so w = (DrawAria.Width - 491) / 4, and the final boundary lands
                // exactly on DrawAria.Width + 2, giving 17 boundaries (indices 0–16).
                var w = (2 + DrawAria.Width - x) / 4;
                foreach (int i in Enumerable.Range(0, 4))
                {
                    x += w;
                    ColLinePos.Add(x);
                }

                wTable.ColLinePos = ColLinePos;
                #endregion


                // In a mixed structure only pillars above story 1 are listed. The list must hold
                // at least one pillar, because First() below throws on an empty sequence.
                var pinflist = !IsHeavySnow
                    ? (wm_.IsMixedStructure 
                        ? wm_.pillarInfos.Where(d => d.Story > 1).ToList() 
                        : wm_.pillarInfos)
                    : (wm_.IsMixedStructure 
                        ? wm_.pillarInfos_heavySnow.Where(d => d.Story > 1).ToList() 
                        : wm_.pillarInfos_heavySnow);

                #region 行の線分リストを作る
                //★行の線座標
                List<float> RowLinePos = new List<float>();
                // In each tuple, true marks a line along row boundary Item2 running from column
                // boundary Item3 to Item4. false marks a line along column boundary Item2 running
                // from row boundary Item3 to Item4.
                List<Tuple<bool, int, int, int>> LineGr = new List<Tuple<bool, int, int, int>>();



                x = ColLinePos.Last();

                y = bp_y + Mm(10); RowLinePos.Add(y);
                LineGr.Add(new Tuple<bool, int, int, int>(true, 0, 0, ColLinePos.Count - 1));

                y += Mm(5); RowLinePos.Add(y);
                LineGr.Add(new Tuple<bool, int, int, int>(true, 1, 6, 9));
                LineGr.Add(new Tuple<bool, int, int, int>(true, 1, 12, ColLinePos.Count - 1));

                y += Mm(5); RowLinePos.Add(y);
                LineGr.Add(new Tuple<bool, int, int, int>(true, 2, 0, ColLinePos.Count - 1));

                var n_ = 3;
                // Each entry holds a story, a line name, and the index of the row line at the top
                // of the first pillar of that group. Pillar k's row runs from row line k + 2 to k
                // + 3, so the first pillar starts at 2.
                var st_ln_numberOf = new List<Tuple<int, string, int>>
                {
                    new Tuple<int, string, int>(pinflist.First().Story, pinflist.First().LineName, 2)
                };

                // n_ starts at 3 for the second pillar. A story/line pair already recorded
                // anywhere earlier is not added again, so only its first occurrence gets a group
                // label.
                foreach (var pInf in pinflist.Skip(1))
                {
                    var story_ = pInf.Story;
                    var line_ = pInf.LineName;
                    if (!st_ln_numberOf.Exists(d => d.Item1 == story_ & d.Item2 == line_))
                    {
                        st_ln_numberOf.Add(new Tuple<int, string, int>(story_, line_, n_));
                    }
                    n_ += 1;
                }

                n_ = 3;
                // With N pillars there are N + 3 row lines, so N + 2 is the index of the bottom
                // edge.
                var EndNo = pinflist.Count() + 2;
                foreach (var pInf in pinflist)
                {
                    x = ColLinePos[0];
                    var line = pInf.numberOfLines.Sum();
                    // Example: numberOfLines of {2, 1} sums to 3, so the row grows by Mm(9.75).
                    y += Mm(h / 2 * line); RowLinePos.Add(y);

                    var k = 1;
                    // The line under a pillar normally starts at column boundary 1, which leaves
                    // the story/line cell open across the group. It spans the full width when the
                    // next pillar starts a new group or when it is the table's bottom edge.
                    if (st_ln_numberOf.Exists(d => d.Item3 == n_) || n_ == EndNo)
                    {
                        k = 0;
                    }
                    LineGr.Add(new Tuple<bool, int, int, int>(true, n_, k, ColLinePos.Count - 1));
                    n_ += 1;
                }

                wTable.RowLinePos = RowLinePos;
                wTable.Lines = LineGr;
                #endregion

                #region 膨大な線を準備する

                // n_ is reused here as the index of the last row line, so every vertical line
                // reaches the bottom edge.
                n_ = wTable.RowLinePos.Count - 1;

                foreach (var i in Enumerable.Range(0, ColLinePos.Count))
                {
                    var startIndex = 0;
                    var EndIndex = n_;
                    if ((i >= 7 & i <= 8) || (i >= 13 & i <= 15))
                    {
                        startIndex = 1;
                    }
                    wTable.Lines.Add(new Tuple<bool, int, int, int>(false, i, startIndex, EndIndex));
                }
                #endregion

                #region 文字を準備する
                // Each tuple holds the text, font family, size, x and y, and every label is drawn
                // centred on that point. Most x values are a column midpoint shifted 2 to the
                // left.
                var ListOfConts = new List<Tuple<string, string, float, float, float>>();

                //★「接合部仕様」-------------------------------------
                y = (RowLinePos[0] + RowLinePos[1]) / 2;
                // The group title is centred across columns 6–9, in the upper header row.
                x = (ColLinePos[6] + ColLinePos[9]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("接合部仕様", "ＭＳ 明朝", 10, x, y));
                //★「N値計算」-------------------------------------
                x = (ColLinePos[12] + ColLinePos[16]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("N値計算", "ＭＳ 明朝", 10, x, y));
                //★「階」-------------------------------------
                y = (RowLinePos[0] + RowLinePos[1]) / 2 + 2;
                x = (ColLinePos[0] + ColLinePos[1]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("階", "ＭＳ 明朝", 10, x, y));
                //★「柱」-------------------------------------
                x = (ColLinePos[1] + ColLinePos[2]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("柱", "ＭＳ 明朝", 10, x, y));
                //★「座標」-------------------------------------
                x = (ColLinePos[2] + ColLinePos[3]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("座標", "ＭＳ 明朝", 10, x, y));
                //★「上階」-------------------------------------
                x = (ColLinePos[9] + ColLinePos[10]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("上階", "ＭＳ 明朝", 10, x, y));
                //★「壁番号」-------------------------------------
                x = (ColLinePos[10] + ColLinePos[11]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("壁番号", "ＭＳ 明朝", 10, x, y));
                //★「補正値」-------------------------------------
                y = RowLinePos[1];
                x = (ColLinePos[11] + ColLinePos[12]) / 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("補正値", "ＭＳ 明朝", 9, x - 1, y));
                //★「通り」-------------------------------------
                y = (RowLinePos[1] + RowLinePos[2]) / 2 - 2;
                x = (ColLinePos[0] + ColLinePos[1]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("通り", "ＭＳ 明朝", 10, x, y));
                //★「番号」-------------------------------------
                x = (ColLinePos[1] + ColLinePos[2]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("番号", "ＭＳ 明朝", 10, x, y));
                //★「[mm]」-------------------------------------
                x = (ColLinePos[2] + ColLinePos[3]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("[mm]", "Times New Roman", 9.5f, x, y));
                //★「軸力」-------------------------------------
                x = (ColLinePos[9] + ColLinePos[10]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("軸力", "ＭＳ 明朝", 10, x, y));
                //★「(相当壁倍率)」-------------------------------------
                x = (ColLinePos[10] + ColLinePos[11]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("(相当壁倍率)", "ＭＳ 明朝", 10, x, y));
                //★「柱頭」-------------------------------------
                y = (RowLinePos[1] + RowLinePos[2]) / 2;
                x = (ColLinePos[6] + ColLinePos[7]) / 2 - 2;
                // These sub-headings fill the lower header row under the 接合部仕様 group, one per
                // column 6, 7 and 8.
                ListOfConts.Add(new Tuple<string, string, float, float, float>("柱頭", "ＭＳ 明朝", 8.5f, x, y));
                //★「柱脚」-------------------------------------
                x = (ColLinePos[7] + ColLinePos[8]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("柱脚", "ＭＳ 明朝", 8.5f, x, y));
                //★「接合部」-------------------------------------
                x = (ColLinePos[8] + ColLinePos[9]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("接合部", "ＭＳ 明朝", 8, x, y));
                //★「A」-------------------------------------
                x = (ColLinePos[12] + ColLinePos[13]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("A", "Times New Roman", 9.5f, x, y));
                //★「B」-------------------------------------
                x = (ColLinePos[13] + ColLinePos[14]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("B", "Times New Roman", 9.5f, x, y));
                //★「L」-------------------------------------
                x = (ColLinePos[14] + ColLinePos[15]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("L", "Times New Roman", 9.5f, x, y));
                //★「N」-------------------------------------
                x = (ColLinePos[15] + ColLinePos[16]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("N", "Times New Roman", 9.5f, x, y));
                //★「出」-------------------------------------
                y = (RowLinePos[0] + RowLinePos[1]) / 2;
                x = (ColLinePos[3] + ColLinePos[4]) / 2 - 2;
                // Column 3's two characters are stacked, one at each header-row midpoint.
                ListOfConts.Add(new Tuple<string, string, float, float, float>("出", "ＭＳ 明朝", 8, x, y));
                //★「隅」-------------------------------------
                y = (RowLinePos[1] + RowLinePos[2]) / 2;
                x = (ColLinePos[3] + ColLinePos[4]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("隅", "ＭＳ 明朝", 8, x, y));
                //★「最」-------------------------------------
                y = (RowLinePos[0] + RowLinePos[1]) / 2 - 3;
                x = (ColLinePos[4] + ColLinePos[5]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("最", "ＭＳ 明朝", 8, x, y));
                //★「上」-------------------------------------
                y = RowLinePos[1];
                x = (ColLinePos[4] + ColLinePos[5]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("上", "ＭＳ 明朝", 8, x, y));
                //★「階」-------------------------------------
                y = (RowLinePos[1] + RowLinePos[2]) / 2 + 3;
                x = (ColLinePos[4] + ColLinePos[5]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("階", "ＭＳ 明朝", 8, x, y));
                //★「通」-------------------------------------
                y = (RowLinePos[0] + RowLinePos[1]) / 2 - 3;
                x = (ColLinePos[5] + ColLinePos[6]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("通", "ＭＳ 明朝", 8, x, y));
                //★「し」-------------------------------------
                y = RowLinePos[1];
                x = (ColLinePos[5] + ColLinePos[6]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("し", "ＭＳ 明朝", 8, x, y));
                //★「柱」-------------------------------------
                y = (RowLinePos[1] + RowLinePos[2]) / 2 + 3;
                x = (ColLinePos[5] + ColLinePos[6]) / 2 - 2;
                ListOfConts.Add(new Tuple<string, string, float, float, float>("柱", "ＭＳ 明朝", 8, x, y));

                foreach (var item in ListOfConts)
                {
                    // Header labels are moved into the table's text list, each centred on its
                    // computed point.
                    wTable.text.Add(new WriteLineText
                    {
                        text = item.Item1,
                        stringPoint = StringPoint.CenterCenter,
                        font = Tuple.Create(item.Item2, item.Item3),
                        IsOuttoEnd = false,
                        pos = new PointF(item.Item4, item.Item5)
                    });
                }
                #endregion

                #region 内容を準備する
                // n_ now tracks the row line at the top of the current pillar's row, starting at 2
                // for the first pillar.
                n_ = 2;
                foreach (var pInf in pinflist)
                {
                    var next = n_ + 1;
                    // The story/line label is written only for the pillar that starts a group,
                    // centred in that pillar's own row.
                    if (st_ln_numberOf.Exists(d => d.Item3 == n_))
                    {
                        x = (ColLinePos[0] + ColLinePos[1]) / 2 - 2;
                        y = (RowLinePos[n_] + RowLinePos[next]) / 2;
                        wTable.text.Add(new WriteLineText
                        {
                            text = $"{pInf.Story}F{pInf.LineName}",
                            stringPoint = StringPoint.CenterCenter,
                            font = Tuple.Create("Times New Roman", 9.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(x, y)
                        });
                    }

                    // Cells 1–15 are filled here; cell 0 carries only the group label handled
                    // above.
                    foreach (var i in Enumerable.Range(0, ColLinePos.Count - 1).Skip(1))
                    {
                        x = (ColLinePos[i] + ColLinePos[i + 1]) / 2 - 2;
                        y = (RowLinePos[n_] + RowLinePos[n_ + 1]) / 2;
                        // The top edge of the row is kept as the starting point for the stacked
                        // wall list in cell 10.
                        var hi = RowLinePos[n_];


                        var t = string.Empty;
                        var font = Tuple.Create("Times New Roman", 9.5f);
                        StringPoint sp;

                        switch (i)
                        {
                            case 1: t = $"{pInf.No}"; break;
                            // The coordinate shown is X when Direct is "X", and Y for any other
                            // value.
                            case 2: t = $"{(pInf.Direct == "X" ? pInf.Pos.X : pInf.Pos.Y)}"; break;
                            // Flag columns show 〇 when the flag is set and are left blank
                            // otherwise.
                            case 3: t = pInf.IsCorner ? "〇" : ""; break;
                            case 4: t = pInf.IsTop ? "〇" : ""; break;
                            case 5: t = pInf.IsBallon ? "〇" : ""; break;
                            // When IsAdapt is set, any non-empty joint code is replaced by 告示; an
                            // empty code stays blank.
                            case 6:
                                t = pInf.Joint[0];
                                if (pInf.IsAdapt & t != "")
                                {
                                    t = "告示";
                                }
                                break;
                            case 7:
                                t = pInf.Joint[1];
                                if (pInf.IsAdapt & t != "")
                                {
                                    t = "告示";
                                }
                                break;
                            case 8:
                                // IsSimple always uses entry 2. Otherwise entry 1 is used for "Y"
                                // and entry 0 for any other direction. The text 接合部 is stripped
                                // from the shown rank.
                                var rankIndex = IsSimple ? 2 : (pInf.Direct == "Y" ? 1 : 0);
                                t = pInf.JointRank[rankIndex].Replace("接合部", "");
                                break;
                            // Numeric cells are formatted with two decimals.
                            case 9: t = pInf.UpperAxisForce.ToString("f2"); break;
                            // Cell 10 gets no centred text because its wall list is drawn line by
                            // line below.
                            case 10: t = ""; break;
                            case 11: t = pInf.Correction.ToString("f2"); break;
                            case 12: t = pInf.A.ToString("f2"); break;
                            case 13: t = pInf.B.ToString("f2"); break;
                            case 14: t = pInf.L.ToString("f2"); break;
                            case 15: t = pInf.N.ToString("f2"); break;
                        }

                        // The wall-list cell uses a smaller font and left alignment.
                        if (i == 10)
                        {
                            font = Tuple.Create("Times New Roman", 7.5f);
                        }

                        sp = StringPoint.CenterCenter;
                        if (i == 10) { sp = StringPoint.CenterLeft; }

                        //★行列の中心に文字列を配置する
                        if (i != 10)
                        {
                            // Every cell except 10 is added as one centred string, and the rest of
                            // the loop body is skipped.
                            wTable.text.Add(new WriteLineText
                            {
                                text = t,
                                stringPoint = sp,
                                font = font,
                                IsOuttoEnd = false,
                                pos = new PointF(x, y)
                            });
                            continue;
                        }

                        //★リスト形式の配置
                        x = ColLinePos[i] + 2;
                        // yy starts Mm(1.6) above the row top and each text line adds Mm(3.2), so
                        // text lines sit at hi + Mm(1.6), hi + Mm(4.8) and so on. Each line has
                        // Mm(3.25) of row height.
                        var yy = hi - Mm(1.6f);

                        foreach (var j in Enumerable.Range(0, 2))
                        {
                            // The minus side, j = 0, is indented 2.5 further than the plus side.
                            var velx = j == 0 ? 2.5f : 0;
                            var typMax = pInf.SideWall[j].Count;

                            // Each text line shows up to two walls: line n lists SideWall[j][2n]
                            // and, if present, SideWall[j][2n + 1]. For example, three minus-side
                            // walls with numberOfLines[0] = 2 produce "-側:a(x) b(y)" followed by
                            // an indented line for the third wall.
                            foreach (var n in Enumerable.Range(0, pInf.numberOfLines[j]))
                            {
                                yy += Mm(3.2f);
                                if (n == 0)
                                {
                                    t = j == 0 ? "-側:" : "+側:";
                                }
                                else
                                {
                                    t = "    ";
                                }

                                var ll = string.Empty;
                                var kk = string.Empty;

                                // A side with no walls prints a dash in place of a wall name.
                                if (pInf.SideWall[j].Count == 0)
                                {
                                    ll = "    -";
                                    kk = "";
                                }
                                else if (n == 0)
                                {
                                    ll = $"{pInf.SideWall[j][n * 2]}({pInf.WallStrength[j][n * 2].ToString("f2")})";

                                    if (typMax > n * 2 + 1)
                                    {
                                        kk = $" {pInf.SideWall[j][n * 2 + 1]}({pInf.WallStrength[j][n * 2 + 1].ToString("f2")})";
                                    }
                                }
                                else
                                {
                                    // Continuation lines start with spaces, so their walls line up
                                    // under the first line's entries.
                                    ll = $"     {pInf.SideWall[j][n * 2]}({pInf.WallStrength[j][n * 2].ToString("f2")})";

                                    if (typMax > n * 2 + 1)
                                    {
                                        kk = $" {pInf.SideWall[j][n * 2 + 1]}({pInf.WallStrength[j][n * 2 + 1].ToString("f2")})";
                                    }
                                }

                                wTable.text.Add(new WriteLineText
                                {
                                    text = $"{t}" + $"{ll}" + $"{kk}",
                                    stringPoint = sp,
                                    font = font,
                                    IsOuttoEnd = false,
                                    pos = new PointF(x + velx, yy)
                                });

                            }
                        }
                    }
                    // Move to the next pillar's row.
                    n_ += 1;
                }

                #endregion
                // The caller's cursor ends at the table's bottom edge, not at the last note.
                bp_y = RowLinePos.Last();

            }
            // The table is appended after the title and notes.
            hangar.Add(wTable);
        }
    }
}
