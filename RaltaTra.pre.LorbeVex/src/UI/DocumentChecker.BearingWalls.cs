/*
 * Builds per-axis, per-story wall data for the document checker. It copies virtual walls into
 * working lists and, in standard mode, merges runs of IsTarekabe walls or, in precise mode, groups
 * them into VirtualWallSet spans. It then sets validity flags from summed widths and from
 * neighbouring solid walls, flags short bearing walls by tracing collinear chains, sorts walls
 * into six edge lists against _edgeLine, and numbers distinct wall compositions in
 * _wallCompositions. Finally it links walls to the pillars at their end points and sets pillar
 * story and corner flags. The nested lists are indexed [axis 0..2][story][block][wall] and shared
 * through fields such as _VirtualWalls, _VirtualWalls_standard, _Pillars, _Walls and
 * _edgeVirtualWalls. Some steps read what others fill: SetVirtualWallsValid reads the pillar side
 * lists filled by SetPillarWallConnection, and CleaningVirtualWalls_standard cleans the lists
 * built by SetEdgeVirtualWall.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Linq;

using WeifenLuo.WinFormsUI.Docking;
using Geometry;
using Cad;

using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    public partial class DocumentChecker
    {
        /// <summary>
        /// Copies this story's virtual walls from _VirtualWalls into wallList for all three axes.
        /// Then, block by block, it merges each IsTarekabe wall whose opening is not
        /// WindowType.Full with the walls after it, up to the last such wall in the same run, using
        /// VirtualWall.Union. The merged wall replaces the first one in place and the absorbed
        /// walls are removed, so wallList[i][story][j] gets shorter.
        /// </summary>
        void UnionVirtualWalls_standard(int story, double diameter, List<List<VirtualWall>>[][] wallList)//標準自動作成による処理開始はここから。
        {
            List<VirtualWall> virtualWallSets;  //入力された時点で出来ている仮想壁毎のリスト
            VirtualWall temp1;                  //入力されている仮想壁
            VirtualWall temp2;                  //一時的な仮想壁
            VirtualWall temp3;                  //一時的な仮想壁

            // wallList[i][story] is cleared first so that repeated calls rebuild it instead of
            // appending. The copies are new lists holding new VirtualWall objects, so the removals
            // below leave the lists in _VirtualWalls as they were.
            for (int i = 0; i <= 2; i++) //wallListをクリア。
            {
                wallList[i][story].Clear();

                for (int i2 = 0; i2 < _VirtualWalls[i][story].Count; i2++) //_VirtualWallsで入力されている仮想壁のリストをコピーしてwallListに入れていく。
                {
                    virtualWallSets = _VirtualWalls[i][story][i2];

                    List<VirtualWall> virtualWallSetList = new List<VirtualWall>();

                    for (int i3 = 0; i3 < virtualWallSets.Count; i3++) //virtualWallSetsのデータ数だけ処理を繰り返す
                    {
                        temp1 = virtualWallSets[i3];

                        VirtualWall virtualWall = new VirtualWall(temp1);//一時的（仮）な仮想壁を用意。

                        virtualWallSetList.Add(virtualWall);//仮想壁を収納する箱にtを入れる
                    }

                    wallList[i][story].Add(virtualWallSetList);
                }
            }

            //＜ここから通常の結合処理＞
            for (int i = 0; i <= 2; i++)
            {
                for (int j = 0; j < wallList[i][story].Count; j++) //通芯の数だけ繰り返し
                {
                    // The bound is re-read on each pass because merging removes items; stopping at
                    // Count - 1 skips the last wall, which has nothing after it to merge with.
                    for (int k = 0; k < wallList[i][story][j].Count - 1; k++) //そのいっこ(ブロック)分の処理
                    {
                        temp1 = wallList[i][story][j][k];

                        // After a merge the loop moves on to whatever wall now sits at k + 1, so
                        // each run is merged once, starting from its first wall.
                        if (temp1.IsTarekabe && temp1.opening.WindowType != WindowType.Full)//対象壁がたれ壁＋腰壁だった場合
                        {
                            //対象壁以降の開口幅が全開放のたれ壁＋腰壁を検索する
                            int join_end_index = k;//k番目の壁から連続しているたれ壁＋腰壁について井桁にできる壁を結合していくため、最後尾を特定する変数
                            // join_end_index moves forward only at IsTarekabe walls with a
                            // non-Full opening. Other IsUnionTarget walls are passed over but
                            // still fall inside the merge range when a later such wall follows,
                            // and the first wall that is neither ends the scan. Example: with T =
                            // IsTarekabe non-Full, U = other union target and S = neither, the
                            // kinds T, U, T, U, S from k give join_end_index = k + 2, so the
                            // trailing U stays separate.
                            for (int l = k + 1; l < wallList[i][story][j].Count; l++)//対象壁の後ろの壁をさらに繰り返し検索
                            {
                                temp3 = wallList[i][story][j][l];

                                if (temp3.IsTarekabe && temp3.opening.WindowType != WindowType.Full)//次の壁がたれ壁＋腰壁の場合は連続して結合処理が可能になる
                                {
                                    join_end_index = l;
                                }
                                else if (!temp3.IsUnionTarget)//次の壁がたれ壁＋腰壁で無い時に、井桁にできる壁だけならスルーして結合対象として探し続ける。
                                {
                                    break;
                                }
                            }
                            //join_end_indexまでの梁が互いに結合できるか確認
                            for (int l = k + 1; l <= join_end_index; join_end_index--)//対象壁-(join_end_index)間の壁の数だけ繰り返し１つにしていく
                            {
                                temp2 = wallList[i][story][j][l];
                                wallList[i][story][j][k] = VirtualWall.Union(temp1, temp2);//対象壁とそれの次に配置されている壁を結合させて、リストを作りなおす
                                temp1 = wallList[i][story][j][k]; //結合して作ったリストをtemp1に戻す(ここでtemp1が結合された壁に置き換わる)
                                wallList[i][story][j].Remove(temp2); //元のtemp2を削除する
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the same copy as the standard version but groups walls instead of merging them.
        /// Each block is cut into consecutive VirtualWallSet objects that together cover every wall
        /// exactly once. A run of IsTarekabe non-Full walls, with any IsUnionTarget walls between
        /// them, shares one set, and every other wall gets a set of its own. The groups are
        /// appended to wallSetList. _VirtualWallSets_precise is then flattened into
        /// _VirtualWallSetsXY_precise per axis, and diagonal sets are added to X, Y or both.
        /// </summary>
        void UnionVirtualWalls_precise(int story, double diameter, List<List<VirtualWall>>[][] wallList, List<List<VirtualWallSet>>[][] wallSetList)//精密自動作成による処理開始はここから。
        {
            List<VirtualWall> virtualWallSets;  //入力された時点で出来ている仮想壁毎のリスト
            VirtualWall temp1;                  //入力されている仮想壁
            VirtualWall temp2;                  //一時的な仮想壁
            VirtualWall temp3;                  //一時的な仮想壁
            

            // As in the standard version, wallList[i][story] is rebuilt from _VirtualWalls so it
            // matches the current input on every call.
            for (int i = 0; i <= 2; i++) //wallListをクリア。
            {
                wallList[i][story].Clear();

                for (int i2 = 0; i2 < _VirtualWalls[i][story].Count; i2++) //_VirtualWallsで入力されている仮想壁のリストをコピーしてwallListに入れていく。
                {
                    virtualWallSets = _VirtualWalls[i][story][i2];

                    List<VirtualWall> virtualWallSetList = new List<VirtualWall>();

                    for (int i3 = 0; i3 < virtualWallSets.Count; i3++) //virtualWallSetsのデータ数だけ処理を繰り返す
                    {
                        temp1 = virtualWallSets[i3];

                        VirtualWall virtualWall = new VirtualWall(temp1);//一時的（仮）な仮想壁を用意。

                        virtualWallSetList.Add(virtualWall);//仮想壁を収納する箱にtを入れる
                    }

                    wallList[i][story].Add(virtualWallSetList);
                }
            }
            //＜ここから通常の結合処理＞
            for (int i = 0; i <= 2; i++)
            {
                for (int j = 0; j < wallList[i][story].Count; j++) //通芯の数だけ繰り返し
                {
                    // Collects the sets for block j. k jumps past each set's last wall, so every
                    // wall lands in exactly one set and the list in wallList itself is not
                    // changed.
                    List<VirtualWallSet> spanWallSets = new List<VirtualWallSet>();
                    int k = 0;
                    while (k < wallList[i][story][j].Count)//そのいっこ(ブロック)分の処理
                    {
                        temp1 = wallList[i][story][j][k];

                        //たれ壁の場合だけ連続して結合できるか検索
                        int joinEndIndex = k;//対象要素
                        // For any other wall joinEndIndex stays at k, giving a set that holds that
                        // wall alone.
                        if (temp1.IsTarekabe && temp1.opening.WindowType != WindowType.Full)//対象壁がたれ壁＋腰壁だった場合
                        {
                            //対象壁以降の開口幅が全開放のたれ壁＋腰壁を検索する
                            for (int l = k + 1; l < wallList[i][story][j].Count; l++)//対象壁の後ろの壁をさらに繰り返し検索
                            {
                                temp3 = wallList[i][story][j][l];

                                if (temp3.IsTarekabe && temp3.opening.WindowType != WindowType.Full)//次の壁がたれ壁＋腰壁の場合は連続して結合処理が可能になる
                                {
                                    joinEndIndex = l;
                                }
                                else if (!temp3.IsUnionTarget)//次の壁がたれ壁＋腰壁で無い時に、井桁にできる壁だけならスルーして結合対象として探し続ける。
                                {
                                    break;
                                }
                            }
                        }

                        // The set starts from the first wall and gains walls k + 1 through
                        // joinEndIndex in order; unlike the standard path, nothing is removed or
                        // unioned.
                        VirtualWallSet virtualWallSet = new VirtualWallSet(temp1);//対象壁分で作成
                        //join_end_indexまでの梁が互いに結合できるか確認
                        for (int l = k + 1; l <= joinEndIndex; l++)
                        {
                            virtualWallSet.AddVirtualWall(wallList[i][story][j][l]);
                        }
                        spanWallSets.Add(virtualWallSet);

                        // Example: a block T, U, T, S gives the sets {T, U, T} and {S}, with k
                        // going 0, then 3, then 4.
                        k = joinEndIndex + 1;

                    }
                    // Appends without clearing wallSetList[i][story] first, so each call adds one
                    // more span list per block.
                    wallSetList[i][story].Add(spanWallSets);
                }
            }

            // These loops read the field _VirtualWallSets_precise rather than the wallSetList
            // parameter. They flatten its span lists so that _VirtualWallSetsXY_precise[X][story]
            // and [Y][story] hold plain sequences of sets, and they append rather than clear.
            foreach (List<VirtualWallSet> spanWallSets in _VirtualWallSets_precise[(int)DocumentManager.MyKaboConsts.Axis.X][story])
            {
                _VirtualWallSetsXY_precise[(int)DocumentManager.MyKaboConsts.Axis.X][story].AddRange(spanWallSets);
            }

            foreach (List<VirtualWallSet> spanWallSets in _VirtualWallSets_precise[(int)DocumentManager.MyKaboConsts.Axis.Y][story])
            {
                _VirtualWallSetsXY_precise[(int)DocumentManager.MyKaboConsts.Axis.Y][story].AddRange(spanWallSets);
            }

            //斜め壁から、構造計算の入力壁(X方向とY方向)に入れる
            for (int i = 0; i < _VirtualWallSets_precise[(int)DocumentManager.MyKaboConsts.Axis.Diagonal][story].Count; i++)//_VirtualWallSets_preciseの"2"(斜め構面)にあるものをforeachする
            {
                for (int j = 0; j < _VirtualWallSets_precise[(int)DocumentManager.MyKaboConsts.Axis.Diagonal][story][i].Count; j++)
                {
                    VirtualWallSet virtualWallSet = _VirtualWallSets_precise[(int)DocumentManager.MyKaboConsts.Axis.Diagonal][story][i][j];
                    // Only whether each component of the effective length is positive is used. A
                    // diagonal set with both parts positive goes into both the X and Y lists, and
                    // one with neither goes into none.
                    Point2D xy = 0.001 * virtualWallSet.EffectiveLength(); // 補強用耐震壁のX,Y方向の有効長さデーター

                    if (xy.x > 0) { _VirtualWallSetsXY_precise[(int)DocumentManager.MyKaboConsts.Axis.X][story].Add(virtualWallSet); }
                    if (xy.y > 0) { _VirtualWallSetsXY_precise[(int)DocumentManager.MyKaboConsts.Axis.Y][story].Add(virtualWallSet); }
                }
            }
        }

        /// <summary>
        /// Sets flags on every virtual wall over all stories. IsBoardValid comes from the summed
        /// width of connected solid walls. IsOpeningStregthValid comes first from the solid walls
        /// beside each opening wall, then again from the walls meeting at each pillar in
        /// _Pillars[2]. The third pass only turns flags on, so it must run after the second, which
        /// can set them false, and it needs the pillar side lists filled by
        /// SetPillarWallConnection.
        /// </summary>
        void SetVirtualWallsValid(List<List<VirtualWall>>[][] virtualWallList)
        {
            for (int axis = 0; axis <= 2; axis++)
            {
                List<List<VirtualWall>>[] tmpwalls = virtualWallList[axis];
                for (int j = 0; j < Document.Instance.StoryCount; j++)
                {
                    List<List<VirtualWall>> tmpwallList = tmpwalls[j];
                    for (int k = 0; k < tmpwallList.Count; k++)
                    {
                        List<VirtualWall> tmpBlock = tmpwallList[k];
                        double total = 0;
                        for (int l = 0; l < tmpBlock.Count; l++)
                        {
                            VirtualWall tmpWall = tmpBlock[l];
                            total = 0;
                            // A solid wall starts a run. Following walls are added while each is
                            // solid and IsConnect to the wall before it (tmpWall advances along
                            // the run), and m stops at the first wall that breaks the chain.
                            if (tmpWall.IsSolidWall)
                            {
                                total = tmpWall.Width;
                                VirtualWall tmpWallNext;
                                bool flgConnect = false;
                                int m;
                                for (m = l + 1; m < tmpBlock.Count; m++)
                                {
                                    tmpWallNext = tmpBlock[m];
                                    flgConnect = tmpWall.IsConnect(tmpWallNext);
                                    if (tmpWallNext.IsSolidWall && flgConnect)
                                    {
                                        total = total + tmpWallNext.Width;
                                        tmpWall = tmpWallNext;
                                        continue;
                                    }
                                    break;
                                }
                                bool flgBoardValid = false;
                                // The whole run shares one IsBoardValid result. Example: connected
                                // solid widths 300 and 400 give a total of 700, so both are valid,
                                // while a lone solid wall of width 450 is not.
                                if (total >= 600)
                                {
                                    flgBoardValid = true;
                                }
                                for (int n = l; n < m; n++)
                                {
                                    tmpBlock[n].IsBoardValid = flgBoardValid;
                                }
                                // Resumes after the run: the loop's l++ lands on index m, so no
                                // wall in the run is visited twice.
                                l = m - 1;
                            }
                            else
                            {
                                // In this pass, non-solid walls are set board-valid without any
                                // width check.
                                tmpWall.IsBoardValid = true;
                            }
                        }
                    }
                }
            }

            // Second pass: solid walls keep the flag they had. Each non-solid wall gets
            // IsOpeningStregthValid true when the wall just before it, or failing that the wall
            // just after it, is solid with Fw_standard() > 0, and false otherwise. The first wall
            // of a block can only look forward, the last only backward, and a block of one wall
            // gets false.
            for (int axis = 0; axis <= 2; axis++)
            {
                List<List<VirtualWall>>[] tmpwalls = virtualWallList[axis];
                for (int k = 0; k < Document.Instance.StoryCount; k++)
                {
                    List<List<VirtualWall>> tmpwallList = tmpwalls[k];
                    for (int j = 0; j < tmpwallList.Count; j++)
                    {
                        List<VirtualWall> tmpWall_ = tmpwallList[j];
                        for (int l = 0; l < tmpWall_.Count; l++)
                        {
                            if (tmpWall_[l].IsSolidWall) { continue; }
                            if (l > 0)
                            {
                                if (tmpWall_[l - 1].IsSolidWall && tmpWall_[l - 1].Fw_standard() > 0)
                                {
                                    tmpWall_[l].IsOpeningStregthValid = true;
                                }
                                else if (l < tmpWall_.Count - 1)
                                {
                                    if (tmpWall_[l + 1].IsSolidWall && tmpWall_[l + 1].Fw_standard() > 0)
                                    {
                                        tmpWall_[l].IsOpeningStregthValid = true;
                                    }
                                    else
                                    {
                                        tmpWall_[l].IsOpeningStregthValid = false;
                                    }
                                }
                                else
                                {
                                    tmpWall_[l].IsOpeningStregthValid = false;
                                }
                            }
                            else if (l < tmpWall_.Count - 1)
                            {
                                if (tmpWall_[l + 1].IsSolidWall && tmpWall_[l + 1].Fw_standard() > 0)
                                {
                                    tmpWall_[l].IsOpeningStregthValid = true;
                                }
                                else
                                {
                                    tmpWall_[l].IsOpeningStregthValid = false;
                                }
                            }
                            else
                            {
                                tmpWall_[l].IsOpeningStregthValid = false;
                            }
                        }
                    }
                }
            }

            // Third pass: at each pillar, the walls on its west and east sides form one group and
            // the south and north sides another. An opening wall on one side of a pillar therefore
            // becomes valid when a solid wall with Fw_standard() > 0 stands on the opposite side.
            for (int i = 0; i < Document.Instance.StoryCount; i++)//出力される各寸法の有効数値設定
            {
                foreach (List<Pillar> pillars in _Pillars[2][i])
                {
                    foreach (Pillar pillar in pillars)
                    {
                        SetOpeningStregthValid(pillar.WestWalls, pillar.EastWalls);
                        SetOpeningStregthValid(pillar.SouthWalls, pillar.NorthWalls);
                    }
                }
            }
        }

        /// <summary>
        /// Calls SetOpeningsValid on every VirtualWallSet of all three axes and every story; the
        /// rules themselves are inside VirtualWallSet.
        /// </summary>
        void SetVirtualWallSetsValid(List<List<VirtualWallSet>>[][] virtualWallList)
        {
            for (int axis = 0; axis <= 2; axis++)
            {
                List<List<VirtualWallSet>>[] tmpblocks = virtualWallList[axis];
                for (int i = 0; i < Document.Instance.StoryCount; i++)
                {
                    List<List<VirtualWallSet>> tmpspans = tmpblocks[i];
                    for (int j = 0; j < tmpspans.Count; j++)
                    {
                        foreach (VirtualWallSet tmpwallSet in tmpspans[j])
                        {
                            tmpwallSet.SetOpeningsValid();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Treats both lists as one group. If any wall in it is solid with Fw_standard() &gt; 0,
        /// every wall in both lists, solid ones included, gets IsOpeningStregthValid true.
        /// Otherwise, including when both lists are empty, nothing changes, so flags set false
        /// earlier stay false.
        /// </summary>
        void SetOpeningStregthValid(List<VirtualWall> list1, List<VirtualWall> list2)
        {
            bool flv = false;
            List<VirtualWall> tmpList = new List<VirtualWall>();
            tmpList.AddRange(list1);
            tmpList.AddRange(list2);
            foreach (VirtualWall wall in tmpList)
            {
                if (wall.IsSolidWall && wall.Fw_standard() > 0)
                {
                    flv = true;
                    break;
                }
            }
            if (!flv) { return; }
            foreach (VirtualWall wall in tmpList)
            {
                wall.IsOpeningStregthValid = flv;
            }
        }

        /// <summary>
        /// Marks each bearing wall in _Walls as short or not. A Brace takes its IsInvalidLength
        /// value directly. Any other wall is joined with the collinear walls it chains to in both
        /// directions, and the whole chain is short when its summed Width is below 600. isDone
        /// keeps each wall to one chain, so a wall already reached by an earlier trace is skipped.
        /// </summary>
        void SetBearingWallsValid()
        {
            for (int i = 0; i <= 2; i++)
            {
                foreach (List<List<BearingWall>> tmpWallss in _Walls[i])
                {
                    // Story entries in _Walls may be null and are skipped.
                    if (tmpWallss == null) { continue; }
                    foreach (List<BearingWall> tmpWalls in tmpWallss)
                    {
                        bool[] isDone = new bool[tmpWalls.Count];
                        for (int j = 0; j < tmpWalls.Count; j++)
                        {
                            if (isDone[j]) { continue; }
                            BearingWall wall = tmpWalls[j];
                            if (wall is Brace)
                            {
                                (wall as Brace).IsShortWall = (wall as Brace).IsInvalidLength;
                                isDone[j] = true;
                                continue;
                            }
                            // flipFlag is true when the wall runs against the usual direction for
                            // its slope type: start right of end for Horizontal and LeadingRight,
                            // or start above end for Vertical. For these three types startPoint
                            // ends up as the end with the larger coordinate and endPoint as the
                            // smaller either way; walls of other slope types are never flipped.
                            bool flipFlag = wall.SlopeType() == SlopeTypes.Horizontal && wall.StartPoint.x > wall.EndPoint.x || //左端と右端が逆なので
                                            wall.SlopeType() == SlopeTypes.Vertical && wall.StartPoint.y > wall.EndPoint.y || //下端と上端が逆なので
                                            wall.SlopeType() == SlopeTypes.LeadingRight && wall.StartPoint.x > wall.EndPoint.x; //順勾配なのに左下端と右上端が逆なので

                            //壁つなぎ
                            PointF2D endPoint;
                            PointF2D startPoint;
                            if (flipFlag)
                            {
                                endPoint = wall.EndPoint;
                                startPoint = wall.StartPoint;
                            }
                            else
                            {
                                endPoint = wall.StartPoint;
                                startPoint = wall.EndPoint;
                            }
                            // lengthSum starts with this wall's own Width and collects the widths
                            // of every traced wall through the ref parameter. Marking j done
                            // before tracing keeps the trace from coming back to it.
                            double lengthSum = wall.Width;
                            isDone[j] = true;
                            // The trace from startPoint runs toward larger coordinates (tracePlus
                            // true) and the trace from endPoint toward smaller ones, so together
                            // they cover the chain on both sides of wall j.
                            ArrayList tmpList1 = TraceBearingWalls(tmpWalls, j, startPoint, true, ref lengthSum, isDone);
                            ArrayList tmpList2 = TraceBearingWalls(tmpWalls, j, endPoint, false, ref lengthSum, isDone);

                            //有効寸法設定
                            bool isShortWall = lengthSum < 600;
                            // Example: a chain of widths 200, 250 and 300 sums to 750, so all
                            // three walls get IsShortWall false, while a lone wall of width 500
                            // gets true.
                            wall.IsShortWall = isShortWall;
                            isDone[j] = true;
                            for (int k = 0; k < tmpList1.Count; k++)
                            {
                                int index = (int)tmpList1[k];
                                tmpWalls[index].IsShortWall = isShortWall;
                            }
                            for (int k = 0; k < tmpList2.Count; k++)
                            {
                                int index = (int)tmpList2[k];
                                tmpWalls[index].IsShortWall = isShortWall;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks recursively in one direction along a chain of bearing walls from currentPoint.
        /// Each step takes the first wall in list order that is not done, is not a Brace, has the
        /// current wall's WallName, Layer and slope type, and has one end exactly at currentPoint
        /// with its other end further in the traced direction. That wall's Width is added to
        /// lengthSum, it is marked done, and the walk continues from its far end. Returns the
        /// indices found as boxed ints, or an empty ArrayList.
        /// </summary>
        private static ArrayList TraceBearingWalls(List<BearingWall> walls, int currentIndex, PointF2D currentPoint, bool tracePlus, ref double lengthSum, bool[] done)
        {
            BearingWall wall = walls[currentIndex];
            SlopeTypes slopeType = wall.SlopeType();

            for (int i = 0; i < walls.Count; i++)
            {
                if (done[i]) { continue; }
                BearingWall tmpWall = walls[i];
                if (tmpWall is Brace) { continue; }
                if (wall.WallName != tmpWall.WallName) { continue; }
                if (wall.Layer != tmpWall.Layer) { continue; }
                if (tmpWall.SlopeType() != slopeType) { continue; }
                PointF2D tmpEndPoint;
                // End points must match exactly through Equals; tmpEndPoint becomes the
                // candidate's far end, whichever way round it was drawn.
                if (tmpWall.StartPoint.Equals(currentPoint))
                {
                    tmpEndPoint = tmpWall.EndPoint;
                }
                else if (tmpWall.EndPoint.Equals(currentPoint))
                {
                    tmpEndPoint = tmpWall.StartPoint;
                }
                else
                {
                    continue;
                }
                bool tmpBool;
                // Horizontal and LeadingRight walls are ordered by x and all other slope types by
                // y. The comparison result is tested against tracePlus, so true means the
                // candidate reaches past currentPoint in the traced direction. A candidate whose
                // far end has an equal coordinate counts only when tracing toward smaller values.
                if (slopeType == SlopeTypes.Horizontal || slopeType == SlopeTypes.LeadingRight)
                {
                    tmpBool = currentPoint.x < tmpEndPoint.x == tracePlus;
                }
                else
                {
                    tmpBool = currentPoint.y < tmpEndPoint.y == tracePlus;
                }
                if (tmpBool)
                {
                    lengthSum += tmpWall.Width;
                    done[i] = true;
                    // Only the first qualifying wall is followed. A second branch at the same
                    // point stays not done and is later handled as the start of its own chain by
                    // the caller's loop.
                    ArrayList tmpList = TraceBearingWalls(walls, i, tmpEndPoint, tracePlus, ref lengthSum, done);
                    // The index is appended after the recursive call returns, so the list holds
                    // the farthest wall first.
                    tmpList.Add(i);
                    return tmpList;
                }
            }

            return new ArrayList();
        }

        /// <summary>
        /// Sorts the standard virtual walls into six per-story edge lists in _edgeVirtualWalls by
        /// comparing their position with the four _edgeLine values for that story. Axis-0 walls go
        /// to slot 0 at or beyond _edgeLine[0], slot 1 at or below _edgeLine[1], and slot 4
        /// otherwise. Axis-1 walls use _edgeLine[2] and [3] for slots 2 and 3, with slot 5
        /// otherwise. Axis-2 walls are placed by their centre point and may land in one slot of
        /// each group.
        /// </summary>
        private void SetEdgeVirtualWall()
        {
            // Every slot is reallocated, so earlier contents are dropped on each call.
            for (int j = 0; j <= 5; j++)
            {
                _edgeVirtualWalls[j] = new List<VirtualWall>[3];
            }

            for (int i = 0; i < Document.Instance.StoryCount; i++)
            {

                for (int j = 0; j <= 5; j++)
                {
                    _edgeVirtualWalls[j][i] = new List<VirtualWall>();
                }

                for (int j = 0; j < _VirtualWalls_standard[0][i].Count; j++)
                {
                    List<VirtualWall> walls = _VirtualWalls_standard[0][i][j];

                    for (int k = 0; k < walls.Count; k++)
                    {
                        VirtualWall wall = walls[k];
                        // Walls with Fw_standard() <= 0 are left out of every edge list. The >=
                        // test comes first, so a wall meeting both bounds goes to slot 0. Example:
                        // with _edgeLine[0, i] = 9000 and _edgeLine[1, i] = 0, positions 9000, 0
                        // and 4500 go to slots 0, 1 and 4.
                        if (wall.Fw_standard() <= 0) { continue; }
                        if (wall.Position() >= _edgeLine[0, i])
                        {
                            _edgeVirtualWalls[0][i].Add(wall);
                        }
                        else if (wall.Position() <= _edgeLine[1, i])
                        {
                            _edgeVirtualWalls[1][i].Add(wall);
                        }
                        else
                        {
                            _edgeVirtualWalls[4][i].Add(wall);//[4]に入る壁は1通の外周壁にもなる為
                        }
                    }
                }
                for (int j = 0; j < _VirtualWalls_standard[1][i].Count; j++)
                {
                    List<VirtualWall> walls = _VirtualWalls_standard[1][i][j];

                    for (int k = 0; k < walls.Count; k++)
                    {
                        VirtualWall wall = walls[k];
                        // Same rule for axis 1 using _edgeLine[2, i] and _edgeLine[3, i], with
                        // walls between the bounds going to slot 5.
                        if (wall.Fw_standard() <= 0) { continue; }
                        if (wall.Position() >= _edgeLine[2, i])
                        {
                            _edgeVirtualWalls[2][i].Add(wall);
                        }
                        else if (wall.Position() <= _edgeLine[3, i])
                        {
                            _edgeVirtualWalls[3][i].Add(wall);
                        }
                        else
                        {
                            _edgeVirtualWalls[5][i].Add(wall);//[5]に入る壁は1通の外周壁にもなる為
                        }
                    }
                }

                for (int j = 0; j < _VirtualWalls_standard[2][i].Count; j++)
                {
                    List<VirtualWall> walls = _VirtualWalls_standard[2][i][j];

                    for (int k = 0; k < walls.Count; k++)
                    {
                        VirtualWall wall = walls[k];
                        wall.Segment2D.Bounds();
                        PointF2D center = wall.CenterPoint;
                        // Axis-2 walls have no Fw_standard() filter. A wall with a positive x part
                        // of Qw_standard() is placed by its centre's y, and one with a positive y
                        // part by its centre's x, so a wall with both goes into two lists. Here
                        // the lower bound is tested first, the reverse of the axis-0 order, so a
                        // centre meeting both bounds goes to slot 1 (or slot 3).
                        if (wall.Qw_standard().x > 0)
                        {
                            if (center.y <= _edgeLine[1, i])
                            {
                                _edgeVirtualWalls[1][i].Add(wall);
                            }
                            else if (_edgeLine[0, i] <= center.y)
                            {
                                _edgeVirtualWalls[0][i].Add(wall);
                            }
                            else
                            {
                                _edgeVirtualWalls[4][i].Add(wall);//[4]及び[5]に入る壁は斜め壁では生じないが平行四辺形の壁や2通の外周壁にもなる為登録
                            }
                        }
                        if (wall.Qw_standard().y > 0)
                        {
                            if (center.x <= _edgeLine[3, i])
                            {
                                _edgeVirtualWalls[3][i].Add(wall);
                            }
                            else if (_edgeLine[2, i] <= center.x)
                            {
                                _edgeVirtualWalls[2][i].Add(wall);
                            }
                            else
                            {
                                _edgeVirtualWalls[5][i].Add(wall);//[4]及び[5]に入る壁は斜め壁では生じないが平行四辺形の壁や2通の外周壁にもなる為登録
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds _wallCompositions from scratch and numbers every standard virtual wall story by
        /// story and axis by axis. This visiting order decides which index each distinct
        /// composition receives.
        /// </summary>
        void MakeWallCompositions_standard()
        {
            _wallCompositions = new List<WallComposition>();

            for (int i = 0; i < Document.Instance.StoryCount; i++)
            {
                for (int j = 0; j <= 2; j++)
                {
                    for (int k = 0; k < _VirtualWalls_standard[j][i].Count; k++)
                    {
                        foreach (VirtualWall wall in _VirtualWalls_standard[j][i][k])
                        {
                            MakeWallCompositions(wall);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives wall.Number the index of the first entry in _wallCompositions that matches it,
        /// adding a new WallComposition built from the wall when none does. Walls whose composition
        /// Strength is 0, or whose new composition IsNull, keep Number -1. For IsTarekabe walls the
        /// opening's Walls composition is numbered the same way, except that with no match that
        /// object itself is added. Example: nonzero-strength walls A, B and C, where B matches A's
        /// entry and C matches nothing, get 0, 0 and 1.
        /// </summary>
        void MakeWallCompositions(VirtualWall wall)
        {
            wall.Number = -1;
            bool flg = true;

            //2014/09/05 wall側が有効壁で開口部側が空壁の時は、計算をスキップして処理が正しく行われるようにする（このままでは、counter=-1のままになっている）
            if (wall.WallComposition.Strength(10, InvalidateExistingOnly) != 0)
            {
                for (int i = 0; i < _wallCompositions.Count; i++)
                {
                    if (_wallCompositions[i].Match(wall))
                    {
                        flg = false;
                        wall.Number = i;
                        break;
                    }
                }

                if (flg)
                {
                    WallComposition tmpWallComposition = new WallComposition(wall);
                    if (!tmpWallComposition.IsNull)
                    {     //例外対策用（たれ壁がないたれ壁＋腰壁の無開口についで）
                        // The new entry's index is the list count before Add, so wall.Number, the
                        // composition's Number and its position in _wallCompositions all agree.
                        wall.Number = _wallCompositions.Count;
                        tmpWallComposition.Number = _wallCompositions.Count;
                        _wallCompositions.Add(tmpWallComposition);
                    }
                }
            }

            //Wallsが壁チェックに必要！！修変後(201706)
            if (wall.IsTarekabe)//たれ壁の時は開口チェック
            {
                Window tmpWindow = wall.opening;
                // Returns early when the opening has no Walls composition, or when that
                // composition's strength is 0, which leaves its Number at -1.
                if (tmpWindow.Walls == null) { return; }

                tmpWindow.Walls.Number = -1;

                if (tmpWindow.Walls.Strength(10, InvalidateExistingOnly) == 0) { return; }

                flg = true;
                for (int i = 0; i < _wallCompositions.Count; i++)
                {
                    if (_wallCompositions[i].Match(tmpWindow.Walls))
                    {
                        flg = false;
                        tmpWindow.Walls.Number = i;
                        break;
                    }
                }

                if (flg)
                {
                    WallComposition tmpWallComposition = tmpWindow.Walls;
                    if (!tmpWallComposition.IsNull)
                    {     //例外対策用（たれ壁がないたれ壁＋腰壁の無開口についで）
                        tmpWallComposition.Number = _wallCompositions.Count;
                        _wallCompositions.Add(tmpWallComposition);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the list overload of CleaningVirtualWalls_standard on every block of the three axes
        /// for each story. When Method_Qe is not 0 it also cleans that story's six edge lists,
        /// which SetEdgeVirtualWall fills.
        /// </summary>
        void CleaningVirtualWalls_standard()
        {
            for (int i = 0; i < Document.Instance.StoryCount; i++)
            {
                if (DocumentManager.Method_Qe == 0) // 0：簡易法
                {
                    for (int j = 0; j <= 2; j++)
                    {
                        List<List<VirtualWall>>[] tmpwalls = _VirtualWalls_standard[j];
                        for (int k = 0; k < tmpwalls[i].Count; k++)
                        {
                            List<VirtualWall> walls = tmpwalls[i][k];
                            CleaningVirtualWalls_standard(walls);
                        }
                    }
                }
                else // 1：精密法
                {
                    for (int j = 0; j <= 2; j++)
                    {
                        List<List<VirtualWall>>[] tmpwalls = _VirtualWalls_standard[j];
                        for (int k = 0; k < tmpwalls[i].Count; k++)
                        {
                            List<VirtualWall> walls = tmpwalls[i][k];
                            CleaningVirtualWalls_standard(walls);
                        }
                    }
                    for (int i2 = 0; i2 <= 5; i2++)
                    {
                        CleaningVirtualWalls_standard(_edgeVirtualWalls[i2][i]);
                    }
                }
            }
        }

        //柱と壁のつながりを生成
        void SetPillarWallConnection(List<List<VirtualWall>>[][] wallList)
        {
            // Links walls to the pillars that sit exactly on their end points. Each wall in
            // wallList[j][i][k] is compared with the pillars in _Pillars[j][i][k], so the two
            // structures must line up block by block. A match at the start point sets wall.SPillar
            // and puts the wall on the pillar's east (axis X) or north (axis Y) side; a match at
            // the end point sets EPillar and uses the west or south side.
            List<Pillar> pillars;
            VirtualWall wall;
            Pillar pillar;

            //古いデータを場合は消去していく
            for (int i = 0; i < Document.Instance.StoryCount; ++i)
            {
                // Only pillars returned by GetVisibleData for _dataClass are reset. Their
                // Under*Pillar links are cleared too but are not set again in this method.
                pillars = DocumentManager.GetVisibleData<Pillar>(i, _dataClass);
                for (int j = 0; j < pillars.Count; ++j)
                {
                    pillar = pillars[j];
                    pillar.WestWall = null;
                    pillar.EastWall = null;
                    pillar.NorthWall = null;
                    pillar.SouthWall = null;

                    pillar.EastWalls.Clear();
                    pillar.WestWalls.Clear();
                    pillar.SouthWalls.Clear();
                    pillar.NorthWalls.Clear();

                    pillar.UnderEastPillar = null;
                    pillar.UnderWestPillar = null;
                    pillar.UnderNorthPillar = null;
                    pillar.UnderSouthPillar = null;
                    pillar.UnderJustPillar = null;
                    pillar.UnderDiagonalEastPillar = null;
                    pillar.UnderDiagonalWestPillar = null;
                }
            }

            //存在する壁の端点と同じ座標を持つ柱の特定
            for (int i = 0; i < Document.Instance.StoryCount; ++i)
            {
                for (int j = 0; j <= 2; j++)
                {
                    for (int k = 0; k < wallList[j][i].Count; k++)
                    {
                        pillars = _Pillars[j][i][k];
                        for (int l = 0; l < wallList[j][i][k].Count; l++)
                        {
                            wall = wallList[j][i][k][l];
                            for (int m = 0; m < pillars.Count; m++)
                            {
                                pillar = pillars[m];
                                // The end-point test is an else-if, so a wall whose two ends both
                                // equal the same pillar is linked only as its start. Single fields
                                // such as EastWall keep the last matching wall, while the lists
                                // keep every one.
                                if (wall.StartPoint.Equals(pillar.Position))
                                {
                                    wall.SPillar = pillar;

                                    if (j == (int)DocumentManager.MyKaboConsts.Axis.X)
                                    {
                                        pillar.EastWall = wall;
                                        pillar.EastWalls.Add(wall);
                                    }
                                    else if (j == (int)DocumentManager.MyKaboConsts.Axis.Y)
                                    {
                                        pillar.NorthWall = wall;
                                        pillar.NorthWalls.Add(wall);
                                    }
                                    else if (j == (int)DocumentManager.MyKaboConsts.Axis.Diagonal)
                                    {
                                        // For a diagonal wall the side comes from its effective
                                        // length and direction. A positive y effective length puts
                                        // it north of the start pillar when the wall rises from
                                        // start to end and south otherwise, and a positive x
                                        // effective length puts it east. Example: a wall from (0,
                                        // 0) to (3000, 4000) with both parts positive is north and
                                        // east of its start pillar, and south and west of its end
                                        // pillar.
                                        PointF2D tmpP = wall.EndPoint - wall.StartPoint;
                                        Point2D tmpPoint = wall.EffectiveLength();

                                        if (tmpPoint.y > 0)
                                        {
                                            if (tmpP.y > 0)
                                            {
                                                pillar.NorthWalls.Add(wall);
                                            }
                                            else
                                            {
                                                pillar.SouthWalls.Add(wall);
                                            }
                                        }
                                        if (tmpPoint.x > 0)
                                        {
                                            pillar.EastWalls.Add(wall);
                                        }
                                    }
                                }
                                else if (wall.EndPoint.Equals(pillar.Position))
                                {
                                    wall.EPillar = pillar;

                                    if (j == (int)DocumentManager.MyKaboConsts.Axis.X)
                                    {
                                        pillar.WestWall = wall;
                                        pillar.WestWalls.Add(wall);
                                    }
                                    else if (j == (int)DocumentManager.MyKaboConsts.Axis.Y)
                                    {
                                        pillar.SouthWall = wall;
                                        pillar.SouthWalls.Add(wall);
                                    }
                                    else if (j == (int)DocumentManager.MyKaboConsts.Axis.Diagonal)
                                    {
                                        PointF2D tmpP = wall.EndPoint - wall.StartPoint;
                                        Point2D tmpPoint = wall.EffectiveLength();
                                        if (tmpPoint.y > 0)
                                        {
                                            if (tmpP.y > 0)
                                            {
                                                pillar.SouthWalls.Add(wall);
                                            }
                                            else
                                            {
                                                pillar.NorthWalls.Add(wall);
                                            }
                                        }
                                        if (tmpPoint.x > 0)
                                        {
                                            pillar.WestWalls.Add(wall);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has each pillar on every story tidy its own wall links through CleaningWallConnection.
        /// Its pillars come from GetDataOnStory rather than the GetVisibleData filter.
        /// </summary>
        void CleaningPillarWallConnection()
        {
            for (int i = 0; i < Document.Instance.StoryCount; ++i)
            {
                foreach (Pillar pillar in Document.Instance.GetDataOnStory<Pillar>(i))
                {
                    pillar.CleaningWallConnection();
                }
            }
        }

        /// <summary>
        /// Runs the pillar setup steps in a fixed order, beginning with SetPillarStory and
        /// SetCornerPillar and ending with CheckPillarsNValue.
        /// </summary>
        void SetPillars()
        {
            SetPillarStory();
            SetCornerPillar();
            SetTopPillar();
            SetUnderPillars();
            SetThroughColumnJoint();
            SetThroughColumnAtBothEnds();
            CheckPillarsNValue();
        }

        /// <summary>
        /// Stores each visible pillar's story index in Pillar.Story.
        /// </summary>
        void SetPillarStory()
        {
            for (int i = 0; i < Document.Instance.StoryCount; ++i)
            {
                List<Pillar> pillars = DocumentManager.GetVisibleData<Pillar>(i, _dataClass);

                for (int j = 0; j < pillars.Count; ++j)
                {
                    pillars[j].Story = i; //所属階 
                }
            }
        }

        /// <summary>
        /// Sets IsCorner per story. When the story has an outline, each visible pillar takes
        /// outlineData.IsCorner of its position; with no outline the flag keeps its earlier value.
        /// Then any pillar in _Pillars[2] that lies on a segment of OutlineSegments[4, i], tested
        /// with Intersects(point, 1), and has a horizontal or vertical wall is also made a corner.
        /// This second step only sets true and never clears the flag.
        /// </summary>
        void SetCornerPillar()
        {
            for (int i = 0; i < Document.Instance.StoryCount; ++i)
            {
                List<Pillar> pillars = DocumentManager.GetVisibleData<Pillar>(i, _dataClass);

                Outline outlineData = Document.Instance.GetOutlineOnStory(i);

                //Outlineの角点に該当する柱は隅柱である。
                if (outlineData != null)
                {
                    for (int j = 0; j < pillars.Count; ++j)
                    {
                        Pillar pillar = pillars[j];
                        pillar.IsCorner = false;

                        pillar.IsCorner = outlineData.IsCorner(pillar.Position);
                    }
                }

                //隅角設計法に対応するため、外周線に存在する柱は隅角になる(2016/05/25 追加)
                foreach (List<Pillar> pillarss in _Pillars[2][i])
                {
                    foreach (Pillar pillar in pillarss)
                    {
                        foreach (SegmentF2D outlineSegment in OutlineSegments[4, i])
                        {
                            // One qualifying outline segment is enough, so the loop breaks after
                            // the first.
                            if (!outlineSegment.Intersects(pillar.Point, 1)) { continue; }
                            if (pillar.HasHorizontalWall() || pillar.HasVerticalWall())
                            {
                                pillar.IsCorner = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
