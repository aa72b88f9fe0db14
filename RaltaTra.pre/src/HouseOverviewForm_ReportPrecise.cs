/*
 * Turns the text memo from the existing-building checker or the reinforcement checker (picked by
 * designMode_) into the structured fields of report_ for the precise evaluation report, then
 * renders that report. Each section is found by searching the memo for a header line. It is then
 * read row by row with the shared cursor row_ until a blank line, a line with no comma or the next
 * section's header stops it. When the site is a heavy-snow region, most sections are read a second
 * time from the heavy-snow memo into the parallel "_heavySnow" collections. Helper setters such as
 * Set_WallCompositionList, Set_PillerList and Set_DemandStrength receive the gathered rows. The
 * optional flags then choose whether report_ becomes a cost overview, a presentation sheet or the
 * standard precise output.
 */
using RaltaTra.pre.ReportMaker;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using static RaltaTra.pre.LorbeVex.UI.DocumentManager;


namespace RaltaTra.pre {
    public partial class HouseOverviewForm {
        /// <summary>
        /// 精算書作成
        /// </summary>
        /// <param name="calcType_"></param>
        /// <param name="designMode_"></param>
        public void Work_ReportPrecise(int calcType_, int designMode_, bool IsOverviewCost = false, bool IsPresenCeate = false) {
            //判定報告書からデータを取得
            int story_ = report_.Story;

            // ojb_ starts as the full normal memo but is later overwritten with small slices of
            // it, so it is reloaded near the end before the cost section reads it; ojb_hs stays
            // empty unless the site is in a heavy-snow region.
            var ojb_ = new List<string>();
            var ojb_hs = new List<string>();

            // The snow flag is stored on report_ because every later "run twice" loop and the
            // output side depend on whether the heavy-snow collections were filled.
            bool isHeavySnow = IsSnowRegion;
            report_.IsHeavySnowRegion = isHeavySnow;

            report_.Module = e_cad.document.Module;
            report_.Qe_Method = e_cad.Get_QeMethod;

            // A designMode_ of 0 reads the existing-building checker's memo; any other value reads
            // the reinforcement checker's memo.
            ojb_ = designMode_ == 0 ? e_cad._documentManager.ExistingChecker.ReportMemo_Precise : e_cad._documentManager.ReinforceChecker.ReportMemo_Precise;
            if (isHeavySnow) {
                ojb_hs = designMode_ == 0 ? e_cad._documentManager.ExistingChecker.ReportMemo_Precise_heavySnow : e_cad._documentManager.ReinforceChecker.ReportMemo_Precise_heavySnow;
            }

            // row_ is one cursor shared by every section below; each section re-seeds it from its
            // own header, so sections can be parsed in any order relative to their place in the
            // memo.
            int row_ = 0;
            var strs_ = new List<string>();

            #region 通芯（耐力壁線)
            // The wall-line rows are the lines directly after this exact header, up to the first
            // blank or whitespace-only line, and BearingWallLine receives them as raw strings.
            row_ = ojb_.IndexOf("通り芯（耐力壁線）");
            row_++;
            while (true) {
                var _str = ojb_[row_++];
                if (string.IsNullOrWhiteSpace(_str) || _str == "")
                    break;

                strs_.Add(_str);
            }
            report_.bwallLine = new BearingWallLine(strs_);
            #endregion

            #region 外周線
            // The outline block runs from its header up to the line containing the room-use
            // header. Inside it, a story line switches the current story and each OUTLINE row adds
            // one polygon for that story.
            row_ = ojb_.IndexOf("外周線");
            report_.outline_.Clear();
            row_++;

            int analyzeIndex = 0;
            while (true) {
                var _str = ojb_[row_++];
                if (_str.Contains("用途（部屋）"))
                    break;
                var strss_ = _str.Split(',');
                if (strss_[0].Contains("階")) {
                    // Only the first character of the story label is parsed, so "2階" gives story 2
                    // for every polygon that follows until the next story line.
                    analyzeIndex = int.Parse(strss_[0].Substring(0, 1));
                }
                else if (strss_[0] == "OUTLINE") {
                    List<PointF> pos_ = new List<PointF>();
                    // An OUTLINE row holds the point count in field 1 and then x,y pairs from
                    // field 2. For example, "OUTLINE,2,0,0,910,0" gives count 2 and the points
                    // (0,0) and (910,0).
                    foreach (int num_ in Enumerable.Range(0, int.Parse(strss_[1]))) {
                        var index_ = 2 + num_ * 2;
                        pos_.Add(new PointF(float.Parse(strss_[index_]), float.Parse(strss_[index_ + 1])));
                    }
                    // The existing/new marker is read from the last field, so it must come after
                    // all coordinate pairs.
                    bool isExisting_ = strss_.Last().Contains("Existing");
                    report_.outline_.Add(new System.Tuple<int, bool, List<PointF>>(analyzeIndex, isExisting_, pos_));
                }
            }
            #endregion

            #region 部屋
            // Room rows are read until a line mentions either the floor-area header or the
            // load-table header, whichever comes first.
            row_ = ojb_.IndexOf("用途（部屋）");
            report_.room_.Clear();
            row_++;
            analyzeIndex = 0;
            while (true) {
                var _str = ojb_[row_++];
                if (_str.Contains("必要耐力算定用床面積") || _str.Contains("荷重表"))
                    break;
                var strss_ = _str.Split(',');
                if (strss_[0].Contains("階")) {
                    analyzeIndex = int.Parse(strss_[0].Substring(0, 1));
                }
                else if (strss_[0] == "ROOM") {
                    var x1_ = float.Parse(strss_[1]);
                    var y1_ = float.Parse(strss_[2]);
                    var x2_ = float.Parse(strss_[3]);
                    var y2_ = float.Parse(strss_[4]);

                    // The two corners are normalised so the corner order in the memo doesn't
                    // matter: x is the smaller x, y is the larger y, and the sizes are absolute.
                    // For example, corners (910,0) and (0,1820) give RectangleF(0, 1820, 910,
                    // 1820).
                    var x_ = System.Math.Min(x1_, x2_);
                    var y_ = System.Math.Max(y1_, y2_);
                    var width_ = System.Math.Abs(x2_ - x1_);
                    var height_ = System.Math.Abs(y2_ - y1_);

                    // Field 5 is not read; field 6 is the room name and field 7 carries the
                    // existing marker.
                    var room_ = strss_[6].Trim();
                    bool isExisting_ = strss_[7].Contains("Existing");
                    report_.room_.Add(new System.Tuple<int, string, bool, RectangleF>(analyzeIndex, room_, isExisting_, new RectangleF(x_, y_, width_, height_)));
                }
            }
            #endregion

            #region 荷重表、建物の重さ
            // Load table, support weights, vibration characteristic, Ai and demand strength are
            // read only when calcType_ is 2. They go into the normal Ai info and, for heavy snow,
            // into its own copy.
            if (calcType_ == 2) {
                foreach (var num_ in Enumerable.Range(0, isHeavySnow ? 2 : 1)) {
                    var pres_Obj_ = num_ == 0 ? ojb_ : ojb_hs;
                    var aiMethod_ = num_ == 0 ? report_.demandSt_AiInfo_ : report_.demandSt_AiInfo_heavySnow;

                    // Init is called before any rows are appended, so each run adds its tables to
                    // a freshly initialised object.
                    aiMethod_.Init();

                    row_ = pres_Obj_.IndexOf("荷重表");
                    // The +2 skips the header and its column-title row. Each of the following
                    // tables has exactly story_ rows, with two lines skipped between tables. Any
                    // extra or missing line shifts every later table.
                    row_ += 2;
                    foreach (var n in Enumerable.Range(0, story_)) {
                        var val_ = pres_Obj_[row_++].Split(',');
                        var stno_ = int.Parse(val_[0].Substring(0, 1));
                        aiMethod_.WeightTable.Add(new System.Tuple<int, double[]>(stno_, val_.Skip(1).Select(d => double.Parse(d)).ToArray()));
                    }
                    row_ += 2;
                    foreach (var n in Enumerable.Range(0, story_)) {
                        var val_ = pres_Obj_[row_++].Split(',');
                        var stno_ = int.Parse(val_[0].Substring(0, 1));
                        // Only this table turns empty cells into "0" before parsing; in the other
                        // tables an empty field would make double.Parse throw.
                        var dat = val_.Skip(1).Select(d => d == "" ? "0" : d);
                        aiMethod_.SupportW_info.Add(new System.Tuple<int, double[]>(stno_, dat.Select(d => double.Parse(d)).ToArray()));
                    }
                    row_ += 2;
                    // The vibration characteristic is a single row with no story column, so every
                    // field, including the first, is parsed as a number.
                    aiMethod_.VibCharactor = pres_Obj_[row_++].Split(',').Select(d => double.Parse(d)).ToArray();

                    row_ += 2;
                    foreach (var n in Enumerable.Range(0, story_)) {
                        var val_ = pres_Obj_[row_++].Split(',');
                        var stno_ = int.Parse(val_[0].Substring(0, 1));
                        aiMethod_.Calc_Ai.Add(new System.Tuple<int, double[]>(stno_, val_.Skip(1).Select(d => double.Parse(d)).ToArray()));
                    }
                    row_ += 2;
                    foreach (var n in Enumerable.Range(0, story_)) {
                        var val_ = pres_Obj_[row_++].Split(',');
                        var stno_ = int.Parse(val_[0].Substring(0, 1));
                        // Only the first seven values after the story column are kept, so any
                        // extra trailing columns in this table are ignored.
                        aiMethod_.DemandStrength.Add(new System.Tuple<int, double[]>(stno_, val_.Skip(1).Take(7).Select(d => double.Parse(d)).ToArray()));
                    }
                }
            }
            #endregion

            #region 壁構成リスト
            /*
            出力名,壁_厚[mm],壁_FC[N/mm2],壁_筋交Br[mm],壁_筋交N[N/mm],壁_面材(片)['N/mm],壁_面材(両)[N/mm],
                            ,繊維[N/mm],壁_金物[N/mm],柱間_壁種別,柱間_壁名称,柱間_壁耐力[kN],

                    壁パラメーターNo,厚[mm],F環境補正[N/mm2],(以下同様),壁名称
                    0,120,18,90,350;240,320,200;280,0;320,910,
                    1,120,18,90,150;240,240,200;320,0;320,760,  
            */
            row_ = ojb_.IndexOf("壁構成リスト");
            // strs_ is reused from the wall-line section, so it is cleared before collecting wall
            // compositions.
            strs_.Clear();
            // The +2 skips the header and column-title row; the list then ends at the first line
            // without a comma.
            row_ += 2;

            while (true) {
                var _str = ojb_[row_++];
                if (!_str.Contains(','))
                    break;
                strs_.Add(_str);
            }
            Set_WallCompositionList(strs_);
            #endregion

            #region 柱リスト
            /*
            出力名,立面_X[mm],立面_Y[mm],平面_X[mm],平面_Y[mm],処理Flag,壁の種類,"pos(立面平面,X,Y)",Adj_Br,Adj_N,
               Adj_ot,Adj_ot_s,Adj_ot_l,Adj_Fe,Adj_R,K,c,t,B,H,th,A,Offset_Left,ReOffset_Left,

                  柱_配置上の安全率,柱_X,柱_Y,d,C,s,I,Z,種別,
                
                  柱1,1,11,0,13,2920,2920,0,0,0,0,0,0,0,inout,120,90,90,90,14,90,234,120,60,0,0,102,110,0,0,0,0,0,0,0,0,120,90,  
             */
            foreach (var num_ in Enumerable.Range(0, isHeavySnow ? 2 : 1)) {
                // The pillar list is read from both memos; every line after the header up to the
                // joint-list header is passed through unfiltered, title rows included.
                var pres_Obj_ = num_ == 0 ? ojb_ : ojb_hs;

                row_ = pres_Obj_.IndexOf("柱リスト");
                strs_.Clear();

                row_++;
                while (true) {
                    var _str = pres_Obj_[row_++];
                    if (_str.Contains("柱接合部リスト"))
                        break;
                    strs_.Add(_str);
                }
                // The second argument tells Set_PillerList whether the rows come from the
                // heavy-snow memo.
                Set_PillerList(strs_, num_ == 1);
            }
            #endregion

            #region 柱接合部リスト
            /*
            出力名,"pos(立面平面,X,Y)",Sx[mm],Sy[mm],Lx[mm],Ly[mm],
                kjt,"処理Flag - 仕口のチェック区分 -pos -大梁/中梁/小梁"
                "処理Flag - 仕口の脚部のチェック区分 -pos -大梁/中梁/小梁"
                "処理Flag - 仕口の接合部のチェック区分 -pos -大梁/中梁/小梁"
                Adj_joint,Lb[mm],s-Area pos[cm2],s-Area Lb[cm2],s-Area Ll[cm2],s-Area Lj[cm2],t-Area Lb[cm2],t-Area Ll[cm2],t-Area Lj[cm2],

                    柱接合部番号,仕口位置,柱x,柱y,仕口長x,仕口長y,
                    2_JO,上,2,3,910,820,

                */
            row_ = ojb_.IndexOf("柱接合部リスト");
            // Pillar joints are read only from the normal memo, using the same header +2, "stop at
            // the first comma-less line" rule as the wall compositions.
            strs_.Clear();
            row_ += 2;

            while (true) {
                var _str = ojb_[row_++];
                if (!_str.Contains(','))
                    break;
                strs_.Add(_str);
            }
            Set_PillarJointList(strs_);
            #endregion

            #region 壁の耐力算定
            // Set_Spoil runs with designMode_ before the wall strengths are read.
            Set_Spoil(designMode_);
            foreach (var num_ in Enumerable.Range(0, isHeavySnow ? 2 : 1)) {
                var pres_Obj_ = num_ == 0 ? ojb_ : ojb_hs;

                // Wall strengths are grouped by "story/direction" header lines such as "1階X方向".
                // Rows between two headers form one WallStrength_precise, and the last group is
                // closed by the first blank line.
                row_ = pres_Obj_.IndexOf("壁の耐力");
                if (num_ == 0) {
                    report_.wallStrengths_pre.Clear();
                }
                else {
                    report_.wallStrengths_pre_heavySnow.Clear();
                }

                row_++;
                var analyzeIndex_ = 1;
                // These defaults apply only to rows that come before the first story/direction
                // header.
                string dirStr_ = "X";

                List<System.Tuple<int, string, List<string>>> list_ = new List<System.Tuple<int, string, List<string>>>();
                while (true) {
                    var _str = pres_Obj_[row_++];
                    var vals_ = _str.Split(',');

                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        // A blank line with no pending rows ends the section without adding an
                        // empty group.
                        if (!list_.Any()) break;
                        if (num_ == 0) {
                            report_.wallStrengths_pre.Add(new WallStrength_precise(list_));
                        }
                        else {
                            report_.wallStrengths_pre_heavySnow.Add(new WallStrength_precise(list_));
                        }
                        break;
                    }
                    else if (vals_.Length == 1 && vals_[0].Contains("階") && vals_[0].Contains("方向")) {
                        analyzeIndex_ = int.Parse(vals_[0].Substring(0, 1));
                        // Any header without "X" is treated as the Y direction here, unlike the
                        // wall list, which also allows "XY".
                        dirStr_ = vals_[0].Contains("X") ? "X" : "Y";
                        if (list_.Any()) {
                            if (num_ == 0) {
                                report_.wallStrengths_pre.Add(new WallStrength_precise(list_));
                            }
                            else {
                                report_.wallStrengths_pre_heavySnow.Add(new WallStrength_precise(list_));
                            }
                        }

                        list_.Clear();
                        // The extra increment skips the column-title line that follows each
                        // story/direction header.
                        row_++;
                    }
                    else
                        list_.Add(new System.Tuple<int, string, List<string>>(analyzeIndex_, dirStr_, vals_.ToList()));
                }
            }

            #endregion

            #region 壁リスト
            /*
            壁番号,壁構成,Sx[mm],Sy[mm],Ex[mm],Ey[mm],(x_min),(y_min),(x_max),(y_max),

                柱間_Ex*Ey (1cm),柱間_耐力 凡例,柱間_壁構成 , //凡例は出力に使用
                                                    出力用壁番号-壁名称-Flag-inout-鉄筋,Br本数,壁厚-筋交Br-柱間_壁迄の距離Lw,FC,筋交N,面材(片),面材(両),
                2_X_1,筋交(90・両)60×90,x,筋交(90・両)"60×90N×2",0.18125,,0.18125,1_90,8,90,0.12,350,0,0,0,1,  
            */
            foreach (var num_ in Enumerable.Range(0, isHeavySnow ? 2 : 1)) {
                // The wall list uses the same grouping as the wall strengths, but a header naming
                // neither X nor Y gives direction "XY". Column-title rows are dropped by matching
                // their text instead of being skipped by count.
                var wList = num_ == 0 ? report_.wallList_pre : report_.wallList_pre_heavySnow;

                var pres_Obj_ = num_ == 0 ? ojb_ : ojb_hs;

                row_ = pres_Obj_.IndexOf("壁リスト");
                wList.Clear();

                var list_ = new List<System.Tuple<int, string, List<string>>>();
                row_++;

                var analyzeIndex_ = 1;
                string dirStr_ = "X";

                while (true) {
                    var _str = pres_Obj_[row_++];


                    var vals__ = _str.Split(',');
                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        if (!list_.Any()) break;
                        wList.Add(new WallList_Precise(list_));
                        break;
                    }
                    else if (vals__.Length == 1 && vals__[0].Contains("階") && vals__[0].Contains("方向")) {
                        if (list_.Any()) {
                            wList.Add(new WallList_Precise(list_));
                        }
                        list_.Clear();

                        analyzeIndex_ = int.Parse(vals__[0].Substring(0, 1));
                        if (vals__[0].Contains("X"))
                            dirStr_ = "X";
                        else if (vals__[0].Contains("Y"))
                            dirStr_ = "Y";
                        else
                            dirStr_ = "XY";
                    }
                    else if (!_str.Contains("壁番号,壁構成,Sx[mm],Sy[mm],Ex[mm],Ey[mm],")) {
                        list_.Add(new System.Tuple<int, string, List<string>>(analyzeIndex_, dirStr_, vals__.ToList()));
                    }
                }
            }
            // This snapshot of the normal-memo wall list drives the diagonal-wall and opening-wall
            // sections; the heavy-snow wall list is used only for non-opening walls.
            var wList_Precise = report_.wallList_pre.ToList();
            #endregion

            #region 開口部リスト
            /*
            開口部番号,壁構成,Sx[mm],Sy[mm],Ex[mm],Ey[mm],(x_min),(y_min),(x_max),(y_max),

                柱間_Ex*Ey  (1cm),柱間_耐力 凡例,柱間_開口部の種類 , //凡例は出力に使用
                                                開口部の名称　出力用開口部番号-壁名称-Flag-inout-鉄筋,Br本数
                                                開口幅[mm],開口高さ[mm],開口垂れ壁高さ[mm],開口壁種類(inout),
                壁種類(3),開口壁筋交(片・両)(18・240),

                1_壁_2,ガラス,1_壁_2_ガラス,460,3320,0.15,2.685,2.23,450,1980,350,out,
            */
            report_.openingInfo_Precises.Clear();

            // FindIndex with Contains is used, so this header line may carry extra text or
            // trailing commas.
            row_ = ojb_.FindIndex(d => d.Contains("開口部リスト"));
            strs_.Clear();

            row_++;
            var openStory_ = 1;
            string dir_ = "X";

            while (true) {
                var _str = ojb_[row_++];
                var str_vals_ = _str.Split(',');
                if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                    if (!strs_.Any())
                        break;
                    // Groups work as in the wall list: a story/direction header closes the
                    // previous group, and the first blank line closes the last one.
                    report_.openingInfo_Precises.Add(new OpeningInfo_precise(openStory_, dir_, strs_));
                    break;
                }
                else if (str_vals_.Length == 1 && str_vals_[0].Contains("階") && str_vals_[0].Contains("方向")) {
                    if (strs_.Any())
                        report_.openingInfo_Precises.Add(new OpeningInfo_precise(openStory_, dir_, strs_));

                    strs_.Clear();

                    openStory_ = int.Parse(str_vals_[0].Substring(0, 1));
                    if (str_vals_[0].Contains("X"))
                        dir_ = "X";
                    else if (str_vals_[0].Contains("Y"))
                        dir_ = "Y";
                    else
                        dir_ = "XY";
                }
                else if (!_str.Contains("開口部番号,壁構成,Sx[mm],")) {
                    strs_.Add(_str);
                }
            }
            #endregion

            #region 無開口壁・開口壁耐力
            report_.diagonalWallInfos.Clear();

            #region 床倍率
            // Groups with direction "XY" are the diagonal walls. dia_elmNo keeps their element
            // numbers so the opening-wall section can leave those elements out.
            var diaWall = wList_Precise.Where(d => d.Direct.Contains("XY"));
            var dia_elmNo = diaWall.Select(d => d.Info.Select(s => s.No)).ToList();
            if (diaWall.Any()) {
                foreach (var wall_ in diaWall) {
                    foreach (var info_ in wall_.Info.Where(d => d.IsEnableOpen == false)) {
                        // Only entries with IsEnableOpen false become diagonal-wall records. The
                        // number is the text before the first underscore, so "3_2" is stored as 3.
                        report_.diagonalWallInfos.Add(new DiagonalWallInfo() {
                            Story = wall_.Story,
                            Direct = info_.MainDirection,
                            No = int.Parse(info_.No.Split('_').First()),
                            Comp = info_.Name,
                            PillarNo = info_.PillarNo,
                            PosS = new PointF((float)info_.Sx, (float)info_.Sy),
                            PosE = new PointF((float)info_.Ex, (float)info_.Ey),
                            L = new double[] { info_.Lx, info_.Ly },
                            Sw = info_.Sw,
                            Sw2 = info_.Sw2,
                            Fw = info_.Fw,
                            Fw2 = info_.Fw2,
                            angle = info_.Angle,
                            BaseType = info_.BaseSpec.ToString(),
                            Kj = info_.Kj,
                            Kj2 = info_.Kj2,
                            Ls = new double[] { info_.Lsx, info_.Lsy }
                        });
                    }
                }
                // HasDiagonalWall is only ever set to true here, never reset, so it reflects any
                // diagonal wall found in this or an earlier run on the same report_.
                if (report_.diagonalWallInfos.Any())
                    report_.HasDiagonalWall = true;
            }
            #endregion

            #region 無開口壁
            // Non-opening wall strengths are built for each memo from its own wall list and
            // wall-strength groups, leaving out the "XY" diagonal groups.
            foreach (var num_ in Enumerable.Range(0, isHeavySnow ? 2 : 1)) {
                var wList = num_ == 0 ? report_.wallList_pre : report_.wallList_pre_heavySnow;
                var nList = num_ == 0 ? report_.nonOpenWallStrengths : report_.nonOpenWallStrengths_heavySnow;
                nList.Clear();

                var wPre_List = num_ == 0 ? report_.wallStrengths_pre : report_.wallStrengths_pre_heavySnow;

                foreach (var w_ in wList.Where(d => d.Direct.Contains("XY") == false)) {
                    NonOpenWallStrength nsw_ = new NonOpenWallStrength();
                    nsw_.Story = w_.Story;
                    nsw_.Direct = w_.Direct;
                    nsw_.Info = new List<NonOpenWall_Info>();
                    nsw_.Sig_AreaQw = new double[3];
                    // Entries whose name contains "─" are excluded.
                    foreach (var info_ in w_.Info.Where(d => d.Name.Contains("─") == false)) {
                        // The strength group with the same story and direction is looked up, then
                        // its first "無開口壁" entry whose number contains info_.No as a substring.
                        // Entries with no match are silently dropped.
                        var wPrel_Info = wPre_List.FirstOrDefault(d => d.Story == w_.Story && d.Direct == w_.Direct).Info.FirstOrDefault(c => c.OpenType.Contains("無開口壁") && c.No.Contains(info_.No));
                        if (wPrel_Info != null) {
                            nsw_.Info.Add(new NonOpenWall_Info {
                                Pos = wPrel_Info.Pos,
                                No = int.Parse(info_.No),
                                Name = wPrel_Info.Name,
                                PillarNo = info_.PillarNo,
                                BaseSpec = info_.BaseSpec,
                                Fw = wPrel_Info.Fw,
                                IsReinforce = wPrel_Info.IsReinforce,
                                IsReverse = wPrel_Info.IsReverse,
                                Kj = wPrel_Info.Kj,
                                L = nsw_.Direct.Contains("X") ? info_.Lx : info_.Ly,
                                Qwi = wPrel_Info.Qw,
                                Sw = wPrel_Info.Sw
                            });
                        }
                    }
                    // A story/direction group is kept only if at least one entry was matched, so
                    // nList never holds empty groups.
                    if (nsw_.Info.Any())
                        nList.Add(nsw_);
                }
            }
            #endregion

            #region 開口壁
            // Opening-wall strengths are built only from the normal memo, and from every direction
            // group, including "XY". Diagonal elements are removed by number in the filter below.
            var openWall = report_.openWallStrengths;
            openWall.Clear();
            foreach (var w_ in wList_Precise) {
                OpenWallStrength oStrength_ = new OpenWallStrength();
                oStrength_.Story = w_.Story;
                oStrength_.Direct = w_.Direct;
                oStrength_.Info = new List<OpenWall_Info>();
                oStrength_.Sig_AreaQe = new double[3];

                var wPre_ = report_.wallStrengths_pre;
                // Entries named with "─" are excluded, and so are any whose number equals a number
                // listed in a diagonal-wall group.
                foreach (var info_ in w_.Info.Where(d => d.Name.Contains("─") == false &&
                                                            dia_elmNo.Exists(s => s.Contains(d.No)) == false
                                                            )) {
                    // An underscored number such as "4_2" is one segment of wall 4. Only the first
                    // segment seen adds an entry, because the Any check deduplicates by the base
                    // number.
                    if (info_.No.Contains("_")) {
                        var no_str_ = info_.No.Split('_').First();
                        if (!oStrength_.Info.Any(d => d.No == int.Parse(no_str_))) {
                            var chareWall_ = wPre_.FirstOrDefault(d => d.Story == w_.Story && d.Direct == w_.Direct).Info.FirstOrDefault(c => c.No.Contains(no_str_));
                            if (chareWall_ != null) {
                                // A strength entry typed "無開口壁" is left to the non-opening section
                                // and skipped here.
                                if (chareWall_.OpenType == "無開口壁")
                                    continue;
                                oStrength_.Info.Add(new OpenWall_Info() {
                                    Pos = chareWall_.Pos,
                                    No = int.Parse(chareWall_.No),
                                    Name = chareWall_.OpenType,
                                    PillarNo = chareWall_.PillarNo,
                                    Fw = info_.Fw,
                                    IsReinforce = chareWall_.IsReinforce,
                                    L = chareWall_.L,
                                    Qei = chareWall_.Qw
                                });
                            }
                        }
                    }
                    else {
                        // Plain numbers are matched by substring against the strength entries, and
                        // the first match is used.
                        var chareWall_ = wPre_.FirstOrDefault(d => d.Story == w_.Story && d.Direct == w_.Direct).Info.FirstOrDefault(c => c.No.Contains(info_.No));
                        if (chareWall_ != null) {
                            if (chareWall_.OpenType == "無開口壁")
                                continue;
                            oStrength_.Info.Add(new OpenWall_Info() {
                                Pos = chareWall_.Pos,
                                No = int.Parse(info_.No),
                                Name = chareWall_.OpenType,
                                PillarNo = info_.PillarNo,
                                Fw = info_.Fw,
                                IsReinforce = chareWall_.IsReinforce,
                                L = chareWall_.L,
                                Qei = chareWall_.Qw
                            });
                        }
                    }
                }
                // Only groups with at least one opening-wall entry are kept.
                if (oStrength_.Info.Any())
                    openWall.Add(oStrength_);
            }
            #endregion
            #endregion
            #region 剛性率算定
            // Building weight and floor loads are read only when calcType_ is 1.
            if (calcType_ == 1) {
                #region 建物の重さ＆階,床荷重
                /*
                建物の重さ,小屋裏物置,積雪,家具,物置,ピアノ,
              重さ,79.04,1.34,3.78,0.05,0.05,
                */
                row_ = ojb_.FindIndex(d => d.Contains("建物の重さ"));
                // Each row up to the first blank contributes only its field 1. For a row
                // "重さ,79.04,1.34,..." that is 79.04.
                strs_.Clear();

                row_++;
                while (true) {
                    var _str = ojb_[row_++];
                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        break;
                    }
                    strs_.Add(_str.Split(',')[1]);
                }
                report_.Other_factor = strs_.Select(d => double.Parse(d)).ToArray();

                /*
                階,床荷重[kN/m2],係数,K
                    1,0.98,1,0.98
                */
                row_ = ojb_.IndexOf("階,床荷重[kN/m2],係数,K");
                row_++;
                report_.Other_floor.Clear();
                while (true) {
                    var _str = ojb_[row_++];
                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        break;
                    }
                    var vals_ = _str.Split(',');
                    // For example, "1,0.98,1,0.98" is stored as story 1 with values [0.98, 1,
                    // 0.98].
                    report_.Other_floor.Add(new System.Tuple<int, double[]>(int.Parse(vals_[0]), vals_.Skip(1).Select(d => double.Parse(d)).ToArray()));
                }
                #endregion
            }

            #region 剛性率による低減係数
            /*
            剛性率による低減係数,,,,,
            ,有効壁量算定高さH<3,,,有効壁量算定高さH≧3,,
                ,平均値,8.26,,平均値,,
                階,Rs,Fs,Ds,Rs,Fs,Ds
                1階X,8.26,21.41,0.6,-1,35.99,-1


            */
            foreach (var num_ in Enumerable.Range(0, isHeavySnow ? 2 : 1)) {
                // The stiffness reduction table has two blocks, X first and then Y, each ended by
                // a blank line. Both memos are read when heavy snow applies.
                var pres_Obj_ = num_ == 0 ? ojb_ : ojb_hs;
                var sDist = num_ == 0 ? report_.stiffDist : report_.stiffDist_heavySnow;
                sDist.Clear();

                row_ = pres_Obj_.IndexOf("剛性率による低減係数");
                row_++;
                foreach (var x_ in Enumerable.Range(0, 2)) {
                    StiffnessDistribution target_ = new StiffnessDistribution() { IsDirectX = x_ == 0, data = new List<System.Tuple<int, double[]>>() };

                    // Two lines are skipped at the start of each block; for Y this counts from the
                    // line after the X block's terminating blank.
                    row_ += 2;

                    while (true) {
                        var _str = pres_Obj_[row_++];
                        var vals_ = _str.Split(',');
                        if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                            break;
                        }

                        if (vals_[0] == "平均値") {
                            // A row whose first field is exactly "平均値" gives the block's average
                            // from field 4.
                            target_.Average = double.Parse(vals_[4]);
                        }
                        else {
                            var index_ = int.Parse(vals_[0].Substring(0, 1));
                            // Other rows take the story from the first character and the next six
                            // numbers. For example, "1階X,8.26,21.41,0.6,-1,35.99,-1" becomes (1,
                            // [8.26, 21.41, 0.6, -1, 35.99, -1]).
                            var vals__ = vals_.Skip(1).Take(6).Select(d_ => double.Parse(d_)).ToArray();

                            target_.data.Add(new System.Tuple<int, double[]>(index_, vals__));
                        }
                    }
                    if (num_ == 0) {
                        report_.stiffDist.Add(target_);
                    }
                    else {
                        report_.stiffDist_heavySnow.Add(target_);
                    }
                }
            }
            #endregion

            // Demand strength, eccentricity, superstructure score and the building overview are
            // handled once per memo inside this loop.
            foreach (var num_ in Enumerable.Range(0, isHeavySnow ? 2 : 1)) {
                var pres_Obj_ = num_ == 0 ? ojb_ : ojb_hs;

                #region 必要耐力
                /*
                    建物面積の算定,,,,,,
                        階,合計[m2],床面積[m2],下屋面積[m2],小屋裏物置[m2],CB×0.4[m2],CB[m2]
                        煉瓦 1階,79.04,79.04,0,0,0,0

                        ,,,,青森県,建物規模立,, 0,位置,,建物規模,Ｚ,割増,
                        ,,,,立地特性,面積,2F Ave,階数等,,高さ13,地盤種別,積雪割増,
                        ,,,必要耐力設定,0.98,35.95,1.96,階数2,,m,2_4_8,軟弱/非軟弱,短辺/非短辺,

                        階,必要耐力[kN],床荷重[kN/m2],積雪荷重[kN/m2],Z,軟弱地盤割増,短辺割増,混構造割増
                            1,27.3,0.49,0.25,0.98,0.15,0,0
                            2,13.65,0.49,0,0.98,0.15,0,0
                */
                if (calcType_ == 1) {
                    row_ = pres_Obj_.IndexOf("階,合計[m2],床面積[m2],下屋面積[m2],小屋裏物置[m2],CB×0.4[m2],CB[m2]");
                    // ojb_ is reused as a slice: story_ floor-area rows followed by story_ demand
                    // rows. For 2 stories, Set_DemandStrength gets 4 lines in that order.
                    ojb_ = pres_Obj_.Skip(row_ + 1).Take(story_).ToList();

                    row_ = pres_Obj_.IndexOf("階,必要耐力[kN],床荷重[kN/m2],積雪荷重[kN/m2],Z,軟弱地盤割増,短辺割増,混構造割増");
                    ojb_.AddRange(pres_Obj_.Skip(row_ + 1).Take(story_));
                    Set_DemandStrength(ojb_, num_ == 1);
                }
                #endregion

                #region 偏心率算定
                /*
                重心の算定
                    階・フレーム番号,平面_X[mm],平面_Y[mm],重量[kn],重心[mm],,重心[mm],
                    1,0.00,1365.00,26.34,"357,848,378,795——89,4,347,856——166,2,356,844"
                    ,,,,"698,4,357,841——726,2,340,793"

                    合計,357.94,842.11,79.04,,

                重心位置の算定
                        階,x[mm],y[mm],
                        1,357.94,842.11,

                剛心の算定
                        階・方向,壁番号,Kx[kn/cm],Ky[kn/cm],Kr[kn/cm*rad],Lx[m],Ly[m],Kry[kN/cm*rad],Xcsi[cm],Ycsi[cm],
                        1X,1,0,22.12,614850,2.5800,7.8856,614850,49.69,0.00,
                        1X,2,4.43,0,-365700,1.9000,13.6500,0,0.00,0.00,

                        合計,5.04,23.29,0,23.29,

                偏心率の算定
                    階・方向,Rex[cm],Rey[cm],ey[cm],r(1－Kdx)[cm],ex[cm],re(1－Kdy)[cm],ey[cm],rex[cm],rey[cm],
                    1X,26.34,2.78,49.69,26.34,0.00,2.78,49.69,0.000000,0.000004

                偏心率と床仕様による低減係数
                            建物全体で2階建以上の場合【略算法】,,,,
                    階,床仕様の床倍率,水平構面種別,偏心率による床倍率低減係数,低減係数Kfl,,
                    2,1.8,2,5,0.30,,
                            1/8を超える値,1/8以下══════════,,

                階・方向,偏心率,低減係数eKfl
                    1X,0.000950,0.50
                    1Y,0.000001,1.00
                    2X,1.157488,0.00
                    2Y,0.000000,1.00
                */
                #region 重心の算定
                if (num_ == 0) {
                    report_.eccentricity.preWeightCenters.Clear();
                }
                else {
                    report_.eccentricity_heavySnow.preWeightCenters.Clear();
                }

                // Weight-centre rows start two lines after the header. A line containing "階" sets
                // the story, lines containing "番号" are ignored, and a "合計" line closes the story's
                // group.
                row_ = pres_Obj_.IndexOf("重心の算定");
                row_ += 2;
                var floorNo_ = 0;
                var tmpDataList_ = new List<System.Tuple<string, double[]>>();

                while (true) {
                    var _str = pres_Obj_[row_++];
                    var vals_ = _str.Split(',');
                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        break;
                    }

                    if (_str.Contains("階")) {
                        floorNo_ = int.Parse(vals_[0].Substring(0, 1));
                    }
                    else if (!_str.Contains("番号")) {
                        if (_str.Contains("合計")) {
                            if (num_ == 0) {
                                // ToList stores a copy, so clearing tmpDataList_ afterwards does
                                // not empty the stored group.
                                report_.eccentricity.preWeightCenters.Add(new PreWeightCenter() { Story = floorNo_, Data = tmpDataList_.ToList() });
                            }
                            else {
                                report_.eccentricity_heavySnow.preWeightCenters.Add(new PreWeightCenter() { Story = floorNo_, Data = tmpDataList_.ToList() });
                            }
                            tmpDataList_.Clear();
                        }
                        else {
                            // The element number must parse as an integer even though the stored
                            // key is the trimmed text. Empty fields are dropped before the numbers
                            // are parsed.
                            var elmNo_ = int.Parse(vals_[0]);
                            var vals__ = vals_.Skip(1).Where(d => !string.IsNullOrEmpty(d)).Select(d => double.Parse(d)).ToList();
                            tmpDataList_.Add(new System.Tuple<string, double[]>(vals_[0].Trim(), vals__.ToArray()));
                        }
                    }
                }

                /*
                            重心位置の算定
                                    階,x[mm],y[mm],
                                    1,357.94,842.11,

                */

                if (num_ == 0) {
                    report_.eccentricity.WeightCenterInfo.Clear();
                }
                else {
                    report_.eccentricity_heavySnow.WeightCenterInfo.Clear();
                }

                // The centre positions are exactly story_ rows starting two lines after this
                // header, e.g. "1,357.94,842.11" gives story 1 with [357.94, 842.11].
                row_ = pres_Obj_.IndexOf("重心位置の算定") + 2;

                foreach (var _str in pres_Obj_.Skip(row_).Take(story_)) {
                    var vals_ = _str.Split(',');
                    floorNo_ = int.Parse(vals_[0].Substring(0, 1));

                    if (num_ == 0) {
                        report_.eccentricity.WeightCenterInfo.Add(new System.Tuple<int, List<double>>(floorNo_, vals_.Skip(1).Select(d => double.Parse(d)).ToList()));
                    }
                    else {
                        report_.eccentricity_heavySnow.WeightCenterInfo.Add(new System.Tuple<int, List<double>>(floorNo_, vals_.Skip(1).Select(d => double.Parse(d)).ToList()));
                    }
                }
                #endregion
                #region 剛心の算定
                /*
                剛心の算定
                        階・方向,壁番号,Kx[kn/cm],Ky[kn/cm],Kr[kn/cm*rad],Lx[m],Ly[m],Kry[kN/cm*rad],Xcsi[cm],Ycsi[cm],
                        1X,1,0,22.12,614850,2.5800,7.8856,614850,49.69,0.00,
                        1X,2,4.43,0,-365700,1.9000,13.6500,0,0.00,0.00,

                        合計,5.04,23.29,0,23.29,
                */
                if (num_ == 0) {
                    report_.eccentricity.stiffCenterInfos.Clear();
                }
                else {
                    report_.eccentricity_heavySnow.stiffCenterInfos.Clear();
                }

                // Stiffness-centre rows are grouped the same way as the weight centres. floorNo_
                // and dir_Str_ carry over from row to row until a line containing "階" resets them.
                row_ = pres_Obj_.IndexOf("剛心の算定");
                row_++;
                tmpDataList_.Clear();
                var dir_Str_ = string.Empty;
                while (true) {
                    var _str = pres_Obj_[row_++];
                    var vals_ = _str.Split(',');
                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        break;
                    }
                    if (_str.Contains("階")) {
                        floorNo_ = int.Parse(vals_[0].Substring(0, 1));
                        dir_Str_ = vals_[0].Contains("X") ? "X" : "Y";
                    }
                    else if (!_str.Contains("壁番号")) {
                        if (_str.Contains("合計")) {
                            // A total row keeps its non-empty fields from index 2 on, and the
                            // third of those is the stiffness centre. For "合計,5.04,23.29,0,23.29",
                            // the values are [23.29, 0, 23.29], StiffCenter is 23.29 and Sig_Data
                            // is [23.29, 0].
                            var tmp__ = vals_.Skip(2).Where(d => !string.IsNullOrEmpty(d)).Select(d => double.Parse(d)).ToList();
                            var stc_ = tmp__[2];
                            tmp__.RemoveAt(2);
                            if (num_ == 0) {
                                report_.eccentricity.stiffCenterInfos.Add(new StiffCenterInfo() { Story = floorNo_, Direct = dir_Str_, Data = tmpDataList_.ToList(), Sig_Data = tmp__.ToArray(), StiffCenter = stc_ });
                            }
                            else {
                                report_.eccentricity_heavySnow.stiffCenterInfos.Add(new StiffCenterInfo() { Story = floorNo_, Direct = dir_Str_, Data = tmpDataList_.ToList(), Sig_Data = tmp__.ToArray(), StiffCenter = stc_ });
                            }
                            tmpDataList_.Clear();
                        }
                        else {
                            var data_ = vals_.Skip(1).Where(d => !string.IsNullOrEmpty(d)).Select(d => double.Parse(d)).ToList();
                            tmpDataList_.Add(new System.Tuple<string, double[]>(vals_[0].Trim(), data_.ToArray()));
                        }
                    }
                }
                #endregion
                #region 偏心率の算定
                /*
                偏心率の算定
                    階・方向,Rex[cm],Rey[cm],ey[cm],r(1－Kdx)[cm],ex[cm],re(1－Kdy)[cm],ey[cm],rex[cm],rey[cm],
                    1X,26.34,2.78,49.69,26.34,0.00,2.78,49.69,0.000000,0.000004
                */
                if (num_ == 0) {
                    report_.eccentricity.Re.Clear();
                }
                else {
                    report_.eccentricity_heavySnow.Re.Clear();
                }

                // Eccentricity rows start two lines after the header, e.g. "1X,26.34,..." gives
                // story 1, direction "X" and every later field as a number.
                row_ = pres_Obj_.IndexOf("偏心率の算定") + 2;
                while (true) {
                    var _str = pres_Obj_[row_++];
                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        break;
                    }
                    var vals_ = _str.Split(',');
                    floorNo_ = int.Parse(vals_[0].Substring(0, 1));
                    dir_Str_ = vals_[0].Contains("X") ? "X" : "Y";
                    var datas_ = vals_.Skip(1).Select(d => double.Parse(d)).ToArray();
                    if (num_ == 0) {
                        report_.eccentricity.Re.Add(new System.Tuple<int, string, double[]>(floorNo_, dir_Str_, datas_));
                    }
                    else {
                        report_.eccentricity_heavySnow.Re.Add(new System.Tuple<int, string, double[]>(floorNo_, dir_Str_, datas_));
                    }
                }

                /*
                偏心率と床仕様による低減係数
                            建物全体で2階建以上の場合【略算法】,,,,
                    階,床仕様の床倍率,水平構面種別,偏心率による床倍率低減係数,低減係数Kfl,,
                    2,1.8,2,5,0.30,,
                            1/8を超える値,1/8以下══════════,,

                階・方向,偏心率,低減係数eKfl
                    1X,0.000950,0.50
                    1Y,0.000001,1.00
                    2X,1.157488,0.00
                    2Y,0.000000,1.00
                */
                if (num_ == 0) {
                    report_.eccentricity.eKfl.Clear();
                }
                else {
                    report_.eccentricity_heavySnow.eKfl.Clear();
                }

                // The floor-ratio lines start two lines after this header and end only at an
                // exactly empty line; a whitespace-only line would be collected.
                row_ = pres_Obj_.IndexOf("偏心率と床仕様による低減係数") + 2;

                var floorRatio_List = new List<string>();
                if (num_ == 0) {
                    while (true) {
                        var _str = pres_Obj_[row_++];
                        if (_str == "") {
                            break;
                        }
                        floorRatio_List.Add(_str);
                    }
                    // Both branches collect the lines the same way and differ only in which
                    // eccentricity object receives the FloorStiffRatio_Average_Precise.
                    report_.eccentricity.fStiffR_ave = new FloorStiffRatio_Average_Precise(floorRatio_List);
                }
                else {
                    while (true) {
                        var _str = pres_Obj_[row_++];
                        if (_str == "") {
                            break;
                        }
                        floorRatio_List.Add(_str);
                    }
                    report_.eccentricity_heavySnow.fStiffR_ave = new FloorStiffRatio_Average_Precise(floorRatio_List);
                }

                row_ = pres_Obj_.IndexOf("階・方向,偏心率,低減係数eKfl");
                while (true) {
                    // The pre-increment starts reading at the line after the column-title row.
                    var _str = pres_Obj_[++row_];
                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        break;
                    }
                    var vals_ = _str.Split(',');
                    floorNo_ = int.Parse(vals_[0].Substring(0, 1));
                    dir_Str_ = vals_[0].Contains("X") ? "X" : "Y";
                    if (num_ == 0) {
                        // Each row becomes (story, direction, eccentricity, eKfl), e.g.
                        // "1X,0.000950,0.50" gives (1, "X", 0.00095, 0.5).
                        report_.eccentricity.eKfl.Add(new System.Tuple<int, string, double, double>(floorNo_, dir_Str_, double.Parse(vals_[1]), double.Parse(vals_[2])));
                    }
                    else {
                        report_.eccentricity_heavySnow.eKfl.Add(new System.Tuple<int, string, double, double>(floorNo_, dir_Str_, double.Parse(vals_[1]), double.Parse(vals_[2])));
                    }
                }
                #endregion
                #endregion

                #region 上部構造評点
                /*
                Subject to x_force!!!!!,,,,,,,,
                上部構造評点,偏心/rex/rey,RL,RP,altA,,,
                1F,0.001/26.34/2.78,0.750,0.500,1(x方向 - 0.16837085152748534),,,
                2F,1.157/5.04/23.29,0.750,0.500,1(x方向 - 1.0125),,,
                1F,0.000/26.34/2.78,1.000,0.500,1(y方向 - 3.0323987487238853),,,
                2F,0.000/5.04/23.29,1.000,0.500,1(y方向 - 3.0323987487238853),,,

                */
                row_ = pres_Obj_.IndexOf("上部構造評点");
                // ojb_ is overwritten again with the score rows: two per story, starting two lines
                // after the header.
                ojb_ = pres_Obj_.Skip(row_ + 2).Take(story_ * 2).ToList();
                Set_SuperStJudgePoint(ojb_, num_ == 1);
                #endregion

                #region 建物概要
                // The overview is rebuilt on every pass of the memo loop with the same calcType_.
                Set_BuildingOverview_Precise(calcType_);
                #endregion
            }

            Set_PrecisionComment();
            #endregion

            #region ResultMemo

            // ojb_ is reloaded because the demand-strength and score steps replaced it with short
            // slices, and the cost section below needs the full memo.
            ojb_ = designMode_ == 0 ? e_cad._documentManager.ExistingChecker.ReportMemo_Precise : e_cad._documentManager.ReinforceChecker.ReportMemo_Precise;
            if (isHeavySnow) {
                ojb_hs = designMode_ == 0 ? e_cad._documentManager.ExistingChecker.ReportMemo_Precise_heavySnow : e_cad._documentManager.ReinforceChecker.ReportMemo_Precise_heavySnow;
            }
            #endregion

            var strList_ = new List<string>();
            // For a presentation sheet, the score rows are collected from three memos (existing
            // general simple, existing precise and reinforcement precise), in normal and
            // heavy-snow variants. Each row is prefixed with the memo and snow indices, e.g.
            // "1,0,1F,...".
            if (IsPresenCeate) {
                foreach (var num1_ in Enumerable.Range(0, 3)) {
                    foreach (var num2_ in Enumerable.Range(0, isHeavySnow ? 2 : 1)) {
                        var strList__ = new List<string>();
                        switch (num1_) {
                            case 0:
                                strList__ = num2_ == 0 ? e_cad._documentManager.ExistingChecker.ReportMemo_GeneSimple : e_cad._documentManager.ExistingChecker.ReportMemo_GeneSimple_heavySnow;
                                break;
                            case 1:
                                strList__ = num2_ == 0 ? e_cad._documentManager.ExistingChecker.ReportMemo_Precise : e_cad._documentManager.ExistingChecker.ReportMemo_Precise_heavySnow;
                                break;
                            case 2:
                                strList__ = num2_ == 0 ? e_cad._documentManager.ReinforceChecker.ReportMemo_Precise : e_cad._documentManager.ReinforceChecker.ReportMemo_Precise_heavySnow;
                                break;
                        }
                        row_ = strList__.IndexOf("上部構造評点");
                        foreach (var str_ in strList__.Skip(row_ + 2).Take(story_ * 2)) {
                            strList_.Add(string.Format("{0},{1},{2}", num1_, num2_, str_));
                        }
                    }
                }
            }

            #region 概算補強費用
            // The approximate reinforcement costs exist only when calcType_ is 1 and the
            // reinforcement memo is in use. Rows start two lines after the header and end at the
            // first blank.
            if (calcType_ == 1 && designMode_ == 1) {
                row_ = ojb_.IndexOf("概算補強費用");
                row_ += 2;
                strs_.Clear();
                while (true) {
                    var _str = ojb_[row_++];
                    if (string.IsNullOrWhiteSpace(_str) || _str == "") {
                        break;
                    }
                    strs_.Add(_str);
                }
                report_.approximateCosts.Clear();
                foreach (var str_ in strs_) {
                    var vals_ = str_.Split(',');
                    // Rows whose first field is one character or shorter, or contains "合計", are
                    // not stored as cost items; fields 1 to 5 must be numeric.
                    if (vals_[0].Length > 1 && !vals_[0].Contains("合計")) {
                        report_.approximateCosts.Add(new ApproximateCost()
                        {
                            Name = vals_[0].Trim(),
                            Qw0 = double.Parse(vals_[1]),
                            WallLength = double.Parse(vals_[2]),
                            Qw = double.Parse(vals_[3]),
                            UnitCost = double.Parse(vals_[4]),
                            Cost = double.Parse(vals_[5])
                        });
                    }
                }
            }
            #endregion

            // IsOverviewCost takes precedence over IsPresenCeate. With neither flag set, the
            // standard precise output is produced from the calculation type and design mode.
            if (IsOverviewCost) {
                report_.emfMake.OverviewCost(string.Format("{0}\\補強工法リスト&概算コスト", report_.WorkPath));
            }
            else if (IsPresenCeate) {
                report_.emfMake.PresentationSheet(string.Format("{0}\\プレゼンシート", report_.WorkPath), strList_, calcType_);
            }
            else
                report_.Work_emf_Precise(new System.Tuple<int, int>(calcType_, designMode_), true);
        }
    }
}
