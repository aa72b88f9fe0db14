/*
 * Lays out the wall strength part of a report as a list of positioned drawing items, then renders
 * them. Each section method adds headings, glossary lines and WriteTable grids to a shared list.
 * It moves a y position passed by ref, so the next section starts below the last one. The two
 * group methods choose which sections run, start a fresh WriteGroup and reset the position when
 * the current block has grown too tall, then hand the list to GroupWrite. Sections that take an
 * IsHeavySnow flag can run a second time with heavy snow data, an unnumbered heading and no table
 * of contents entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using RaltaTra;
using RaltaTra.pre;
using RaltaTra.pre.ReportMaker;

namespace RaltaTra.pre.ReportMaker
{
    // 耐力壁配置図作図EMFマネージャー
    public partial class EmfMake
    {
        /// <summary>偏心率の算出</summary>
        private void EccentricityReductionFactor(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, int secNo = 6)
        {
            // Draws a titled table of the eccentricity and reduction factor for each direction of
            // each floor, read from wm_.eccentricity or its heavy snow counterpart. bp_y comes in
            // as the top of the section and goes back as the bottom line of the table.
            string SectionName = "耐力要素の配置等による低減係数";

            //階数分を一段とする。
            {
                // With secNo 6 the normal heading reads "6.4 ..." while the heavy snow heading has
                // no number. IsContentsText follows the same flag.
                string tx = !IsHeavySnow ? $"{secNo}.4 {SectionName}" : $"{SectionName}(多雪)";
                hangar.Add(new WriteLineText
                {
                    text = tx, IsContentsText = !IsHeavySnow,
                    stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
                    IsOuttoEnd = false, pos = new PointF(0f, bp_y + Mm(3))
                });

                if (!IsHeavySnow)
                {
                    // Only the normal pass adds a contents entry. SectionNo packs the section and
                    // subsection numbers together, so secNo 6 gives 64.
                    contents.Add(new Contents { Rank = 1, SectionNo = secNo * 10 + 4, Text = $"{secNo}.4 {SectionName}" });
                }

                // The floor specification is right-aligned on the right edge of the drawing area,
                // 8.5 mm below the section top, on the line just above the table.
                hangar.Add(new WriteLineText
                {
                    text = wm_.wallReducInfo_.FloorSpec,
                    stringPoint = StringPoint.CenterRight, font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false, pos = new PointF(2 + DrawAria.Width, bp_y + Mm(8.5))
                });
            }

            // 枠
            {
                // The WriteTable collects column positions, row positions, line specs and cell
                // text. x and y are reused below as scratch coordinates.
                WriteTable table = new WriteTable();
                float x = 0;
                float y = 0;
                // Row height in millimetres, converted with Mm for every row below.
                float mrp = 6.0f;

                // 列のﾎﾟｼﾞｼｮﾝ生成
                List<float> colp = new List<float>();
                {
                    // Five columns: floor (8 mm), direction (15 mm), eccentricity (25 mm),
                    // reduction factor (50 mm), and remarks, which takes the rest up to 2 +
                    // DrawAria.Width.
                    x = 2;
                    colp.Add(x);
                    x += Mm(8);
                    colp.Add(x);
                    x += Mm(15);
                    colp.Add(x);
                    x += Mm(25);
                    colp.Add(x);
                    x += Mm(50);
                    colp.Add(x);
                    x = 2 + DrawAria.Width;
                    colp.Add(x);

                    table.ColLinePos = colp;
                }

                // 行のﾎﾟｼﾞｼｮﾝ生成
                List<float> rowp = new List<float>();
                // Each entry is (horizontal flag, index into the row or column positions, pat
                // value, end index). The end index is colp.Count - 1 for horizontal lines and the
                // last row index for vertical ones.
                List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
                int li = 0;
                float xe = colp.Last();
                {
                    // The header is two rows tall. Lines are drawn at rowp[0] and rowp[2], but
                    // rowp[1] only gets a position, used to stack the two-line reduction factor
                    // caption. li still advances there so line indices stay in step with rowp.
                    y = bp_y + Mm(11);
                    rowp.Add(y);
                    lines.Add(new Tuple<bool, int, int, int>(true, li++, 0, colp.Count - 1));
                    y += Mm(mrp);
                    rowp.Add(y);
                    li++;
                    y += Mm(mrp);
                    rowp.Add(y);
                    lines.Add(new Tuple<bool, int, int, int>(true, li++, 0, colp.Count - 1));

                    // Floors run from the top storey down. With IsMixedStructure floor 1 is left
                    // out, so a mixed two-storey building gives a single floor block.
                    foreach (var n in Enumerable.Range(1, Story).Reverse())
                    {
                        if (wm_.IsMixedStructure && n == 1) continue; // 下屋併せのとき、2階建て以上のとき1階なら除外

                        // Two rows per floor, X then Y. The line under the X row gets pat 1 and
                        // the line under the Y row gets pat 0. Example: Story 2, not mixed, gives
                        // seven row positions and horizontal lines at indices 0, 2, 3, 4, 5 and 6.
                        foreach (var o in Enumerable.Range(0, 2))
                        {
                            y += Mm(mrp);
                            rowp.Add(y);
                            var pat = o == 0 ? 1 : 0;
                            lines.Add(new Tuple<bool, int, int, int>(true, li++, pat, colp.Count - 1));
                        }
                    }

                    table.RowLinePos = rowp;
                    table.Lines = lines;
                }

                // 縦線
                li = table.RowLinePos.Count - 1;
                // One vertical line per column position, each running from row 0 to the last row
                // index held in li.
                foreach (var n in Enumerable.Range(0, colp.Count()))
                {
                    table.Lines.Add(new Tuple<bool, int, int, int>(false, n, 0, li));
                }

                // テキスト
                List<Tuple<string, int, float, float>> words = new List<Tuple<string, int, float, float>>();

                x = (colp[0] + colp[1]) / 2 - 2;
                // Captions other than the reduction factor fill both header rows, so they are
                // centred between rowp[0] and rowp[2].
                y = (rowp[0] + rowp[2]) / 2;
                words.Add(new Tuple<string, int, float, float>("階", 0, x, y));

                x = (colp[1] + colp[2]) / 2 - 2;
                y = (rowp[0] + rowp[2]) / 2;
                words.Add(new Tuple<string, int, float, float>("方向", 0, x, y));

                x = (colp[2] + colp[3]) / 2 - 2;
                y = (rowp[0] + rowp[2]) / 2;
                words.Add(new Tuple<string, int, float, float>("偏心率", 0, x, y));

                x = (colp[3] + colp[4]) / 2 - 2;
                y = (rowp[0] + rowp[1]) / 2 + 2;
                // The reduction factor caption is split. Its first phrase sits in the upper header
                // row. The lower row holds the Japanese word, shifted 25 units left, and the
                // symbol eKfl in Times New Roman, shifted 20 right.
                words.Add(new Tuple<string, int, float, float>("耐力要素の配置等による", 0, x, y));

                x = (colp[3] + colp[4]) / 2 - 25;
                y = (rowp[1] + rowp[2]) / 2 - 2;
                words.Add(new Tuple<string, int, float, float>("低減係数", 0, x, y));

                x = (colp[3] + colp[4]) / 2 + 20;
                y = (rowp[1] + rowp[2]) / 2 - 2;
                words.Add(new Tuple<string, int, float, float>("eKfl", 1, x, y));

                x = (colp[4] + colp[5]) / 2 - 2;
                y = (rowp[0] + rowp[2]) / 2;
                words.Add(new Tuple<string, int, float, float>("備 考", 0, x, y));

                foreach (var item in words)
                {
                    Tuple<string, float> font = null;
                    switch (item.Item2)
                    {
                        case 0: font = new Tuple<string, float>("ＭＳ 明朝", 10.5f); break;
                        case 1: font = new Tuple<string, float>("Times New Roman", 10.5f); break;
                        case 2: font = new Tuple<string, float>("Times New Roman", 6f); break;
                    }

                    // Each caption becomes its own centre-aligned text item inside the table.
                    table.text.Add(new WriteLineText
                    {
                        text = item.Item1,
                        stringPoint = StringPoint.CenterCenter, font = font,
                        IsOuttoEnd = false, pos = new PointF(item.Item3, item.Item4)
                    });
                    li++;
                }

                // 階数
                x = (colp[0] + colp[1]) / 2 - 2;
                // Row index 2 is the top of the first floor block. Each floor number is centred
                // across its X and Y rows, which is why the code uses rowp[li + 2] and steps by 2.
                li = 2;
                foreach (var n in Enumerable.Range(1, Story).Reverse())
                {
                    if (wm_.IsMixedStructure && n == 1) continue; // 下屋併せのとき、2階建て以上のとき1階なら除外

                    y = (rowp[li] + rowp[li + 2]) / 2;
                    table.text.Add(new WriteLineText
                    {
                        text = n.ToString(),
                        stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 10.5f),
                        IsOuttoEnd = false, pos = new PointF(x, y)
                    });
                    li += 2;
                }

                // 方向
                x = (colp[1] + colp[2]) / 2 - 2;
                // The same skip rule as the row loop keeps each label in the row built for it. li
                // advances once per direction row.
                li = 2;
                foreach (var n in Enumerable.Range(1, Story).Reverse())
                {
                    if (wm_.IsMixedStructure && n == 1) continue; // 下屋併せのとき、2階建て以上のとき1階なら除外

                    foreach (var t in new[] { "X", "Y" })
                    {
                        table.text.Add(new WriteLineText
                        {
                            text = t, stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("Times New Roman", 10.5f), IsOuttoEnd = false, pos = new PointF(x, (rowp[li] + rowp[li + 1]) / 2)
                        });
                        li++;
                    }
                }

                // 値
                var p = !IsHeavySnow ? wm_.eccentricity : wm_.eccentricity_heavySnow;


                li = 2;
                foreach (var n in Enumerable.Range(1, Story).Reverse())
                {
                    if (wm_.IsMixedStructure && n == 1) continue; // 下屋併せのとき、2階建て以上のとき1階なら除外

                    // eKfl is searched by floor number and direction. A floor or direction with no
                    // entry leaves its cells blank instead of failing.
                    var Tdata = p.eKfl.FirstOrDefault(d => d.Item1 == n && d.Item2 == "X");
                    var Tdata2 = p.eKfl.FirstOrDefault(d => d.Item1 == n && d.Item2 == "Y");
                    foreach (var tx in Enumerable.Range(0, 2))
                    {
                        // tx 0 is the X row and tx 1 the Y row, the same order in which the
                        // direction labels were written.
                        y = (rowp[li] + rowp[li + 1]) / 2; // X or Y

                        foreach (var ty in Enumerable.Range(0, 2))
                        {
                            // ty 0 writes Item3 into the eccentricity column (colp[2] to colp[3])
                            // and ty 1 writes Item4 into the reduction factor column. The remarks
                            // column stays empty. Values get two decimals, so 0.153 prints as
                            // 0.15.
                            float sx = (colp[ty + 2] + colp[ty + 3]) / 2 - 2;
                            string str = string.Empty;
                            switch (ty)
                            {
                                case 0:
                                    if (tx == 0 && Tdata != null)
                                    {
                                        str = Tdata.Item3.ToString("f2");
                                    }
                                    else if (tx == 1 && Tdata2 != null)
                                    {
                                        str = Tdata2.Item3.ToString("f2");
                                    }
                                    else
                                    {
                                        str = string.Empty;
                                    }
                                    break;

                                case 1:
                                    if (tx == 0 && Tdata != null)
                                    {
                                        str = Tdata.Item4.ToString("f2");
                                    }
                                    else if (tx == 1 && Tdata2 != null)
                                    {
                                        str = Tdata2.Item4.ToString("f2");
                                    }
                                    else
                                    {
                                        str = string.Empty;
                                    }
                                    break;
                            }

                            table.text.Add(new WriteLineText
                            {
                                text = str, stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 9.5f),
                                IsOuttoEnd = false, pos = new PointF(sx, y)
                            });
                        }

                        li++;
                    }
                }

                // Returns the table bottom to the caller so the next section starts below the
                // frame.
                bp_y = rowp.Last(); // 枠下を最大値にする
                hangar.Add(table);
            }
        }

        /// <summary>
        /// Builds the simple-method strength sections in a fixed order: wall strength summary,
        /// non-opening walls, opening walls, and reduction factors when IsSimpleMethod is set. It
        /// then renders the whole list.
        /// </summary>
        private void StrengthGroup(bool IsSimpleMethod)
        {
            List<WriteGroup> hangar = new List<WriteGroup>();
            float bp_y = 0; // 作図開始位置

            // Runs two passes in heavy snow regions; the second pass (n == 1) uses the heavy snow
            // data.
            var plen = wm_.IsHeavySnowRegion ? 2 : 1;

            // 壁
            foreach (var n in Enumerable.Range(0, plen))
            {
                // An empty WriteGroup is inserted before the heavy snow copy and the position is
                // reset, so that copy is laid out from 0 again.
                if (n == 1)
                {
                    hangar.Add(new WriteGroup());
                    bp_y = 0;                   // 作図開始位置
                }

                // StrengthAll writes the summary table; n == 1 switches it to heavy snow data and
                // an unnumbered heading.
                StrengthAll(ref bp_y, hangar, n == 1);
            }

            // 非開口壁
            foreach (var n in Enumerable.Range(0, plen))
            {
                // Each non-opening wall pass always starts in a fresh group at position 0.
                hangar.Add(new WriteGroup());
                bp_y = 0; // 作図開始位置

                NonOpenWallStrength(ref bp_y, hangar, IsSimpleMethod, n == 1);

                // The share of the current 960-unit span already used decides whether to break.
                // bp_y 850 gives 850 % 960 / 960 ≈ 0.885, above 0.8, so a new group starts. bp_y
                // 1200 gives 240 / 960 = 0.25, so layout goes on in the same group.
                if (bp_y % 960 / 960 > 0.8f ) // 次を開けた方がいい。
                {
                    hangar.Add(new WriteGroup());
                    bp_y = 0;                   // 作図開始位置
                }
            }

            // 開口壁
            switch (wm_.Qe_Method)
            {
                case 0:
                    // Method 0 stays in the current group unless more than 0.6 of the span is
                    // used, a lower threshold than the 0.8 used elsewhere.
                    if (bp_y % 960 / 960 > 0.6f) // 次を開けた方がいい。
                    {
                        hangar.Add(new WriteGroup());
                        bp_y = 0; // 作図開始位置
                    }

                    // Spacing is added only when something already sits above; at position 0 the
                    // section starts flush.
                    if (bp_y > 0.1f)
                    {
                        AddVerticalSpacing(ref bp_y);
                    }

                    OpenWallStrength(ref bp_y, hangar);
                    break;

                case 1:
                    // Method 1 always starts its own group at position 0.
                    hangar.Add(new WriteGroup());
                    bp_y = 0;                    // 作図開始位置
                    OpenWallStrength2(ref bp_y, hangar);
                    break;
            }

            // 低減係数
            if (IsSimpleMethod)
            {
                // Runs once or twice like the other passes, checking the break threshold and the
                // spacing before each reduction factor block.
                foreach (var n in Enumerable.Range(0, plen))
                {
                    if (bp_y % 960 / 960 > 0.8f ) // 次を開けた方がいい。
                    {
                        hangar.Add(new WriteGroup());
                        bp_y = 0;                   // 作図開始位置
                    }

                    if (bp_y > 0.1f)
                    {
                        AddVerticalSpacing(ref bp_y);
                    }

                    ReductionFactor(ref bp_y, hangar, n == 1);
                }
            }

            // グループに含まれる全ての作図が完了する迄作図を行う。
            bp_y = 0; // 作図開始位置
            // Rendering restarts from position 0. The loop ends only when every item in the list
            // reports IsOuttoEnd, so each GroupWrite call has to move that state forward.
            while (!hangar.All(d => d.IsOuttoEnd))
            {
                GroupWrite(ref bp_y, hangar);
            }
        }

        /// <summary>
        /// Builds the precise-method section. Each heavy snow pass draws a header with a glossary,
        /// then one table per floor and direction via WallStrength_Precise_Table. It then renders
        /// the list the same way as StrengthGroup.
        /// </summary>
        private void StrengthGroup_Precise(int secNo = 5)
        {
            // 壁の耐力と剛性の算出

            List<WriteGroup> hangar = new List<WriteGroup>();
            float bp_y = 0; // 作図開始位置

            var plen = wm_.IsHeavySnowRegion ? 2 : 1;

            // 壁の耐力と剛性
            foreach (var n in Enumerable.Range(0, plen)) // ---→  多雪区域であったら個を使う
            {
                // Spacing is added only when the position is not at the top of a group.
                if (bp_y > 0.1f)
                {
                    AddVerticalSpacing(ref bp_y);
                }

                WallStrength_Precise_Header(ref bp_y, hangar, n == 1, secNo);

                // Unlike the other tables in this class, floors here go upward from 1. Floor 1 is
                // skipped for IsMixedStructure.
                foreach (var i in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && i == 1) continue; // 下屋併せのとき、2階建て以上のとき1階なら除外

                    foreach (var dir in new[] { "X", "Y" })
                    {
                        if (bp_y > 0.1f)
                        {
                            AddVerticalSpacing(ref bp_y);
                        }

                        WallStrength_Precise_Table(ref bp_y, hangar, n == 1, i, dir);

                        // The check runs after each table, so the current table stays in its group
                        // and only the next one moves to the new group.
                        if (bp_y % 960 / 960 > 0.8f ) // 次を開けた方がいい。
                        {
                            hangar.Add(new WriteGroup());
                            bp_y = 0; // 作図開始位置
                        }
                    }
                }
            }

            // 内容の作成
            bp_y = 0; // 作図開始位置
            while (!hangar.All(d => d.IsOuttoEnd))
            {
                GroupWrite(ref bp_y, hangar);
            }
        }

        /// <summary>壁の耐力と剛性</summary>
        private void WallStrength_Precise_Header(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, int secNo = 5)
        {
            {
                // The heading and the contents entry use secNo. The heavy snow heading has no
                // number and adds no contents entry.
                string str = !IsHeavySnow ? $"{secNo}. 壁の耐力と剛性の算出" : $"壁の耐力と剛性の算出(多雪)";
                hangar.Add(new WriteLineText
                {
                    text = str, IsContentsText = !IsHeavySnow, stringPoint = StringPoint.CenterLeft,
                    font = new Tuple<string, float>("ＭＳ ゴシック", 12f), IsOuttoEnd = false, pos = new PointF(0f, bp_y + Mm(3))
                });   // 壁の耐力と剛性の算出

                if (!IsHeavySnow)
                {
                    contents.Add(new Contents { Rank = 0, SectionNo = secNo, Text = str });
                }


                // Moves bp_y down before the note on diagonal walls, which is drawn at the new
                // position.
                AddVerticalSpacing(ref bp_y, 10);


                // 斜め壁の説明
                hangar.Add(new WriteLineText
                {
                    text = $"斜め壁はその中点の位置に長辺方向の長さ成分を耐力要素として見込む。",
                    stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false, pos = new PointF(Mm(6), bp_y)
                });

                // Pulls the position back 2 mm so the glossary block, placed from bp_y + 10 mm,
                // sits closer to the note.
                bp_y = bp_y - Mm(2);


                // 用語の説明
                List<Tuple<string, string>> yougolist = new List<Tuple<string, string>>();
                yougolist.Add(new Tuple<string, string>("壁", ": 壁番号(壁構成記号)"));
                yougolist.Add(new Tuple<string, string>("座標", ": 無開口壁の配置通り位置 [mm]"));
                yougolist.Add(new Tuple<string, string>("Fw", ": 壁基準耐力 [kN/m]"));
                yougolist.Add(new Tuple<string, string>("Sw", ": 壁基準剛性 [kN/rad./m]"));
                yougolist.Add(new Tuple<string, string>("Kj", ": 柱接合部低減係数"));
                yougolist.Add(new Tuple<string, string>("dKw", ": 壁劣化低減係数"));
                yougolist.Add(new Tuple<string, string>("Ko", ": 開口低減係数(無開口壁はKo=1.00)"));
                yougolist.Add(new Tuple<string, string>("L", ": 壁の有効長さ [m]"));
                yougolist.Add(new Tuple<string, string>("耐力", ": 各壁の耐力 [kN]"));
                yougolist.Add(new Tuple<string, string>("剛性", ": 各壁の剛性 [kN/rad.]"));

                // Glossary symbols go at 6 mm and their explanations at 14 mm, one 6 mm step per
                // entry below y0.
                float psx1 = Mm(6);
                float psx2 = Mm(14);
                float y0 = bp_y + Mm(10);
                float yy = Mm(0);
                int ii = 0;

                yougolist.ForEach(d =>
                {
                    if (ii > 0) yy += Mm(6);

                    foreach (var i in Enumerable.Range(0, 2))
                    {
                        if (i == 0)
                        {
                            // Entries 0, 1, 8 and 9 are Japanese words and use MS Mincho. Entries
                            // 2 to 7 are symbols and use Times New Roman.
                            var font = ii <= 1 || ii >= 8 ? new Tuple<string, float>("ＭＳ 明朝", 10.5f) : new Tuple<string, float>("Times New Roman", 10.5f);
                            hangar.Add(new WriteLineText
                            {
                                text = d.Item1, stringPoint = StringPoint.CenterLeft, font = font,
                                IsOuttoEnd = false, pos = new PointF(psx1, yy + y0)
                            });
                        }
                        else
                        {
                            hangar.Add(new WriteLineText
                            {
                                text = d.Item2, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                                IsOuttoEnd = false, pos = new PointF(psx2, yy + y0)
                            });
                        }
                    }

                    ii++;
                });
                // After ten entries yy is 9 × 6 mm = 54 mm. One more step puts the footnote 60 mm
                // below y0, drawn from its top-left corner at font size 8 × 1.25 = 10.
                yy += Mm(6);
                hangar.Add(new WriteLineText
                {
                    text = "注) 建物概要と異なる基礎仕様を設定した壁に対しては、別途根拠を示すこと。",
                    stringPoint = StringPoint.TopLeft, font = new Tuple<string, float>("ＭＳ 明朝", 8f * 1.25f),
                    IsOuttoEnd = false, pos = new PointF(Mm(4), yy + y0)
                });

                // bp_y moves 72 mm from its value after the 2 mm pull-back (10 mm to y0, 60 mm to
                // the footnote, 2 mm more), leaving room under the footnote.
                bp_y = bp_y + (yy + Mm(12));
            }
        }

        /// <summary>壁の耐力</summary>
        private void StrengthAll(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {
            // ５.壁の耐力の算出(まとめ)

            // 壁の耐力の算出
            {
                // Section number 5 is fixed here rather than taken from a parameter. The heavy
                // snow headings leave it out and add no contents entries.
                string str = !IsHeavySnow ? "5. 壁の耐力の算出" : $"壁の耐力の算出(多雪)";

                hangar.Add(new WriteLineText
                {
                    text = str, IsContentsText = !IsHeavySnow,
                    stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ ゴシック", 12f),
                    IsOuttoEnd = false, pos = new PointF(0f, bp_y + Mm(3))
                });

                if (!IsHeavySnow)
                {
                    contents.Add(new Contents { Rank = 0, SectionNo = 5, Text = "5. 壁の耐力の算出" });
                }
            }

            // 耐力(まとめ)
            {
                // The subsection heading sits 10 mm below the section start, under the main
                // heading at 3 mm, and is registered as 51.
                string str = !IsHeavySnow ? "5.1 耐力(まとめ)" : $"耐力(まとめ:多雪)";

                hangar.Add(new WriteLineText
                {
                    text = str, IsContentsText = !IsHeavySnow,
                    stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f), 
                    IsOuttoEnd = false, pos = new PointF(0f, bp_y + Mm(10))
                });

                if (!IsHeavySnow)
                {
                    contents.Add(new Contents { Rank = 1, SectionNo = 51, Text = "5.1 耐力(まとめ)" });
                }
            }

            // 用語の説明
            {
                List<Tuple<string, string>> yougolist = new List<Tuple<string, string>>();
                yougolist.Add(new Tuple<string, string>("Qw", ": 領域内の壁の耐力の合計 [kN]"));
                yougolist.Add(new Tuple<string, string>("Qe", ": 領域内のその他の耐震要素の耐力の合計 [kN]"));
                yougolist.Add(new Tuple<string, string>("Qu", ": 領域内の壁・柱の耐力 [kN]"));

                float psx1 = Mm(6);
                float psx2 = Mm(14);
                // The three glossary lines sit 18, 24 and 30 mm below bp_y. bp_y itself does not
                // move; the table below starts at bp_y + 40 mm to clear them.
                float y0 = bp_y + Mm(18);
                float yy = Mm(0);
                int ii = 0;

                yougolist.ForEach(d =>
                {
                    if (ii > 0) yy += Mm(6);

                    foreach (var i in Enumerable.Range(0, 2))
                    {
                        if (i == 0)
                        {
                            hangar.Add(new WriteLineText
                            {
                                text = d.Item1, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("Times New Roman", 10.5f),
                                IsOuttoEnd = false, pos = new PointF(psx1, yy + y0)
                            });
                        }
                        else
                        {
                            hangar.Add(new WriteLineText
                            {
                                text = d.Item2, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                                IsOuttoEnd = false, pos = new PointF(psx2, yy + y0)
                            });
                        }
                    }

                    ii++;
                });
            }

            #region 耐力

            WriteTable table = new WriteTable();
            float mrp = 6.0f;

            // 列のﾎﾟｼﾞｼｮﾝ生成
            List<float> colp = new List<float>();
            {
                // Columns: floor 8 mm, direction 10 mm, region up to 135, then Qw and Qe each 166
                // units wide and Qu up to 2 + DrawAria.Width. The 135 and 166 are raw units that
                // do not go through Mm.
                float x = 2;
                colp.Add(x);
                x += Mm(8);
                colp.Add(x);
                x += Mm(10);
                colp.Add(x);
                x = 135;
                colp.Add(x);
                x += 166;
                colp.Add(x);
                x += 166;
                colp.Add(x);
                x = 2 + DrawAria.Width;
                colp.Add(x);

                table.ColLinePos = colp;
            }

            // 行のﾎﾟｼﾞｼｮﾝ生成
            List<float> rowp = new List<float>();
            List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
            int li = 0;
            {
                // 先端
                float x = colp.Last();
                // The header row's top line is at bp_y + 40 mm, and a single header row follows.
                float y = bp_y + Mm(40);
                rowp.Add(y);
                lines.Add(new Tuple<bool, int, int, int>(true, li, 0, colp.Count - 1));
                li = 1;

                // Each floor takes eight rows: four regions for X and four for Y.
                int count = wm_.IsMixedStructure ? Story - 1 : Story;
                // zk runs from 1 to count × 8 + 1: one line under the header and one under each
                // data row. For Story 2, not mixed, that is 17 lines and 18 row positions.
                foreach (int zk in Enumerable.Range(0, (count * 8) + 2).Skip(1))
                {
                    // For zk up to 25, n gives a line's place in its floor block. This yields pat
                    // 0 under the header and under each block's last row (n 1 and 9), pat 1
                    // between the X and Y halves (n 5), and pat 2 elsewhere. Example: zk 13 gives
                    // n 5, the line under the second block's X total.
                    int n = zk <= 9 ? zk : zk <= 17 ? zk - 8 : zk - 16;

                    int pat = 0;
                    if (n != 0 && n % 2 == 0)
                    {
                        pat = 2;
                    }
                    else if (n != 0 && n % 5 == 0)
                    {
                        pat = 1;
                    }
                    else if (n <= 1 || n % 9 == 0)
                    {
                        pat = 0;
                    }
                    else
                    {
                        pat = 2;
                    }

                    y += Mm(mrp);
                    rowp.Add(y);
                    lines.Add(new Tuple<bool, int, int, int>(true, li++, pat, colp.Count - 1));
                }

                table.RowLinePos = rowp;

                table.Lines = lines;
            }

            // 縦線
            li = table.RowLinePos.Count - 1;
            foreach (var n in Enumerable.Range(0, colp.Count()))
            {
                table.Lines.Add(new Tuple<bool, int, int, int>(false, n, 0, li));
            }

            // ﾃｷｽﾄ
            {
                // Column captions are centred in the single header row. The first three are
                // Japanese and use MS Mincho; the Q symbols use Times New Roman.
                float y = (rowp[0] + rowp[1]) / 2;
                List<string> words = new List<string>();
                words.Add("階");
                words.Add("方向");
                words.Add("領域");
                words.Add("Qw");
                words.Add("Qe");
                words.Add("Qu");

                li = 0;
                foreach (string word in words)
                {
                    float x = (colp[li] + colp[li + 1]) / 2 - 2;

                    var font = li < 3 ? new Tuple<string, float>("ＭＳ 明朝", 10.5f) : new Tuple<string, float>("Times New Roman", 10.5f);

                    table.text.Add(new WriteLineText { text = word, stringPoint = StringPoint.CenterCenter, font = font, IsOuttoEnd = false, pos = new PointF(x, y) });
                    li++;
                }
            }

            // 階数
            {
                float x = (colp[0] + colp[1]) / 2 - 2;
                // rowp[5] is the line halfway through the first block's eight rows (rowp[1] to
                // rowp[9]), so each floor number is centred on its block. The step of 8 moves to
                // the next block.
                li = 5;
                foreach (var n in Enumerable.Range(1, Story).Reverse())
                {
                    if (wm_.IsMixedStructure && n == 1) continue;   // 下屋併せのとき、2階建て以上のとき1階なら除外

                    table.text.Add(new WriteLineText
                    {
                        text = n.ToString(), stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 10.5f),
                        IsOuttoEnd = false, pos = new PointF(x, rowp[li])
                    });
                    li += 8;
                }
            }

            // 方向
            {
                float x = (colp[1] + colp[2]) / 2 - 2;
                // rowp[3] is the middle of a block's four X rows and rowp[7] the middle of its
                // four Y rows, hence the start at 3 and the step of 4.
                li = 3;
                foreach (var n in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && n == 1) continue;   // 下屋併せのとき、2階建て以上のとき1階なら除外

                    foreach (var t in new[] { "X", "Y" })
                    {
                        table.text.Add(new WriteLineText { text = t, stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 10.5f), IsOuttoEnd = false, pos = new PointF(x, rowp[li]) });
                        li += 4;
                    }
                }
            }

            // 領域
            {
                float x = (colp[2] + colp[3]) / 2 - 2;
                // Region labels fill the eight rows of each block: a, centre, b and total for X,
                // then イ, centre, ロ and total for Y.
                li = 1;
                foreach (var n in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && n == 1) continue;   // 下屋併せのとき、2階建て以上のとき1階なら除外

                    foreach (var t in new[] { "a", "中央部", "b", "合計", "イ", "中央部", "ロ", "合計" })
                    {
                        table.text.Add(new WriteLineText { text = t, stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("ＭＳ 明朝", 10.5f), IsOuttoEnd = false, pos = new PointF(x, (rowp[li] + rowp[li + 1]) / 2) });
                        li++;
                    }
                }
            }

            // 値
            var cpr2 = wm_.Qe_Method == 1;
            var cf2 = !IsHeavySnow ? wm_.wallStrength0 : wm_.wallStrength0_heavySnow;
            // Values are placed by count only: li moves down one row for each entry of cf2 on
            // floor n, in list order. Each floor therefore needs eight entries in the same order
            // as the region labels, or the rows of later floors shift.
            li = 1;
            foreach (var n in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && n == 1) continue;   // 下屋併せのとき、2階建て以上のとき1階なら除外

                foreach (var row in cf2.Where(d => d.Item1 == n))
                {
                    var y = (rowp[li] + rowp[li + 1]) / 2;

                    // Item4 holds the row's values. Value number no goes in column 3 + no, so the
                    // first value falls under Qw, the second under Qe and the third under Qu.
                    foreach (var item in row.Item4.Select((d, no) => new { d, no }))
                    {
                        var gy2 = 3 + item.no;
                        float x = (colp[gy2] + colp[gy2 + 1]) / 2 - 2;

                        string str = item.d.ToString("F2");
                        // Under method 1, on rows whose region label Item3 does not contain 合計, Qe
                        // and Qu print "-" while Qw still shows its value.
                        if (cpr2 && !row.Item3.Contains("合計") && item.no > 0)
                        {
                            str = "-";
                        }

                        if (!(n == 1 && wm_.IsMixedStructure))
                        { // 下屋併せのとき、2階建て以上のとき1階なら除外
                            table.text.Add(new WriteLineText { text = str, stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 10.5f), IsOuttoEnd = false, pos = new PointF(x, y) });
                        }

                    }

                    li++;
                }
            }

            #endregion

            // 出力
            bp_y = rowp.Last(); // 枠下を最大値にする
            hangar.Add(table);
        }
    }
}
