/*
 * Lays out the report's opening pages, each written to its own EMF file under outDir: the cover
 * with its table of contents, the notes page, the building-overview page in two layouts, and the
 * wall-plan legend page. PillarJointList differs: it only queues a title and a table into the
 * caller's WriteGroup list for drawing elsewhere. Each page method builds its file path, calls
 * Init_GFile, points a Draw2D_BMP at emfg, draws, then disposes emfg and meta. Section pages add a
 * Contents entry at the current PageNo and then advance PageNo. FrontPage reads those entries, so
 * it must run after them; the cover and notes pages always use index 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        /// <summary>
        /// Builds the pillar-joint table and appends it to hangar after its heading, without
        /// drawing anything; bp_y is the vertical start on entry and the table's bottom row line on
        /// return. With two joints, five row lines are made at bp_y + Mm(10) and then Mm(6) further
        /// down each, and bp_y ends on the last of them.
        /// </summary>
        void PillarJointList(ref float bp_y, List<WriteGroup> hangar)
        {
            // Fonts here are name/size tuples rather than Font objects, so nothing needs disposing
            // in this method.
            Tuple<string, float> st_12 = new Tuple<string, float>("ＭＳ ゴシック", 12);
            hangar.Add(new WriteLineText
            {
                text = "【柱接合部リスト】",
                stringPoint = StringPoint.CenterLeft,
                font = st_12,
                IsOuttoEnd = false,
                pos = new PointF(0, bp_y + Mm(3))
            });

            WriteTable tbl = new WriteTable();
            float x = 0;
            float y = 0;
            // Six column boundaries give five columns. The first two are offsets from the left
            // edge, the next two are fixed positions, and the last sits at the right edge of
            // DrawAria.
            List<float> linePosX = new List<float>();
            x = 2;
            linePosX.Add(x);
            x += (float)Mm(10); ;
            linePosX.Add(x);
            x += (float)Mm(88); ;
            linePosX.Add(x);
            x = (float)473.7;
            linePosX.Add(x);
            x = (float)553.4;
            linePosX.Add(x);
            linePosX.Add(2 + DrawAria.Width);
            tbl.ColLinePos = linePosX;

            var PillarJointInfos = wm_.pillarJointInfos;
            List<float> linePosY = new List<float>();
            List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
            // One row line per joint plus three, so the header takes the first two rows; with no
            // joints the table is just the header.
            y = bp_y + (float)Mm(10);
            foreach (var i in Enumerable.Range(0, PillarJointInfos.Count + 3))
            {
                x = linePosX[0];
                if (i != 0) { y += (float)Mm(6); };
                linePosY.Add(y);
                if (i != 1) { lines.Add(new Tuple<bool, int, int, int>(true, i, 0, 5)); }
            }
            tbl.RowLinePos = linePosY;
            tbl.Lines = lines;
            int lastRow = tbl.RowLinePos.Count - 1;
            foreach (var i in Enumerable.Range(0, linePosX.Count))
            {
                tbl.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, lastRow));
            }

            y = bp_y + (float)Mm(16);
            List<string> LeftUp_hd1 = new List<string>() {
                "記号",
                "名称"  ,
                "N値",
                "耐力[kN]",
            };
            int cnt = 0;
            foreach (var item in LeftUp_hd1)
            {
                // Each heading is centred between two column lines and at linePosY[1], the middle
                // of the merged header. Bumping cnt from 2 to 3 leaves column 2 empty here; that
                // column gets a two-line heading below.
                x = (float)(linePosX[cnt] + linePosX[cnt + 1]) / 2;
                tbl.text.Add(new WriteLineText
                {
                    text = item,
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("ＭＳ 明朝", (float)10.5),
                    IsOuttoEnd = false,
                    pos = new PointF(x, linePosY[1])
                });
                cnt++;
                if (cnt == 2) { cnt++; };
            }
            // Column 2's heading is stacked on two lines, at bp_y + Mm(14) and then Mm(5) lower.
            x = (float)(linePosX[2] + linePosX[3]) / 2;
            y = bp_y + (float)Mm(14);
            List<string> LeftUp_hd3 = new List<string>() {
                "平成12建告",
                "第1460号"  ,
            };
            cnt = 0;
            foreach (var item in LeftUp_hd3)
            {
                tbl.text.Add(new WriteLineText
                {
                    text = item,
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("ＭＳ 明朝", (float)10.5),
                    IsOuttoEnd = false,
                    pos = new PointF(x, y + (float)Mm(5 * cnt))
                });
                cnt++;
            }
            // Data text advances by the same Mm(6) step as the row lines, one row per joint in
            // list order.
            y = bp_y + (float)Mm(25);
            cnt = 0;
            foreach (var item in PillarJointInfos)
            {
                if (cnt != 0) { y += (float)Mm(6); };
                // Columns 0 to 4 take Mark, Name, Notice1460, Diameter with two decimals and
                // Strength with one decimal, each centred in its column.
                foreach (var i in Enumerable.Range(0, 5))
                {
                    var iTems = string.Empty;
                    switch (i)
                    {
                        case 0:
                            iTems = item.Mark;
                            break;
                        case 1:
                            iTems = item.Name;
                            break;
                        case 2:
                            iTems = item.Notice1460;
                            break;
                        case 3:
                            iTems = item.Diameter.ToString("0.00");
                            break;
                        case 4:
                            iTems = item.Strength.ToString("0.0");
                            break;
                        default:
                            break;
                    }
                    x = (float)(linePosX[i] + linePosX[i + 1]) / 2;
                    tbl.text.Add(new WriteLineText
                    {
                        text = iTems,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("ＭＳ 明朝", (float)9.5),
                        IsOuttoEnd = false,
                        pos = new PointF(x, y)
                    });
                }
                cnt++;
            }
            // Returning the last row line lets the caller place the next block directly under the
            // table.
            bp_y = linePosY.Last();
            hangar.Add(tbl);
        }
        /// <summary>
        /// Draws the cover into index 0. The bordered top block holds the title lines, the program
        /// name and the serial code, and a table of contents is built from the Contents entries
        /// collected by the section pages. PageNo is not advanced.
        /// </summary>
        private void FrontPage(string calcMethod_, string calcMethod2_, int calcType)
        {
            // The file index is fixed at 0 whatever PageNo is. In the text list, a calcType of 0
            // selects 現況診断 and any other value selects 補強計算; the program name depends on
            // WorkMain.IsJBDP.
            string emfPath = string.Format(@"{0}\P{1:000}.emf", outDir, 0);
            //表紙の文言リスト
            List<string> str_frt = new List<string>() {
                "(一財)日本建築防災協会" ,
                "2012年改訂版『木造住宅の耐震診断と補強方法』　準拠",
                calcMethod_,
                (calcType == 0) ? "現況診断" : "補強計算",
                $"{((WorkMain.IsJBDP)? "達人診断R1" : "T.S.")} {wm_.Program_ver}( {calcMethod2_.Trim()})",
                wm_.SerialCode
            };

            //初期化
            Init_GFile(emfPath);

            // These fonts and the pen are created without using blocks and are disposed by hand at
            // the end of the method.
            Font font_mgo_14 = new Font("ＭＳ 明朝", 14);
            Font font_mgo_18b = new Font("ＭＳ 明朝", 18, FontStyle.Bold);
            Font font_mgo_11 = new Font("ＭＳ 明朝", 11);
            Pen pen_ = new Pen(Color.Black, 2);

            Draw2D_BMP draw = new Draw2D_BMP();
            float[] margin = new float[] { 2, 2, 2, 2 };
            // Only the upper half of DrawAria is given to draw as its print area.
            RectangleF printaria_ = new RectangleF(origin.X, origin.Y, DrawAria.Width, DrawAria.Height / 2f);
            draw.Init(emfg, printaria_, new PointF { X = 100, Y = 100 }, new PointF { X = 0, Y = 0 }, margin, font_mgo_14);
            //枠
            emfg.DrawRectangle(pen_, new Rectangle(origin.X, origin.Y, DrawAria.Width, (int)Mm(74)));
            //文言
            draw.DrawString(str_frt[0], font_mgo_14, Color.Black, new PointF(DrawAria.Width / 2f, Mm(-5)),
                StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
            // Vertical positions for draw.DrawString are passed negated, as everywhere in this
            // class, while emfg drawing calls take them positive.
            draw.DrawString(str_frt[1], font_mgo_14, Color.Black, new PointF(DrawAria.Width / 2f, Mm(-16.5)),
                StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
            draw.DrawString(str_frt[2], font_mgo_18b, Color.Black, new PointF(DrawAria.Width / 2f, Mm(-37)),
                StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
            draw.DrawString(str_frt[3], font_mgo_18b, Color.Black, new PointF(DrawAria.Width / 2f, Mm(-47)),
                StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
            // Labels start at Mm(2) and their values at Mm(26), so the two columns line up.
            draw.DrawString("プログラム名", font_mgo_11, Color.Black, new PointF(Mm(2), Mm(-63)),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            draw.DrawString($": {str_frt[4]}", font_mgo_11, Color.Black, new PointF(Mm(26), Mm(-63)),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            draw.DrawString("シリアル", font_mgo_11, Color.Black, new PointF(Mm(2), Mm(-68)),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            draw.DrawString($": {str_frt[5]}", font_mgo_11, Color.Black, new PointF(Mm(26), Mm(-68)),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);


            //目次１
            List<float> lineposX = new List<float>();
            // The contents use three x positions: entry text starts at lineposX[1], and page
            // numbers are right-aligned at lineposX[2], Mm(6) in from the right edge.
            float x = 2;
            lineposX.Add(x);
            x += (float)Mm(10);
            lineposX.Add(x);
            lineposX.Add(2 + DrawAria.Width - (float)Mm(6));
            lineposX.Add(2 + DrawAria.Width);

            float lineY = (float)Mm(100);
            using (var k = new Font("ＭＳ ゴシック", 11))
            {
                draw.DrawString("目 次", k, Color.Black,
                    new PointF((float)(lineposX.First() + lineposX.Last()) / 2 - 2, -lineY),
                    StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
            }

            //目次２
            lineY = (float)Mm(105);
            using (var s = new Font("ＭＳ ゴシック", 10.5f))
            {
                using (var p = new Font("Times New Roman", 10))
                {
                    // Top-level entries (Rank 0) are listed in SectionNo order, each moving Mm(6)
                    // down from Mm(105).
                    foreach (var sec in contents.Where(d => d.Rank == 0).OrderBy(d => d.SectionNo))
                    {
                        lineY += (float)Mm(6);
                        draw.DrawString(sec.Text, s, Color.Black, new PointF(lineposX[1], -lineY),
                        StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
                        draw.DrawString(sec.PageNo.ToString(), p, Color.Black, new PointF(lineposX[2], -lineY),
                            StringPoint.CenterRight, origin.X, origin.Y, 1, 1);

                        // Sub-entries are those of Rank 1 whose SectionNo lies strictly between
                        // ten times the parent's and ten times the next one's. For section 2 that
                        // is 21 to 29, drawn Mm(4) further right.
                        foreach (var item in contents.Where(d => d.Rank == 1 && d.SectionNo > (sec.SectionNo * 10) && d.SectionNo < ((sec.SectionNo + 1) * 10)).OrderBy(d => d.SectionNo))
                        {
                            lineY += (float)Mm(6);
                            draw.DrawString(item.Text, s, Color.Black, new PointF(lineposX[1] + (float)Mm(4), -lineY),
                            StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
                            draw.DrawString(item.PageNo.ToString(), p, Color.Black, new PointF(lineposX[2], -lineY),
                                StringPoint.CenterRight, origin.X, origin.Y, 1, 1);
                        }
                    }
                }
            }

            // emfg is disposed before meta, and the fonts and pen after both.
            emfg.Dispose();
            meta.Dispose();
            pen_.Dispose();
            font_mgo_14.Dispose();
            font_mgo_18b.Dispose();
            font_mgo_11.Dispose();
        }

        /// <summary>
        /// Draws the notes page into index 0 with the suffix -2. The wording is chosen by which
        /// method name calcMethod_ contains, and the resulting text is wrapped inside one box.
        /// </summary>
        private void AnnotationPage(string calcMethod_)
        {

            // Fixed at index 0 like the cover, so PageNo is not used or advanced.
            string emfPath = string.Format(@"{0}\P{1:000}-2.emf", outDir, 0);

            //初期化
            Init_GFile(emfPath);
            Draw2D_BMP draw = new Draw2D_BMP();
            float[] margin = new float[] { 2, 2, 2, 2 };
            RectangleF printaria_ = new RectangleF(origin.X, origin.Y, DrawAria.Width, DrawAria.Height / 2f);
            using (var font = new Font("ＭＳ 明朝", 14))
            {
                draw.Init(emfg, printaria_, new PointF { X = 100, Y = 100 }, new PointF { X = 0, Y = 0 }, margin, font);
            }
            using (var pen_ = new Pen(Color.Black, 2))
            {
                // Unlike the cover, the border here covers the full DrawAria height.
                emfg.DrawRectangle(pen_, new Rectangle(origin.X, origin.Y, DrawAria.Width, DrawAria.Height));
            }
            using (var f = new Font("ＭＳ ゴシック", 16))
            {
                draw.DrawString("注記事項", f, Color.Black, new PointF(DrawAria.Width / 2f, Mm(-20)),
                StringPoint.CenterCenter, origin.X, origin.Y, 1, 1);
            }

            List<WriteGroup> hangar = new List<WriteGroup>();

            StringFormat format_ = new StringFormat();
            format_.Alignment = StringAlignment.Near;
            format_.LineAlignment = StringAlignment.Near;
            format_.FormatFlags = StringFormatFlags.DisplayFormatControl;

            // The text box is 96% of the drawing width and 60% of its height; text beyond that box
            // is not drawn.
            float w_ = DrawAria.Width * 0.96f;
            float h_ = DrawAria.Height * 0.6f;

            string text = string.Empty;
            // The checks run in order and the first match wins. A name containing none of 標準, 詳細
            // or 精算 falls to the last branch, which has its own notes on unit weights, building
            // height and storey height.
            if (calcMethod_.Contains("標準"))
            {
                if (WorkMain.IsJBDP)
                {
                    // The N-value disclaimer is added only when WorkMain.IsJBDP is set; in the
                    // else branch text is still empty, so clearing it changes nothing.
                    text += "・本プログラムの機能のうち、N値計算は（一財）日本建築防災協会の木造住宅耐震診断プログラム評価の対象外です。「2. 壁配置図」の“（参考）1、2階平面図（N値計算による必要金物）”ではN値計算結果を参考として表示していますが、本プログラムではそれらを診断には使用していません。診断に用いる柱接合部仕様は、診断者の入力によるものです。"; ;
                    text += "\r\n\r\n";
                }
                else { text = ""; }
                text += "・本プログラムでは、建物の分類（軽い建物、重い建物、非常に重い建物）と建物の屋根仕様および壁仕様は連動していません。一般診断法では、「2012年改訂版『木造住宅の耐震診断と補強方法』指針と解説編」の3.4.1項に記載の方法（pp.26-29）により、建物の分類に応じて建物の必要耐力を算出しています。"; ;
                text += "\r\n\r\n";
                text += "・本プログラムでの建物用途は、「1. 建物概要と計算方法」に記載するために選択されたもので、必要耐力の算定には影響しません。";
                text += "\r\n\r\n";
                text += "・本プログラムでは、「総２階を想定して必要耐力を算出する方法」と「４分割法を用いた耐力要素の配置等による低減係数の算出」を合わせた診断法を、標準法と呼びます。";
            }
            else if (calcMethod_.Contains("詳細"))
            {
                if (WorkMain.IsJBDP)
                {
                    text += "・本プログラムの機能のうち、N値計算は（一財）日本建築防災協会の木造住宅耐震診断プログラム評価の対象外です。「2. 壁配置図」の“（参考）1、2階平面図（N値計算による必要金物）”、“柱リスト”及び“N値構面図”ではN値計算結果を参考として表示していますが、本プログラムではそれらを診断には使用していません。診断に用いる柱接合部仕様は、診断者の入力によるものです。";
                    text += "\r\n\r\n";
                }
                else { text = ""; }
                text += "・本プログラムでは、建物の分類（軽い建物、重い建物、非常に重い建物）と建物の屋根仕様および壁仕様は連動していません。一般診断法では、「2012年改訂版『木造住宅の耐震診断と補強方法』指針と解説編」の3.4.1項に記載の方法（pp.26-29）により、建物の分類に応じて建物の必要耐力を算出しています。";
                text += "\r\n\r\n";
                text += "・本プログラムでの建物用途は、「1. 建物概要と計算方法」に記載するために選択されたもので、必要耐力の算定には影響しません。";
                text += "\r\n\r\n";
                text += "・本プログラムでは、「各階の床面積を考慮して必要耐力を算出する方法」と「偏心率を用いた耐力要素の配置等による低減係数の算出」を合わせた診断法を、詳細法と呼びます。";
            }
            else if (calcMethod_.Contains("精算"))
            {
                if (WorkMain.IsJBDP)
                {
                    text += "・本プログラムの機能のうち、N値計算は（一財）日本建築防災協会の木造住宅耐震診断プログラム評価の対象外です。「2. 壁配置図」の“（参考）1、2階平面図（N値計算による必要金物）”、“柱リスト”及び“N値構面図”ではN値計算結果を参考として表示していますが、本プログラムではそれらを診断には使用していません。診断に用いる柱接合部仕様は、診断者の入力によるものです。";
                    text += "\r\n\r\n";
                }
                else { text = ""; }
                text += "・本プログラムでは、建物の分類（軽い建物、重い建物、非常に重い建物）と建物の屋根仕様および壁仕様は連動していません。精密診断法1の精算法では、「2012年改訂版『木造住宅の耐震診断と補強方法』指針と解説編」の4.3.2項の『(1) 略算による必要耐力表を用いる方法』（p.58）により、建物の分類に応じて建物の必要耐力を算出しています。";
                text += "\r\n\r\n";
                text += "・本プログラムでの建物用途は、「1. 建物概要と計算方法」に記載するために選択されたもので、必要耐力の算定には影響しません。";
            }
            else
            {
                if (WorkMain.IsJBDP)
                {
                    text += "・本プログラムの機能のうち、N値計算は（一財）日本建築防災協会の木造住宅耐震診断プログラム評価の対象外です。「2. 壁配置図」の“（参考）1、2階平面図（N値計算による必要金物）”、“柱リスト”及び“N値構面図”ではN値計算結果を参考として表示していますが、本プログラムではそれらを診断には使用していません。診断に用いる柱接合部仕様は、診断者の入力によるものです。";
                    text += "\r\n\r\n";
                }
                else { text = ""; }
                text += "・本プログラムでは建物の分類（軽い建物、重い建物、非常に重い建物）と建物各部の単位重量は連動しておらず、各部の単位重量の設定を自動では行いません。各部の単位重量は、診断者の入力によるものです。";
                text += "\r\n\r\n";
                text += "・本プログラムでの建物用途は、「1. 建物概要と計算方法」に記載するために選択されたもので、用途に関わらず積載荷重の値は診断者の入力値です。";
                text += "\r\n\r\n";
                text += "・本プログラムの建物高さは「建物の1次固有周期の計算に用いる建築物の高さ」であり、陸屋根の場合は軒の高さを、勾配屋根の場合は建物の最高高さと軒の高さの平均値を、それぞれ指しています。";
                text += "\r\n\r\n";
                text += "・本プログラムは、階高（壁高さ）による壁の耐力と剛性の補正を自動では行いません。";
            }
            // The box is placed at (20, 140) in emfg coordinates and uses near/near alignment, so
            // the text starts at its top-left corner.
            hangar.Add(new WriteBoxArrangementText
            {
                text = text,
                format = format_,
                font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                IsOuttoEnd = false,
                rect = new RectangleF(20, 140, w_, h_),
            });

            //改ページの書込みは行わない
            foreach (WriteBoxArrangementText item2 in hangar.Where(d => d.IsOuttoEnd == false))
            {
                // The loop variable is typed as WriteBoxArrangementText, so every pending item in
                // hangar must be of that type or the cast throws. Items are flagged IsOuttoEnd
                // afterwards so they would not be drawn again.
                var item = item2 as WriteBoxArrangementText;
                float yAdjust = item.rect.Y + 0;
                RectangleF r = new RectangleF(item.rect.X, yAdjust, item.rect.Width, item.rect.Height);
                using (SolidBrush title_br = new SolidBrush(Color.Black))
                {
                    using (Font FONT = new Font(item.font.Item1, item.font.Item2))
                    {
                        // Drawing into a rectangle wraps long lines within r; each double CRLF
                        // leaves a blank line between bullet items.
                        emfg.DrawString(item.text, FONT, title_br, r, item.format);
                    }
                }
                item2.IsOuttoEnd = true;
            }

            emfg.Dispose();
            meta.Dispose();
        }
        /// <summary>
        /// Draws section 1 as a two-column grid of labels and values from ToList_Precise. Some
        /// logical rows are merged into multi-line cells by leaving out their separator lines; IsAI
        /// decides whether the storey-height row is shown on its own.
        /// </summary>
        private void BuildingOverview_Precise(bool IsAI)
        {
            var emfPath = string.Format(@"{0}\P{1:000}.emf", outDir, PageNo);
            // Twenty-five labels, one per logical row. Blank entries are continuation lines of the
            // cell above, and index 9 is labelled only when IsAI is true.
            List<string> hd2_ = new List<string>() {
                "建物名称" ,//0
                "所在地",
                "建物用途",
                "竣工年",
                "調査日",
                "建物仕様",

                "",
                "",
                "",
                IsAI?"階高":"",
                "地域係数Z",
                "地盤による割増",

                "形状割増係数",
                "混構造割増係数",
                "積雪深さ",
                "基礎形式",
                "水平構面仕様", 

                "",
                "",
                "",

                "",
                "",
                "",

                "接合部仕様",
                "必要耐力計算方法",
            };

            // Values are read by the same index as the labels, so this list needs at least 25
            // entries or the lookup throws.
            List<string> Q_wlist = wm_.buildingOv_.ToList_Precise();
            //初期化
            Init_GFile(emfPath);

            var font = new Font("ＭＳ ゴシック", 12);
            var font1 = new Font("ＭＳ 明朝", 10.5f);
            Draw2D_BMP draw = new Draw2D_BMP();
            float[] margin = new float[] { 2, 2, 2, 2 };
            RectangleF printaria_ = new RectangleF(origin.X, origin.Y, DrawAria.Width, DrawAria.Height / 2f);
            draw.Init(emfg, printaria_, new PointF { X = 100, Y = 100 }, new PointF { X = 0, Y = 0 }, margin, font);


            Pen pen_ = new Pen(Color.Black, (float)0.5);
            draw.DrawString("1. 建物概要と計算方法", font, Color.Black, new PointF(0, Mm(-3)),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            // Registers section 1 at the current PageNo so FrontPage can list it.
            contents.Add
              (
                  new Contents
                  {
                      PageNo = PageNo,
                      Rank = 0,
                      SectionNo = 1,
                      Text = "1. 建物概要と計算方法"
                  }
              );

            float x = 2, y = (float)Mm(10);
            float x2 = x + DrawAria.Width;

            //横線描画
            foreach (var i in Enumerable.Range(0, 26))
            {
                if (i != 0)
                {
                    if (i >= 6 && i <= 8)
                    {
                        y += (float)Mm(6);
                    }
                    else if (i >= 17 && i <= 22)
                    {
                        y += (float)Mm(5);
                    }
                    else
                    {
                        y += (float)Mm(8);
                    }
                }
                // No line is drawn for indexes 6 to 8 or 17 to 22, so rows 5 to 8 and rows 16 to
                // 22 each form one cell holding several value lines.
                if (i < 6 || 8 < i)
                {
                    if (i < 17 || 22 < i)
                    {
                        if (!IsAI)
                        {
                            if (i == 9)
                            { continue; }
                        }
                        emfg.DrawLine(pen_, new PointF(x, y), new PointF(x2, y));
                    }
                }
            }


            //縦線描画
            x = (float)Mm(35);
            // Separator between the label and value columns, from the top line down to the last
            // line position reached above.
            emfg.DrawLine(pen_, new PointF(x, (float)Mm(10)), new PointF(x, y));
            // The text starts Mm(4) below the first line and advances by the same rule, so text i
            // always sits Mm(4) below line i.
            y = (float)Mm(14);
            foreach (var i in Enumerable.Range(0, hd2_.Count))
            {
                if (i != 0)
                {
                    if (i != 0)
                    {
                        if (i >= 6 && i <= 8)
                        {
                            y += (float)Mm(6);
                        }
                        else if (i >= 17 && i <= 22)
                        {
                            y += (float)Mm(5);
                        }
                        else
                        {
                            y += (float)Mm(8);
                        }
                    }
                }
                draw.DrawString(hd2_[i], font1, Color.Black, new PointF(Mm(2), -y),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            }

            y = (float)Mm(14);
            foreach (var i in Enumerable.Range(0, hd2_.Count))
            {
                if (i != 0)
                {
                    if (i != 0)
                    {
                        if (i >= 6 && i <= 8)
                        {
                            y += (float)Mm(6);
                        }
                        else if (i >= 17 && i <= 22)
                        {
                            y += (float)Mm(5);
                        }
                        else
                        {
                            y += (float)Mm(8);
                        }
                    }
                }
                // Values start at Mm(40), past the separator at Mm(35).
                draw.DrawString(Q_wlist[i], font1, Color.Black, new PointF(Mm(40), -y),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            }


            emfg.Dispose();
            meta.Dispose();
            //描画objの解放
            pen_.Dispose();
            font.Dispose();
            font1.Dispose();
            // Advanced only after the page is complete, so the next section writes the following
            // file index.
            PageNo++;
        }
        /// <summary>
        /// Standard layout of section 1. It has twenty label rows from ToList, only rows 5 to 8 are
        /// merged, and those use a Mm(5) step.
        /// </summary>
        private void BuildingOverview()
        {
            var emfPath = string.Format(@"{0}\P{1:000}.emf", outDir, PageNo);
            List<string> hd2_ = new List<string>() {
                "建物名称" ,//0
                "所在地",
                "建物用途",
                "竣工年",
                "調査日",
                "建物仕様",

                "",
                "",
                "",
                "地域係数Z",
                "地盤による割増",

                "形状割増係数",
                "混構造割増係数",
                "積雪深さ",
                "基礎形式",
                "床仕様",


                "接合部仕様",
                "その他耐震要素",
                "必要耐力計算方法",
                "耐力壁のバランス"
            };

            // Indexed by the label positions, so it needs at least 20 entries.
            List<string> Q_wlist = wm_.buildingOv_.ToList();
            //初期化
            Init_GFile(emfPath);

            var font = new Font("ＭＳ ゴシック", 12);
            var font1 = new Font("ＭＳ 明朝", 10.5f);
            Draw2D_BMP draw = new Draw2D_BMP();
            float[] margin = new float[] { 2, 2, 2, 2 };
            RectangleF printaria_ = new RectangleF(origin.X, origin.Y, DrawAria.Width, DrawAria.Height / 2f);
            draw.Init(emfg, printaria_, new PointF { X = 100, Y = 100 }, new PointF { X = 0, Y = 0 }, margin, font);


            Pen pen_ = new Pen(Color.Black, (float)0.5);
            draw.DrawString("1. 建物概要と計算方法", font, Color.Black, new PointF(0, Mm(-3)),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            contents.Add
              (
                  new Contents
                  {
                      PageNo = PageNo,
                      Rank = 0,
                      SectionNo = 1,
                      Text = "1. 建物概要と計算方法"
                  }
              );

            float x = 2, y = (float)Mm(10);
            float x2 = x + DrawAria.Width;

            //横線描画
            foreach (var i in Enumerable.Range(0, 21))
            {
                if (i != 0)
                {
                    if (i >= 6 && i <= 8)
                    {
                        y += (float)Mm(5);
                    }
                    else
                    {
                        y += (float)Mm(8);
                    }
                }
                if (i < 6 || 8 < i)
                {
                    emfg.DrawLine(pen_, new PointF(x, y), new PointF(x2, y));
                }
            }


            //縦線描画
            x = (float)Mm(35);
            // y is now the bottom line, so the separator spans the whole grid.
            emfg.DrawLine(pen_, new PointF(x, (float)Mm(10)), new PointF(x, y));
            y = (float)Mm(14);
            foreach (var i in Enumerable.Range(0, hd2_.Count))
            {
                if (i != 0)
                {
                    if (i != 0)
                    {
                        if (i >= 6 && i <= 8)
                        {
                            y += (float)Mm(5);
                        }
                        else
                        {
                            y += (float)Mm(8);
                        }
                    }
                }
                draw.DrawString(hd2_[i], font1, Color.Black, new PointF(Mm(2), -y),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            }

            y = (float)Mm(14);
            foreach (var i in Enumerable.Range(0, hd2_.Count))
            {
                if (i != 0)
                {
                    if (i != 0)
                    {
                        if (i >= 6 && i <= 8)
                        {
                            y += (float)Mm(5);
                        }
                        else
                        {
                            y += (float)Mm(8);
                        }
                    }
                }
                draw.DrawString(Q_wlist[i], font1, Color.Black, new PointF(Mm(40), -y),
                StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            }


            emfg.Dispose();
            meta.Dispose();
            //描画objの解放
            pen_.Dispose();
            font.Dispose();
            font1.Dispose();
            PageNo++;
        }
        /// <summary>
        /// Writes the first page of section 2: its heading, a subheading and a legend image, then
        /// registers the section and advances PageNo.
        /// </summary>
        private void WallFigRegend()
        {
            var emfPath = string.Format(@"{0}\P{1:000}.emf", outDir, PageNo);
            Init_GFile(emfPath);

            Draw2D_BMP draw = new Draw2D_BMP();
            float[] margin = new float[] { 2, 2, 2, 2 };
            RectangleF printaria_ = new RectangleF(origin.X, origin.Y, DrawAria.Width, DrawAria.Height / 2f);
            using (var font = new Font("ＭＳ ゴシック", 12))
            {
                draw.Init(emfg, printaria_, new PointF { X = 100, Y = 100 }, new PointF { X = 0, Y = 0 }, margin, font);
            }
            // The image is loaded from the lib folder under the current working directory, not the
            // executable's folder; a missing file makes Image.FromFile throw and the page is not
            // finished.
            using (var bmp = Image.FromFile(Path.Combine(Directory.GetCurrentDirectory(), "lib", "平面図凡例.jpg")))
            {
                // Scaled so that its width becomes 635 while keeping its aspect ratio; an image
                // 1270 wide gets a ratio of 0.5 and half its height.
                var ritio = 635 / (float)(bmp.Width);
                var rect = new RectangleF(2, 15, bmp.Width * ritio, bmp.Height * ritio);
                emfg.DrawImage(bmp, rect);
            }


            //文言
            using (var f = new Font("ＭＳ ゴシック", 12))
            {
                draw.DrawString("2. 壁配置図", f, Color.Black, new PointF(0, Mm(-3)),
                    StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            }
            // Section 2 is registered at this page so the contents points to the legend page.
            contents.Add
                (
                    new Contents
                    {
                        PageNo = PageNo,
                        Rank = 0,
                        SectionNo = 2,
                        Text = "2. 壁配置図"
                    }
                );
            using (var f = new Font("ＭＳ ゴシック", 10.5f))
            {
                draw.DrawString("略伏図および平面図の凡例", f, Color.Black, new PointF(0, Mm(-10)),
                    StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            }
            emfg.Dispose();
            meta.Dispose();

            // Moves PageNo on so the following page gets the next file index.
            PageNo++;
        }
    }
}
