/*
 * Draws a translucent diagonal watermark text at random spots, and lays out a cost summary report
 * of reinforcement methods. OverviewCost groups wm_.approximateCosts by cost, name and wall
 * length. It builds a title block, a ruled table whose column edges sit in indxX and row edges in
 * rowYIndx, a total line and a fixed note box. It then hands the whole group list to GroupWrite
 * until every group reports it has reached its end. Both methods read instance state kept
 * elsewhere in the partial class, such as waterMark, origin, DrawAria, wm_ and outDir.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace RaltaTra.pre.ReportMaker
{
    /// <summary>メタファイル書き出しクラス</summary>
    public partial class EmfMake
    {
        /// <summary>ウォーターマーク描画</summary>
        private void DrawWaterMark(Draw2D_BMP wm)
        {
            // The number of stamps depends on the watermark text: 100 by default, 50 for "Test"
            // and 25 for "審査用"; any other string keeps 100.
            int cnt = 100;
            switch (waterMark)
            {
                case "Test":
                    cnt = 50;
                    break;
                case "審査用":
                    cnt = 25;
                    break;
            }

            // Seeded from the tick count, so stamp positions differ from run to run; the first
            // draw is thrown away.
            var rand = new Random(Environment.TickCount);
            rand.NextDouble();
            var font = new System.Drawing.Font("ＭＳ ゴシック", 35);
            foreach (var _ in Enumerable.Range(0, cnt))
            {
                double x = rand.NextDouble();
                double y = rand.NextDouble();
                // x in [0,1) and y in [0,1) map to Mm(0..150) across and Mm(0..-250) downward, so
                // stamps spread over a fixed band; each is rotated -45 degrees about origin in
                // light gray at alpha 100.
                wm.DrawStringRotate(waterMark, font, Color.FromArgb(100, Color.LightGray), new PointF(Mm(150 * x), Mm(-250 * y)), StringPoint.CenterLeft, -45, origin.X, origin.Y, 1, 1);
            }
            font.Dispose();
        }

        /// <summary>概算コスト\r\n一覧表作成</summary>
        public void OverviewCost(string dir_)
        {
            var costs = wm_.approximateCosts;
            // Each distinct combination of cost, name and wall length becomes one table row; the
            // three values are joined with '♪' so they can be split back out per row below.
            var li_cost_id = costs.Select(d => string.Format("{0}♪{1}♪{2}", d.Cost, d.Name, d.WallLength)).Distinct().ToList();

            // The output folder is created when missing, and page numbering restarts at 1 for this
            // report.
            outDir = string.Format(@"{0}", dir_);
            if (!Directory.Exists(outDir)) { Directory.CreateDirectory(outDir); }
            PageNo = 1;
            var ALL_WriteGroups = new List<WriteGroup>();
            float pY_ = 0;
            var indxX = new List<float>();

            // Column edges: a left margin of 2, a first column of 30% of the drawing width, then
            // four columns of 14% each, with the last edge forced to 2 + width. With a width of
            // 100 this gives 2, 32, 46, 60, 74, 88, 102, seven edges for six columns.
            float pX_ = 2;
            indxX.Add(pX_);
            pX_ += DrawAria.Width * 0.3f;
            indxX.Add(pX_);
            foreach (var _ in System.Linq.Enumerable.Range(0, 4))
            {
                pX_ += DrawAria.Width * 0.7f / 5;
                indxX.Add(pX_);
            }
            indxX.Add(2 + DrawAria.Width);

            //表題記入
            ALL_WriteGroups.Add(new WriteLineText()
            {
                text = "補強工法リスト&概算コスト",
                stringPoint = StringPoint.CenterCenter,
                font = new Tuple<string, float>("ＭＳ 明朝", 22),
                IsOuttoEnd = false,
                pos = new PointF(indxX[0] + indxX.Last() / 2 - 2, pY_ + Mm(12))
            });
            // Building name and requester come from wm_.buildingOv_ and sit on the left edge below
            // the title.
            ALL_WriteGroups.Add(new WriteLineText()
            {
                text = string.Format("建物名称  : {0}", wm_.buildingOv_.Name),
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ 明朝", 16),
                IsOuttoEnd = false,
                pos = new PointF(indxX[0], pY_ + Mm(38)),
            });
            ALL_WriteGroups.Add(new WriteLineText()
            {
                text = string.Format("診断依頼者: {0} 様", wm_.buildingOv_.Requester),
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ 明朝", 16),
                IsOuttoEnd = false,
                pos = new PointF(indxX[0], pY_ + Mm(47))
            });

            //表組
            var fontSize = 6f;
            // The table starts Mm(65) below the top; the second term is multiplied by zero and
            // adds nothing.
            pY_ = pY_ + Mm(65) + Mm(fontSize) * 0;
            var wt = new WriteTable();
            wt.ColLinePos = indxX;
            wt.text.Add(new WriteLineText()
            {
                text = "【補強工法リスト】",
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
                IsOuttoEnd = false,
                pos = new PointF(indxX[0], pY_),
            });
            {
                var rowYIndx = new List<float>();

                // The header band runs from pY_ + Mm(6) to Mm(12) further down, and its two labels
                // are centered on the band's middle.
                var rowY_ = pY_ + Mm(fontSize);
                rowYIndx.Add(rowY_);
                rowY_ += Mm(fontSize * 2);
                rowYIndx.Add(rowY_);
                var hayouLine = new List<Tuple<bool, int, int, int>>();
                // Records a ruled line entry referring to row index 1 and column indices 0 through
                // the last, i.e. below the header band.
                hayouLine.Add(new Tuple<bool, int, int, int>(true, 1, 0, indxX.Count - 1));
                rowY_ = (rowYIndx[0] + rowYIndx[1]) / 2f;
                wt.text.Add(new WriteLineText()
                {
                    text = "補強工法",
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF((indxX[0] + indxX[1]) / 2f, rowY_)
                });
                wt.text.Add(new WriteLineText()
                {
                    text = "箇所数",
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                    IsOuttoEnd = false,
                    pos = new PointF((indxX[4] + indxX[5]) / 2f, rowY_)
                });
                // Header labels go to the column between edges cnt and cnt+1. Index 4 is skipped
                // because column 4–5 already holds the "箇所数" label, so the labels land in columns
                // 1–2, 2–3, 3–4 and 5–6. Names go 10 units above the band middle; units go 10
                // below.
                int cnt = 1;
                foreach (var name1 in new List<string> { "工事単価", "壁基準耐力", "壁長さ", "", "小計" })
                {
                    if (cnt == 4) { cnt++; continue; }
                    pX_ = (float)(indxX[cnt] + indxX[cnt + 1]) / 2 - 2;
                    wt.text.Add(new WriteLineText()
                    {
                        text = name1,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(pX_, rowY_ - 10),
                    });
                    cnt++;
                }
                cnt = 1;
                foreach (var name2 in new List<string> { "[円/kN]", "[kN/m]", "[m]", "", "[円]" })
                {
                    if (cnt == 4) { cnt++; continue; }
                    pX_ = (float)(indxX[cnt] + indxX[cnt + 1]) / 2 - 2;
                    wt.text.Add(new WriteLineText()
                    {
                        text = name2,
                        stringPoint = StringPoint.CenterCenter,
                        font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
                        IsOuttoEnd = false,
                        pos = new PointF(pX_, rowY_ + 10),
                    });
                    cnt++;
                }
                // From here the row pitch is Mm(10), starting half a pitch below the header
                // middle.
                fontSize = 10;
                rowY_ += Mm(fontSize * 0.5f);
                foreach (var id in li_cost_id)
                {
                    // Splits the key back into cost, name and wall length. Rows are then gathered
                    // whose cost and wall length match within 0.0001 and whose name contains the
                    // key name. The first match supplies the shown unit values; the count and the
                    // sum cover every match.
                    var sp0 = id.Split('♪'); double eps_ = 0.0001;
                    var ii = costs.Where(d => Math.Abs(d.Cost - double.Parse(sp0[0])) < eps_ && d.Name.Contains(sp0[1]) && Math.Abs(d.WallLength - double.Parse(sp0[2])) < eps_);
                    var costOne = ii.First();

                    rowY_ += Mm(fontSize);
                    // Ten cells per row: name, unit cost, ×, Qw0, ×, wall length, ×, count, =,
                    // subtotal. The operator signs sit just left of column edges 2 to 5.
                    foreach (var i in System.Linq.Enumerable.Range(0, 10))
                    {
                        string text = string.Empty;
                        switch (i)
                        {
                            case 0:
                                text = costOne.Name;
                                pX_ = (float)(indxX[0] + indxX[1]) / 2 - 2;
                                break;
                            case 1:
                                // Unit cost and subtotal are printed in the current culture's
                                // currency format, and only when greater than zero; otherwise the
                                // cell is left blank.
                                if ((decimal)costOne.UnitCost > decimal.Zero)
                                {
                                    text = ((decimal)costOne.UnitCost).ToString("c");
                                }
                                pX_ = (float)(indxX[1] + indxX[2]) / 2 - 2;
                                break;
                            case 2:
                                text = "×";
                                pX_ = indxX[2] - 2;
                                break;
                            case 3:
                                text = costOne.Qw0.ToString("f3");
                                pX_ = (float)(indxX[2] + indxX[3]) / 2 - 2;
                                break;
                            case 4:
                                text = "×";
                                pX_ = indxX[3] - 2;
                                break;
                            case 5:
                                text = costOne.WallLength.ToString("f3");
                                pX_ = (float)(indxX[3] + indxX[4]) / 2 - 2;
                                break;
                            case 6:
                                text = "×";
                                pX_ = indxX[4] - 2;
                                break;
                            case 7:
                                text = ii.Count().ToString();
                                pX_ = (float)(indxX[4] + indxX[5]) / 2 - 2;
                                break;
                            case 8:
                                text = "=";
                                pX_ = indxX[5] - 2;
                                break;
                            case 9:
                                if ((decimal)ii.Sum(d => d.Cost) > decimal.Zero)
                                {
                                    text = ((decimal)ii.Sum(d => d.Cost)).ToString("c");
                                }
                                pX_ = (float)(indxX[5] + indxX[6]) / 2 - 2;
                                break;
                        }
                        // The name goes into a box one column wide and one pitch high so long
                        // names can wrap. The box's bottom plus 4 becomes pY_, which is recorded
                        // as the lower row edge after the ten cells.
                        if (i == 0)//補強工法名は複数行記載できるように
                        {
                            var sf = new StringFormat();
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;
                            sf.FormatFlags = StringFormatFlags.FitBlackBox;
                            var w0 = indxX[1] - indxX[0];
                            var h0 = Mm(fontSize);
                            wt.ba_text.Add(new WriteBoxArrangementText()
                            {
                                text = text,
                                format = sf,
                                font = new Tuple<string, float>("Times New Roman", 9.5f),
                                IsOuttoEnd = false,
                                rect = new RectangleF(indxX[0], rowY_ - h0 / 2 + 4, w0, h0)
                            });
                            pY_ = rowY_ + h0 / 2 + 4;
                        }
                        else
                        {
                            wt.text.Add(new WriteLineText()
                            {
                                text = text,
                                stringPoint = StringPoint.CenterCenter,
                                font = new Tuple<string, float>("Times New Roman", 9.5f),
                                IsOuttoEnd = false,
                                pos = new PointF(pX_, rowY_),
                            });
                        }
                    }
                    rowYIndx.Add(pY_);
                }
                // The last row edge is added once more and a closing line entry points at it. With
                // no cost entries, pY_ is still the table top, so the closing line falls there.
                rowYIndx.Add(pY_);
                hayouLine.Add(new Tuple<bool, int, int, int>(true, rowYIndx.Count - 1, 0, indxX.Count - 1));
                wt.RowLinePos = rowYIndx;
                wt.Lines = hayouLine;
                // The total line sits half a pitch below the table. It shows the sum of every cost
                // entry, blank when that sum is not positive, under the count column label "集計".
                rowY_ = pY_ + Mm(fontSize * 0.5f);
                rowYIndx.Add(rowY_ + Mm(fontSize * 0.5f));
                wt.text.Add(new WriteLineText()
                {
                    text = "集計",
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("Times New Roman", 9.5f),
                    IsOuttoEnd = false,
                    pos = new PointF((float)(indxX[4] + indxX[5]) / 2 - 2, rowY_ + 4),
                });
                var text0 = string.Empty;
                var cost0 = costs.Sum(d => d.Cost);
                if (cost0 > 0)
                {
                    text0 = string.Format("{0:c}", (decimal)cost0);
                }
                wt.text.Add(new WriteLineText()
                {
                    text = text0,
                    stringPoint = StringPoint.CenterCenter,
                    font = new Tuple<string, float>("Times New Roman", 9.5f),
                    IsOuttoEnd = false,
                    pos = new PointF((float)(indxX[5] + indxX[6]) / 2 - 2, rowY_ + 4),
                });
                ALL_WriteGroups.Add(wt);

                var originSF = new StringFormat();
                originSF.Alignment = StringAlignment.Near;
                originSF.LineAlignment = StringAlignment.Near;
                originSF.FormatFlags = StringFormatFlags.FitBlackBox;
                // The note box is as wide as the table plus 10, 170 high, and placed Mm(20) below
                // the table bottom.
                var w = indxX[6] - indxX[0] + 10;
                var h = 170;
                var font = new Tuple<string, float>("ＭＳ 明朝", 10);
                ALL_WriteGroups.Add(new WriteBoxArrangementText()
                {
                    text = "【注記】\r\n\r\n  補強工事費の目安として、減災協手引き(*)に記載された「A工法」と「一部の一般工法」の工事単価のみを算出しています。その他の補強工法については補強工法リストのみを記載しています。金物補強は含まれていません。\r\nこの一覧表を参考に正式見積りを行ってください。\r\n\r\n(*)「愛知建築地震災害軽減システム研究協議会」発行、「木造住宅 低コスト 耐震補強の手引き」",
                    format = originSF,
                    font = font,
                    IsOuttoEnd = false,
                    rect = new RectangleF(0, pY_ + Mm(fontSize * 2), w, h)
                });

                // Layout positions above are relative. pY_ is reset to 0 and passed by reference
                // to GroupWrite, which is called until every group reports IsOuttoEnd. A group
                // that never sets it keeps this loop running.
                pY_ = 0;
                while (!ALL_WriteGroups.All(d => d.IsOuttoEnd))
                {
                    GroupWrite(ref pY_, ALL_WriteGroups);
                }
            }
        }
    }

}
