/*
 * Renders report pages as EMF files, one file per page, from lists of positioned WriteGroup items
 * laid out on one continuous vertical coordinate. Init_GFile opens a metafile and keeps it and its
 * Graphics in the shared meta and emfg fields. Every writer draws through emfg and finishes the
 * file by disposing emfg, then meta. The OutGroup methods build an item list, then call GroupWrite
 * repeatedly, passing y by ref, until every item is flagged IsOuttoEnd; each call cuts a 960-unit
 * window starting at y, splits tables at row lines and returns the next start. The floor plan and
 * N-value frame writers draw straight into their own files.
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
        /// <summary>1ページに出力する高さ(論理単位)</summary>
        private const float PageHeight = 960f;

        /// <summary>次にGroupWriteで書くページに透かしを入れる</summary>
        private bool IsWaterMarkPage;

        /// <summary>
        /// emfの初期化（canvas作成）: 既定は用紙サイズ、拡大率はPageScaleで掛ける
        /// </summary>
        private void Init_GFile(string path, int w = -1, int h = -1)
        {
            // A w or h of zero or below falls back to the paper size, so the default call makes a
            // full page and figure writers pass their own size.
            var bounds = CreateMetafileBounds(w > 0 ? w : papar.Width, h > 0 ? h : papar.Height);
            using (var bmp = new Bitmap(1, 1))
            using (var refg = Graphics.FromImage(bmp))
            {
                // The HDC from a 1×1 bitmap only gives the metafile a reference device; it is
                // released as soon as the Metafile is built.
                IntPtr hdc = refg.GetHdc();
                // 区切り文字'\'はこの環境の区切り文字へ（Windowsでは同じ）
                meta = new Metafile(path.Replace('\\', System.IO.Path.DirectorySeparatorChar), hdc, bounds, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
                refg.ReleaseHdc(hdc);
            }
            // Every later draw call goes through emfg until it is disposed; dispose emfg before
            // meta to end the recording.
            emfg = Graphics.FromImage(meta);
            emfg.PageUnit = GraphicsUnit.Pixel;
            // A DpiScaleFactor of zero or below is treated as 1.
            emfg.PageScale = DpiScaleFactor > 0 ? DpiScaleFactor : 1.0f;
        }

        /// <summary>
        /// 出力リストを1ページ分書き出す（y:グループ内の書出し位置、ページを越える表は次ページへ続ける）
        /// </summary>
        private void GroupWrite(ref float y, List<WriteGroup> hangar)
        {
            // The caller passes the same list on every call, so IsOuttoEnd is the only record of
            // which items are already on earlier pages.
            var rest = hangar.Where(d => !d.IsOuttoEnd).ToList();
            // 空のページを作らない：先頭の改ページ記号は読み捨て、ページは先頭要素の位置から始める
            while (rest.Any() && rest[0].GetType() == typeof(WriteGroup))
            {
                // Consumed markers are flagged as well, so the caller's loop also ends when only
                // markers are left.
                rest[0].IsOuttoEnd = true;
                rest.RemoveAt(0);
                y = 0;
            }
            // Nothing left: no file is written and PageNo does not advance.
            if (!rest.Any()) return;
            float first = ItemTop(rest[0]);
            // y only moves forward, so a page starts at the first item when that item lies lower;
            // for example, y 0 and a table whose first row line is 120 give top 120.
            if (first > y) y = first;

            // The page covers [top, top+960] in group coordinates; next defaults to bottom, where
            // the following page starts when nothing stops the loop earlier.
            float top = y;
            float bottom = y + PageHeight;
            float next = bottom;

            // Each call writes exactly one file named by PageNo in three digits, for example
            // P007.emf.
            Init_GFile(string.Format(@"{0}\P{1:000}.emf", outDir, PageNo));
            var sp = new Draw2D_BMP();
            // 総合評価のページは透かしを先に描く（JudgePage と同じ）
            if (IsWaterMarkPage && this.waterMark != "")
            {
                using (var f = new Font("ＭＳ 明朝", 12))
                {
                    // sp spans the upper half of the drawing area; the font passed in is disposed
                    // as soon as Init returns.
                    sp.Init(emfg, new RectangleF(origin.X, origin.Y, DrawAria.Width, DrawAria.Height / 2f), new PointF(100, 100), new PointF(0, 0), new float[] { 2, 2, 2, 2 }, f);
                }
                DrawWaterMark(sp);
            }
            // Cleared whether or not a watermark was drawn.
            IsWaterMarkPage = false;
            using (var br = new SolidBrush(Color.Black))
            using (var pen = new Pen(Color.Black, 0.8f))
            {
                // While drawn is false, the first item is always drawn even if it overflows, so an
                // oversized item cannot push itself forward page after page.
                bool drawn = false;
                foreach (var item in rest)
                {
                    // Only an item whose exact type is the base WriteGroup counts as a page break;
                    // subclasses are content.
                    if (item.GetType() == typeof(WriteGroup))
                    {
                        //改ページ
                        item.IsOuttoEnd = true;
                        // next 0 lets the following call start at the top of the first remaining
                        // item.
                        next = 0;
                        break;
                    }
                    var tb = item as WriteTable;
                    if (tb != null)
                    {
                        float limit = float.MaxValue;
                        // A table is split only when some row line lies below the page; otherwise
                        // limit stays MaxValue and the whole table is drawn.
                        if (tb.RowLinePos.Any() && tb.RowLinePos.Max() > bottom)
                        {
                            // ページに収まる最後の罫線で切り、残りは次ページ
                            var fit = tb.RowLinePos.Where(d => d > top && d <= bottom).ToList();
                            // If the page already holds items and no row line fits, or only the
                            // table's first line fits, the whole table moves to the next page,
                            // starting at its first line.
                            if (drawn && (!fit.Any() || fit.Max() <= tb.RowLinePos.Min()))
                            {
                                next = tb.RowLinePos.Min();
                                break;
                            }
                            // Cut at the last row line that fits; for example, top 100 and rows
                            // 900, 1000 and 1100 give limit 1000, and the next page starts at
                            // 1000.
                            limit = fit.Max();
                        }
                        // For a horizontal line (Item1 true), Item2 is a row index and Item3 and
                        // Item4 are column indices; for a vertical line, Item2 is a column and
                        // Item3 and Item4 are rows.
                        foreach (var li in tb.Lines)
                        {
                            if (li.Item1)
                            {
                                float ly = tb.RowLinePos[li.Item2];
                                // Horizontal lines above top were drawn on an earlier page and
                                // lines past limit go to the next one; the line at limit is drawn
                                // on both pages as the cut edge.
                                if (ly < top || ly > limit) continue;
                                emfg.DrawLine(pen, tb.ColLinePos[li.Item3], PageY(ly, top), tb.ColLinePos[li.Item4], PageY(ly, top));
                            }
                            else
                            {
                                // Vertical lines are clipped to [top, limit], so a line crossing
                                // the cut is drawn in two parts: rows 900 to 1100 with limit 1000
                                // give 900–1000 here and 1000–1100 on the next page.
                                float y1 = Math.Max(tb.RowLinePos[li.Item3], top);
                                float y2 = Math.Min(tb.RowLinePos[li.Item4], limit);
                                if (y2 <= y1) continue;
                                emfg.DrawLine(pen, tb.ColLinePos[li.Item2], PageY(y1, top), tb.ColLinePos[li.Item2], PageY(y2, top));
                            }
                        }
                        // Texts above limit are drawn and flagged, and flagged texts are skipped
                        // when the rest of the table is drawn on the next page.
                        foreach (var t in tb.text.Where(d => !d.IsOuttoEnd && d.pos.Y < limit))
                        {
                            DrawLineText(sp, t, top, br);
                        }
                        foreach (var t in tb.ba_text.Where(d => !d.IsOuttoEnd && d.rect.Y < limit))
                        {
                            DrawBoxText(t, top, br);
                        }
                        drawn = true;
                        if (limit != float.MaxValue)
                        {
                            // The split table stays unflagged, so the next call draws its
                            // remainder; its top is then above y, and y stays at limit.
                            next = limit;
                            break;
                        }
                        tb.IsOuttoEnd = true;
                        continue;
                    }
                    // Items other than tables are never split; one that crosses the bottom starts
                    // the next page at its own top.
                    if (drawn && ItemBottom(item) > bottom)
                    {
                        next = ItemTop(item);
                        break;
                    }
                    // Items of any other subclass draw nothing but still count as drawn.
                    if (item is WriteLineText) DrawLineText(sp, (WriteLineText)item, top, br);
                    else if (item is WriteBoxArrangementText) DrawBoxText((WriteBoxArrangementText)item, top, br);
                    drawn = true;
                }
            }
            // Disposing closes the page file; PageNo and y then advance so the next call continues
            // where this page stopped.
            emfg.Dispose();
            meta.Dispose();
            PageNo++;
            y = next;
        }

        /// <summary>グループ内座標をページ座標へ</summary>
        private float PageY(float v, float top)
        {
            // For example, origin.Y 40, group y 1000 and top 1000 give 40, the page's top margin.
            return origin.Y + v - top;
        }

        /// <summary>
        /// Returns a table's first row line (0 if it has none), a box's rect top, or a line text's
        /// anchor raised by Mm(3), since the text extends above its position.
        /// </summary>
        private float ItemTop(WriteGroup item)
        {
            if (item is WriteTable) return ((WriteTable)item).RowLinePos.DefaultIfEmpty(0).Min();
            if (item is WriteBoxArrangementText) return ((WriteBoxArrangementText)item).rect.Y;
            if (item is WriteLineText) return ((WriteLineText)item).pos.Y - Mm(3);
            return 0;
        }

        /// <summary>
        /// Used only for items other than tables: a line text reaches Mm(2) below its anchor, and
        /// unknown types return 0, so they never overflow.
        /// </summary>
        private float ItemBottom(WriteGroup item)
        {
            if (item is WriteBoxArrangementText) return ((WriteBoxArrangementText)item).rect.Bottom;
            if (item is WriteLineText) return ((WriteLineText)item).pos.Y + Mm(2);
            return 0;
        }

        /// <summary>
        /// Draws one line text on the current page, flags it and, for contents texts, records the
        /// page it landed on.
        /// </summary>
        private void DrawLineText(Draw2D_BMP sp, WriteLineText t, float top, Brush br)
        {
            var sf = new StringFormat();
            // The alignment comes from t.stringPoint through sp; t.font holds the name and size.
            sp.SetStringPos(ref sf, t.stringPoint);
            using (var f = new Font(t.font.Item1, t.font.Item2))
            {
                emfg.DrawString(t.text, f, br, t.pos.X, PageY(t.pos.Y, top), sf);
            }
            sf.Dispose();
            t.IsOuttoEnd = true;
            //目次のページ番号
            if (t.IsContentsText)
            {
                // Only the first contents entry still at page 0 whose Text is a prefix of this
                // text gets a number, so each entry keeps the first page it appears on.
                var c = contents.FirstOrDefault(d => d.PageNo == 0 && t.text != null && t.text.StartsWith(d.Text));
                if (c != null) c.PageNo = PageNo;
            }
        }

        private void DrawBoxText(WriteBoxArrangementText t, float top, Brush br)
        {
            // Only Y is moved to page coordinates; X is used as given.
            var r = new RectangleF(t.rect.X, PageY(t.rect.Y, top), t.rect.Width, t.rect.Height);
            using (var f = new Font(t.font.Item1, t.font.Item2))
            {
                emfg.DrawString(t.text, f, br, r, t.format);
            }
            t.IsOuttoEnd = true;
        }

        /// <summary>
        /// 枠内に文字列を折り返して書く（行間lineStep、幅width、yLimitまで）
        /// </summary>
        /// <param name="IsMargin">true:用紙のマージン(origin)分ずらす</param>
        private void DrawStringNewLine(Draw2D_BMP d, string text, Font f, Color c, float x, float y, float lineStep, float width, bool IsMargin, float yLimit)
        {
            // Null or empty text draws nothing and does not use up any lineStep.
            if (string.IsNullOrEmpty(text)) return;
            // IsMargin picks the paper margin origin instead of d's origin as the offset passed to
            // d.DrawString.
            float ox = IsMargin ? origin.X : d.origin.X;
            float oy = IsMargin ? origin.Y : d.origin.Y;
            var lines = new List<string>();
            // CRLF is folded to LF before splitting; an empty paragraph gives an empty line and
            // therefore a blank line step.
            foreach (var para in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = "";
                foreach (char ch in para)
                {
                    // Wraps by character, measured on emfg, so emfg must be open; a line breaks
                    // before the character that would make it wider than width, and a single
                    // character wider than width still gets its own line.
                    if (line != "" && emfg.MeasureString(line + ch, f).Width > width)
                    {
                        lines.Add(line);
                        line = "";
                    }
                    line += ch;
                }
                lines.Add(line);
            }
            foreach (var line in lines)
            {
                // y advances before drawing, so the first line sits lineStep below the given y;
                // lines past yLimit are dropped.
                y += lineStep;
                if (y > yLimit) break;
                // y is passed negated to d.DrawString, with the text aligned center-left at x.
                d.DrawString(line, f, c, new PointF(x, -y), StringPoint.CenterLeft, ox, oy, 1, 1);
            }
        }

        /// <summary>
        /// 計算書2.平断面図：階ごとの壁・柱の伏図を outDir\F_{階}F.emf に書き出す（WallFigPageで貼り付け後削除）
        /// </summary>
        private void SetFiguarWall_Pillar(bool IsPrecise)
        {
            var fig = wm_.figuarWall_Pillar;
            // Without pillars there is no extent to scale to, so no floor files are written.
            if (!fig.f_pillar.Any()) return;
            float grid = 910f;
            // The pillar extent is padded by one 910 grid on each side, which keeps each range at
            // least 1820, so the scale below never divides by zero.
            float minX = fig.f_pillar.Min(d => d.X) - grid, maxX = fig.f_pillar.Max(d => d.X) + grid;
            float minY = fig.f_pillar.Min(d => d.Y) - grid, maxY = fig.f_pillar.Max(d => d.Y) + grid;
            // 図の大きさ：幅は描画範囲、高さは簡易壁量表(212mm)の上まで
            int w = DrawAria.Width;
            int h = (int)Mm(185);
            // One scale for both axes keeps the plan undistorted and fits whichever direction is
            // tighter.
            float s = Math.Min(w / (maxX - minX), h / (maxY - minY));
            // 図の中央に配置
            float ox = (w - (maxX - minX) * s) / 2, oy = (h - (maxY - minY) * s) / 2;
            // Maps model coordinates to figure units with Y flipped, so model Y grows upward; with
            // the example above, P(minX, minY) is (0, 623).
            Func<float, float, PointF> P = (px, py) => new PointF(ox + (px - minX) * s, h - oy - (py - minY) * s);

            foreach (int fl in Enumerable.Range(1, Story))
            {
                // Each floor gets its own file at the figure size rather than the paper size.
                Init_GFile($"{this.outDir}\\F_{fl}F.emf", w, h);
                using (var thin = new Pen(Color.Black, 0.5f))
                using (var dash = new Pen(Color.Gray, 0.5f) { DashStyle = DashStyle.Dash })
                using (var chain = new Pen(Color.Black, 0.5f) { DashStyle = DashStyle.DashDot })
                using (var wall = new Pen(Color.Black, 3f))
                using (var rwall = new Pen(Color.Red, 3f))
                using (var f = new Font("ＭＳ 明朝", 7.5f))
                using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    //外周線
                    foreach (var o in wm_.outline_.Where(d => d.Item1 == fl && d.Item3.Count > 1))
                    {
                        // Only outlines with two or more points are drawn; Item2 picks a solid
                        // line over a dashed one.
                        emfg.DrawPolygon(o.Item2 ? thin : dash, o.Item3.Select(p => P(p.X, p.Y)).ToArray());
                    }
                    //部屋（左上基準）
                    foreach (var r in wm_.room_.Where(d => d.Item1 == fl))
                    {
                        // The rectangle is drawn downward from the mapped point of Item4's X and
                        // Y, with the label Item2 centered inside it.
                        var lt = P(r.Item4.X, r.Item4.Y);
                        emfg.DrawRectangle(r.Item3 ? thin : dash, lt.X, lt.Y, r.Item4.Width * s, r.Item4.Height * s);
                        emfg.DrawString(r.Item2, f, Brushes.Gray, lt.X + r.Item4.Width * s / 2, lt.Y + r.Item4.Height * s / 2, sf);
                    }
                    //1/4分割線（標準法）
                    if (!IsPrecise)
                    {
                        foreach (var a in wm_.AreaLine_Pos.Where(d => d.Item1 == fl))
                        {
                            // A name containing X gives a vertical line at that X across the
                            // padded height; any other name gives a horizontal line at that Y.
                            if (a.Item2.Contains("X"))
                                emfg.DrawLine(chain, P((float)a.Item3, minY), P((float)a.Item3, maxY));
                            else
                                emfg.DrawLine(chain, P(minX, (float)a.Item3), P(maxX, (float)a.Item3));
                        }
                    }
                    //通り芯記号
                    if (wm_.bwallLine != null)
                    {
                        // Each axis name is labelled once per floor, half a grid inside the padded
                        // edge.
                        foreach (var l in wm_.bwallLine.WallLineInfo.Where(d => d.Story == fl).GroupBy(d => d.Name).Select(g => g.First()))
                        {
                            var p = l.Name.Contains("X") ? P((float)l.LinePos, minY + grid / 2) : P(minX + grid / 2, (float)l.LinePos);
                            emfg.DrawString(l.Name, f, Brushes.Black, p, sf);
                        }
                    }
                    //壁
                    var pil = fig.f_pillar.Where(d => d.Story == fl).ToList();
                    foreach (var wl in fig.f_wall.Where(d => d.Story == fl))
                    {
                        var p1 = pil.FirstOrDefault(d => d.No == wl.pNo[0]);
                        var p2 = pil.FirstOrDefault(d => d.No == wl.pNo[1]);
                        // Walls whose pillar numbers are not found on this floor are skipped.
                        if (p1 == null || p2 == null) continue;
                        PointF a = P(p1.X, p1.Y), b = P(p2.X, p2.Y);
                        emfg.DrawLine(wl.IsReinface ? rwall : wall, a, b);
                        // The wall number sits 6 units off the line, above it for X walls and to
                        // the right otherwise.
                        emfg.DrawString(wl.No, f, Brushes.Black, (a.X + b.X) / 2 + (wl.IsX ? 0 : 6), (a.Y + b.Y) / 2 - (wl.IsX ? 6 : 0), sf);
                    }
                    //柱
                    foreach (var p in pil)
                    {
                        // Pillars are drawn last, so their 4×4 squares cover the wall ends.
                        var c = P(p.X, p.Y);
                        emfg.FillRectangle(Brushes.Black, c.X - 2, c.Y - 2, 4, 4);
                    }
                }
                // Each floor's file is closed before the next Init_GFile replaces meta and emfg.
                emfg.Dispose();
                meta.Dispose();
            }
        }

        /// <summary>
        /// N値計算の構面図：通り(lineName)ごとに1ページ（size,centerは平面図の範囲と中心[mm]）
        /// </summary>
        private void DrawFrame_NValue(string lineName, float size, PointF center, bool IsHeavySnow)
        {
            // Writes one numbered page in the same sequence as GroupWrite and advances PageNo at
            // the end.
            Init_GFile(string.Format(@"{0}\P{1:000}.emf", outDir, PageNo));
            var d2 = new Draw2D_BMP();
            using (var f = new Font("ＭＳ ゴシック", 12))
            {
                d2.Init(emfg, new RectangleF(origin.X, origin.Y, DrawAria.Width, DrawAria.Height / 2f), new PointF(100, 100), new PointF(0, 0), new float[] { 2, 2, 2, 2 }, f);
                d2.DrawString($"N値構面図 {lineName}通り{(IsHeavySnow ? "(多雪)" : "")}", f, Color.Black, new PointF(0, Mm(-3)), StringPoint.CenterLeft, origin.X, origin.Y, 1, 1);
            }
            // X通りはY座標に沿って、Y通りはX座標に沿って並ぶ
            bool alongY = lineName.Contains("X");
            // size is the plan span mapped onto the drawing width, so s is page units per model
            // unit.
            float s = DrawAria.Width / size;
            float c0 = alongY ? center.Y : center.X;
            float storyH = 2800f * s;
            // Each story is 2800 model units high, and baseY is the bottom of story 1 with higher
            // stories stacked upward; with Story 2, story 1 runs from Mm(20)+2H up to Mm(20)+H and
            // story 2 from Mm(20)+H up to Mm(20).
            float baseY = Mm(20) + storyH * Story;
            // Only pillars on this line are used; the snow case reads its own pillar list.
            var pillars = (IsHeavySnow ? wm_.pillarInfos_heavySnow : wm_.pillarInfos).Where(d => d.LineName == lineName).ToList();
            using (var pen = new Pen(Color.Black, 0.8f))
            using (var wpen = new Pen(Color.Black, 0.5f))
            using (var f = new Font("Times New Roman", 8))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far })
            using (var sfJoint = new StringFormat { LineAlignment = StringAlignment.Far })
            {
                foreach (int st in Enumerable.Range(1, Story))
                {
                    float yb = baseY - storyH * (st - 1);
                    float yt = yb - storyH;
                    var line = wm_.bwallLine.WallLineInfo.Where(d => d.Name == lineName && d.Story == st).SelectMany(d => d.Pillar).ToList();
                    // Stories with no pillars on this line draw nothing.
                    if (!line.Any()) continue;
                    // Positions along the line are measured from c0, which is placed at the middle
                    // of the drawing area.
                    Func<PointF, float> X = p => origin.X + DrawAria.Width / 2f + ((alongY ? p.Y : p.X) - c0) * s;
                    float xs = line.Min(X), xe = line.Max(X);
                    emfg.DrawLine(pen, xs, yb, xe, yb);
                    emfg.DrawLine(pen, xs, yt, xe, yt);
                    emfg.DrawString($"{st}F", f, Brushes.Black, origin.X + Mm(4), (yb + yt) / 2, sf);
                    foreach (var p in line) emfg.DrawLine(pen, X(p), yb, X(p), yt);
                    //耐力壁（柱間に筋交い状の記号）
                    var on = pillars.Where(d => d.Story == st).ToList();
                    foreach (var wl in wm_.figuarWall_Pillar.f_wall.Where(d => d.Story == st))
                    {
                        var p1 = on.FirstOrDefault(d => d.No == wl.pNo[0]);
                        var p2 = on.FirstOrDefault(d => d.No == wl.pNo[1]);
                        if (p1 == null || p2 == null) continue;
                        // A wall is drawn as crossed diagonals only when both of its pillars are
                        // on this line and story.
                        emfg.DrawLine(wpen, X(p1.Pos), yb, X(p2.Pos), yt);
                        emfg.DrawLine(wpen, X(p1.Pos), yt, X(p2.Pos), yb);
                    }
                    //柱のN値と接合部
                    foreach (var p in on)
                    {
                        // The N value goes above the top beam, and the first joint spec goes
                        // beside the pillar foot.
                        emfg.DrawString($"N={p.N:f2}", f, Brushes.Black, X(p.Pos), yt - 2, sf);
                        emfg.DrawString(p.Joint[0], f, Brushes.Black, X(p.Pos) + 2, yb - 2, sfJoint);
                    }
                }
            }
            emfg.Dispose();
            meta.Dispose();
            PageNo++;
        }

        /// <summary>
        /// 3.必要耐力の算出、4.必要耐力算定用の係数（標準法は領域毎の必要耐力）
        /// </summary>
        private void OutGroup_DemandStrength(bool IsSimpleMethod)
        {
            var wrt = new List<WriteGroup>();
            // Qmax is the running y of the list being built; each builder advances it.
            var Qmax = 0.0f;

            // One pass, or two in a heavy-snow region, where the second pass covers the snow case.
            foreach (int bl in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1))
            {
                if (Qmax > 0.1f) AddVerticalSpacing(ref Qmax);
                DemandStrength(ref Qmax, wrt, bl == 1);
            }

            // A page break marker, so the next section always starts on a new page.
            wrt.Add(new WriteGroup());
            Qmax = 0.0f;

            if (IsSimpleMethod)
            {
                foreach (int bl in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1))
                {
                    // If more than 70% of the current 960 page is used, a page break is added
                    // instead of spacing; for example, Qmax 1700 gives 740/960 ≈ 0.77, so a break.
                    if (Qmax % 960.0f / 960.0f > 0.7f)
                    {
                        wrt.Add(new WriteGroup());
                        Qmax = 0.0f;
                    }
                    else if (Qmax > 0.1f) AddVerticalSpacing(ref Qmax);
                    AreaDemandStrength(ref Qmax, wrt, bl == 1);
                }
            }
            else
            {
                DemandStrengthFactor(ref Qmax, wrt);
            }

            //出力処理
            Qmax = 0.0f;
            // Qmax is reused as the write cursor; each GroupWrite call writes one page until every
            // item is flagged.
            while (!wrt.All((d) => d.IsOuttoEnd))
            {
                GroupWrite(ref Qmax, wrt);
            }
        }

        /// <summary>
        /// 積雪時の検討（多雪区域）：上部構造評点(多雪)
        /// </summary>
        private void OutGroup_02()
        {
            var wrt = new List<WriteGroup>();
            var Qmax = 0.0f;
            JudgeSuperstructureOnly(ref Qmax, wrt, true);

            // Reset to 0 so that writing starts from the top of the first item.
            Qmax = 0.0f;
            while (!wrt.All((d) => d.IsOuttoEnd))
            {
                GroupWrite(ref Qmax, wrt);
            }
        }
    }
}
