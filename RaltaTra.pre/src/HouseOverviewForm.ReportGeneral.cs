/*
 * Turns the comma-separated text report memo from the existing-building or reinforcement checker
 * into structured report data, then writes the chosen output. Work_ReportGene picks a memo list by
 * calculation type and design mode and finds each section by its heading line with IndexOf or
 * FindIndex. It then reads rows until the section ends at a blank or tab line, the next heading,
 * or a line without a comma. Rows are split on commas and either stored on report_ directly or
 * handed to Set_ helpers, two of which (the open-wall strength readers) are defined here. In snow
 * regions the column, strength and scoring sections are read a second time from the heavy-snow
 * memo, with a flag set on each call. Set_PrecisionComment separately copies the findings form's
 * text boxes and check boxes into report_.precisionComment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using RaltaTra.pre.LorbeVex.UI;
using RaltaTra.pre.ReportMaker;

namespace RaltaTra.pre
{
    public partial class HouseOverviewForm
    {
        /// <summary>
        /// レポートデータの収集
        /// </summary>
        /// <param name="calcType_">精算=1, 診断=0</param>
        /// <param name="designMode_">新設=0, 補強=1</param>
        public void Work_ReportGene(int calcType_, int designMode_, bool IsOverviewCost = false, bool IsPresenCeate = false)
        {
            // The story count fixes how many rows are taken from the fixed-size tables below, for
            // example one row per story from the demand table and four per story from the per-area
            // tables.
            int story = report_.Story;

            // データ取得
            List<string> _data = new List<string>();
            // Stays empty outside snow regions; each two-pass loop below reads it only when
            // isSnowRegion gives a second pass.
            List<string> _data_heavySnow = new List<string>();
            bool isSnowRegion = DocumentManager.IsSnowRegion;

            //--------------- 建物概要 ---------------
            report_.IsHeavySnowRegion = isSnowRegion;
            // Qe_Method is stored first because later steps branch on it: the overview call passes
            // whether it is 0, and the method (1-2) open-wall section is read only when it is 1.
            report_.Module = e_cad.document.Module;
            report_.Qe_Method = e_cad.Get_QeMethod;

            // Simple memos are used when calcType_ is 0, precise memos for any other value;
            // designMode_ 0 selects the existing-building checker and any other value the
            // reinforcement checker.
            if (calcType_ == 0)
            {
                _data = (designMode_ == 0) ?
                    e_cad._documentManager.ExistingChecker.ReportMemo_GeneSimple :
                        e_cad._documentManager.ReinforceChecker.ReportMemo_GeneSimple;
                // The heavy-snow memo comes from the same checker and calculation type as the main
                // memo, so both passes describe the same design.
                if (isSnowRegion)
                    _data_heavySnow = (designMode_ == 0) ?
                        e_cad._documentManager.ExistingChecker.ReportMemo_GeneSimple_heavySnow :
                            e_cad._documentManager.ReinforceChecker.ReportMemo_GeneSimple_heavySnow;
            }
            else
            {
                _data = (designMode_ == 0) ?
                    e_cad._documentManager.ExistingChecker.ReportMemo_GenePrecise :
                        e_cad._documentManager.ReinforceChecker.ReportMemo_GenePrecise;
                if (isSnowRegion)
                    _data_heavySnow = (designMode_ == 0) ?
                        e_cad._documentManager.ExistingChecker.ReportMemo_GenePrecise_heavySnow :
                            e_cad._documentManager.ReinforceChecker.ReportMemo_GenePrecise_heavySnow;
            }

            // idx and dataBlock are shared scratch state for every section. A section either
            // clears dataBlock or replaces it with a new list, so whatever a Set_ helper keeps
            // from its argument must be copied before the next section runs.
            int idx = 0;
            List<string> dataBlock = new List<string>();

            #region ◆壁線データ
            // Reading starts on the line after the heading and collects rows until a blank or
            // single-tab line. Every scanning loop in this method indexes the list directly, so
            // each section must end with its terminator before the list ends, or the indexer
            // throws.
            idx = _data.IndexOf("通り芯（耐力壁線）");
            idx++;
            while (true)
            {
                string posX_Y = _data[idx++];
                if (string.IsNullOrWhiteSpace(posX_Y) || posX_Y == "\t") break;

                dataBlock.Add(posX_Y);
            }
            // Only the rows between the heading and the terminator are passed; the heading itself
            // is skipped by the increment above.
            report_.bwallLine = new BearingWallLine(dataBlock);

            // 建物概要
            idx = _data.IndexOf("階,必要耐力[kN],床荷重[kN/m2],積雪荷重[kN/m2],Z,軟弱地盤割増,短辺割増,混構造割増");
            // The overview table has exactly one row per story directly under its header. With
            // story = 2 this takes the two lines at idx+1 and idx+2.
            dataBlock = _data.Skip(idx + 1).Take(story).ToList();
            // The second argument is true only when Qe_Method is 0, letting the overview setter
            // tell the two open-wall methods apart.
            Set_BuildingOverview(calcType_, report_.Qe_Method == 0, dataBlock);

            #region 外周線
            // 外周線
            idx = _data.IndexOf("外周線");
            // The outline, room and area-line lists are cleared before filling, so running the
            // report again replaces rather than appends.
            report_.outline_.Clear();
            idx++;
            var outS = 0;
            while (true)
            {
                var outLine = _data[idx++];
                // The outline section has no blank terminator; it ends at the room heading, which
                // is also where the room reader below starts.
                if (outLine.Contains("用途（部屋）")) break;

                var dats = outLine.Split(',');
                // A story header such as "2階" sets the story for the outline rows that follow.
                // Only the first character is parsed, so a story number must be a single digit.
                if (dats[0].Contains("階"))
                {
                    outS = int.Parse(dats[0].Substring(0, 1));
                }
                else if (dats[0] == "OUTLINE")
                {
                    var points = new List<PointF>();
                    // An OUTLINE row holds a point count in field 1 followed by x,y pairs. With a
                    // count of 3, posIdx takes the values 2, 4 and 6, reading fields 2–7 as three
                    // points.
                    foreach (var id in Enumerable.Range(0, int.Parse(dats[1])))
                    {
                        var posIdx = 2 + id * 2;
                        points.Add(new PointF(float.Parse(dats[posIdx]), float.Parse(dats[posIdx + 1])));
                    }

                    // The last field of the row flags whether the outline belongs to the existing
                    // building.
                    var isExisting = dats.Last().Contains("Existing");
                    report_.outline_.Add(new Tuple<int, bool, List<PointF>>(outS, isExisting, points));
                }
            }
            #endregion

            #region 部屋ポリゴン
            // 部屋ポリゴン
            idx = _data.IndexOf("用途（部屋）");
            report_.room_.Clear();
            idx++;
            var roomS = 0;
            while (true)
            {
                var polygon = _data[idx++];
                // The room section ends at the quarter-division heading, which the area-line
                // reader then searches for.
                if (polygon.Contains("1/4分割線")) break;

                var dats = polygon.Split(',');
                if (dats[0].Contains("階"))
                {
                    roomS = int.Parse(dats[0].Substring(0, 1));
                }
                else if (dats[0] == "ROOM")
                {
                    // A ROOM row gives two opposite corners in fields 1–4, an unused field 5, the
                    // room name in field 6 and the existing flag in field 7.
                    var x1 = float.Parse(dats[1]);
                    var y1 = float.Parse(dats[2]);
                    var x2 = float.Parse(dats[3]);
                    var y2 = float.Parse(dats[4]);

                    // The rectangle is stored with the smaller x and the larger y as its origin
                    // and positive width and height. Corners (1,4) and (3,2) give x=1, y=4, w=2,
                    // h=2, whatever order the corners arrive in.
                    var xx = Math.Min(x1, x2);
                    var yy = Math.Max(y1, y2);

                    var ww = Math.Abs(x2 - x1);
                    var hh = Math.Abs(y2 - y1);

                    var roomName = dats[6].Trim();
                    var isExisting = dats[7].Contains("Existing");

                    report_.room_.Add(new Tuple<int, string, bool, RectangleF>(roomS, roomName, isExisting, new RectangleF(xx, yy, ww, hh)));
                }
            }
            #endregion

            #region 面積分割データ
            idx = _data.IndexOf("1/4分割線");
            report_.AreaLine_Pos.Clear();
            idx++;
            while (true)
            {
                var posVal = _data[idx++];
                // This section likewise runs until the next heading instead of a blank line.
                if (posVal.Contains("必要耐力算定用床面積")) break;

                var dats = posVal.Split(',');

                // Each row is story digit, direction text and a position value, for example
                // "1階,X,3.64" gives (1, "X", 3.64).
                var s = int.Parse(dats[0].Substring(0, 1));
                var dir = dats[1].Trim();
                var val = double.Parse(dats[2]);
                report_.AreaLine_Pos.Add(new Tuple<int, string, double>(s, dir, val));
            }
            #endregion
            #endregion

            #region ◆壁の情報
            // 壁構成リスト
            idx = _data.IndexOf("壁構成リスト");
            dataBlock.Clear();
            // Skipping two lines passes over the heading and the row after it. Collecting stops at
            // the first line without a comma, so every data row must contain one.
            idx += 2;
            while (true)
            {
                string wallInfo = _data[idx++];
                if (!wallInfo.Contains(',')) break;

                dataBlock.Add(wallInfo);
            }
            Set_WallCompositionList(dataBlock);

            // 斜め壁リスト
            idx = _data.IndexOf("斜め壁リスト");
            dataBlock.Clear();
            idx++;
            while (true)
            {
                string diaInfo = _data[idx++];
                // Story header lines contain '階' but may have no comma, so they are kept. The list
                // ends at the first line that has neither a '階' nor a comma.
                if (!diaInfo.Contains('階') && !diaInfo.Contains(',')) break;

                dataBlock.Add(diaInfo);
            }
            Set_DiagonalWallList(dataBlock);
            #endregion

            #region ◆柱の情報
            // 多雪区域では2回、それ以外では1回分取得
            foreach (var index in Enumerable.Range(0, isSnowRegion ? 2 : 1))
            {
                var data = index == 0 ? _data : _data_heavySnow;

                // 柱リスト
                idx = data.IndexOf("柱リスト");
                dataBlock.Clear();
                idx++;
                while (true)
                {
                    string pillerInfo = data[idx++];
                    // Column rows run up to the joint-list heading, which therefore must follow
                    // the column list in both memos.
                    if (pillerInfo.Contains("柱接合部リスト")) break;

                    dataBlock.Add(pillerInfo);
                }
                Set_PillerList(dataBlock, index == 1);
            }

            // 柱接合部リスト
            idx = _data.IndexOf("柱接合部リスト");
            dataBlock.Clear();
            // The heading and the row after it are skipped, and rows are taken up to the first
            // line without a comma.
            idx += 2;
            while (true)
            {
                string jValInfo = _data[idx++];
                if (!jValInfo.Contains(',')) break;

                dataBlock.Add(jValInfo);
            }
            Set_PillarJointList(dataBlock);
            #endregion


            #region ◆欠損率
            Set_Spoil(designMode_);
            #endregion

            #region ◆必要耐力
            // 多雪区域では2回、それ以外では1回分取得
            foreach (var index in Enumerable.Range(0, isSnowRegion ? 2 : 1))
            {
                var data = index == 0 ? _data : _data_heavySnow;

                // 無開口壁の耐力
                idx = data.IndexOf("無開口壁の耐力");
                dataBlock.Clear();
                idx++;
                while (true)
                {
                    string valInfo = data[idx++];
                    if (string.IsNullOrWhiteSpace(valInfo) || valInfo == "\t") break;

                    dataBlock.Add(valInfo);
                }
                Set_NonOpenWallStrength(dataBlock, index == 1);
            }

            // 有開口壁の耐力
            //精密診断では方法(1-1)と方法(1-2)で使う方法が違う
            #region 方法(1-1)
            idx = _data.FindIndex(d => d.Contains("有開口壁の耐力（方法1-1）"));
            dataBlock.Clear();
            idx++;
            while (true)
            {
                string valInfo = _data[idx++];
                if (string.IsNullOrWhiteSpace(valInfo) || valInfo == "\t") break;

                dataBlock.Add(valInfo);
            }
            Set_OpenWallStrength(dataBlock);
            #endregion

            #region 方法(1-2)
            // Method (1-2) rows are read only when Qe_Method is 1. Otherwise openWallStrengths2
            // keeps whatever value it already held.
            if (report_.Qe_Method == 1)
            {
                idx = _data.FindIndex(d => d.Contains("有開口壁の耐力（方法1-2）"));
                dataBlock.Clear();
                // Two lines are skipped here, the heading and the line after it, before data rows
                // start.
                idx += 2;
                while (true)
                {
                    string valInfo = _data[idx++];
                    if (string.IsNullOrWhiteSpace(valInfo) || valInfo == "\t") break;

                    dataBlock.Add(valInfo);
                }
                Set_OpenWallStrength2(dataBlock);
            }
            #endregion
            #endregion

            #region ◆割増等
            // Building-weight and extra-load factors exist only in precise memos, so this block
            // runs only when calcType_ is 1.
            if (calcType_ == 1)
            {
                // 建物の重さ
                idx = _data.FindIndex(d => d.Contains("建物の重さ"));
                dataBlock.Clear();
                idx++;
                while (true)
                {
                    string valInfo = _data[idx++];
                    if (string.IsNullOrWhiteSpace(valInfo) || valInfo == "\t") break;

                    // Only the second comma field of each row is kept, and then the fields are
                    // parsed into Other_factor in row order.
                    dataBlock.Add(valInfo.Split(',')[1]);
                }
                report_.Other_factor = dataBlock.Select(d => double.Parse(d)).ToArray();

                // その他割増(その他荷重)
                idx = _data.IndexOf("階,床荷重[kN/m2],係数,K");
                idx++;
                report_.Other_floor.Clear();
                while (true)
                {
                    string valInfo = _data[idx++];
                    if (string.IsNullOrWhiteSpace(valInfo) || valInfo == "\t") break;

                    var dat = valInfo.Split(',');
                    // Field 0 is the story as an integer and every remaining field is parsed to a
                    // double. A row "1,0.6,1.2,1.0" gives (1, [0.6, 1.2, 1.0]).
                    report_.Other_floor.Add(new Tuple<int, double[]>(int.Parse(dat[0]), dat.Skip(1).Select(d => double.Parse(d)).ToArray()));
                }
            }
            #endregion

            #region ◆Qu検定
            // 多雪区域では2回、それ以外では1回分取得
            foreach (var index in Enumerable.Range(0, isSnowRegion ? 2 : 1))
            {
                var data = index == 0 ? _data : _data_heavySnow;

                idx = data.IndexOf("エリア,Qw[kN],Qe[kN],Qu[kN]");

                dataBlock.Clear();
                idx--;
                while (true)
                {
                    var reportLine = data[idx++];
                    if (string.IsNullOrWhiteSpace(reportLine) || reportLine == "\t") break;

                    dataBlock.Add(reportLine);
                }
                Set_WallStrength0(dataBlock, index == 1);

                idx = data.IndexOf("階,合計[m2],床面積[m2],下屋面積[m2],小屋裏物置[m2],CB×0.4[m2],CB[m2]");

                // The demand setter receives 2 × story lines: first the floor-area rows, then the
                // demand rows appended below. With story = 2 that is area rows 1–2 followed by
                // demand rows 1–2.
                dataBlock = data.Skip(idx + 1).Take(story).ToList();

                idx = data.IndexOf("階,必要耐力[kN],床荷重[kN/m2],積雪荷重[kN/m2],Z,軟弱地盤割増,短辺割増,混構造割増");
                dataBlock.AddRange(data.Skip(idx + 1).Take(story));

                Set_DemandStrength(dataBlock, index == 1);

                if (calcType_ == 0)
                {
                    dataBlock.Clear();
                    // The per-area demand table has four rows per story, so story = 2 takes eight
                    // lines.
                    idx = data.IndexOf("階,エリア,領域の階数,面積[m2],床荷重[kN/m2],積雪荷重[kN/m2],Z,軟弱地盤割増,短辺割増,混構造割増,必要耐力[kN]");

                    dataBlock.AddRange(data.Skip(idx + 1).Take(story * 4));
                    Set_AreaDemandStrength(dataBlock, index == 1);
                }

                if (calcType_ == 0)
                {
                    // This header string must match the memo exactly, including the space after
                    // the comma, because IndexOf compares whole lines.
                    idx = data.IndexOf("階,エリア,領域の必要耐力[kN],領域の無開口壁の耐力[kN], 充足率,充足率比,低減係数eKfl");

                    dataBlock = data.Skip(idx + 1).Take(story * 4).ToList();
                    Set_WallPosithionReductionFactor(dataBlock, index == 1);
                }

                if (calcType_ == 1)
                {
                    // _story and _XorY carry the latest header values across rows.
                    // _preWeightCenters gathers the rows of the current group and is reused for
                    // the stiffness-centre table below.
                    int _story = 0;
                    string _XorY = string.Empty;
                    List<Tuple<string, double[]>> _preWeightCenters = new List<Tuple<string, double[]>>();

                    // 重心値
                    if (index == 0)
                        report_.eccentricity.preWeightCenters.Clear();
                    else
                        report_.eccentricity_heavySnow.preWeightCenters.Clear();

                    // The heading and the line after it are skipped. Story lines set _story, lines
                    // containing "番号" are passed over, and data rows gather until a total row.
                    idx = data.IndexOf("重心の算定");
                    idx += 2;
                    while (true)
                    {
                        var preWeightCenter = data[idx++];
                        var dats = preWeightCenter.Split(',');
                        // Split runs before the end check, which is harmless because a blank or
                        // tab line leaves the loop before dats is used.
                        if (string.IsNullOrWhiteSpace(preWeightCenter) || preWeightCenter == "\t") break;

                        if (preWeightCenter.Contains("階"))
                        {
                            _story = int.Parse(dats[0].Substring(0, 1));
                        }
                        else if (!preWeightCenter.Contains("番号"))
                        {
                            // A total row closes the group. The gathered rows are copied with
                            // ToList and stored for the current story, and the buffer is then
                            // cleared for the next story.
                            if (preWeightCenter.Contains("合計"))
                            {
                                if (index == 0)
                                    report_.eccentricity.preWeightCenters.Add(new PreWeightCenter() {
                                        Story = _story,
                                        Data = _preWeightCenters.ToList()
                                        });
                                else
                                    report_.eccentricity_heavySnow.preWeightCenters.Add(new PreWeightCenter()
                                    {
                                        Story = _story,
                                        Data = _preWeightCenters.ToList()
                                    });
                                _preWeightCenters.Clear();
                            }
                            else
                            {
                                var number = int.Parse(dats[0]);

                                // Empty fields are dropped before parsing, so the array holds only
                                // the filled cells and a value's position depends on how many
                                // blanks came before it.
                                var datVals = dats.Skip(1).Where(d => !string.IsNullOrEmpty(d)).Select(d => double.Parse(d)).ToList();

                                _preWeightCenters.Add(new Tuple<string, double[]>(dats[0].Trim(), datVals.ToArray()));
                            }
                        }
                    }

                    // 重心位置の算定
                    if (index == 0)
                        report_.eccentricity.WeightCenterInfo.Clear();
                    else
                        report_.eccentricity_heavySnow.WeightCenterInfo.Clear();

                    // The table under this heading starts two lines down and has one row per
                    // story. The story digit comes first, followed by the values parsed as
                    // doubles.
                    idx = data.IndexOf("重心位置の算定");
                    foreach (var info in data.Skip(idx + 2).Take(story))
                    {
                        var dats = info.Split(',');

                        _story = int.Parse(dats[0].Substring(0, 1));

                        if (index == 0)
                            report_.eccentricity.WeightCenterInfo.Add(new Tuple<int, List<double>>(_story, dats.Skip(1).Select(d => double.Parse(d)).ToList()));
                        else
                            report_.eccentricity_heavySnow.WeightCenterInfo.Add(new Tuple<int, List<double>>(_story, dats.Skip(1).Select(d => double.Parse(d)).ToList()));
                    }

                    // 剛心値
                    if (index == 0)
                        report_.eccentricity.stiffCenterInfos.Clear();
                    else
                        report_.eccentricity_heavySnow.stiffCenterInfos.Clear();

                    idx = data.IndexOf("剛心の算定");
                    idx++;
                    // Rows gathered after the last weight-centre total would otherwise leak into
                    // the first stiffness group.
                    _preWeightCenters.Clear();
                    while (true)
                    {
                        var stiffCenterInfo = data[idx++];
                        var dats = stiffCenterInfo.Split(',');
                        if (string.IsNullOrWhiteSpace(stiffCenterInfo) || stiffCenterInfo == "\t") break;

                        if (stiffCenterInfo.Contains("階"))
                        {
                            _story = int.Parse(dats[0].Substring(0, 1));
                            // Each story header also gives the direction. Any header without an
                            // "X" is taken as Y.
                            _XorY = dats[0].Contains("X") ? "X" : "Y";
                        }
                        else if (!stiffCenterInfo.Contains("壁番号"))
                        {
                            if (stiffCenterInfo.Contains("合計"))
                            {
                                // The total row's first two fields are skipped. The third
                                // remaining value is the stiffness centre and is removed from the
                                // sums, so "合計,,a,b,c,d" gives StiffCenter = c and Sig_Data = [a,
                                // b, d].
                                var _sigY = dats.Skip(2).Select(d => double.Parse(d)).ToList();

                                var _stiffCenter = _sigY[2];
                                _sigY.RemoveAt(2);

                                if (index == 0)
                                    report_.eccentricity.stiffCenterInfos.Add(new StiffCenterInfo()
                                    {
                                        Story = _story,
                                        Direct = _XorY,
                                        Data = _preWeightCenters.ToList(),
                                        Sig_Data = _sigY.ToArray(),
                                        StiffCenter = _stiffCenter
                                    });
                                else
                                    report_.eccentricity_heavySnow.stiffCenterInfos.Add(new StiffCenterInfo()
                                    {
                                        Story = _story,
                                        Direct = _XorY,
                                        Data = _preWeightCenters.ToList(),
                                        Sig_Data = _sigY.ToArray(),
                                        StiffCenter = _stiffCenter
                                    });
                                _preWeightCenters.Clear();
                            }
                            else
                            {
                                var number = int.Parse(dats[0]);

                                var datVals = dats.Skip(1).Where(d => !string.IsNullOrEmpty(d)).Select(d => double.Parse(d)).ToList();

                                _preWeightCenters.Add(new Tuple<string, double[]>(dats[0].Trim(), datVals.ToArray()));
                            }
                        }
                    }


                    // 偏心率
                    if (index == 0)
                        report_.eccentricity.Re.Clear();
                    else
                        report_.eccentricity_heavySnow.Re.Clear();

                    // Rows start two lines below the heading. Each row's first field carries both
                    // the story digit and the direction, and the rest are parsed as doubles.
                    idx = data.IndexOf("偏心率の算定");
                    idx += 2;
                    while (true)
                    {
                        var kShinInfo = data[idx++];
                        var dats = kShinInfo.Split(',');
                        if (string.IsNullOrWhiteSpace(kShinInfo) || kShinInfo == "\t") break;

                        _story = int.Parse(dats[0].Substring(0, 1));
                        _XorY = dats[0].Contains("X") ? "X" : "Y";

                        var vals = dats.Skip(1).Select(d => double.Parse(d)).ToArray();

                        if (index == 0)
                            report_.eccentricity.Re.Add(new Tuple<int, string, double[]>(_story, _XorY, vals));
                        else
                            report_.eccentricity_heavySnow.Re.Add(new Tuple<int, string, double[]>(_story, _XorY, vals));
                    }


                    // 床仕様ランク
                    if (index == 0)
                        report_.eccentricity.eKfl.Clear();
                    else
                        report_.eccentricity_heavySnow.eKfl.Clear();

                    idx = data.IndexOf("偏心率と床仕様による低減係数");
                    // The floor rank is the last comma field on the line after the heading. On the
                    // heavy-snow pass, idx and the row both come from the heavy-snow list.
                    if (index == 0)
                        report_.eccentricity.FloorRank = int.Parse(data.Skip(idx + 1).First().Split(',').Last());
                    else
                        report_.eccentricity_heavySnow.FloorRank = int.Parse(data.Skip(idx + 1).First().Split(',').Last());

                    // Skipping three lines passes over the heading, the floor-rank line read
                    // above, and one more line before the rows of two values each.
                    idx += 3;
                    while (true)
                    {
                        var kfl_eKflInfo = data[idx++];
                        var dats = kfl_eKflInfo.Split(',');
                        if (string.IsNullOrWhiteSpace(kfl_eKflInfo) || kfl_eKflInfo == "\t") break;

                        _story = int.Parse(dats[0].Substring(0, 1));
                        _XorY = dats[0].Contains("X") ? "X" : "Y";

                        if (index == 0)
                            report_.eccentricity.eKfl.Add(new Tuple<int, string, double, double>(_story, _XorY, double.Parse(dats[1]), double.Parse(dats[2])));
                        else
                            report_.eccentricity_heavySnow.eKfl.Add(new Tuple<int, string, double, double>(_story, _XorY, double.Parse(dats[1]), double.Parse(dats[2])));

                    }
                }


                // 上部構造評点
                idx = data.IndexOf("上部構造評点");
                // The score table starts two lines below its heading and has two rows per story.
                dataBlock = data.Skip(idx + 2).Take(story * 2).ToList();
                Set_SuperStJudgePoint(dataBlock, index == 1);


                // 総合評点
                Set_Conclusion(index == 1);

            }
            #endregion

            #region プレゼン画像
            List<string> _presenDatas = new List<string>();
            // Presentation data is read from three memos whatever calcType_ and designMode_ are:
            // type 0 is the existing simple memo, 1 the existing precise memo and 2 the
            // reinforcement precise memo.
            if (IsPresenCeate)
            {
                foreach (var type in Enumerable.Range(0, 3))
                {
                    foreach (var index in Enumerable.Range(0, isSnowRegion ? 2 : 1))
                    {
                        var data = new List<string>();
                        switch (type)
                        {
                            case 0:
                                data = index == 0 ? e_cad._documentManager.ExistingChecker.ReportMemo_GeneSimple : e_cad._documentManager.ExistingChecker.ReportMemo_GeneSimple_heavySnow;
                                break;
                            case 1:
                                data = index == 0 ? e_cad._documentManager.ExistingChecker.ReportMemo_GenePrecise : e_cad._documentManager.ExistingChecker.ReportMemo_GenePrecise_heavySnow;
                                break;
                            case 2:
                                data = index == 0 ? e_cad._documentManager.ReinforceChecker.ReportMemo_GenePrecise : e_cad._documentManager.ReinforceChecker.ReportMemo_GenePrecise_heavySnow;
                                break;
                        }

                        // 上部構造評点
                        idx = data.IndexOf("上部構造評点");
                        foreach (var dat in data.Skip(idx + 2).Take(story * 2))
                        {
                            // Each score row is prefixed with its source type and pass so the
                            // sheet can tell them apart. Row "R" from the reinforcement heavy-snow
                            // memo becomes "2,1,R".
                            _presenDatas.Add($"{type},{index},{dat}");
                        }
                    }
                }
            }
            #endregion

            #region 概算補強費用
            // Approximate costs exist only for precise reinforcement reports. Rows start two lines
            // below the heading and stop at a blank or tab line.
            if (calcType_ == 1 && designMode_ == 1)
            {
                idx = _data.IndexOf("概算補強費用");
                idx += 2;

                var dats = new List<string>();
                while (true)
                {
                    string line = _data[idx++];
                    if (string.IsNullOrWhiteSpace(line) || line == "\t") break;

                    dats.Add(line);
                }

                report_.approximateCosts.Clear();
                foreach(var _line in dats)
                {
                    var subDats = _line.Split(',');
                    
                    // Rows whose first field has at most one character, and total rows, are left
                    // out. Each kept row needs six fields parsed in the order shown.
                    if(subDats[0].Length > 1 && !subDats[0].Contains("合計"))
                    report_.approximateCosts.Add(new ApproximateCost()
                    {
                        Name = subDats[0].Trim(),
                        Qw0 = double.Parse(subDats[1]),
                        WallLength = double.Parse(subDats[2]),
                        Qw = double.Parse(subDats[3]),
                        UnitCost = double.Parse(subDats[4]),
                        Cost = double.Parse(subDats[5])
                    });
                }
            }
            #endregion


            // Only one output is written: the cost overview has priority over the presentation
            // sheet, and the EMF report is produced only when neither flag is set.
            if (IsOverviewCost)
                report_.emfMake.OverviewCost($@"{report_.WorkPath}\補強工法リスト&概算コスト");
            else if (IsPresenCeate)
                report_.emfMake.PresentationSheet($@"{report_.WorkPath}\プレゼンシート", _presenDatas, 0);
            else
            {
                // EMFファイル作成
                report_.Work_emf(new Tuple<int, int>(calcType_, designMode_), false);
            }
        }

        #region 精密診断における所見を採集
        /// <summary>
        /// 精密診断における所見を採集
        /// </summary>
        private void Set_PrecisionComment()
        {
            // Init runs first, then every text box and check box on the findings form is copied
            // into the matching field. Each if/else assigns the check box's Checked value, true or
            // false.
            var pc = report_.precisionComment;
            pc.Init();

            var pcf = preCommentForm;

            #region ◆地盤、建物の状況          
            pc.geo_Text = pcf.tb_pGeo.Text;

            if (pcf.cb_pGeo1.Checked) pc.cb_pGeo1 = true;
            else pc.cb_pGeo1 = false;

            if (pcf.cb_pGeo2.Checked) pc.cb_pGeo2 = true;
            else pc.cb_pGeo2 = false;

            if (pcf.cb_pGeo3.Checked) pc.cb_pGeo3 = true;
            else pc.cb_pGeo3 = false;

            if (pcf.cb_pGeo4.Checked) pc.cb_pGeo4 = true;
            else pc.cb_pGeo4 = false;

            if (pcf.cb_pGeo5.Checked) pc.cb_pGeo5 = true;
            else pc.cb_pGeo5 = false;

            if (pcf.cb_pGeo6.Checked) pc.cb_pGeo6 = true;
            else pc.cb_pGeo6 = false;
            #endregion

            #region ◆基礎
            pc.base_Text = pcf.tb_pBase.Text;

            if (pcf.cb_pBase11.Checked) pc.cb_pBase11 = true;
            else pc.cb_pBase11 = false;

            if (pcf.cb_pBase12.Checked) pc.cb_pBase12 = true;
            else pc.cb_pBase12 = false;

            if (pcf.cb_pBase13.Checked) pc.cb_pBase13 = true;
            else pc.cb_pBase13 = false;

            if (pcf.cb_pBase21.Checked) pc.cb_pBase21 = true;
            else pc.cb_pBase21 = false;

            if (pcf.cb_pBase22.Checked) pc.cb_pBase22 = true;
            else pc.cb_pBase22 = false;

            if (pcf.cb_pBase23.Checked) pc.cb_pBase23 = true;
            else pc.cb_pBase23 = false;

            if (pcf.cb_pBase31.Checked) pc.cb_pBase31 = true;
            else pc.cb_pBase31 = false;

            if (pcf.cb_pBase32.Checked) pc.cb_pBase32 = true;
            else pc.cb_pBase32 = false;

            if (pcf.cb_pBase33.Checked) pc.cb_pBase33 = true;
            else pc.cb_pBase33 = false;

            if (pcf.cb_pBaseB0.Checked) pc.cb_pBaseB0 = true;
            else pc.cb_pBaseB0 = false;

            if (pcf.cb_pBaseB1.Checked) pc.cb_pBaseB1 = true;
            else pc.cb_pBaseB1 = false;

            if (pcf.cb_pBaseB2.Checked) pc.cb_pBaseB2 = true;
            else pc.cb_pBaseB2 = false;
            #endregion

            #region ◆柱、筋かい
            pc.pHP_Text = pcf.tb_pHP.Text;

            if (pcf.cb_pHP1.Checked) pc.cb_pHP1 = true;
            else pc.cb_pHP1 = false;

            if (pcf.cb_pHP2.Checked) pc.cb_pHP2 = true;
            else pc.cb_pHP2 = false;

            if (pcf.cb_pHP3.Checked) pc.cb_pHP3 = true;
            else pc.cb_pHP3 = false;

            if (pcf.cb_pHP4.Checked) pc.cb_pHP4 = true;
            else pc.cb_pHP4 = false;

            if (pcf.cb_pHP5.Checked) pc.cb_pHP5 = true;
            else pc.cb_pHP5 = false;
            #endregion

            #region ◆接合部
            pc.pJoint_Text = pcf.tb_pJoint.Text;

            if (pcf.cb_pJoint1.Checked) pc.cb_pJoint1 = true;
            else pc.cb_pJoint1 = false;

            if (pcf.cb_pJoint2.Checked) pc.cb_pJoint2 = true;
            else pc.cb_pJoint2 = false;

            if (pcf.cb_pJoint3.Checked) pc.cb_pJoint3 = true;
            else pc.cb_pJoint3 = false;

            #endregion

            #region ◆屋根
            pc.pRoof_Text = pcf.tb_pRoof.Text;
            if (pcf.cb_pRoof1.Checked) pc.cb_pRoof1 = true;
            else pc.cb_pRoof1 = false;

            if (pcf.cb_pRoof2.Checked) pc.cb_pRoof2 = true;
            else pc.cb_pRoof2 = false;

            if (pcf.cb_pRoof3.Checked) pc.cb_pRoof3 = true;
            else pc.cb_pRoof3 = false;

            if (pcf.cb_pRoof4.Checked) pc.cb_pRoof4 = true;
            else pc.cb_pRoof4 = false;

            if (pcf.cb_pRoof5.Checked) pc.cb_pRoof5 = true;
            else pc.cb_pRoof5 = false;

            if (pcf.cb_pRoof6.Checked) pc.cb_pRoof6 = true;
            else pc.cb_pRoof6 = false;
            #endregion

            #region ◆その他
            pc.pOther_Text = pcf.tb_pOther.Text;
            #endregion
        }
        #endregion


        /// <summary>
        /// 有開口壁の耐力_方法(1-1)
        /// </summary>
        /// <param name="da_"></param>
        private void Set_OpenWallStrength(List<string> da_)
        {
            #region 結果リストの取得と初期化
            // Each kept row is stored with the story and direction of the last header line above
            // it, together with all of its comma fields.
            List<Tuple<int, string, List<string>>> _resultReportMemo = new List<Tuple<int, string, List<string>>>();

            int _story = 0;
            string _XorY = string.Empty;
            foreach (var line in da_)
            {
                var dats = line.Split(',');

                if (line.Contains("階"))
                {
                    // A header line such as "1階X" gives story 1 and direction X. A header with no
                    // "X" is treated as Y, and only a single-digit story can be read.
                    _story = int.Parse(line.Substring(0, 1));
                    _XorY = line.Contains("X") ? "X" : "Y";
                }
                else if (line.Contains("エリア")) continue;
                else
                {
                    _resultReportMemo.Add(new Tuple<int, string, List<string>>(_story, _XorY, dats.ToList()));
                }
            }
            #endregion

            #region 壁情報のセット
            report_.openWallStrengths.Clear();

            // One entry is built for every story from 1 to the highest story seen, X first then Y.
            // With a top story of 2 the order is 1X, 1Y, 2X, 2Y, and an empty group still gets an
            // entry. At least one data row is needed, because Max on an empty sequence throws.
            foreach (var st in Enumerable.Range(1, _resultReportMemo.Max(d => d.Item1)))
            {
                var dirs = new string[] { "X", "Y" };
                foreach (var dir in dirs)
                {
                    var _datas = _resultReportMemo.Where(d => d.Item1 == st && d.Item2 == dir).ToList();

                    report_.openWallStrengths.Add(new OpenWallStrength(_datas));
                }
            }
            #endregion
        }

        /// <summary>
        /// 有開口壁の耐力_方法(1-2)
        /// </summary>
        /// <param name="da_"></param>
        private void Set_OpenWallStrength2(List<string> da_)
        {
            List<Tuple<int, string, List<string>>> _data = new List<Tuple<int, string, List<string>>>();

            #region 結果リストの取得と初期化

            int _story = 0;
            string _XorY = string.Empty;
            foreach (var line in da_)
            {
                var dats = line.Split(',');

                // Each line starts with the story digit at position 0 and a one-character
                // direction at position 2, for example "1,X,…".
                _story = int.Parse(line.Substring(0, 1));
                _XorY = line.Substring(2, 1);

                #region 記入　direct_query
                // Rows whose direction character is X or Y keep fields 4–6. Any other row keeps
                // fields 1–3. Each result is three raw strings, left unparsed.
                IEnumerable<string> quarter_ = (_XorY.Contains("X") || _XorY.Contains("Y")) ?
                                        dats.Skip(4).Take(3) :
                                            dats.Skip(1).Take(3);
                #endregion

                _data.Add(new Tuple<int, string, List<string>>(_story, _XorY, quarter_.ToList()));
            }
            #endregion

            #region 壁情報のセット
            // The list is assigned as a whole, replacing the earlier value rather than adding to
            // it.
            report_.openWallStrengths2 = _data;

            #endregion
        }
    }
}
