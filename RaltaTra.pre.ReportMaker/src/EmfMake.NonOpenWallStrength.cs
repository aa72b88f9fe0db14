/*
 * Lays out report section 5.2, the table of strengths of walls without openings, as drawing
 * objects appended to the caller's output list, and moves the shared vertical cursor bp_y down
 * past them. It takes per-story, per-direction wall data from wm_ (the normal set or the
 * heavy-snow set) and writes a heading, a contents entry in the normal case, a symbol legend and
 * notes. The table is then built in passes that must agree. A counting pass reserves rows per area
 * plus one total row for each story/direction group, and flags the first row of every two-row
 * wall. Later passes turn those counts into row positions, ruling lines, labels and cell values,
 * walking the same wall lists in the same order so each value lands on its reserved row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        /// <summary>
        /// bp_y is read and written: on return it is the bottom of the table, or 20 mm further down
        /// when only the empty message is printed. IsHeavySnow selects the data set and the heading
        /// text, and IsSimpleMethod adds one extra note line.
        /// </summary>
        private void NonOpenWallStrength(ref float bp_y, List<WriteGroup> hangar, bool IsSimpleMethod, bool IsHeavySnow)
        {
            // Groups whose total Sig_Qw is not positive are dropped here, so later lookups return
            // null for them and they print as "要素なし" with 0.00. For a mixed structure, story 1 is
            // also excluded, matching the story loops below that skip it.
            var datas = wm_.IsMixedStructure
                ? (!IsHeavySnow
                    ? wm_.nonOpenWallStrengths.Where(d => d.Story > 1 && d.Sig_Qw > 0).ToList()
                    : wm_.nonOpenWallStrengths_heavySnow.Where(d => d.Story > 1 && d.Sig_Qw > 0).ToList())
                : (!IsHeavySnow
                    ? wm_.nonOpenWallStrengths.Where(d => d.Sig_Qw > 0).ToList()
                    : wm_.nonOpenWallStrengths_heavySnow.Where(d => d.Sig_Qw > 0).ToList());
            hangar.Add(new WriteLineText() { text = (!IsHeavySnow ? "5.2 無開口壁による耐力等" : "5.2 無開口壁による耐力等(多雪)"), IsContentsText = true, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ ゴシック", 10.5F), IsOuttoEnd = false, pos = new PointF(0, bp_y + Mm(3)) });
            // Only the normal run registers the contents entry, so the heavy-snow variant of 5.2
            // does not add a second contents line.
            if (!IsHeavySnow)
            {
                contents.Add(new Contents()
                {
                    Rank = 1,
                    SectionNo = 52,
                    Text = "5.2 無開口壁による耐力等"
                });
            }
            // Because datas already keeps only positive totals, this sum is effectively below the
            // threshold only when no group remains; the table is then replaced by a single centred
            // message.
            if (datas.Sum(d => d.Sig_Qw) < 0.001)
            {
                hangar.Add(new WriteLineText() { text = "配置要素はありません", stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("ＭＳ 明朝", 10.5F), IsOuttoEnd = false, pos = new PointF(2 + DrawAria.Width / 2f, bp_y + Mm(20)) });
                bp_y += Mm(20);
                return;
            }
            // The note is placed at the spaced cursor, and the cursor is then pulled back 2 mm so
            // the content that follows sits closer to it.
            if (wm_.HasDiagonalWall)
            {
                AddVerticalSpacing(ref bp_y, 10D);
                hangar.Add(new WriteLineText() { text = "斜め壁はその中点の位置に長辺方向の長さ成分を耐力要素として見込む。", stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ 明朝", 10.5F), IsOuttoEnd = false, pos = new PointF(Mm(6), bp_y) });
                bp_y -= Mm(2);
            }
            // Legend rows: each symbol is drawn at 6 mm and its explanation at 18 mm, with rows 6
            // mm apart starting 10 mm below the cursor. bp_y itself is not moved by the legend;
            // the later offsets of 54 and 60 mm leave room for it.
            List<Tuple<string, string>> sub = new List<Tuple<string, string>>();
            sub.Add(new Tuple<string, string>("壁", ": 壁番号(構成記号)"));
            sub.Add(new Tuple<string, string>("座標", ": 無開口壁の配置通り位置 [mm]"));
            sub.Add(new Tuple<string, string>("Sw", ": 壁基準剛性 [kN/rad./m]"));
            sub.Add(new Tuple<string, string>("接合部", ": 柱接合部仕様(両端の柱接合部仕様のうち、性能の低い方の仕様)"));
            sub.Add(new Tuple<string, string>("Fw", ": 壁基準耐力 [kN/m]"));
            sub.Add(new Tuple<string, string>("Kj", ": 接合部低減係数"));
            sub.Add(new Tuple<string, string>("L", ": 壁長 [m]"));
            sub.Add(new Tuple<string, string>("Qwi", ": 各壁の耐力 [kN]"));
            sub.Add(new Tuple<string, string>("Qw", ": 領域内の壁の耐力の合計 [kN]"));
            float ps_x = Mm(6), pe_x = Mm(18), y_d = bp_y + Mm(10), ps_y = Mm(0);
            int ii = 0;
            sub.ForEach(d =>
            {
                if (ii > 0)
                {
                    ps_y += Mm(6);
                }
                foreach (int n in Enumerable.Range(0, 2))
                {
                    if (n == 0)
                    {
                        // Entries 0, 1 and 3 (壁, 座標, 接合部) are Japanese words and use the Mincho
                        // font; the rest are symbols set in Times New Roman.
                        Tuple<string, float> font = ii <= 1 || ii == 3
                            ? new Tuple<string, float>("ＭＳ 明朝", 10.5F)
                            : new Tuple<string, float>("Times New Roman", 10.5F);
                        hangar.Add(new WriteLineText() { text = d.Item1, stringPoint = StringPoint.CenterLeft, font = font, IsOuttoEnd = false, pos = new PointF(ps_x, ps_y + y_d) });
                    }
                    else
                    {
                        hangar.Add(new WriteLineText() { text = d.Item2, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ 明朝", 10.5F), IsOuttoEnd = false, pos = new PointF(pe_x, ps_y + y_d) });
                    }
                }
                ii++;
            });
            // Column boundaries, from left to right: left edge, story, direction, area, wall,
            // coordinate, pillar 1, pillar 2, foundation. That gives ColPos indices 0 to 8 at
            // fixed widths. The remaining width is then shared by six equal columns.
            WriteTable tab1_ = new WriteTable();
            {
                float area_y = 6;
                List<float> ColPos = new List<float>();
                ps_x = 2; // 左マージン
                ColPos.Add(ps_x); // 左端
                foreach (int n in Enumerable.Range(0, 1))
                {
                    ps_x += Mm(8);
                    ColPos.Add(ps_x); // 階
                    ps_x += Mm(10);
                    ColPos.Add(ps_x); // X/Y
                    ps_x += Mm(10);
                    ColPos.Add(ps_x); // 領域
                }
                foreach (int n in Enumerable.Range(0, 1))
                {
                    ps_x += Mm(20);
                    ColPos.Add(ps_x); // 壁
                    ps_x += Mm(10);
                    ColPos.Add(ps_x); // 座標
                    ps_x += Mm(10);
                    ColPos.Add(ps_x); // 柱1
                    ps_x += Mm(10);
                    ColPos.Add(ps_x); // 柱2
                    ps_x += Mm(10);
                    ColPos.Add(ps_x); // 基礎
                }
                // The leftover width is divided by six even though only five boundaries are added
                // in the loop: the sixth share is the Qw column, which runs from ColPos[13] to the
                // right edge. This gives 15 boundaries and 14 columns, indexed 0 to 13 in the
                // passes below.
                float wd = (2 + DrawAria.Width - ps_x) / 6;
                foreach (int n in Enumerable.Range(0, 5))
                {
                    ps_x += wd;
                    ColPos.Add(ps_x); // 接合部, Fw, Kj, L, Qwi
                }
                ColPos.Add(2 + DrawAria.Width); // 右端
                tab1_.ColLinePos = ColPos;
                AddVerticalSpacing(ref bp_y, 10D);
                // The notes are drawn 54 mm below the spaced cursor, inside the gap left above the
                // table, which starts 60 mm below it.
                hangar.Add(new WriteLineText() { text = "注) ・建物概要と異なる基礎仕様を設定した壁に対しては、別途根拠を示すこと。", stringPoint = StringPoint.TopLeft, font = new Tuple<string, float>("ＭＳ 明朝", 10F), IsOuttoEnd = false, pos = new PointF(Mm(4), bp_y + Mm(54)) });
                if (IsSimpleMethod)
                {
                    // 標準メソッドの場合は通し柱の影響を考慮しない旨の注釈文を入れる
                    AddVerticalSpacing(ref bp_y, 6D);
                    hangar.Add(new WriteLineText() { text = "    ・標準法では、建物概要の柱接合部仕様を用いて耐力を評価し、通し柱は考慮しない。", stringPoint = StringPoint.TopLeft, font = new Tuple<string, float>("ＭＳ 明朝", 10F), IsOuttoEnd = false, pos = new PointF(Mm(4), bp_y + Mm(54)) });
                }
                // Counting pass. read holds one entry per (story, direction): story, isX, and row
                // counts for areas 0 to 2, with index 3 always 1 for the total row. readno holds
                // one flag per table row, in row order: 0 marks the upper row of a wall that needs
                // two rows, and 1 marks every other row.
                List<Tuple<int, bool, int[]>> read = new List<Tuple<int, bool, int[]>>();
                List<int> readno = new List<int>();
                foreach (int story in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && story == 1)
                    {
                        continue;
                    }
                    foreach (string xy in new string[] { "X", "Y" })
                    {
                        var item = datas.FirstOrDefault(d => d.Story == story && d.Direct == xy);
                        int[] cnt = new int[4];
                        // nullまたはQw=0は領域分けしない
                        if (item == null)
                        {
                            // A group with no qualifying data still reserves its total row, so
                            // every story/direction pair gets at least one row.
                            cnt[0] = 0;
                            cnt[1] = 0;
                            cnt[2] = 0;
                            cnt[3] = 1;
                            readno.Add(1);
                        }
                        else
                        {
                            foreach (int area in Enumerable.Range(0, 3))
                            {
                                int cc = 0;
                                // Only walls with Qwi > 0 get rows. The value pass below applies
                                // the same filter in the same order, so the two passes stay
                                // aligned row by row.
                                foreach (var wall in item.Info.Where(d => d.Area == area && d.Qwi > 0))
                                {
                                    // A wall with both Fw and Fw2 positive takes two rows, one per
                                    // strength/reduction pair. For example, one such wall plus one
                                    // ordinary wall in area 0 gives cnt[0] = 3 and readno flags 0,
                                    // 1, 1.
                                    int cs = wall.Fw > 0.00001 && wall.Fw2 > 0.00001 ? 2 : 1;
                                    if (cs == 1)
                                    {
                                        readno.Add(1);
                                    }
                                    else
                                    {
                                        readno.Add(0);
                                        readno.Add(1);
                                    }
                                    cc += cs;
                                }
                                cnt[area] = cc;
                            }
                            cnt[3] = 1;
                            readno.Add(1);
                        }
                        read.Add(new Tuple<int, bool, int[]>(story, xy == "X", cnt));
                    }
                }
                // Lines entries are (horizontal, line index, first boundary, last boundary). For
                // horizontal rules the index is a row position and the span runs between two
                // column boundaries. Rows 0 and 1 bound the header row and span the full width.
                List<float> RowPos = new List<float>();
                List<Tuple<bool, int, int, int>> Lines = new List<Tuple<bool, int, int, int>>();
                ps_y = bp_y + Mm(60);
                RowPos.Add(ps_y);
                Lines.Add(new Tuple<bool, int, int, int>(true, 0, 0, ColPos.Count - 1));
                ps_y += Mm(area_y);
                RowPos.Add(ps_y);
                Lines.Add(new Tuple<bool, int, int, int>(true, 1, 0, ColPos.Count - 1));
                int n_ = 2;
                int ix = 0;
                foreach (int story in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && story == 1)
                    {
                        continue;
                    }
                    var items = read.Where(d => d.Item1 == story);
                    // ah_ is the index of the story's final row, counted across both directions,
                    // so that row's rule can be drawn across every column to separate the stories.
                    int ah_ = items.Sum(d => d.Item3.Sum()) - 1;
                    int i2 = 0;
                    foreach (var item in items)
                    {
                        foreach (var subitem in item.Item3.Select((count, index) => new { index, count }))
                        {
                            int h_ = subitem.count - 1;
                            foreach (int n in Enumerable.Range(0, subitem.count))
                            {
                                ps_y += Mm(area_y);
                                RowPos.Add(ps_y);
                                // A default rule spans only the wall detail columns 3 to 13. The
                                // last row of an area widens it to cover the area and Qw columns
                                // (2 to 14). A total row also takes in the direction column (from
                                // 1), and the story's last row starts at 0. For example, the X
                                // total row of a story starts at 1, and the Y total row below it
                                // starts at 0.
                                int ls = 3;
                                int le = ColPos.Count - 2;
                                if (h_ <= n)
                                {
                                    ls--;
                                    le++;
                                }
                                if (subitem.index == 3)
                                {
                                    ls = 1;
                                }
                                if (i2 == ah_)
                                {
                                    ls = 0;
                                }
                                // The upper row of a two-row wall gets a short rule over
                                // boundaries 8 to 11 only (joint, Fw and Kj). The other cells stay
                                // merged, so the wall's single-valued fields can be centred across
                                // both rows.
                                if (readno[ix] != 0)
                                {
                                    Lines.Add(new Tuple<bool, int, int, int>(true, n_++, ls, le));
                                }
                                else
                                {
                                    Lines.Add(new Tuple<bool, int, int, int>(true, n_++, 8, 11));
                                }
                                i2++;
                                ix++;
                            }
                        }
                    }
                }
                tab1_.RowLinePos = RowPos;
                tab1_.Lines = Lines;
                // Vertical rules. Boundaries 10 to 12 are skipped for the full height because the
                // header shows "×", "×" and "=" there instead of lines. Boundaries 3 to 9 are
                // ruled only in the header row. The outer and label boundaries (0, 1, 2, 13 and
                // 14) run to the bottom.
                n_ = tab1_.RowLinePos.Count - 1;
                foreach (int n in Enumerable.Range(0, ColPos.Count))
                {
                    int ls = 0;
                    int le = n_;
                    if (n >= 10 && n <= 12)
                    {
                        continue;
                    }
                    else if (n >= 3 && n <= 9)
                    {
                        le = 1;
                    }
                    tab1_.Lines.Add(new Tuple<bool, int, int, int>(false, n, ls, le));
                }
                {
                    n_ = 1;
                    // Each group's detail band, from its first row to the top of its total row,
                    // receives boundaries 3 to 12. The total row is then stepped over, so "合 計"
                    // can span those columns. A group without walls yields a zero-length segment
                    // here.
                    read.ForEach(item =>
                    {
                        int st = n_ + item.Item3.Take(3).Sum();
                        foreach (int n in Enumerable.Range(3, 10))
                        {
                            tab1_.Lines.Add(new Tuple<bool, int, int, int>(false, n, n_, st));
                        }
                        n_ = st + 1;
                    });
                }
                // Text is centred in each cell, 2 units left of the geometric centre. Header
                // labels from 接合部 onwards use the Latin font.
                ps_y = (RowPos[0] + RowPos[1]) / 2;
                {
                    List<string> list = new List<string>();
                    list.Add("階");
                    list.Add("方向");
                    list.Add("領域");
                    list.Add("壁");
                    list.Add("座標");
                    list.Add("柱1");
                    list.Add("柱2");
                    list.Add("基礎");
                    list.Add("接合部");
                    list.Add("Fw");
                    list.Add("Kj");
                    list.Add("L");
                    list.Add("Qwi");
                    list.Add("Qw");
                    n_ = 0;
                    list.ForEach(item =>
                    {
                        ps_x = (ColPos[n_] + ColPos[n_ + 1]) / 2 - 2;
                        Tuple<string, float> font = n_ < 9
                            ? new Tuple<string, float>("ＭＳ 明朝", 10F)
                            : new Tuple<string, float>("Times New Roman", 10.5F);
                        tab1_.text.Add(new WriteLineText() { text = item, stringPoint = StringPoint.CenterCenter, font = font, IsOuttoEnd = false, pos = new PointF(ps_x, ps_y) });
                        n_++;
                    });
                }
                {
                    // The operators sit on boundaries 10, 11 and 12, so the header reads Fw × Kj ×
                    // L = Qwi.
                    List<string> list = new List<string>();
                    list.Add("×");
                    list.Add("×");
                    list.Add("=");
                    n_ = 10;
                    list.ForEach(item =>
                    {
                        ps_x = ColPos[n_] - 2;
                        tab1_.text.Add(new WriteLineText() { text = item, stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 9F), IsOuttoEnd = false, pos = new PointF(ps_x, ps_y) });
                        n_++;
                    });
                }
                ps_x = (ColPos[0] + ColPos[1]) / 2 - 2;
                n_ = 1;
                // Each story number sits on the first row of its block, not at the block's
                // vertical middle. The cursor then advances by all of the story's rows, which is
                // at least 2 because each direction has a total row.
                foreach (int story in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && story == 1)
                    {
                        continue;
                    }
                    ps_y = (RowPos[n_] + RowPos[n_ + 1]) / 2;
                    tab1_.text.Add(new WriteLineText() { text = story.ToString(), stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 10.5F), IsOuttoEnd = false, pos = new PointF(ps_x, ps_y) });
                    int gn = read.Where(d => d.Item1 == story).Sum(d => d.Item3.Sum());
                    n_ += Math.Max(gn, 1);
                }
                ps_x = (ColPos[1] + ColPos[2]) / 2 - 2;
                n_ = 1;
                foreach (int story in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && story == 1)
                    {
                        continue;
                    }
                    foreach (string xy in new string[] { "X", "Y" })
                    {
                        ps_y = (RowPos[n_] + RowPos[n_ + 1]) / 2;
                        tab1_.text.Add(new WriteLineText() { text = xy, stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 10.5F), IsOuttoEnd = false, pos = new PointF(ps_x, ps_y) });
                        int gn = read.Where(d => d.Item1 == story && d.Item2 == ("X" == xy)).Sum(d => d.Item3.Sum());
                        n_ += Math.Max(gn, 1);
                    }
                }
                ps_x = (ColPos[2] + ColPos[3]) / 2 - 2;
                n_ = 1;
                // Area labels mark the first row of each area that has walls; empty areas take no
                // rows and get no label. After the three areas, one more row is skipped for the
                // group's total row.
                string[] xAreaNames = new string[] { "a", "中", "b" };
                string[] yAreaNames = new string[] { "イ", "中", "ロ" };

                foreach (int story in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && story == 1)
                    {
                        continue;
                    }
                    foreach (string xy in new string[] { "X", "Y" })
                    {
                        foreach (int ar_ in Enumerable.Range(0, 3))
                        {
                            var cnts = read.FirstOrDefault(d => d.Item1 == story && d.Item2 == ("X" == xy));
                            if (cnts != null && cnts.Item3[ar_] > 0)
                            {
                                string s_ = xy == "X" ? xAreaNames[ar_] : yAreaNames[ar_];
                                if (n_ < RowPos.Count - 1)
                                {
                                    ps_y = (RowPos[n_] + RowPos[n_ + 1]) / 2;
                                    tab1_.text.Add(new WriteLineText() { text = s_, stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("ＭＳ 明朝", 10.5F), IsOuttoEnd = false, pos = new PointF(ps_x, ps_y) });
                                }
                                n_ += cnts.Item3[ar_];
                            }
                            else if (cnts != null)
                            {
                                n_ += cnts.Item3[ar_];
                            }
                        }
                        // Qw行分
                        if (read.Exists(d => d.Item1 == story && d.Item2 == ("X" == xy)))
                        {
                            n_++;
                        }
                    }
                }
                // Value pass. n1 is the group's first row and n2 its total row. This is the same
                // row arithmetic used when the rules were created.
                n_ = 1;
                foreach (var item in read)
                {
                    int storyNo = item.Item1;
                    string direct = (item.Item2 == true ? "X" : "Y");
                    int[] counts = item.Item3;
                    int sum = counts.Sum();
                    int n1 = n_;
                    int n2 = n1 + counts.Take(3).Sum();
                    var walls = datas.FirstOrDefault(d => d.Story == storyNo && d.Direct == direct);
                    // Groups without drawable walls only fill their total row: "要素なし" starts just
                    // right of the area column, and the total is shown as 0.00 when no data
                    // exists.
                    if (walls == null || !walls.Info.Any(w => w.Qwi > 0))
                    {
                        ps_y = (RowPos[n2] + RowPos[n2 + 1]) / 2;
                        float add = Mm(1.5);
                        float px = ColPos[2] + add;
                        tab1_.text.Add(new WriteLineText() { text = "要素なし", stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ 明朝", 9.5F), IsOuttoEnd = false, pos = new PointF(px, ps_y) });
                        double qw = walls != null ? walls.Sig_Qw : 0;
                        tab1_.text.Add(new WriteLineText() { text = qw.ToString("f2"), stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 9.5F), IsOuttoEnd = false, pos = new PointF((ColPos[13] + ColPos[14]) / 2 - 2, ps_y) });
                        n_ += sum;
                        continue;
                    }
                    int n3 = n1;
                    {
                        foreach (int n in Enumerable.Range(0, 3))
                        {
                            // This uses the same filter and order as the counting pass, so that n3
                            // advances over exactly the rows reserved for the walls.
                            var areaWalls = walls.Info.Where(w => w.Area == n && w.Qwi > 0).ToList();
                            foreach (var wall in areaWalls)
                            {
                                // ca picks the layout. 0: only Fw is present, so one row shows
                                // Fw/Kj. 1: only Fw2 is present, so one row shows Fw2/Kj2 with
                                // joint spec "I". 2: both are present, so two rows are used.
                                int ca = 0;
                                if (wall.Fw2 < 0.00001)
                                {
                                    ca = 0;
                                }
                                else if (wall.Fw < 0.00001)
                                {
                                    ca = 1;
                                }
                                else
                                {
                                    ca = 2;
                                }
                                foreach (int i_ in Enumerable.Range(3, 10))
                                {
                                    Tuple<string, float> font = new Tuple<string, float>("Times New Roman", 9.5F);
                                    string text = string.Empty;

                                    switch (i_)
                                    {
                                        case 3: text = string.Format("{0}({1})", wall.No, wall.Name); break;
                                        case 4: text = wall.Pos.ToString(); break;
                                        case 5: text = wall.PillarNo[0].ToString(); break;
                                        case 6: text = wall.PillarNo[1].ToString(); break;
                                        case 7:
                                            switch (wall.BaseSpec)
                                            {
                                                case 0: text = "I"; break;
                                                case 1: text = "II"; break;
                                                case 2: text = "III"; break;
                                            }
                                            break;
                                        // The joint spec is chosen by direction: element 0 for X
                                        // walls, element 1 for Y walls.
                                        case 8: text = walls.Direct == "X" ? wall.JointSpec[0] : wall.JointSpec[1]; if (ca == 1) text = "I"; break;
                                        case 9: text = ca != 1 ? wall.Fw.ToString("f2") : wall.Fw2.ToString("f2"); break;
                                        case 10: text = ca != 1 ? wall.Kj.ToString("f2") : wall.Kj2.ToString("f2"); break;
                                        case 11: text = wall.L.ToString("f2"); break;
                                        case 12: text = wall.Qwi.ToString("f2"); break;
                                    }
                                    ps_x = (ColPos[i_] + ColPos[i_ + 1]) / 2 - 2;
                                    ps_y = (RowPos[n3] + RowPos[n3 + 1]) / 2;
                                    // For a two-row wall, the single-valued columns (wall to
                                    // foundation, L, Qwi) are drawn on the boundary between its
                                    // two rows. No rule crosses those cells there, so the text
                                    // appears centred across both rows.
                                    if (ca == 2 && (i_ <= 7 || i_ >= 11)) ps_y = RowPos[n3 + 1];
                                    tab1_.text.Add(new WriteLineText() { text = text, stringPoint = StringPoint.CenterCenter, font = font, IsOuttoEnd = false, pos = new PointF(ps_x, ps_y) });
                                    // The lower row of a two-row wall carries the second pair:
                                    // joint "I", Fw2 and Kj2.
                                    if (ca == 2 && (i_ >= 8 && i_ <= 10))
                                    {
                                        ps_y = (RowPos[n3 + 1] + RowPos[n3 + 2]) / 2;
                                        if (i_ == 8) text = "I";
                                        else if (i_ == 9) text = wall.Fw2.ToString("f2");
                                        else text = wall.Kj2.ToString("f2");
                                        tab1_.text.Add(new WriteLineText() { text = text, stringPoint = StringPoint.CenterCenter, font = font, IsOuttoEnd = false, pos = new PointF(ps_x, ps_y) });
                                    }
                                }
                                n3++;
                                // The cursor must move two rows for ca == 2, to match the two rows
                                // reserved for it in the counting pass.
                                if (ca == 2) n3++;
                            }
                            if (areaWalls.Count > 0)
                            {
                                // The area subtotal goes in the Qw column beside the area's last
                                // wall row, which the rules left open by extending that row's rule
                                // into the Qw column.
                                if (walls.Sig_AreaQw[n] > 0)
                                {
                                    int n4 = n3 - 1;
                                    ps_y = (RowPos[n4] + RowPos[n4 + 1]) / 2;
                                    tab1_.text.Add(new WriteLineText() { text = walls.Sig_AreaQw[n].ToString("f2"), stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 9.5F), IsOuttoEnd = false, pos = new PointF((ColPos[13] + ColPos[14]) / 2 - 2, ps_y) });
                                }
                            }
                        }
                        // The group total goes on the total row, with "合 計" centred across the
                        // columns from the area column to the Qwi column.
                        ps_y = (RowPos[n2] + RowPos[n2 + 1]) / 2;
                        tab1_.text.Add(new WriteLineText() { text = walls.Sig_Qw.ToString("f2"), stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("Times New Roman", 9.5F), IsOuttoEnd = false, pos = new PointF((ColPos[13] + ColPos[14]) / 2 - 2, ps_y) });
                        tab1_.text.Add(new WriteLineText() { text = "合 計", stringPoint = StringPoint.CenterCenter, font = new Tuple<string, float>("ＭＳ 明朝", 9.5F), IsOuttoEnd = false, pos = new PointF((ColPos[2] + ColPos[13]) / 2 - 2, ps_y) });
                        n_ += sum;
                    }
                }
                // The cursor ends at the table's bottom rule, so the caller can continue below it.
                bp_y = RowPos.Last();
            }
            hangar.Add(tab1_);
        }
    }
}
