/*
 * Adds two report sections to a list of drawable groups: a table of per-story factors and a table
 * of demand strength per story, direction and region, split into its terms. Both methods take the
 * vertical cursor by reference. Each appends a heading, optional legend lines and a WriteTable
 * whose column and row rule positions are built first. Text cells are then placed at midpoints
 * between those rules, and the cursor is moved to the table's bottom rule so the next section
 * starts below it. Stories run from Story down to 1, and when wm_.IsMixedStructure is set story 1
 * is skipped in every rule, label and value loop; those loops must keep the same skip rule to stay
 * aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        /// <summary>
        /// 耐力壁量計算用の低減係数表書き込み
        /// </summary>
        private void DemandStrengthFactor(ref float bp_y, List<WriteGroup> hangar)
        {
            // Row pitch for every table row and legend step in this method; each new row rule is
            // the previous one plus Mm(kiKan).
            float kiKan = 6.0f;    //記換間隔ｍｍ

            //テキスト
            string text = "4. 必要耐力算定用の係数";
            // The heading is placed Mm(3.0) below the incoming cursor and flagged as contents
            // text, and a Rank 0, section 4 entry with the same text is added to contents right
            // after, so heading and entry stay paired.
            hangar.Add(new WriteLineText()
            {
                text = text,
                IsContentsText = true,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 12f),
                IsOuttoEnd = false,
                pos = new PointF(0.0f, bp_y + Mm(3.0))
            });
            contents.Add(new Contents() { Rank = 0, SectionNo = 4, Text = text });

            //高さを少し下げる


            float ax, bx;
            // Legend symbols start at ax and their descriptions at bx on one baseline Mm(12.0)
            // below the cursor; t96 accumulates each later line's offset from that baseline.
            ax = Mm(6.0);
            bx = Mm(14.0);
            float t1013, t96, t75;
            t1013 = bp_y + Mm(12.0);
            t96 = Mm(0.0);
            t75 = Mm(0.0);

            List<Tuple<string, string>> msgDatas = new List<Tuple<string, string>>();
            // With a single story Rf1 is printed as a dash and Other_factor is not read; otherwise
            // its first element is shown with two decimals, so 1.234 becomes ": 1.23".
            string value = Story == 1 ? "  -" : wm_.Other_factor[0].ToString("f2");
            msgDatas.Add(new Tuple<string, string>("Rf1", string.Format(": {0}", value)));

            // The index from Select drives the line step: only entries after the first add
            // Mm(kiKan) to t96, so with the one Rf1 entry here the legend is a single line at
            // t1013.
            foreach (var m in msgDatas.Select((da, no) => new { no, da }))
            {
                if(m.no > 0)
                {
                    t96 += Mm(kiKan);
                }
                // Pass 0 writes the symbol in the Latin face at ax and pass 1 writes the
                // description in the Mincho face at bx, both at the same y.
                foreach (int j in Enumerable.Range(0, 2))
                {
                    if(j == 0)
                    {
                        hangar.Add(new WriteLineText()
                        {
                            text = m.da.Item1,
                            stringPoint = StringPoint.CenterLeft,
                            font = new Tuple<string, float>("Times New Roman", 10.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(ax, t96 + t1013)
                        });
                    }
                    else
                    {
                        hangar.Add(new WriteLineText()
                        {
                            text = m.da.Item2,
                            stringPoint = StringPoint.CenterLeft,
                            font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(bx, t96 + t1013)
                        });
                    }
                }
            }
            // The table is assembled as column rule positions, row rule positions, a list of rule
            // descriptors and a list of cell texts, all held by wt until it is added to hangar at
            // the end.
            WriteTable wt = new WriteTable();
            List<Tuple<string, int, float, float>> atext;
            {
                //太線
                List<float> writeLine = new List<float>();
                //罫線書き込み
                //記号行、一行目
                ax = 2.0f;
                // Column rules start with a fixed first column from 2.0 to 2.0 + Mm(10.0); the
                // rest, up to the right edge 2.0 + DrawAria.Width, is split into four equal
                // columns.
                writeLine.Add(ax);
                ax += Mm(10.0);
                writeLine.Add(ax);
                //左側文字
                float temp = ((2.0f + DrawAria.Width) - ax) / 4;
                foreach (int i in Enumerable.Range(0, 3))
                {
                    ax += temp;
                    writeLine.Add(ax);
                }
                //右端
                writeLine.Add(2.0f + DrawAria.Width);
                wt.ColLinePos = writeLine;

                // write_heightLin holds the y of each horizontal rule; write_heightText holds one
                // descriptor per rule: true for horizontal, the rule index, a style code, and the
                // last column-rule index it spans to.
                List<float> write_heightLin = new List<float>();
                List<Tuple<bool, int, int, int>> write_heightText = new List<Tuple<bool, int, int, int>>();
                int i1 = 0;
                ax = writeLine.Last();
                // The table top is Mm(25.0) below the cursor, leaving room for the heading and the
                // Rf1 line; the first two rules bound the header row.
                t1013 = bp_y + Mm(25.0);
                write_heightLin.Add(t1013);
                write_heightText.Add(new Tuple<bool, int, int, int>(true, i1++, 0, writeLine.Count - 1));

                //同順
                t1013 += Mm(kiKan);
                write_heightLin.Add(t1013);
                write_heightText.Add(new Tuple<bool, int, int, int>(true, i1++, 0, writeLine.Count - 1));

                // One rule per shown story is added below the header, top story first; for Story =
                // 3 without mixed structure the rules sit at bp_y + Mm(25), then four more steps
                // of Mm(kiKan), giving a header and rows for stories 3, 2, 1, while with mixed
                // structure story 1 gets no row.
                foreach (int storyIndex in Enumerable.Reverse(Enumerable.Range(1, Story)))
                {
                    if (!wm_.IsMixedStructure || storyIndex != 1)
                    {
                        t1013 += Mm(kiKan);
                        write_heightLin.Add(t1013);
                        write_heightText.Add(new Tuple<bool, int, int, int>(true, i1++, 0, writeLine.Count - 1));
                    }
                }

                wt.RowLinePos = write_heightLin;
                wt.Lines = write_heightText;
                // i1 now holds the last row-rule index, so each vertical rule runs from the top
                // rule to the bottom rule.
                i1 = wt.RowLinePos.Count - 1;

                //縦の線
                foreach (int i in Enumerable.Range(0, writeLine.Count()))
                {
                    int bg = 0;
                    // Vertical rules 2 and 3, on either side of the QKf1 column, get style code 1
                    // and the rest get 0; the "×" and "=" signs are later centered on exactly
                    // these two rules.
                    if (i > 1 && i < 4)
                    {
                        bg = 1;
                    }
                    wt.Lines.Add(new Tuple<bool, int, int, int>(false, i, bg, i1));
                }

                atext = new List<Tuple<string, int, float, float>>();
                // Header texts sit at the midpoint between adjacent column rules, shifted 2 units
                // left; the tuple's second item picks the font: 0 Mincho 10.5, 1 Latin 10.5, 2
                // Latin 6.
                t75 = (write_heightLin[0] + write_heightLin[1]) / 2.0f;
                ax = (writeLine[0] + writeLine[1]) / 2.0f - 2.0f;
                atext.Add(new Tuple<string, int, float, float>("階", 0, ax, t75));
                ax = (writeLine[1] + writeLine[2]) / 2.0f - 2.0f;
                atext.Add(new Tuple<string, int, float, float>("係数", 0, ax, t75));
                ax = (writeLine[2] + writeLine[3]) / 2.0f - 2.0f;
                atext.Add(new Tuple<string, int, float, float>("QKf1", 1, ax, t75));
                ax = (writeLine[3] + writeLine[4]) / 2.0f - 2.0f;
                atext.Add(new Tuple<string, int, float, float>("Qy", 1, ax, t75));
                ax = (writeLine[4] + writeLine[5]) / 2.0f - 2.0f;
                atext.Add(new Tuple<string, int, float, float>("備考", 0, ax, t75));
                   //記号
                    ax = (float)(writeLine[2]) - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("×", 1, ax, t75));
                    ax = (float)(writeLine[3]) - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("=", 1, ax, t75));

                foreach (Tuple<string, int, float, float> tuple2 in atext)
                {
                    // A font code other than 0, 1 or 2 leaves font3 null; every code used here is
                    // 0 or 1.
                    Tuple<string, float> font3 = null;
                    switch (tuple2.Item2)
                    {
                        case 0:
                            font3 = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
                            break;
                        case 1:
                            font3 = new Tuple<string, float>("Times New Roman", 10.5f);
                            break;
                        case 2:
                            font3 = new Tuple<string, float>("Times New Roman", 6.0f);
                            break;
                    }
                    wt.text.Add(new WriteLineText
                    {
                        text = tuple2.Item1,
                        stringPoint = StringPoint.CenterCenter,
                        font = font3,
                        IsOuttoEnd = false,
                        pos = new PointF(tuple2.Item3, tuple2.Item4)
                    });
                }

                // Story numbers go in the first column; i1 restarts at 1 because row 0 is the
                // header, and it advances only for stories that got a row, matching the skip rule
                // used when the rules were built.
                ax = (writeLine[0] + writeLine[1]) / 2.0f - 2.0f;
                i1 = 1;
                foreach (int sotyIndex in Enumerable.Reverse(Enumerable.Range(1, Story)))
                {
                    if (!wm_.IsMixedStructure || sotyIndex != 1)
                    {
                        // The story's row lies between rules i1 and i1 + 1, and the label is
                        // centered vertically in it.
                        t75 = (write_heightLin[i1] + write_heightLin[i1 + 1]) / 2.0f;
                        wt.text.Add(new WriteLineText()
                        {
                            text = sotyIndex.ToString(),
                            stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("Times New Roman", 10.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(ax, t75)
                        });
                        i1++;
                    }
                }

                i1 = 1;
                // Each shown story needs an entry in Other_floor whose first item equals the story
                // number and whose array holds at least three values.
                List<Tuple<int, double[]>> rfCalThis = wm_.Other_floor;
                foreach (int storyIndex in Enumerable.Reverse(Enumerable.Range(1, Story)))
                {
                    if (!wm_.IsMixedStructure || storyIndex != 1)
                    {
                        t75 = (write_heightLin[i1] + write_heightLin[i1 + 1]) / 2.0f;
                        double[] factors = rfCalThis.FirstOrDefault(d => d.Item1 == storyIndex).Item2.ToArray();
                        double factor0 = factors[0];
                        double factor1 = factors[1];
                        double factor2 = factors[2];
                        // Column col fills the cell between rules col + 1 and col + 2: col 0 (係数)
                        // shows factors[1], col 1 (QKf1) factors[2], col 2 (Qy) factors[0], and
                        // col 3 (備考) an empty string; the values are only placed, not computed.
                        foreach (int col in Enumerable.Range(0, 4))
                        {
                            ax = (writeLine[col + 1] + writeLine[col + 2]) / 2.0f - 2.0f;
                            string valueText = string.Empty;
                            switch (col)
                            {
                                case 0:
                                    valueText = factor1.ToString("f2");
                                    break;
                                case 1:
                                    valueText = factor2.ToString("f2");
                                    break;
                                case 2:
                                    valueText = factor0.ToString("f2");
                                    break;
                            }
                            wt.text.Add(new WriteLineText()
                            {
                                text = valueText,
                                stringPoint = StringPoint.CenterCenter,
                                font = new Tuple<string, float>("Times New Roman", 10.0f),
                                IsOuttoEnd = false,
                                pos = new PointF(ax, t75)
                            });
                        }
                        i1++;
                    }
                }

                // The cursor moves to the bottom rule so the caller draws the next section below
                // this table.
                bp_y = write_heightLin.Last();
                hangar.Add(wt);
            }
        }

        /// <summary>
        /// Writes the demand-strength section: a heading, an optional symbol legend with units, and
        /// a table with four rows per shown story (X and Y, two areas each) whose cells lay out A ×
        /// (Qy + Qs) × Z × α × β × γ = Qr. With IsHeavySnow the heading is not a contents entry,
        /// the legend is skipped, the table starts closer to the cursor and the values come from
        /// demandStInfo_heavySnow.
        /// </summary>
        private void AreaDemandStrength(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow = false)
        {
            float kiKan = 6.0f;    //記換間隔ｍｍ

            //テキスト
            string text = IsHeavySnow ? "領域毎の必要耐力の算出(多雪)" : "4. 領域毎の必要耐力の算出(耐力要素の配置などによる低減係数算出用)";
            hangar.Add(new WriteLineText()
            {
                text = text,
                IsContentsText = !IsHeavySnow,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 12f),
                IsOuttoEnd = false,
                pos = new PointF(0.0f, bp_y + Mm(3.0))
            });
            if (!IsHeavySnow)
            {
                // The contents entry uses a shorter title than the heading, and no entry is made
                // in the heavy-snow case.
                contents.Add(new Contents() { Rank = 0, SectionNo = 4, Text = "4. 領域毎の必要耐力の算出" });
            }

            //高さを少し下げる


            float temp_x, temp_mozi_x;
            // Same legend layout as the factor table: symbols at Mm(6.0), descriptions at
            // Mm(14.0), first line Mm(12.0) below the cursor.
            temp_x = Mm(6.0);//ばら撒き初期化
            temp_mozi_x = Mm(14.0);
            float temp_y_1013, temp_y_96, temp_y_75;
            temp_y_1013 = bp_y + Mm(12.0);
            temp_y_96 = Mm(0.0);
            temp_y_75 = Mm(0.0);

            List<Tuple<string, string>> msgDatas = new List<Tuple<string, string>>();
            msgDatas.Add(new Tuple<string, string>("A", ": 床面積"));
            msgDatas.Add(new Tuple<string, string>("Qy", ": 床面積当たり必要耐力"));
            msgDatas.Add(new Tuple<string, string>("Qs", ": 積雪用必要耐力"));
            msgDatas.Add(new Tuple<string, string>("Z", ": 地域係数"));
            msgDatas.Add(new Tuple<string, string>("α", ": 地盤による割増係数"));
            msgDatas.Add(new Tuple<string, string>("β", ": 形状割増係数"));
            msgDatas.Add(new Tuple<string, string>("γ", ": 混構造割増係数"));
            msgDatas.Add(new Tuple<string, string>("Qr", ": 必要耐力"));
            if (!IsHeavySnow)
            {
                foreach (var m in msgDatas.Select((da, no) => new { no, da }))
                {
                    if (m.no > 0)
                    {
                        temp_y_96 += Mm(kiKan);
                    }
                    foreach (int j in Enumerable.Range(0, 2))
                    {
                        if (j == 0)
                        {
                            hangar.Add(new WriteLineText()
                            {
                                text = m.da.Item1,
                                stringPoint = StringPoint.CenterLeft,
                                font = new Tuple<string, float>("Times New Roman", 10.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(temp_x, temp_y_96 + temp_y_1013)
                            });
                        }
                        else
                        {
                            hangar.Add(new WriteLineText()
                            {
                                text = m.da.Item2,
                                stringPoint = StringPoint.CenterLeft,
                                font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(temp_mozi_x, temp_y_96 + temp_y_1013)
                            });
                        }
                    }
                }

                List<Tuple<string, int, float, float>> atext = new List<Tuple<string, int, float, float>>();
                // Unit labels go beside the legend lines at hand-set x offsets after each
                // description; the gap in "[m ]" and "[kN/m ]" leaves room for a "2" drawn with
                // font code 2 at 6 pt, placed 3 units higher (y - 4 against y - 1).
                temp_y_96 = temp_y_1013;
                atext.Add(new Tuple<string, int, float, float>("[m ]", 1, temp_mozi_x + Mm(15.0), temp_y_96 - 1f));
                atext.Add(new Tuple<string, int, float, float>("2", 2, temp_mozi_x + Mm(19.2), temp_y_96 - 4f));
                // Advancing one pitch per unit pair follows the legend rows: A on row 0, Qy on row
                // 1, Qs on row 2.
                temp_y_96 += Mm(kiKan);

                atext.Add(new Tuple<string, int, float, float>("[kN/m ]", 1, temp_mozi_x + Mm(40.0), temp_y_96 - 1f));
                atext.Add(new Tuple<string, int, float, float>("2", 2, temp_mozi_x + Mm(49.5), temp_y_96 - 4f));
                temp_y_96 += Mm(kiKan);

                atext.Add(new Tuple<string, int, float, float>("[kN/m ]", 1, temp_mozi_x + Mm(29.0), temp_y_96 - 1f));
                atext.Add(new Tuple<string, int, float, float>("2", 2, temp_mozi_x + Mm(38.5), temp_y_96 - 4f));
                // Five pitches jump from the Qs row (row 2) to the Qr row (row 7), passing Z, α, β
                // and γ, which carry no unit.
                temp_y_96 += Mm(kiKan * 5);

                //フォントは倍角表記無し
                atext.Add(new Tuple<string, int, float, float>("[kN]", 1, temp_mozi_x + Mm(18.0), temp_y_96 - 1f));

                // Unit labels use the same font codes, are anchored CenterLeft, and go straight to
                // hangar instead of into the table.
                foreach (var wgt in atext)
                {
                    Tuple<string, float> font = null;
                    switch (wgt.Item2)
                    {
                        case 0:
                            font = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
                            break;
                        case 1:
                            font = new Tuple<string, float>("Times New Roman", 10.5f);
                            break;
                        case 2:
                            font = new Tuple<string, float>("Times New Roman", 6.0f);
                            break;
                    }
                    hangar.Add(new WriteLineText()
                    {
                        text = wgt.Item1,
                        stringPoint = StringPoint.CenterLeft,
                        font = font,
                        IsOuttoEnd = false,
                        pos = new PointF(wgt.Item3, wgt.Item4),
                    });
                }
            }

            {
                WriteTable wt = new WriteTable();
                //太線
                List<float> writeLine = new List<float>();
                //罫線書き込み
                //記号行、一行目
                temp_x = 2.0f;
                // Column widths passed to Mm from 2.0 are 8, 10, 10, 10, 8, 10, 6, 10, 8, 10, 6,
                // 10, 6, 10, 6, 10, 6, then the right edge, giving 19 rules and 18 columns:
                // columns 0 to 2 hold labels, columns 3, 5, 7, 9, 11, 13, 15 and 17 hold A, Qy,
                // Qs, Z, α, β, γ and Qr, and the narrower columns between them hold operators.
                writeLine.Clear();
                writeLine.Add(temp_x);
                temp_x += Mm(8.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(8.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(6.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(8.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(6.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(6.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(6.0);
                writeLine.Add(temp_x);
                temp_x += Mm(10.0);
                writeLine.Add(temp_x);
                temp_x += Mm(6.0);
                writeLine.Add(temp_x);
                // The last column, Qr, takes whatever width remains up to 2.0 + DrawAria.Width.
                writeLine.Add(2.0f + DrawAria.Width);
                wt.ColLinePos = writeLine;

                List<float> write_heightLin = new List<float>();
                List<Tuple<bool, int, int, int>> write_heightText = new List<Tuple<bool, int, int, int>>();
                {
                    int row_cunt_num = 0;
                    temp_mozi_x = writeLine.Last();
                    // The table starts Mm(60) below the cursor when the legend is drawn, clearing
                    // its eight lines, and only Mm(12) below when heavy snow skips the legend.
                    float temp_mmRowPix_ln = IsHeavySnow ? 12 : 60;
                    temp_y_1013 = bp_y + Mm(temp_mmRowPix_ln);
                    write_heightLin.Add(temp_y_1013);
                    write_heightText.Add(new Tuple<bool, int, int, int>(true, row_cunt_num++, 0, writeLine.Count - 1));

                    //同順
                    temp_y_1013 += Mm(kiKan);
                    write_heightLin.Add(temp_y_1013);
                    write_heightText.Add(new Tuple<bool, int, int, int>(true, row_cunt_num++, 0, writeLine.Count - 1));

                    // Each shown story adds four row rules; for Story = 2 without mixed structure
                    // there are 2 + 8 = 10 rules and nine rows, with story 2 on rows 1 to 4 and
                    // story 1 on rows 5 to 8.
                    foreach (int s in Enumerable.Reverse(Enumerable.Range(1, Story)))
                    {
                        if (wm_.IsMixedStructure && s == 1)
                        {
                            continue;
                        }
                        //a(片方も)
                        foreach (int i3 in Enumerable.Range(0, 4))
                        {
                            // This style code is stored on the rule under each row: under a
                            // story's first and third rows it is 2, under the second row 1, and
                            // under the fourth row, the story boundary, 0; every row still gets
                            // the same Mm(kiKan) height here.
                            int style_kou_Rowgr_num = 0;//0:デフォルト,1:罫線無し,2:その分高さを大きく取る
                            switch (i3)
                            {
                                case 0://(i == 0深さに依らない、文字でいうa
                                case 2://(i%2==0深さ方向に依る
                                    style_kou_Rowgr_num = 2;
                                    break;
                                case 1://深さに依らないで、文字でいうb
                                    style_kou_Rowgr_num = 1;
                                    break;
                                default:
                                    style_kou_Rowgr_num = 0;
                                    break;
                            }
                            temp_y_1013 += Mm(kiKan);
                            write_heightLin.Add(temp_y_1013);
                            write_heightText.Add(new Tuple<bool, int, int, int>(true, row_cunt_num++, style_kou_Rowgr_num, writeLine.Count - 1));
                        }
                    }

                    // ToList gives wt its own lists, so the vertical rules appended to wt.Lines
                    // next do not land in write_heightText.
                    wt.RowLinePos = write_heightLin.ToList();

                    wt.Lines = write_heightText.ToList();
                    // row_cunt_num becomes the last row-rule index, so every vertical rule spans
                    // the whole table, all with style 0.
                    row_cunt_num = wt.RowLinePos.Count - 1;

                    //縦の線
                    foreach (int i in Enumerable.Range(0, writeLine.Count()))
                    {
                        wt.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, row_cunt_num));
                    }

                    List<Tuple<string, int, float, float>> atext = new List<Tuple<string, int, float, float>>();
                    // Header labels cover the three label columns and the eight value columns; the
                    // operator columns get no header text.
                    temp_y_96 = (write_heightLin[0] + write_heightLin[1]) / 2.0f;
                    temp_mozi_x = (writeLine[0] + writeLine[1]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("階", 0, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[1] + writeLine[2]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("方向", 0, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[2] + writeLine[3]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("領域", 0, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[3] + writeLine[4]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("A", 1, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[5] + writeLine[6]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("Qy", 1, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[7] + writeLine[8]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("Qs", 1, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[9] + writeLine[10]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("Z", 1, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[11] + writeLine[12]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("α", 1, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[13] + writeLine[14]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("β", 1, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[15] + writeLine[16]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("γ", 1, temp_mozi_x, temp_y_96));
                    temp_mozi_x = (writeLine[17] + writeLine[18]) / 2.0f - 2.0f;
                    atext.Add(new Tuple<string, int, float, float>("Qr", 1, temp_mozi_x, temp_y_96));

                    foreach (Tuple<string, int, float, float> ato in atext)
                    {
                        Tuple<string, float> font = null;
                        switch (ato.Item2)
                        {
                            case 0:
                                font = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
                                break;
                            case 1:
                                font = new Tuple<string, float>("Times New Roman", 10.5f);
                                break;
                            case 2:
                                font = new Tuple<string, float>("Times New Roman", 6.0f);
                                break;
                        }
                        wt.text.Add(new WriteLineText()
                        {
                            text = ato.Item1,
                            stringPoint = StringPoint.CenterCenter,
                            font = font,
                            IsOuttoEnd = false,
                            pos = new PointF(ato.Item3, ato.Item4),
                        });
                        row_cunt_num += 1;
                    }


                    // Story labels are centered over four rows (rules row_cunt_num to row_cunt_num
                    // + 4), advancing four rules per shown story.
                    temp_mozi_x = (writeLine[0] + writeLine[1]) / 2.0f - 2.0f;
                    row_cunt_num = 1;
                    foreach (int sotyIndex in Enumerable.Reverse(Enumerable.Range(1, Story)))
                    {
                        if (!wm_.IsMixedStructure || sotyIndex != 1)
                        {
                            temp_y_96 = (write_heightLin[row_cunt_num] + write_heightLin[row_cunt_num + 4]) / 2.0f;
                            wt.text.Add(new WriteLineText()
                            {
                                text = sotyIndex.ToString(),
                                stringPoint = StringPoint.CenterCenter,
                                font = new Tuple<string, float>("Times New Roman", 10.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(temp_mozi_x, temp_y_96)
                            });
                            row_cunt_num += 4;
                        }
                    }

                    // Direction labels span two rows each, X over the first pair of a story and Y
                    // over the second, advancing two rules per label.
                    temp_mozi_x = (writeLine[1] + writeLine[2]) / 2.0f - 2.0f;
                    row_cunt_num = 1;
                    foreach (int sotyIndex in Enumerable.Reverse(Enumerable.Range(1, Story)))
                    {
                        if (wm_.IsMixedStructure && sotyIndex == 1)
                        {
                            continue;
                        }
                        foreach (int i in Enumerable.Range(0, 2))
                        {
                            temp_y_96 = (write_heightLin[row_cunt_num] + write_heightLin[row_cunt_num + 2]) / 2.0f;
                            wt.text.Add(new WriteLineText()
                            {
                                text = i == 0 ? "X" : "Y",
                                stringPoint = StringPoint.CenterCenter,
                                font = new Tuple<string, float>("Times New Roman", 10.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(temp_mozi_x, temp_y_96)
                            });
                            row_cunt_num += 2;
                        }
                    }

                    // Region labels fill one row each in the order a, b, イ, ロ, so within a story a
                    // and b sit beside X and イ and ロ beside Y.
                    temp_mozi_x = (writeLine[2] + writeLine[3]) / 2.0f - 2.0f;
                    row_cunt_num = 1;
                    foreach (int sotyIndex in Enumerable.Reverse(Enumerable.Range(1, Story)))
                    {
                        if (wm_.IsMixedStructure && sotyIndex == 1)
                        {
                            continue;
                        }
                        foreach (string s in new string[] { "a", "b", "イ", "ロ" })
                        {
                            temp_y_96 = (write_heightLin[row_cunt_num] + write_heightLin[row_cunt_num + 1]) / 2.0f;
                            wt.text.Add(new WriteLineText()
                            {
                                text = s,
                                stringPoint = StringPoint.CenterCenter,
                                font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(temp_mozi_x, temp_y_96)
                            });
                            row_cunt_num += 1;
                        }
                    }

                    //値
                    row_cunt_num = 1;
                    // The value source switches with IsHeavySnow; each list is searched for the
                    // entry whose first three items equal the story number, the direction index (0
                    // for X, 1 for Y) and the area index, and its fourth item is printed with two
                    // decimals.
                    DemandStrengthInfo a_qy_qs_qr_q1_q2_Z_R0_db = IsHeavySnow?wm_.demandStInfo_heavySnow: wm_.demandStInfo_;
                    foreach (int sutolyIndex in Enumerable.Reverse(Enumerable.Range(1, Story)))
                    {
                        if (wm_.IsMixedStructure && sutolyIndex == 1)
                        {
                            continue;
                        }
                        // The direction and area loops visit rows in the order the labels used: X
                        // area 0, X area 1, Y area 0, Y area 1, one rule step per row.
                        foreach (int i1IN in Enumerable.Range(0, 2))
                        {
                            foreach (int area in Enumerable.Range(0, 2))
                            {
                                temp_y_96 = (write_heightLin[row_cunt_num] + write_heightLin[row_cunt_num + 1]) / 2.0f;
                                // Fifteen cells per row fill columns 3 to 17: even i2 prints a
                                // value and odd i2 the operator text between values, so each row
                                // reads A × ( Qy + Qs ) × Z × α × β × γ = Qr; nothing is computed
                                // here.
                                foreach (int i2 in Enumerable.Range(0, 15))
                                {
                                    temp_mozi_x = (writeLine[i2 + 3] + writeLine[i2 + 4]) / 2.0f - 2.0f;
                                    string temp_str5 = string.Empty;
                                    switch (i2)
                                    {
                                        case 0:
                                            temp_str5 = a_qy_qs_qr_q1_q2_Z_R0_db.a_p2.FirstOrDefault(d => d.Item1 == sutolyIndex && d.Item2 == i1IN && d.Item3 == area).Item4.ToString("f2");
                                            break;
                                        case 2:
                                            temp_str5 = a_qy_qs_qr_q1_q2_Z_R0_db.qy_p2.FirstOrDefault(d => d.Item1 == sutolyIndex && d.Item2 == i1IN && d.Item3 == area).Item4.ToString("f2");
                                            break;
                                        case 4:
                                            temp_str5 = a_qy_qs_qr_q1_q2_Z_R0_db.qs_p2.FirstOrDefault(d => d.Item1 == sutolyIndex && d.Item2 == i1IN && d.Item3 == area).Item4.ToString("f2");
                                            break;
                                        case 6:
                                            temp_str5 = a_qy_qs_qr_q1_q2_Z_R0_db.z_p2.FirstOrDefault(d => d.Item1 == sutolyIndex && d.Item2 == i1IN && d.Item3 == area).Item4.ToString("f2");
                                            break;
                                        case 8:
                                            temp_str5 = a_qy_qs_qr_q1_q2_Z_R0_db.alp_p2.FirstOrDefault(d => d.Item1 == sutolyIndex && d.Item2 == i1IN && d.Item3 == area).Item4.ToString("f2");
                                            break;
                                        case 10:
                                            temp_str5 = a_qy_qs_qr_q1_q2_Z_R0_db.bet_p2.FirstOrDefault(d => d.Item1 == sutolyIndex && d.Item2 == i1IN && d.Item3 == area).Item4.ToString("f2");
                                            break;
                                        case 12:
                                            temp_str5 = a_qy_qs_qr_q1_q2_Z_R0_db.gam_p2.FirstOrDefault(d => d.Item1 == sutolyIndex && d.Item2 == i1IN && d.Item3 == area).Item4.ToString("f2");
                                            break;
                                        case 14:
                                            temp_str5 = a_qy_qs_qr_q1_q2_Z_R0_db.qr_p2.FirstOrDefault(d => d.Item1 == sutolyIndex && d.Item2 == i1IN && d.Item3 == area).Item4.ToString("f2");
                                            break;
                                        case 1:
                                            temp_str5 = "× (";
                                            break;
                                        case 3:
                                            temp_str5 = "+";
                                            break;
                                        case 5:
                                            temp_str5 = ") ×";
                                            break;
                                        case 7:
                                        case 9:
                                        case 11:
                                            temp_str5 = "×";
                                            break;
                                        case 13:
                                            temp_str5 = "=";
                                            break;
                                    }

                                    wt.text.Add(new WriteLineText()
                                    {
                                        text = temp_str5,
                                        stringPoint = StringPoint.CenterCenter,
                                        font = new Tuple<string, float>("Times New Roman", 10.0f),
                                        IsOuttoEnd = false,
                                        pos = new PointF(temp_mozi_x, temp_y_96)
                                    });
                                }
                                row_cunt_num += 1;
                            }
                        }
                    }

                    // The cursor moves to this table's bottom rule, as in DemandStrengthFactor, so
                    // the next section starts below it.
                    bp_y = write_heightLin.Last();
                    hangar.Add(wt);
                }
            }
        }
    }
}
