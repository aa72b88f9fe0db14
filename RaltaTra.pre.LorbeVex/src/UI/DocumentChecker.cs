/*
 * Prepares a building model and runs a structural check over it, keeping every intermediate and
 * final figure in public arrays on this object so later report writers can read them. Check and
 * Check_Background run the same fixed sequence of steps. First they clean the data, removing
 * zero-area rooms and duplicate pillars. Next they derive roofs, balconies, areas, outlines,
 * walls, windows, pillars and virtual walls. Then they dispatch on DocumentManager.CheckMode to
 * the precise, law or standard check. Check also writes reports, and in a snow region it runs the
 * check and write steps a second time with the snow setting flipped. The constructor must run
 * first, since it allocates the inner arrays of the jagged wall, pillar, street and virtual-wall
 * tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Geometry;
using System.IO;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.UI
{
    public partial class DocumentChecker
    {
        #region 定数
        /// <summary>
        /// Edge indices: the four sides take 0–3, and Xcenter and Ycenter extend them to six slots,
        /// which is why edgeQu, edgeQw, edgeQe and _edgeVirtualWalls have a first dimension of 6
        /// while the plain edge arrays have 4.
        /// </summary>
        public const int North = 0;
        public const int South = 1;
        public const int East = 2;
        public const int West = 3;
        public const int Xcenter = 4;
        public const int Ycenter = 5;
        /// <summary>
        /// Direction indices. X and Y share the values 0 and 1 with North and South, so which set
        /// applies depends on the array being indexed. Diagonal = 2 only fits dimensions of length
        /// 3.
        /// </summary>
        public const int X = 0;
        public const int Y = 1;
        public const int Diagonal = 2;
        #endregion
        #region 変数
        /// <summary>
        /// Set from the constructor argument; MakeRoof builds the debug log file name from it.
        /// </summary>
        private string _name;
        /// <summary>
        /// The constructor sets this to false. When it is true, MakeRoof writes the polygon
        /// difference log to a file instead of into diffrence_Memo.
        /// </summary>
        private bool IsDebugMode;
        /// <summary>
        /// Overwritten at the start of every Check or Check_Background call: {1, 1.2, 1.2} when
        /// DocumentManager.IsHybrid is set, otherwise {1, 1, 1}.
        /// </summary>
        public float[] HybridFactor = new float[3];
        /// <summary>
        /// True only for the Reinforce data class, which the constructor sets; otherwise it keeps
        /// the default false.
        /// </summary>
        private bool InvalidateExistingOnly;
        #region 床版直下率
        /// <summary>
        /// Six slots, the same count as the North..Ycenter edge constants.
        /// </summary>
        public double[] qKfl = new double[6];
        public double[] Ci_standard_simple = new double[3];
        public double[] Ci_standard_precise = new double[3];
        #region G算定用変数
        public double[] K = new double[3];
        /// <summary>
        /// Starts at 1.0 rather than 0, unlike the other numeric fields around it.
        /// </summary>
        public double dK = 1.0;
        public double[] FloorMagAverage = new double[3];
        #endregion
        #region 面積用変数
        #region Stuff
        /// <summary>
        /// 床面積
        /// </summary>
        public double[] Area = new double[4];
        /// <summary>
        /// 床（下屋含む）
        /// </summary>
        public System.Collections.Generic.List<Floor>[] _roofs = new System.Collections.Generic.List<Floor>[4];
        /// <summary>
        /// 片持ちバルコニー
        /// </summary>
        public List<Floor>[] _cantiBalcony = new List<Floor>[4];
        /// <summary>
        /// Like _roofs, these have four slots. MakeRoof fills _roofs by 1-based story number, so
        /// for three stories slots 1–3 are used and slot 0 is left untouched.
        /// </summary>
        public List<Floor>[] _roofBalcony = new List<Floor>[4];
        public List<Floor>[] _innerBalcony = new List<Floor>[4];
        public double[] RoofArea = new double[4];
        /// <summary>
        /// 吹き抜け面積
        /// </summary>
        public double[] VoidArea = new double[4];
        /// <summary>
        /// 片持ちバルコニー面積
        /// </summary>
        public double[] CantiBalconyArea = new double[3];
        /// <summary>
        /// 片持ちバルコニー面積(Net)
        /// </summary>
        public double[] CantiBalconyAreaNet = new double[3];
        /// <summary>
        /// 小屋裏物置面積
        /// </summary>
        public double[] AtticStoreRoomArea = new double[3];
        public double[] AreaForQr = new double[3];
        #endregion
        /// <summary>
        /// The first dimension has four slots, matching North..West. The two trailing dimensions of
        /// length 3 are shared by the other edge*Area tables.
        /// </summary>
        public double[,,] edgeArea = new double[4, 3, 3];
        public double[,,] edgeRoofArea = new double[4, 3, 3];
        public double[,,] edgeAtticArea = new double[4, 3, 3];
        public double[,,] edgeBalconyArea = new double[4, 3, 3];
        /// <summary>
        /// Two-dimensional, unlike the three-dimensional edge area tables above it.
        /// </summary>
        public double[,] edgeAreaForQr = new double[4, 3];
        /// <summary>
        /// Private; ShortSideLength_auto is the public array of the same length next to it.
        /// </summary>
        private double[] _shortSideLength = new double[4];
        public double[] ShortSideLength_auto = new double[4];
        private double[,] _edgeLine = new double[4, 3];

        /// <summary>
        /// Polygon table with the same [4,3,3] shape as edgeArea. roofEdge and balconyEdge hold
        /// lists, so each cell can carry several polygons, and those lists start as null.
        /// </summary>
        public Geometry.Polygon2D[,,] floorEdge = new Geometry.Polygon2D[4, 3, 3];
        public List<Geometry.Polygon2D>[,,] roofEdge = new List<Geometry.Polygon2D>[4, 3, 3];
        public List<Geometry.Polygon2D>[,,] balconyEdge = new List<Geometry.Polygon2D>[4, 3, 3];
        /// <summary>
        /// One polygon slot per index 0–2, one array for each of the two center lines; all start as
        /// null.
        /// </summary>
        public Polygon2D[] xCenter = new Geometry.Polygon2D[3];
        public Polygon2D[] yCenter = new Geometry.Polygon2D[3];
        #endregion
        #region ストーリ
        public double[] floorLoad_standard = new double[3];
        public double[] StoryLoad_precise = new double[3];//各ストーリー
        public double[] FloorLoad_precise = new double[3];//各ストーリー
        public double[] RoofLoad_precise = new double[3];//各ストーリー
        public double[] BalconyLoad_precise = new double[3];//各ストーリー
        public double[] AtticLoad_precise = new double[3];//各ストーリー

        public double[] floorLoad_law = new double[3];

        /// <summary>
        /// First dimension of four, matching North..West.
        /// </summary>
        public double[,] edgeFloorLoad_standard = new double[4, 3];
        #endregion
        #region Qr
        public double[] shortFactor_standard = new double[3];
        public double[] Qr_standard = new double[3];
        public double[] Qr_law = new double[3];
        public double[,] edgeQr_standard = new double[4, 3];
        #endregion
        #region Qu
        /// <summary>
        /// Arrays of Point2D start with default values, not null, because the initializer only
        /// allocates the array.
        /// </summary>
        public Point2D[] Qu_standard = new Point2D[3];
        public Point2D[] WantingQu = new Point2D[3];
        public Point2D[] WantingQu_law = new Point2D[3];
        /// <summary>
        /// Six rows follow the North..Ycenter constants. edgeQuQrRatio below has only the four side
        /// rows.
        /// </summary>
        public double[,] edgeQu = new double[6, 3];
        public double[,] edgeQuQrRatio = new double[4, 3];
        /// <summary>
        /// The first dimension of 2 matches the X and Y indices.
        /// </summary>
        public double[,] k1k2Ratio = new double[2, 3];
        #endregion
        #region Qw,Qe
        public Point2D[] Qw = new Point2D[3];
        public Point2D[] Qw_law = new Point2D[3];
        public double[,] edgeQw = new double[6, 3];
        public Point2D[] Qe = new Point2D[3];
        public double[,] edgeQe = new double[6, 3];
        #endregion
        #region eKfl
        public Point2D[] eKfl_standard = new Point2D[3];
        #endregion
        #region 保有水平耐力
        public Point2D[] edQu_standard = new Point2D[3];
        public Point2D[] Scores_standard = new Point2D[3];
        public Point2D[] edQu_law = new Point2D[3];
        public Point2D[] Scores_law = new Point2D[3];
        /// <summary>
        /// Integer table with the same [4,3] shape as edgeQr_standard.
        /// </summary>
        public int[,] edgeStories = new int[4, 3];
        #endregion
        #region 劣化
        /*
         * インデックスと項目名
         * 0           1ht
         * 1           2ht
         * 2           2sf
         * 3           2sw
         * 4           2h1s
         * 5           2h1w
         * 6           2h2s
         * 7           2h2w
         * 8           2func
         * 9           3wj       サイディング
         * 10          3pj
         * 11          3cr       クラック
         * 12          3cn
         */
        public bool[] D_exist = new bool[13];
        /// <summary>
        /// Parallel to D_exist and indexed by the same 13-entry table in the comment above.
        /// </summary>
        public bool[] D_deterio = new bool[13];
        #endregion
        #endregion
        #region 静的解析用
        //各ストーリー
        public double[] Qr_precise = new double[3];
        /// <summary>
        /// 略算法からの算出値
        /// </summary>
        public double[] Ai = new double[3];
        /// <summary>
        /// 略算法からの算出値
        /// </summary>
        public double[] Ci = new double[3];
        public double[] alpha_i = new double[3];
        /// <summary>
        /// Scalars with no initializer start at 0, and Point2D rs_bar starts at its default value.
        /// </summary>
        public double Rt;
        public double HousePeriod;
        public double GroundPeriod;
        public double Alpha;
        public Point2D rs_bar;
        public double[] StoryWeight_precise = new double[3];//各ストーリー
        public double[] FloorWeight_precise = new double[3];//各ストーリー
        public double[] RoofWeight_precise = new double[3];//各ストーリー
        public double[] AtticWeight_precise = new double[3];//各ストーリー
        public double[] BalconyWeight_precise = new double[3];//各ストーリー
        /// <summary>
        /// Unlike most arrays here, these two are not allocated by an initializer or the
        /// constructor, so they stay null until assigned.
        /// </summary>
        public double[] FloorWeightForG_precise;
        public double[] RoofWeightForG_precise;
        public double Rf1;
        public double Rf2;

        /// <summary>
        /// Private pair recording a story index and a value; both start at 0.
        /// </summary>
        private int _leastDiameterStory;
        private double _leastDiameter;

        /// <summary>
        /// Not initialized here, so it stays null until assigned.
        /// </summary>
        private List<WallComposition> _wallCompositions;

        public Point2D[] Qw_precise = new Point2D[3];
        public Point2D[] Qwo_precise = new Point2D[3];
        public Point2D[] Fe_precise = new Point2D[3];
        public Point2D[] Fs_precise = new Point2D[3];
        public Point2D[] rs_precise = new Point2D[3];
        public Point2D[] delta_precise = new Point2D[3];
        public Point2D[] Sw_precise = new Point2D[3];
        public Point2D[] Rs_precise = new Point2D[3];
        public Point2D[] edQu_precise = new Point2D[3];
        public Point2D[] Qu_precise = new Point2D[3];
        public Point2D[] WantingQu_precise = new Point2D[3];
        public Point2D[] Scores_precise = new Point2D[3];

        /// <summary>
        /// D_existPoint and D_deterioPoint are floats, unlike the double totals around them.
        /// </summary>
        public double TotalWeight_precise;
        public float D_existPoint;
        public float D_deterioPoint;
        /// <summary>
        /// These load arrays have no initializer and stay null until assigned, unlike the *_precise
        /// arrays above.
        /// </summary>
        public double[] RoofLoad;
        public double[] ExternalWallLoad;
        public double[] InternalWallLoad;
        public double[] FloorLoad;
        public double[] LiveLoad;
        public double SnowLoad_precise;
        #endregion
        #region 連なりと接続
        /// <summary>
        /// The field initializer allocates only the three outer slots. The constructor then gives
        /// each one an inner array of length 3, and the List entries inside those stay null until
        /// the building steps fill them.
        /// </summary>
        public List<List<BearingWall>>[][] _Walls = new List<List<BearingWall>>[3][];
        public List<List<Window>>[][] _Windows = new List<List<Window>>[3][];

        /// <summary>
        /// Two outer slots, one for X and one for Y, each given an inner array of three lists by
        /// the constructor. _StreetPositions has two list slots that start as null.
        /// </summary>
        public List<Street>[][] _Streets = new List<Street>[2][];
        private List<float>[] _StreetPositions = new List<float>[2];
        public List<List<Pillar>>[][] _Pillars = new List<List<Pillar>>[3][];
        /// <summary>
        /// A single-level array of three list slots. The constructor does not allocate it further.
        /// </summary>
        public List<List<PointF2D>>[] _diagonalPositions = new List<List<PointF2D>>[3];
        public List<List<VirtualWall>>[][] _VirtualWalls = new List<List<VirtualWall>>[3][];
        public List<List<VirtualWall>>[][] _VirtualWalls_standard = new List<List<VirtualWall>>[3][];
        public List<List<VirtualWall>>[][] _VirtualWalls_precise = new List<List<VirtualWall>>[3][];
        /// <summary>
        /// Like _Walls, these get their inner arrays of length 3 in the constructor.
        /// _VirtualWallSetsXY_precise has only two outer slots.
        /// </summary>
        public List<List<VirtualWallSet>>[][] _VirtualWallSets_precise = new List<List<VirtualWallSet>>[3][];
        public List<VirtualWallSet>[][] _VirtualWallSetsXY_precise = new List<VirtualWallSet>[2][];
        /// <summary>
        /// The six outer slots follow the edge constants, as the trailing note says. The
        /// constructor gives each one an inner array of three lists.
        /// </summary>
        public List<VirtualWall>[][] _edgeVirtualWalls = new List<VirtualWall>[6][];//N,S,E,W,X,Y

        /// <summary>
        /// Set once in the constructor. It decides InvalidateExistingOnly and the wording of the
        /// duplicate-pillar message.
        /// </summary>
        private DocumentData.DataClasses _dataClass;
        private List<StreetData> _diagonalStreets = new List<StreetData>();

        /// <summary>
        /// Per-slot working lists and totals grouped under the G naming; the lists start as null
        /// and the double arrays start at zero.
        /// </summary>
        public int[] iNumberForG = new int[3];
        public List<double>[] weightForG = new List<double>[3];
        public List<Segment2D>[] SegmentForG = new List<Segment2D>[3];
        public List<double>[] AiForG = new List<double>[3];
        public List<double>[] XiForG = new List<double>[3];
        public List<double>[] YiForG = new List<double>[3];
        public List<double>[] AiXiForG = new List<double>[3];
        public List<double>[] AiYiForG = new List<double>[3];
        public List<double>[] WAiXiForG = new List<double>[3];
        public List<double>[] WAiYiForG = new List<double>[3];
        public List<double>[] WAiForG = new List<double>[3];
        public double[] AXWForG = new double[3];
        public double[] AYWForG = new double[3];
        public double[] AWForG = new double[3];
        public double[] TAXWForG = new double[3];
        public double[] TAYWForG = new double[3];
        public double[] TAWForG = new double[3];

        /// <summary>
        /// Private per-slot accumulators of length 3; they start at zero.
        /// </summary>
        private double[] lx = new double[3];
        private double[] lxy = new double[3];
        private double[] lxyys = new double[3];
        private double[] ly = new double[3];
        private double[] lyx = new double[3];
        private double[] lyxxs = new double[3];
        /// <summary>
        /// Results are kept in separate arrays for each check mode (_standard, _precise, _law), so
        /// one mode's run does not overwrite another mode's arrays.
        /// </summary>
        public Point2D[] G_standard = new Point2D[3];
        public Point2D[] S_standard = new Point2D[3];
        public Point2D[] E_standard = new Point2D[3];
        public Point2D[] re_standard = new Point2D[3];
        public Point2D[] Re_standard = new Point2D[3];
        public Point2D[] G_precise = new Point2D[3];
        public Point2D[] S_precise = new Point2D[3];
        public Point2D[] E_precise = new Point2D[3];
        public Point2D[] re_precise = new Point2D[3];
        public Point2D[] Re_precise = new Point2D[3];
        public Point2D[] S_law = new Point2D[3];
        public Point2D[] E_law = new Point2D[3];
        public Point2D[] re_law = new Point2D[3];
        public Point2D[] Re_law = new Point2D[3];
        #endregion
        #region 床の面積

        /// <summary>
        /// Four parallel list slots. Their entries line up only if they are filled together, and
        /// all four start as null.
        /// </summary>
        public List<string>[] SlabNameList = new List<string>[4];
        public List<double>[] SlabAreaList = new List<double>[4];
        public List<double>[] BoardMagList = new List<double>[4];
        public List<double>[] BraceMagList = new List<double>[4];
        public double[] SlabArea = new double[4];
        public double[] FloorAreaMag = new double[4];
        public double[] RoofAreaMag = new double[4];
        public double[] SlabAreaMag = new double[4];

        /// <summary>
        /// Read straight from DocumentManager on every access, so it is not fixed when this object
        /// is created.
        /// </summary>
        public int SlabGrade { get { return DocumentManager.SlabGrade; } }

        #endregion
        #region 準備
        /// <summary>
        /// X,YのAlpha_w
        /// </summary>
        public double[,] Alpha_w = new double[2, 3];
        /// <summary>
        /// X,YのKn
        /// </summary>
        public double[,] Kn = new double[2, 3];
        /// <summary>
        /// Five outline slots in the first dimension, one more than the four-side tables below it.
        /// </summary>
        public List<SegmentF2D>[,] OutlineSegments = new List<SegmentF2D>[5, 3];
        public double[,] OutlineLength = new double[4, 3];
        public List<List<VirtualWall>>[,] VirtualWallOnOutline = new List<List<VirtualWall>>[4, 3];
        public double[,] TarekabeLength = new double[4, 3];
        public double[,] KnList = new double[4, 3];
        /// <summary>
        /// First dimension of two, matching X and Y.
        /// </summary>
        public int[,] KnDirection = new int[2, 3];
        #endregion
        #endregion
        /// <summary>
        /// 多雪区域かどうか
        /// </summary>
        public bool IsSnowRegion { get { return DocumentManager.IsSnowRegion; } }
        /// <summary>
        /// Runs the same preparation and mode dispatch as Check, but writes no reports and makes
        /// one pass only. It returns false only when an exception escapes, and it does not say
        /// whether data was deleted.
        /// </summary>
        public bool Check_Background(bool ignoreSnowLoad)
        {
            // Every step sits inside this try, so one failure skips all later steps while earlier
            // deletions and rebuilt lists remain.
            try
            {
                // The snow flag is written only in a snow region; elsewhere CancelSnowDepth keeps
                // its previous value. Here ignoreSnowLoad is stored as given, whereas Check stores
                // the negation of IgnoreSnowLoad on its first pass.
                if (IsSnowRegion)
                {
                    DocumentManager.CancelSnowDepth = ignoreSnowLoad;
                }
                if (DocumentManager.IsHybrid)
                {
                    // Example: in a hybrid document, HybridFactor becomes {1, 1.2, 1.2}.
                    HybridFactor[1] = HybridFactor[2] = 1.2f; HybridFactor[0] = 1f;
                }
                else
                {
                    HybridFactor[0] = HybridFactor[1] = HybridFactor[2] = 1f;
                }
                // CleaningRoom removes rooms from Document.Instance itself, so the deletion
                // outlasts this check. The message says the zero-area rooms were deleted, that
                // this cannot be undone, and asks the user to recheck the data.
                if (this.CleaningRoom())
                {
                    MessageBox.Show("面積0の室が確認されたため、削除しました。この処理は取り消しできません。念のため、データを再確認してください。");
                }
                // Roofs and all three balcony kinds are built before SetArea and SetEdgeArea run,
                // and outlines, walls and windows are built before pillars and streets.
                this.MakeRoof();
                this.MakeCantiBalcony();
                this.MakeRoofBalcony(null);
                this.MakeInnerBalcony(null);
                this.SetArea();
                this.SetEdgeArea();
                this.MakeOutlineSegments();
                this.MakeWalls();
                this.MakeWindows();
                // A true result means duplicate pillars were removed. The message tells the user
                // this cannot be undone, and its opening names either the existing or the
                // reinforced building depending on _dataClass.
                if (this.MakePillarsAndStreets())
                {
                    string message = "既存建物において、";
                    if (this._dataClass == DocumentData.DataClasses.Reinforce)
                    {
                        message = "補強建物において、";
                    }
                    message += "柱の重複が確認されたため、削除しました。この処理は取り消しできません。念のため、入力データを再確認してください。";
                    MessageBox.Show(message);
                }
                this.ResetPillarConnection();
                this.CheckPillarLessItems();
                this.SetLogWall();
                this.SetVirtualWall();
                this.SetPillars();
                // Precise mode builds only the precise wall compositions. Every other mode, Law
                // included, takes the standard preparation branch.
                if (DocumentManager.CheckMode == CheckModes.Precise)
                {
                    this.MakeWallCompositions_precise();
                }
                else
                {
                    this.SetEdgeVirtualWall();
                    this.MakeWallCompositions_standard();
                    this.SetOutlineSegments();
                    this.CleaningVirtualWalls_standard();
                }
                this.Numbering();
                // Any mode other than Precise or Law falls through to Check_standard.
                switch (DocumentManager.CheckMode)
                {
                    case CheckModes.Precise:
                        Check_precise();
                        break;
                    case CheckModes.Law:
                        Check_law();
                        break;
                    default:
                        Check_standard();
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true when rooms or pillars were deleted. It also returns false when an exception
        /// is caught, so false does not prove the run finished.
        /// </summary>
        public bool Check()
        {
            try
            {
                bool isChanged = false;
                if (IsSnowRegion)
                {
                    // First pass: CancelSnowDepth = !IgnoreSnowLoad. Example: if IgnoreSnowLoad is
                    // false, the first pass runs with CancelSnowDepth true, so SnowModeString
                    // gives "一般"; the second pass then runs with false and gives "多雪". Either way,
                    // both labels are written in a snow region.
                    DocumentManager.CancelSnowDepth = !DocumentManager.IgnoreSnowLoad;
                }
                if (DocumentManager.IsHybrid)
                {
                    HybridFactor[1] = HybridFactor[2] = 1.2f; HybridFactor[0] = 1f;
                }
                else
                {
                    HybridFactor[0] = HybridFactor[1] = HybridFactor[2] = 1f;
                }
                if (this.CleaningRoom())
                {
                    MessageBox.Show("面積0の室が確認されたため、削除しました。この処理は取り消しできません。念のため、データを再確認してください。");
                    isChanged = true;
                }
                this.MakeRoof();
                this.MakeCantiBalcony();
                this.MakeRoofBalcony(null);
                this.MakeInnerBalcony(null);
                this.SetArea();
                this.SetEdgeArea();
                this.MakeOutlineSegments();
                this.MakeWalls();
                this.MakeWindows();
                if (this.MakePillarsAndStreets())
                {
                    string message = "既存建物において、";
                    if (this._dataClass == DocumentData.DataClasses.Reinforce)
                    {
                        message = "補強建物において、";
                    }
                    message += "柱の重複が確認されたため、削除しました。この処理は取り消しできません。念のため、入力データを再確認してください。";
                    MessageBox.Show(message);
                    isChanged = true;
                }
                this.ResetPillarConnection();
                this.CheckPillarLessItems();
                this.SetLogWall();
                this.SetVirtualWall();
                this.SetPillars();
                if (DocumentManager.CheckMode == CheckModes.Precise)
                {
                    this.MakeWallCompositions_precise();
                }
                else
                {
                    this.SetEdgeVirtualWall();
                    this.MakeWallCompositions_standard();
                    this.SetOutlineSegments();
                    this.CleaningVirtualWalls_standard();
                }
                this.Numbering();
                switch (DocumentManager.CheckMode)
                {
                    case CheckModes.Precise:
                        Check_precise();
                        break;
                    case CheckModes.Law:
                        Check_law();
                        break;
                    default:
                        Check_standard();
                        break;
                }
                // Law mode writes nothing. Standard mode picks the precise or simple writer from
                // Method_Qr, and each writer gets the label for the current snow setting.
                switch (DocumentManager.CheckMode)
                {
                    case CheckModes.Precise:
                        Write_precise(SnowModeString);
                        break;
                    case CheckModes.Law:
                        break;
                    default:
                        if (DocumentManager.Method_Qr == DocumentManager.CheckQrMethods.Precise)
                        {
                            Write_standard_precise(SnowModeString);
                        }
                        else
                        {
                            Write_standard_simple(SnowModeString);
                        }
                        break;
                }
                // Second pass: only SetPillars, the check and the write are rerun with the flipped
                // snow setting, while the geometry from the first pass is reused. CancelSnowDepth
                // is left equal to IgnoreSnowLoad afterwards.
                if (IsSnowRegion)
                {
                    DocumentManager.CancelSnowDepth = DocumentManager.IgnoreSnowLoad;
                    this.SetPillars();
                    switch (DocumentManager.CheckMode)
                    {
                        case CheckModes.Precise:
                            Check_precise();
                            break;
                        case CheckModes.Law:
                            Check_law();
                            break;
                        default:
                            Check_standard();
                            break;
                    }
                    switch (DocumentManager.CheckMode)
                    {
                        case CheckModes.Precise:
                            Write_precise(SnowModeString);
                            break;
                        case CheckModes.Law:
                            break;
                        default:
                            if (DocumentManager.Method_Qr == DocumentManager.CheckQrMethods.Precise)
                            {
                                Write_standard_precise(SnowModeString);
                            }
                            else
                            {
                                Write_standard_simple(SnowModeString);
                            }
                            break;
                    }
                }
                // Reached only when both passes finish without an exception.
                return isChanged;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return false;
            }
        }
        private DocumentManager _documentManager;
        /// <summary>
        /// 面積0の室を削除したらtrueを返す
        /// </summary>
        /// <returns></returns>
        private bool CleaningRoom()
        {
            bool result = false;
            // Only rooms whose area is exactly 0 are removed; any nonzero area, however small, is
            // kept.
            foreach (var room in Document.Instance.GetDataOnStory<Room>(-1))
            {
                if (room.Area == 0)
                {
                    Document.Instance.Remove(room);
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns "多雪" only when the document is in a snow region and CancelSnowDepth is false; in
        /// every other case it returns "一般".
        /// </summary>
        public string SnowModeString
        {
            get
            {
                if (!IsSnowRegion) { return "一般"; }
                if (DocumentManager.CancelSnowDepth) { return "一般"; }
                return "多雪";
            }
        }
        public float FactorZ
        {
            get { return DocumentManager.FactorZ; }
        }
        /// <summary>
        /// DocumentManager.SoftGroundFactor is cast to float here, while FactorZ is returned as it
        /// is.
        /// </summary>
        public float SoftGroundFactor
        {
            get { return (float)DocumentManager.SoftGroundFactor; }
        }

        /// <summary>
        /// Allocates the inner arrays of every jagged table. No building step runs here, so the
        /// lists stay null until Check or Check_Background is called.
        /// </summary>
        public DocumentChecker(DocumentManager dm, DocumentData.DataClasses dataClass, string name)
        {
            _documentManager = dm;
            _dataClass = dataClass;
            if (_dataClass == DocumentData.DataClasses.Reinforce)
            {
                InvalidateExistingOnly = true;
            }
            _name = name;
            //配列作成
            _Streets[0] = new List<Street>[3];
            _Streets[1] = new List<Street>[3];
            // Three outer slots each get an inner array of length 3 for pillars, walls, windows
            // and the virtual-wall tables.
            for (int i = 0; i <= 2; i++)
            {
                _Pillars[i] = new List<List<Pillar>>[3];
                _Walls[i] = new List<List<BearingWall>>[3];
                _Windows[i] = new List<List<Window>>[3];
                _VirtualWalls[i] = new List<List<VirtualWall>>[3];
                _VirtualWalls_standard[i] = new List<List<VirtualWall>>[3];
                _VirtualWalls_precise[i] = new List<List<VirtualWall>>[3];
                _VirtualWallSets_precise[i] = new List<List<VirtualWallSet>>[3];
            }
            for (int i = 0; i <= 1; i++)
            {
                _VirtualWallSetsXY_precise[i] = new List<VirtualWallSet>[3];
            }
            // One slot for each of the six edge constants, North through Ycenter.
            for (int j = 0; j <= 5; j++)
            {
                _edgeVirtualWalls[j] = new List<VirtualWall>[3];
            }
            this.IsDebugMode = false;
        }
        #region 床（下屋含む）
        /// <summary>
        /// For each story s from 1, the roof pieces are the parts of the story s-1 outline that the
        /// story s outline does not cover. If story s has no outline, the whole lower outline
        /// becomes one "屋根" floor. If the lower outline is missing, the method returns at once:
        /// _roofs[s] is left empty, and higher slots keep whatever they held before.
        /// </summary>
        private void MakeRoof()
        {
            for (int s = 1; s <= Document.Instance.StoryCount; s++)
            {
                _roofs[s] = new List<Floor>();
                RaltaTra.pre.LorbeVex.Data.Outline lowerStoryOutline = Document.Instance.GetOutlineOnStory(s - 1);
                RaltaTra.pre.LorbeVex.Data.Outline outline = Document.Instance.GetOutlineOnStory(s);
                if (lowerStoryOutline == null) { return; }
                if (outline == null)
                {
                    // Built from the outline points. FloorType is not set here, while the
                    // difference pieces below set it to Roof explicitly.
                    Floor area = new Floor(lowerStoryOutline.Points);
                    area.Name = "屋根";
                    _roofs[s].Add(area);
                }
                else
                {
                    ArrayList polyList = new ArrayList();
                    int _error = 0;
                    using (MemoryStream mem = new MemoryStream())
                    {
                        // In debug mode the log goes to a file under a relative "デバッグ" folder and
                        // diffrence_Memo is not updated. Otherwise it goes to an in-memory stream.
                        using (StreamWriter sw = IsDebugMode ? new StreamWriter("デバッグ\\diffrence_" + this._name + ".txt") : new StreamWriter(mem))
                        {
                            _error = Polygon2D.difference(lowerStoryOutline.Polygon2D, outline.Polygon2D, ref polyList, sw);
                            if (!IsDebugMode)
                            {
                                // The writer is flushed and the stream rewound before reading, so
                                // the whole log is captured. The text is decoded as UTF-8,
                                // carriage returns are stripped and it is split on line feeds.
                                // Each story replaces the previous list, so only the last story's
                                // log remains.
                                sw.Flush(); mem.Position = 0; diffrence_Memo = (System.Text.Encoding.UTF8.GetString(mem.ToArray()).Replace("\r", "").Split('\n')).ToList();
                            }
                        }
                    }
                    // Each polygon from the difference becomes its own "下屋" floor of type Roof. An
                    // empty difference adds nothing to _roofs[s].
                    for (int p = 0; p < polyList.Count; p++)
                    {
                        Floor area = new Floor((Polygon2D)polyList[p]);
                        area.Name = "下屋";
                        area.FloorType = Floor.FloorTypes.Roof;
                        _roofs[s].Add(area);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Replaced by MakeRoof on each story it processes; it starts as an empty list.
        /// </summary>
        public List<string> diffrence_Memo = new List<string>();
        /// <summary>
        /// Three list slots that start as null. The report memo lists below start empty, each with
        /// a separate heavy-snow list.
        /// </summary>
        public List<string>[] VirtualWalls_Memo = new List<string>[3];
        public List<string> ReportMemo_GeneSimple = new List<string>();
        public List<string> ReportMemo_GenePrecise = new List<string>();
        public List<string> ReportMemo_GeneSimple_heavySnow = new List<string>();
        public List<string> ReportMemo_GenePrecise_heavySnow = new List<string>();
        public List<string> ReportMemo_Precise = new List<string>();
        public List<string> ReportMemo_Precise_heavySnow = new List<string>();

        /// <summary>
        /// Two slots, as many as the X and Y indices; both start as null.
        /// </summary>
        public List<BearingWall>[] WallsPillarLess = new List<BearingWall>[2];
        public List<Window>[] WindowsPillarLess = new List<Window>[2];
    }
}
