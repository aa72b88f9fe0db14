/*
 * Builds the report_ tables and overview text from two sources: lists of comma-separated result
 * rows, and the values of this form's controls. Most list parsers share one pattern: a row
 * containing "階" is a header whose first character sets the current story number, and whose "X"
 * (otherwise Y) sets the direction; later data rows are tagged with these, and "エリア" or
 * column-heading rows are skipped. The isSnowRegion flags pick either the normal collections or
 * the _heavySnow ones, which are cleared or replaced so that each call overwrites earlier results.
 * Set_DemandStrength, Set_AreaDemandStrength and Set_WallPosithionReductionFactor read rows purely
 * by position from report_.Story, so row count and order must match it. When calcType_ is not 2,
 * Set_BuildingOverview_Precise reads bet_p1 from report_.demandStInfo_, so Set_DemandStrength must
 * run first.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using RaltaTra.pre.ReportMaker;

namespace RaltaTra.pre
{
        /// <summary>
        /// 建物概要入力フォーム
        /// </summary>
        public partial class HouseOverviewForm : Form
        {
                // 日本語：非開口壁-耐力
                void Set_NonOpenWallStrength(List<string> da_, bool isSnowRegion )
                {
                        // Holds one entry per data row: the story and direction from the last
                        // header, plus every comma field of the row, kept as strings.
                        var odi = new List<Tuple<int, string, List<string>>>();
                        // These carry the last header's story and direction forward; rows that
                        // come before any header get story 0 and an empty direction.
                        var index = 0; var udlr = string.Empty;
                        foreach (var item in da_)
                        {
                                var al = item.Split(',');
                                if (item.Contains("階"))
                                {
                                        // The header must start with a single digit, so "2階 X"
                                        // gives 2; a non-digit first character makes int.Parse
                                        // throw.
                                        index = int.Parse(item.Substring(0, 1));
                                        // Any header without "X" counts as Y.
                                        udlr = item.Contains("X") ? "X" : "Y";
                                }
                                else if (item.Contains("エリア"))
                                {
                                        //エリア情報は不要, 最後に添え字で割り当てる
                                }
                                else
                                {
                                        //以下、符号なし
                                        odi.Add(new Tuple<int, string, List<string>>(index, udlr, al.ToList()));
                                }
                        }
                        // The chosen list is cleared and refilled, so calling again with the same
                        // flag replaces its contents.
                        var strengths = isSnowRegion ? report_.nonOpenWallStrengths_heavySnow : report_.nonOpenWallStrengths;
                        strengths.Clear();
                        // Walks stories 1 to the highest story seen, taking X and then Y each
                        // time, so a maximum of 2 adds 1X, 1Y, 2X, 2Y in that order; odi.Max
                        // throws if there are no data rows at all.
                        foreach (var i in Enumerable.Range(1, odi.Max(d => d.Item1)))
                        {
                                var dirs = new string[] { "X", "Y" };
                                foreach (var dir in dirs)
                                {
                                        // A story and direction with no rows still adds an entry,
                                        // built from an empty list, which keeps the positions
                                        // fixed at 2 per story.
                                        var item = odi.Where(d => d.Item1 == i && d.Item2 == dir).ToList();
                                        strengths.Add(new NonOpenWallStrength(item));
                                }
                        }
                }

        // //////////////////// 壁強さ　////////////////////////////////////////////////

        // 日本語：壁強さ
        void Set_WallStrength0(List<string> da_, bool isSnowRegion)
                {
                        // The list for the chosen region is cleared before refilling, so results
                        // from earlier calls never accumulate.
                        if (isSnowRegion)
                        {
                                report_.wallStrength0_heavySnow.Clear();
                        }
                        else
                        {
                                report_.wallStrength0.Clear();
                        }
                        var oti = isSnowRegion ? report_.wallStrength0_heavySnow : report_.wallStrength0;
                        var index = 0; var udlr = string.Empty;
                        foreach (var item in da_)
                        {
                                var al = item.Split(',');
                                if (item.Contains("階"))
                                {
                                        // Same header rule as above: the first character is the
                                        // story digit, and a header without "X" counts as Y.
                                        index = int.Parse(item.Substring(0, 1));
                                        udlr = item.Contains("X") ? "X" : "Y";
                                        // The continue keeps header rows out of oti; only the
                                        // following data rows are added.
                                        continue;
                                }
                                if (item.Contains("エリア"))
                                {
                                        //エリア情報は不要, 最後に添え字で割り当てる
                                        continue;
                                }

                                // The first field becomes the trimmed label and every later field
                                // must parse as a double, so "A, 1.5, 2.0" adds (story, dir, "A",
                                // [1.5, 2.0]); an empty or text field throws FormatException.
                                oti.Add(new Tuple<int, string, string, double[]>(index, udlr, al[0].Trim(),
                                        al.Skip(1).Select(d => double.Parse(d)).ToArray()));
                        }
                }

                /// <summary>
                /// 柱仕口情報リスト
                /// </summary>
                /// <param name="da_"></param>
                void Set_PillarJointList(List<string> da_)
                {
                        // The list is rebuilt on each call.
                        report_.pillarJointInfos.Clear();
                        da_.ForEach(d_ =>
                        {
                                var items = d_.Split(',');
                                // Only rows with exactly five fields are taken, so headers or rows
                                // of any other width are dropped without an error.
                                if (items.Count() == 5)
                                {
                                        var temp = new PillarJointInfo();
                                        temp.Mark = items[0].Trim();
                                        // Keeps the text after the last ':' in field 1, so "P:Q"
                                        // gives "Q"; a field with no colon is kept whole.
                                        temp.Name = items[1].Split(':').Last().Trim();
                                        // Deletes every occurrence of "告示1460号" from field 2 and
                                        // keeps the rest, untrimmed.
                                        temp.Notice1460 = items[2].Replace("告示1460号", "");
                                        // Fields 3 and 4 must be numbers; double.Parse throws
                                        // otherwise and stops the whole ForEach.
                                        temp.Diameter = double.Parse(items[3]);
                                        temp.Strength = double.Parse(items[4]);
                                        report_.pillarJointInfos.Add(temp);
                                }
                        });
                }

                /// <summary>
                /// 壁構成計算過程リスト
                /// </summary>
                /// <param name="da_"></param>
                void Set_WallCompositionList(List<string> da_)
                {
                        // Each tuple is one wall group: the tag, wall numbers, positions, the
                        // field-4 values, the field-5 values, then the two figures from the
                        // group's "合計" row.
                        var wallCs = new List<Tuple<string, List<string>, List<string>, List<double>, List<double>, double, double>>();
                        // isNew marks the next detail row as the first one of a group, whose field
                        // 0 supplies the group tag.
                        bool isNew = true;
                        string stag = string.Empty;
                        var _wallNumers = new List<string>();
                        var wallPosis = new List<string>();
                        var lengths = new List<double>();
                        var areas = new List<double>();

                        foreach (var item in da_)
                        {
                                var item0s = item.Split(',');
                                // A "合計" row closes the current group. Detail rows after the last
                                // such row are never added to wallCs.
                                if (item.Contains("合計"))
                                {
                                        // In the total row, fields 4 and 5 become the last two
                                        // tuple items, the same columns that detail rows put into
                                        // areas and lengths.
                                        var l = double.Parse(item0s[4]);
                                        var a = double.Parse(item0s[5]);
                                        wallCs.Add(new Tuple<string, List<string>, List<string>, List<double>, List<double>, double, double>(
                                                stag, _wallNumers.ToList(), wallPosis.ToList(), areas.ToList(), lengths.ToList(), l, a));
                                        // The working lists are reset so the next detail row
                                        // starts a new group with a fresh tag.
                                        isNew = true;
                                        _wallNumers.Clear();
                                        wallPosis.Clear();
                                        areas.Clear();
                                        lengths.Clear();
                                        continue;
                                }
                                else
                                {
                                        _wallNumers.Add(item0s[1].Trim());
                                        // If field 3 is "─" the position is field 2 alone;
                                        // otherwise fields 2 and 3 are joined with a space, so
                                        // "A","3" gives "A 3".
                                        wallPosis.Add(item0s[3] == "─" ? item0s[2] :
                                                string.Join(" ", item0s.Skip(2).Take(2)));
                                        // Detail rows need numeric fields 4 and 5; double.Parse
                                        // throws on anything else.
                                        areas.Add(double.Parse(item0s[4]));
                                        lengths.Add(double.Parse(item0s[5]));
                                        if (isNew)
                                        {
                                                // Only the first row of a group sets the tag; field
                                                // 0 of later rows is ignored.
                                                stag = item0s[0].Trim();
                                                isNew = false;
                                        }
                                }
                        }

                        // The old compositions are dropped only after parsing succeeds, so a parse
                        // exception above leaves the previous list in place.
                        report_.wallCompositions.Clear();
                        wallCs.ForEach(d =>
                        {
                                report_.wallCompositions.Add(new WallComposition(d));
                        });
                }

                /// <summary>
                ///柱情報リスト
                /// </summary>
                /// <param name="da_"></param>
                void Set_PillerList(List<string> da_, bool isSnowRegion)
                {
                        // The list for the chosen region is cleared before refilling.
                        var plinfos = isSnowRegion ? report_.pillarInfos_heavySnow : report_.pillarInfos;
                        plinfos.Clear();

                        var index = 0;
                        var udlr = string.Empty;
                        var wPos = string.Empty;

                        foreach (var item in da_)
                        {
                                var items = item.Split(',');
                                // A header here must be a single field with no commas; a data row
                                // that contains "階" among several fields is still treated as data.
                                if (items.Count() == 1 && item.Contains("階"))
                                {
                                        index = int.Parse(item.Substring(0, 1));
                                        udlr = item.Contains("X") ? "X" : "Y";
                                }
                                else if (item.Contains("通り番号,柱番号,"))
                                {
                                        //何もしない
                                }
                                else
                                {
                                        // An empty first field inherits the last non-empty one, so
                                        // rows that leave the line name blank belong to the line
                                        // above them.
                                        if (items[0] != "")
                                        {
                                                wPos = items[0];
                                        }
                                        // ni is laid out as story, direction, line position, then
                                        // fields 1 onward of the row; this order is what
                                        // PillarInfo receives.
                                        var ni = new List<string>();
                                        ni.Add(index.ToString());
                                        ni.Add(udlr);
                                        ni.Add(wPos);
                                        ni.AddRange(items.Skip(1));

                                        // Rows before any header get story "0" and an empty
                                        // direction.
                                        plinfos.Add(new PillarInfo(ni));
                                }
                        }
                }
                /// <summary>
                /// 耐力壁情報リスト
                /// </summary>
                /// <param name="da_"></param>
                void Set_DiagonalWallList(List<string> da_)
                {
                        // discs aliases report_.diagonalWallInfos, so clearing and adding change
                        // the report directly.
                        var discs = report_.diagonalWallInfos;
                        discs.Clear();

                        var index = 0;
                        foreach (var item in da_)
                        {
                                var items = item.Split(',');
                                if (item.Contains("階"))
                                {
                                        // Only the story is tracked here; rows carry no X/Y
                                        // direction.
                                        index = int.Parse(item.Substring(0, 1));
                                }
                                else if (item.Contains("壁番号,壁構成,"))
                                {
                                        //何もしない
                                }
                                else
                                {
                                        // The whole split row, including field 0, is passed
                                        // through along with the story.
                                        discs.Add(new DiagonalWallInfo(index, items));
                                }
                        }

                        // HasDiagonalWall becomes true only if at least one data row was added on
                        // this call.
                        report_.HasDiagonalWall = discs.Any();
                }

                // //////////////////// 日本語：腐朽度判定結果の書き込み ////////////////////////////////////////////////
                void Set_Spoil(int designMode_)
                {
                        // Copies scores from spoiledForm[designMode_] into report_.spoilInfo_,
                        // adding a total to each score list.
                        var si = report_.spoilInfo_;
                        // Only SelectedIndex 1 sets the flag; index 0, or no selection (-1),
                        // leaves it false.
                        si.IsOver10Building = cb_BuildingAge.SelectedIndex == 1;
                        var e = spoiledForm[designMode_].ExistenceScore;
                        var eList = new List<int>();
                        eList.AddRange(e);
                        // The sum goes at the end, so scores [1,2,3] are stored as [1,2,3,6].
                        eList.Add(e.Sum());
                        si.ExistenceScore = eList.ToArray();

                        var s = spoiledForm[designMode_].SpoiledScore;
                        var sList = new List<int>();
                        sList.AddRange(s);
                        // Same layout as the existence scores: the per-item values come first and
                        // their sum last.
                        sList.Add(s.Sum());
                        si.SpoiledScore = sList.ToArray();

                        si.Dk = spoiledForm[designMode_].spoiledPointD;
                }
                // //////////////////// 基本項目　////////////////////////////////////////////////
                // 日本語：建物概要
                void Set_BuildingOverview_Precise(int calcType_)
                {
                        // item aliases report_.buildingOv_, so every assignment below writes into
                        // the report.
                        var item = report_.buildingOv_;
                        item.Name = tbx_ArchName.Text;
                        item.Address = tbx_Address.Text;
                        item.Requester = tbx_ClientName.Text;
                        var usetype = combx_BuildingUse.Text;
                        // "その他" is replaced by the free text only when that text box is not empty;
                        // otherwise "その他" itself is stored.
                        if (usetype == "その他" && tb_BuildingUse.Text != "")
                        {
                                usetype = tb_BuildingUse.Text;
                        }
                        item.UseType = usetype;
                        // An era containing "不明" leaves out the year; otherwise era "E", year "5"
                        // and age index 0 give "E5年 築10年未満". Any index other than 0 gives
                        // "築10年以上".
                        item.CompletionYear = combx_EraName.Text.Contains("不明") ? $"{combx_EraName.Text} :{(cb_BuildingAge.SelectedIndex == 0 ? "築10年未満" : "築10年以上")}"
                                : $"{combx_EraName.Text}{combx_YearBuilded.Text}年 {(cb_BuildingAge.SelectedIndex == 0 ? "築10年未満" : "築10年以上")}";
                        item.ReserchDay = tbx_SurveyDate.Text;
                        item.BuildingSpec = new string[4];
                        // Value 0 gives "軽い建物", veryheavy gives "非常に重い建物", and any other value
                        // gives "重い建物".
                        var buildingSpec = (int)buildingSpec_ == 0 ? "軽い建物" : buildingSpec_ == BuildingSpec.veryheavy ? "非常に重い建物" : "重い建物";
                        // Story index 0 gives "平屋", 1 gives "2階", and any other index, including
                        // -1, gives "3階".
                        item.BuildingSpec[0] = $"{(cb_MixedRCorS.SelectedIndex == 1 ? "混構造" : "木造")}" +
                                $"{(cb_Story.SelectedIndex == 0 ? "平屋" : (cb_Story.SelectedIndex == 1 ? "2階" : "3階"))}建て\t " +
                                $" {buildingSpec}";// １棟全体の建物概要
                        item.BuildingSpec[1] = $"屋根仕様 : {tb_RoofSpec.Text}";

                        var wallO = tb_OWallSpec.Text;
                        var wallI = tb_IWallSpec.Text;

                        item.BuildingSpec[2] = $"外壁仕様 : {wallO}";
                        item.BuildingSpec[3] = $"内壁仕様 : {wallI}";
                        // combx_AreaCoefficientZ must hold a number or double.Parse throws; a
                        // value of 1.0 is printed as-is, while 1.1 gets the note appended.
                        var az = double.Parse(combx_AreaCoefficientZ.Text);
                        item.Z = (az > 1.001) ? $"{combx_AreaCoefficientZ.Text} (設定根拠は別途示す)" : combx_AreaCoefficientZ.Text;
                        // softGroundFactor is formatted with one decimal, so 1.25 prints as 1.3 by
                        // standard rounding.
                        item.SoftSoil_f = softGroundFactor.ToString("F1");


                        var shape_f = string.Empty;
                        foreach (var i in Enumerable.Range(1, report_.Story))
                        {
                                // For calcType_ 2 this takes element 2 of the story's
                                // SupportW_info entry; otherwise it takes bet_p1 from
                                // Set_DemandStrength, where a story with no entry gives a null
                                // tuple, and reading Item2 from it throws.
                                var a = calcType_ == 2 ?
                                        report_.demandSt_AiInfo_.SupportW_info.FirstOrDefault(d => d.Item1 == i).Item2[2] :
                                        report_.demandStInfo_.bet_p1.FirstOrDefault(d => d.Item1 == i).Item2;
                                // For example, two stories give "1階 = 1.23  2階 = 0.98  ", with a
                                // trailing space after each.
                                shape_f += $"{i}階 = {a:0.00}  ";
                        }
                        item.Shape_f = shape_f; //(2) ;

                        var storyHight = string.Empty;
                        foreach (var i in Enumerable.Range(1, report_.Story))
                        {
                                double dd = 0;
                                var a = string.Empty;
                                // 文考２－１７ 建物概要
                                switch (i)
                                {
                                        // Only stories 1 and 2 have height boxes on
                                        // instance.preWForm; story 3 keeps the empty string and
                                        // prints as 0.00.
                                        case 1:
                                                a = instance.preWForm.tb_StoryHeight_1F.Text;
                                                break;
                                        case 2:
                                                a = instance.preWForm.tb_StoryHeight_2F.Text;
                                                break;
                                        default:
                                                break;
                                }
                                // TryParse leaves dd at 0 when the text is empty or not numeric,
                                // so bad input prints "0.00 m" and raises no error.
                                double.TryParse(a, out dd);
                                storyHight += $"{i}階 = {dd:0.00} m  ";
                        }

                        // Story heights appear only for calcType_ 2; other types get an empty
                        // string even though the loop above still runs.
                        item.StoryHight = calcType_ == 2 ? storyHight : "";//文考２－１７ (1)
                        item.MixedStructure_f = cb_MixedRCorS.SelectedIndex == 1 ? "1.2" : "1.0"; //(3)
                        // For calcType_ 2 the mixed-structure factor is always shown as "-",
                        // whatever the checkbox says.
                        if (calcType_ == 2)
                        {
                                item.MixedStructure_f = "-";//(3) 
                        }
                        item.SnowDepth = combx_SnowDepth.Text;//(5) 文考２－１７ 建物概要

                        // basNo is fixed at 1; the cb_BaseState text is stored for display only
                        // and does not change it.
                        var basNo = 1; // 耐力壁算定のためデフォルト値を代入 
                        var basType = cb_BaseState.Text;
                        item.BaseType = basType;//(6) 
                        item.BaseTypeNo = basNo;//(6) 

                        // Seven text lines: 0–1 floor, 2–4 roof, 5–6 brace.
                        item.FloorSpec = new string[7];
                        // The floor text is split on the Japanese comma. The first part goes on
                        // line 0, and the rest goes on line 1 when there are at least two
                        // parts.
                        var ss = combx_FloorPlane.Text.Split('、');
                        var sa = ss.Length > 1 ? ss[0] : combx_FloorPlane.Text;
                        item.FloorSpec[0] = $"床    : {sa}";
                        sa = ss.Length > 1 ? string.Join("、", ss.Skip(1)) : "";
                        item.FloorSpec[1] = $"        {sa}";
                        ss = combx_RoofPlane.Text.Split('、');
                        sa = ss.Length > 1 ? ss[0] : combx_RoofPlane.Text;
                        item.FloorSpec[2] = $"屋根  : {sa}";
                        // The roof keeps the first part on line 2, the second on line 3 when there
                        // are at least 2 parts, and from the third on, on line 4 when there are at
                        // least 3 parts.
                        sa = ss.Length > 1 ? ss[1] : "";
                        item.FloorSpec[3] = $"        {sa}";
                        sa = ss.Length > 2 ? string.Join("、", ss.Skip(2)) : "";
                        item.FloorSpec[4] = $"        {sa}";
                        ss = combx_BracePlane.Text.Replace("火打ち、", "").Split('、');
                        sa = ss.Length > 2 ? string.Join("、", ss.Take(2)) : combx_BracePlane.Text;
                        item.FloorSpec[5] = $"火打ち: {sa}";
                        sa = ss.Length > 2 ? string.Join("、", ss.Skip(2)) : "";
                        item.FloorSpec[6] = $"        {sa}";

                        item.MainPillarSize = "120mm未満"; //(9)文考２－１７ (34)

                        var jtSpec = string.Empty;
                        // An index outside 0–2, such as -1 when nothing is selected, leaves
                        // JointSpec empty.
                        switch (cb_JointSpec.SelectedIndex)
                        {
                                case 0:
                                        jtSpec = "I 平成12年建設省告示第1460号に適合する仕様";
                                        break;
                                case 1:
                                        jtSpec = "II 羽子板ボルト、山形プレートVP、かど金物CP-L、込み栓";
                                        break;
                                case 2:
                                        jtSpec = "III/IV ほぞ差し、釘打ち、かすがい等(III:構面の両端が通し柱の場合)";
                                        break;
                                default:
                                        break;
                        }
                        item.JointSpec = jtSpec;//(10)文考２－１７ (34)
                        // Always "有り" in this variant, while Set_BuildingOverview sets it from
                        // calcType_.
                        item.IsN_Value = "有り";//(12)  文考２－１７ (55)
                        // calcType_ 2 picks the enforcement-order method text; every other value
                        // picks the table method.
                        item.Qe_method = calcType_ == 2 ? $"建築基準法施行令に準じて求める方法" : "必要耐力表を用いる方法";
                }

                /// <summary>
                /// A shorter version of the overview that takes per-story shape factors from da_
                /// and sets its method texts from calcType_ and IsQe11.
                /// </summary>
                void Set_BuildingOverview(int calcType_, bool IsQe11, List<string> da_)
                {


                        var item = report_.buildingOv_;
                        item.Name = tbx_ArchName.Text;
                        item.Address = tbx_Address.Text;
                        item.Requester = tbx_ClientName.Text;
                        //2022/3/15 タイプ1.5での用途確認チェックボックスに起因する障害への対策
                        var usetype = combx_BuildingUse.Text;
                        if (usetype == "その他" && tb_BuildingUse.Text != "")
                        {
                                usetype = tb_BuildingUse.Text;
                        }
                        item.UseType = usetype;
                        item.CompletionYear = combx_EraName.Text.Contains("不明") ? $"{combx_EraName.Text} :{(cb_BuildingAge.SelectedIndex == 0 ? "築10年未満" : "築10年以上")}"
                                : $"{combx_EraName.Text}{combx_YearBuilded.Text}年 {(cb_BuildingAge.SelectedIndex == 0 ? "築10年未満" : "築10年以上")}";
                        item.ReserchDay = tbx_SurveyDate.Text;
                        // Same four spec lines as the precise version, replacing any earlier
                        // array.
                        item.BuildingSpec = new string[4];


                        var buildingSpec = (int)buildingSpec_ == 0 ? "軽い建物" : buildingSpec_ == BuildingSpec.veryheavy ? "非常に重い建物" : "重い建物";
                        item.BuildingSpec[0] = $"{(cb_MixedRCorS.SelectedIndex == 1 ? "混構造" : "木造")}" +
                                $"{(cb_Story.SelectedIndex == 0 ? "平屋" : (cb_Story.SelectedIndex == 1 ? "2階" : "3階"))}建て\t " +
                                $" {buildingSpec}";// １棟全体の建物概要
                        item.BuildingSpec[1] = $"屋根仕様 : {tb_RoofSpec.Text}";

                        var wallO = tb_OWallSpec.Text;
                        var wallI = tb_IWallSpec.Text;

                        item.BuildingSpec[2] = $"外壁仕様 : {wallO}";
                        item.BuildingSpec[3] = $"内壁仕様 : {wallI}";

                        // The Z combo must hold a number; a value above 1.001 gets the note
                        // appended, just as in the precise version.
                        var az = double.Parse(combx_AreaCoefficientZ.Text);
                        item.Z = (az > 1.001) ? $"{combx_AreaCoefficientZ.Text} (設定根拠は別途示す)" : combx_AreaCoefficientZ.Text;
                        item.SoftSoil_f = softGroundFactor.ToString("F1");
                        var shape_f = string.Empty;

                        // da_ must hold at least one row per story in story order, and field 6 of
                        // row i-1 is the shape factor; story 2 reads da_[1], and a non-numeric
                        // field throws.
                        foreach (var i in Enumerable.Range(1, report_.Story))
                        {
                                var items = da_[i - 1].Split(',');
                                shape_f += $"{i}階 = {double.Parse(items[6]):0.00}  ";
                        }
                        item.Shape_f = shape_f; //(2)
                        item.MixedStructure_f = cb_MixedRCorS.SelectedIndex == 1 ? "1.2" : "1.0"; //(3)
                        item.SnowDepth = combx_SnowDepth.Text;//(5)
                        var basNo = 1; // 耐力壁算定のためデフォルト値を代入
                        var basType = cb_BaseState.Text;
                        item.BaseType = basType;//(6)
                        item.BaseTypeNo = basNo;//(6)

                        var fSpec = string.Empty;
                        // An index outside 0–2 leaves fSpec empty, so the line starts with a
                        // space.
                        switch (cb_FloorSpec.SelectedIndex)
                        {
                                case 0:
                                        fSpec = "I 合板";
                                        break;
                                case 1:
                                        fSpec = "II 火打ち+荒板";
                                        break;
                                case 2:
                                        fSpec = "III 火打ちなし";
                                        break;
                                default:
                                        break;
                        }

                        // This variant uses a single floor line, where the precise version uses
                        // seven.
                        item.FloorSpec = new string[1];
                        // Stairwell index 0 means "あり"; any other index, including -1, means "なし".
                        item.FloorSpec[0] = $"{fSpec} (4m以上の吹抜け{(cb_StairWellOver4m.SelectedIndex == 0 ? "あり" : "なし")})";//(8)
                        item.MainPillarSize = "120mm未満"; //(9)

                        var jtSpec = string.Empty;
                        switch (cb_JointSpec.SelectedIndex)
                        {
                                case 0:
                                        jtSpec = "I 平成12年建設省告示第1460号に適合する仕様";
                                        break;
                                case 1:
                                        jtSpec = "II 羽子板ボルト、山形プレートVP、かど金物CP-L、込み栓";
                                        break;
                                case 2:
                                        jtSpec = "III/IV ほぞ差し、釘打ち、かすがい等(III:構面の両端が通し柱の場合)";
                                        break;
                                default:
                                        break;
                        }
                        item.JointSpec = jtSpec;//(10)
                        // calcType_ 0 gives "なし"; any other type gives "有り".
                        item.IsN_Value = calcType_ == 0 ? "なし" : "有り";//(12)
                        // IsQe11 alone decides which wall method text is shown.
                        item.Qe_method = IsQe11 ? $"有開口壁長を用いる方法" : "無開口壁率を用いる方法";//(13)必要耐力の計算方法
                        // calcType_ 0 picks the total-second-floor text and the 4-division balance
                        // method; every other value picks per-floor area and the eccentricity
                        // method.
                        item.DemandStrength_CalcType = calcType_ == 0 ? "総２階を想定" : "各階の床面積を考慮"; //(16)必要耐力の計算方法
                        item.WallArrangementBalance = calcType_ == 0 ? "4分割法" : "偏心率計算"; //(21)
                }

                /// <summary>
                /// 必要耐力計算値
                /// </summary>
                /// <param name="da_"></param>
                void Set_DemandStrength(List<string> da_, bool IsSnowRegein)
                {
                        // da_ holds report_.Story area rows followed by report_.Story coefficient
                        // rows; i runs through both loops, so for 2 stories rows 0–1 are areas and
                        // rows 2–3 coefficients.
                        var di = IsSnowRegein ? report_.demandStInfo_heavySnow : report_.demandStInfo_;

                        var eRange = Enumerable.Range(1, report_.Story);

                        var Area0 = new List<Tuple<int, double[]>>();
                        var a_p1 = new List<Tuple<int, double>>();
                        var qy_p1 = new List<Tuple<int, double>>();
                        var qs_p1 = new List<Tuple<int, double>>();
                        var z_p1 = new List<Tuple<int, double>>();
                        var alp_p1 = new List<Tuple<int, double>>();
                        var bet_p1 = new List<Tuple<int, double>>();
                        var gam_p1 = new List<Tuple<int, double>>();
                        var qr_p1 = new List<Tuple<int, double>>();

                        var i = 0;
                        var j = 0;
                        var a = 0.0;
                        foreach (var s in eRange)
                        {
                                var items = da_[i++].Split(',');
                                // TryParse sets a to 0 for a bad field 1, but the double.Parse on
                                // the next line still throws on any non-numeric field from 1
                                // onward.
                                double.TryParse(items[1], out a);
                                a_p1.Add(new Tuple<int, double>(s, a));
                                Area0.Add(new Tuple<int, double[]>(s, items.Skip(1).Select(d => double.Parse(d)).ToArray()));
                        }

                        foreach (var s in eRange)
                        {
                                // Coefficient rows use fields 1–7 in the order qr, qy, qs, z, alp,
                                // bet, gam; a bad field gives 0 instead of an error.
                                var items = da_[i++].Split(',');
                                j = 1;
                                double.TryParse(items[j++], out a);
                                qr_p1.Add(new Tuple<int, double>(s, a));
                                double.TryParse(items[j++], out a);
                                qy_p1.Add(new Tuple<int, double>(s, a));
                                double.TryParse(items[j++], out a);
                                qs_p1.Add(new Tuple<int, double>(s, a));
                                double.TryParse(items[j++], out a);
                                z_p1.Add(new Tuple<int, double>(s, a));
                                double.TryParse(items[j++], out a);
                                alp_p1.Add(new Tuple<int, double>(s, a));
                                double.TryParse(items[j++], out a);
                                bet_p1.Add(new Tuple<int, double>(s, a));
                                double.TryParse(items[j++], out a);
                                gam_p1.Add(new Tuple<int, double>(s, a));
                        }

                        // The new lists replace the old ones, so earlier values are discarded and
                        // not merged.
                        di.area0 = Area0;
                        di.a_p1 = a_p1;
                        di.qy_p1 = qy_p1;
                        di.qs_p1 = qs_p1;
                        di.z_p1 = z_p1;
                        di.alp_p1 = alp_p1;
                        di.bet_p1 = bet_p1;
                        di.gam_p1 = gam_p1;
                        di.qr_p1 = qr_p1;
                }

                /// <summary>
                /// Reads four rows per story with d outer and e inner, so each story's rows are
                /// (0,0), (0,1), (1,0), (1,1); for 2 stories, da_ row 5 is story 2, d 0, e 1.
                /// </summary>
                void Set_AreaDemandStrength(List<string> da_, bool IsSnowRegion)
                {
                        var di = IsSnowRegion ? report_.demandStInfo_heavySnow : report_.demandStInfo_;

                        var eRange = Enumerable.Range(1, report_.Story);

                        var a_p2 = new List<Tuple<int, int, int, double>>();
                        var qy_p2 = new List<Tuple<int, int, int, double>>();
                        var qs_p2 = new List<Tuple<int, int, int, double>>();
                        var z_p2 = new List<Tuple<int, int, int, double>>();
                        var alp_p2 = new List<Tuple<int, int, int, double>>();
                        var bet_p2 = new List<Tuple<int, int, int, double>>();
                        var gam_p2 = new List<Tuple<int, int, int, double>>();
                        var qr_p2 = new List<Tuple<int, int, int, double>>();

                        var i = 0;
                        var j = 0;
                        var a = 0.0;
                        var iRange = Enumerable.Range(0, 2);
                        foreach (var s in eRange)
                        {

                                foreach (var d in iRange)
                                {
                                        foreach (var e in iRange)
                                        {
                                                var items = da_[i++].Split(',');
                                                // Fields 0–2 are skipped, and fields 3–10 are read
                                                // as a, qy, qs, z, alp, bet, gam, qr; here qr comes
                                                // last, while in Set_DemandStrength it comes first.
                                                j = 3;
                                                double.TryParse(items[j++], out a);
                                                a_p2.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                qy_p2.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                qs_p2.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                z_p2.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                alp_p2.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                bet_p2.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                gam_p2.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                qr_p2.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                        }
                                }
                        }
                        // Like Set_DemandStrength, this replaces the lists on di instead of
                        // appending to them.
                        di.a_p2 = a_p2;
                        di.qy_p2 = qy_p2;
                        di.qs_p2 = qs_p2;
                        di.z_p2 = z_p2;
                        di.alp_p2 = alp_p2;
                        di.bet_p2 = bet_p2;
                        di.gam_p2 = gam_p2;
                        di.qr_p2 = qr_p2;
                }
                void Set_WallPosithionReductionFactor(List<string> da_, bool IsSnowRegion)
                {
                        // Fills the per-story, per-direction reduction data and a floor-spec
                        // caption from four rows per story, in the same d/e order as
                        // Set_AreaDemandStrength.
                        var wr = IsSnowRegion ? report_.wallReducInfo_heavySnow : report_.wallReducInfo_;

                        var eRange = Enumerable.Range(1, report_.Story);
                        wr.AllClear();
                        // Index 0 means the stairwell over 4 m exists; any other index means it
                        // does not.
                        var stairWell = cb_StairWellOver4m.SelectedIndex == 0 ? "4m以上の吹き抜けあり" : "4m以上の吹き抜けなし";
                        var floorSpec = string.Empty;
                        switch (cb_FloorSpec.SelectedIndex)
                        {
                                case 0:
                                        floorSpec = "【床仕様】I 合板";
                                        break;
                                case 1:
                                        floorSpec = "【床仕様】II 火打ち＋荒板";
                                        break;
                                case 2:
                                        floorSpec = "【床仕様】III 火打ちなし";
                                        break;
                                default:
                                        break;
                        }
                        // An unmatched floor index leaves only the stairwell text in parentheses.
                        wr.FloorSpec = $"{floorSpec}({stairWell})";

                        // These are aliases of wr's own lists, so the Add calls below write
                        // straight into wr.
                        var qr_p3 = wr.qr_p;
                        var qw_p3 = wr.qw_p;
                        var qwqr_p3 = wr.qwqr_p;
                        var ekfl_p3 = wr.ekfl_p;

                        var i = 0; var j = 0; double a = 0;
                        foreach (var s in eRange)
                        {

                                foreach (var d in Enumerable.Range(0, 2))
                                {
                                        var dd = new double[2];
                                        foreach (var e in Enumerable.Range(0, 2))
                                        {
                                                var items = da_[i++].Split(',');
                                                // Fields 0–1 are skipped; fields 2, 3 and 4 go to
                                                // qr, qw and qwqr, and a bad field becomes 0.
                                                j = 2;
                                                double.TryParse(items[j++], out a);
                                                qr_p3.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                qw_p3.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                double.TryParse(items[j++], out a);
                                                qwqr_p3.Add(new Tuple<int, int, int, double>(s, d, e, a));
                                                // Field 5 is skipped; the value for the minimum
                                                // comes from field 6.
                                                j++;
                                                double.TryParse(items[j++], out a);
                                                dd[e] = a;
                                        }
                                        // Each story and direction keeps the smaller field-6 value
                                        // of its two e rows, so 0.8 and 0.6 give 0.6.
                                        ekfl_p3.Add(new Tuple<int, int, double>(s, d, dd.Min()));
                                }
                        }
                }   

        }
       

}
