/*
 * Turns tool and info-panel events into undoable document edits, draws the shown story, decides
 * where new data may be placed, and runs the diagnosis that feeds the advice overlay. Each edit
 * handler gathers its changes into one CommandSet, pushes it with AddCommandSet, and only then
 * raises its own event, so the undo history and listeners see the same state. Drawing, selection
 * and placement work on ShownStory and the current DataClass, read through GetVisibleData and
 * ShownVirtualWalls. Advice flags, pillar-less markers and virtual walls come from checker
 * results, so they stay empty until Check has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cad;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI {
    /// <summary>
    /// CAD文書としての DocumentManager（描画・選択・配置判定・Undo/Redo・診断の呼び出し）
    /// </summary>
    public partial class DocumentManager {
        /// <summary>
        /// せん断力による応力検定の算定方法（簡易・精算・Ai分布）
        /// </summary>
        public enum CheckQrMethods {
            Simple,
            Precise,
            AI
        }

        /// <summary>
        /// Handler shape for the CommandEventArgs that RaiseCommandChanged builds from the
        /// undo/redo flags and names.
        /// </summary>
        public delegate void CommandEventHandler(object sender, CommandEventArgs e);

        public static class MyKaboConsts {
            /// <summary>
            /// 構面の向き。DocumentChecker の配列の第1添字（X, Y, Diagonal 定数と同じ）
            /// </summary>
            public enum Axis {
                /// <summary>
                /// Values run 0, 1, 2, the same orientation index that ShownVirtualWalls loops
                /// over.
                /// </summary>
                X,
                Y,
                Diagonal
            }
        }

        /// <summary>
        /// 直前にポインティングされたデータ（ハイライト表示用）
        /// </summary>
        private DocumentData _pointedData = null;

        /// <summary>
        /// Read by DrawAdvice, which takes X when both this flag and ShowYAdvice are set.
        /// </summary>
        public bool ShowXAdvice {
            get { return _showXAdvice; }
            set { _showXAdvice = value; }
        }

        /// <summary>
        /// Takes effect in DrawAdvice only while ShowXAdvice is false.
        /// </summary>
        public bool ShowYAdvice {
            get { return _showYAdvice; }
            set { _showYAdvice = value; }
        }

        #region " Cad.CadDocument のメンバ "

        /// <summary>
        /// 選択モードでポインタの下にあるデータをハイライトする。
        /// ポインティングされたデータが変わったときに DataPointed を発生させる。
        /// </summary>
        public void HandlePointing(Point2D currentWorldPoint, Graphics g, double scale, int ox, int oy) {
            // The highlight is drawn on every call while the pointer stays on data, but the event
            // below fires only when the pointed item changes.
            DocumentData data = GetDataAt(currentWorldPoint);
            if (data != null) {
                data.DrawHighlight(g, scale, ox, oy);
            }
            if (data != _pointedData) {
                // Kept so Draw can repaint the highlight after the panel is redrawn.
                _pointedData = data;
                // A null glyph list tells listeners the pointer has left all data.
                DataPointed?.Invoke(this, new GlyphEventArgs(data == null ? null : new Glyph[] { data }, null, null, null, GlyphEventArgs.GlyphEventTypes.Pointed));
            }
        }

        /// <summary>
        /// ツールが作成した図形を表示中の階・現在のモードのデータとして登録する
        /// </summary>
        public void OnGlyphCreate(object sender, GlyphEventArgs e) {
            CommandSet cs = new CommandSet();
            List<DocumentData> created = new List<DocumentData>();
            List<DocumentData> removed = new List<DocumentData>();

            // Glyphs that are not DocumentData are ignored and add nothing to the history.
            foreach (Glyph glyph in e.CreateList) {
                DocumentData data = glyph as DocumentData;
                if (data == null) continue;

                // Created data always takes the shown story and the current mode, whatever the
                // tool set; FreeLayer below reads this Story, so this must come first.
                data.Story = ShownStory;
                data.DataClass = DataClass;

                // 外周線は階ごとに1つ。置き換えられる外周線を削除リストに入れる
                if (data is Outline) {
                    // The outlines already on this story are passed to listeners as the removed
                    // list of DataCreated.
                    removed.AddRange(Document.Instance.GetDataOnStory<Outline>(ShownStory));
                }
                ExternalWall wall = data as ExternalWall;
                if (wall != null) {
                    // Each external wall gets the layer the document derives from its story and
                    // end points.
                    wall.Layer = Document.Instance.GetExternalWallLayer(ShownStory, wall.StartPoint, wall.EndPoint);
                }
                Brace brace = data as Brace;
                if (brace != null && brace.IsAiwan) {
                    // An Aiwan brace gets the smallest layer not used by any overlapping external
                    // wall or Aiwan.
                    brace.Layer = FreeLayer(brace);
                }

                // Add records its change into cs, so the whole batch undoes as one step.
                Document.Instance.Add(data, cs);
                created.Add(data);
            }
            // When no glyph was DocumentData, no empty history entry is made and no event is
            // raised.
            if (created.Count == 0) return;

            // A mixed batch is named after its first item only.
            cs.Name = created[0].Name + "の生成";
            AddCommandSet(cs);
            DataCreated?.Invoke(this, new GlyphEventArgs(created, removed, null, null, GlyphEventArgs.GlyphEventTypes.Created));
        }

        /// <summary>
        /// 情報パネルで変更されたデータを登録する。
        /// 変更前(ChangeBeforeList / DeleteList)の各データを、同じ位置の変更後(ChangeAfterList / CreateList)のデータで置き換える。
        /// 補強モードで既存データを変更した場合、既存データは「既存（補強予定）」として残し、変更後を補強データとして加える。
        /// 変更前と変更後が同じオブジェクト（その場での変更）ならば置き換えはしない。
        /// </summary>
        public void HandleGlyphChanged(object sender, GlyphEventArgs e) {
            // Before and after lists are paired by index, so the change lists win and the
            // delete/create lists are used only when the change lists are empty.
            List<Glyph> befores = e.ChangeBeforeList.Count > 0 ? e.ChangeBeforeList : e.DeleteList;
            List<Glyph> afters = e.ChangeAfterList.Count > 0 ? e.ChangeAfterList : e.CreateList;

            CommandSet cs = new CommandSet();
            bool hasCommand = false;
            // Only as many pairs as the shorter list holds are processed; with 3 befores and 2
            // afters the third before is left untouched.
            for (int i = 0; i < befores.Count && i < afters.Count; i++) {
                DocumentData before = befores[i] as DocumentData;
                DocumentData after = afters[i] as DocumentData;
                // An in-place edit, where before and after are the same object, needs no
                // replacement.
                if (before == null || after == null || ReferenceEquals(before, after)) continue;

                int index = Document.Instance.IndexOf(before);
                // A before that is no longer in the document is skipped.
                if (index < 0) continue;

                after.Story = before.Story;
                // In reinforce mode an existing item is kept and marked Modified, and the new item
                // goes right behind it at index + 1 as reinforce data.
                if (DataClass == DocumentData.DataClasses.Reinforce && before.DataClass == DocumentData.DataClasses.Existing) {
                    cs.AddCommands(new DataClassCommand(before, DocumentData.DataClasses.Modified));
                    after.DataClass = DocumentData.DataClasses.Reinforce;
                    Document.Instance.Insert(index + 1, after, cs);
                }
                else {
                    // Otherwise the new item takes the old one's class and index, so drawing order
                    // is kept. After the Remove, index points to where the old item was.
                    after.DataClass = before.DataClass;
                    Document.Instance.Remove(before, cs);
                    Document.Instance.Insert(index, after, cs);
                }
                // Selection moves to the new item so the info panel keeps showing it.
                after.Selected = before.Selected;
                before.Selected = false;
                hasCommand = true;
            }
            if (hasCommand) {
                // The name comes from the first after item, even when that pair was skipped.
                cs.Name = afters[0].Name + "の変更";
                AddCommandSet(cs);
            }

            // The event is raised even when nothing was recorded; its removed list is then null.
            List<Glyph> changed = afters.Count > 0 ? afters : befores;
            DataChanged?.Invoke(this, new GlyphEventArgs(changed, hasCommand ? befores : null, afters, befores, GlyphEventArgs.GlyphEventTypes.Changed));
        }

        /// <summary>
        /// データを削除する。削除リストが空のとき（CADパネルの削除ボタン）は選択中のデータを削除する。
        /// 補強モードで既存データを削除した場合は「既存（除却予定）」にする。読み取り専用のデータは削除しない。
        /// </summary>
        public void OnGlyphRemove(object sender, GlyphEventArgs e) {
            // An empty delete list means the selected data, except while virtual walls are shown,
            // when nothing is deleted.
            List<DocumentData> targets = e.DeleteList.Count > 0
                ? e.DeleteList.OfType<DocumentData>().ToList()
                : (ShowVirtualWall ? new List<DocumentData>() : GetSelectedData());

            CommandSet cs = new CommandSet();
            List<DocumentData> removed = new List<DocumentData>();
            foreach (DocumentData data in targets) {
                // Read-only data and data no longer in the document are silently skipped.
                if (data.ReadOnly || Document.Instance.IndexOf(data) < 0) continue;

                // In reinforce mode, data of any other class stays in the document, marked
                // Removed. DataClassCommand applies the change in its constructor.
                if (DataClass == DocumentData.DataClasses.Reinforce && data.DataClass != DocumentData.DataClasses.Reinforce) {
                    cs.AddCommands(new DataClassCommand(data, DocumentData.DataClasses.Removed));
                }
                else {
                    Document.Instance.Remove(data, cs);
                }
                // Marked data stays visible, so it is deselected here as well.
                data.Selected = false;
                removed.Add(data);
            }
            // Nothing eligible means no history entry and no event.
            if (removed.Count == 0) return;

            // A batch is named after its first removed item.
            cs.Name = removed[0].Name + "の削除";
            AddCommandSet(cs);
            DataRemoved?.Invoke(this, new GlyphEventArgs(null, removed, null, null, GlyphEventArgs.GlyphEventTypes.Removed));
        }

        /// <summary>
        /// 点または矩形で選択する。矩形選択では矩形が覆うデータを選ぶ。
        /// append が true のときは現在の選択に加える（点選択では選択を反転する）。
        /// </summary>
        public void HandleSelecting(object sender, SelectionEventArgs e, bool append = false) {
            List<DocumentData> candidates = new List<DocumentData>();
            // In virtual-wall mode only the checker's walls on the shown story can be picked;
            // otherwise only visible data on the shown story and mode.
            if (ShowVirtualWall) {
                candidates.AddRange(ShownVirtualWalls());
            }
            else {
                candidates.AddRange(GetVisibleData().Where(d => d.Visible));
            }

            // Candidates are cleared as well as the document, because in virtual-wall mode they
            // come from the checker rather than through Document.Instance.
            if (!append) {
                Document.Instance.DeselectAll();
                foreach (DocumentData data in candidates) {
                    data.Selected = false;
                }
            }

            if (e.RectangleSelection) {
                foreach (DocumentData data in candidates) {
                    // Only data whose bounds lie inside the rectangle or on its edge is chosen;
                    // partly covered data is not.
                    if (e.Bounds.intersects(data.Bounds()) == IncludeProperty.IncludingOrBoundary) {
                        data.Selected = true;
                    }
                }
            }
            else {
                // A point pick uses GetDataAt, the same lookup as HandlePointing.
                DocumentData data = GetDataAt(e.Point);
                if (data != null) {
                    // With append a point pick toggles: clicking a selected item deselects it.
                    data.Selected = append ? !data.Selected : true;
                }
            }

            // Raised after every pick, even one that hit nothing.
            DataSelecting?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 平面入力の文書は3次元の図形を持たないので、投影し直すものはない。
        /// </summary>
        public void MakePerspectiveObjects(SquareMatrix projector) {
        }

        /// <summary>
        /// CADパネルへの描画（表示中の階・現在のモード）
        /// </summary>
        public void Draw(Graphics g, double scale, int ox, int oy) {
            // 下層の外周線を点線で表示
            if (ShowBelowOutline) {
                // UseDotLine is static, so every Outline draws dotted until it is reset below; the
                // reset must happen before DrawStory so the shown story's outline is solid.
                Outline.UseDotLine = true;
                // Only stories below the shown one; on story 0 the loop does nothing.
                for (int story = 0; story < ShownStory; story++) {
                    foreach (Outline outline in GetVisibleData<Outline>(story)) {
                        outline.Draw(g, scale, ox, oy);
                    }
                }
                Outline.UseDotLine = false;
            }

            // Interactive drawing adds selection highlights and reinforce-mode transparency.
            DrawStory(g, scale, ox, oy, DataClass, ShownStory, true);

            if (ShowVirtualWall) {
                foreach (VirtualWall vw in ShownVirtualWalls()) {
                    // The highlight is drawn first so the wall itself stays on top of it.
                    if (vw.Selected) vw.DrawHighlight(g, scale, ox, oy);
                    vw.Draw(g, scale, ox, oy);
                }
            }

            // 柱と見なし壁の番号（診断メモの番号）
            if (ShowWallPillarNumber) {
                // The font and brush are disposed once all numbers are drawn.
                using (Font font = new Font(SystemFonts.DefaultFont.FontFamily, 8))
                using (Brush brush = new SolidBrush(AccentColor)) {
                    // Pillars with number 0 or less have no memo number and get no label.
                    foreach (Pillar p in GetVisibleData<Pillar>(ShownStory, DataClass).Where(p => p.Visible && p.Number > 0)) {
                        g.DrawString(p.Number.ToString(), font, brush, p.Point.pointF(scale, ox, oy));
                    }
                    foreach (VirtualWall vw in ShownVirtualWalls()) {
                        // A wall number of 0 or less means the checker gave this wall no number.
                        int number = ActiveChecker.WallNumber(vw);
                        if (number > 0) g.DrawString(number.ToString(), font, brush, vw.CenterPoint.pointF(scale, ox, oy));
                    }
                }
            }

            // 柱のない端部
            foreach (SegmentData data in PillarLessData(ActiveChecker).Where(d => d.Story == ShownStory)) {
                // The checker holds pillar-less data for all stories, so only the shown story's
                // ends are marked.
                data.DrawPillarLess(g, scale, ox, oy);
            }

            // The pointed item is redrawn only if it is still on the shown story and still in the
            // document, so after a delete or undo no stale highlight is left.
            if (_pointedData != null && _pointedData.Story == ShownStory && Document.Instance.IndexOf(_pointedData) >= 0) {
                _pointedData.DrawHighlight(g, scale, ox, oy);
            }

            // Advice is drawn last so it lies over the plan.
            DrawAdvice(g, scale, ox, oy);
        }

        /// <summary>
        /// 表示中の階の見なし壁（診断前は空）
        /// </summary>
        private IEnumerable<VirtualWall> ShownVirtualWalls() {
            // Orientation 0 to 2 follows Axis (X, Y, Diagonal). Each entry is a list of wall
            // lists, flattened here.
            for (int orientation = 0; orientation <= 2; orientation++) {
                foreach (List<VirtualWall> pairVW in ActiveChecker.CurrentVirtualWalls[orientation][ShownStory]) {
                    foreach (VirtualWall vw in pairVW) {
                        yield return vw;
                    }
                }
            }
        }

        /// <summary>
        /// 印刷：表示中の階のデータを用紙に収まる縮尺で印刷する
        /// </summary>
        public void Print(Graphics g) {
            // Prints the same visible data of the shown story and mode that selection uses.
            List<DocumentData> datas = GetVisibleData().Where(d => d.Visible).ToList();
            // With no data there are no bounds to fit, so nothing is printed.
            if (datas.Count == 0) return;

            Rectangle2D bounds = datas[0].Bounds();
            // World y points up, so top is the largest y and bottom the smallest.
            double left = bounds.left(), right = bounds.right(), top = bounds.top(), bottom = bounds.bottom();
            foreach (DocumentData data in datas) {
                Rectangle2D b = data.Bounds();
                left = Math.Min(left, b.left());
                right = Math.Max(right, b.right());
                top = Math.Max(top, b.top());
                bottom = Math.Min(bottom, b.bottom());
            }
            RectangleF page = g.VisibleClipBounds;
            // One scale fits both directions. An extent of 10000 by 5000 on an 800 by 1100 page
            // gives min(0.08, 0.22) = 0.08. The floor of 1 keeps a zero-size extent from dividing
            // by zero.
            double scale = Math.Min(page.Width / Math.Max(right - left, 1), page.Height / Math.Max(top - bottom, 1));
            // Maps the world left edge to the page's left edge.
            int ox = (int)(page.Left - scale * left);
            // Screen y is -scale*y + oy, as in DrawStreet, so adding scale*top puts the world top
            // at the page top.
            int oy = (int)(page.Top + scale * top);
            foreach (DocumentData data in datas) {
                data.Print(g, scale, ox, oy);
            }
        }

        public void Undo() {
            // -1 means every stored set is already undone.
            if (_currentCommandNumber < 0) return;
            _commandSets[_currentCommandNumber].Undo();
            // The index always points to the last applied set, so it moves down after the undo.
            _currentCommandNumber--;
            RaiseCommandChanged(CommandEventTypes.Undo);
        }

        public void Redo() {
            // At the last set there is nothing left to redo.
            if (_currentCommandNumber >= _commandSets.Count - 1) return;
            // The index moves up first because the next set is the one to replay.
            _currentCommandNumber++;
            _commandSets[_currentCommandNumber].Redo();
            RaiseCommandChanged(CommandEventTypes.Redo);
        }
        #endregion

        #region " コマンド履歴 "

        /// <summary>
        /// コマンド履歴を初期化する
        /// </summary>
        public void InitCommandHistory() {
            _commandSets.Clear();
            // -1 marks an empty history, the state Undo and RaiseCommandChanged test for.
            _currentCommandNumber = -1;
        }

        /// <summary>
        /// 実行済みのコマンドを履歴に加える。やり直し可能なコマンドは捨てる。履歴は MaxHistoryNumber 件まで。
        /// </summary>
        private void AddCommandSet(CommandSet cs) {
            // Sets after the current one are dropped. With 5 sets and current 2, indices 3 and 4
            // (count 5 - 2 - 1 = 2) go. When current is -1 every set goes.
            _commandSets.RemoveRange(_currentCommandNumber + 1, _commandSets.Count - _currentCommandNumber - 1);
            // The set's commands are already applied, so it is only stored here, not executed.
            _commandSets.Add(cs);
            // Past MaxHistoryNumber the oldest set is dropped. Only one set is added per call, so
            // one removal keeps the limit.
            if (_commandSets.Count > MaxHistoryNumber) {
                _commandSets.RemoveAt(0);
            }
            // The new set becomes current, so Undo reverts it first.
            _currentCommandNumber = _commandSets.Count - 1;
            RaiseCommandChanged(CommandEventTypes.CommandAdded);
        }

        private void RaiseCommandChanged(CommandEventTypes type) {
            // The names feed the undo/redo labels; a disabled side gets an empty name.
            bool undoEnabled = _currentCommandNumber >= 0;
            bool redoEnabled = _currentCommandNumber < _commandSets.Count - 1;
            CommandChanged?.Invoke(this, new CommandEventArgs(type, undoEnabled, redoEnabled,
                undoEnabled ? _commandSets[_currentCommandNumber].Name : "",
                redoEnabled ? _commandSets[_currentCommandNumber + 1].Name : ""));
        }

        /// <summary>
        /// データ種別（既存・除却予定・補強予定・補強）の変更
        /// </summary>
        private class DataClassCommand : Command {
            private readonly DocumentData _data;
            private readonly DocumentData.DataClasses _before;
            private readonly DocumentData.DataClasses _after;

            public DataClassCommand(DocumentData data, DocumentData.DataClasses after) {
                _data = data;
                // The class is read before Execute runs in the constructor, so UnExecute restores
                // the true previous class.
                _before = data.DataClass;
                _after = after;
                _name = data.Name + "の変更";
                // Constructing the command applies it at once; callers add it to a CommandSet only
                // to record it.
                Execute();
            }

            public override void Execute() {
                _data.DataClass = _after;
            }

            public override void UnExecute() {
                _data.DataClass = _before;
            }
        }
        #endregion

        #region " 配置判定 "

        /// <summary>
        /// 表示中の階の壁の通り（外周線の辺と間仕切り）
        /// </summary>
        private List<Segment2D> WallLines() {
            List<Segment2D> lines = new List<Segment2D>();
            foreach (Outline outline in GetVisibleData<Outline>(ShownStory)) {
                // Zero-length outline edges are skipped; they could never cover any length.
                lines.AddRange(outline.Polygon2D.GetSegments().Where(s => s.Length > 0));
            }
            foreach (InternalWall wall in GetVisibleData<InternalWall>(ShownStory)) {
                // Internal walls of zero width are left out.
                if (wall.Width > 0) lines.Add(wall.Segment2D);
            }
            return lines;
        }

        private bool IsOnWallLine(Point2D p) {
            // A point counts as on a wall line within a tolerance of 1.
            return WallLines().Any(line => line.Intersects(p, 1));
        }

        /// <summary>
        /// 線分の全長が、同一直線上の壁の通りで覆われているか
        /// </summary>
        private bool IsOnWallLine(SegmentData data) {
            Segment2D seg = data.Segment2D;
            double length = seg.Length;
            // Unit direction of the segment, used to measure positions along it.
            Point2D dir = (seg.EndPoint - seg.StartPoint) / length;

            List<double[]> ranges = new List<double[]>();
            foreach (Segment2D line in WallLines()) {
                // Only wall lines colinear with the segment within 1 can cover it.
                if (!line.isColinear(seg, 1)) continue;
                // Projecting both ends of the wall line onto the segment gives its range as
                // distances from the segment start.
                double t1 = Point2D.innerProduct(line.StartPoint - seg.StartPoint, dir);
                double t2 = Point2D.innerProduct(line.EndPoint - seg.StartPoint, dir);
                ranges.Add(new[] { Math.Min(t1, t2), Math.Max(t1, t2) });
            }
            // Sorting by range start lets one sweep measure the covered run from the start.
            ranges.Sort((a, b) => a[0].CompareTo(b[0]));

            double covered = 0;
            foreach (double[] range in ranges) {
                // A gap over 1 stops the sweep. For a segment of length 3640 with ranges [0, 1820]
                // and [1820.5, 3640], covered reaches 3640. If the second range starts at 1830,
                // the sweep stops at 1820 and the check fails.
                if (range[0] > covered + 1) break;
                covered = Math.Max(covered, range[1]);
            }
            // The same tolerance of 1 applies at the far end.
            return covered >= length - 1;
        }

        /// <summary>
        /// 表示中の階の other と重なる [T] データ（自身を除く）があるか
        /// </summary>
        private static bool HasLaped<T>(SegmentData data, Func<T, bool> filter) where T : SegmentData {
            // True when another item on the shown story passes the filter and overlaps the given
            // data.
            return GetVisibleData<T>(ShownStory).Any(o => !ReferenceEquals(o, data) && filter(o) && o.Laped(data));
        }

        /// <summary>
        /// 線状データ共通：長さがあり、全長が壁の通り（外周線・間仕切り）の上にあること
        /// </summary>
        public bool IsSegmentDataPlaceable(SegmentData data) {
            // Width acts as the segment length here: zero-length data is refused before the
            // coverage test.
            return data.Width > 0 && IsOnWallLine(data);
        }

        public bool IsBoardWallPlaceable(Point2D p) {
            // A board wall's click point must lie on a wall line.
            return IsOnWallLine(p);
        }

        /// <summary>
        /// 面材はログ壁と重ねられない
        /// </summary>
        public bool IsBoardWallPlaceable(ExternalWall wall) {
            // Board walls may overlap other board or mud walls, only not log walls.
            return !HasLaped<ExternalWall>(wall, o => o.IsLogWall);
        }

        public bool IsMudWallPlaceable(Point2D p) {
            // A mud wall's click point must lie on a wall line.
            return IsOnWallLine(p);
        }

        /// <summary>
        /// 土壁は土壁・ログ壁と重ねられない
        /// </summary>
        public bool IsMudWallPlaceable(ExternalWall wall) {
            // Mud walls may overlap board walls, but not other mud walls or log walls.
            return !HasLaped<ExternalWall>(wall, o => o.IsMudWall || o.IsLogWall);
        }

        /// <summary>
        /// ログ壁は他の壁と重ねられない
        /// </summary>
        public bool IsLogWallPlaceable(ExternalWall wall) {
            // Log walls may not overlap any external wall.
            return !HasLaped<ExternalWall>(wall, o => true);
        }

        public bool IsBracePlaceable(Point2D p) {
            // A brace's click point must lie on a wall line.
            return IsOnWallLine(p);
        }

        /// <summary>
        /// 筋かい（アイワン以外）は筋かいと重ねられない（両方向はたすき掛けで入力する）
        /// </summary>
        public bool IsBracePlaceable(Brace brace) {
            // Aiwan braces may always overlap; FreeLayer gives each one its own layer when it is
            // created.
            if (brace.IsAiwan) return true;
            // A normal brace is only blocked by another normal brace, never by an Aiwan.
            return !HasLaped<Brace>(brace, o => !o.IsAiwan);
        }

        public bool IsWindowPlaceable(Point2D p) {
            // A window's click point must lie on a wall line.
            return IsOnWallLine(p);
        }

        /// <summary>
        /// 窓・ドアは窓・ドアと重ねられない
        /// </summary>
        public bool IsWindowPlaceable(Window window) {
            // Any overlapping window or door blocks placement.
            return !HasLaped<Window>(window, o => true);
        }

        /// <summary>
        /// 柱は同じ位置に重ねられない
        /// </summary>
        public bool IsPillarPlaceable(Point2D p) {
            // Same position means within 1 on both x and y, a 2 by 2 square around the point.
            return !GetVisibleData<Pillar>(ShownStory).Any(o => Math.Abs(o.Point.x - p.x) < 1 && Math.Abs(o.Point.y - p.y) < 1);
        }

        /// <summary>
        /// 部屋は用途を選んでから、外周線の内側（辺上を含む）に入力する
        /// </summary>
        public bool IsRoomPlaceable(Point2D p, RoomType type) {
            // A room type must be chosen before any room can be placed.
            if (type == RoomType.Null) return false;
            // Any outline on the shown story will do; a point on its edge counts as inside.
            return GetVisibleData<Outline>(ShownStory).Any(o => o.Polygon2D.Intersects(p) == IncludeProperty.IncludingOrBoundary);
        }

        /// <summary>
        /// 同じ階の同じ向き・同じ位置の通りは入力できない
        /// </summary>
        public bool IsStreetPlaceable(StreetData street, int story) {
            foreach (StreetData other in GetVisibleData<StreetData>(story)) {
                // Streets with different slopes never conflict.
                if (other.SlopeType != street.SlopeType) continue;
                if (street.SlopeType == SlopeTypes.Diagonal) {
                    // Diagonal streets have no single position, so they clash when colinear within
                    // 1.
                    if (other.Segment2D.isColinear(street.Segment2D, 1)) return false;
                }
                else if (Math.Abs(other.Position - street.Position) < 1) {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region " レイヤ "

        /// <summary>
        /// 同じ階で重なる外壁・アイワンが使っていない最小のレイヤ（1から）
        /// </summary>
        private int FreeLayer(BearingWall data) {
            List<BearingWall> others = new List<BearingWall>();
            others.AddRange(Document.Instance.GetDataOnStory<ExternalWall>(data.Story));
            others.AddRange(Document.Instance.GetDataOnStory<Brace>(data.Story).Where(b => b.IsAiwan));
            // Only overlapping items other than the data itself count, so a far wall on layer 1
            // does not block layer 1.
            List<int> used = others.Where(o => !ReferenceEquals(o, data) && o.Laped(data)).Select(o => o.Layer).ToList();
            int layer = 1;
            while (used.Contains(layer)) layer++;
            return layer;
        }

        /// <summary>
        /// [story]階のアイワンのレイヤを振り直す（レイヤは保存されない）
        /// </summary>
        public void ResetAiwanLayer(int story) {
            List<Brace> aiwans = Document.Instance.GetDataOnStory<Brace>(story).Where(b => b.IsAiwan).ToList();
            // All layers are zeroed first, so stale values do not block the new assignment.
            aiwans.ForEach(b => b.Layer = 0);
            // Layers are given in list order, and each call sees the ones already given: three
            // overlapping Aiwans get 1, 2 and 3.
            aiwans.ForEach(b => b.Layer = FreeLayer(b));
        }

        /// <summary>
        /// [story]階の面材のレイヤを振り直す（分割した面材の後など）
        /// </summary>
        public void ResetExternalWallLayer(int story) {
            List<ExternalWall> walls = Document.Instance.GetDataOnStory<ExternalWall>(story);
            // Zeroing first keeps old layers out of the new calculation.
            walls.ForEach(w => w.Layer = 0);
            // Each wall takes the layer the document derives from its story and end points.
            walls.ForEach(w => w.Layer = Document.Instance.GetExternalWallLayer(story, w.StartPoint, w.EndPoint));
        }
        #endregion

        #region " 階ごとの描画（平面図） "

        /// <summary>
        /// [dataClass]データモードの[story]階の平面図を描く
        /// </summary>
        public void Draw(Graphics g, double scale, int ox, int oy, DocumentData.DataClasses dataClass, int story) {
            // The non-interactive path draws no selection highlight and no transparency.
            DrawStory(g, scale, ox, oy, dataClass, story, false);
        }

        /// <summary>
        /// interactive のとき、選択中のデータをハイライトし、補強モードの既存データを半透明にする
        /// </summary>
        private void DrawStory(Graphics g, double scale, int ox, int oy, DocumentData.DataClasses dataClass, int story, bool interactive) {
            List<DocumentData> datas = GetVisibleData<DocumentData>(story, dataClass);
            foreach (DocumentData data in datas) {
                // Set on every call, so a non-interactive draw also clears the transparency an
                // interactive one set.
                data.Transparent = interactive && dataClass == DocumentData.DataClasses.Reinforce && data.DataClass == DocumentData.DataClasses.Existing;
                // The highlight goes under the data, which is drawn just after it.
                if (interactive && data.Selected) {
                    data.DrawHighlight(g, scale, ox, oy);
                }
                data.Draw(g, scale, ox, oy);
            }
            // Markers are drawn in a second pass so they sit on top of all data; hidden data gets
            // no marker.
            foreach (DocumentData data in datas) {
                if (data.Visible) data.DrawMarker(g, scale, ox, oy);
            }
        }

        /// <summary>
        /// [dataClass]データモードの[story]階の通りを、記号の丸（半径 fontSize ピクセル）付きで描く。
        /// 横の通りの記号は建物の左に、縦の通りの記号は建物の下に、斜めの通りの記号は終点の先に置く。
        /// </summary>
        public void DrawStreet(Graphics g, double scale, int ox, int oy, DocumentData.DataClasses dataClass, int story, int fontSize, float gridFontSize) {
            Rectangle2D bounds = Document.Instance.Bounds;
            // Without building bounds there is no edge to place the labels against.
            if (bounds == null) return;
            // Screen x of the building's left edge.
            float left = (float)(scale * bounds.left() + ox);
            // Screen y of the building's bottom, with y flipped as elsewhere.
            float bottom = (float)(-scale * bounds.bottom() + oy);

            using (Font font = new Font(SystemFonts.DefaultFont.FontFamily, gridFontSize, FontStyle.Bold))
            using (Pen pen = new Pen(AccentColor))
            using (Brush brush = new SolidBrush(AccentColor))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }) {
                foreach (StreetData street in GetVisibleData<StreetData>(story, dataClass)) {
                    street.Draw(g, scale, ox, oy);

                    PointF p0 = street.Point(0).pointF(scale, ox, oy);
                    PointF p1 = street.Point(1).pointF(scale, ox, oy);
                    PointF center;
                    if (street.SlopeType == SlopeTypes.Horizontal) {
                        // Horizontal street labels sit two radii left of the building, level with
                        // the street.
                        center = new PointF(left - 2 * fontSize, p0.Y);
                    }
                    else if (street.SlopeType == SlopeTypes.Vertical) {
                        // Vertical street labels sit two radii below the building, in line with
                        // the street.
                        center = new PointF(p0.X, bottom + 2 * fontSize);
                    }
                    else {
                        float dx = p1.X - p0.X, dy = p1.Y - p0.Y;
                        float l = (float)Math.Sqrt(dx * dx + dy * dy);
                        // Diagonal labels go two radii past the end point along the street. With
                        // dx = 30, dy = 40 (l = 50) and fontSize 10, the center is offset by (12,
                        // 16).
                        center = new PointF(p1.X + 2 * fontSize * dx / l, p1.Y + 2 * fontSize * dy / l);
                    }
                    // A circle of radius fontSize around the center.
                    RectangleF circle = new RectangleF(center.X - fontSize, center.Y - fontSize, 2 * fontSize, 2 * fontSize);
                    // The white fill hides the lines under the label.
                    g.FillEllipse(Brushes.White, circle);
                    g.DrawEllipse(pen, circle);
                    g.DrawString(street.Name, font, brush, circle, sf);
                }
            }
        }
        #endregion

        #region " 診断 "

        /// <summary>
        /// [dataClass]データモードの診断を行い、アドバイス用の値を更新する。データが整理（削除）されたら true
        /// </summary>
        public bool Check(DocumentData.DataClasses dataClass) {
            // Reinforce mode uses ReinforceChecker; every other class uses ExistingChecker.
            DocumentChecker checker = dataClass == DocumentData.DataClasses.Reinforce ? ReinforceChecker : ExistingChecker;
            bool isChanged = checker.Check();
            // The advice flags always follow the checker that just ran.
            SetAdvice(checker);
            return isChanged;
        }

        /// <summary>
        /// 階・方向ごとの評点不足（評点 1.0 未満）、偏心（偏心率 0.3 超）、不足耐力を取り出す
        /// </summary>
        private void SetAdvice(DocumentChecker checker) {
            // Three stories are always filled; missing ones are cleared below.
            for (int story = 0; story < 3; story++) {
                Point2D score, wanting, re;
                // CheckMode chooses which result set the advice reads; any mode other than Precise
                // or Law uses the standard results.
                switch (CheckMode) {
                    case CheckModes.Precise:
                        score = checker.Scores_precise[story]; wanting = checker.WantingQu_precise[story]; re = checker.Re_precise[story];
                        break;
                    case CheckModes.Law:
                        score = checker.Scores_law[story]; wanting = checker.WantingQu_law[story]; re = checker.Re_law[story];
                        break;
                    default:
                        score = checker.Scores_standard[story]; wanting = checker.WantingQu[story]; re = checker.Re_standard[story];
                        break;
                }
                for (int dir = X; dir <= Y; dir++) {
                    // Stories past StoryCount are cleared, so advice from an earlier, taller model
                    // does not linger.
                    bool exists = story < Document.Instance.StoryCount;
                    // A score of (0.8, 1.2) marks only X as low. A null score marks neither
                    // direction.
                    _isLowStrength[story, dir] = exists && score != null && score[dir] < 1.0;
                    _isBadBalance[story, dir] = exists && re != null && re[dir] > 0.3;
                    // Negative shortages are clamped to 0.
                    _wantingCount[story, dir] = exists && wanting != null ? (float)Math.Max(0, wanting[dir]) : 0;
                }
            }
        }

        /// <summary>
        /// X（Y）方向のアドバイス表示：評点が不足する階では、その方向に効く耐力壁を置ける壁の通りを示す
        /// </summary>
        private void DrawAdvice(Graphics g, double scale, int ox, int oy) {
            // X wins when both flags are set; -1 means no advice is shown.
            int dir = _showXAdvice ? X : _showYAdvice ? Y : -1;
            // Advice appears only when the shown story is weak or unbalanced in that direction.
            if (dir < 0 || !(_isLowStrength[ShownStory, dir] || _isBadBalance[ShownStory, dir])) return;

            // A translucent pen 200 world units wide, at least 1 pixel: at scale 0.02 that is 4
            // pixels.
            using (Pen pen = new Pen(Color.FromArgb(120, AccentColor), Math.Max(1, (float)(200 * scale)))) {
                foreach (Segment2D line in WallLines()) {
                    Point2D d = line.EndPoint - line.StartPoint;
                    // A line helps X when it runs at least as much in x as in y. A 45° line counts
                    // for both directions.
                    bool effective = dir == X ? Math.Abs(d.x) >= Math.Abs(d.y) : Math.Abs(d.y) >= Math.Abs(d.x);
                    if (effective) {
                        g.DrawLine(pen, line.StartPoint.pointF(scale, ox, oy), line.EndPoint.pointF(scale, ox, oy));
                    }
                }
            }
        }

        /// <summary>
        /// N値が負の柱の接合部を基準法（告示1460号）適合とする：
        /// 未設定または必要接合部より弱い接合部（通し柱を除く）を、N値から求めた必要接合部にする（取り消しなし）
        /// </summary>
        public void CheckLegalByNValue(DocumentData.DataClasses dataClass) {
            // Check runs first for the given data class; the loop then reads each pillar's NValue
            // and RequiredJoint.
            Check(dataClass);
            for (int story = 0; story < Document.Instance.StoryCount; story++) {
                foreach (Pillar pillar in GetVisibleData<Pillar>(story, dataClass)) {
                    PillarJoint required = pillar.RequiredJoint;
                    // Pillars with a non-negative N value, or with no required joint, are left
                    // alone.
                    if (pillar.NValue >= 0 || required == null) continue;
                    // A missing joint is always set. A through-column joint is never replaced; any
                    // other joint is replaced only if its N is below the required one.
                    if (pillar.TopJoint == null || (!pillar.TopJoint.IsThroughColumn && pillar.TopJoint.GetN() < required.GetN())) {
                        // Assigned directly, with no CommandSet, so the change does not enter the
                        // undo history.
                        pillar.TopJoint = required;
                    }
                    if (pillar.BottomJoint == null || (!pillar.BottomJoint.IsThroughColumn && pillar.BottomJoint.GetN() < required.GetN())) {
                        pillar.BottomJoint = required;
                    }
                }
            }
        }

        /// <summary>
        /// 端部に柱のない耐力壁・窓の一覧（階・種類・座標）
        /// </summary>
        public List<string> CheckPillarLessItem() {
            // One line per pillar-less item, walls first, then windows.
            return PillarLessData(ActiveChecker).Select(PillarLessItem).ToList();
        }

        /// <summary>
        /// 診断で見つかった、端部に柱のない耐力壁、続いて窓（診断前は空）
        /// </summary>
        private static IEnumerable<SegmentData> PillarLessData(DocumentChecker checker) {
            // Per-story lists that are null are skipped.
            IEnumerable<SegmentData> walls = checker.WallsPillarLess.Where(l => l != null).SelectMany(l => l);
            IEnumerable<SegmentData> windows = checker.WindowsPillarLess.Where(l => l != null).SelectMany(l => l);
            return walls.Concat(windows);
        }

        private static string PillarLessItem(SegmentData data) {
            // Stories are shown 1-based: Story 0 gives "1階".
            return string.Format("{0}階 {1} ({2},{3})-({4},{5})", data.Story + 1, data.Name,
                data.StartPoint.x, data.StartPoint.y, data.EndPoint.x, data.EndPoint.y);
        }

        /// <summary>
        /// 補強設計で追加・変更された要素をクリアする（既存データは変えない）
        /// </summary>
        public void ClearReinforceItem() {
            CommandSet cs = new CommandSet();
            List<DocumentData> removed = new List<DocumentData>();
            // The same -1 story argument is used by ReinforceCost.
            foreach (DocumentData data in Document.Instance.GetDataOnStory(-1)) {
                // Added reinforce data is deleted outright.
                if (data.DataClass == DocumentData.DataClasses.Reinforce) {
                    Document.Instance.Remove(data, cs);
                    removed.Add(data);
                }
                else if (data.DataClass == DocumentData.DataClasses.Removed || data.DataClass == DocumentData.DataClasses.Modified) {
                    cs.AddCommands(new DataClassCommand(data, DocumentData.DataClasses.Existing));
                }
            }
            cs.Name = "補強設計のクリア";
            // The set is recorded even when the loop found nothing to clear.
            AddCommandSet(cs);
            ReinforceDataCleared?.Invoke(this, new GlyphEventArgs(null, removed, null, null, GlyphEventArgs.GlyphEventTypes.Removed));
        }

        /// <summary>
        /// 補強データ（耐力壁）の概算費用：単価 × 長さ[m]
        /// </summary>
        public double ReinforceCost {
            get {
                double cost = 0;
                foreach (BearingWall wall in Document.Instance.GetDataOnStory<BearingWall>(-1)) {
                    if (wall.DataClass == DocumentData.DataClasses.Reinforce) {
                        // Width is divided by 1000: a 910-wide wall at unit price 20000 adds
                        // 18200.
                        cost += wall.UnitPrice * wall.Width / 1000.0;
                    }
                }
                return cost;
            }
        }
        #endregion
    }
}
