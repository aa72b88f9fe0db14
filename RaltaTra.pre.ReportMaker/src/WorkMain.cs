/*
 * Holds every input that a seismic diagnosis report needs, including long-term and heavy-snow
 * (`_heavySnow`) copies of most results, and drives two separate jobs from it. `Work_emf` and
 * `Work_emf_Precise` first rebuild the figure wall and pillar lists and flag the wall lines that
 * get an N value figure, then pass `WorkPath` to `EmfMake`, which was given this instance when it
 * was constructed. `Work_Print` walks the subfolders of `WorkPath` and prints the EMF files of
 * each folder as one print job. The `PrintPage` handler draws one file per page and shares
 * `emf_files`, `PageNo`, `IsNonHeader` and `IsOverviewCost` with that folder loop. `DammySet`
 * fills fixed sample values so a report can be produced without building data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace RaltaTra.pre.ReportMaker
{
    /// <summary>
    /// Shared state object: report-building code reads and writes its public properties, and the
    /// EMF and print steps read them back.
    /// </summary>
    public class WorkMain
    {
        /// <summary>
        /// Converts a metafile's pixel size into inches in `printDocument_PrintPage`; for example,
        /// 960 pixels / 96 = 10 inches.
        /// </summary>
        private const float BaseDpi = 96.0F;

        /// <summary>
        /// Static, so it applies to every instance. It selects the "R1" suffix on print output
        /// paths and which header label is printed.
        /// </summary>
        public static bool IsJBDP = false;
        /// <summary>
        /// Root folder. `EmfMakeWork` passes it to `EmfMake`, and `PrintWork` prints each of its
        /// direct subfolders that contain EMF files.
        /// </summary>
        public string WorkPath = "";
        /// <summary>
        /// Base folder for the file names given to PDF and XPS printers in `PrintWork`.
        /// </summary>
        public string UserWorkPath = "";
        /// <summary>
        /// Printed inside the header label at the top left of every page.
        /// </summary>
        public string Program_ver = "β1-1";

        /// <summary>
        /// Printed on the line under the header label on every page.
        /// </summary>
        public string SerialCode = "";

        /// <summary>
        /// Used here only to set the alignment of the shared `StringFormat` before each
        /// `DrawString` call.
        /// </summary>
        Draw2D_BMP mygra;

        /// <summary>
        /// Both print objects are created anew on every `PrintWork` call.
        /// </summary>
        private PrintDocument printDocument;
        private PrintDialog printDialog;

        /// <summary>
        /// Index into `emf_files` of the page being drawn. `PrintWork` resets it to 0 before each
        /// job, and the page handler advances it.
        /// </summary>
        private int PageNo;

        public double tax_coef = 0.08;
        /// <summary>
        /// Set once per `Work_Print` call, so every page of every folder printed in that call shows
        /// the same time stamp.
        /// </summary>
        private DateTime printStartTime;

        /// <summary>
        /// Receives this instance in the constructor and writes the EMF pages that `PrintWork`
        /// later prints.
        /// </summary>
        public EmfMake emfMake;

        /// <summary>
        /// Sorted EMF paths of the folder currently being printed; this list is replaced for each
        /// folder.
        /// </summary>
        private List<string> emf_files;

        public List<Tuple<int, double[]>> Other_floor;

        /// <summary>
        /// When true, the page header uses the alternative label. `PrintWork` sets it per folder.
        /// </summary>
        private bool IsNonHeader;

        /// <summary>
        /// 建物概要情報
        /// </summary>
        public BuildingOverview buildingOv_ { get; set; }
        
        /// <summary>
        /// 必要な耐力の値、規格化、分割数の計算などに使用される値群
        /// </summary>
        public DemandStrengthInfo demandStInfo_ { get; set; }
        // 短期
        public DemandStrengthInfo demandStInfo_heavySnow { get; set; }
        
        /// <summary>
        /// 建物重量 demandStInfoが有効なときはそこから生成する
        /// </summary>
        /// <remarks>この値は状態としては不安定。恒久化する時はdemandStInfoから生成する</remarks>
        public AiMethod_WeightInfo demandSt_AiInfo_ { get; set; }
        // 短期
        public AiMethod_WeightInfo demandSt_AiInfo_heavySnow { get; set; }

        /// <summary>
        /// 経年劣化計算の結果
        /// </summary>
        public SpoilInfo spoilInfo_ { get; set; }

        /// <summary>
        /// 低減係数計算の値群および結果
        /// </summary>
        public WallReductionInfo wallReducInfo_ { get; set; }
        // 短期
        public WallReductionInfo wallReducInfo_heavySnow { get; set; }

        /// <summary>
        /// 上部構造の評価 の結果
        /// </summary>
        public SuperStInfo superStJudge_ { get; set; }
        // 短期
        public SuperStInfo superStJudge_heavySnow { get; set; }

        /// <summary>
        /// 診断士評価のページの情報
        /// </summary>
        public JudgePageInfo judgeInfo_ { get; set; }
        // 短期
        public JudgePageInfo judgeInfo_heavySnow { get; set; }

        /// <summary>
        /// Selects whether `Set_DrawFrame_NValue` reads `nonOpenWallStrengths` or
        /// `nonOpenWallStrengths_heavySnow`.
        /// </summary>
        public bool IsHeavySnowRegion { get; set; } = false;
        
        /// <summary>
        /// 階数
        /// </summary>
        public int Story { get; set; }

        /// <summary>
        /// モジュール値
        /// </summary>
        public float Module { get; set; }

        /// <summary>
        /// 混構造
        /// </summary>
        public bool IsMixedStructure { get; set; }

        /// <summary>
        /// 耐力壁の芯座標、Rectangle座標
        /// </summary>
        public BearingWallLine bwallLine { get; set; }

        /// <summary>
        /// 建物外周
        /// </summary>
        public List<Tuple<int, bool, List<PointF>>> outline_ { get; set; }

        /// <summary>
        /// 室名、面積
        /// </summary>
        public List<Tuple<int, string, bool, RectangleF>> room_ { get; set; }

        /// <summary>
        /// 芯々寸法線 (絶対座標)
        /// </summary>
        public List<Tuple<int, string, double>> AreaLine_Pos { get; set; }

        /// <summary>
        /// 接合部情報
        /// </summary>
        public List<WallComposition> wallCompositions { get; set; }

        /// <summary>
        /// 斜め壁 true=あり false=なし
        /// </summary>
        public bool HasDiagonalWall { get; set; }

        /// <summary>
        /// 耐力壁・柱位置
        /// </summary>
        public List<PillarJointInfo> pillarJointInfos { get; set; }
        /// <summary>
        /// `SetFiguar_Wall_Pillar` copies this long-term list into the figure pillars; the
        /// heavy-snow copy is not read there.
        /// </summary>
        public List<PillarInfo> pillarInfos { get; set; }
        // 短期
        public List<PillarInfo> pillarInfos_heavySnow { get; set; }
        /* 判定情報で使用する*/
        /// <summary>
        ///  Qu1/Qu2 のときの床剛性をベースに換算した Lb または Lc
        ///  0 ((XC+XD)/2)/(Lb(c)f1) or Lb(c)f1 / ((XC+XD)/2)
        ///  1 ((YC+YD)/2)/(Lb(c)f2) or Lb(c)f2 / ((YC+YD)/2)
        ///  2 ((XA+XB)/2)/(Lb(c)f3) or Lb(c)f3 / ((XA+XB)/2)
        ///  3 ((YA+YB)/2)/(Lb(c)f4) or Lb(c)f4 / ((YA+YB)/2)
        /// </summary>
        public double[] Other_factor { get; set; }
        public List<Tuple<int, string, string, double[]>> wallStrength0 { get; set; }
        // 短期
        public List<Tuple<int, string, string, double[]>> wallStrength0_heavySnow { get; set; }

        /// <summary>
        /// 0 有開口壁長を用いる方法
        /// 1 開口の大きさを考慮する方法
        /// 2 開口低減率を用いる方法
        /// 3 壁頂部換算高さを用いる方法
        /// </summary>
        public int Qe_Method { get; set; }

        /// <summary>
        /// 開口部を持つ壁
        /// </summary>
        public List<OpenWallStrength> openWallStrengths { get; set; }

        public List<Tuple<int, string,List<string>>> openWallStrengths2 { get; set; }

        /// <summary>
        /// 開口部を持たない壁
        /// </summary>
        public List<NonOpenWallStrength> nonOpenWallStrengths { get; set; }
        // 短期
        public List<NonOpenWallStrength> nonOpenWallStrengths_heavySnow { get; set; }

        /// <summary>
        /// モジュール単位で壁情報
        /// </summary>
        public List<WallStrength_precise> wallStrengths_pre { get; set; }
        // 短期
        public List<WallStrength_precise> wallStrengths_pre_heavySnow { get; set; }

        public List<WallList_Precise> wallList_pre { get; set; }
        // 短期
        public List<WallList_Precise> wallList_pre_heavySnow { get; set; }

        /// <summary>
        /// 斜め壁情報
        /// </summary>
        public List<DiagonalWallInfo> diagonalWallInfos { get; set; }

        /// <summary>
        /// 開口寸法情報
        /// </summary>
        public List<OpeningInfo_precise> openingInfo_Precises { get; set; }


        /// <summary>
        /// 偏心率
        /// </summary>
        public Eccentricity eccentricity { get; set; }
        // 短期
        public Eccentricity eccentricity_heavySnow { get; set; }

        /// <summary>
        /// 剛性率
        /// </summary>
        public List<StiffnessDistribution> stiffDist { get; set; }
        // 短期
        public List<StiffnessDistribution> stiffDist_heavySnow { get; set; }

        /// <summary>
        /// 概算コストのページ
        /// </summary>
        public List<ApproximateCost> approximateCosts { get; set; }

        /// <summary>
        /// `SetFiguar_Wall_Pillar` clears and rebuilds this on every `Work_emf` or
        /// `Work_emf_Precise` call.
        /// </summary>
        public FiguarWall_Pillar figuarWall_Pillar { get; set; } // 図面グラフ出力用に変換した柱・壁の情報

        public PrecisionComment precisionComment { get; set; } // 精算法の水平構面、鉛直構面のコメント情報

        /// <summary>
        /// `PrintWork` recomputes this for each folder from the folder name. When true, page
        /// numbers are omitted and the header switches to the alternative label.
        /// </summary>
        private bool IsOverviewCost { get; set; }

        
        /// <summary>
        /// Creates every container so the report code can add to them without null checks.
        /// `bwallLine` and `Other_factor` are left null, and `bwallLine` must be assigned before
        /// `Work_emf` runs. The arguments `dpi_alp` and `waterMark_` are only passed on to
        /// `EmfMake`.
        /// </summary>
        public WorkMain(float dpi_alp = 1.0F, string waterMark_ = "")
        {
            mygra = new Draw2D_BMP();
            // `EmfMake` receives this instance before the properties below are created, so it sees
            // them only when it reads them later.
            emfMake = new EmfMake(this, dpi_alp, waterMark_);
            buildingOv_ = new BuildingOverview();
            demandStInfo_ = new DemandStrengthInfo();
            demandStInfo_heavySnow = new DemandStrengthInfo();
            demandSt_AiInfo_ = new AiMethod_WeightInfo();
            demandSt_AiInfo_heavySnow = new AiMethod_WeightInfo();
            spoilInfo_ = new SpoilInfo();
            wallReducInfo_ = new WallReductionInfo();
            wallReducInfo_heavySnow = new WallReductionInfo();
            superStJudge_ = new SuperStInfo();
            superStJudge_heavySnow = new SuperStInfo();
            judgeInfo_ = new JudgePageInfo();
            judgeInfo_heavySnow = new JudgePageInfo();
            Other_floor = new List<Tuple<int, double[]>>();
            outline_ = new List<Tuple<int, bool, List<PointF>>>();
            room_ = new List<Tuple<int, string, bool, RectangleF>>();
            AreaLine_Pos = new List<Tuple<int, string, double>>();
            wallCompositions = new List<WallComposition>();
            pillarInfos = new List<PillarInfo>();
            pillarInfos_heavySnow = new List<PillarInfo>();
            pillarJointInfos = new List<PillarJointInfo>();

            wallStrength0 = new List<Tuple<int, string, string, double[]>>();
            wallStrength0_heavySnow = new List<Tuple<int, string, string, double[]>>();
            openWallStrengths = new List<OpenWallStrength>();
            openWallStrengths2 = new List<Tuple<int, string, List<string>>>();
            nonOpenWallStrengths = new List<NonOpenWallStrength>();
            nonOpenWallStrengths_heavySnow = new List<NonOpenWallStrength>();
            wallStrengths_pre = new List<WallStrength_precise>();
            wallStrengths_pre_heavySnow = new List<WallStrength_precise>();
            openingInfo_Precises = new List<OpeningInfo_precise>();
            wallList_pre = new List<WallList_Precise>();
            wallList_pre_heavySnow = new List<WallList_Precise>();
            eccentricity = new Eccentricity();
            eccentricity_heavySnow = new Eccentricity();
            stiffDist = new List<StiffnessDistribution>();
            stiffDist_heavySnow = new List<StiffnessDistribution>();
            approximateCosts = new List<ApproximateCost>();
            figuarWall_Pillar = new FiguarWall_Pillar();
            diagonalWallInfos = new List<DiagonalWallInfo>();
            // Starts as "no diagonal walls" until report code sets it.
            HasDiagonalWall = false;

            precisionComment = new PrecisionComment();
        }
        
        /// <summary>
        /// プランと劣化診断書が分離してNETに返却が必要になった時
        /// 返却値作成のため
        /// </summary>
        public void DammySet()
        {
            // Fixed display strings for the overview page; the values are stored as text and are
            // not computed from any other field.
            buildingOv_.Name = "A邸";
            buildingOv_.Address = "○○〇県○○〇市○○1-2-3";
            buildingOv_.UseType = "1  (1:住宅  2:店舗併用  3:その他)";
            buildingOv_.CompletionYear = "昭和54年12月 築10年以上";
            buildingOv_.ReserchDay = "2017年12月25日";
            buildingOv_.BuildingSpec = new string[]{"木造2階建て\t 重い建物",
            "屋根仕様 : 桟瓦葺",
            "外壁仕様 : 土塗壁", "内壁仕様 : ボード壁" };
            buildingOv_.Z = "1.0";
            buildingOv_.SoftSoil_f = "1.0";
            buildingOv_.Shape_f = "1階 = 1.0";
            buildingOv_.MixedStructure_f = "1.0";
            buildingOv_.SnowDepth = "1m未満 (一般区域)";
            buildingOv_.BaseType = "Ⅱ ひび割れが生じている鉄筋コンクリート基礎";
            // The floor specification is an array; this sample holds a single entry.
            buildingOv_.FloorSpec = new string[1];
            buildingOv_.FloorSpec[0] = "Ⅱ 火打ち+荒板 (4m以上の吹抜けなし)";
            buildingOv_.MainPillarSize = "120mm未満";
            buildingOv_.JointSpec = "Ⅳ ほぞ差し、釘打ち、かすがい等";
            buildingOv_.IsN_Value = "なし";
            buildingOv_.Qe_method = "有開口壁長を用いる方法";
            buildingOv_.WallArrangementBalance = "4分割法";

            // dammy
            demandStInfo_.AllClear();
            // The `_p1` lists hold one value per integer key 1 or 2. The `_p2` lists hold one
            // value per key triple, built from 1 or 2 followed by two 0/1 indices, which gives
            // eight rows each.
            var a_p1 = new List<Tuple<int, double>>();
            var qy_p1 = new List<Tuple<int, double>>();
            var qs_p1 = new List<Tuple<int, double>>();
            var z_p1 = new List<Tuple<int, double>>();
            var alp_p1 = new List<Tuple<int, double>>();
            var bet_p1 = new List<Tuple<int, double>>();
            var gam_p1 = new List<Tuple<int, double>>();
            var qr_p1 = new List<Tuple<int, double>>();
            var a_p2 = new List<Tuple<int, int, int, double>>();
            var qy_p2 = new List<Tuple<int, int, int, double>>();
            var qs_p2 = new List<Tuple<int, int, int, double>>();
            var z_p2 = new List<Tuple<int, int, int, double>>();
            var alp_p2 = new List<Tuple<int, int, int, double>>();
            var bet_p2 = new List<Tuple<int, int, int, double>>();
            var gam_p2 = new List<Tuple<int, int, int, double>>();
            var qr_p2 = new List<Tuple<int, int, int, double>>();
            // p1
            a_p1.Add(new Tuple<int, double>(1, 59.62));
            a_p1.Add(new Tuple<int, double>(2, 39.75));
            qy_p1.Add(new Tuple<int, double>(1, 1.06));
            qy_p1.Add(new Tuple<int, double>(2, 0.53));
            qs_p1.Add(new Tuple<int, double>(1, 0.0));
            qs_p1.Add(new Tuple<int, double>(2, 0.0));
            z_p1.Add(new Tuple<int, double>(1, 1.0));
            z_p1.Add(new Tuple<int, double>(2, 1.0));
            alp_p1.Add(new Tuple<int, double>(1, 1.0));
            alp_p1.Add(new Tuple<int, double>(2, 1.0));
            bet_p1.Add(new Tuple<int, double>(1, 1.0));
            bet_p1.Add(new Tuple<int, double>(2, 1.0));
            gam_p1.Add(new Tuple<int, double>(1, 1.0));
            gam_p1.Add(new Tuple<int, double>(2, 1.0));
            qr_p1.Add(new Tuple<int, double>(1, 63.2));
            qr_p1.Add(new Tuple<int, double>(2, 21.2));

            // p2
            a_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 9.94));
            a_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 16.56));
            a_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 16.56));
            a_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 12.42));
            a_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 9.94));
            a_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 9.94));
            a_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 9.94));
            a_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 9.94));

            qy_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 0.53));
            qy_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 0.53));
            qy_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 0.53));

            qs_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 0.0));
            qs_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 0.0));
            qs_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 0.0));
            qs_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 0.0));
            qs_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 0.0));
            qs_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 0.0));
            qs_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 0.0));
            qs_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 0.0));

            z_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1.0));
            z_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1.0));
            z_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1.0));
            z_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1.0));
            z_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1.0));
            z_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 1.0));
            z_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 1.0));
            z_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 1.0));

            alp_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1.0));
            alp_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1.0));
            alp_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1.0));
            alp_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1.0));
            alp_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1.0));
            alp_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 1.0));
            alp_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 1.0));
            alp_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 1.0));

            bet_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1.0));
            bet_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1.0));
            bet_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1.0));
            bet_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1.0));
            bet_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1.0));
            bet_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 1.0));
            bet_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 1.0));
            bet_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 1.0));

            gam_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1.0));
            gam_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1.0));
            gam_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1.0));
            gam_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1.0));
            gam_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1.0));
            gam_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 1.0));
            gam_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 1.0));
            gam_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 1.0));

            qr_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 10.53));
            qr_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 17.56));
            qr_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 17.56));
            qr_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 4.96));
            qr_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 5.27));
            qr_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 5.27));
            qr_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 5.27));
            qr_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 5.27));

            // Assigning the lists replaces whatever `AllClear` left in place, rather than
            // appending to it.
            demandStInfo_.a_p1 = a_p1;
            demandStInfo_.qy_p1 = qy_p1;
            demandStInfo_.qs_p1 = qs_p1;
            demandStInfo_.z_p1 = z_p1;
            demandStInfo_.alp_p1 = alp_p1;
            demandStInfo_.bet_p1 = bet_p1;
            demandStInfo_.gam_p1 = gam_p1;
            demandStInfo_.qr_p1 = qr_p1;
            demandStInfo_.a_p2 = a_p2;
            demandStInfo_.qy_p2 = qy_p2;
            demandStInfo_.qs_p2 = qs_p2;
            demandStInfo_.z_p2 = z_p2;
            demandStInfo_.alp_p2 = alp_p2;
            demandStInfo_.bet_p2 = bet_p2;
            demandStInfo_.gam_p2 = gam_p2;
            demandStInfo_.qr_p2 = qr_p2;

            //　経年劣化ダミー値
            spoilInfo_.IsOver10Building = false;
            spoilInfo_.ExistenceScore = new int[14]
            {2, 2, 2, 4, 0, 1, 1, 1, 2, 2, 2, 1, 2, 22};
            spoilInfo_.SpoiledScore = new int[14]
            {0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0, 0, 0, 4};
            spoilInfo_.Dk = 0.820; // 軸組部材の劣化の低減係数

            // 低減係数求める際の、各種ダミー情報
            wallReducInfo_.AllClear();
            wallReducInfo_.FloorSpec = "【床仕様】Ⅱ 火打ち＋荒板(4m以上の吹き抜けなし)";
            var qr_p_02 = wallReducInfo_.qr_p;
            qr_p_02.Add(new Tuple<int, int, int, double>(1, 0, 0, 10.53));
            qr_p_02.Add(new Tuple<int, int, int, double>(1, 0, 1, 17.56));
            qr_p_02.Add(new Tuple<int, int, int, double>(1, 1, 0, 17.56));
            qr_p_02.Add(new Tuple<int, int, int, double>(1, 1, 1, 4.97));
            qr_p_02.Add(new Tuple<int, int, int, double>(2, 0, 0, 5.27));
            qr_p_02.Add(new Tuple<int, int, int, double>(2, 0, 1, 5.27));
            qr_p_02.Add(new Tuple<int, int, int, double>(2, 1, 0, 5.27));
            qr_p_02.Add(new Tuple<int, int, int, double>(2, 1, 1, 5.27));
            var qw_p_02 = wallReducInfo_.qw_p;
            qw_p_02.Add(new Tuple<int, int, int, double>(1, 0, 0, 10.19));
            qw_p_02.Add(new Tuple<int, int, int, double>(1, 0, 1, 24.26));
            qw_p_02.Add(new Tuple<int, int, int, double>(1, 1, 0, 15.05));
            qw_p_02.Add(new Tuple<int, int, int, double>(1, 1, 1, 5.16));
            qw_p_02.Add(new Tuple<int, int, int, double>(2, 0, 0, 5.75));
            qw_p_02.Add(new Tuple<int, int, int, double>(2, 0, 1, 9.27));
            qw_p_02.Add(new Tuple<int, int, int, double>(2, 1, 0, 7.91));
            qw_p_02.Add(new Tuple<int, int, int, double>(2, 1, 1, 3.32));
            // Each sample `qwqr_p` value matches `qw_p` / `qr_p` for the same key rounded to two
            // places; for example, 24.26 / 17.56 ≈ 1.38 and 3.32 / 5.27 ≈ 0.63.
            var qwqr_p = wallReducInfo_.qwqr_p;
            qwqr_p.Add(new Tuple<int, int, int, double>(1, 0, 0, 0.97));
            qwqr_p.Add(new Tuple<int, int, int, double>(1, 0, 1, 1.38));
            qwqr_p.Add(new Tuple<int, int, int, double>(1, 1, 0, 0.86));
            qwqr_p.Add(new Tuple<int, int, int, double>(1, 1, 1, 1.04));
            qwqr_p.Add(new Tuple<int, int, int, double>(2, 0, 0, 1.09));
            qwqr_p.Add(new Tuple<int, int, int, double>(2, 0, 1, 1.76));
            qwqr_p.Add(new Tuple<int, int, int, double>(2, 1, 0, 1.50));
            qwqr_p.Add(new Tuple<int, int, int, double>(2, 1, 1, 0.63));
            var ekfl_p = wallReducInfo_.ekfl_p;
            ekfl_p.Add(new Tuple<int, int, double>(1, 0, 0.84));
            ekfl_p.Add(new Tuple<int, int, double>(1, 1, 0.87));
            ekfl_p.Add(new Tuple<int, int, double>(2, 0, 1.0));
            ekfl_p.Add(new Tuple<int, int, double>(2, 1, 0.64));

            // As above, the code appends to lists it gets from the object after `AllClear`. These
            // judgement values are fixed literals and are not recomputed from one another here.
            superStJudge_.AllClear();
            var qu_p = superStJudge_.qu_p;
            qu_p.Add(new Tuple<int, int, double>(1, 0, 49.55));
            qu_p.Add(new Tuple<int, int, double>(1, 1, 36.63));
            qu_p.Add(new Tuple<int, int, double>(2, 0, 23.78));
            qu_p.Add(new Tuple<int, int, double>(2, 1, 17.74));
            var ekfl2_p = superStJudge_.ekfl_p;
            ekfl2_p.Add(new Tuple<int, int, double>(1, 0, 0.84));
            ekfl2_p.Add(new Tuple<int, int, double>(1, 1, 0.86));
            ekfl2_p.Add(new Tuple<int, int, double>(2, 0, 1.04));
            ekfl2_p.Add(new Tuple<int, int, double>(2, 1, 0.64));
            var dk_p = superStJudge_.dk_p;
            dk_p.Add(new Tuple<int, int, double>(1, 0, 0.82));
            dk_p.Add(new Tuple<int, int, double>(1, 1, 0.82));
            dk_p.Add(new Tuple<int, int, double>(2, 0, 0.82));
            dk_p.Add(new Tuple<int, int, double>(2, 1, 0.82));
            var edQu_p = superStJudge_.edQu_p;
            edQu_p.Add(new Tuple<int, int, double>(1, 0, 34.13));
            edQu_p.Add(new Tuple<int, int, double>(1, 1, 25.83));
            edQu_p.Add(new Tuple<int, int, double>(2, 0, 19.50));
            edQu_p.Add(new Tuple<int, int, double>(2, 1, 9.31));
            var qr2_p = superStJudge_.qr_p;
            qr2_p.Add(new Tuple<int, int, double>(1, 0, 63.20));
            qr2_p.Add(new Tuple<int, int, double>(1, 1, 63.20));
            qr2_p.Add(new Tuple<int, int, double>(2, 0, 21.07));
            qr2_p.Add(new Tuple<int, int, double>(2, 1, 21.07));
            var sJudge_p = superStJudge_.sJudge_p;
            sJudge_p.Add(new Tuple<int, int, double>(1, 0, 0.54));
            sJudge_p.Add(new Tuple<int, int, double>(1, 1, 0.40));
            sJudge_p.Add(new Tuple<int, int, double>(2, 0, 0.92));
            sJudge_p.Add(new Tuple<int, int, double>(2, 1, 0.44));

            // 診断士評価ページ情報 = 建物データがないため、ダミー値を渡す
            judgeInfo_.OwnerName = "見本花子";
            judgeInfo_.judgePoint_min = 0.40;
            judgeInfo_.geoMessage = "特になし";
            judgeInfo_.groundMessage = "特になし";
            judgeInfo_.foundMessage = "ひび割れが発生している場合、内部の鉄筋が錆びて、コンクリートを壊す可能性があります。補修が必要です。";
            judgeInfo_.otherMessage = "1階Ⅹ方向とＹ方向に耐震上有効な壁の量が少なく、配置のバランスも力ないため、「倒壊する可能性が高い」という判定となりました。";
            judgeInfo_.groundMark = 1;
            judgeInfo_.geoMark = 1;
            judgeInfo_.foundMark = 2;
        }

        /// <summary>
        /// Runs the same three steps as `Work_emf`.
        /// </summary>
        public void Work_emf_Precise(Tuple<int,int> makeDoc_, bool IsPrecise=false)
        {
            // `figuarWall_Pillar` and the `IsFig_Nvalue` flags are prepared before `EmfMakeWork`
            // hands this instance's data to `EmfMake`.
            SetFiguar_Wall_Pillar(IsPrecise);
            Set_DrawFrame_NValue(IsPrecise);
            EmfMakeWork(makeDoc_, IsPrecise);
        }

        /// <param name="makeDoc_">1:プランシート 2:劣化診断書</param>
        /// <param name="IsPrecise">true=精密診断法で出力する</param>
        public void Work_emf(Tuple<int, int> makeDoc_,bool IsPrecise = false)
        {
            // Same order as `Work_emf_Precise`: build the figure lists, flag the N value wall
            // lines, then write the EMF files. `bwallLine` must already be set, or the second step
            // throws.
            SetFiguar_Wall_Pillar(IsPrecise);
            Set_DrawFrame_NValue(IsPrecise);
            EmfMakeWork(makeDoc_,IsPrecise);
        }

        /// <summary>
        /// The argument is stored, but `PrintWork` recomputes `IsOverviewCost` from each folder
        /// name before printing that folder, so the given value is replaced before any page is
        /// drawn.
        /// </summary>
        public void Work_Print(bool IsOverviewCost_ = false)
        {
            IsOverviewCost = IsOverviewCost_;
            // Taken before the dialog opens, so the printed time is when printing was requested,
            // not when each page was drawn.
            printStartTime = DateTime.Now;
            PrintWork();
        }

        /// <summary>
        /// 内外面図を出力表示する bwallLine.WallLineInfo の IsFig_Nvalue
        /// </summary>
        private void Set_DrawFrame_NValue(bool IsPrecise = false)
        {
            // For each distinct wall line name, looks for a non-open wall lying on that line. If
            // one exists, every `WallLineInfo` entry with that name gets `IsFig_Nvalue` = true.
            // The flags are only ever set here, never cleared, so flags set earlier stay true.
            foreach (var bl_ in bwallLine.WallLineInfo.Select(d => d.Name).Distinct())
            {
                var info = bwallLine.WallLineInfo.Where(d => d.Name == bl_);
                // `First()` cannot fail, because `bl_` was taken from this same list. Only the
                // first entry's `LinePos` is compared.
                var pos_ = info.First().LinePos;

                // A line whose name contains "X" is matched against Y-direction walls, and any
                // other name against X-direction walls.
                var dir__ = bl_.Contains("X") ? "Y" : "X";
                // In a heavy-snow region the heavy-snow wall list is checked instead of the
                // long-term one.
                if(!IsHeavySnowRegion)
                {
                    // Positions match within 0.0001, to absorb floating-point differences. For
                    // example, line position 2.73 matches a wall at 2.73005 but not one at 2.7302.
                    if (nonOpenWallStrengths.Any(d => d.Direct == dir__ && d.Info.Any(c => Math.Abs(c.Pos - pos_) < 0.0001)))
                    {
                        foreach (var f in info)
                        {
                            f.IsFig_Nvalue = true;
                        }
                    }
                }
                else
                {
                    if (nonOpenWallStrengths_heavySnow.Any(d => d.Direct == dir__ && d.Info.Any(c => Math.Abs(c.Pos - pos_) < 0.0001)))
                    {
                        foreach (var f in info)
                        {
                            f.IsFig_Nvalue = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the figure lists first so that repeated calls do not duplicate entries. It then
        /// adds one figure pillar per `PillarInfo`, followed by one figure wall per wall entry:
        /// walls without openings first, then walls with openings. Only the long-term lists are
        /// read.
        /// </summary>
        private void SetFiguar_Wall_Pillar(bool IsPrecise = false)
        {
            figuarWall_Pillar.AllClear();

            var fp_ = figuarWall_Pillar.f_pillar;
            var fw_ = figuarWall_Pillar.f_wall;

            pillarInfos.ForEach(p => {
                fp_.Add(new Fig_Pillar()
                { No = p.No, Story = p.Story, X = p.Pos.X, Y = p.Pos.Y});
            });

            nonOpenWallStrengths.ForEach(w => {
                var story_ = w.Story;
                // Any direction other than exactly "X" is stored as `IsX` = false.
                var Is_X = w.Direct == "X";
                foreach (var d in w.Info)
                {
                    fw_.Add(new Fig_Wall()
                    { Story = story_, IsX = Is_X, IsReinface = d.IsReinforce, No = d.No.ToString(), GroupName = d.Name, pNo = d.PillarNo });
                }
            });

            openWallStrengths.ForEach(w => {
                var story_ = w.Story;
                var Is_X = w.Direct == "X";
                foreach (var d in w.Info)
                {
                    fw_.Add(new Fig_Wall()
                    { Story = story_, IsX = Is_X, IsReinface = d.IsReinforce, No = d.No.ToString(), GroupName = d.Name, pNo = d.PillarNo });
                }
            });

        }
        
        /// <summary>
        /// For precise output, a document code of 2 goes to `Work_Ai` and returns; any other code
        /// goes to `Work_Precise`. Non-precise output always goes to `Work`, whatever the code.
        /// </summary>
        private void EmfMakeWork(Tuple<int,int> makeDoc_, bool IsPrecise)
        {
            var path = string.Format(@"{0}", WorkPath);

            if (IsPrecise)
            {
                if (makeDoc_.Item1 == 2)
                {
                    emfMake.Work_Ai(path, makeDoc_);
                    return;
                }
                emfMake.Work_Precise(path, makeDoc_);
            }
            else
            {
                emfMake.Work(path, makeDoc_);
            }
        }

        /// <summary>
        /// Prints each subfolder of `WorkPath` that contains EMF files as its own print job, after
        /// a single printer dialog.
        /// </summary>
        private void PrintWork()
        {
            printDocument = new PrintDocument();
            printDialog = new PrintDialog();

            // 印刷ページの生成を発生させるイベントを結び付けます
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);

            // Lists only direct subfolders. If `WorkPath` does not exist, this throws here,
            // outside the try block below.
            var dirs = Directory.GetDirectories(WorkPath);

            // With no subfolders the method returns before the dialog is shown, so nothing is
            // printed.
            if (!dirs.Any())
            {
                return;
            }

            // ダイアログの初期値の調整
            double inchPerMm = 1.0 / 25.4;
            // Margins are in hundredths of an inch: 25 mm / 25.4 ≈ 0.984 inch, × 100 = 98.4,
            // truncated to 98 on every side.
            int marginPixel = (int)(25.0 /*mm*/ * inchPerMm * 100.0);
            Margins margins = new Margins(
                marginPixel,
                marginPixel,
                marginPixel,
                marginPixel);
            printDocument.DefaultPageSettings.Margins = margins;

            printDialog.Document = printDocument;

            // PrintDialog をオープンして、ユーザがプリンタを選択したら、ドキュメントの印刷を開始します
            // 　このインスタンスのプロパティは、ダイアログボックスのコントロールを使って編集されます
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                bool bPdf = false;
                bool bXps = false;
                //PDFで出力するか判定して、パスを設定
                if (printDocument.PrinterSettings.PrinterName.Contains("PDF"))
                {
                    //XPSは使わないので、ここのロジックはあってるか不明だが、一応用意
                    if (printDocument.PrinterSettings.PrinterName.Contains("Microsoft Print to PDF"))
                    {
                        printDocument.PrinterSettings.PrintToFile = true;
                    }
                    bPdf = true;
                }
                else if (printDocument.PrinterSettings.PrinterName.Contains("Microsoft XPS Document Writer"))
                {
                    printDocument.PrinterSettings.PrintToFile = true;
                    bXps = true;
                }

                try
                {
                    // Each folder becomes a separate `Print` call, and so a separate job or file;
                    // folders without EMF files are skipped.
                    foreach (var dir in dirs)
                    {
                        // Sorted by path string, so the page order follows the file names; for
                        // example, "10.emf" sorts before "2.emf".
                        emf_files = Directory.EnumerateFiles(dir, "*.emf").OrderBy(d => d).ToList();
                        if (emf_files.Any())
                        {
                            IsNonHeader = false;
                            // The last path segment after splitting on '\\' is used as the job
                            // name.
                            var cur_dir = dir.Split('\\').Last();
                            if(cur_dir.Contains("プレゼンシート")) // 概算工事費はフォルダ名を見ていると簡易表示されないため
                            {
                                // Takes the first EMF file's name up to its first '.'; for
                                // example, "…\\sheet.v.emf" gives "sheet".
                                cur_dir = emf_files.First().Split('\\').Last().Split('.').First();
                                IsNonHeader = false;
                            }

                            // Folders whose name contains the cost-list text print with the
                            // alternative header label and without page numbers.
                            IsOverviewCost = cur_dir.Contains("補強工法リスト&概算コスト");
                            if (!IsNonHeader) IsNonHeader = IsOverviewCost;

                            var suffix = IsJBDP ? "R1" : "";
                            if (bPdf)
                            {
                                // The suffix goes into both the folder and the file name; for
                                // example, with `IsJBDP` and a folder named A, the file is
                                // `<UserWorkPath>\診断書R1\AR1.pdf`.
                                printDocument.PrinterSettings.PrintFileName = string.Format(@"{0}\診断書{1}\{2}{1}.pdf", UserWorkPath, suffix, cur_dir);
                            }
                            else if (bXps)
                                printDocument.PrinterSettings.PrintFileName = string.Format(@"{0}\診断書{1}\{2}{1}.oxps", UserWorkPath, suffix, cur_dir);

                            // Each job starts from the first file of its folder.
                            PageNo = 0;
                            // `Print` raises `PrintPage` once per page and returns when the
                            // handler sets `HasMorePages` to false; only then does the loop move
                            // to the next folder.
                            printDocument.Print();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Because the try encloses the loop, an error stops all remaining folders
                    // after showing the stack trace.
                    MessageBox.Show(e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Draws one page: the print time, header label and serial code near the top, then the EMF
        /// file at `PageNo` scaled to fit the margin area, then an optional page number. It
        /// finishes by advancing `PageNo`.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            int x, y;

            // Fonts are created for each page and disposed at the end of the handler.
            Font printFont = new Font("ＭＳ 明朝", 10.5F, FontStyle.Regular);

            Font otherFont = new Font("ＭＳ 明朝", 9, FontStyle.Regular);

            // 改ページ用のフォントの高さの算出
            int height = (int)(printFont.Height * 1.5);

            var bounds = e.MarginBounds.Size;
            int pageWidth = bounds.Width; 

            var baseSize = new Size(pageWidth, height);

            StringFormat strFmt = new StringFormat();
            // The drawing origin is a fixed 96 page units from the page corner, not the margin
            // bounds. The header lines sit 50 and 35 units above it.
            x = 96;
            y = 96;

            string strPrintDate = String.Format("診断書出力: {0}", printStartTime.ToString("F"));
            mygra.SetStringPos(ref strFmt, StringPoint.CenterRight);
            // Right-aligned at `x` + margin width, so the time stamp ends at the same width the
            // image can take.
            e.Graphics.DrawString(strPrintDate, otherFont, Brushes.Black, x + pageWidth, y - 50, strFmt);

            // The alternative label below changes only the `IsJBDP` text; the other label is the
            // same in both cases.
            string codeInfo = IsJBDP ? string.Format("達人診断R1 {0} (P評価15-改3-W)", Program_ver) : string.Format("T.S. {0}", Program_ver);

            if (IsNonHeader) codeInfo = IsJBDP ? string.Format("達人診断R1 {0} (評価対象外)", Program_ver) : string.Format("T.S. {0}", Program_ver);

            mygra.SetStringPos(ref strFmt, StringPoint.CenterLeft);
            e.Graphics.DrawString(codeInfo, otherFont, Brushes.Black, x, y - 50, strFmt);


            string serialCode = string.Format("シリアル: {0}", SerialCode);
            mygra.SetStringPos(ref strFmt, StringPoint.CenterLeft);
            e.Graphics.DrawString(serialCode, otherFont, Brushes.Black, x, y - 35, strFmt);

            // Opens the file for the current page; `PageNo` is always less than `emf_files.Count`
            // here, because `HasMorePages` stops the job once all files are drawn.
            var metaFile = new Metafile(emf_files[PageNo]);
            double Pic_Width = metaFile.Width;
            double Pic_height = metaFile.Height;

            // The metafile's pixel size is divided by `EmfMake`'s scale factor when that factor is
            // positive, and then read as pixels at 96 per inch.
            if (emfMake != null && emfMake.DpiScaleFactor > 0F)
            {
                Pic_Width = Math.Round(Pic_Width / emfMake.DpiScaleFactor);
                Pic_height = Math.Round(Pic_height / emfMake.DpiScaleFactor);
            }

            // 印刷領域で縮小出力するための倍率計算
            double orgWidthIn = Pic_Width / BaseDpi;
            double orgHeightIn = Pic_height / BaseDpi;
            // A zero-sized metafile is treated as exactly the size of the margin area, so it is
            // drawn at zoom 1.
            if (orgWidthIn <= 0 || orgHeightIn <= 0)
            {
                // メタファイルが取得できなかった場合は、印刷領域にフィットする倍率に設定
                orgWidthIn = (e.MarginBounds.Width / 100.0);
                orgHeightIn = (e.MarginBounds.Height / 100.0);
            }
            // `MarginBounds` are in hundredths of an inch. For A4 with 98 margins this is 631 ×
            // 973, or 6.31 × 9.73 inches.
            double targetWidthIn = e.MarginBounds.Width / 100.0;
            double targetHeightIn = e.MarginBounds.Height / 100.0;
            // The smaller ratio keeps the whole image inside the margins at its own aspect ratio.
            // For the example, min(6.31/8.27, 9.73/11.70) = min(0.763, 0.832) = 0.763.
            double zoomFactor = Math.Min(targetWidthIn / orgWidthIn, targetHeightIn / orgHeightIn);
            // Falls back to no scaling if the ratio is unusable.
            if (double.IsInfinity(zoomFactor) || zoomFactor <= 0)
            {
                zoomFactor = 1.0;
            }

            // For the example, this gives 8.27 × 0.763 × 100 ≈ 631 wide and 11.70 × 0.763 × 100 ≈
            // 893 high, in page units.
            int scaledWidth_100 = (int)Math.Round(orgWidthIn * zoomFactor * 100.0);
            int scaledHeight_100 = (int)Math.Round(orgHeightIn * zoomFactor * 100.0);
            e.Graphics.DrawImage(metaFile, x, y, scaledWidth_100, scaledHeight_100);
            // Disposed after each page so the file is released before the next one is opened.
            metaFile.Dispose();

            if(!IsOverviewCost)
            {
                // The first two files of a job get no number; the third file is printed as "- 1
                // -", 50 units below the margin, centred.
                if (PageNo > 1)
                {
                    mygra.SetStringPos(ref strFmt, StringPoint.CenterCenter);
                    e.Graphics.DrawString(
                        String.Format("- {0} -", PageNo - 1),
                        otherFont, Brushes.Black,
                        (e.MarginBounds.Left + e.MarginBounds.Right) / 2,
                        e.MarginBounds.Bottom + 50, strFmt);
                }
            }

            // Advancing before the check makes the job end right after the last file is drawn.
            PageNo++;
            // 出力する画像が無くなったら、ループを抜けます
            e.HasMorePages = (emf_files.Count > PageNo);

            // 後始末
            printFont.Dispose();
            otherFont.Dispose();
        }

    }
}
