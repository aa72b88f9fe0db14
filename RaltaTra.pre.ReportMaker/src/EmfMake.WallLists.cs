/*
 * Builds three table sections of a report page (the diagonal-wall list, the wall-composition list
 * and the list of used strength elements) as WriteLineText and WriteTable entries appended to the
 * caller's hangar list. Each method writes a heading just below the incoming bp_y. It then
 * computes column boundaries from DrawAria.Width and row boundaries from data read from wm_, adds
 * line tuples and positioned text to one WriteTable, and finally sets bp_y to the table's bottom
 * boundary so the next section can be placed below it. Text positions are looked up in rowPos
 * through running row counters, so each text loop must visit rows in the same order the rows were
 * created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        /// <summary>
        /// 斜め壁リスト作成
        /// </summary>
        /// <param name="bp_y"></param> 表示基準位置
        /// <param name="hangar"></param>
        private void DiagonalWallList(ref float bp_y,
                List<WriteGroup> hangar)
        {
            // Fonts are (face name, point size) tuples assigned directly to WriteLineText.font.
            var GothicChar = new Tuple<string, float>("ＭＳ ゴシック", 12);
            var MinchoChar = new Tuple<string, float>("ＭＳ 明朝", 10.5F);
            var TimeChar = new Tuple<string, float>("Times New Roman", 10.5F);
            var minute = new Tuple<string, float>("Times New Roman", 6);
            var TimeChar2 = new Tuple<string, float>("Times New Roman", 9.5F);

            // Section heading, left-aligned Mm(3) below the incoming bp_y.
            hangar.Add(new WriteLineText
            {
                text = "【斜め壁リスト】",  // 表示文字列
                stringPoint = StringPoint.CenterLeft,  // 文字列出力位置
                font = GothicChar,  // 出力フォント
                IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                pos = new PointF(0, bp_y + Mm(03))
            });

            // 斜め壁の略称
            List<Tuple<string, string>> Lst = new List<Tuple<string, string>>();
            // Legend pairs: Item1 is the key written at Spos_x and Item2 the explanation written
            // at Epos_x on the same line.
            Lst.Add(new Tuple<string, string>("壁", ": 壁番号, ( )内は無開口壁の構成記号"));
            Lst.Add(new Tuple<string, string>("Fw", ": 壁基準耐力 [kN/m]"));
            Lst.Add(new Tuple<string, string>("Sw", ": 壁基準剛性 [kN/rad./m]"));
            Lst.Add(new Tuple<string, string>("L", ": 耐力用の有効長さ [m]"));
            Lst.Add(new Tuple<string, string>("Ls", ": 剛性用の有効長さ [m]"));
            // Keys start at Mm(6) and explanations at Mm(14). Lines start at bp_y + Mm(10) and
            // Spos_y grows by Mm(6) per entry, so the fifth entry sits at bp_y + Mm(10) + 4 ×
            // Mm(6).
            float Spos_x = Mm(6), Epos_x = Mm(14);
            float y_ds = bp_y + Mm(10);
            float Spos_y = Mm(0);

            int ii = 0;
            Lst.ForEach(d =>
            {
                // The first entry stays on y_ds; every later entry moves down one Mm(6) step
                // before both of its texts are written.
                if (ii > 0)
                    Spos_y += Mm(6);
                foreach (var i in Enumerable.Range(0, 2))
                {
                    if (i == 0)
                    {
                        // Only the first key (a Japanese character) uses the Mincho font; the
                        // Latin abbreviations use TimeChar, while every explanation uses
                        // MinchoChar.
                        var font = ii == 0 ? MinchoChar : TimeChar;
                        hangar.Add(new WriteLineText
                        {
                            text = d.Item1,  // 表示文字列
                            stringPoint = StringPoint.CenterLeft,  // 文字列出力位置
                            font = font,  // 出力フォント
                            IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                            pos = new PointF(Spos_x, Spos_y + y_ds)
                        });
                    }
                    else
                    {
                        hangar.Add(new WriteLineText
                        {
                            text = d.Item2,  // 表示文字列
                            stringPoint = StringPoint.CenterLeft,  // 文字列出力位置
                            font = MinchoChar,  // 出力フォント
                            IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                            pos = new PointF(Epos_x, Spos_y + y_ds)
                        });
                    }
                }
                ii++;
            });
            // bp_y now points at the last legend line; the table's top border is placed Mm(6)
            // below it.
            bp_y = Spos_y + y_ds;
            WriteTable tb = new WriteTable();
            float pw, ph;
            // 横線位置
            List<float> colPos = new List<float>();
            // Boundaries 0 to 2 fix the storey and wall-number columns (2, then +Mm(6), then
            // +Mm(14)); the remaining width up to DrawAria.Width + 2 is split into 13 equal
            // columns.
            pw = 2;
            colPos.Add(pw);
            pw += Mm(6);
            colPos.Add(pw);
            pw += Mm(14);
            colPos.Add(pw);
            
            // Example: if pw is 100 after the fixed columns and DrawAria.Width is 748, each of the
            // 13 columns is (2 + 748 − 100) / 13 = 50 wide.
            float ww2 = (2 + DrawAria.Width - pw) / 13;
            foreach (var i in Enumerable.Range(0, 13))
            {
                pw += ww2;
                colPos.Add(pw);
            }
            // This last index (colPos.Count - 1) is where the full-width horizontal lines end and
            // where the last vertical line is drawn.
            colPos.Add(DrawAria.Width + 2);
            tb.ColLinePos = colPos;
            ph = 6;

            // 縦線位置
            List<float> rowPos = new List<float>();
            // Line tuples are used here as (horizontal flag, index of the line in its own position
            // list, first and last index it spans in the other list).
            List<Tuple<bool, int, int, int>> li = new List<Tuple<bool, int, int, int>>();
            int li_id = 0;
            float lw = colPos.Last();
            float PT = bp_y + Mm(06);
            rowPos.Add(PT);
            // Top border across the full width.
            li.Add(new Tuple<bool, int, int, int>(true, li_id++, 0, colPos.Count - 1));

            PT += Mm(ph);
            rowPos.Add(PT);
            // The line under the first header row runs only from boundary 2 to 6, so 始点 and 終点
            // become cells over their X/Y sub-columns while every other header spans both header
            // rows.
            li.Add(new Tuple<bool, int, int, int>(true, li_id++, 2, 6));

            PT += Mm(ph);
            rowPos.Add(PT);
            // Full-width line closing the two-row header; rowPos[2] is the top of the first data
            // row.
            li.Add(new Tuple<bool, int, int, int>(true, li_id++, 0, colPos.Count - 1));

            // For a mixed structure, storey-1 walls are dropped from every part of this table,
            // because the row, storey-label and data loops below all read dw.
            var dw = wm_.IsMixedStructure ? wm_.diagonalWallInfos.Where(d => d.Story > 1).ToList() : wm_.diagonalWallInfos;
            
            // Storeys run from the top (Story) down to 1 with one row per distinct wall No in that
            // storey; a storey with no walls adds no rows and gets no label.
            foreach (var i in Enumerable.Range(1, Story).Reverse())
            {
                var cnt = dw.Where(d => d.Story == i).Select(d => d.No).Distinct().Count();
                if (cnt != 0)
                {
                    foreach (var j in Enumerable.Range(1, cnt))
                    {
                        // The line under each wall row starts at boundary 1, leaving the storey
                        // cell open, except under the storey's last wall, where it starts at 0 and
                        // closes the merged storey cell. Example: two walls on one storey give
                        // lines starting at 1, then 0.
                        int aa = 1;
                        if (j == cnt)
                            aa = 0;
                        PT += Mm(ph);
                        rowPos.Add(PT);
                        li.Add(new Tuple<bool, int, int, int>(true, li_id++, aa, colPos.Count - 1));
                    }
                }
            }
            tb.RowLinePos = rowPos;
            tb.Lines = li;

            // li_id now holds the bottom row index, so every vertical line runs down to the table
            // bottom.
            li_id = tb.RowLinePos.Count - 1;
            foreach (var i in Enumerable.Range(0, colPos.Count))
            {
                int bb = 0;
                // Boundaries 3 and 5 separate SX/SY and EX/EY; they start at row 1 so they do not
                // cut through the 始点 and 終点 header cells above them.
                if (i == 3 || i == 5)
                    bb = 1;
                tb.Lines.Add(new Tuple<bool, int, int, int>(false, i, bb, li_id));
            }

            // Header entries are (text, font code, x, y). x is the column centre shifted 2 left; y
            // is the centre of both header rows for single headers, or of one header row for the
            // split ones.
            List<Tuple<string, int, float, float>> wLst = new List<Tuple<string, int, float, float>>();
            Spos_x = (colPos[0] + colPos[1]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("階", 0, Spos_x, Spos_y));
            Spos_x = (colPos[1] + colPos[2]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("壁", 0, Spos_x, Spos_y));
            Spos_x = (colPos[2] + colPos[4]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[1]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("始 点", 0, Spos_x, Spos_y));
            Spos_x = (colPos[2] + colPos[3]) / 2 - 2;
            Spos_y = (rowPos[1] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("SX[m]", 1, Spos_x, Spos_y));
            Spos_x = (colPos[3] + colPos[4]) / 2 - 2;
            Spos_y = (rowPos[1] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("SY[m]", 1, Spos_x, Spos_y));
            Spos_x = (colPos[4] + colPos[6]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[1]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("終 点", 0, Spos_x, Spos_y));
            Spos_x = (colPos[4] + colPos[5]) / 2 - 2;
            Spos_y = (rowPos[1] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("EX[m]", 1, Spos_x, Spos_y));
            Spos_x = (colPos[5] + colPos[6]) / 2 - 2;
            Spos_y = (rowPos[1] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("EY[m]", 1, Spos_x, Spos_y));
            Spos_x = (colPos[6] + colPos[7]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("柱1", 0, Spos_x, Spos_y));
            Spos_x = (colPos[7] + colPos[8]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("柱2", 0, Spos_x, Spos_y));
            Spos_x = (colPos[8] + colPos[9]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("基礎", 0, Spos_x, Spos_y));
            // 基準耐力値
            Spos_x = (colPos[9] + colPos[10]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("Fw", 1, Spos_x, Spos_y));
            // 基準剛性値
            Spos_x = (colPos[10] + colPos[11]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("Sw", 1, Spos_x, Spos_y));
            Spos_x = (colPos[11] + colPos[12]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("Kj", 1, Spos_x, Spos_y));
            // 有効長さ
            Spos_x = (colPos[12] + colPos[13]) / 2 - 2;
            // 長辺 and 方向 form a two-line header in one column: each half is placed at the centre of
            // its own header row, moved 2 toward the line between the rows.
            Spos_y = (rowPos[0] + rowPos[1]) / 2 + 2;
            wLst.Add(new Tuple<string, int, float, float>("長辺", 0, Spos_x, Spos_y));
            Spos_x = (colPos[12] + colPos[13]) / 2 - 2;
            Spos_y = (rowPos[1] + rowPos[2]) / 2 - 2;
            wLst.Add(new Tuple<string, int, float, float>("方向", 0, Spos_x, Spos_y));
            Spos_x = (colPos[13] + colPos[14]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("L", 1, Spos_x, Spos_y));
            Spos_x = (colPos[14] + colPos[15]) / 2 - 2;
            Spos_y = (rowPos[0] + rowPos[2]) / 2;
            wLst.Add(new Tuple<string, int, float, float>("Ls", 1, Spos_x, Spos_y));

            foreach (var i in wLst)
            {
                Tuple<string, float> font = null;
                // Font codes: 0 selects MinchoChar, 1 TimeChar and 2 minute; any other code leaves
                // font null.
                switch (i.Item2)
                {
                    case 0:
                        font = MinchoChar; break;
                    case 1:
                        font = TimeChar; break;
                    case 2:
                        font = minute; break;
                    default:
                        break;
                }
                tb.text.Add(new WriteLineText
                {
                    text = i.Item1,  // 表示文字列
                    stringPoint = StringPoint.CenterCenter,  // 文字列出力位置
                    font = font,  // 出力フォント
                    IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                    pos = new PointF(i.Item3, i.Item4)
                });
                li_id++;
            }
            // Storey numbers are centred over the rows created for that storey. Starting at row 2,
            // a label spans rowPos[li_id] to rowPos[li_id + cnt]. Example: storey 3 with two walls
            // and storey 2 with one give label 3 between rows 2 and 4 and label 2 between rows 4
            // and 5.
            Spos_x = (colPos[0] + colPos[1]) / 2 - 2;
            li_id = 2;
            foreach (var i in Enumerable.Range(1, Story).Reverse())
            {
                // This count must match the one in the row-building loop, or the labels and data
                // would shift against the drawn lines.
                var cnt = dw.Where(d => d.Story == i).Select(d => d.No).Distinct().Count();
                if (cnt != 0)
                {
                    tb.text.Add(new WriteLineText
                    {
                        text = i.ToString(),  // 表示文字列
                        stringPoint = StringPoint.CenterCenter,  // 文字列出力位置
                        font = TimeChar,  // 出力フォント
                        IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                        pos = new PointF(Spos_x, (rowPos[li_id] + rowPos[li_id + cnt]) / 2)
                    });
                    li_id += cnt;
                }
            }

            li_id = 2;
            foreach (var i in Enumerable.Range(1, Story).Reverse())
            {
                var var = dw.Where(d => d.Story == i);
                if (var != null)
                {
                    // Each distinct wall No gets one row, and only the first record with that No
                    // supplies its values.
                    foreach (var no in var.Select(d => d.No).Distinct())
                    {
                        var rec = var.FirstOrDefault(d => d.No == no);
                        Spos_y = (rowPos[li_id] + rowPos[li_id + 1]) / 2;
                        // Data() must return at least 14 strings: entry j goes into column j + 1
                        // (wall number through Ls), because column 0 holds the storey label.
                        var tr = rec.Data();
                        foreach (var j in Enumerable.Range(0, 14))
                        {
                            Spos_x = (colPos[j + 1] + colPos[j + 2]) / 2 - 2;
                            tb.text.Add(new WriteLineText
                            {
                                text = tr[j],  // 表示文字列
                                stringPoint = StringPoint.CenterCenter,  // 文字列出力位置
                                font = TimeChar2,  // 出力フォント
                                IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                                pos = new PointF(Spos_x, Spos_y)
                            });
                        }
                        // The row advances once per distinct No, in the same storey order used
                        // when the rows were created.
                        li_id ++;
                    }
                }
            }
            // The caller continues below the table's bottom line.
            bp_y = rowPos.Last();
            hangar.Add(tb);
        }

        // 壁構成リスト
        private void WallCompositionList(ref float bp_y,
                List<WriteGroup> hangar)
        {
            var GothicChar = new Tuple<string, float>("ＭＳ ゴシック", 12);
            var MinchoChar = new Tuple<string, float>("ＭＳ 明朝", 10.5F);
            var MinchoSmall = new Tuple<string, float>("ＭＳ 明朝", 9F);
            var TimeChar = new Tuple<string, float>("Times New Roman", 10.5F);
            var TimeChar2 = new Tuple<string, float>("Times New Roman", 9.5F);
            var small = new Tuple<string, float>("Times New Roman", 10F);

            hangar.Add(new WriteLineText
            {
                text = "【壁構成リスト】",  // 表示文字列
                stringPoint = StringPoint.CenterLeft,  // 文字列出力位置
                font = GothicChar,  // 出力フォント
                IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                pos = new PointF(0, bp_y + Mm(03))
            });

            // Columns: symbol (Mm(8) wide), composition text (half of DrawAria.Width), then four
            // equal columns for element strength, element stiffness, reference strength and
            // reference stiffness.
            WriteTable tb = new WriteTable();
            float pw;
            float StartPos_x = 0, StartPos_y = 0;
            float dh = 5;
            
            // 横線位置
            List<float> colPos = new List<float>();
            pw = 2;
            colPos.Add(pw);
            pw += Mm(8);
            colPos.Add(pw);
            pw += DrawAria.Width * 0.5f;
            colPos.Add(pw);

            // The remaining width is divided by 4, but the loop adds only 3 boundaries; the fourth
            // column ends at the explicit DrawAria.Width + 2 boundary. Example: with pw = 400 and
            // a width of 798, each column is (2 + 798 − 400) / 4 = 100.
            float ww2 = (2 + DrawAria.Width - pw) / 4;
            foreach (var i in Enumerable.Range(0, 3))
            {
                pw += ww2;
                colPos.Add(pw);
            }
            colPos.Add(DrawAria.Width + 2);
            tb.ColLinePos = colPos;

            var wc = wm_.wallCompositions;

            // Row heights are in units of dh: 2 for the header, then one unit per element of each
            // composition. A composition with three elements gets a row of Mm(15), and one with no
            // elements gets zero height.
            var n = new List<int>{2};
            n.AddRange(wc.Select(d => d.Composition.Count));
            // 縦線位置
            List<float> rowPos = new List<float>();
            List<Tuple<bool, int, int, int>> li = new List<Tuple<bool, int, int, int>>();
            float lw = colPos.Last();
            int li_id;
            StartPos_y = bp_y + Mm(10);
            rowPos.Add(StartPos_y);  // 記号の上
            // Every horizontal line spans the full width.
            li.Add(new Tuple<bool, int, int, int>(true, 0, 0, colPos.Count - 1));

            li_id = 1;
            foreach (var i in n)
            {
                pw = colPos[0];
                StartPos_y += Mm(dh * i);
                rowPos.Add(StartPos_y);
                li.Add(new Tuple<bool, int, int, int>(true, li_id++, 0, colPos.Count - 1));
            }

            tb.RowLinePos = rowPos;
            tb.Lines = li;

            // Every vertical line runs from the top border to the table bottom, so no cells are
            // merged horizontally.
            li_id = tb.RowLinePos.Count - 1;
            foreach (var i in Enumerable.Range(0, colPos.Count))
            {
                tb.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, li_id));
            }

            // Headers are centred in the header row; columns 2 to 5 are raised Mm(2) to leave room
            // for the unit line below them, and column 0 is shifted 2 left.
            StartPos_y = (rowPos[0] + rowPos[1]) / 2;
            List<string> wLst = new List<string>();
            wLst.Add("記号");
            wLst.Add("壁の構成");

            wLst.Add("要素耐力");
            wLst.Add("要素剛性");

            wLst.Add("基準耐力");
            wLst.Add("基準剛性");

            li_id = 0;
            foreach (var i in wLst)
            {
                StartPos_x = (colPos[li_id] + colPos[li_id + 1]) / 2;
                if (li_id == 0)
                    StartPos_x -= 2;

                float Ofset_y = li_id > 1 ? -Mm(2) : 0;
                tb.text.Add(new WriteLineText
                {
                    text = i,  // 表示文字列
                    stringPoint = StringPoint.CenterCenter,  // 文字列出力位置
                    font = MinchoChar,  // 出力フォント
                    IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                    pos = new PointF(StartPos_x, StartPos_y + Ofset_y)
                });
                li_id++;
            }

            StartPos_x = (colPos[2] + colPos[3])/ 2;
            // Units go only into the four numeric columns, at dh plus Mm(2) above the header row's
            // bottom line.
            StartPos_y = rowPos[1] - dh - Mm(2);
            List<string> wUnit = new List<string>();
            wUnit.Add("[kN/m]");
            wUnit.Add("[kN/rad./m]");
            wUnit.Add("[kN/m]");
            wUnit.Add("[kN/rad./m]");
            li_id = 2;
            foreach (var i in wUnit)
            {
                StartPos_x = (colPos[li_id] + colPos[li_id + 1]) / 2;
                tb.text.Add(new WriteLineText
                {
                    text = i,  // 表示文字列
                    stringPoint = StringPoint.CenterCenter,  // 文字列出力位置
                    font = TimeChar2,  // 出力フォント
                    IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                    pos = new PointF(StartPos_x, StartPos_y)
                });

                li_id++;
            }

            // Text is filled column by column: for each column i, the inner loop walks all
            // compositions and restarts li_id at 1 so it indexes each composition's own row.
            foreach (var i in Enumerable.Range(0, colPos.Count - 1))
            {
                // The composition column is left-aligned 2 inside its left boundary; the other
                // columns are centred, and column 0 is moved 2 left like its header.
                if (i == 1)
                    StartPos_x = colPos[i] + 2;
                else
                    StartPos_x = (colPos[i] + colPos[i + 1]) / 2;

                if (i == 0)
                    StartPos_x -= 2;
                li_id = 1;
                foreach (var j in wc)
                {
                    StartPos_y = (rowPos[li_id] + rowPos[li_id + 1]) / 2;
                    string tr = string.Empty;
                    // Columns 1 to 3 hold one line per element: the ws_id-th element is centred in
                    // its own dh slot, so the second element (ws_id 1) sits Mm(2.5 + 5) = Mm(7.5)
                    // below the row top.
                    if (i >= 1 && i <= 3)
                    {
                        var font2 = TimeChar2;
                        var SPos = StringPoint.CenterCenter;
                        var ws = j.Composition;
                        int ws_id = 0;
                        foreach (var k in ws)
                        {
                            StartPos_y = rowPos[li_id] + Mm(dh / 2 + dh * ws_id);
                            switch (i)
                            {
                                case 1:
                                    tr = k.Name;
                                    font2 = MinchoSmall;
                                    SPos = StringPoint.CenterLeft;
                                    break;
                                case 2:
                                    // Element strength and stiffness are printed with two
                                    // decimals.
                                    tr = k.Qw.ToString("f2");
                                    break;
                                case 3:
                                    tr = k.Kw.ToString("f2");
                                    break;
                                default:
                                    continue;
                            }
                            
                            tb.text.Add(new WriteLineText
                            {
                                text = tr,  // 表示文字列
                                stringPoint = SPos,  // 文字列出力位置
                                font = font2,  // 出力フォント
                                IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                                pos = new PointF(StartPos_x, StartPos_y)
                            });
                            ws_id ++;
                        }
                        // This branch advances to the next composition's row itself and skips the
                        // single-value output below.
                        li_id++;
                        continue;
                    }
                    // Columns 0, 4 and 5 show one value per composition, centred between
                    // rowPos[li_id] and rowPos[li_id + 1]: the Group symbol, then Sig_Qw and
                    // Sig_Kw with two decimals.
                    switch (i)
                    {
                        case 0:
                            tr = j.Group;
                            break;
                        case 4:
                            tr = j.Sig_Qw.ToString("f2");
                            break;
                        case 5:
                            tr = j.Sig_Kw.ToString("f2");
                            break;
                    }

                    {
                    // The symbol uses TimeChar; the two numeric columns use the 10-point Times
                    // font.
                    var font2 = (i == 0 ? TimeChar : small);
                    var SPos = StringPoint.CenterCenter;
                    tb.text.Add(new WriteLineText
                    {
                        text = tr,  // 表示文字列
                        stringPoint = SPos,  // 文字列出力位置
                        font = font2,  // 出力フォント
                        IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                        pos = new PointF(StartPos_x, StartPos_y)
                    });
                    }
                    li_id++;
                }
            }
            // The caller continues below the last composition row.
            bp_y = rowPos.Last();
            hangar.Add(tb);
        }
        // 使用した要素リスト作成
        private void UseWallList(ref float bp_y,
                List<WriteGroup> hangar)
        {
            var GothicChar = new Tuple<string, float>("ＭＳ ゴシック", 12);
            var MinchoChar = new Tuple<string, float>("ＭＳ 明朝", 10.5F);
            var MinchoChar2 = new Tuple<string, float>("ＭＳ 明朝", 9.5F);
            var MinchoSmall = new Tuple<string, float>("ＭＳ 明朝", 9F);

            hangar.Add(new WriteLineText
            {
                text = "【使用した耐力要素リスト】",  // 表示文字列
                stringPoint = StringPoint.CenterLeft,  // 文字列出力位置
                font = GothicChar,  // 出力フォント
                IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                pos = new PointF(0, bp_y + Mm(03))
            });
            WriteTable tb = new WriteTable();
            float pw;
            float StartPos_x = 0, StartPos_y = 0;
            
            // 横線位置
            List<float> colPos = new List<float>();
            // Three columns: No. (Mm(8) wide), name (60 % of DrawAria.Width) and remark reaching
            // the right edge.
            pw = 2;
            colPos.Add(pw);
            pw += Mm(8);
            colPos.Add(pw);
            pw += DrawAria.Width * 0.6f;
            colPos.Add(pw);

            colPos.Add(DrawAria.Width + 2);
            tb.ColLinePos = colPos;

            List<Tuple<string, string>> wLst = new List<Tuple<string, string>>();
            
            // 使用されている要素名
            var wc = wm_.wallCompositions.Select(d => d.Composition).ToList();
            foreach (var i in wc)
            {
                foreach (var j in i)
                {
                    if (wLst.Exists(d => d.Item1 == j.Name && d.Item2 == j.EvaluationInstitution))
                        continue;
                    wLst.Add(new Tuple<string, string>(j.Name, j.EvaluationInstitution));
                }
            }
            // 開口記号
            List<string> orLst = new List<string>();
            {
                List<string> sts = new List<string>();
                // Opening symbol names are gathered from every openWallStrengths entry, and
                // repeats are removed by Distinct.
                foreach (var oo in wm_.openWallStrengths.Select(d => d.Info).ToList())
                    sts.AddRange(oo.Select(d => d.Name));
                orLst.AddRange(sts.Distinct());
            
                // 横線と縦線
                List<float> rowPos = new List<float>();
                List<Tuple<bool, int, int, int>> li = new List<Tuple<bool, int, int, int>>();
                float lw = colPos.Last();
                int li_id;
                StartPos_y = bp_y + Mm(10);
                // wLst.Count + orLst.Count + 2 horizontal lines, Mm(6) apart, give one header row
                // plus one row per element and per opening symbol. Example: 4 elements and 2
                // openings give 8 lines and 7 rows.
                foreach (var i in Enumerable.Range(0, wLst.Count + orLst.Count + 2))
                {
                    pw = colPos[0];

                    if (i != 0)
                        StartPos_y += Mm(06);
                    rowPos.Add(StartPos_y);
                    // Horizontal lines run from boundary 0 to 3, the last of the four boundaries.
                    li.Add(new Tuple<bool, int, int, int>(true, i, 0, 3));
                }

                tb.RowLinePos = rowPos;
                tb.Lines = li;

                // Vertical lines run from the top line to the last row line.
                li_id = tb.RowLinePos.Count - 1;
                foreach (var i in Enumerable.Range(0, colPos.Count))
                {
                    tb.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, li_id));
                }

                // Text rows are placed from bp_y with fixed offsets (Mm(13) for the header, Mm(19)
                // for the first entry, Mm(6) per step) rather than from rowPos, so these offsets
                // must stay in step with the Mm(10) start and Mm(6) spacing of the lines.
                StartPos_y = bp_y + Mm(13);
                // No.　名称　備考 の順
                List<string> Words = new List<string>();
                Words.Add("No.");
                Words.Add("名称");
                Words.Add("備考");
                li_id = 0;
                foreach (var i in Words)
                {
                    StartPos_x = (colPos[li_id] + colPos[li_id + 1]) / 2;
                    tb.text.Add(new WriteLineText
                    {
                        text = i,  // 表示文字列
                        stringPoint = StringPoint.CenterCenter,  // 文字列出力位置
                        font = MinchoChar,  // 出力フォント
                        IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                        pos = new PointF(StartPos_x, StartPos_y)
                    });
                    li_id++;
                }

                StartPos_y = bp_y + Mm(15 + 4);

                li_id = 0;
                // Element rows are written only for these two institution values, in this order.
                // Within each value, OrderBy on a bool puts names without 片筋かい or たすき掛け first
                // (false sorts before true), and the stable sort keeps the collected order among
                // equal keys.
                foreach (var i in new string[]{ "建防協", "ユーザー定義"})
                {
                    var toc = wLst.Where(d => d.Item2 == i).OrderBy(d => d.Item1.Contains("片筋かい") || d.Item1.Contains("たすき掛け")).ToList();
                    foreach (var j in toc)
                    {
                        // The first entry is already at its y; later entries step down Mm(6).
                        // li_id counts entries across both institution groups and the opening
                        // rows, so numbering is continuous.
                        if (li_id != 0)
                            StartPos_y += Mm(6);

                        foreach (var k in Enumerable.Range(0, 3))
                        {
                            string str = string.Empty;
                            StartPos_x = (colPos[k] + colPos[k + 1]) / 2;
                            if (k == 0)
                                StartPos_x -= 2;
                            switch (k)
                            {
                                case 0:
                                    // The No. column is the 1-based running count.
                                    str = (li_id + 1).ToString();
                                    break;
                                case 1:
                                    str = j.Item1;
                                    break;
                                case 2:
                                    str = j.Item2;
                                    // The remark column is left blank for the first institution
                                    // value, so only user-defined entries carry a remark.
                                    if (str == "建防協")
                                        str = "";

                                    break;
                                default:
                                    continue;
                            }
                            
                            tb.text.Add(new WriteLineText
                            {
                                text = str,  // 表示文字列
                                stringPoint = StringPoint.CenterCenter,  // 文字列出力位置
                                font = MinchoChar2,  // 出力フォント
                                IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                                pos = new PointF(StartPos_x, StartPos_y)
                            });
                        }
                        li_id ++;
                    }
                }

                // Opening symbols follow the elements and continue the same numbering and Mm(6)
                // steps.
                foreach (var oo in orLst)
                {
                    if (li_id != 0)
                        StartPos_y += Mm(6);

                    foreach (var k in Enumerable.Range(0, 3))
                    {
                        string str = string.Empty;
                        StartPos_x = (colPos[k] + colPos[k + 1]) / 2;
                        if (k == 0)
                            StartPos_x -= 2;
                        switch (k)
                        {
                            case 0:
                                str = (li_id + 1).ToString();
                                break;
                            case 1:
                                // Each opening row is its symbol with a fixed prefix, and its
                                // remark is blank.
                                str = $"(開口部) {oo}";
                                break;
                            case 2:
                                str = "";
                                break;
                            default:
                                continue;
                        }
                        
                        tb.text.Add(new WriteLineText
                        {
                            text = str,  // 表示文字列
                            stringPoint = StringPoint.CenterCenter,  // 文字列出力位置
                            font = MinchoChar2,  // 出力フォント
                            IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                            pos = new PointF(StartPos_x, StartPos_y)
                        });
                    }
                    li_id ++;
                }
                // bp_y moves to the table bottom before the notes are added below it.
                bp_y = rowPos.Last();
                hangar.Add(tb);
            
                // Two note lines follow the table, each preceded by AddVerticalSpacing on bp_y;
                // they explain the user-defined remark and state that such entries need material
                // supporting their characteristic values.
                AddVerticalSpacing(ref bp_y, 04);
                {
                    hangar.Add(new WriteLineText
                    {
                        text = $"備考の\"ユーザー定義\"は、2012年改訂版「木造住宅の耐震診断と補強方法」に記載されていない仕様を示す。",  // 表示文字列
                        stringPoint = StringPoint.CenterLeft,  // 文字列出力位置
                        font = MinchoSmall,  // 出力フォント
                        IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                        pos = new PointF(Mm(09), bp_y)
                    });
                }
                // The second line is spaced the same way and uses the same left indent Mm(9).
                AddVerticalSpacing(ref bp_y, 04);
                {
                    hangar.Add(new WriteLineText
                    {
                        text = $"それらの仕様に対しては、申請時に特性値の設定根拠を示す資料が必要。",  // 表示文字列
                        stringPoint = StringPoint.CenterLeft,  // 文字列出力位置
                        font = MinchoSmall,  // 出力フォント
                        IsOuttoEnd = false ,  // true:出力用紙の右端から逆算して出力
                        pos = new PointF(Mm(09), bp_y)
                    });
                }
            }
        }
    }
}
