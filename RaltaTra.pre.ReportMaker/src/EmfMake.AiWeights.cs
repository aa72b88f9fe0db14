/*
 * Builds three per-story tables for the Ai part of the report: unit weights, floor areas and loads
 * per unit floor area. Each method adds heading texts and a WriteTable to the caller's hangar
 * list. The rows come from wm_.demandSt_AiInfo_, or from wm_.demandSt_AiInfo_heavySnow when
 * IsHeavySnow is set. All three tables use one layout: a narrow story column, then equal-width
 * data columns across DrawAria.Width, a header row, and one row per story from Story down to 1.
 * bp_y is passed by ref: each method reads it as the top of its section and leaves it just above
 * its table's bottom line, so successive calls stack the sections vertically.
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
        /// 単位床面積当たりの重量
        /// </summary>
        private void UnitWeight_Ai(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {
            // Only the ordinary case carries the section number 3 in its title. The heavy-snow run
            // gets a plain title and, below, no table-of-contents entry.
            string title;
            if (!IsHeavySnow)
            {
                title = "3. 必要耐力の算定";
            }
            else
            {
                title = "必要耐力の算定(多雪)";
            }
            // The title sits Mm(3) below the incoming bp_y, the subtitle and unit label at Mm(10),
            // and the table top at Mm(14). Every position in this method is an offset from that
            // one bp_y value.
            hangar.Add(new WriteLineText()
            {
                text = string.Format("{0}", title),
                IsContentsText = true,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"ＭＳ ゴシック", 12f),
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(3))
            });

            // 目次作成
            if (!IsHeavySnow)
            {
                // contents is shared class state, so each ordinary-case call appends another
                // rank-0 entry numbered 3.
                contents.Add(new Contents() { Rank = 0, SectionNo = 3, Text = title });
            }

            hangar.Add(new WriteLineText()
            {
                text = "各階の単位床面積当たりの重量",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"ＭＳ ゴシック", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(10))
            });


            // The unit is drawn as two texts. "[kN/m ]" leaves a gap for the exponent, and the "2"
            // at x 241 fills that gap in a size-6 font, raised 4 units instead of 1, so it reads
            // as a superscript. The two x positions must move together.
            hangar.Add(new WriteLineText()
            {
                text = "[kN/m ]",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"Times New Roman", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(203, bp_y + Mm(10) - 1f)
            });
            hangar.Add(new WriteLineText()
            {
                text = "2",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"Times New Roman", 6f),
                IsOuttoEnd = false,
                pos = new PointF(241, bp_y + Mm(10) - 4f)
            });

            // Columns: cp[0] = 2 is the left edge, cp[1] = 2 + Mm(8) closes the story column, and
            // the rest of the width up to 2 + DrawAria.Width is split into five equal data
            // columns. For example, if DrawAria.Width were 500 and Mm(8) were 30, addW = (502 -
            // 32) / 5 = 94, and the loop yields lines at 32, 126, 220, 314, 408 and 502.
            WriteTable table = new WriteTable();
            float XX = 0;
            float YY = 0;
            float wide = 6f;

            List<float> cp = new List<float>();
            XX = 2;
            cp.Add(XX);
            XX += Mm(8);
            cp.Add(XX);
            // The divisor 5 matches the five data values read per story and the five header labels
            // after the story label.
            float addW = (2 + DrawAria.Width - XX) / 5;
            foreach (var i in Enumerable.Range(0, 5))
            {
                XX += addW;
                cp.Add(XX);
            }
            cp.Add(2 + DrawAria.Width);   // 右端
            table.ColLinePos = cp;

            // rp[0] is the table top, rp[1] closes the header row, and each further entry closes
            // one story row, every row Mm(wide) tall. With Story = 2 there are four row lines and
            // three rows.
            List<float> rp = new List<float>();
            // Each ln tuple is a flag, a position index, and a start and end index. The true
            // entries here take a row index into rp and span column indices 0 to cp.Count - 1.
            // count advances so each entry refers to the rp value added just before it.
            List<Tuple<bool, int, int, int>> ln = new List<Tuple<bool, int, int, int>>();
            int count = 0;

            YY = bp_y + Mm(14);
            rp.Add(YY);
            ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));

            YY += Mm(wide);
            rp.Add(YY);
            ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));

            // Only the iteration count matters in this loop. Story = 0 leaves just the header row,
            // and a negative Story makes Enumerable.Range throw.
            foreach (var i in Enumerable.Range(1, Story).Reverse())
            {
                YY += Mm(wide);
                rp.Add(YY);
                ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));
            }

            table.RowLinePos = rp;
            table.Lines = ln;

            // count now holds the last row index. Each false entry added next takes one column
            // index and spans rows 0 to the bottom, giving one vertical line per cp entry.
            count = table.RowLinePos.Count - 1;

            foreach (var i in Enumerable.Range(0, cp.Count()))
            {
                table.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, count));
            }

            // Each header tuple holds text, font kind, x and y. x is the midpoint of two adjacent
            // column lines shifted left by 2; y is the middle of the header row. Every header here
            // uses font kind 0.
            var ts = new List<Tuple<string, int, float, float>>();
            XX = (cp[0] + cp[1]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("階", 0, XX, YY));

            XX = (cp[1] + cp[2]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("屋根", 0, XX, YY));

            XX = (cp[2] + cp[3]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("外壁", 0, XX, YY));

            XX = (cp[3] + cp[4]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("内壁", 0, XX, YY));

            XX = (cp[4] + cp[5]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("床", 0, XX, YY));

            XX = (cp[5] + cp[6]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("積載", 0, XX, YY));

            foreach (var t in ts)
            {
                // Font kind 0 gives ＭＳ 明朝 10.5, kind 1 gives Times New Roman 10.5, and kind 2
                // gives Times New Roman 6. Any other kind leaves font null.
                Tuple<string, float> font = null;
                switch (t.Item2)
                {
                    case 0:
                        font = new Tuple<string, float>(@"ＭＳ 明朝", 10.5f);
                        break;
                    case 1:
                        font = new Tuple<string, float>(@"Times New Roman", 10.5f);
                        break;
                    case 2:
                        font = new Tuple<string, float>(@"Times New Roman", 6f);
                        break;
                }
                table.text.Add(new WriteLineText()
                {
                    text = t.Item1,
                    stringPoint = StringPoint.CenterCenter,
                    font = font,
                    IsOuttoEnd = false,
                    pos = new PointF(t.Item3, t.Item4)
                });
                count++;
            }

            // Story labels run from Story down to 1, so the top story takes the first row under
            // the header. Row count spans rp[count] to rp[count + 1], starting at 1 because rp[0]
            // to rp[1] is the header. With Story = 3, story 3 sits between rp[1] and rp[2], and
            // story 1 between rp[3] and rp[4].
            XX = (cp[0] + cp[1]) / 2 - 2;
            count = 1;
            foreach (var st_ in Enumerable.Range(1, Story).Reverse())
            {
                YY = (rp[count] + rp[count + 1]) / 2;
                table.text.Add(new WriteLineText()
                {
                    text = st_.ToString(),
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>(@"Times New Roman", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(XX, YY)
                });
                count++;
            }

            // Each WeightTable entry pairs a story number (Item1) with its values (Item2). The
            // first five values fill the data columns in header order.
            var dt = (!IsHeavySnow) ?
                wm_.demandSt_AiInfo_.WeightTable :
                wm_.demandSt_AiInfo_heavySnow.WeightTable;
            count = 1;
            foreach (var st_ in Enumerable.Range(1, Story).Reverse())
            {
                // FirstOrDefault returns null when no entry has this story number, and d.Item2 is
                // then dereferenced. So the list needs an entry for every story from 1 to Story,
                // each with at least five values.
                Tuple<int, double[]> d = dt.FirstOrDefault(e => e.Item1 == st_);
                YY = (rp[count] + rp[count + 1]) / 2;
                foreach (var i in Enumerable.Range(0, 5))
                {
                    // Data column i is centred between cp[i + 1] and cp[i + 2], one column right
                    // of the story label.
                    XX = (cp[i + 1] + cp[i + 2]) / 2 - 2;
                    // Values print with two decimals. On story 1, the last two columns (床 and 積載)
                    // print "-" instead of the stored value.
                    string s = d.Item2[i].ToString("f2");
                    if (st_ == 1)
                    {
                        if (i >= 3)
                        {
                            s = "-";
                        }
                    }
                    table.text.Add(new WriteLineText()
                    {
                        text = s,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>(@"Times New Roman", 9.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(XX, YY)
                    });
                }
                count++;
            }

            // bp_y ends Mm(3) above the bottom table line, and the next section measures its own
            // offsets from there.
            bp_y = rp.Last() - Mm(3);

            // The table goes in after the heading texts, so hangar receives the title, subtitle,
            // unit label and then the table, in that order.
            hangar.Add(table);

        }

        /// <summary>
        /// 各階の面積
        /// </summary>
        private void UseArea_Ai(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {

            // No section title or contents entry here. The subtitle and table use the same offsets
            // from the incoming bp_y as the other two methods.
            hangar.Add(new WriteLineText()
            {
                text = "各階の面積",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"ＭＳ ゴシック", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(10))
            });

            // The m² label is built the same way: "[m ]" at x 75 with a small raised "2" at x 91
            // in the gap.
            hangar.Add(new WriteLineText()
            {
                text = "[m ]",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"Times New Roman", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(75, bp_y + Mm(10) - 1f)
            });
            hangar.Add(new WriteLineText()
            {
                text = "2",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"Times New Roman", 6f),
                IsOuttoEnd = false,
                pos = new PointF(91, bp_y + Mm(10) - 4f)
            });

            WriteTable table = new WriteTable();
            float XX = 0;
            float YY = 0;
            float wide = 6f;

            List<float> cp = new List<float>();
            XX = 2;
            cp.Add(XX);
            XX += Mm(8);
            cp.Add(XX);
            // Four equal data columns here, not five, matching the four area values shown per
            // story.
            float addW = (2 + DrawAria.Width - XX) / 4;
            foreach (var i in Enumerable.Range(0, 4))
            {
                XX += addW;
                cp.Add(XX);
            }
            cp.Add(2 + DrawAria.Width);   // 右端
            table.ColLinePos = cp;

            List<float> rp = new List<float>();
            List<Tuple<bool, int, int, int>> ln = new List<Tuple<bool, int, int, int>>();
            int count = 0;

            YY = bp_y + Mm(14);
            rp.Add(YY);
            ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));

            YY += Mm(wide);
            rp.Add(YY);
            ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));

            foreach (var i in Enumerable.Range(1, Story).Reverse())
            {
                YY += Mm(wide);
                rp.Add(YY);
                ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));
            }

            table.RowLinePos = rp;
            table.Lines = ln;

            count = table.RowLinePos.Count - 1;

            foreach (var i in Enumerable.Range(0, cp.Count()))
            {
                table.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, count));
            }

            // The header order 床, 屋根, バルコニー×0.4, 小屋裏物置 must stay in step with the index mapping in
            // the data loop below.
            var ts = new List<Tuple<string, int, float, float>>();
            XX = (cp[0] + cp[1]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("階", 0, XX, YY));

            XX = (cp[1] + cp[2]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("床", 0, XX, YY));

            XX = (cp[2] + cp[3]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("屋根", 0, XX, YY));

            XX = (cp[3] + cp[4]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("バルコニー×0.4", 0, XX, YY));

            XX = (cp[4] + cp[5]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("小屋裏物置", 0, XX, YY));

            foreach (var t in ts)
            {
                Tuple<string, float> font = null;
                switch (t.Item2)
                {
                    case 0:
                        font = new Tuple<string, float>(@"ＭＳ 明朝", 10.5f);
                        break;
                    case 1:
                        font = new Tuple<string, float>(@"Times New Roman", 10.5f);
                        break;
                    case 2:
                        font = new Tuple<string, float>(@"Times New Roman", 6f);
                        break;
                }
                table.text.Add(new WriteLineText()
                {
                    text = t.Item1,
                    stringPoint = StringPoint.CenterCenter,
                    font = font,
                    IsOuttoEnd = false,
                    pos = new PointF(t.Item3, t.Item4)
                });
                count++;
            }

            XX = (cp[0] + cp[1]) / 2 - 2;
            count = 1;
            foreach (var st_ in Enumerable.Range(1, Story).Reverse())
            {
                YY = (rp[count] + rp[count + 1]) / 2;
                table.text.Add(new WriteLineText()
                {
                    text = st_.ToString(),
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>(@"Times New Roman", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(XX, YY)
                });
                count++;
            }

            // Areas come from SupportW_info, the same per-story list AreaWeight_Ai reads, chosen
            // by the snow flag.
            var dt = (!IsHeavySnow) ?
                wm_.demandSt_AiInfo_.SupportW_info :
                wm_.demandSt_AiInfo_heavySnow.SupportW_info;
            count = 1;
            foreach (var st_ in Enumerable.Range(1, Story).Reverse())
            {
                Tuple<int, double[]> d = dt.FirstOrDefault(e => e.Item1 == st_);
                YY = (rp[count] + rp[count + 1]) / 2;
                foreach (var i in Enumerable.Range(0, 4))
                {
                    XX = (cp[i + 1] + cp[i + 2]) / 2 - 2;
                    // The four columns map to array positions 0, 1, 12 and 14, so each story's
                    // Item2 needs at least 15 values. For example, the バルコニー×0.4 column (i = 2)
                    // shows Item2[12]. No cell is replaced by "-" in this table.
                    int index = 0;
                    switch (i)
                    {
                        case 0:
                            index = 0;
                            break;
                        case 1:
                            index = 1;
                            break;
                        case 2:
                            index = 12;
                            break;
                        case 3:
                            index = 14;
                            break;
                    }
                    string s = d.Item2[index].ToString("f2");
                    table.text.Add(new WriteLineText()
                    {
                        text = s,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>(@"Times New Roman", 9.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(XX, YY)
                    });
                }
                count++;
            }

            // Same bp_y update as the other tables, so a following section starts just above this
            // table's bottom line.
            bp_y = rp.Last() - Mm(3);

            hangar.Add(table);

        }

        /// <summary>
        /// 各階の単位床面積当たりの荷重量
        /// </summary>
        private void AreaWeight_Ai(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {
            // Subtitle for loads per unit floor area. Its unit label follows at x 215, with the
            // raised "2" at x 253.
            hangar.Add(new WriteLineText()
            {
                text = "各階の単位床面積当たりの荷重量",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"ＭＳ ゴシック", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(10))
            });

            hangar.Add(new WriteLineText()
            {
                text = "[kN/m ]",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"Times New Roman", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(215, bp_y + Mm(10) - 1f)
            });
            hangar.Add(new WriteLineText()
            {
                text = "2",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>(@"Times New Roman", 6f),
                IsOuttoEnd = false,
                pos = new PointF(253, bp_y + Mm(10) - 4f)
            });

            WriteTable table = new WriteTable();
            float XX = 0;
            float YY = 0;
            float wide = 6f;

            List<float> cp = new List<float>();
            XX = 2;
            cp.Add(XX);
            XX += Mm(8);
            cp.Add(XX);
            // Five data columns again, for 上階内外壁, 下階内外壁, 床・積載, 屋根 and 積雪.
            float addW = (2 + DrawAria.Width - XX) / 5;
            foreach (var i in Enumerable.Range(0, 5))
            {
                XX += addW;
                cp.Add(XX);
            }
            cp.Add(2 + DrawAria.Width);   // 右端
            table.ColLinePos = cp;

            List<float> rp = new List<float>();
            List<Tuple<bool, int, int, int>> ln = new List<Tuple<bool, int, int, int>>();
            int count = 0;

            YY = bp_y + Mm(14);
            rp.Add(YY);
            ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));

            YY += Mm(wide);
            rp.Add(YY);
            ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));

            foreach (var i in Enumerable.Range(1, Story).Reverse())
            {
                YY += Mm(wide);
                rp.Add(YY);
                ln.Add(new Tuple<bool, int, int, int>(true, count++, 0, cp.Count - 1));
            }

            table.RowLinePos = rp;
            table.Lines = ln;

            count = table.RowLinePos.Count - 1;

            foreach (var i in Enumerable.Range(0, cp.Count()))
            {
                table.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, count));
            }

            var ts = new List<Tuple<string, int, float, float>>();
            XX = (cp[0] + cp[1]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("階", 0, XX, YY));

            XX = (cp[1] + cp[2]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("上階内外壁", 0, XX, YY));

            XX = (cp[2] + cp[3]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("下階内外壁", 0, XX, YY));

            XX = (cp[3] + cp[4]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("床・積載", 0, XX, YY));

            XX = (cp[4] + cp[5]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("屋根", 0, XX, YY));

            XX = (cp[5] + cp[6]) / 2 - 2;
            YY = (rp[0] + rp[1]) / 2;
            ts.Add(new Tuple<string, int, float, float>("積雪", 0, XX, YY));

            foreach (var t in ts)
            {
                Tuple<string, float> font = null;
                switch (t.Item2)
                {
                    case 0:
                        font = new Tuple<string, float>(@"ＭＳ 明朝", 10.5f);
                        break;
                    case 1:
                        font = new Tuple<string, float>(@"Times New Roman", 10.5f);
                        break;
                    case 2:
                        font = new Tuple<string, float>(@"Times New Roman", 6f);
                        break;
                }
                table.text.Add(new WriteLineText()
                {
                    text = t.Item1,
                    stringPoint = StringPoint.CenterCenter,
                    font = font,
                    IsOuttoEnd = false,
                    pos = new PointF(t.Item3, t.Item4)
                });
                count++;
            }

            XX = (cp[0] + cp[1]) / 2 - 2;
            count = 1;
            foreach (var st_ in Enumerable.Range(1, Story).Reverse())
            {
                YY = (rp[count] + rp[count + 1]) / 2;
                table.text.Add(new WriteLineText()
                {
                    text = st_.ToString(),
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>(@"Times New Roman", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(XX, YY)
                });
                count++;
            }

            // Reads the same SupportW_info list as UseArea_Ai, but from other positions in each
            // Item2 array.
            var dt = (!IsHeavySnow) ?
                wm_.demandSt_AiInfo_.SupportW_info :
                wm_.demandSt_AiInfo_heavySnow.SupportW_info;

            count = 1;
            foreach (var st_ in Enumerable.Range(1, Story).Reverse())
            {
                Tuple<int, double[]> d = dt.FirstOrDefault(e => e.Item1 == st_);
                YY = (rp[count] + rp[count + 1]) / 2;
                foreach (var i in Enumerable.Range(0, 5))
                {
                    XX = (cp[i + 1] + cp[i + 2]) / 2 - 2;
                    // Position 6 is skipped. Columns 0, 1 and 2 read Item2[3], [4] and [5];
                    // columns 3 and 4 read Item2[7] and [8]. For example, i = 3 gives 3 + 4 = 7.
                    int index = (i < 3) ? i + 3 : i + 4;
                    string s = d.Item2[index].ToString("f2");
                    // On the top story (st_ == Story), the 上階内外壁 and 床・積載 columns print "-". Every
                    // other cell shows its value with two decimals.
                    if (st_ == Story)
                    {
                        if (i == 0 || i == 2)
                        {
                            s = "-";
                        }
                    }
                    table.text.Add(new WriteLineText()
                    {
                        text = s,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>(@"Times New Roman", 9.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(XX, YY)
                    });
                }
                count++;
            }

            // bp_y again ends Mm(3) above the bottom table line, ready for whatever section the
            // caller draws next.
            bp_y = rp.Last() - Mm(3);

            hangar.Add(table);

        }
    }
}
