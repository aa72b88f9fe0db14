/*
 * Renders one report page as an EMF picture: section 7, the deterioration reduction-factor table
 * filled from spoilInfo_ scores, and, outside heavy snow regions, section 8, a per-floor
 * superstructure score table filled from superStJudge_. Grid lines are drawn directly on emfg,
 * while text goes through a Draw2D_BMP helper bound to emfg, so a text y offset is passed negated
 * compared with the line that frames it. Both sections add their headings to contents under the
 * current PageNo. The method ends by disposing its drawing objects and advancing PageNo, so each
 * call writes the next numbered page file.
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
        /// Lays out the whole page from the running y offset t7_py and the column list l_x, then
        /// disposes emfg and meta, so nothing may draw on them after this returns.
        /// </summary>
        void Spoil_JudgeSuperstructure()
        {
            // PageNo is zero-padded to three digits, so page 7 writes P007.emf inside outDir.
            var emfName = string.Format("{0}\\P{1:000}.emf", outDir, PageNo);
            Init_GFile(emfName, -1, -1);

            var fg1 = new Font("ＭＳ ゴシック", 12);
            var fg2 = new Font("Times New Roman", 10.5f);
            var fg3 = new Font("ＭＳ 明朝", 10.5f);
            var fg4 = new Font("ＭＳ 明朝", 9.5f);
            var wm = new Draw2D_BMP();
            var magX = 2.0f;
            var magY = 2.0f;
            var margin = new float[] { magX, magY, magX, magY };
            // The text helper covers the full drawing width but only the upper half of DrawAria's
            // height, starting at origin.
            var w_rect = new RectangleF(origin.X, origin.Y, DrawAria.Width, DrawAria.Height / 2f);

            wm.Init(emfg, w_rect, new PointF() { X = 100, Y = 100 }, new PointF() { X = 0, Y = 0 }, margin, fg1);
            var pen = new Pen(Color.Black, 0.8f);

            // The watermark is drawn before any table content, so grid lines and text are painted
            // over it.
            if (waterMark != "")
            {
                DrawWaterMark(wm);
            }

            var l_x = new List<float>();
            var ps_x = magX;
            var pe_x = 0.0f;
            var ps_y = 0.0f;
            var pe_y = 0.0f;
            // t7_py is the top of the section 7 table; rows below it are placed at multiples of
            // Mm(5) from this base.
            var t7_py = Mm(3);

            //"7. 劣化度による低減係数"
            wm.DrawString("7. 劣化度による低減係数", fg1, Color.Black,
                new PointF(0, -t7_py), StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            contents.Add(new Contents() { PageNo = PageNo, Rank = 0, SectionNo = 7, Text = "7. 劣化度による低減係数" });
            // The building-age label is right-aligned at the right edge of the drawing area,
            // slightly above the heading line.
            wm.DrawString(wm_.spoilInfo_.IsOver10Building ? "【築10年以上】" : "【築10年未満】", fg3, Color.Black,
                new PointF(magX + DrawAria.Width, -t7_py + Mm(-4)), StringPoint.CenterRight, origin.X, origin.Y, 1, 1);

            // Moves the table top below the heading, so every later row and column offset in
            // section 7 is measured from this value.
            t7_py += Mm(6);

            // Builds the seven section 7 column edges left to right: index 0 at magX, then steps
            // of Mm(5), Mm(9), Mm(30) and Mm(82), then the midpoint between that last edge and the
            // right edge, then the right edge itself. Indexes 5 and 6 therefore split the leftover
            // width into two equal score columns.
            l_x.Clear();
            ps_x = magX;
            l_x.Add(ps_x);
            ps_x += Mm(5);
            l_x.Add(ps_x);
            ps_x += Mm(9);
            l_x.Add(ps_x);
            ps_x += Mm(30);
            l_x.Add(ps_x);
            ps_x += Mm(82);
            l_x.Add(ps_x);
            ps_x = (ps_x + (magX + DrawAria.Width)) / 2;
            l_x.Add(ps_x);
            l_x.Add(magX + DrawAria.Width);

            ps_y = t7_py;

            // Draws 27 horizontal rules, row rx at t7_py + rx*Mm(5). The y step happens before the
            // skip test, so skipped rows still take up space and later rows stay aligned.
            foreach (var rx in Enumerable.Range(0, 27))
            {
                if (rx != 0)
                {
                    ps_y += Mm(5);
                }
                switch (rx)
                {
                    // Rows 8, 14, 16 and 19 get no rule, which leaves those cells merged with the
                    // row above.
                    case 8:
                    case 14:
                    case 16:
                    case 19:
                        continue;
                }
                ps_x = l_x[0];
                pe_x = l_x[6];
                // Most rows span the full table; the listed rows are cut short so the part,
                // material or score cells stay merged across them. For example, row 2 runs only
                // from column 2 to column 4, while row 17 starts at column 1.
                switch (rx)
                {
                    case 2:
                    case 6:
                    case 7:
                    case 9:
                    case 12:
                    case 13:
                    case 21:
                        ps_x = l_x[2];
                        pe_x = l_x[4];
                        break;
                    case 4:
                    case 15:
                    case 23:
                        ps_x = l_x[2];
                        pe_x = l_x[6];
                        break;
                    case 17:
                    case 20:
                    case 24:
                        ps_x = l_x[1];
                        pe_x = l_x[6];
                        break;
                }
                emfg.DrawLine(pen, new PointF(ps_x, ps_y), new PointF(pe_x, ps_y));
            }

            // Each tuple is (column index, first row, last row). For example, (1, 11, 25) draws
            // the line at l_x[1] from t7_py + Mm(55) to t7_py + Mm(125).
            var li_y = new List<Tuple<int, int, int>> {
            new Tuple<int, int, int>(0, 0, 26),
            new Tuple<int, int, int>(1, 11, 25),
            new Tuple<int, int, int>(2, 0, 10),
            new Tuple<int, int, int>(2, 11, 17),
            new Tuple<int, int, int>(2, 18, 25),
            new Tuple<int, int, int>(3, 0, 25),
            new Tuple<int, int, int>(4, 0, 26),
            new Tuple<int, int, int>(5, 0, 26),
            new Tuple<int, int, int>(6, 0, 26)
            };
            li_y.ForEach(d =>
            {
                ps_x = l_x[d.Item1];
                ps_y = t7_py + Mm(5 * d.Item2);
                pe_y = t7_py + Mm(5 * d.Item3);
                emfg.DrawLine(pen, new PointF(ps_x, ps_y), new PointF(ps_x, pe_y));
            });

            // Each tuple is (text, left column, right column, row position). Text is centred
            // between the two column edges, and a row position of 1.5 lands halfway through row
            // band 1.
            var str_title = new List<Tuple<string, int, int, float>>
            {
                new Tuple<string, int, int, float>("部位", 0, 2, 0.5f),
                new Tuple<string, int, int, float>("材料・部材等", 2, 3, 0.5f),
                new Tuple<string, int, int, float>("劣化事象", 3, 4, 0.5f),
                new Tuple<string, int, int, float>("存在点数", 4, 5, 0.5f),
                new Tuple<string, int, int, float>("劣化点数", 5, 6, 0.5f),

                new Tuple<string, int, int, float>("屋根", 0, 2, 1.5f),
                new Tuple<string, int, int, float>("葺き材", 0, 2, 2.5f),
                new Tuple<string, int, int, float>("樋", 0, 2, 4),
                new Tuple<string, int, int, float>("外壁", 0, 2, 6.75f),
                new Tuple<string, int, int, float>("仕上げ", 0, 2, 7.75f),
                new Tuple<string, int, int, float>("露出した躯体", 0, 3, 10.5f),
                new Tuple<string, int, int, float>("手す", 1, 2, 13.25f),
                new Tuple<string, int, int, float>("り壁", 1, 2, 14.25f),
                new Tuple<string, int, int, float>("床排水", 1, 3, 17.5f),
                new Tuple<string, int, int, float>("一般", 1, 2, 18.5f),
                new Tuple<string, int, int, float>("室", 1, 2, 19.5f),
                new Tuple<string, int, int, float>("浴室", 1, 2, 21),
                new Tuple<string, int, int, float>("内", 0, 1, 19.5f),
                new Tuple<string, int, int, float>("壁", 0, 1, 20.5f),
                new Tuple<string, int, int, float>("床", 0, 1, 23.5f),
                new Tuple<string, int, int, float>("床面", 1, 2, 23),
                new Tuple<string, int, int, float>("床下", 1, 2, 24.5f),
                new Tuple<string, int, int, float>("合 計", 0, 4, 25.5f)
            };
            str_title.ForEach(s =>
            {
                // Horizontal centre of the span: for example, "部位" sits at the midpoint of l_x[0]
                // and l_x[2].
                ps_x = (l_x[s.Item2] + l_x[s.Item3]) / 2;
                wm.DrawString(s.Item1, fg4, Color.Black,
                    new PointF(ps_x, -t7_py - Mm(s.Item4 * 5)), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
            });

            // Material names are left-aligned at column 2 and deterioration descriptions at column
            // 3. A row position such as 4.5 places the text in the middle of the band between rows
            // 4 and 5.
            var str_text = new List<Tuple<string, int, int, float>>
            {
                new Tuple<string, int, int, float>("金属板", 2, 0, 1.5f),
                new Tuple<string, int, int, float>("瓦・スレート", 2, 0, 2.5f),
                new Tuple<string, int, int, float>("軒・呼び樋", 2, 0, 3.5f),
                new Tuple<string, int, int, float>("縦樋", 2, 2, 4.5f),
                new Tuple<string, int, int, float>("木製版,合板", 2, 0, 5.5f),
                new Tuple<string, int, int, float>("窯業系サイディング", 2, 0, 6.5f),
                new Tuple<string, int, int, float>("金属サイディング", 2, 0, 8),
                new Tuple<string, int, int, float>("モルタル", 2, 0, 9.5f),
                new Tuple<string, int, int, float>("木製版,合板", 2, 0, 11.5f),
                new Tuple<string, int, int, float>("窯業系サイディング", 2, 0, 12.5f),
                new Tuple<string, int, int, float>("金属サイディング", 2, 0, 14),
                new Tuple<string, int, int, float>("外壁との接合部", 2, 0, 16),
                new Tuple<string, int, int, float>("内壁,窓下", 2, 0, 19),
                new Tuple<string, int, int, float>("タイル壁", 2, 0, 20.5f),
                new Tuple<string, int, int, float>("タイル以外", 2, 0, 21.5f),
                new Tuple<string, int, int, float>("一般室", 2, 0, 22.5f),
                new Tuple<string, int, int, float>("廊下", 2, 0, 23.5f),
                new Tuple<string, int, int, float>("変退色,さび,さび穴,ずれ,めくれがある", 3, 0, 1.5f),
                new Tuple<string, int, int, float>("割れ,欠け,ずれ,欠落がある", 3, 0, 2.5f),
                new Tuple<string, int, int, float>("変退色,さび,割れ,ずれ,欠落がある", 3, 0, 3.5f),
                new Tuple<string, int, int, float>("変退色,さび,割れ,ずれ,欠落がある", 3, 0, 4.5f),
                new Tuple<string, int, int, float>("水浸み痕,こけ,割れ,抜け節,ずれ,腐朽がある", 3, 0, 5.5f),
                new Tuple<string, int, int, float>("こけ,割れ,ずれ,欠落,シール切れがある", 3, 0, 6.5f),
                new Tuple<string, int, int, float>("変退色,さび,さび穴,ずれ,めくれ,", 3, 0, 7.5f),
                new Tuple<string, int, int, float>("目地空き,シール切れがある", 3, 0, 8.5f),
                new Tuple<string, int, int, float>("こけ,0.3mm以上の亀裂,剥落がある", 3, 0, 9.5f),
                new Tuple<string, int, int, float>("水浸み痕,こけ,腐朽,蟻道,蟻害がある", 3, 0, 10.5f),
                new Tuple<string, int, int, float>("水浸み痕,こけ,割れ,抜け節,ずれ,腐朽がある", 3, 0, 11.5f),
                new Tuple<string, int, int, float>("こけ,割れ,ずれ,欠落,シール切れがある", 3, 0, 12.5f),
                new Tuple<string, int, int, float>("変退色,さび,さび穴,ずれ,めくれ,", 3, 0, 13.5f),
                new Tuple<string, int, int, float>("目地空き,シール切れがある", 3, 0, 14.5f),
                new Tuple<string, int, int, float>("外壁面との接合部に亀裂,隙間,緩み,", 3, 0, 15.5f),
                new Tuple<string, int, int, float>("シール切れ・剥離がある", 3, 0, 16.5f),
                new Tuple<string, int, int, float>("壁面を伝って流れている,又は排水の仕組みが無い", 3, 0, 17.5f),
                new Tuple<string, int, int, float>("水浸み痕,はがれ,亀裂,カビがある", 3, 0, 19),
                new Tuple<string, int, int, float>("目地の亀裂,タイルの割れがある", 3, 0, 20.5f),
                new Tuple<string, int, int, float>("水浸み痕,変色,亀裂,カビ,腐朽,蟻害がある", 3, 0, 21.5f),
                new Tuple<string, int, int, float>("傾斜,過度の振動,床鳴りがある", 3, 0, 22.5f),
                new Tuple<string, int, int, float>("傾斜,過度の振動,床鳴りがある", 3, 0, 23.5f),
                new Tuple<string, int, int, float>("基礎のひび割れや床下部材に腐朽,蟻道,蟻害がある", 3, 0, 24.5f),
            };
            // Text is anchored at its column's left edge, so long strings run right toward the
            // score columns.
            str_text.ForEach(s =>
            {
                ps_x = l_x[s.Item2];
                wm.DrawString(s.Item1, fg4, Color.Black,
                    new PointF(ps_x, -t7_py - Mm(s.Item4 * 5)), StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            });

            var bru = new SolidBrush(Color.Black);
            // The vertical label fills column 0 to 1 from row 11 down to row 18, a height of
            // Mm(35), and is centred both ways inside that rectangle.
            var ra = new RectangleF(l_x[0], t7_py + Mm(55), l_x[1] - l_x[0], Mm(35));
            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.DirectionVertical;
            emfg.DrawString("バルコニー", fg3, bru, ra, sf);

            // Score values are centred in the two right-hand columns, existence points between
            // l_x[4] and l_x[5] and deterioration points between l_x[5] and l_x[6].
            var px_1 = (l_x[4] + l_x[5]) / 2.0f;
            var px_2 = (l_x[5] + l_x[6]) / 2.0f;

            var wi = 0;
            // The 14 row positions map by index wi onto ExistenceScore and SpoiledScore, so both
            // arrays need at least 14 entries in this order. Entry 0, for example, lands at t7_py
            // + Mm(10).
            foreach (var li_y1 in new List<float> { 2, 3.5f, 4.5f, 7.5f, 10.5f, 13, 16, 17.5f, 19, 21, 22.5f, 23.5f, 24.5f, 25.5f })
            {
                ps_y = t7_py + Mm(li_y1 * 5);
                // A zero or negative existence score leaves both cells of the row empty.
                if (wm_.spoilInfo_.ExistenceScore[wi] > 0)
                {
                    wm.DrawString(wm_.spoilInfo_.ExistenceScore[wi].ToString(), fg2, Color.Black,
                        new PointF(px_1, -ps_y), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
                }
                // A deterioration score is shown only for a row that exists and only when it is
                // zero or above; a negative value leaves the cell blank.
                if (wm_.spoilInfo_.ExistenceScore[wi] > 0 && wm_.spoilInfo_.SpoiledScore[wi] >= 0)
                {
                    wm.DrawString(wm_.spoilInfo_.SpoiledScore[wi].ToString(), fg2, Color.Black,
                        new PointF(px_2, -ps_y), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
                }
                wi++;
            }

            ps_x = l_x[0];
            pe_x = l_x[6];
            // The Dk summary row sits below the main table, from t7_py + Mm(135) to t7_py +
            // Mm(140).
            ps_y = t7_py + Mm(135);

            foreach (var li_no in new List<int>() { 0, 1 })
            {
                if (li_no != 0)
                {
                    ps_y += Mm(5);
                }
                emfg.DrawLine(pen, new PointF(ps_x, ps_y), new PointF(pe_x, ps_y));
            }

            ps_y = t7_py + Mm(135);
            pe_y = t7_py + Mm(140);
            // The vertical dividers at columns 0, 3 and 6 split the summary row into a label cell
            // and a formula cell.
            foreach (var li_no in new List<int>() { 0, 3, 6 })
            {
                ps_x = l_x[li_no];
                emfg.DrawLine(pen, new PointF(ps_x, ps_y), new PointF(ps_x, pe_y));
            }

            // Mm(137.5) is the vertical centre of the Mm(135) to Mm(140) summary row.
            ps_y = t7_py + Mm(137.5);
            ps_x = (l_x[0] + l_x[3]) / 2;
            wm.DrawString("劣化度による低減係数", fg3, Color.Black,
                new PointF(ps_x, -ps_y), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
            // The formula is right-aligned against l_x[4], so it ends where the value column
            // begins.
            ps_x = l_x[4];
            wm.DrawString("dK = 1 - (劣化点数/存在点数) =", fg2, Color.Black,
                new PointF(ps_x, -ps_y), StringPoint.CenterRight, origin.X, origin.Y, 1, 1);
            ps_x = l_x[5];
            // Dk is printed with two decimals, centred on l_x[5], the edge between the two score
            // columns.
            wm.DrawString(wm_.spoilInfo_.Dk.ToString("0.00"), fg2, Color.Black,
                new PointF(ps_x, -ps_y), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);

            // Section 8 is drawn only when IsHeavySnowRegion is false. Its offsets are absolute,
            // based on add_y, and do not depend on t7_py.
            if (!wm_.IsHeavySnowRegion)
            {
                var add_y = 160.0f;
                wm.DrawString("8. 上部構造評点", fg1, Color.Black,
                    new PointF(0, -Mm(3 + add_y)), StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
                contents.Add(new Contents() { PageNo = PageNo, Rank = 0, SectionNo = 8, Text = "8. 上部構造評点" });

                // Rebuilds l_x as nine section 8 column edges: floor, direction, six value
                // columns, and finally the right edge of the drawing area.
                l_x.Clear();
                ps_x = magX;
                l_x.Add(ps_x);
                ps_x += Mm(6);
                l_x.Add(ps_x);
                ps_x += Mm(10);
                l_x.Add(ps_x);
                ps_x += Mm(23);
                l_x.Add(ps_x);
                ps_x += Mm(27);
                l_x.Add(ps_x);
                ps_x += Mm(13);
                l_x.Add(ps_x);
                ps_x += Mm(34);
                l_x.Add(ps_x);
                ps_x += Mm(19);
                l_x.Add(ps_x);
                l_x.Add(magX + DrawAria.Width);

                pe_x = l_x[8];

                ps_y = Mm(10 + add_y);

                // st_ counts row blocks, the header plus one block per floor shown; a mixed
                // structure omits one floor, leaving exactly Story blocks.
                var st_ = wm_.IsMixedStructure ? Story : Story + 1;

                // The first rule tops the header; no == 1 adds an extra Mm(6), making the header
                // Mm(12) tall, and each later rule is Mm(6) lower. Even rules after the first
                // start at l_x[1], so each floor cell spans its X and Y rows. For Story 2 and not
                // mixed, six rules fall at Mm(10), 22, 28, 34, 40 and 46 plus add_y.
                for (var no = 0; no < st_ * 2; no++)
                {
                    ps_x = no != 0 && no % 2 == 0 ? l_x[1] : l_x[0];
                    if (no != 0) ps_y += Mm(6);
                    if (no == 1) ps_y += Mm(6);
                    emfg.DrawLine(pen, new PointF(ps_x, ps_y), new PointF(pe_x, ps_y));
                }

                ps_y = Mm(10 + add_y);
                // Each vertical runs st_*Mm(12), matching the last horizontal rule: Mm(46 + add_y)
                // in the Story 2 example.
                l_x.ForEach(x => { emfg.DrawLine(pen, new PointF(x, ps_y), new PointF(x, ps_y + Mm(st_ * 12))); });

                ps_x = (l_x[0] + l_x[1]) / 2.0f;
                ps_y = Mm(16 + add_y);
                // Floor labels are centred in Mm(12) blocks, header at Mm(16 + add_y). Floors
                // count down from the top, so with Story 2, no 1 prints "2" and no 2 prints "1".
                // In a mixed structure the last block, floor 1, is skipped.
                foreach (var no in Enumerable.Range(0, Story + 1))
                {
                    if (wm_.IsMixedStructure && no == Story) continue;
                    var str = no != 0 ? (Story + 1 - no).ToString() : "階";
                    wm.DrawString(str, no == 0 ? fg3 : fg2, Color.Black, new PointF(ps_x, -(ps_y + Mm(12 * no))), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
                }

                ps_x = (l_x[1] + l_x[2]) / 2.0f;
                ps_y = Mm(16 + add_y);
                var li_1 = wm_.IsMixedStructure ? Story - 1 : Story;
                // Direction labels alternate X then Y. The first X drops an extra Mm(3) past the
                // header, so with Story 2 the labels sit at Mm(25), 31, 37 and 43 plus add_y, the
                // centres of the Mm(6) rows.
                for (var no = 0; no < li_1 * 2 + 1; no++)
                {
                    var direction = no == 0 ? "方向" : no % 2 == 0 ? "Y" : "X";
                    if (no != 0) ps_y += Mm(6);
                    if (no == 1) ps_y += Mm(3);
                    wm.DrawString(direction, no == 0 ? fg3 : fg2, Color.Black, new PointF(ps_x, -ps_y), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
                }

                var li_1_s1 = new List<Tuple<string, string>>
                {
                    new Tuple<string,string>("壁・柱の耐力","Qu[kN]"),
                    new Tuple<string,string>("配置などによる","低減係数eKfl"),
                    new Tuple<string,string>("劣化度","dK"),
                    new Tuple<string,string>("保有する耐力","edQu=Qu x eKfl x dK"),
                    new Tuple<string,string>("必要耐力","Qr[kN]"),
                    new Tuple<string,string>("上部構造評点","edQu / Qr")
                };

                // ii is the left column index of the current value column. It starts at column 2
                // and is shared with the lambda, so it must advance once per heading to keep the
                // headings and their data lists in step.
                var ii = 2;
                li_1_s1.ForEach(d =>
                {
                    ps_y = Mm(13 + add_y);
                    foreach (var ww in Enumerable.Range(0, 2))
                    {
                        if (ww != 0)
                        {
                            ps_y += Mm(6);
                        }
                        // Each heading takes two lines at Mm(13) and Mm(19) plus add_y, shifted 2
                        // units left of the column centre.
                        wm.DrawString(ww == 0 ? d.Item1 : d.Item2, ww == 0 ? fg2 : fg2, Color.Black,
                            new PointF((l_x[ii] + l_x[ii + 1]) / 2 - 2, -ps_y), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
                    }

                    var rog = new List<Tuple<int, int, double>>();
                    // Picks the superStJudge_ list of (floor, direction, value) tuples that
                    // belongs to this column.
                    switch (ii)
                    {
                        case 2:
                            rog = wm_.superStJudge_.qu_p;
                            break;
                        case 3:
                            rog = wm_.superStJudge_.ekfl_p;
                            break;
                        case 4:
                            rog = wm_.superStJudge_.dk_p;
                            break;
                        case 5:
                            rog = wm_.superStJudge_.edQu_p;
                            break;
                        case 6:
                            rog = wm_.superStJudge_.qr_p;
                            break;
                        case 7:
                            rog = wm_.superStJudge_.sJudge_p;
                            break;
                    }
                    // Floors run from Story down to 1 to match the floor labels, and floor 1 is
                    // skipped for a mixed structure. Each list must hold a tuple for every floor
                    // and direction drawn, because the lookup reads Item3 of the match. Direction
                    // 0 comes before 1, matching the X-then-Y labels. Starting from Mm(19 +
                    // add_y), the first value lands at Mm(25), the same row as the first X label.
                    foreach (var li_wh in Enumerable.Range(1, Story).Reverse())
                    {
                        if (wm_.IsMixedStructure && li_wh == 1)
                            continue;
                        foreach (var wwy in Enumerable.Range(0, 2))
                        {
                            ps_y += Mm(6);
                            wm.DrawString(rog.FirstOrDefault(dd => dd.Item1 == li_wh && dd.Item2 == wwy).Item3.ToString("0.00"), fg2, Color.Black,
                                new PointF((l_x[ii] + l_x[ii + 1]) / 2, -ps_y), StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
                        }
                    }
                    ii++;
                });

                ps_x = l_x[0] + Mm(1);
                // The notes start one Mm(12) block below the table's bottom rule; the second note
                // follows Mm(4) lower.
                ps_y = Mm(((st_ + 1) * 12) + add_y);
                wm.DrawString("注1)プログラムでの計算は実数で行っている。上部構造評点に対しては少数点第3位を切り捨てる。", fg4, Color.Black,
                    new PointF(ps_x, -ps_y), StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);

                ps_y += Mm(4);
                wm.DrawString("注2)補強設計時の劣化度は、診断時の劣化度による上限値を考慮する。", fg4, Color.Black,
                    new PointF(ps_x, -ps_y), StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);


            }

            // The graphics object is released before meta; PageNo then advances so the next call
            // writes a new page file.
            emfg.Dispose();
            meta.Dispose();
            pen.Dispose();
            fg1.Dispose();
            fg2.Dispose();
            fg3.Dispose();
            fg4.Dispose();
            PageNo++;
        }

    }
}
