/*
 * Lays out report section 5.3, the strength of walls with openings. It draws a heading, a
 * calculation-method line, a symbol legend and a ruled table, appends each drawable to hangar, and
 * moves the caller's vertical cursor bp_y past what it drew. Row counts per story and direction
 * (dms1) drive the horizontal rules, the vertical rules and the row position of every label.
 * Because of this, each pass walks stories and directions in the same order and keeps a running
 * row-rule index. Each story/direction block holds one row per wall in each of three areas,
 * followed by one total row. When no strength is present, a single placeholder line replaces the
 * table.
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
        //-----------------------------------------
        // 5.3
        private void OpenWallStrength(ref float bp_y, List<WriteGroup> hangar)
        {
            // Only entries with positive Sig_Qe are kept, so a direction without strength gets no
            // block. In a mixed structure story 1 is dropped here and again in every story loop
            // below.
            var datas = wm_.IsMixedStructure
            ? wm_.openWallStrengths.Where(d => d.Story > 1 && d.Sig_Qe > 0).ToList()
            : wm_.openWallStrengths.Where(d => d.Sig_Qe > 0).ToList();

            //-------------------------------------------------
            hangar.Add(new WriteLineText/*5.3*/
            {
                text = "5.3 その他の耐震要素による耐力(有開口壁)",
                IsContentsText = true,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(3))
            });
            // Registers the section in the table of contents as rank 1, number 53, with the same
            // text as the heading.
            this.contents.Add(new Contents() { Rank = 1, SectionNo = 53, Text = "5.3 その他の耐震要素による耐力(有開口壁)" });
            // AddVerticalSpacing advances bp_y past the heading before the method line is placed
            // at bp_y.
            this.AddVerticalSpacing(ref bp_y, 10.0);

            //-----------------------------------------
            hangar.Add(new WriteLineText/*計算手順*/
            {
                text = $"その他の耐力の算定 : {wm_.buildingOv_.Qe_method}",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF((Mm(3)), bp_y)
            });
            //-----------------------------------------
            if (datas.Sum(d => d.Sig_Qe) < 0.001)
            {
                // Every kept entry has Sig_Qe > 0, so the sum falls below 0.001 when datas is
                // empty or holds only tiny values. The placeholder sits 20 mm below the method
                // line, and bp_y moves by the same 20 mm before returning without a table.
                hangar.Add(new WriteLineText
                {
                    text = "配置要素はありません",
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(2 + DrawAria.Width / 2f, bp_y + Mm(20))
                });
                bp_y += Mm(20);
                return;
            }
            if (wm_.HasDiagonalWall)
            {
                // The diagonal-wall note gets its own 6 mm of spacing and is indented to 6 mm.
                this.AddVerticalSpacing(ref bp_y, 6.0);
                hangar.Add(new WriteLineText
                {
                    text = "斜め壁はその中点の位置に長辺方向の長さ成分を耐力要素として見込む。",
                    stringPoint = StringPoint.CenterLeft,
                    font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF((Mm(6)), bp_y)
                });
            }
            //-----------------------------------------
            bp_y -= Mm(10);
            // Legend rows as symbol/description pairs. bp_y was moved up 10 mm, so with y_d at
            // bp_y + 18 mm the first row lands 8 mm below where the cursor stood.
            List<Tuple<string, string>> strw = new List<Tuple<string, string>>();
            strw.Add(new Tuple<string, string>("座標", ": 開口部の配置通り位置 [mm]"));
            strw.Add(new Tuple<string, string>("Fw", ": 壁基準耐力 [kN/m]"));
            strw.Add(new Tuple<string, string>("L", ": 壁長 [m]"));
            strw.Add(new Tuple<string, string>("Qei", ": その他の耐震要素の耐力 [kN]"));
            strw.Add(new Tuple<string, string>("Qe", ": その他の耐震要素の合計 [kN]"));

            // Symbols start at 6 mm and descriptions at 14 mm; ps_y is the offset of the current
            // legend row from y_d.
            float ps_x = Mm(6);
            float pe_x = Mm(14);
            float y_d = bp_y + Mm(18);
            float ps_y = Mm(0);
            int ii = 0;
            strw.ForEach(d =>
            {
                // Rows are 6 mm apart at y_d + 0, 6, 12, 18 and 24 mm, so the last row ends up at
                // bp_y + 42 mm, above the table top at bp_y + 50 mm.
                if (ii > 0) ps_y += Mm(6);
                foreach (int mm in Enumerable.Range(0, 2))
                {
                    if (mm == 0)
                    {
                        // The first symbol is Japanese text and uses a Mincho font; the Latin
                        // symbols use Times New Roman.
                        var yp = ii == 0 ? new Tuple<string, float>("ＭＳ 明朝", 10.5f) : new Tuple<string, float>("Times New Roman", 10.5f);
                        hangar.Add(new WriteLineText
                        {
                            text = d.Item1,
                            stringPoint = StringPoint.CenterLeft,
                            font = yp,
                            IsOuttoEnd = false,
                            pos = new PointF(ps_x, ps_y + y_d)
                        });
                    }
                    else
                    {
                        hangar.Add(new WriteLineText
                        {
                            text = d.Item2,
                            stringPoint = StringPoint.CenterLeft,
                            font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(pe_x, ps_y + y_d)
                        });
                    }
                }
                ii++;
            });
            WriteTable tab1_ = new WriteTable();
            //---------------------
            float ps = 6;
            // Column rule x positions. Ten columns need eleven rules. The story, direction and
            // area columns are 10 mm each starting at x = 2. The rest of the width is split into
            // eight equal units, with the name column taking two units.
            List<float> collp = new List<float>();
            ps_x = 2; collp.Add(ps_x);
            ps_x += Mm(10); collp.Add(ps_x);
            ps_x += Mm(10); collp.Add(ps_x);
            ps_x += Mm(10); collp.Add(ps_x);

            // Example: if 2 + DrawAria.Width - ps_x is 160, addpos is 20. The name column is then
            // 40 wide, and the Fw, L, Qei and coordinate/number columns are 20 each. The Qe column
            // takes the last 20 up to the right edge added below.
            var addpos = (2 + (float)DrawAria.Width - ps_x) / 8;
            ps_x += addpos; collp.Add(ps_x);
            ps_x += addpos; collp.Add(ps_x);
            ps_x += (addpos * 2); collp.Add(ps_x);
            ps_x += addpos; collp.Add(ps_x);
            ps_x += addpos; collp.Add(ps_x);
            ps_x += addpos; collp.Add(ps_x);

            collp.Add(2 + (float)DrawAria.Width);
            tab1_.ColLinePos = collp;
            //---------------------
            var dms1 = new List<Tuple<int, bool, int[]>>();
            // Builds one dms1 entry per story and direction that has data: (story, true for X, row
            // counts).
            foreach (int i in Enumerable.Range(1, Story)) // L1-3,x,y
            {
                if (wm_.IsMixedStructure && i == 1) { continue; }
                foreach (string xy in new string[] { "X", "Y" })
                {
                    var bw = datas.FirstOrDefault(d => d.Story == i && d.Direct == xy);
                    if (bw != null)
                    {
                        var ds = new int[4];
                        foreach (int k in Enumerable.Range(0, 3))
                        {
                            ds[k] = bw.Info.Count(d => d.Area == k && d.Qei > 0);
                        }
                        // ds[0..2] are the wall rows in each area (walls with Qei > 0); ds[3] is
                        // the single total row. ds.Sum() is therefore the block height in rows,
                        // e.g. [2,0,1,1] gives 4 rows.
                        ds[3] = 1;
                        dms1.Add(new Tuple<int, bool, int[]>(i, xy == "X", ds));
                    }
                }
            }
            // collp2 holds the row rule y positions. In the collp3/Lines tuples, true marks a
            // horizontal rule (row index, from column rule, to column rule), and false marks a
            // vertical rule (column index, from row rule, to row rule).
            List<float> collp2 = new List<float>();
            var collp3 = new List<Tuple<bool, int, int, int>>();
            pe_x = collp.Last();
            // Table top is at bp_y + 50 mm. Row indices 0 and 1 are the full-width rules above and
            // below the 6 mm header row.
            ps_y = bp_y + Mm(50);
            collp2.Add(ps_y);
            collp3.Add(new Tuple<bool, int, int, int>(true, 0, 0, collp.Count - 1));
            ps_y += Mm(ps);
            collp2.Add(ps_y);
            collp3.Add(new Tuple<bool, int, int, int>(true, 1, 0, collp.Count - 1));
            ii = 2;
            foreach (int i in Enumerable.Range(1, Story)) // L1-3,x,y
            {
                if (wm_.IsMixedStructure && i == 1) { continue; }
                var s1 = dms1.Where(d => d.Item1 == i);

                // Index of the last row in this story across both directions, where a full-width
                // rule closes the story.
                int max_row = s1.Sum(d => d.Item3.Sum()) - 1;

                int row = 0;
                foreach (var dd in s1)
                {
                    int kk = 0;
                    foreach (var dc in dd.Item3.Select((count, index) => new { count, index }))
                    {
                        int lst = dc.count - 1;

                        foreach (int kc in Enumerable.Range(0, dc.count))
                        {
                            ps_y += Mm(ps);
                            collp2.Add(ps_y);
                            // Each rule sits under one row. Inside an area group it spans column
                            // rules 3 to 9, leaving the area and Qe cells merged. Under a group's
                            // last row it widens to 2..10. Under the total row (index 3) it starts
                            // at rule 1. Under the story's last row it starts at 0. Example
                            // [2,0,1,1] gives 3..9, 2..10, 2..10, then 1..10 or 0..10.
                            int dl = 3; int dr = collp.Count - 2;
                            if (lst <= kc) { dl--; dr++; }
                            if (dc.index == 3) { dl = 1; }
                            if (row == max_row) { dl = 0; }
                            collp3.Add(new Tuple<bool, int, int, int>(true, ii++, dl, dr));
                            row++;
                        }
                    }
                }
            }
            tab1_.RowLinePos = collp2;
            tab1_.Lines = collp3;
            //---------------------
            ii = tab1_.RowLinePos.Count - 1;
            // Vertical rules in the header row. Rules 7 and 8 are skipped there so that the × and
            // = signs can sit on them.
            foreach (int i in Enumerable.Range(0, collp.Count))
            {
                int a = 0;
                int b = ii;
                if (i == 7 || i == 8) { continue; }
                // Rules 3 to 6 go only through the header here. In the body they are drawn per
                // block below, so the total rows stay open.
                if (i >= 3 && i <= 6) { b = 1; }
                tab1_.Lines.Add(new Tuple<bool, int, int, int>(false, i, a, b));
            }
            ii = 1;
            dms1.ForEach(d =>
            {
                // Example: with ii = 1 and counts [2,0,1,1], jj = 4, so rules 3..8 run from row
                // rule 1 to 4 over the three wall rows. ii then becomes 5, skipping the total row,
                // which gets no inner rules and lets "合 計" span it.
                int jj = ii + d.Item3.Take(3).Sum();
                foreach (int i in Enumerable.Range(3, 6))
                {
                    tab1_.Lines.Add(new Tuple<bool, int, int, int>(false, i, ii, jj));
                }
                ii = jj + 1;
            });
            // Header labels are centred vertically in the header row. Each is centred in its
            // column minus 2, the same offset used for all centred cells.
            ps_y = (tab1_.RowLinePos[0] + tab1_.RowLinePos[1]) / 2;
            var str1_ = new List<string>() { "階", "方向", "領域", "座標", "壁番号", "名称", "Fw", "L", "Qei", "Qe" };
            ii = 0;
            foreach (var tt in str1_)
            {
                ps_x = (collp[ii] + collp[ii + 1]) / 2 - 2;
                // The first six headers are Japanese and use Mincho; Fw, L, Qei and Qe use Times
                // New Roman.
                var fs = ii < 6 ? new Tuple<string, float>("ＭＳ 明朝", 10.5f) : new Tuple<string, float>("Times New Roman", 10.5f);
                tab1_.text.Add(new WriteLineText
                {
                    text = tt,
                    stringPoint = StringPoint.CenterCenter,
                    font = fs,
                    IsOuttoEnd = false,
                    pos = new PointF(ps_x, ps_y)
                });
                ii++;
            }
            var str2_ = new List<string>() { "×", "=" };
            ii = 7;
            foreach (var tt in str2_)
            {
                // "×" on rule 7 and "=" on rule 8 stand between Fw, L and Qei, reading Fw × L =
                // Qei in the header.
                ps_x = collp[ii] - 2;
                tab1_.text.Add(new WriteLineText
                {
                    text = tt,
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("Times New Roman", 9f),
                    IsOuttoEnd = false,
                    pos = new PointF(ps_x, ps_y)
                });
                ii++;
            }
            ps_x = (collp[0] + collp[1]) / 2 - 2;
            ii = 1;
            foreach (int i in Enumerable.Range(1, Story)) // L1-3,x,y
            {
                if (wm_.IsMixedStructure && i == 1) { continue; }
                if (!datas.Exists(d => d.Story == i)) { continue; }

                // The story number goes in the first row of its block; ii then advances by all
                // rows the story occupies in both directions.
                ps_y = (collp2[ii] + collp2[ii + 1]) / 2;
                tab1_.text.Add(new WriteLineText
                {
                    text = i.ToString(),
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("Times New Roman", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(ps_x, ps_y)
                });
                ii += dms1.Where(d => d.Item1 == i).Sum(d => d.Item3.Sum());
            }

            ps_x = (collp[1] + collp[2]) / 2 - 2;
            ii = 1;
            foreach (int i in Enumerable.Range(1, Story)) // L1-3,x,y
            {
                if (wm_.IsMixedStructure && i == 1) { continue; }
                foreach (string xy in new string[] { "X", "Y" })
                {
                    if (!datas.Exists(d => d.Story == i && d.Direct == xy)) { continue; }

                    // The direction letter goes in the first row of its block; ii advances by that
                    // direction's rows, including its total row.
                    ps_y = (collp2[ii] + collp2[ii + 1]) / 2;
                    tab1_.text.Add(new WriteLineText
                    {
                        text = xy,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("Times New Roman", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(ps_x, ps_y)
                    });
                    ii += dms1.Where(d => d.Item1 == i && d.Item2 == (xy == "X")).Sum(d => d.Item3.Sum());
                }
            }
            ps_x = (collp[2] + collp[3]) / 2 - 2;
            ii = 1;
            // Area labels by index: X uses a/中/b and Y uses イ/中/ロ, with 中 in the middle for both.
            var str3_ = new string[] { "a", "中", "b" };
            var str4_ = new string[] { "イ", "中", "ロ" };
            foreach (int i in Enumerable.Range(1, Story)) // L1-3,x,y
            {
                if (wm_.IsMixedStructure && i == 1) { continue; }
                foreach (string xy in new string[] { "X", "Y" })
                {
                    // ds[3] is always 1, so the Sum test passes for any existing entry; only
                    // directions without a dms1 entry are skipped.
                    if (!dms1.Exists(d => d.Item1 == i && d.Item2 == (xy == "X") && d.Item3.Sum() > 0)) { continue; }

                    foreach (int ll in Enumerable.Range(0, 3))
                    {
                        // Areas without walls get no label and no rows, so ii does not move for
                        // them.
                        if (!dms1.Exists(d => d.Item1 == i && d.Item2 == (xy == "X") && d.Item3[ll] > 0)) { continue; }
                        var str5_ = xy == "X" ? str3_[ll] : str4_[ll];

                        ps_y = (collp2[ii] + collp2[ii + 1]) / 2;
                        tab1_.text.Add(new WriteLineText
                        {
                            text = str5_.ToString(),
                            stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                            IsOuttoEnd = false,
                            pos = new PointF(ps_x, ps_y)
                        });
                        // Moves past the area's wall rows to the next area's first row.
                        ii += dms1.FirstOrDefault(d => d.Item1 == i && d.Item2 == (xy == "X")).Item3[ll];
                    }
                    // Skips the direction's total row.
                    ii++;
                }
            }
            //-------------------------------
            //-------------------------------
            ii = 1;
            // Body text, one row per wall, using the same running row index as the rules. Within
            // an entry, rows go area by area, and then comes the total row.
            foreach (var lk in datas)
            {
                foreach (var l1 in Enumerable.Range(0, 3)) // a 中 b
                {
                    foreach (var gg in lk.Info.Where(d => d.Area == l1 && d.Qei > 0))
                    {
                        foreach (var jj in Enumerable.Range(3, 6))
                        {
                            // The name column (5) is left-aligned 2 units inside its left rule in
                            // Mincho. The other cells are centred in Times New Roman, with Fw, L
                            // and Qei shown to two decimals.
                            var fs = jj == 5 ? new Tuple<string, float>("ＭＳ 明朝", 9.5f) : new Tuple<string, float>("Times New Roman", 9.5f);
                            string s1 = string.Empty;
                            switch (jj)
                            {
                                case 3: s1 = gg.Pos.ToString(); break;
                                case 4: s1 = gg.No.ToString(); break;
                                case 5: s1 = gg.Name; break;
                                case 6: s1 = gg.Fw.ToString("f2"); break;
                                case 7: s1 = gg.L.ToString("f2"); break;
                                case 8: s1 = gg.Qei.ToString("f2"); break;
                            }
                            if (jj == 5)
                            {
                                ps_x = collp[jj] + 2;
                            }
                            else
                            {
                                ps_x = (collp[jj] + collp[jj + 1]) / 2 - 2;
                            }
                            StringPoint st____ = jj == 5 ? StringPoint.CenterLeft : StringPoint.CenterCenter;
                            ps_y = (collp2[ii] + collp2[ii + 1]) / 2;
                            tab1_.text.Add(new WriteLineText
                            {
                                text = s1,
                                stringPoint = st____,
                                font = fs,
                                IsOuttoEnd = false,
                                pos = new PointF(ps_x, ps_y)
                            });
                        }
                        // One row consumed per wall.
                        ii++;
                    }
                    if (lk.Sig_AreaQe[l1] > 0)
                    {
                        // The area subtotal goes in the Qe column on the area's last wall row
                        // (between rules ii-1 and ii). Rules inside an area stop before the Qe
                        // column, so this cell is merged down the group.
                        ps_y = (collp2[ii - 1] + collp2[ii]) / 2;
                        tab1_.text.Add(new WriteLineText
                        {
                            text = lk.Sig_AreaQe[l1].ToString("f2"),
                            stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("Times New Roman", 9.5f),
                            IsOuttoEnd = false,
                            pos = new PointF((collp[9] + collp[10]) / 2 - 2, ps_y)
                        });
                    }
                }
                // The total row follows the last area group. Sig_Qe goes in the Qe column and "合
                // 計" is centred across rules 2 to 9.
                ps_y = (collp2[ii] + collp2[ii + 1]) / 2;
                tab1_.text.Add(new WriteLineText
                {
                    text = lk.Sig_Qe.ToString("f2"),
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("Times New Roman", 9.5f),
                    IsOuttoEnd = false,
                    pos = new PointF((collp[9] + collp[10]) / 2 - 2, ps_y)
                });
                tab1_.text.Add(new WriteLineText
                {
                    text = "合 計",
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
                    IsOuttoEnd = false,
                    pos = new PointF((collp[2] + collp[9]) / 2 - 2, ps_y)
                });
                // One row consumed by the total before the next entry.
                ii++;
            }

            // Moves the caller's cursor to the bottom rule of the table before the table is
            // queued.
            bp_y = collp2.Last();
            hangar.Add(tab1_);
        }
    }
}
