/*
 * Lays out the upper-structure score table of a report section, in a basic and a precise variant,
 * by appending drawable items to the caller's hangar list. Each method writes a section title at
 * the running vertical position bp_y and, outside the heavy-snow case, adds a table-of-contents
 * entry to the shared contents list. It then builds a WriteTable whose column positions, row
 * positions, line segments and text cells are derived from Story and wm_. Stories run from the top
 * floor down, each taking an X row and a Y row. Story 1 is left out of every loop when
 * wm_.IsMixedStructure is set, and the method hands the vertical position for the next block back
 * through bp_y.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;


namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        /// <summary>
        /// 【基本編】上部構造評点比較
        /// </summary>
        private void JudgeSuperstructureOnly(
            ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
        {
            #region 1.初期化&1行目(章タイトル)
            // The heavy-snow table carries no section number, so it reads as a sub-table of
            // section 8 rather than a section of its own.
            string str = IsHeavySnow ? "上部構造評点(多雪)" : "8. 上部構造評点";
            hangar.Add(new WriteLineText
            {
                text = str,
                IsContentsText = !IsHeavySnow,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 12),
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(3) /*表示位置(改行)*/)
            });
            // Only the normal table is listed in the contents. This matches IsContentsText on the
            // title above, which is also true only when IsHeavySnow is false.
            if(IsHeavySnow == false)
            {
                contents.Add(new Contents
                {
                    Rank = 0,
                    SectionNo = 8,
                    Text = "8. 上部構造評点"
                });
            }
            #endregion

            #region テーブル確定！
            // line_h is a row height in millimetres and is always passed through Mm. The raw
            // offsets added later (the -2 on x and the ±4 on y) are not converted.
            var WT = new WriteTable();
            float curr_x = 0,
                curr_y = 0,
                line_h = 6;
            List<float> t_pos = new List<float>();

            // 列指定
            curr_x = 2;
            // t_pos collects the x of every vertical line from left to right. The first line sits
            // 2 units in, and each later one adds a fixed column width in millimetres.
            t_pos.Add(curr_x);
            curr_x += Mm(6);
            t_pos.Add(curr_x);
            curr_x += Mm(10);
            t_pos.Add(curr_x);
            curr_x += Mm(23);
            t_pos.Add(curr_x);
            curr_x += Mm(27);
            t_pos.Add(curr_x);
            curr_x += Mm(13);
            t_pos.Add(curr_x);
            curr_x += Mm(34);
            t_pos.Add(curr_x);
            curr_x += Mm(19);
            t_pos.Add(curr_x);

            // The right border is pinned to the drawing area's width rather than to the sum of the
            // widths, so the last column, the score, absorbs whatever width is left after the
            // seven fixed columns.
            t_pos.Add(2 + DrawAria.Width);

            WT.ColLinePos = t_pos;

            // 行指定(+線指定)
            List<float> t_row = new List<float>();
            // Each line entry is (horizontal?, index, then two more indices). Horizontal entries
            // pass a row index, a starting value, and the last column index t_pos.Count - 1.
            List<Tuple<bool, int, int, int>> t_line = new List<Tuple<bool, int, int, int>>();

            // i stays equal to the index in t_row of the row being added, so each line entry
            // refers to the row just appended.
            int i = 0;
            curr_y = bp_y + Mm(10);
            t_row.Add(curr_y);
            t_line.Add(new Tuple<bool, int, int, int>(true, i++, 0, t_pos.Count - 1));
            curr_y += Mm(line_h);
            t_row.Add(curr_y);
            // The middle header row gets a position but no horizontal line. This keeps the
            // two-part header labels and the merged 階 and 方向 cells free of a dividing line.
            ++i;
            curr_y += Mm(line_h);
            t_row.Add(curr_y);
            t_line.Add(new Tuple<bool, int, int, int>(true, i++, 0, t_pos.Count - 1));

            // Reversing the range puts the highest story first, matching the order in which the
            // label and value loops below walk the rows.
            foreach (var s in Enumerable.Range(1, Story).Reverse())
            {
                // Every loop that walks the story rows must skip exactly the same stories.
                // Otherwise the row index i used by the label and value loops drifts away from the
                // rows created here.
                if(wm_.IsMixedStructure && s == 1) continue;// 混構造とき,かつ１階の場合(スキップ)
                foreach (var j in Enumerable.Range(0, 2))
                {
                    curr_y += Mm(line_h);
                    t_row.Add(curr_y);
                    // The line under the X row (j == 0) passes 1 where the line under the Y row
                    // passes 0. The story number, centred across both rows, therefore sits in a
                    // cell not crossed by the X/Y divider.
                    int strong = j == 0 ? 1 : 0;
                    t_line.Add(new Tuple<bool, int, int, int>(true, i++, strong, t_pos.Count - 1));
                }
            }

            WT.RowLinePos = t_row;
            WT.Lines = t_line;

            // 縦線描画
            i = WT.RowLinePos.Count - 1;
            // One vertical line is added per column position, each running from row 0 to the last
            // row index held in i. With Story = 2 and no mixed structure, that is 9 lines spanning
            // rows 0 to 6.
            foreach (var j in Enumerable.Range(0, t_pos.Count()))
            {
                WT.Lines.Add(new Tuple<bool, int, int, int>(
                    false, j, 0, i));
            }

            // 文字書く
            List<Tuple<string, int, float, float>> s_list
                = new List<Tuple<string, int, float, float>>();

            // Each tuple is (text, font kind, x, y). x is the column midpoint shifted 2 units
            // left, and 階 and 方向 are centred over both header rows.
            curr_x = (t_pos[0] + t_pos[1]) / 2 - 2;
            curr_y = (t_row[0] + t_row[2]) / 2;
            s_list.Add(new Tuple<string, int, float, float>("階", 0, curr_x, curr_y));
            curr_x = (t_pos[1] + t_pos[2]) / 2 - 2;
            curr_y = (t_row[0] + t_row[2]) / 2;
            s_list.Add(new Tuple<string, int, float, float>("方向", 0, curr_x, curr_y));
            curr_x = (t_pos[2] + t_pos[3]) / 2 - 2;
            // Two-part headers put the Japanese caption in the upper header row, 4 units below its
            // centre, and the symbol in the lower row, 4 units above its centre. Both are drawn
            // toward the undivided middle.
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("壁・柱の耐力", 0, curr_x, curr_y));
            curr_x = (t_pos[2] + t_pos[3]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("Qu[kN]", 1, curr_x, curr_y));
            curr_x = (t_pos[3] + t_pos[4]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("配置低減係数", 0, curr_x, curr_y));
            curr_x = (t_pos[3] + t_pos[4]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("eKfl", 1, curr_x, curr_y));
            curr_x = (t_pos[4] + t_pos[5]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("劣化度", 0, curr_x, curr_y));
            curr_x = (t_pos[4] + t_pos[5]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("dK", 1, curr_x, curr_y));
            curr_x = (t_pos[5] + t_pos[6]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("保有する耐力", 0, curr_x, curr_y));
            curr_x = (t_pos[5] + t_pos[6]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("edQu=Qu x eKfl x dK", 1, curr_x, curr_y));
            curr_x = (t_pos[6] + t_pos[7]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("必要耐力", 0, curr_x, curr_y));
            curr_x = (t_pos[6] + t_pos[7]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("Qr[kN]", 1, curr_x, curr_y));
            curr_x = (t_pos[7] + t_pos[8]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("上部構造評点", 0, curr_x, curr_y));
            curr_x = (t_pos[7] + t_pos[8]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("edQu / Qr", 1, curr_x, curr_y));

            foreach (var s in s_list)
            {
                // フォント変更関係
                Tuple<string, float> font = null;
                // Font kind 0 selects the Japanese serif face for captions and kind 1 Times New
                // Roman for symbols. Both are 10.5 pt.
                switch (s.Item2)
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

                    // Any other font kind leaves font null, which is passed to WriteLineText
                    // unchanged.
                    default:
                        break;
                }

                WT.text.Add(new WriteLineText
                {
                    text = s.Item1,
                    stringPoint = StringPoint.CenterCenter,
                    font = font,
                    IsOuttoEnd = false,
                    pos = new PointF(s.Item3, s.Item4)
                });
                i++;
            }

            // Story numbers are centred across the story's two rows, from t_row[i] to t_row[i +
            // 2]. With Story = 2, story 2 sits between t_row[2] and t_row[4], and story 1 between
            // t_row[4] and t_row[6].
            curr_x = (t_pos[0] + t_pos[1]) / 2 - 2;
            // Row index 2 is the bottom of the header and the top of the first story row, so every
            // per-story walk starts there.
            i = 2;
            foreach (var s in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && s == 1) continue;// 混構造とき,かつ１階の場合(スキップ)
                curr_y = (t_row[i] + t_row[(i + 2)]) / 2;
                WT.text.Add(new WriteLineText
                {
                    text = s.ToString(),
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("Times New Roman", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(curr_x, curr_y)
                });
                i += 2;
            }

            // Direction labels go one per row, X first and then Y, so i advances by one per label
            // and by two per story.
            curr_x = (t_pos[1] + t_pos[2]) / 2 - 2;
            i = 2;
            foreach (var s in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && s == 1) continue;// 混構造とき,かつ１階の場合(スキップ)
                foreach (var dir in new string[] { "X", "Y" })
                {
                    curr_y = (t_row[i] + t_row[(i + 1)]) / 2;
                    WT.text.Add(new WriteLineText
                    {
                        text = dir,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("Times New Roman", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(curr_x, curr_y)
                    });
                    i++;
                }
            }

            // i is reset to the first data row so the values line up with the story and direction
            // labels placed above.
            i = 2;

            foreach (var s in Enumerable.Range(1, Story).Reverse())// 階数ループ
            {
                if (wm_.IsMixedStructure && s == 1) continue;// 混構造とき,かつ１階の場合(スキップ)
                // The same table layout is filled from either the normal or the heavy-snow result
                // set, chosen by IsHeavySnow.
                SuperStInfo superSt_ = !IsHeavySnow
                    ? wm_.superStJudge_
                    : wm_.superStJudge_heavySnow;

                foreach (var j in Enumerable.Range(0, 2))// 方向ループ
                {
                    // All six values of one story and direction share this row's vertical centre.
                    curr_y = (t_row[i] + t_row[i + 1]) / 2;
                    foreach (var k in Enumerable.Range(0, 6))// 各項目ループ
                    {
                        // Item k goes into column k + 2, so the six values fill columns 2 through
                        // 7 in header order: Qu, eKfl, dK, edQu, Qr and the score.
                        curr_x = (t_pos[k + 2] + t_pos[k + 3]) / 2 - 2;

                        string str2 = string.Empty;

                        switch (k)// 分類ループ
                        {
                            case 0:// Qu
                                // Each list is searched for the entry whose Item1 is the story
                                // number and Item2 the direction index (0 for X, 1 for Y, matching
                                // the label order). Its Item3 is written with two fixed decimals.
                                str2 = superSt_.qu_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 1:// eKfl
                                str2 = superSt_.ekfl_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 2:// dk
                                str2 = superSt_.dk_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 3:// edQu
                                str2 = superSt_.edQu_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 4:// Qr
                                str2 = superSt_.qr_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 5:// s_judge
                                str2 = superSt_.sJudge_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;
                        }

                        WT.text.Add(new WriteLineText
                        {
                            text = str2,
                            stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("Times New Roman", 10),
                            IsOuttoEnd = false,
                            pos = new PointF(curr_x, curr_y)
                        });
                    }
                    // Moving one row per direction keeps i equal to the top row of the next
                    // direction, so after both directions it points at the next story's X row.
                    i += 1;
                }
            }

            // Only the heavy-snow table gets footnotes. Their presence also changes what is handed
            // back through bp_y.
            if (IsHeavySnow == true)
            {
                // The notes start 1 mm inside the left border and 4 mm below the table's bottom
                // line, and they go into hangar rather than into the table.
                curr_x = t_pos[0] + Mm(1);
                curr_y = t_row.Last() + Mm(4);
                foreach (var note in new string[]
                {
                    "注1)プログラムでの計算は実数で行っている。上部構造評点に対しては少数点第3位を切り捨てる。",
                    "注2)補強設計時の劣化度は、診断時の劣化度による上限値を考慮する。",
                })
                {
                    hangar.Add(new WriteLineText
                    {
                        text = note,
                        stringPoint = StringPoint.CenterLeft,
                        font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(curr_x, curr_y)
                    });
                    // Each note is 5 mm below the previous one. After the loop, curr_y lies 5 mm
                    // below the last note, and that is the value bp_y receives in the heavy-snow
                    // case. Otherwise bp_y receives the table's bottom line.
                    curr_y += Mm(5);
                }
            }

            // 次のブロックで使う情報
            bp_y = IsHeavySnow ? curr_y : t_row.Last();

            // hangarに追加
            hangar.Add(WT);

            #endregion
        }
        #region 【精密編】上部構造評点比較表
        /// <summary>
        /// Same table as the basic version, with the section number supplied by secNo, an
        /// equal-width split of the data columns, and different header captions for columns 3 and
        /// 4. No footnotes are added in either case, so bp_y always ends at the table's bottom
        /// line.
        /// </summary>
        private void JudgeSuperstructureOnly_Precise(
            ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, int secNo)
        {
            #region 1.初期化&1行目(章タイトル)
            // secNo is used in the title only in the normal case. The heavy-snow title stays
            // unnumbered.
            string str = IsHeavySnow
                ? "上部構造評点(多雪)"
                : $"{secNo}. 上部構造評点";
            hangar.Add(new WriteLineText
            {
                text = str,
                IsContentsText = !IsHeavySnow,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 12),
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(3) /*表示位置(改行)*/)
            });
            if (IsHeavySnow == false)
            {
                // The contents entry uses the same secNo and text as the title, so the two stay
                // consistent when the section number changes.
                contents.Add(new Contents
                {
                    Rank = 0,
                    SectionNo = secNo,
                    Text = $"{secNo}. 上部構造評点"
                });
            }
            #endregion

            #region テーブル確定！
            var WT = new WriteTable();
            float curr_x = 0,
                curr_y = 0,
                line_h = 6;
            List<float> t_pos = new List<float>();

            // 列指定
            curr_x = 2;
            t_pos.Add(curr_x);
            curr_x += Mm(6);
            t_pos.Add(curr_x);
            curr_x += Mm(10);
            t_pos.Add(curr_x);
            // The width left after the story and direction columns is split evenly over the six
            // data columns. For example, a remaining width of 120 gives len = 20.
            var len = (2 + DrawAria.Width - curr_x) / 6;
            // Only five lines are added here. With len = 20, they fall at +20, +40, +60, +80 and
            // +100 past the direction column.
            foreach (var col in Enumerable.Range(0, 5))
            {
                curr_x += len;
                t_pos.Add(curr_x);
            }

            // The sixth data line is set directly to the right border, which equals curr_x + len
            // in exact arithmetic (+120 in the example). Any float rounding therefore ends up at
            // the drawing area's edge.
            t_pos.Add(2 + DrawAria.Width);

            WT.ColLinePos = t_pos;

            // 行指定(+線指定)
            List<float> t_row = new List<float>();
            List<Tuple<bool, int, int, int>> t_line = new List<Tuple<bool, int, int, int>>();

            // Row and line construction matches the basic version, with i equal to the index in
            // t_row of the row just appended.
            int i = 0;
            curr_y = bp_y + Mm(10);
            t_row.Add(curr_y);
            t_line.Add(new Tuple<bool, int, int, int>(true, i++, 0, t_pos.Count - 1));
            // The middle header row again gets a position but no horizontal line, so the paired
            // captions and the merged 階 and 方向 cells are not divided.
            curr_y += Mm(line_h);
            t_row.Add(curr_y);
            ++i;
            curr_y += Mm(line_h);
            t_row.Add(curr_y);
            t_line.Add(new Tuple<bool, int, int, int>(true, i++, 0, t_pos.Count - 1));

            // The same story skip must be repeated in each later loop so the row index i stays
            // aligned.
            foreach (var s in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && s == 1) continue;// 混構造とき,かつ１階の場合(スキップ)
                foreach (var j in Enumerable.Range(0, 2))
                {
                    curr_y += Mm(line_h);
                    t_row.Add(curr_y);
                    // The divider under the X row passes 1 instead of 0, leaving the story cell
                    // spanning both X and Y rows undivided.
                    int strong = j == 0 ? 1 : 0;
                    t_line.Add(new Tuple<bool, int, int, int>(true, i++, strong, t_pos.Count - 1));
                }
            }

            WT.RowLinePos = t_row;
            WT.Lines = t_line;

            // 縦線描画
            i = WT.RowLinePos.Count - 1;
            // Vertical lines run from row 0 to the last row, one for each of the nine column
            // positions.
            foreach (var j in Enumerable.Range(0, t_pos.Count()))
            {
                WT.Lines.Add(new Tuple<bool, int, int, int>(
                    false, j, 0, i));
            }

            // 文字書く
            List<Tuple<string, int, float, float>> s_list
                = new List<Tuple<string, int, float, float>>();

            curr_x = (t_pos[0] + t_pos[1]) / 2 - 2;
            curr_y = (t_row[0] + t_row[2]) / 2;
            s_list.Add(new Tuple<string, int, float, float>("階", 0, curr_x, curr_y));
            curr_x = (t_pos[1] + t_pos[2]) / 2 - 2;
            curr_y = (t_row[0] + t_row[2]) / 2;
            s_list.Add(new Tuple<string, int, float, float>("方向", 0, curr_x, curr_y));
            curr_x = (t_pos[2] + t_pos[3]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("壁・柱の耐力", 0, curr_x, curr_y));
            curr_x = (t_pos[2] + t_pos[3]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("Qu[kN]", 1, curr_x, curr_y));
            curr_x = (t_pos[3] + t_pos[4]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            // Columns 3 and 4 carry the captions 剛性率低減 Fs and 偏心率・床 / 仕様低減Fe. Their values still
            // come from the second and third result lists, as in the basic table.
            s_list.Add(new Tuple<string, int, float, float>("剛性率低減", 0, curr_x, curr_y));
            curr_x = (t_pos[3] + t_pos[4]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("Fs", 1, curr_x, curr_y));
            curr_x = (t_pos[4] + t_pos[5]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("偏心率・床", 0, curr_x, curr_y));
            curr_x = (t_pos[4] + t_pos[5]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            // Font kind 0 is used for both halves of this header, unlike the other symbols, so the
            // Fe caption is set in the Japanese face.
            s_list.Add(new Tuple<string, int, float, float>("仕様低減Fe", 0, curr_x, curr_y));
            curr_x = (t_pos[5] + t_pos[6]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("保有する耐力", 0, curr_x, curr_y));
            curr_x = (t_pos[5] + t_pos[6]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("edQu[kN]", 1, curr_x, curr_y));
            curr_x = (t_pos[6] + t_pos[7]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("必要耐力", 0, curr_x, curr_y));
            curr_x = (t_pos[6] + t_pos[7]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("Qr[kN]", 1, curr_x, curr_y));
            curr_x = (t_pos[7] + t_pos[8]) / 2 - 2;
            curr_y = (t_row[0] + t_row[1]) / 2 + 4;
            s_list.Add(new Tuple<string, int, float, float>("上部構造評点", 0, curr_x, curr_y));
            curr_x = (t_pos[7] + t_pos[8]) / 2 - 2;
            curr_y = (t_row[1] + t_row[2]) / 2 - 4;
            s_list.Add(new Tuple<string, int, float, float>("edQu / Qr", 1, curr_x, curr_y));

            foreach (var s in s_list)
            {
                // フォント変更関係
                Tuple<string, float> font = null;
                // Font kinds are mapped exactly as in the basic version. Any unlisted kind leaves
                // the font null.
                switch (s.Item2)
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

                    default:
                        break;
                }

                WT.text.Add(new WriteLineText
                {
                    text = s.Item1,
                    stringPoint = StringPoint.CenterCenter,
                    font = font,
                    IsOuttoEnd = false,
                    pos = new PointF(s.Item3, s.Item4)
                });
                i++;
            }

            curr_x = (t_pos[0] + t_pos[1]) / 2 - 2;
            i = 2;
            // Story numbers are centred across the two rows from t_row[i] to t_row[i + 2],
            // starting at the header's bottom row, index 2.
            foreach (var s in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && s == 1) continue;// 混構造とき,かつ１階の場合(スキップ)
                curr_y = (t_row[i] + t_row[(i + 2)]) / 2;
                WT.text.Add(new WriteLineText
                {
                    text = s.ToString(),
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("Times New Roman", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF(curr_x, curr_y)
                });
                i += 2;
            }

            curr_x = (t_pos[1] + t_pos[2]) / 2 - 2;
            i = 2;
            // X and Y labels take one row each, so i advances twice per story.
            foreach (var s in Enumerable.Range(1, Story).Reverse())
            {
                if (wm_.IsMixedStructure && s == 1) continue;// 混構造とき,かつ１階の場合(スキップ)
                foreach (var dir in new string[] { "X", "Y" })
                {
                    curr_y = (t_row[i] + t_row[(i + 1)]) / 2;
                    WT.text.Add(new WriteLineText
                    {
                        text = dir,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("Times New Roman", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(curr_x, curr_y)
                    });
                    i++;
                }
            }

            i = 2;

            foreach (var s in Enumerable.Range(1, Story).Reverse())// 階数ループ
            {
                if (wm_.IsMixedStructure && s == 1) continue;// 混構造とき,かつ１階の場合(スキップ)
                // The result set is chosen by IsHeavySnow exactly as in the basic table.
                SuperStInfo superSt_ = !IsHeavySnow 
                    ? wm_.superStJudge_ 
                    : wm_.superStJudge_heavySnow;

                foreach (var j in Enumerable.Range(0, 2))// 方向ループ
                {
                    curr_y = (t_row[i] + t_row[i + 1]) / 2;
                    foreach (var k in Enumerable.Range(0, 6))// 各項目ループ
                    {
                        // Item k goes into column k + 2. With the equal split, every value column
                        // has width len.
                        curr_x = (t_pos[k + 2] + t_pos[k + 3]) / 2 - 2;
                        
                        string str2 = string.Empty;

                        switch (k)// 分類ループ
                        {
                            // Each value is found by story number and direction index (0 for X, 1
                            // for Y) and written with two fixed decimals.
                            case 0:// Qu
                                str2 = superSt_.qu_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 1:// eKfl
                                str2 = superSt_.ekfl_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 2:// dk
                                str2 = superSt_.dk_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 3:// edQu
                                str2 = superSt_.edQu_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 4:// Qr
                                str2 = superSt_.qr_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;

                            case 5:// s_judge
                                str2 = superSt_.sJudge_p.FirstOrDefault(
                                    d => (d.Item1 == s) && (d.Item2 == j)).Item3.ToString("f2");
                                break;
                        }

                        WT.text.Add(new WriteLineText
                        {
                            text = str2,
                            stringPoint = StringPoint.CenterCenter,
                            font = new Tuple<string, float>("Times New Roman", 10),
                            IsOuttoEnd = false,
                            pos = new PointF(curr_x, curr_y)
                        });
                    }
                    // One row per direction keeps i on the next direction's row and, after Y, on
                    // the next story's X row.
                    i += 1;
                }
            }

            // 次のブロックで使う情報
            bp_y = t_row.Last();

            // hangarに追加
            hangar.Add(WT);

            #endregion
        }
        #endregion
    }
}
