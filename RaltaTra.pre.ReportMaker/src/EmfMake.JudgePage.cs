/*
 * Builds the overall earthquake-diagnosis result pages. JudgePage draws a complete
 * simplified-diagnosis summary straight into a new EMF file. It picks the judgement data, rules
 * the table grids with emfg, places text through a Draw2D_BMP wrapper, then disposes the drawing
 * objects and advances PageNo. The two precise-diagnosis methods draw nothing themselves: they
 * append WriteLineText and WriteTable objects to the caller's hangar list, positioned from the
 * shared bp_y. Judge_Precise_Geo then moves bp_y to the bottom of its table. Both paths add their
 * heading to the shared contents list under the current PageNo.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;



namespace RaltaTra.pre.ReportMaker
{
    /// <summary>
    /// EMF作成（中間）クラス
    /// </summary>
    public partial class EmfMake
    {
        #region 簡易診断レポート出力標準処理メソッド

        /// <summary>
        /// 簡易診断書-表紙（正面皿）
        /// </summary>
        private void JudgePage()
        {
            //物理シートのナンバリング
            string metafilename_ = string.Format(@"{0}\P{1:000}.emf", this.outDir, this.PageNo);

            // In a heavy-snow region, the judgement set with the lower minimum upper-structure
            // score drives the whole page. For example, 0.92 against a heavy-snow 0.85 selects
            // judgeInfo_heavySnow. Because the test is a strict <, equal scores also select the
            // heavy-snow set.
            JudgePageInfo jpi;
            if (wm_.IsHeavySnowRegion)
            {
                jpi = (wm_.judgeInfo_.judgePoint_min < wm_.judgeInfo_heavySnow.judgePoint_min)
                    ? wm_.judgeInfo_ : wm_.judgeInfo_heavySnow;
            }
            else
            {
                // Outside heavy-snow regions, judgeInfo_heavySnow is not read at all.
                jpi = wm_.judgeInfo_;
            }

            //emf初期化（canvas作成）
            Init_GFile(metafilename_, -1, -1);

            //フォントの作成
            System.Drawing.Font font10 = new System.Drawing.Font("ＭＳ 明朝", 12F);
            System.Drawing.Font font12 = new System.Drawing.Font("ＭＳ 明朝", 10.5F);
            System.Drawing.Font font14 = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            System.Drawing.Font font15 = new System.Drawing.Font("ＭＳ ゴシック", 11F);
            System.Drawing.Font font17 = new System.Drawing.Font("ＭＳ 明朝", 7.5F);
            System.Drawing.Font font18 = new System.Drawing.Font("Times New Roman", 10.5F);

            //用紙枠（罫線）
            System.Drawing.Pen pen10 = new System.Drawing.Pen(System.Drawing.Color.Black, 0.8F);

            //2D描画の作成
            Draw2D_BMP d_BMP = new Draw2D_BMP();
            float[] esmWariai = { 2F, 2F, 2F, 2F };
            // The region given to d_BMP starts at origin and spans the full DrawAria width but
            // only the upper half of its height.
            d_BMP.Init(this.emfg,
                        new System.Drawing.RectangleF(this.origin.X, this.origin.Y,
                                                (this.DrawAria.Width),
                                                (this.DrawAria.Height / 2F)),
                        new System.Drawing.PointF() { X = 100F,
                            Y = 100F }, 
                    new System.Drawing.PointF() { X = 0, Y = 0 },
                    esmWariai,
                    font10);

            // The watermark is drawn before any rule or text, so everything drawn afterwards lands
            // on top of it.
            if (this.waterMark != "")
            {
                DrawWaterMark(d_BMP);
            }

            //要領化対応　マージンぶんずらす
            float ps_x = this.origin.X;
            // These two full-width rules, at origin.Y and 7mm below it, frame the requester line.
            // The requester name is centred 3.5mm down, between them.
            float pe_x = this.origin.X + this.DrawAria.Width;
            float ps_y = this.origin.Y;
            float pe_y = this.origin.Y;
            this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(pe_x, ps_y));

            ps_y = Mm(this.origin.Y + 7);
            pe_y = ps_y;
            this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(pe_x, ps_y));

            ps_y = Mm(this.origin.Y + 3.5);
            // Every d_BMP text call passes the y position negated, with origin.X and origin.Y as
            // extra arguments. emfg line calls use the same Mm values unnegated. Keeping both
            // conventions lets a text y and a rule y given in the same millimetres line up.
            d_BMP.DrawString(string.Format("耐震診断依頼者  {0} 様", jpi.OwnerName),
                font10,
                System.Drawing.Color.Black,
                new System.Drawing.PointF(this.DrawAria.Width / 2F, -ps_y),
                StringPoint.CenterCenter,
                this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            ps_x = this.origin.X;
            ps_y = Mm(10);
            d_BMP.DrawString("総合評価 (診断結果)",
                                font14,
                                System.Drawing.Color.Black,
                                new System.Drawing.PointF(ps_x, -ps_y),
                                StringPoint.TopLeft,
                                this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            // Records this heading with the current PageNo before PageNo is incremented at the end
            // of the method.
            contents.Add(new Contents() { PageNo = this.PageNo, Rank = 0, SectionNo = 10, Text = "総合評価 (診断結果)" });

            //基準となる上限列ラインのpx位置
            List<float> pos = new List<float>();
            // Column rules for the ground, terrain and foundation tables sit at 2, then 45mm, 50mm
            // and 12mm further right. These give the type, countermeasure and mark columns. The
            // note column fills the rest.
            float clpx = 2F;
            pos.Add(clpx);
            clpx += Mm(45);
            pos.Add(clpx);
            clpx += Mm(50);
            pos.Add(clpx);
            clpx += Mm(12);
            pos.Add(clpx);

            // The last edge is not accumulated. It is set from DrawAria.Width, so the note column
            // absorbs any change in page width.
            clpx = 2F + this.DrawAria.Width;
            pos.Add(clpx);
            //要領化対応　マージンぶんずらす
            ps_x = 2F;

            // 地盤
            ps_y = Mm(18);
            d_BMP.DrawString("【地盤】", font15, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.TopLeft, this.origin.X, this.origin.Y, 1, 1);

            ps_y = Mm(23.5F - 1.0F);  //2.5は上線は出力上不要なため　-1mmは罫線をきれいにそろえるための調整
            //2行表示できる項目は2行。1行の場合、2行目は空白としてあけておく
            foreach (int i in Enumerable.Range(0, 7))
            {
                // The rows are 5mm apart, from 22.5mm to 52.5mm. Rules at steps 0, 1 and 6 span
                // all columns, closing the header and table. Steps 2 and 3 separate ground types
                // across the first three columns. Steps 4 and 5 only split countermeasure rows in
                // the second and third columns, so the first ground type spans three rows.
                if (i != 0) { ps_y += Mm(5); }

                if (i == 0 || i == 1 || i == 6)
                {
                    ps_x = pos[0];
                    pe_x = pos[4];
                }
                else if (i == 2 || i == 3)
                {
                    ps_x = pos[0];
                    pe_x = pos[3];
                }
                else
                {
                    ps_x = pos[1];
                    pe_x = pos[3];
                }
                this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(pe_x, ps_y));
            }

            ps_y = Mm(23.5F - 1.0F); //2.5は上線は出力上不要なため　-1mmは罫線をきれいにそろえるための調整
            pe_y = Mm(52.5);
            // Each of the five column edges is drawn from the top rule to the bottom rule. pe_y
            // stays at Mm(52.5), and the note text below uses it as its lower bound.
            pos.ForEach(x => { this.emfg.DrawLine(pen10, new System.Drawing.PointF(x, ps_y), new System.Drawing.PointF(x, pe_y)); });

            int ii = 0;
            ps_y = Mm(25);
            // Header k is centred between pos[k] and pos[k+1], so these four labels need the five
            // edges in pos.
            foreach (string s in new[] { "地盤", "施されている対策の程度", "記入", "注意事項" })
            {
                //要領化対応　マージンぶんずらす
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF((pos[ii] + pos[ii + 1]) / 2F, -ps_y), StringPoint.CenterCenter, this.origin.X, this.origin.Y, 1, 1);
                ii++;
            }

            ii = 0;
            ps_y = Mm(25);
            ps_x = 2 + Mm(1);
            // The first two ground types sit at 30 and 35mm. From the third label on, an extra
            // 2.5mm is added. The last type's two text lines therefore land at 42.5 and 47.5mm,
            // straddling the centre of its 37.5–52.5mm block.
            foreach (string s in new[] { "よい・普通の地盤", "悪い地盤", "非常に悪い地盤", "(埋立地,盛土,軟弱地盤)" })
            {
                ps_y += Mm(5);
                if (ii == 2) { ps_y += Mm(2.5); }
                //要領化対応　マージンぶんずらす
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);
                ii++;
            }

            ps_y = Mm(35);
            ps_x = pos[1] + Mm(1);
            // The three countermeasures go at 40, 45 and 50mm, the rows split off by the inner
            // rules. These rows belong only to the last ground type.
            foreach (string s in new[] { "表層の地盤改良を行っている", "杭基礎である", "特別な対策を行っていない" })
            {
                ps_y += Mm(5);
                //要領化対応　マージンぶんずらす
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);
            }

            //施行度　丸字
            ps_x = (pos[2] + pos[3]) / 2F;
            // The mark row follows jpi.groundMark at 5mm per step. For example, a value of 2 puts the
            // circle at 40mm, on the third measure line. The value needs to stay within the rows
            // drawn, or the circle falls outside the table.
            ps_y = Mm(30F + 5F * jpi.groundMark);
            d_BMP.DrawString("〇", font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterCenter, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            //備考記載
            ps_x = pos[3] + Mm(1);//1mmは余白
            ps_y = Mm(30);
            // The ground note starts 1mm inside the note column. It gets a 5mm step, a width 5mm
            // narrower than the space to the right edge, and pe_y as the table bottom.
            DrawStringNewLine(d_BMP, jpi.groundMessage, font12, System.Drawing.Color.Black, ps_x, ps_y, Mm(5), pos[4] - ps_x - Mm(5), true, pe_y);

            // 地形
            ps_x = 2F;
            ps_y = Mm(55);
            d_BMP.DrawString("【地形】", font15, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.TopLeft, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            ps_y = Mm(59.5);
            // The terrain table follows the same pattern from 59.5mm, in six rules 5mm apart. Step
            // 2 closes the flat row across three columns. Steps 3 and 4 split the cliff block's
            // three countermeasure rows.
            foreach (int i in Enumerable.Range(0, 6))
            {
                if (i != 0) { ps_y += Mm(5); }

                if (i <= 1 || i == 5)
                {
                    ps_x = pos[0];
                    pe_x = pos[4];
                }
                else if (i == 2)
                {
                    ps_x = pos[0];
                    pe_x = pos[3];
                }
                else
                {
                    ps_x = pos[1];
                    pe_x = pos[3];
                }
                this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(pe_x, ps_y));
            }

            ps_y = Mm(59.5);
            pe_y = Mm(84.5);
            // pe_y is now Mm(84.5). That is the terrain table bottom, which geoMessage is limited
            // to below.
            pos.ForEach(x => { this.emfg.DrawLine(pen10, new System.Drawing.PointF(x, ps_y), new System.Drawing.PointF(x, pe_y)); });

            ii = 0;
            ps_y = Mm(62);
            foreach (string s in new[] { "地形", "施されている対策の程度", "記入", "注意事項" })
            {
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF((pos[ii] + pos[ii + 1]) / 2F, -ps_y), StringPoint.CenterCenter, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす
                ii++;
            }

            ii = 0;
            ps_y = Mm(62);
            ps_x = 2 + Mm(1);   //1mmは余白
            // "Flat" goes at 67mm. The second label gets an extra 5mm, which puts it at 77mm, the
            // middle of the 69.5–84.5mm cliff block.
            foreach (string s in new[] { "平坦・普通", "がけ地・急斜面" })
            {
                ps_y += Mm(5);
                if (ii == 1) { ps_y += Mm(5); }
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす
                ii++;
            }

            ps_y = Mm(67);
            ps_x = pos[1] + Mm(1); //1mmは余白
            // Countermeasures sit at 72, 77 and 82mm. These match the rows split by the inner
            // rules, and the geoMark steps after 67mm land on them.
            foreach (string s in new[] { "コンクリート擁壁", "石積み", "特別な対策を行っていない" })
            {
                ps_y += Mm(5);
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす
            }

            //施行度　丸字
            ps_x = (pos[2] + pos[3]) / 2F;
            // This uses the same 5mm-per-step rule as the ground mark, with jpi.geoMark placed
            // from a 67mm base. A value of 1 gives 72mm.
            ps_y = Mm(67F + 5F * jpi.geoMark);
            d_BMP.DrawString("〇", font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterCenter, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            //備考記載
            ps_x = pos[3] + Mm(1);//1mmは余白
            ps_y = Mm(67);
            DrawStringNewLine(d_BMP, jpi.geoMessage, font12, System.Drawing.Color.Black, ps_x, ps_y, Mm(5), pos[4] - ps_x - Mm(5), true, pe_y);

            // 基礎
            ps_x = 2;
            ps_y = Mm(87);
            d_BMP.DrawString("【基礎】", font15, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.TopLeft, this.origin.X, this.origin.Y, 1, 1);

            ps_y = Mm(91.5);
            // Foundation rules run every 5mm from 91.5 to 141.5mm. Steps 3, 6 and 9 close a
            // foundation type across three columns. Steps 2, 4, 5, 7 and 8 split state rows in
            // columns two and three only. The resulting blocks are 96.5–106.5mm (two states),
            // 106.5–121.5mm (three), 121.5–136.5mm (three) and 136.5–141.5mm (one row, no states).
            foreach (int i in Enumerable.Range(0, 11))
            {
                if (i != 0) { ps_y += Mm(5); }

                if (i <= 1 || i == 10)
                {
                    ps_x = pos[0];
                    pe_x = pos[4];
                }
                else
                {
                    switch (i)
                    {
                        case 2: case 4: case 5: case 7: case 8:
                            ps_x = pos[1];
                            pe_x = pos[3];
                            break;
                        default:
                            ps_x = pos[0];
                            pe_x = pos[3];
                            break;
                    }
                }
                this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(pe_x, ps_y));
            }

            ii = 0;
            ps_y = Mm(91.5);
            // Here ii counts the columns. Only the second edge stops at 136.5mm, so the last
            // foundation type's row runs across the first two columns. pe_y is left at Mm(141.5)
            // from the final edge.
            pos.ForEach(x =>
            {
                pe_y = (ii != 1) ? Mm(141.5) : Mm(136.5);
                emfg.DrawLine(pen10, new System.Drawing.PointF(x, ps_y), new System.Drawing.PointF(x, pe_y));
                ii++;
                return;
            });

            ii = 0;
            ps_y = Mm(94);
            foreach (string s in new[] { "基礎仕様", "状態", "記入", "注意事項" })
            {
                //要領化対応　マージンぶんずらす
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF((pos[ii] + pos[ii + 1]) / 2F, -ps_y), StringPoint.CenterCenter, this.origin.X, this.origin.Y, 1, 1);
                ii++;
            }

            ii = 0;
            ps_y = Mm(94);
            ps_x = 2 + Mm(1);   //1mmは余白
            foreach (string s in new[] { "鉄筋コンクリート基礎", "無筋コンクリート基礎", "玉石基礎", "その他(ブロック基礎等)" })
            {
                // Each foundation type label is placed at the centre of its block rather than
                // stepped. For example, 114mm is the middle of 106.5–121.5mm.
                switch (ii)
                {
                    case 0: ps_y = Mm(101.5); break;
                    case 1: ps_y = Mm(114); break;
                    case 2: ps_y = Mm(129); break;
                    case 3: ps_y = Mm(139); break;
                }
                //要領化対応　マージンぶんずらす
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);
                ii++;
            }

            ps_y = Mm(94);
            ps_x = pos[1] + Mm(1); //1mmは余白
            // The eight states are stacked 5mm apart from 99 to 134mm. The first two fall in the
            // first block, the next three in the second and the last three in the third.
            foreach (string s in new[] { "健全", "ひび割れが生じている", "健全", "軽微なひび割れが生じている", "ひび割れが生じている", "RC底盤設置し足固め等緊結", "足固めあり", "足固めなし" })
            {
                ps_y += Mm(5);
                //要領化対応　マージンぶんずらす
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);
            }

            //要領化対応　マージンぶんずらす
            //丸じるし
            ps_x = (pos[2] + pos[3]) / 2;
            // foundMark selects a row in the same 5mm steps from 99mm. A value of 3 gives 114mm,
            // the slight-cracking state. A value of 8 gives 139mm, the single-row last foundation
            // type.
            ps_y = Mm(99F + 5F * jpi.foundMark);
            d_BMP.DrawString("〇", font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterCenter, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            //備考記載
            ps_x = pos[3] + Mm(1); //1mmは余白
            ps_y = Mm(99);
            // pe_y still holds Mm(141.5) from the column loop, so the foundation note is bounded
            // by that table's bottom.
            DrawStringNewLine(d_BMP, jpi.foundMessage, font12, System.Drawing.Color.Black, ps_x, ps_y, Mm(5), pos[4] - ps_x - Mm(5), true, pe_y);

            // 上部構造
            ps_x = 2;
            ps_y = Mm(145);
            d_BMP.DrawString("【上部構造】", font15, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.TopLeft, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            //149.5から
            ps_y = Mm(149.5);
            ps_x = 2F;          //要領化対応　マージンぶんずらす
            pe_x = pos[4];      //要領化対応　マージンぶんずらす
            // The score box is a single row between 149.5 and 154.5mm. The next loop splits it at
            // the midpoint of the outer edges.
            foreach (int i in Enumerable.Range(0, 2))
            {
                if (i != 0) { ps_y += Mm(5); }
                this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(pe_x, ps_y));
            }

            ii = 0;
            ps_y = Mm(149.5);
            pe_y = Mm(149.5 + 5);
            foreach (int i in Enumerable.Range(0, 3))
            {
                switch (i)
                {
                    case 0: ps_x = pos[0]; break;
                    case 1: ps_x = (pos[0] + pos[4]) / 2F; break;
                    default: ps_x = pos[4]; break;
                }
                this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(ps_x, pe_y));
            }

            //要領化対応　マージンぶんずらす
            ps_x = 2 + Mm(1); //1mmは余白
            ps_y = Mm(149.5 + 2.5);
            d_BMP.DrawString("上部構造評点のうち最小の値", font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            ps_x = (pos[0] + pos[4]) / 2 + Mm(1); //1mmは余白
            ps_y = Mm(149.5 + 2.5);
            // The minimum score is printed to two decimals just right of the midpoint. For
            // example, 1.234 prints as 1.23.
            d_BMP.DrawString(string.Format("{0:0.00}", jpi.judgePoint_min), font18, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            string s2 = string.Empty;
            // The verdict is chosen from the unrounded score, not the printed one. Bands are 1.5
            // and up, 1.0 to below 1.5, 0.7 to below 1.0, and everything else. A score of 0.69
            // therefore falls to the last verdict. So does a NaN, because every comparison with
            // NaN is false.
            if (jpi.judgePoint_min >= 1.5)
            {
                s2 = "倒壊しない";
            }
            else if (jpi.judgePoint_min < 1.5 && jpi.judgePoint_min >= 1.0)
            {
                s2 = "一応倒壊しない";
            }
            else if (jpi.judgePoint_min < 1.0 && jpi.judgePoint_min >= 0.7)
            {
                s2 = "倒壊する可能性がある";
            }
            else
            {
                s2 = "倒壊する可能性が高い";
            }
            ps_x = (pos[0] + pos[4]) / 2 + Mm(10F);
            ps_y = Mm(149.5 + 2.5);
            d_BMP.DrawString(string.Format("({0})", s2), font12, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            ps_x = pos[4];
            ps_y = Mm(156);
            s2 = "注)1.5以上:倒壊しない 1.0～1.5未満:一応倒壊しない 0.7～1.0未満:倒壊する可能性がある 0.7未満:倒壊する可能性が高い";
            // The legend for the four bands is anchored top-right at the right table edge, in the
            // 7.5pt font, just under the score box.
            d_BMP.DrawString(string.Format("({0})", s2), font17, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.TopRight, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            // 要注意事項
            ps_x = 2;
            ps_y = Mm(162);
            d_BMP.DrawString("【その他注意事項】", font15, System.Drawing.Color.Black, new System.Drawing.PointF(ps_x, -ps_y), StringPoint.TopLeft, this.origin.X, this.origin.Y, 1, 1);   // 要領化対応　マージンぶんずらす

            ps_y = Mm(166.5F);
            ps_x = 2F;          //要領化対応　マージンぶんずらす
            pe_x = pos[4];      //要領化対応　マージンぶんずらす
            foreach (int i in Enumerable.Range(0, 2))
            {
                // The second rule jumps straight to 205mm. The other-notes box is one open area
                // from 166.5 to 205mm with only side edges.
                if (i != 0) { ps_y = Mm(205); }
                this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(pe_x, ps_y));
            }

            ii = 0;
            ps_y = Mm(166.5F);
            pe_y = Mm(205);
            foreach (int i in Enumerable.Range(0, 2))
            {
                switch (i)
                {
                    case 0: ps_x = pos[0]; break;
                    default: ps_x = pos[4]; break;
                }
                this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(ps_x, pe_y));
            }

            //備考記載
            ps_x = 2 + Mm(1);   //1mmは余白
            ps_y = Mm(169);
            // pe_y is Mm(205) here, so otherMessage is limited to the box's bottom.
            DrawStringNewLine(d_BMP, jpi.otherMessage, font12, System.Drawing.Color.Black, ps_x, ps_y, Mm(5), pos[4] - ps_x - Mm(5), true, pe_y);

            //作成者PART
            pos.Clear();
            // The signature block uses its own column list: 18, 42, 17 and 27mm, then the right
            // edge. Only the first, second and last edges are drawn.
            clpx = 2F;      //要領化対応　マージンぶんずらす
            pos.Add(clpx);
            clpx += Mm(18);
            pos.Add(clpx);
            clpx += Mm(42);
            pos.Add(clpx);
            clpx += Mm(17);
            pos.Add(clpx);
            clpx += Mm(27);
            pos.Add(clpx);

            clpx = 2F + this.DrawAria.Width;    //要領化対応　マージンぶんずらす
            pos.Add(clpx);

            //要領化対応　マージンぶんずらす
            ps_y = Mm(213);
            ps_x = 2F;          //要領化対応　マージンぶんずらす
            pe_x = pos[5];      //要領化対応　マージンぶんずらす
            // Rules at 213, 219 and 225mm, then one 12mm lower at 237mm, because the fourth step
            // adds 6mm twice. The contact row is therefore double height.
            foreach (int i in Enumerable.Range(0, 4))
            {
                if (i != 0) { ps_y += Mm(6); }
                if (i == 3) { ps_y += Mm(6); }
                this.emfg.DrawLine(pen10, new System.Drawing.PointF(ps_x, ps_y), new System.Drawing.PointF(pe_x, ps_y));
            }

            ii = 0;
            ps_y = Mm(213);
            pos.ForEach(x =>
            {
                if (ii <= 1 || ii == 5)
                {
                    pe_y = Mm(237);
                    this.emfg.DrawLine(pen10, new System.Drawing.PointF(x, ps_y), new System.Drawing.PointF(x, pe_y));
                }
                ii++;
            });

            //要領化対応　マージンぶんずらす
            ps_y = Mm(210);
            ii = 0;
            foreach (string s in new[] { "診断者", "所　属", "連絡先" })
            {
                // The labels go at 216 and 222mm. The third gets 3mm more, to 231mm, the centre of
                // the 225–237mm contact row.
                ps_y += Mm(6); if (ii == 2) { ps_y += Mm(3); }
                d_BMP.DrawString(s, font12, System.Drawing.Color.Black, new System.Drawing.PointF((pos[0] + pos[1]) / 2, -ps_y), StringPoint.CenterCenter, this.origin.X, this.origin.Y, 1, 1);
                ii++;
            }

            ps_y = Mm(228);
            // The postal and telephone line is a blank template laid out with spaces. It is placed
            // at 228mm, in the upper half of the contact row, for filling in by hand.
            d_BMP.DrawString("〒                                                 Tel    　(     )", font12,
                System.Drawing.Color.Black, new System.Drawing.PointF((pos[1] + Mm(1)), -ps_y), StringPoint.CenterLeft, this.origin.X, this.origin.Y, 1, 1);

            // This releases the shared emfg and meta objects, the pen and the fonts made for this
            // page. Once emfg is disposed it cannot be drawn on again until the next Init_GFile
            // call.
            emfg.Dispose();
            meta.Dispose();
            pen10.Dispose();

            font10.Dispose();
            font14.Dispose();
            font15.Dispose();
            font12.Dispose();
            font17.Dispose();
            font18.Dispose();

            // Incrementing last gives the next page its own file name from the P{PageNo:000}.emf
            // format. Page 7 writes P007.emf, and page 1234 writes P1234.emf, since 000 only pads.
            this.PageNo++;
        }
        #endregion

        #region 精密診断レポート出力標準処理メソッド

        /// <summary>
        /// 判定(WriteTableを使った方法)_表紙ヘッダー
        /// </summary>
        /// <param name="bp_y"></param>
        /// <param name="hangar"></param>
        private void Judge_Precise_Front(ref float bp_y, List<WriteGroup> hangar)
        {
            // The header table has one column between the left margin and the right edge, and two
            // row rules 6mm apart starting at bp_y.
            WriteTable drawTabel = new WriteTable();

            float mp_x, mp_y, FontHight = 6F;
            List<float> clpPos = new List<float>();
            //第1列
            //要領化対応　マージンぶんずらす
            mp_x = 2F;
            clpPos.Add(mp_x);
            clpPos.Add(2F + this.DrawAria.Width);
            drawTabel.ColLinePos = clpPos;

            List<float> rlpPos = new List<float>();
            List<Tuple<bool, int, int, int>> rowLines = new List<Tuple<bool, int, int, int>>();

            int count = 0;
            mp_y = bp_y;
            rlpPos.Add(mp_y);
            // Each Lines tuple, as built here, holds a flag, a line index and a start and end
            // index. The flag is true for a row rule, spanning column edges 0 to the last. It is
            // false for a column rule, spanning row edges.
            rowLines.Add(new Tuple<bool, int, int, int>(true, count++, 0, clpPos.Count - 1));
            mp_y += Mm(FontHight);
            rlpPos.Add(mp_y);
            rowLines.Add(new Tuple<bool, int, int, int>(true, count++, 0, clpPos.Count - 1));

            drawTabel.RowLinePos = rlpPos;
            drawTabel.Lines = rowLines;

            // The requester line is centred in the 6mm band with both coordinates pulled back 2.
            // Its name comes from buildingOv_.Requester rather than the judgement data JudgePage
            // uses.
            mp_x = (clpPos[0] + clpPos[1]) / 2 - 2;//拡張分-2
            mp_y = (rlpPos[0] + rlpPos[1]) / 2 - 2;//拡張分-2
            hangar.Add(new WriteLineText()
            {
                text = string.Format("耐震診断依頼者  {0} 様", this.wm_.buildingOv_.Requester),
                stringPoint = StringPoint.CenterCenter,
                font = new Tuple<string, float>("ＭＳ 明朝", 12F),
                IsOuttoEnd = false,
                pos = new System.Drawing.PointF(mp_x, mp_y)
            });

            mp_x = clpPos[0];	//要領化対応　マージンぶんずらす
            // The heading is placed 9mm below bp_y, under the header band, in 12pt Gothic.
            mp_y = bp_y + Mm(9);

            hangar.Add(new WriteLineText()
            {
                text = "総合評価 (診断結果)",

                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 12F),
                IsOuttoEnd = false,
                pos = new System.Drawing.PointF(mp_x, mp_y)
            });
            // This adds the same contents entry as JudgePage, under the current PageNo. The method
            // does not change PageNo.
            contents.Add(new Contents() { PageNo = this.PageNo, Rank = 0, SectionNo = 10, Text = "総合評価 (診断結果)" });

            // The table is appended after its texts, and bp_y is not changed here.
            hangar.Add(drawTabel);
        }

        /// <summary>
        /// 判定(WriteTableを使った方法)_総合評価地盤
        /// </summary>
        /// <param name="bp_y"></param>
        /// <param name="hangar"></param>
        private void Judge_Precise_Geo(ref float bp_y, List<WriteGroup> hangar)
        {
            // The six cb_pGeo flags decide which condition rows get a filled mark.
            PrecisionComment pc = wm_.precisionComment;

            // The ground heading is added outside the table at x = -5 and 16mm below bp_y. The
            // table itself starts 4mm lower.
            hangar.Add(new WriteLineText()
            {
                text = "【地盤】",
                IsContentsText = false,
                stringPoint = StringPoint.CenterLeft,
                font = new Tuple<string, float>("ＭＳ ゴシック", 10.5F),
                IsOuttoEnd = false,
                pos = new System.Drawing.PointF(-5F, bp_y + Mm(16))
            });

            WriteTable drawTabel = new WriteTable();
            float mp_x, mp_y, txpix_x, txpix_y;

            // ① ボックス本体
            float FontHight = 5.4F;

            List<float> clpPos = new List<float>();
            //要領化対応　マージンぶんずらす
            mp_x = 2F;
            clpPos.Add(mp_x);
            // The second column edge sits at 4 + 92% of the width. That leaves roughly the last 8%
            // for the selection column.
            mp_x += 2F + this.DrawAria.Width * 0.92F;

            clpPos.Add(mp_x);
            clpPos.Add(2F + this.DrawAria.Width);
            drawTabel.ColLinePos = clpPos;

            List<float> rlpPos = new List<float>();
            List<Tuple<bool, int, int, int>> rowLines = new List<Tuple<bool, int, int, int>>();

            int count = 0;
            // Eight row rules 5.4mm apart, starting 20mm below bp_y, give one header row and six
            // condition rows.
            mp_y = bp_y + Mm(20);
            rlpPos.Add(mp_y);
            rowLines.Add(new Tuple<bool, int, int, int>(true, count++, 0, clpPos.Count - 1));
            mp_y += Mm(FontHight);
            rlpPos.Add(mp_y);
            rowLines.Add(new Tuple<bool, int, int, int>(true, count++, 0, clpPos.Count - 1));

            foreach (int i in Enumerable.Range(0, 6))
            {
                mp_y += Mm(FontHight);
                rlpPos.Add(mp_y);
                rowLines.Add(new Tuple<bool, int, int, int>(true, count++, 0, clpPos.Count - 1));
            }

            drawTabel.RowLinePos = rlpPos;
            drawTabel.Lines = rowLines;

            // count is the index of the last row rule. Each of the three column edges gets a
            // column rule from row edge 0 down to it.
            count = drawTabel.RowLinePos.Count - 1;
            //END表書き出し行
            foreach (int i in Enumerable.Range(0, clpPos.Count))
            {
                drawTabel.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, count));
            }
            //①内部のパーツ //②文字TIPS
            List<Tuple<string, int, float, float, StringPoint>> vs = new List<Tuple<string, int, float, float, StringPoint>>();

            //列１
            txpix_x = (clpPos[0] + clpPos[1]) / 2;
            txpix_y = (rlpPos[0] + rlpPos[1]) / 2;
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "問題を生じやすい地盤の例"
                , 0, txpix_x, txpix_y
                , StringPoint.CenterCenter
                ));

            //列２
            txpix_x = (clpPos[1] + clpPos[2]) / 2;
            txpix_y = (rlpPos[0] + rlpPos[1]) / 2;
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "選択"
                , 0, txpix_x, txpix_y
                , StringPoint.CenterCenter
                ));


            // The font code in each tuple's second item maps to a font: 0 is 10pt Mincho, 1 is
            // 10.5pt Times New Roman and 2 is 6pt Times New Roman. Any other code leaves the font
            // null.
            foreach (var v in vs)
            {
                Tuple<string, float> fontarig = null;
                switch (v.Item2)
                {
                    case 0: fontarig = new Tuple<string, float>("ＭＳ 明朝", 10F); break;
                    case 1: fontarig = new Tuple<string, float>("Times New Roman", 10.5F); break;
                    case 2: fontarig = new Tuple<string, float>("Times New Roman", 6F); break;
                }

                drawTabel.text.Add(new WriteLineText()
                {
                    text = v.Item1,
                    stringPoint = v.Item5,
                    font = fontarig,
                    IsOuttoEnd = false,
                    pos = new System.Drawing.PointF(v.Item3, v.Item4)
                });
                count++;
            }

            vs.Clear();

            vs = new List<Tuple<string, int, float, float, StringPoint>>();

            //列０
            txpix_x = clpPos[0] + 2; //2は拡張

            //列１
            mp_x = (clpPos[1] + clpPos[2]) / 2 - 2; //2は拡張
            // Each condition text starts 2 in from the left edge, vertically centred between its
            // two row rules. Its mark goes in the same row at the selection column's centre,
            // pulled back 2.
            txpix_y = (rlpPos[1] + rlpPos[2]) / 2;
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "敷地が傾斜地で、敷地内に盛り土、切り土部分がある。"
                , 0, txpix_x, txpix_y
                , StringPoint.CenterLeft
                ));
            // The mark is added only when its flag is set, so an unchecked condition leaves its
            // selection cell empty.
            if (pc.cb_pGeo1)
            {
                vs.Add(new Tuple<string, int, float, float, StringPoint>(
                    "●"
                    , 0, mp_x, txpix_y
                    , StringPoint.CenterCenter
                    ));
            }

            txpix_y = (rlpPos[2] + rlpPos[3]) / 2;
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "建物周辺に1.5m以上の擁壁がある。"
                , 0, txpix_x, txpix_y
                , StringPoint.CenterLeft
                ));
            if (pc.cb_pGeo2)
            {
                vs.Add(new Tuple<string, int, float, float, StringPoint>(
                    "●"
                    , 0, mp_x, txpix_y
                    , StringPoint.CenterCenter
                    ));
            }

            txpix_y = (rlpPos[3] + rlpPos[4]) / 2;
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "付近は液状化の可能性があると言われている地域である。"
                , 0, txpix_x, txpix_y
                , StringPoint.CenterLeft
                ));
            if (pc.cb_pGeo3)
            {
                vs.Add(new Tuple<string, int, float, float, StringPoint>(
                    "●"
                    , 0, mp_x, txpix_y
                    , StringPoint.CenterCenter
                    ));
            }

            txpix_y = (rlpPos[4] + rlpPos[5]) / 2;
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "田畑の造成地で、造成後5年以内である。"
                , 0, txpix_x, txpix_y
                , StringPoint.CenterLeft
                ));
            if (pc.cb_pGeo4)
            {
                vs.Add(new Tuple<string, int, float, float, StringPoint>(
                    "●"
                    , 0, mp_x, txpix_y
                    , StringPoint.CenterCenter
                    ));
            }

            txpix_y = (rlpPos[5] + rlpPos[6]) / 2;
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "河川・湖沼・池などの埋立地である。"
                , 0, txpix_x, txpix_y
                , StringPoint.CenterLeft
                ));
            if (pc.cb_pGeo5)
            {
                vs.Add(new Tuple<string, int, float, float, StringPoint>(
                    "●"
                    , 0, mp_x, txpix_y
                    , StringPoint.CenterCenter
                    ));
            }

            txpix_y = (rlpPos[6] + rlpPos[7]) / 2;
            // This row also gets a "2" in 6pt Times New Roman, placed 345 right of and 3 above the
            // row's text anchor. Its position is fixed and does not follow the measured width of
            // the text.
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "スウェーデン式サウンディング試験等で、地耐力30kN/m 以下の層が3m以上ある。"
                , 0, txpix_x, txpix_y
                , StringPoint.CenterLeft
                ));
            //注釈の 2 の付与
            vs.Add(new Tuple<string, int, float, float, StringPoint>(
                "2"
                , 2, txpix_x + 345F, txpix_y - 3F
                , StringPoint.CenterLeft
                ));
            if (pc.cb_pGeo6)
            {
                vs.Add(new Tuple<string, int, float, float, StringPoint>(
                    "●"
                    , 0, mp_x, txpix_y
                    , StringPoint.CenterCenter
                    ));
            }

            foreach (var v in vs)
            {
                Tuple<string, float> fontarig = null;
                switch (v.Item2)
                {
                    case 0: fontarig = new Tuple<string, float>("ＭＳ 明朝", 10F); break;
                    case 1: fontarig = new Tuple<string, float>("Times New Roman", 10.5F); break;
                    case 2: fontarig = new Tuple<string, float>("Times New Roman", 6F); break;
                }

                drawTabel.text.Add(new WriteLineText()
                {
                    text = v.Item1,
                    stringPoint = v.Item5,
                    font = fontarig,
                    IsOuttoEnd = false,
                    pos = new System.Drawing.PointF(v.Item3, v.Item4)
                });
                count++;
            }

            // bp_y moves to the bottom row rule, which is Mm(20) plus seven Mm(5.4) steps below
            // its incoming value. The next block then starts beneath this table.
            bp_y = rlpPos.Last();
            hangar.Add(drawTabel);
        }
        #endregion
    }
}
