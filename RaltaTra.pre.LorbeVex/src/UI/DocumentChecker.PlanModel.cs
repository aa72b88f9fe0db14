/*
 * Builds, story by story, the tables the check uses: balconies sorted against the outlines, floor
 * and quarter-edge areas, outline edges by compass side, wall lines with their walls, openings and
 * pillars, the virtual wall pieces cut from those lines, and pillar N values. Most tables are
 * jagged arrays indexed [axis][story][line]. The line lists from MakeWalls set the order, and
 * MakeWindows, MakePillarsAndStreets and SetVirtualWall must build their lists in that same order.
 * So MakeWalls runs before those three, MakeCantiBalcony before SetArea and SetEdgeArea,
 * MakeOutlineSegments and SetVirtualWall before SetOutlineSegments, and SetTopPillar before
 * CheckPillarsNValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 診断の準備：床・バルコニー・面積・4分割・通り・壁・開口・柱・見なし壁
    /// </summary>
    public partial class DocumentChecker
    {
        #region 通り
        /// <summary>
        /// 通りの代表部材 [軸][階][通り]。_Walls, _Windows, _Pillars, _VirtualWalls の通りの並びと一致する。
        /// </summary>
        private List<SegmentData>[][] _lines = { new List<SegmentData>[3], new List<SegmentData>[3], new List<SegmentData>[3] };

        /// <summary>
        /// Horizontal segments go to the X table and vertical ones to the Y table. Every other
        /// slope goes to the Diagonal table, so one index picks the matching list in every parallel
        /// table.
        /// </summary>
        private static int AxisOf(SegmentData seg)
        {
            switch (seg.SlopeType())
            {
                case Cad.SlopeTypes.Horizontal: return X;
                case Cad.SlopeTypes.Vertical: return Y;
                default: return Diagonal;
            }
        }

        /// <summary>
        /// 通り上の位置：Y通り(縦)はy、それ以外はx
        /// </summary>
        private static double LineParam(int axis, PointF2D p)
        {
            // For X lines and diagonal lines the position is x. Example: a vertical wall from
            // (500,0) to (500,2730) gives positions 0 and 2730.
            return axis == Y ? p.y : p.x;
        }

        /// <summary>
        /// Gives the lower end whichever way the segment was drawn. A wall from (3640,0) to (0,0)
        /// gives 0 here and 3640 from LineParamMax.
        /// </summary>
        private static double LineParamMin(int axis, SegmentData seg)
        {
            return Math.Min(LineParam(axis, seg.StartPoint), LineParam(axis, seg.EndPoint));
        }

        private static double LineParamMax(int axis, SegmentData seg)
        {
            return Math.Max(LineParam(axis, seg.StartPoint), LineParam(axis, seg.EndPoint));
        }

        /// <summary>
        /// Turns a position from LineParam back into a point on the given line. For X and Y lines,
        /// the fixed coordinate is the line's Position. For a diagonal, y is interpolated along the
        /// line through the representative's start and end. Example: representative
        /// (0,0)-(1000,500) and t=400 give (400,200).
        /// </summary>
        private static PointF2D PointOnLine(int axis, SegmentData line, double t)
        {
            switch (axis)
            {
                case X: return new PointF2D((float)t, line.Position());
                case Y: return new PointF2D(line.Position(), (float)t);
                default:
                    PointF2D s = line.StartPoint, e = line.EndPoint;
                    return new PointF2D((float)t, (float)(s.y + (t - s.x) * (e.y - s.y) / (e.x - s.x)));
            }
        }

        /// <summary>
        /// A diagonal segment joins a line only if both of its ends are colinear with the
        /// representative. X and Y segments compare Position with exact float equality, so a 0.5
        /// offset starts a separate line.
        /// </summary>
        private static bool SameLine(int axis, SegmentData line, SegmentData seg)
        {
            if (axis == Diagonal) { return line.isColinear(seg.StartPoint) && line.isColinear(seg.EndPoint); }
            return line.Position() == seg.Position();
        }

        /// <summary>
        /// Only the coordinate across the line is tested, so a pillar anywhere along the unbounded
        /// line counts, even beyond the ends of its walls.
        /// </summary>
        private static bool OnLine(int axis, SegmentData line, PointF2D p)
        {
            switch (axis)
            {
                case X: return p.y == line.Position();
                case Y: return p.x == line.Position();
                default: return line.isColinear(p);
            }
        }

        private int LineIndex(int axis, int story, SegmentData seg)
        {
            // Returns -1 when no line matches. MakeWalls first adds a line for every visible wall
            // and window, so later lookups for those members find an index.
            return _lines[axis][story].FindIndex(l => SameLine(axis, l, seg));
        }

        /// <summary>
        /// 現在の診断モードの見なし壁 [軸][階][通り]
        /// </summary>
        public List<List<VirtualWall>>[][] CurrentVirtualWalls
        {
            get
            {
                // Picks the list set for the current check mode. Any null [axis][story] slot in
                // the chosen array is replaced with an empty list, so callers can index every slot
                // without a null check.
                List<List<VirtualWall>>[][] walls = DocumentManager.CheckMode == CheckModes.Precise ? _VirtualWalls_precise : _VirtualWalls_standard;
                for (int i = 0; i <= 2; i++)
                {
                    for (int s = 0; s < 3; s++)
                    {
                        if (walls[i][s] == null) { walls[i][s] = new List<List<VirtualWall>>(); }
                    }
                }
                return walls;
            }
        }
        #endregion

        #region バルコニー
        /// <summary>
        /// 片持ちバルコニー：2階以上の縁側(バルコニー)で、下階の外周線の外にあるもの
        /// </summary>
        private void MakeCantiBalcony()
        {
            // A negative contain result is taken as outside, as the roof and inner tests also use
            // it. Only the room centroid is tested, so a room that straddles the lower outline is
            // judged by its centre alone.
            MakeBalcony(_cantiBalcony, (room, lower, outline) => lower != null && lower.Polygon2D.contain(room.Centroid) < 0);
        }

        /// <summary>
        /// ルーフバルコニー：下階の外周線の内、当該階の外周線の外にあるもの
        /// </summary>
        private void MakeRoofBalcony(StreamWriter sw)
        {
            // The lower outline must contain the centroid (zero or more). The centroid must also
            // lie outside this story's outline, or the story must have no outline.
            MakeBalcony(_roofBalcony, (room, lower, outline) => lower != null && lower.Polygon2D.contain(room.Centroid) >= 0
                && (outline == null || outline.Polygon2D.contain(room.Centroid) < 0));
        }

        /// <summary>
        /// インナーバルコニー：当該階の外周線の内にあるもの
        /// </summary>
        private void MakeInnerBalcony(StreamWriter sw)
        {
            // The lower outline is not used here. Because MakeBalcony skips story 0, ground-story
            // verandas are never collected as inner balconies.
            MakeBalcony(_innerBalcony, (room, lower, outline) => outline != null && outline.Polygon2D.contain(room.Centroid) >= 0);
        }

        /// <summary>
        /// Every slot is reset to a new list, including story 0 and stories past StoryCount, which
        /// stay empty. Only Veranda rooms that pass isTarget become Floors, made from the room's
        /// points and name.
        /// </summary>
        private void MakeBalcony(List<Floor>[] balconies, Func<Room, Outline, Outline, bool> isTarget)
        {
            for (int s = 0; s < balconies.Length; s++)
            {
                balconies[s] = new List<Floor>();
                if (s == 0 || s >= Document.Instance.StoryCount) { continue; }
                Outline lower = Document.Instance.GetOutlineOnStory(s - 1);
                Outline outline = Document.Instance.GetOutlineOnStory(s);
                foreach (Room room in DocumentManager.GetVisibleData<Room>(s, _dataClass))
                {
                    if (room.Type != RoomType.Veranda || !isTarget(room, lower, outline)) { continue; }
                    Floor floor = new Floor(room.Points);
                    floor.Name = room.RoomName;
                    balconies[s].Add(floor);
                }
            }
        }
        #endregion

        #region 面積
        /// <summary>
        /// 多角形を半平面で切り取った面積(m2)。side：North=y≧level、South=y≦level、East=x≧level、West=x≦level
        /// </summary>
        public static double ClipArea(Polygon2D polygon, int side, double level)
        {
            // Any side other than North, South or East is cut as West.
            Polygon2D part = side == North ? polygon.horizontalCut(level, "above")
                : side == South ? polygon.horizontalCut(level, "below")
                : side == East ? polygon.verticalCut(level, "right")
                : polygon.verticalCut(level, "left");
            // A null cut (no part on that side) counts as 0. Dividing by 1,000,000 turns mm² into
            // m²: a 7280×9100 part gives 66.248.
            return part == null ? 0 : part.area() / 1000000;
        }

        private static double FloorsArea(List<Floor> floors)
        {
            // A null list (a story never filled) gives 0 rather than failing.
            return floors == null ? 0 : floors.Sum(f => (double)f.Area);
        }

        /// <summary>
        /// 床面積・下屋・吹抜け・片持ちバルコニー・小屋裏物置、必要耐力算定用の床面積
        /// </summary>
        private void SetArea()
        {
            // All seven arrays are zeroed for all three slots before stories past StoryCount are
            // skipped, so no value is left over from an earlier run.
            for (int s = 0; s < 3; s++)
            {
                Area[s] = RoofArea[s] = VoidArea[s] = CantiBalconyArea[s] = CantiBalconyAreaNet[s] = AtticStoreRoomArea[s] = AreaForQr[s] = 0;
                if (s >= Document.Instance.StoryCount) { continue; }
                Outline outline = Document.Instance.GetOutlineOnStory(s);
                Area[s] = outline == null ? 0 : outline.Area;
                // The lower-roof area of story s comes from _roofs of the story above. The top
                // story has nothing above it, so its value is 0.
                RoofArea[s] = s < Document.Instance.StoryCount - 1 ? FloorsArea(_roofs[s + 1]) : 0;
                VoidArea[s] = DocumentManager.GetVisibleData<Room>(s, _dataClass).Where(r => r.Type == RoomType.Void).Sum(r => (double)r.Area);
                CantiBalconyArea[s] = FloorsArea(_cantiBalcony[s]);
                // Example: a 5 m² cantilever balcony adds 2 m².
                CantiBalconyAreaNet[s] = 0.4 * CantiBalconyArea[s];
                // Example: Area 50, ratio 0.2 and height 1.4 give 50×0.2×1.4/2.1 = 6.667. With the
                // 2 m² balcony above, AreaForQr becomes 58.667.
                AtticStoreRoomArea[s] = Area[s] * DocumentManager.AtticStoreRoomRatio[s] * DocumentManager.AtticStoreRoomHeight[s] / 2.1;
                AreaForQr[s] = Area[s] + AtticStoreRoomArea[s] + CantiBalconyAreaNet[s];
            }
        }

        /// <summary>
        /// 4分割法：外周線の外接矩形の1/4の線、側端部分の面積と領域の階数
        /// </summary>
        private void SetEdgeArea()
        {
            int storyCount = Document.Instance.StoryCount;
            for (int s = 0; s < storyCount; s++)
            {
                Outline outline = Document.Instance.GetOutlineOnStory(s);
                if (outline == null) { continue; }
                Rectangle2D b = outline.Bounds();
                // top() and bottom() are not assumed to be in any order, so the height uses Abs,
                // and the next line finds the real minimum and maximum.
                double w = b.right() - b.left(), h = Math.Abs(b.top() - b.bottom());
                double minY = Math.Min(b.top(), b.bottom()), maxY = Math.Max(b.top(), b.bottom());
                // Each edge line sits a quarter of the bounding box in from its side. Example:
                // bounds x 0–10920 and y 0–7280 give North 5460, South 1820, East 8190 and West
                // 2730.
                _edgeLine[North, s] = maxY - h / 4;
                _edgeLine[South, s] = minY + h / 4;
                _edgeLine[East, s] = b.right() - w / 4;
                _edgeLine[West, s] = b.left() + w / 4;
                // The shorter side of the bounds in metres: 7.28 for the example above. The manual
                // value replaces it unless automatic mode is set.
                ShortSideLength_auto[s] = Math.Min(w, h) / 1000;
                _shortSideLength[s] = DocumentManager.FindShortSideLengthByAutomatic ? ShortSideLength_auto[s] : DocumentManager.ShortSideLength[s];
                for (int e = 0; e < 4; e++)
                {
                    // Only index 0 of the last dimension is written here.
                    edgeArea[e, s, 0] = ClipArea(outline.Polygon2D, e, _edgeLine[e, s]);
                    // Lower roofs come from the story above, clipped by this story's edge line.
                    // The top story, or a null roof list, gives 0.
                    edgeRoofArea[e, s, 0] = s == storyCount - 1 || _roofs[s + 1] == null ? 0 : _roofs[s + 1].Sum(f => ClipArea(f.Polygon2D, e, _edgeLine[e, s]));
                    // _cantiBalcony[s] must already be filled by MakeCantiBalcony, because Sum is
                    // called on it with no null check.
                    edgeBalconyArea[e, s, 0] = _cantiBalcony[s].Sum(f => ClipArea(f.Polygon2D, e, _edgeLine[e, s]));
                    edgeAtticArea[e, s, 0] = edgeArea[e, s, 0] * DocumentManager.AtticStoreRoomRatio[s] * DocumentManager.AtticStoreRoomHeight[s] / 2.1;
                    // Uses the same formula as AreaForQr in SetArea, applied to the edge part
                    // only.
                    edgeAreaForQr[e, s] = edgeArea[e, s, 0] + edgeAtticArea[e, s, 0] + 0.4 * edgeBalconyArea[e, s, 0];
                    // 領域の階数：側端部分に上階の床があれば、その階までを数える
                    edgeStories[e, s] = s + 1;
                    // Counts upward while each next story's outline has area past this story's
                    // edge line. It stops at the first story that has none, so a third floor over
                    // an empty second floor is not counted. Example: in a two-story plan whose
                    // upper floor reaches the north quarter, edgeStories[North,0] becomes 2.
                    for (int u = s + 1; u < storyCount; u++)
                    {
                        Outline upper = Document.Instance.GetOutlineOnStory(u);
                        if (upper == null || ClipArea(upper.Polygon2D, e, _edgeLine[e, s]) <= 0) { break; }
                        edgeStories[e, s] = u + 1;
                    }
                }
            }
        }
        #endregion

        #region 外周線
        /// <summary>
        /// 外周線の辺を北・南・東・西([0]～[3])と全辺([4])に分ける
        /// </summary>
        private void MakeOutlineSegments()
        {
            // All three story slots get new lists and zero lengths. Index 4 collects every edge,
            // whatever its side.
            for (int s = 0; s < 3; s++)
            {
                for (int k = 0; k <= 4; k++) { OutlineSegments[k, s] = new List<SegmentF2D>(); }
                for (int k = 0; k < 4; k++) { OutlineLength[k, s] = 0; }
                Outline outline = s < Document.Instance.StoryCount ? Document.Instance.GetOutlineOnStory(s) : null;
                if (outline == null) { continue; }
                IList<PointF2D> ps = outline.Points;
                // Shoelace sum: positive for counterclockwise points with y upward, negative for
                // clockwise. Its sign is used below to flip the edge normal so it points outward
                // either way.
                double signedArea = 0;
                for (int i = 0; i < ps.Count; i++)
                {
                    signedArea += ps[i].x * ps[(i + 1) % ps.Count].y - ps[(i + 1) % ps.Count].x * ps[i].y;
                }
                for (int i = 0; i < ps.Count; i++)
                {
                    PointF2D a = ps[i], b = ps[(i + 1) % ps.Count];
                    SegmentF2D seg = new SegmentF2D(new PointF2D(a), new PointF2D(b));
                    OutlineSegments[4, s].Add(seg);
                    // 外向き法線(反時計回りなら(dy,-dx))の向きで辺の側を決める
                    double nx = (b.y - a.y) * Math.Sign(signedArea), ny = -(b.x - a.x) * Math.Sign(signedArea);
                    // The larger normal component picks the side, and a 45° edge goes to North or
                    // South. Example: counterclockwise bottom edge (0,0)→(1000,0) gives nx 0 and
                    // ny −1000, so South. A zero-area outline gives a zero normal, which falls to
                    // South.
                    int side = Math.Abs(ny) >= Math.Abs(nx) ? (ny > 0 ? North : South) : (nx > 0 ? East : West);
                    OutlineSegments[side, s].Add(seg);
                    // Side lengths are kept in metres for the Kn ratio below.
                    OutlineLength[side, s] += seg.Length / 1000;
                }
            }
        }

        /// <summary>
        /// 外周線上の見なし壁と無開口壁率Kn（方法1-2）
        /// </summary>
        private void SetOutlineSegments()
        {
            // North and South use the X-axis pieces and East and West the Y-axis pieces, always
            // from the standard list. A piece counts only if one edge of that side holds both of
            // its ends.
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                for (int side = 0; side < 4; side++)
                {
                    int axis = side <= South ? X : Y;
                    VirtualWallOnOutline[side, s] = new List<List<VirtualWall>>();
                    double solid = 0, tarekabe = 0;
                    foreach (List<VirtualWall> walls in _VirtualWalls_standard[axis][s])
                    {
                        List<VirtualWall> onOutline = walls.Where(w => OutlineSegments[side, s].Any(o => o.Intersects(w.StartPoint) && o.Intersects(w.EndPoint))).ToList();
                        if (onOutline.Count == 0) { continue; }
                        VirtualWallOnOutline[side, s].Add(onOutline);
                        // Solid length counts only solid walls with a positive Fw_standard, in
                        // metres.
                        solid += onOutline.Where(w => w.IsSolidWall && w.Fw_standard() > 0).Sum(w => w.Width) / 1000;
                        tarekabe += onOutline.Where(w => w.IsTarekabe).Sum(w => w.Width) / 1000;
                    }
                    TarekabeLength[side, s] = tarekabe;
                    // Example: 3.64 m solid on a 9.1 m side gives Kn 0.4. A side with no outline
                    // length gives 0.
                    KnList[side, s] = OutlineLength[side, s] > 0 ? solid / OutlineLength[side, s] : 0;
                }
                for (int d = X; d <= Y; d++)
                {
                    int e1 = d == X ? North : East, e2 = d == X ? South : West;
                    // Each direction keeps the weaker side. On a tie, North (for X) or East (for
                    // Y) is the side recorded.
                    KnDirection[d, s] = KnList[e1, s] <= KnList[e2, s] ? e1 : e2;
                    Kn[d, s] = Math.Min(KnList[e1, s], KnList[e2, s]);
                    // Example: Kn 0.4 gives 0.25 − 0.08 = 0.17. Kn 0 gives 0.25.
                    Alpha_w[d, s] = 0.25 - 0.2 * Kn[d, s];
                }
            }
        }
        #endregion

        #region 壁・開口・柱・通り
        /// <summary>
        /// 耐力壁と開口から通りを作り、耐力壁を通りごとに並べる
        /// </summary>
        private void MakeWalls()
        {
            // Walls and windows together decide the lines, and the first member found on a line
            // becomes its representative. X and Y lines are sorted by position, while diagonal
            // lines keep the order they were found in. The wall lists are created in the same
            // order, so an index k means the same line in every table.
            for (int s = 0; s < 3; s++)
            {
                for (int axis = 0; axis <= 2; axis++)
                {
                    _lines[axis][s] = new List<SegmentData>();
                    _Walls[axis][s] = new List<List<BearingWall>>();
                }
                // Stories past StoryCount keep their empty lists, so every [axis][story] slot
                // exists.
                if (s >= Document.Instance.StoryCount) { continue; }
                List<SegmentData> segs = new List<SegmentData>();
                segs.AddRange(DocumentManager.GetVisibleData<BearingWall>(s, _dataClass));
                segs.AddRange(DocumentManager.GetVisibleData<Window>(s, _dataClass));
                foreach (SegmentData seg in segs)
                {
                    int axis = AxisOf(seg);
                    if (LineIndex(axis, s, seg) < 0) { _lines[axis][s].Add(seg); }
                }
                for (int axis = 0; axis <= 2; axis++)
                {
                    if (axis != Diagonal) { _lines[axis][s].Sort((a, b) => a.Position().CompareTo(b.Position())); }
                    foreach (SegmentData line in _lines[axis][s]) { _Walls[axis][s].Add(new List<BearingWall>()); }
                }
                foreach (BearingWall wall in DocumentManager.GetVisibleData<BearingWall>(s, _dataClass))
                {
                    int axis = AxisOf(wall);
                    _Walls[axis][s][LineIndex(axis, s, wall)].Add(wall);
                }
                for (int axis = 0; axis <= 2; axis++)
                {
                    // Walls on each line are ordered by their lower end along the line.
                    foreach (List<BearingWall> walls in _Walls[axis][s]) { walls.Sort((a, b) => LineParamMin(axis, a).CompareTo(LineParamMin(axis, b))); }
                }
            }
            // Validity is set only after every wall has its line and order.
            SetBearingWallsValid();
        }

        private void MakeWindows()
        {
            for (int s = 0; s < 3; s++)
            {
                for (int axis = 0; axis <= 2; axis++)
                {
                    // One window list per line, in _lines order, so this must run after MakeWalls.
                    // A line made only from walls gets an empty window list.
                    _Windows[axis][s] = _lines[axis][s].Select(l => new List<Window>()).ToList();
                }
                if (s >= Document.Instance.StoryCount) { continue; }
                foreach (Window window in DocumentManager.GetVisibleData<Window>(s, _dataClass))
                {
                    int axis = AxisOf(window);
                    _Windows[axis][s][LineIndex(axis, s, window)].Add(window);
                }
                for (int axis = 0; axis <= 2; axis++)
                {
                    foreach (List<Window> windows in _Windows[axis][s]) { windows.Sort((a, b) => LineParamMin(axis, a).CompareTo(LineParamMin(axis, b))); }
                }
            }
        }

        /// <summary>
        /// 重複した柱を削除し(削除したらtrue)、通り芯と通りごとの柱を作る
        /// </summary>
        private bool MakePillarsAndStreets()
        {
            // A pillar is a duplicate when both point and DataClass match. j runs downward, so
            // RemoveAt never shifts an index not yet checked, and the first pillar at a point is
            // the one kept. Duplicates are also removed from the Document.
            bool removed = false;
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                List<Pillar> pillars = DocumentManager.GetVisibleData<Pillar>(s, _dataClass);
                for (int i = 0; i < pillars.Count; i++)
                {
                    for (int j = pillars.Count - 1; j > i; j--)
                    {
                        if (pillars[j].Point == pillars[i].Point && pillars[j].DataClass == pillars[i].DataClass)
                        {
                            Document.Instance.Remove(pillars[j]);
                            pillars.RemoveAt(j);
                            removed = true;
                        }
                    }
                }
            }

            // Positions from every story are merged, made distinct and sorted, so a line at the
            // same position gets the same number on each story.
            for (int axis = X; axis <= Y; axis++)
            {
                _StreetPositions[axis] = new List<float>();
                for (int s = 0; s < Document.Instance.StoryCount; s++)
                {
                    _StreetPositions[axis].AddRange(_lines[axis][s].Select(l => l.Position()));
                }
                _StreetPositions[axis] = _StreetPositions[axis].Distinct().OrderBy(p => p).ToList();
            }
            // Street data is read once with story −1.
            List<StreetData> streetDatas = Document.Instance.GetDataOnStory<StreetData>(-1);
            for (int s = 0; s < 3; s++)
            {
                _diagonalPositions[s] = new List<List<PointF2D>>();
                for (int axis = 0; axis <= 2; axis++) { _Pillars[axis][s] = new List<List<Pillar>>(); }
                for (int axis = X; axis <= Y; axis++) { _Streets[axis][s] = new List<Street>(); }
                if (s >= Document.Instance.StoryCount) { continue; }
                List<Pillar> pillars = DocumentManager.GetVisibleData<Pillar>(s, _dataClass);
                for (int axis = 0; axis <= 2; axis++)
                {
                    foreach (SegmentData line in _lines[axis][s])
                    {
                        // The pillar list for each line is sorted along the line and added in
                        // _lines order, so it matches _Walls and _Windows index for index.
                        List<Pillar> onLine = pillars.Where(p => OnLine(axis, line, p.Point)).OrderBy(p => LineParam(axis, p.Point)).ToList();
                        _Pillars[axis][s].Add(onLine);
                        // Diagonal lines keep only their pillar points and get no Street.
                        if (axis == Diagonal)
                        {
                            _diagonalPositions[s].Add(onLine.Select(p => p.Point).ToList());
                            continue;
                        }
                        float position = line.Position();
                        // X方向の壁の通り(y一定)はY通り、Y方向の壁の通り(x一定)はX通り
                        Cad.SlopeTypes slope = axis == X ? Cad.SlopeTypes.Horizontal : Cad.SlopeTypes.Vertical;
                        // A named street matches when its slope agrees and its position is less
                        // than 1 away.
                        StreetData named = streetDatas.FirstOrDefault(sd => sd.SlopeType == slope && Math.Abs(sd.Position - position) < 1);
                        // Without a name, the line is numbered from 1 by its place in the merged
                        // positions. Example: X positions 0, 1820 and 3640 make the line at 1820
                        // "Y2".
                        string sign = named != null ? named.Name : (axis == X ? "Y" : "X") + (_StreetPositions[axis].IndexOf(position) + 1);
                        Street street = new Street(sign, position);
                        street.AddPositions(onLine.Select(p => (float)LineParam(axis, p.Point)).ToList());
                        _Streets[axis][s].Add(street);
                    }
                }
            }
            return removed;
        }

        /// <summary>
        /// 部材の端と柱のつながりを作りなおす
        /// </summary>
        private void ResetPillarConnection()
        {
            // Links are cleared first, then rebuilt from exact point equality between segment ends
            // and pillars. The Contains check stops a pillar from listing the same segment twice.
            CleaningPillarWallConnection();
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                List<Pillar> pillars = DocumentManager.GetVisibleData<Pillar>(s, _dataClass);
                List<SegmentData> segs = new List<SegmentData>();
                segs.AddRange(DocumentManager.GetVisibleData<BearingWall>(s, _dataClass));
                segs.AddRange(DocumentManager.GetVisibleData<Window>(s, _dataClass));
                foreach (SegmentData seg in segs)
                {
                    seg.SPillar = pillars.FirstOrDefault(p => p.Point == seg.StartPoint);
                    seg.EPillar = pillars.FirstOrDefault(p => p.Point == seg.EndPoint);
                    foreach (Pillar pillar in new[] { seg.SPillar, seg.EPillar })
                    {
                        if (pillar != null && !pillar.ConnectedData.Contains(seg)) { pillar.ConnectedData.Add(seg); }
                    }
                }
            }
        }

        /// <summary>
        /// 端に柱のない耐力壁([0]面材、[1]筋かい)と開口([0])
        /// </summary>
        private void CheckPillarLessItems()
        {
            WallsPillarLess[0] = new List<BearingWall>();
            WallsPillarLess[1] = new List<BearingWall>();
            WindowsPillarLess[0] = new List<Window>();
            WindowsPillarLess[1] = new List<Window>();
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                foreach (BearingWall wall in DocumentManager.GetVisibleData<BearingWall>(s, _dataClass))
                {
                    // Braces go to index 1 and every other wall type to index 0. A missing pillar
                    // at either end is enough to list the wall.
                    if (wall.SPillar == null || wall.EPillar == null) { WallsPillarLess[wall is Brace ? 1 : 0].Add(wall); }
                }
                foreach (Window window in DocumentManager.GetVisibleData<Window>(s, _dataClass))
                {
                    if (window.SPillar == null || window.EPillar == null) { WindowsPillarLess[0].Add(window); }
                }
            }
        }

        /// <summary>
        /// ログ壁：ドエル数が未設定なら壁長に入る数とする
        /// </summary>
        private void SetLogWall()
        {
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                foreach (ExternalWall wall in DocumentManager.GetVisibleData<ExternalWall>(s, _dataClass))
                {
                    if (wall.Spec != null && wall.IsLogWall && wall.DowellCount < 2)
                    {
                        // The result is never below 2. Example: MaxDowellCount 1 gives 2, and 5
                        // gives 5.
                        wall.DowellCount = Math.Max(2, wall.MaxDowellCount());
                    }
                }
            }
        }
        #endregion

        #region 見なし壁
        /// <summary>
        /// 通りごとに、部材の端と柱の位置で区切った見なし壁を作る
        /// </summary>
        private void SetVirtualWall()
        {
            // For each line, the cut points are every member end plus every pillar strictly inside
            // the span of the members. Each pair of neighbouring cut points becomes one piece,
            // classified by its midpoint. Example: wall 0–1820, window 1820–3640 and a pillar at
            // 910 give cuts 0, 910, 1820, 3640. That makes three pieces: two wall pieces and one
            // opening piece.
            for (int s = 0; s < 3; s++)
            {
                VirtualWalls_Memo[s] = new List<string>();
                for (int axis = 0; axis <= 2; axis++)
                {
                    _VirtualWalls[axis][s] = new List<List<VirtualWall>>();
                    _VirtualWalls_standard[axis][s] = new List<List<VirtualWall>>();
                    _VirtualWalls_precise[axis][s] = new List<List<VirtualWall>>();
                    if (s >= Document.Instance.StoryCount) { continue; }
                    for (int k = 0; k < _lines[axis][s].Count; k++)
                    {
                        SegmentData line = _lines[axis][s][k];
                        List<BearingWall> walls = _Walls[axis][s][k];
                        List<Window> windows = _Windows[axis][s][k];
                        List<SegmentData> members = walls.Cast<SegmentData>().Concat(windows).ToList();
                        // Min and Max need a member. Every line was made from a wall or window, so
                        // each line has at least one.
                        double tmin = members.Min(m => LineParamMin(axis, m)), tmax = members.Max(m => LineParamMax(axis, m));
                        List<double> ts = members.SelectMany(m => new[] { LineParam(axis, m.StartPoint), LineParam(axis, m.EndPoint) })
                            .Concat(_Pillars[axis][s][k].Select(p => LineParam(axis, p.Point)).Where(t => tmin < t && t < tmax))
                            .Distinct().OrderBy(t => t).ToList();
                        List<VirtualWall> list = new List<VirtualWall>();
                        for (int i = 0; i + 1 < ts.Count; i++)
                        {
                            double mid = (ts[i] + ts[i + 1]) / 2;
                            WallComposition composition = new WallComposition();
                            // Every wall that covers the midpoint goes into the composition, so
                            // overlapping walls add up. A gap between members gives a piece with
                            // an empty composition and no opening.
                            foreach (BearingWall wall in walls.Where(w => LineParamMin(axis, w) < mid && mid < LineParamMax(axis, w)))
                            {
                                composition.AddWall(wall, false);
                            }
                            // Only the first window that covers the midpoint is kept.
                            Window opening = windows.FirstOrDefault(w => LineParamMin(axis, w) < mid && mid < LineParamMax(axis, w));
                            VirtualWall virtualWall = new VirtualWall(s, PointOnLine(axis, line, ts[i]), PointOnLine(axis, line, ts[i + 1]), composition, opening);
                            virtualWall.DataClass = _dataClass;
                            list.Add(virtualWall);
                            // Memo line: axis, line index, both end points, then the window type
                            // for an opening or the composition text otherwise.
                            VirtualWalls_Memo[s].Add(string.Format("{0},{1},{2},{3},{4},{5},{6}", axis, k, virtualWall.StartPoint.x, virtualWall.StartPoint.y,
                                virtualWall.EndPoint.x, virtualWall.EndPoint.y, opening != null ? opening.WindowType.ToString() : composition.ToString()));
                        }
                        _VirtualWalls[axis][s].Add(list);
                    }
                }
            }
            // Pillar links and validity are set on the raw pieces. Only outside precise mode are
            // they then merged into the standard lists, one story at a time. In precise mode this
            // method leaves the precise and standard lists empty.
            SetPillarWallConnection(_VirtualWalls);
            SetVirtualWallsValid(_VirtualWalls);
            if (DocumentManager.CheckMode != CheckModes.Precise)
            {
                for (int s = 0; s < Document.Instance.StoryCount; s++)
                {
                    UnionVirtualWalls_standard(s, 0, _VirtualWalls_standard);
                }
            }
        }

        /// <summary>
        /// 開口も耐力壁もない見なし壁を通りから除く
        /// </summary>
        void CleaningVirtualWalls_standard(List<VirtualWall> walls)
        {
            walls.RemoveAll(w => w.IsUnionTarget);
        }

        /// <summary>
        /// 柱と見なし壁に番号を付ける（階ごと、通りの順）
        /// </summary>
        private void Numbering()
        {
            // Pillars are numbered per story from north to south, then west to east. Example:
            // (0,3640), (1820,3640) and (0,0) become 1, 2 and 3. Walls are numbered per story
            // across all axes in list order.
            List<List<VirtualWall>>[][] walls = CurrentVirtualWalls;
            _wallNumbers.Clear();
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                int number = 1;
                foreach (Pillar pillar in DocumentManager.GetVisibleData<Pillar>(s, _dataClass).OrderBy(p => -p.Point.y).ThenBy(p => p.Point.x))
                {
                    pillar.Number = number++;
                }
                number = 1;
                for (int axis = 0; axis <= 2; axis++)
                {
                    foreach (VirtualWall wall in walls[axis][s].SelectMany(w => w))
                    {
                        _wallNumbers[wall] = number++;
                    }
                    // 結合前の見なし壁（柱の両側の壁）は、それを含む見なし壁の番号
                    for (int k = 0; k < _VirtualWalls[axis][s].Count && k < walls[axis][s].Count; k++)
                    {
                        foreach (VirtualWall raw in _VirtualWalls[axis][s][k])
                        {
                            double mid = LineParam(axis, raw.CenterPoint);
                            VirtualWall owner = walls[axis][s][k].FirstOrDefault(w => LineParamMin(axis, w) <= mid && mid <= LineParamMax(axis, w));
                            if (owner != null) { _wallNumbers[raw] = _wallNumbers[owner]; }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 見なし壁の番号（Numberは壁構成の番号）
        /// </summary>
        private Dictionary<VirtualWall, int> _wallNumbers = new Dictionary<VirtualWall, int>();

        /// <summary>
        /// Returns 0 for a piece that was never numbered.
        /// </summary>
        internal int WallNumber(VirtualWall wall)
        {
            int number;
            return _wallNumbers.TryGetValue(wall, out number) ? number : 0;
        }
        #endregion

        #region 柱
        private Pillar PillarAt(int story, PointF2D p)
        {
            // A story outside the range, including −1 and the story above the top one, gives null.
            // The match is exact point equality.
            if (story < 0 || story >= Document.Instance.StoryCount) { return null; }
            return DocumentManager.GetVisibleData<Pillar>(story, _dataClass).FirstOrDefault(q => q.Point == p);
        }

        /// <summary>
        /// 最上部の柱：直上の階に同じ位置の柱がない
        /// </summary>
        void SetTopPillar()
        {
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                foreach (Pillar pillar in DocumentManager.GetVisibleData<Pillar>(s, _dataClass))
                {
                    // Pillars on the top story are always marked top, because PillarAt returns
                    // null above it.
                    pillar.IsTop = PillarAt(s + 1, pillar.Point) == null;
                }
            }
        }

        /// <summary>
        /// 下階の柱：直下と、直下がなければ東西南北で最も近い下階の柱
        /// </summary>
        void SetUnderPillars()
        {
            for (int s = 1; s < Document.Instance.StoryCount; s++)
            {
                List<Pillar> unders = DocumentManager.GetVisibleData<Pillar>(s - 1, _dataClass);
                foreach (Pillar pillar in DocumentManager.GetVisibleData<Pillar>(s, _dataClass))
                {
                    PointF2D p = pillar.Point;
                    // Besides the pillar directly below, each direction keeps the nearest lower
                    // pillar on exactly the same row or column. Example: for a pillar at (1820,0)
                    // with lower pillars at x 0, 910 and 3640 on y 0, West is the one at 910 and
                    // East the one at 3640.
                    pillar.UnderJustPillar = unders.FirstOrDefault(u => u.Point == p);
                    pillar.UnderEastPillar = unders.Where(u => u.Point.y == p.y && u.Point.x > p.x).OrderBy(u => u.Point.x).FirstOrDefault();
                    pillar.UnderWestPillar = unders.Where(u => u.Point.y == p.y && u.Point.x < p.x).OrderBy(u => -u.Point.x).FirstOrDefault();
                    pillar.UnderNorthPillar = unders.Where(u => u.Point.x == p.x && u.Point.y > p.y).OrderBy(u => u.Point.y).FirstOrDefault();
                    pillar.UnderSouthPillar = unders.Where(u => u.Point.x == p.x && u.Point.y < p.y).OrderBy(u => -u.Point.y).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// 通し柱：上下どちらかの柱が通し柱なら、相手の柱の接する側の接合部を通し柱とする
        /// </summary>
        void SetThroughColumnJoint()
        {
            // For each stacked pair, only one joint is set. If the lower pillar is a through
            // column, the upper pillar's bottom joint is set; otherwise, if the upper one is, the
            // lower pillar's top joint is set. A joint already marked through column is left
            // alone.
            for (int s = 0; s + 1 < Document.Instance.StoryCount; s++)
            {
                foreach (Pillar pillar in DocumentManager.GetVisibleData<Pillar>(s, _dataClass))
                {
                    Pillar upper = PillarAt(s + 1, pillar.Point);
                    if (upper == null) { continue; }
                    if (pillar.IsThroughColumn && (upper.BottomJoint == null || !upper.BottomJoint.IsThroughColumn))
                    {
                        upper.BottomJoint = PillarJoint.ThroughColumn();
                    }
                    else if (upper.IsThroughColumn && (pillar.TopJoint == null || !pillar.TopJoint.IsThroughColumn))
                    {
                        pillar.TopJoint = PillarJoint.ThroughColumn();
                    }
                }
            }
        }

        /// <summary>
        /// 両端が通し柱の見なし壁（接合部仕様IIIとIVの区別）
        /// </summary>
        private HashSet<VirtualWall> _throughColumnAtBothEnds = new HashSet<VirtualWall>();

        /// <summary>
        /// Caches raw pieces from _VirtualWalls whose two end pillars are both through columns.
        /// </summary>
        void SetThroughColumnAtBothEnds()
        {
            _throughColumnAtBothEnds.Clear();
            for (int s = 0; s < Document.Instance.StoryCount; s++)
            {
                for (int axis = 0; axis <= 2; axis++)
                {
                    foreach (VirtualWall wall in _VirtualWalls[axis][s].SelectMany(w => w))
                    {
                        if (wall.SPillar != null && wall.EPillar != null && wall.SPillar.IsThroughColumn && wall.EPillar.IsThroughColumn)
                        {
                            _throughColumnAtBothEnds.Add(wall);
                        }
                    }
                }
            }
        }

        private bool IsThroughColumnAtBothEnds(VirtualWall wall)
        {
            // The direct check also covers pieces that are not in the cache, such as merged
            // standard pieces.
            return _throughColumnAtBothEnds.Contains(wall)
                || (wall.SPillar != null && wall.EPillar != null && wall.SPillar.IsThroughColumn && wall.EPillar.IsThroughColumn);
        }

        /// <summary>
        /// 柱のN値計算の内訳（方向X,Yごと）
        /// </summary>
        public class PillarNValue
        {
            /// <summary>
            /// Index 0 holds the west (X) or south (Y) walls, and index 1 the east or north walls.
            /// </summary>
            public List<VirtualWall>[] SideWalls = new List<VirtualWall>[2];
            public double[] SideRatio = new double[2];
            public double A1, B1, A2, B2, L, N, Correction;
        }

        public Dictionary<Pillar, PillarNValue[]> NValues = new Dictionary<Pillar, PillarNValue[]>();

        /// <summary>
        /// 見なし壁の壁倍率（無開口壁のみ）
        /// </summary>
        private double WallRatio(VirtualWall wall)
        {
            // Non-solid pieces, and pieces whose board is not valid, add nothing. Otherwise the
            // result is the sum of EffectiveRatio over the composition.
            if (!wall.IsSolidWall || !wall.IsBoardValid) { return 0; }
            double ratio = 0;
            for (int i = 0; i < wall.WallComposition.Count; i++)
            {
                ratio += wall.WallComposition[i].EffectiveRatio(InvalidateExistingOnly);
            }
            return ratio;
        }

        /// <summary>
        /// A1 is the absolute difference between the two side ratios plus the brace correction.
        /// Example: west 2.0, east 4.5 and correction 0 give A1 2.5. B1 and L depend only on corner
        /// and top flags.
        /// </summary>
        private PillarNValue NValueOf(Pillar pillar, int d)
        {
            PillarNValue n = new PillarNValue();
            n.SideWalls[0] = d == X ? pillar.WestWalls : pillar.SouthWalls;
            n.SideWalls[1] = d == X ? pillar.EastWalls : pillar.NorthWalls;
            n.SideRatio[0] = n.SideWalls[0].Sum(w => WallRatio(w));
            n.SideRatio[1] = n.SideWalls[1].Sum(w => WallRatio(w));
            n.Correction = BraceCorrection(pillar, d);
            n.A1 = Math.Abs(n.SideRatio[1] - n.SideRatio[0]) + n.Correction;
            n.B1 = pillar.IsCorner ? 0.8 : 0.5;
            n.L = pillar.IsTop ? (pillar.IsCorner ? 0.4 : 0.6) : (pillar.IsCorner ? 1.0 : 1.6);
            return n;
        }

        /// <summary>
        /// 筋かいの補正値（平成12年告示1460号の表）：d方向の筋かいで柱に取り付くもの。倍率(WallRatio) 1.0以下は補正なし、
        /// 片筋かい1本の値は90×90(倍率3.0)が2.0、30×90・45×90が0.5。柱の片側だけなら柱頭側が＋、柱脚側が－、たすきは0。
        /// 両側にあれば、柱脚側の片筋かいがある時は0、ない時は柱頭側の値の和。
        /// </summary>
        private double BraceCorrection(Pillar pillar, int d)
        {
            // Braces count only if they have a spec with a ratio above 1.0, a shape, the same axis
            // and a joint to this pillar. The far end of the brace sets which side it is on.
            double head = 0, foot = 0;
            bool[] sides = new bool[2];
            foreach (Brace brace in DocumentManager.GetVisibleData<Brace>(pillar.Story, _dataClass))
            {
                if (brace.Spec == null || brace.Spec.WallRatio <= 1.0 || brace.BraceShape == Brace.BraceShapes.Null || AxisOf(brace) != d || !brace.JointToPillar(pillar)) continue;
                PointF2D other = brace.StartPoint == pillar.Point ? brace.EndPoint : brace.StartPoint;
                sides[(d == X ? other.x > pillar.Point.x : other.y > pillar.Point.y) ? 1 : 0] = true;
                // Example: a single ratio 3.0 brace fixed at the head on one side gives +2.0. The
                // same brace fixed at the foot gives −2.0.
                double c = brace.Spec.WallRatio >= 3.0 ? 2.0 : 0.5;
                if (brace.JointToCapital(pillar)) head += c;
                else if (brace.BraceShape != Brace.BraceShapes.Cross) foot += c;
            }
            // With braces on both sides, any foot value gives 0, otherwise the head sum. With one
            // side, the result is head minus foot.
            return sides[0] && sides[1] ? (foot > 0 ? 0 : head) : head - foot;
        }

        /// <summary>
        /// N値計算法：N = A1×B1 (+ A2×B2) - L、必要な接合部
        /// </summary>
        void CheckPillarsNValue()
        {
            // Stories run from the top down, so an upper pillar's values are ready when the pillar
            // below it is computed.
            NValues.Clear();
            for (int s = Document.Instance.StoryCount - 1; s >= 0; s--)
            {
                foreach (Pillar pillar in DocumentManager.GetVisibleData<Pillar>(s, _dataClass))
                {
                    PillarNValue[] values = new PillarNValue[2];
                    Pillar upper = pillar.IsTop ? null : PillarAt(s + 1, pillar.Point);
                    for (int d = X; d <= Y; d++)
                    {
                        values[d] = NValueOf(pillar, d);
                        if (upper != null && NValues.ContainsKey(upper))
                        {
                            // Only the upper pillar's A1 and B1 are carried down, not its L.
                            // Example: A1 2.5, B1 0.5, A2 1.0, B2 0.8 and L 1.6 give N 0.45.
                            values[d].A2 = NValues[upper][d].A1;
                            values[d].B2 = NValues[upper][d].B1;
                        }
                        values[d].N = values[d].A1 * values[d].B1 + values[d].A2 * values[d].B2 - values[d].L;
                    }
                    NValues[pillar] = values;
                    // The larger of the two direction values decides the required joint.
                    pillar.NValue = Math.Max(values[X].N, values[Y].N);
                    pillar.RequiredJoint = RequiredJoint(pillar.NValue);
                }
            }
        }

        private static PillarJoint RequiredJoint(double n)
        {
            // Returns the first joint, in list order, whose N capacity reaches n. Above every
            // capacity, the last entry is returned.
            foreach (PillarJoint joint in PillarJoint.PreDefinedList)
            {
                if (joint.GetN() >= n) { return joint; }
            }
            return PillarJoint.PreDefinedList.Last();
        }

        /// <summary>
        /// 柱の接合部が必要な接合部(N値)を満たすか
        /// </summary>
        public static bool IsJointAdapted(Pillar pillar)
        {
            // A missing joint counts as 0. The weaker end decides: top 1.0, bottom 0.65 and N 0.7
            // give false.
            double top = pillar.TopJoint == null ? 0 : pillar.TopJoint.GetN();
            double bottom = pillar.BottomJoint == null ? 0 : pillar.BottomJoint.GetN();
            return Math.Min(top, bottom) >= pillar.NValue;
        }
        #endregion
    }
}
