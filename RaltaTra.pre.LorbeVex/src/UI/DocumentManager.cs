/*
 * Holds the session-wide settings of a structural wall check as static members: loads per story,
 * snow depth, ground condition, foundation and slab grades, check methods and display toggles.
 * Each instance also owns one checker for existing data and one for reinforced data. Member
 * lookups go through GetVisibleData, which switches on a data class. The existing view merges
 * Existing, Removed and Modified items of a story, the reinforce view merges Existing and
 * Reinforce items, and both are sorted with Document.CompareDataByType. The static DataClass mode,
 * together with ShownStory, decides which view the parameterless helpers use and which checker
 * ActiveChecker returns, so selection, hit-testing and virtual-wall lookup all follow the current
 * mode. Derived values such as Alpha, RoofWeight_precise and FloorWeight_precise are computed on
 * every read from the load arrays, so edits to those arrays take effect at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using RaltaTra.pre.LorbeVex;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI {
    public partial class DocumentManager : Cad.CadDocument {
        public event EventHandler IsHybridChanged = null;
        public event Cad.GlyphEventHandler DataCreated;
        public event Cad.GlyphEventHandler DataRemoved;
        public event Cad.GlyphEventHandler DataChanged;
        public event EventHandler DataSelecting;
        public event Cad.GlyphEventHandler DataPointed;
        public event Cad.GlyphEventHandler ReinforceDataCleared;
        public event CommandEventHandler CommandChanged;

        /// <summary>
        /// North through Ycenter index sides and centre lines (0 to 5), while X, Y and Diagonal
        /// index orientations (0 to 2). The two sets overlap numerically, so an index only has
        /// meaning once you know which set it belongs to.
        /// </summary>
        public const int North = 0;
        public const int South = 1;
        public const int East = 2;
        public const int West = 3;
        public const int Xcenter = 4;
        public const int Ycenter = 5;
        public const int X = 0;
        public const int Y = 1;
        public const int Diagonal = 2;

        /// <summary>
        /// ハイブリッド設計かどうか
        /// </summary>
        private static bool _isHybrid;

        /// <summary>
        /// While CancelSnowDepth is true, SnowDepth reads as 0 but the stored depth is kept, so
        /// clearing the flag brings the previous depth back.
        /// </summary>
        public static bool CancelSnowDepth = false;
        public static bool IgnoreSnowLoad = false;
        public static bool ShowRequiredJoint = false;
        public static bool IsSnowRegion = false;
        public static bool ShowWallPillarNumber { get; set; } = false;
        public static bool IsJDBP = true;

        public static bool ShowBelowOutline { get; set; } = true;

        /// <summary>
        /// The mode that drives the parameterless lookups and ActiveChecker. GetVisibleData returns
        /// null for any value other than Existing or Reinforce, and ActiveChecker treats every
        /// non-Existing value as Reinforce.
        /// </summary>
        public static DocumentData.DataClasses DataClass { get; set; } = DocumentData.DataClasses.Existing;

        public static System.Drawing.Color AccentColor = System.Drawing.Color.FromArgb(255, 202, 10, 59);

        // 部位塗りつぶしの際の積雪深[m]
        private static float _snowDepth;

        /// <summary>
        /// Written only through the FoundationGrade setter, which also raises alert flags.
        /// </summary>
        private static int _foundationGrade;

        /// <summary>
        /// 簡易診断で使用できるかを示す
        /// </summary>
        public static bool EnabledTypeAMethod = false;

        /// <summary>
        /// 壁基準部の劣化度
        /// </summary>
        public static int DefaultDeteriorationGrade = -1;

        /// <summary>
        /// 柱とあらわし治具のジョイントの程度
        /// </summary>
        public static PillarJointGrade PillarJointGrade;

        /// <summary>
        /// 床仕様
        /// </summary>
        public static DiaphragmSpec FloorSpec;
        /// <summary>
        /// 小屋組み仕様
        /// </summary>
        public static DiaphragmSpec RoofSpec;
        /// <summary>
        /// 火打ち仕様
        /// </summary>
        public static DiaphragmSpec AngleBraceSpec;

        /// <summary>
        /// 診断モード
        /// </summary>
        private static CheckModes _checkMode = CheckModes.Standard;

        /// <summary>
        /// This field and _Method_eKfl are written together by the CheckMethod setter. Method_Qr
        /// and Method_eKfl expose them read-only.
        /// </summary>
        private static CheckQrMethods _Method_Qr = CheckQrMethods.Precise;
        /// <summary>
        /// せん断力による応力検定の算定方法
        /// </summary>
        public static CheckQrMethods CheckMethod {
            get { return _Method_Qr; }
            // One assignment sets both methods, so within this class the two read-only views
            // change together.
            set { _Method_Qr = value; _Method_eKfl = value; }
        }

        public static CheckModes CheckMode {
            get { return _checkMode; }
            set { _checkMode = value; }
        }
        /// <summary>
        /// せん断力による応力検定の算定方法
        /// </summary>
        public static CheckQrMethods Method_Qr {
            get { return _Method_Qr; }
        }
        public static int Method_Qe = 0;
        private static CheckQrMethods _Method_eKfl = CheckQrMethods.Precise;
        public static CheckQrMethods Method_eKfl {
            get { return _Method_eKfl; }
        }
        /// <summary>
        /// 基礎の仕様
        /// </summary>
        public static int FoundationGrade {
            get {
                return DocumentManager._foundationGrade;
            }
            // Every assignment re-arms NeedBaseReinforcementAlert, even when the same value is
            // assigned again. That flag only reads true in Reinforce mode. Grade 2 (shown as Ⅲ by
            // FoundationGradeString) also sets BraceTool.NeedAiwanAlert.
            set {
                NeedBaseReinforcementAlert = true;
                DocumentManager._foundationGrade = value;

                if (DocumentManager._foundationGrade == 2) {
                    BraceTool.NeedAiwanAlert = true;
                }
            }

        }

        /// <summary>
        /// 特別地盤かい
        /// </summary>
        public static bool IsVerySoftGround = false;

        /// <summary>
        /// 特別地盤の場合に使用する０．７倍をするかどうか
        /// </summary>
        public static double SoftGroundFactor = 1.0;

        /// <summary>
        /// Ｊ工法の重さのレベル
        /// </summary>
        public static int WeightRank = 0;

        /// <summary>
        /// 床パネルと天井パネルの補正係数
        /// </summary>
        public static float FactorZ = 1;

        /// <summary>
        /// スラブの基礎に対する位置
        /// </summary>
        public static int SlabGrade = 0;

        /// <summary>
        /// 床材と天井材の見なし壁の無効断面欠損に対する低減
        /// </summary>
        private static double[] _dK = { 1.0, 1.0 };


        /// <summary>
        /// 屋根裏収納の倉庫率(0:平屋，1:２階)
        /// </summary>
        public static double[] AtticStoreRoomRatio = new double[3];

        /// <summary>
        /// 屋根裏収納の倉庫高さ(0:平屋，1:２階)
        /// </summary>
        public static double[] AtticStoreRoomHeight = new double[3];

        /// <summary>
        /// 建物地面からの高さ
        /// </summary>
        private static double _houseHeight = 6.0;

        /// <summary>
        /// 各階の階高さ
        /// </summary>
        private static double[] _storyHeight = { 2.8f, 2.8f, 2.8f };

        /// <summary>
        /// 屋根荷重
        /// </summary>
        private static double[] _roofLoad = { 0.95f, 1.3f, 2.4f };

        /// <summary>
        /// 外壁荷重
        /// </summary>
        private static double[] _externalWallLoad = { 0.75f, 1.2f, 1.2f };

        /// <summary>
        /// 内壁荷重
        /// </summary>
        private static double[] _internalWallLoad = { 0.2f, 0.2f, 0.45f };

        /// <summary>
        /// 床荷重
        /// </summary>
        private static double[] _floorLoad = { 0.6f, 0.6f, 0.6f };

        /// <summary>
        /// 積載荷重
        /// </summary>
        private static double[] _liveLoad = { 0.6f, 0.6f, 0.6f };

        /// <summary>
        /// 地盤条件
        /// </summary>
        private static int _groundCondition;

        private int _landForm;

        /// <summary>
        /// 柱脚短辺をオートにする場合は true
        /// </summary>
        public static bool FindShortSideLengthByAutomatic = true;

        /// <summary>
        /// 仮定短辺距離
        /// </summary>
        public static double[] ShortSideLength = new double[3];

        /// <summary>
        /// 地盤条件の０，１，２→0.4,0.6,0.8[秒]
        /// </summary>
        public static float GroundPeriod {
            // Maps ground condition 0, 1 and 2 to 0.4, 0.6 and 0.8 seconds. Any other value,
            // including a negative one, falls back to 0.8, the longest period.
            get {
                switch (DocumentManager._groundCondition) {
                    case 0: return 0.4f;
                    case 1: return 0.6f;
                    case 2: return 0.8f;
                    default: return 0.8f;
                }
            }
        }

        /// <summary>
        /// 仮設低減率αを　取得する
        /// </summary>
        public static double Alpha {
            // For a hybrid design, the ratio of the height above the first story to the whole
            // house height. With the defaults (HouseHeight 6.0, StoryHeight[0] 2.8) this is (6.0 -
            // 2.8) / 6.0 ≈ 0.533. For any other design the result is 1.
            get {
                if (_isHybrid) {
                    return (DocumentManager._houseHeight - StoryHeight[0]) / _houseHeight;
                }
                return 1;
            }
        }
        /// <summary>
        /// 屋根重量
        /// </summary>
        public static double[] RoofWeight_precise {
            // For each story below StoryCount: roof load plus half of the external and internal
            // wall loads plus 1.3 times SnowDepth. With the story 0 defaults and no snow, 0.95 +
            // 0.375 + 0.1 = 1.425; with 1.0 m of snow it becomes 2.725. A new array is built on
            // every read, so writing into the result changes no setting, and entries at or above
            // StoryCount stay 0.
            get {
                double[] weight = new double[3];
                for (int story = 0; story < Document.Instance.StoryCount; story++) {
                    weight[story] = RoofLoad[story] + 0.5 * ExternalWallLoad[story];
                    weight[story] += 0.5 * InternalWallLoad[story];
                    weight[story] += 1.3f * SnowDepth;
                }
                return weight;
            }
        }

        /// <summary>
        /// 床重量
        /// </summary>
        public static double[] FloorWeight_precise {
            // The weight carried by the floor between story and story + 1: half of the wall loads
            // of the story below, half of those of the story above, plus the live and floor loads
            // of the upper story. With the story 0 defaults, 0.475 + 0.7 + 0.6 + 0.6 = 2.375. The
            // loop stops at StoryCount - 1, so the top entry stays 0, and a one-story house gives
            // all zeros.
            get {
                double[] weight = new double[3];
                for (int story = 0; story < Document.Instance.StoryCount - 1; story++) {
                    weight[story] = 0.5 * (ExternalWallLoad[story] + InternalWallLoad[story]);
                    weight[story] += 0.5 * (ExternalWallLoad[story + 1] + InternalWallLoad[story + 1]);
                    weight[story] += LiveLoad[story + 1] + FloorLoad[story + 1];
                }
                return weight;
            }
        }

        public static int GroundCondition { get => _groundCondition; set => _groundCondition = value; }
        public static double HouseHeight { get => _houseHeight; set => _houseHeight = value; }
        /// <summary>
        /// Getters hand out the stored arrays themselves, so a caller that writes an element
        /// changes the setting directly. Setters replace the whole array reference.
        /// </summary>
        public static double[] StoryHeight { get => _storyHeight; set => _storyHeight = value; }
        public static double[] RoofLoad { get => _roofLoad; set => _roofLoad = value; }
        public static double[] ExternalWallLoad { get => _externalWallLoad; set => _externalWallLoad = value; }
        public static double[] InternalWallLoad { get => _internalWallLoad; set => _internalWallLoad = value; }
        public static double[] FloorLoad { get => _floorLoad; set => _floorLoad = value; }
        public static double[] LiveLoad { get => _liveLoad; set => _liveLoad = value; }

        /// <summary>
        /// Reading through this property is what makes RoofWeight_precise drop the snow term while
        /// CancelSnowDepth is set. The setter stores the value regardless of that flag.
        /// </summary>
        public static float SnowDepth {
            get {
                if (CancelSnowDepth) {
                    return 0f;
                }
                return DocumentManager._snowDepth;
            }
            set {
                DocumentManager._snowDepth = value;
            }
        }

        /// <summary>
        /// 地上何階を表示しているか
        /// </summary>
        public static int ShownStory { get; set; } = 0;

        /// <summary>
        /// 見なし壁を表示するか。
        /// </summary>
        public static bool ShowVirtualWall { get; set; } = false;

        /// <summary>
        /// Uses ASCII letters and returns "不明" for any value outside 0 to 2. FoundationGradeString,
        /// by contrast, uses the single-character Roman numeral symbols.
        /// </summary>
        public static string SlabGradeString {
            get {
                switch (SlabGrade) {
                    case 0: return "I";
                    case 1: return "II";
                    case 2: return "III";
                    default: return "不明";
                }
            }
        }

        private static bool _needBaseReinforcementAlert = true;
        /// <summary>
        /// The stored flag starts true and keeps its value in every mode, but it only reads true in
        /// Reinforce mode. An alert raised in existing mode therefore shows up once the mode
        /// switches to Reinforce.
        /// </summary>
        public static bool NeedBaseReinforcementAlert {
            get {
                return _needBaseReinforcementAlert && DataClass == DocumentData.DataClasses.Reinforce;
            }
            set {
                _needBaseReinforcementAlert = value;
            }
        }


        private List<CommandSet> _commandSets = null;
        private int _currentCommandNumber = -1;

        public bool[,] _isBadBalance = new bool[3, 2];
        public bool[,] _isLowStrength = new bool[3, 2];
        public float[,] _wantingCount = new float[3, 2];
        public float[,] _wantingCount_edge = new float[6, 3];

        bool _showXAdvice = false;
        bool _showYAdvice = false;

        private const int MaxHistoryNumber = 50;

        /// <summary>
        /// An instance constructor that also resets the static ShownStory. It creates one checker
        /// per mode and passes this instance to each. ActiveChecker, GetDataAt and
        /// GetSelectedVirtualWall depend on these two checkers.
        /// </summary>
        public DocumentManager() {
            ShownStory = 0;
            _commandSets = new List<CommandSet>();

            ExistingChecker = new DocumentChecker(this, DocumentData.DataClasses.Existing, "既存");
            ReinforceChecker = new DocumentChecker(this, DocumentData.DataClasses.Reinforce, "補強");
        }

        public DocumentChecker ExistingChecker;
        public DocumentChecker ReinforceChecker;

        /// <summary>
        /// 静的フィールド、プロパティを初期化する
        /// </summary>
        public static void InitializeStaticMember() {
            CancelSnowDepth = false;
            IgnoreSnowLoad = false;

            ShowRequiredJoint = false;
            ShowVirtualWall = false;
            ShownStory = 0;
            ShowWallPillarNumber = false;
            ShowBelowOutline = true;

            DataClass = DocumentData.DataClasses.Existing;
        }
        /// <summary>
        /// Runs before the first static member is used, so the flags are reset here as well as by
        /// their field initializers.
        /// </summary>
        static DocumentManager() {
            InitializeStaticMember();
        }



        public Rectangle2D Bounds
        {
            // Delegates to the shared Document instance; this manager stores no geometry of its
            // own.
            get { return Document.Instance.Bounds; }
        }


        #region " 部材，見なし壁 の 取得 "

        /// <summary>
        /// Pairs story 0 with story 1 and story 1 with story 0; any other story returns null.
        /// Candidates for an Existing pillar are every pillar on the partner story from Document. A
        /// Reinforce pillar searches the reinforce view, and any other class (such as Removed or
        /// Modified) searches the existing view. The first candidate at the same point that is a
        /// through column wins.
        /// </summary>
        private Pillar GetRunningHeadPillarPartner(Pillar pillar) {
            int partnerStory = -1;
            if (pillar.Story == 0) {
                partnerStory = 1;
            }
            else if (pillar.Story == 1) {
                partnerStory = 0;
            }

            if (partnerStory < 0) return null;

            List<Pillar> partnerPillars = new List<Pillar>();
            if (pillar.DataClass == DocumentData.DataClasses.Existing) {
                partnerPillars.AddRange(Document.Instance.GetDataOnStory<Pillar>(partnerStory));
            }
            else if (pillar.DataClass == DocumentData.DataClasses.Reinforce){
                partnerPillars.AddRange(GetReinforceData<Pillar>(partnerStory));
            }
            else {
                partnerPillars.AddRange(GetExistingData<Pillar>(partnerStory));
            }

            foreach(Pillar partner in partnerPillars) {
                if(partner.Point == pillar.Point && partner.IsThroughColumn) {
                    return partner;
                }
            }

            return null;
        }

                /// <summary>
                /// 表示している階のデータを取得する
                /// </summary>
        public List<DocumentData> GetVisibleData() {
            // Uses both ShownStory and the current DataClass, so it returns null when DataClass is
            // neither Existing nor Reinforce.
            return GetVisibleData<DocumentData>(ShownStory);
        }


        /// <summary>
        /// 選択状態のデータを取得する。
        /// *階は現在表示している階を最優先。
        /// *同一データを種別をまたいで取得することはない。
        /// </summary>
        public List<DocumentData> GetSelectedData() {
            // Mirrors the class sets merged by GetExistingData and GetReinforceData, but only for
            // selected items. Any other mode yields an empty list. The final sort gives callers
            // the same type order as the lookups.
            List<DocumentData> selectedData = new List<DocumentData>();
            
            switch(DataClass) {
                case DocumentData.DataClasses.Existing:
                    selectedData.AddRange(Document.Instance.GetSelectedDataOnStory(
                        ShownStory,
                        DocumentData.DataClasses.Existing));

                    selectedData.AddRange(Document.Instance.GetSelectedDataOnStory(
                        ShownStory,
                        DocumentData.DataClasses.Removed));

                    selectedData.AddRange(Document.Instance.GetSelectedDataOnStory(
                        ShownStory,
                        DocumentData.DataClasses.Modified));
                    break;

                case DocumentData.DataClasses.Reinforce:
                    selectedData.AddRange(Document.Instance.GetSelectedDataOnStory(
                        ShownStory,
                        DocumentData.DataClasses.Existing));

                    selectedData.AddRange(Document.Instance.GetSelectedDataOnStory(
                        ShownStory,
                        DocumentData.DataClasses.Reinforce));
                    break;
            }
            selectedData.Sort(Document.CompareDataByType);
            return selectedData;
        }
        public List<DocumentData> GetSelectedVirtualWall() {
            List<DocumentData> selectedVw = new List<DocumentData>();

            // Walks orientations 0 to 2. CurrentVirtualWalls is indexed by orientation, then by
            // story, and each entry is a group of walls.
            for(int orientation=0; orientation <= 2; orientation++) {
                foreach (List<VirtualWall> pairVW in ActiveChecker.CurrentVirtualWalls[orientation][ShownStory]) {
                    foreach (VirtualWall vw in pairVW) {
                        if (vw.Selected) {
                            selectedVw.Add(vw);
                        }
                    }
                }
            }

            return selectedVw;
        }
        #endregion

        #region " 軸組に必要なデータの有無の判定 "
        /// <summary>
        /// 各階が床パネル計算に必要なデータを持つかどうかを取得する
        /// </summary>
        public static bool DataValidate(DocumentData.DataClasses dataClass) {
            // Every story needs an Outline and, except the ground story of a hybrid design, walls
            // effective in both X and Y. The loop returns false at the first story that fails. For
            // example, in a hybrid two-story house, story 0 passes with only an outline, while
            // story 1 needs both wall directions. With StoryCount 0 the result is true.
            for (int story = 0; story < Document.Instance.StoryCount; story++) {
                bool hasOutline = true;
                bool hasBothBw = true;

                if (!HasData<Outline>(story, dataClass)) {//外周線
                    hasOutline = false;
                }
                if(story > 0 || !IsHybrid) {
                    if (!HasWallBothDirection(story, dataClass)) {//両方向の耐力壁
                        hasBothBw = false;
                    }
                }
                if (!(hasOutline & hasBothBw)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 現在のモードの[story]階の[T]オブジェクトが何個あるかを数える
        /// </summary>
        public static int GetDataCount<T>(int story) where T : DocumentData {
            return GetVisibleData<T>(story, DataClass).Count;
        }

        /// <summary>
        /// [dataClass]データモードの[story]階の[T]オブジェクトが何個あるかを数える
        /// </summary>
        public static int GetDataCount<T>(int story, DocumentData.DataClasses dataClass) where T : DocumentData {
            return GetVisibleData<T>(story, dataClass).Count;
        }

        /// <summary>
        /// 現在のモードの[story]階に必要なだけの[T]オブジェクトがあるかを取得する
        /// </summary>
        public static bool HasData<T>(int story) where T : DocumentData {
            // Despite the summary, a single item is enough for a true result.
            if (GetVisibleData<T>(story, DataClass).Count > 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// [dataClass]データモードの[story]階に必要なだけの[T]オブジェクトがあるかを取得する
        /// </summary>
        public static bool HasData<T>(int story, DocumentData.DataClasses dataClass) where T : DocumentData {
            if (GetVisibleData<T>(story, dataClass).Count > 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// [dataClass]データモードの[story]階の両方向の耐力壁が揃っているかを取得する
        /// </summary>
        public static bool HasWallBothDirection(int story, DocumentData.DataClasses dataClass) {
            // Braces and external walls both count. IsEffective gives the X flag at index 0 and
            // the Y flag at index 1, and the loop stops as soon as both directions have been
            // found.
            List<BearingWall> bearingWalls = new List<BearingWall>();
            bearingWalls.AddRange(GetVisibleData<Brace>(story, dataClass));
            bearingWalls.AddRange(GetVisibleData<ExternalWall>(story, dataClass));

            bool hasX = false;
            bool hasY = false;

            foreach (BearingWall bw in bearingWalls) {
                bool[] isEffective = bw.IsEffective();
                if (isEffective[0]) hasX = true;
                if (isEffective[1]) hasY = true;
                if (hasX && hasY) break;
            }
            return (hasX && hasY);
        }


        /// <summary>
        /// Removes items from the back so that RemoveAt does not shift unvisited entries. The list
        /// is a fresh one built by GetExistingData or GetReinforceData, so filtering it leaves the
        /// document untouched.
        /// </summary>
        public static List<Pillar> GetVisibleHighSpecPillar() {
            List<Pillar> pillars = GetVisibleData<Pillar>(ShownStory);

            for (int i = pillars.Count - 1; i >= 0; i--) {
                if (!pillars[i].IsHighSpec()) {
                    pillars.RemoveAt(i);
                }
            }

            return pillars;
        }

        /// <summary>
        /// Keeps walls, braces and windows whose foundation grade is not 2. The result is ordered
        /// walls, then braces, then windows, and is not re-sorted by type.
        /// </summary>
        public static List<SegmentData> GetVisibleHighSpecBase() {
            List<ExternalWall> externalWalls = GetVisibleData<ExternalWall>(ShownStory);
            List<Brace> braces = GetVisibleData<Brace>(ShownStory);
            List<Window> windows = GetVisibleData<Window>(ShownStory);

            for (int i = externalWalls.Count - 1; i >= 0; i--) {
                if (externalWalls[i].FoundationGrade == 2) {
                    externalWalls.RemoveAt(i);
                }
            }
            for (int i = braces.Count - 1; i >= 0; i--) {
                if (braces[i].FoundationGrade == 2) {
                    braces.RemoveAt(i);
                }
            }
            for (int i = windows.Count - 1; i >= 0; i--) {
                if (windows[i].FoundationGrade == 2) {
                    windows.RemoveAt(i);
                }
            }

            List<SegmentData> segmentDatas = new List<SegmentData>();
            segmentDatas.AddRange(externalWalls);
            segmentDatas.AddRange(braces);
            segmentDatas.AddRange(windows);

            return segmentDatas;
        }
        #endregion

        #region " 部材データ取得系メソッドのラッパー "
        /// <summary>
        /// 現在のモードの[story]階に登録されている[T]オブジェクトを取得する
        /// </summary>
        public static List<T> GetVisibleData<T>(int story) where T : DocumentData {
            return GetVisibleData<T>(story, DataClass);
        }

        /// <summary>
        /// [dataClass]データモードの[story]階に登録されている[T]オブジェクトを取得する
        /// </summary>
        public static List<T> GetVisibleData<T>(int story, DocumentData.DataClasses dataClass) where T : DocumentData {
            // Only the two modes have a view; Removed, Modified or any other class returns null.
            switch (dataClass) {
                case DocumentData.DataClasses.Existing:
                    return GetExistingData<T>(story);

                case DocumentData.DataClasses.Reinforce:
                    return GetReinforceData<T>(story);
            }
            return null;
        }

        /// <summary>
        /// 既存モードの[story]階に登録されている[T]オブジェクトを取得する
        /// </summary>
        public static List<T> GetExistingData<T>(int story) where T : DocumentData {
            // Removed and Modified members are merged in, so items marked for removal still appear
            // in the existing view.
            List<T> data = new List<T>();

            // #### 更新対象の部材 ####
            data.AddRange(Document.Instance.GetDataOnStory<T>(
                story,
                DocumentData.DataClasses.Existing));

            // #### 撤去対象の部材 ####
            data.AddRange(Document.Instance.GetDataOnStory<T>(
                story,
                DocumentData.DataClasses.Removed));

            // #### 有効となる部材 ####
            data.AddRange(Document.Instance.GetDataOnStory<T>(
                story, DocumentData.DataClasses.Modified));

            data.Sort(Document.CompareDataByType);

            return data;
        }

        /// <summary>
        /// Removed and Modified members are left out, so the reinforce view shows the kept existing
        /// items plus new ones.
        /// </summary>
        public static List<T> GetReinforceData<T>(int story) where T : DocumentData {
            List<T> data = new List<T>();


            // #### 更新対象の部材 ####
            data.AddRange(Document.Instance.GetDataOnStory<T>(
                story,
                DocumentData.DataClasses.Existing));

            // #### 新設部材 ####
            data.AddRange(Document.Instance.GetDataOnStory<T>(
                story,
                DocumentData.DataClasses.Reinforce));

            data.Sort(Document.CompareDataByType);
            return data;
        }

        /// <summary>
        /// In virtual-wall display only virtual walls are hit-tested, and the first hit in
        /// orientation order wins. Otherwise the visible data is reordered with the selection
        /// comparer, and the first item that reports IncludeProperty.True and is Visible wins.
        /// Returns null when nothing is hit.
        /// </summary>
        public DocumentData GetDataAt(Point2D p) {
            if (ShowVirtualWall) {

                for (int orientation = 0; orientation <= 2; orientation++) {
                    foreach (List<VirtualWall> pairVW in ActiveChecker.CurrentVirtualWalls[orientation][ShownStory]) {
                        foreach (VirtualWall vw in pairVW) {
                            if (vw.Intersects(p) == IncludeProperty.True) {
                                return vw;
                            }
                        }
                    }
                }
            }
            else {
                List<DocumentData> datas = GetVisibleData();
                datas.Sort(Document.CompareDataByTypeOnSelect);
                foreach (DocumentData data in datas) {
                    if (data.Intersects(p) == IncludeProperty.True && data.Visible) {
                        return data;
                    }
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// The checker that matches the current DataClass mode; any mode other than Existing gets
        /// the reinforce checker.
        /// </summary>
        public DocumentChecker ActiveChecker {
            get {
                if(DataClass == DocumentData.DataClasses.Existing) {
                    return ExistingChecker;
                }
                else {
                    return ReinforceChecker;
                }
            }
        }

        /// <summary>
        /// Read by Alpha and DataValidate, so changing it alters the reduction factor and relaxes
        /// the wall requirement for story 0.
        /// </summary>
        public static bool IsHybrid {
            get {
                return _isHybrid;
            }
            set {
                _isHybrid = value;
            }
        }
        /// <summary>
        /// Stores the existing factor, then derives the reinforce factor from it. Below 0.9 the
        /// reinforce factor is capped at 0.9, keeping a lower value; otherwise it copies the
        /// existing factor. For example, existing 0.8 with reinforce 1.0 gives 0.9, and existing
        /// 0.95 gives 0.95. Both checkers are updated afterwards.
        /// </summary>
        public void SetdKExisting(double dk) {
            _dK[0] = dk;

            if(_dK[0] < 0.9) {
                _dK[1] = Math.Min(_dK[1], 0.9);
            }
            else {
                _dK[1] = _dK[0];
            }

            ExistingChecker.dK = _dK[0];
            ReinforceChecker.dK = _dK[1];
        }

        /// <summary>
        /// Applies the same rule after storing dk, so the result still depends on the existing
        /// factor. With existing 1.0, a call with 0.7 leaves the reinforce factor at 1.0. With
        /// existing 0.8, a call with 0.7 keeps 0.7, and a call with 1.0 gives 0.9.
        /// </summary>
        public void SetdKReinforce(double dk) {
            _dK[1] = dk;

            if (_dK[0] < 0.9) {
                _dK[1] = Math.Min(_dK[1], 0.9);
            }
            else {
                _dK[1] = _dK[0];
            }

            ExistingChecker.dK = _dK[0];
            ReinforceChecker.dK = _dK[1];
        }

        /// <summary>
        /// Any value other than 0 or 1, including a negative one, reads as the heaviest class.
        /// </summary>
        public string WeightRankString {
            get {
                if (WeightRank == 0) {//軽い建物
                    return "軽い建物";
                }
                else if (WeightRank == 1) {//重い建物
                    return "重い建物";
                }
                else {//非常に重い建物
                    return "非常に重い建物";
                }
            }
        }

        /// <summary>
        /// 基礎のグレードを文字列にして返す。
        /// </summary>
        public static string FoundationGradeString(int grade) {
            // Grade 2 maps to Ⅲ, the same grade that the FoundationGrade setter and
            // GetVisibleHighSpecBase single out.
            switch (grade) {
                case 0: return "Ⅰ";
                case 1: return "Ⅱ";
                case 2: return "Ⅲ";
                default: return "不明";
            }
        }
    }
}
