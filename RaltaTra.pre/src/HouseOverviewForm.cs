/*
 * Builds the main building-overview window and, in its constructor, creates and wires the windows
 * and libraries that work from it. The constructor first sets static flags from the edition switch
 * and copies them into DocumentManager and WorkMain. It then fills the input checklist, builds the
 * controls and settles a writable help folder. Only after that does it create the companion
 * windows (two deterioration forms, precision weight and comment forms, navigation and the CAD
 * window) and the report engine, and hand them the folder paths. The static instance and e_cad
 * fields give other code access to the last form built and its CAD window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaltaTra.pre;
using System.IO;
using System.Runtime.InteropServices;
using System.Configuration;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using RaltaTra.pre.ReportMaker;

namespace RaltaTra.pre
{
    public partial class HouseOverviewForm : Form
    {
        /// <summary>
        /// Set from the constructor's isJBDP argument and copied into DocumentManager.IsJDBP and
        /// WorkMain.IsJBDP, so all three agree after construction.
        /// </summary>
        public static bool IsJBDP;
        /// <summary>
        /// Always the negation of IsJBDP once the constructor has run; it is also copied to
        /// DocumentManager.EnabledTypeAMethod.
        /// </summary>
        public static bool HasA_MethodDB;
        /// <summary>
        /// Points at the most recently constructed form; assigned near the end of the constructor.
        /// </summary>
        public static HouseOverviewForm instance;

        private string workFilePath = string.Empty;
        private string backupPath = string.Empty;
        /// <summary>
        /// Still empty when the constructor passes it to report_.UserWorkPath.
        /// </summary>
        private string workURL = string.Empty;
        /// <summary>
        /// The Temp subfolder of the startup directory; it is deleted on startup and passed to the
        /// report engine as its work path.
        /// </summary>
        public string tempPath_ = string.Empty;

        /// <summary>
        /// Holds two forms: index 0 for the current-state input and index 1 for the reinforcement
        /// input, which is linked to index 0.
        /// </summary>
        private SpoiledCheckForm[] spoiledForm;
        private PrecisionWeightForm preWForm;
        private PrecisionCommentForm preCommentForm;

        /// <summary>
        /// Static, so a second form instance would replace the CAD window created by the first.
        /// </summary>
        public static MainForm2 e_cad;
        /// <summary>
        /// Allocated as a two-element array in the constructor.
        /// </summary>
        private float[] winAreaX;
        private float[] winAreaY;

        /// <summary>
        /// Captured once at construction; the Temp folder and the bundled manual paths are built
        /// from it, so they depend on the process working directory at launch.
        /// </summary>
        public static string myCurrentDirectory;
        /// <summary>
        /// Starts as a folder under Documents, but SetHelpPDF may replace it with the first
        /// writable candidate before it is given to the CAD window.
        /// </summary>
        public static string helpDirectory;

        public WorkMain report_;
        public Program.LicenseType licenseType;

        private bool IsPreparation;
        public NavigationWindow navigation;

        public int g_condition;
        public double softGroundFactor;

        private BuildingSpec buildingSpec_;
        private bool FileFormat_JBDP_Only = true;

        private MaterialCombinationExample_Form mcExample;

        /// <summary>
        /// Holds 33 checklist entries whose No matches their list index; Effective marks whether an
        /// item is checked and Setting starts false.
        /// </summary>
        public List<CheckElem> ovElemCheck;

        private bool Permission_CAD_Start;
        private bool IsSingleProgram;
        private int tabControlSelectNo;

        private System.ComponentModel.IContainer components;
        private Label label3;
        private Label label4;
        private Label lb_YearBuilded;
        private Label lb_ArchiSpec;
        private Label lb_AreaCoefficientZ;
        private Label lb_SnowDepth;
        private Label label12;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private GroupBox gr_FloorSpec;
        private GroupBox groupBox15;
        private Label label42;
        private Label label43;
        private GroupBox grbx_Hinkaku;
        private GroupBox groupBox2;
        private Label label2;
        private Label label5;
        private Label label32;
        private Label label33;
        private Label label34;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem ファイルToolStripMenuItem;
        private ToolStripMenuItem ヘルプToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripMenuItem 開くOToolStripMenuItem;
        private ToolStripMenuItem 閉じるCToolStripMenuItem;
        public ComboBox combx_FloorPlane;
        public ComboBox combx_RoofPlane;
        public TextBox tbx_FloorMagnification;
        public TextBox tbx_RoofMagnification;
        public ComboBox combx_KoyauraProjectedArea_1F;
        public ComboBox combx_KoyauraProjectedArea_2F;
        public TextBox tbx_ArchName;
        public TextBox tbx_ClientName;
        public TextBox tbx_Address;
        public ComboBox combx_EraName;
        public ComboBox combx_SnowDepth;
        public ComboBox combx_AreaCoefficientZ;
        private ToolStripMenuItem バージョン情報ToolStripMenuItem;
        private ToolStripMenuItem デフォルトに戻すToolStripMenuItem;
        private ToolStripMenuItem 保存ToolStripMenuItem;
        private ToolStripMenuItem 新規作成ToolStripMenuItem;
        private ToolStripMenuItem ヘルプToolStripMenuItem1;
        private ToolStripMenuItem 作業フォルダーの変更ToolStripMenuItem;
        private ToolStripMenuItem cADToolStripMenuItem;
        private ToolStripMenuItem 診断書作成ToolStripMenuItem;
        private Label label6;
        private Label label1;
        private ComboBox cb_GeoState;
        private ComboBox cb_GroundState;
        private Label label7;
        private ToolStripMenuItem 劣化度ToolStripMenuItem;
        private Label label8;
        private ToolStripMenuItem 現況診断用ToolStripMenuItem;
        private ToolStripMenuItem 補強診断用ToolStripMenuItem;
        private TextBox tb_BuildingUse;
        private ComboBox combx_BuildingUse;
        private Label label9;
        public TextBox tbx_SurveyDate;
        private Label label13;
        private Label label10;
        private ComboBox cb_BaseState;
        private ToolStripMenuItem 上書き保存ToolStripMenuItem;
        private ToolStripMenuItem プログラム利用規約ToolStripMenuItem;
        public TextBox tbx_BraceMagnification;
        private Label label20;
        public ComboBox combx_BracePlane;
        private Label label25;
        private ToolTip toolTip1;
        private Button bn_PrecisionComment;
        private TabControl tabControl1;
        private TabPage tabPage1;
        public TextBox tb_GroundStateMemo;
        private TabPage tabPage2;
        public TextBox tb_GeoStateMemo;
        private TabPage tabPage3;
        public TextBox tb_BaseStateMemo;
        private TabPage tabPage4;
        public TextBox tb_OtherMemo;
        private ToolStripMenuItem ライセンス情報の削除ToolStripMenuItem;
        private ToolStripMenuItem a工法データの取得ToolStripMenuItem;
        public ComboBox combx_YearBuilded;
        private ToolStripMenuItem 精密診断Ai法重量と高さの設定ToolStripMenuItem;
        public ComboBox cb_BuildingAge;
        public ComboBox cb_Story;
        public ComboBox cb_MixedRCorS;
        private Label label11;
        private ComboBox cb_StairWellOver4m;
        private Label label18;
        public ComboBox cb_FloorSpec;
        public ComboBox cb_JointSpec;
        private Label label19;
        private Label label21;
        public ComboBox cb_ArchType;
        private Label label24;
        private Label label23;
        private Label label22;
        public TextBox tb_OWallSpec;
        public TextBox tb_IWallSpec;
        public TextBox tb_RoofSpec;
        private Label label26;
        private Button bt_MCExample;
        private Label label27;
        private ComboBox cb_SEdge_1F;
        private ComboBox cb_SEdge_2F;
        private ComboBox cb_KoyauraInnerHeight_2F;
        private ComboBox cb_KoyauraInnerHeight_1F;
        private ToolStripMenuItem 動画モデル作成テストToolStripMenuItem;
        private ToolStripMenuItem 達人診断R1ファイルに保存ToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary>
        /// Order matters: the checklist exists before InitializeComponent, and helpDirectory is
        /// final before e_cad receives it. licenseType_ defaults to Demo, and only the
        /// TorvatorStaff type shows the save-to-R1 menu.
        /// </summary>
        public HouseOverviewForm(string serialCode_, Program.LicenseType licenseType_ = Program.LicenseType.Demo, bool isJBDP = false, bool isSingleProgram_ = false)
        {
            licenseType = licenseType_;
            IsSingleProgram = isSingleProgram_;

            // Static edition flags are set before any other form or library is created, so those
            // objects see the chosen edition.
            IsJBDP = isJBDP;
            DocumentManager.IsJDBP = IsJBDP;
            HasA_MethodDB = !IsJBDP;
            DocumentManager.EnabledTypeAMethod = HasA_MethodDB;
            // Automatic short-side length detection is switched off for the document manager.
            DocumentManager.FindShortSideLengthByAutomatic = false;

            SetCheckElem();

            // The flag is raised here and not cleared in this file.
            IsPreparation = true;
            InitializeComponent();

            this.Icon = (Program.IsJBDP_) ? Properties.Resources.KTatujin : Properties.Resources.Tatujin1;

            // 内法高さを選択させる為にComboxBoxに項目を追加
            string[] items = Enumerable.Range(0, 141).Select(d => (d / 100.0).ToString("f2")).ToArray();
            // The items list runs from "0.00" to "1.40" in 0.01 steps: Range(0,141) yields 0 to
            // 140, and for example 137 becomes 1.37, formatted "1.37". The same array fills both
            // floors.
            cb_KoyauraInnerHeight_1F.Items.AddRange(items);
            cb_KoyauraInnerHeight_2F.Items.AddRange(items);

            this.Left = 350;
            this.Top = 50;
            // Manual start position makes the preset Left = 350 and Top = 50 take effect.
            this.StartPosition = FormStartPosition.Manual;
            // The title shows the R1 name and version for the JBDP edition; otherwise it shows
            // "T.S." with the regular version.
            this.Text = string.Format("建物概要   {0} {1}", (IsJBDP ? "達人診断R1" : "T.S."), (IsJBDP ? Program.versinID_R1 : Program.versinID));

            // The A-method data menu is shown only in the JBDP edition, which also has
            // HasA_MethodDB false.
            a工法データの取得ToolStripMenuItem.Visible = IsJBDP;
            達人診断R1ファイルに保存ToolStripMenuItem.Visible = !IsJBDP && licenseType == Program.LicenseType.TorvatorStaff;

            InitializeFloorComboBox();

            this.licenseType = licenseType_;
            // When the license enum's underlying value is 0, report generation is disabled. The
            // same test picks the trial help folder name below.
            if ((int)licenseType == 0)
            {
                診断書作成ToolStripMenuItem.Enabled = false;
            }

            // Read here rather than later, so the paths built from it do not change if the working
            // directory changes.
            myCurrentDirectory = Directory.GetCurrentDirectory();
            string myDoc = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            if (IsJBDP)
                helpDirectory = string.Format(@"{0}\{1}", myDoc, @"達人診断R1_参照");
            else
                helpDirectory = string.Format(@"{0}\{1}", myDoc, (int)licenseType_ == 0 ? "達人診断(体験版)_参照" : "T.S._参照");

            // アクセス権により参照フォルダが存在しないと起動時に続けられない事態となるため注意必要
            SetHelpPDF();

            tempPath_ = string.Format(@"{0}\Temp", myCurrentDirectory);
            // Any Temp folder left from an earlier run is removed with its contents. It is not
            // recreated here.
            if (Directory.Exists(tempPath_)) Directory.Delete(tempPath_, true);

            spoiledForm = new SpoiledCheckForm[2];
            string[] formTexts = new string[2] { "劣化度入力(現況)", "劣化度入力(補強)" };
            // Form 0 is built first with no link, so form 1 can receive it as its partner.
            foreach (var i in Enumerable.Range(0, 2))
            {
                if (i == 0)
                    spoiledForm[i] = new SpoiledCheckForm(formTexts[i], false, null);
                else
                    spoiledForm[i] = new SpoiledCheckForm(formTexts[i], true, spoiledForm[0]);
                // Help menus are hidden on both deterioration forms.
                spoiledForm[i].ヘルプToolStripMenuItem.Visible = false;
            }
            preWForm = new PrecisionWeightForm();
            preCommentForm = new PrecisionCommentForm();

            // 調査ナビゲーション
            navigation = new NavigationWindow();

            // Created after SetHelpPDF so that it receives the resolved help folder rather than
            // the initial candidate.
            e_cad = new MainForm2();
            e_cad.編集ToolStripMenuItem.Visible = false;
            // Story-count editing is turned off in the CAD window.
            e_cad.StoryCountEnableChange(false);
            e_cad.myCurrentDirectory_ = myCurrentDirectory;
            e_cad.helpDirectory = helpDirectory;
            e_cad.テスト用ToolStripMenuItem.Visible = false;
            e_cad.LicenceType = (int)licenseType;
            // Closing the CAD window is reported back through HandleCadClosed.
            e_cad.FormClosed += new EventHandler(HandleCadClosed);

            // licenseをレポート作成ライブラリに渡す
            string str = "";
            // Only Demo, Test and Examination produce a label. Every other license type passes an
            // empty string to the report engine.
            switch (licenseType)
            {
                case Program.LicenseType.Demo: str = "Demo"; break;
                case Program.LicenseType.Test: str = "Test"; break;
                case Program.LicenseType.Examination: str = "審査用"; break;
            }

            report_ = new WorkMain(Program.DPI_scale, str);
            report_.WorkPath = tempPath_;
            // workURL is still empty at this point, so the report engine starts with an empty user
            // path.
            report_.UserWorkPath = workURL;
            report_.Program_ver = IsJBDP ? Program.versinID_R1 : Program.versinID;
            report_.SerialCode = serialCode_;
            WorkMain.IsJBDP = IsJBDP;

            HouseOverviewForm.instance = this;

            // All diaphragm magnification and plane inputs, and the free-text building use, start
            // disabled.
            tbx_FloorMagnification.Enabled = false;
            tbx_RoofMagnification.Enabled = false;
            tbx_BraceMagnification.Enabled = false;
            combx_FloorPlane.Enabled = false;
            combx_RoofPlane.Enabled = false;
            combx_BracePlane.Enabled = false;

            tb_BuildingUse.Enabled = false;

            // The precision weight and height menu starts disabled.
            精密診断Ai法重量と高さの設定ToolStripMenuItem.Enabled = false;
            // License deletion is offered only to Customer and Examination licenses.
            ライセンス情報の削除ToolStripMenuItem.Enabled = (licenseType == Program.LicenseType.Customer || licenseType == Program.LicenseType.Examination);

            winAreaX = new float[2];
            winAreaY = new float[2];

            // The CAD window starts with deterioration grade -1.
            e_cad.SetDeteriorationGrade(-1);

            Init();
        }

        /// <summary>
        /// Every entry starts as unset and effective, except No 4. That placeholder is marked not
        /// effective so checks skip it.
        /// </summary>
        private void SetCheckElem()
        {
            ovElemCheck = new List<CheckElem>();
            ovElemCheck.Add(new CheckElem() { No = 0, Name = "建物名称", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 1, Name = "診断依頼者", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 2, Name = "調査日", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 3, Name = "所在地", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 4, Name = "ダミー", Effective = false, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 5, Name = "築年数", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 6, Name = "竣工(元号および西暦)", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 7, Name = "竣工年", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 8, Name = "階数", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 9, Name = "1階の構造", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 10, Name = "建物用途", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 11, Name = "建物用途(その他：詳細)", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 12, Name = "建物重さの分類", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 13, Name = "外壁仕様", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 14, Name = "内壁仕様", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 15, Name = "屋根仕様", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 16, Name = "地域係数Z", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 17, Name = "積雪深さ", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 18, Name = "地盤の状態・種別", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 19, Name = "地形の状態", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 20, Name = "基礎の状態", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 21, Name = "柱接合部仕様", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 22, Name = "小屋裏物置面積比(1階)", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 23, Name = "小屋裏物置面積比(2階)", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 24, Name = "内法高さの平均値(1階)", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 25, Name = "内法高さの平均値(2階)", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 26, Name = "短辺長さ(1階)", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 27, Name = "短辺長さ(2階)", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 28, Name = "床仕様", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 29, Name = "4m以上の吹き抜けの有無", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 30, Name = "床構面の床倍率", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 31, Name = "屋根構面の床倍率", Effective = true, Setting = false });
            ovElemCheck.Add(new CheckElem() { No = 32, Name = "火打構面の床倍率", Effective = true, Setting = false });
        }

        // 入力チェック項目を初期化
        private void InitCheckElem()
        {
            // Resets every entry to effective and unset. Entry 4 then needs to be switched off
            // again, which the next step does.
            ovElemCheck.ForEach(d =>
            {
                d.Effective = true;
                d.Setting = false;
            });
            // Index 4 works here because SetCheckElem adds entries in No order starting at 0.
            ovElemCheck[4].Effective = false;
        }

        // 床構面・屋根構面のプルダウンに最初から値を入力しておく
        private void InitializeFloorComboBox()
        {
            // DiaphragmSpec fills the three plane lists. Selection is then cleared so no plane
            // looks chosen before the user or a loaded file picks one.
            DiaphragmSpec.InitializeFloorSpecComboBox(combx_FloorPlane);
            DiaphragmSpec.InitializeRoofSpecComboBox(combx_RoofPlane);
            DiaphragmSpec.InitializeBraceSpecComboBox(combx_BracePlane);

            combx_FloorPlane.SelectedIndex = -1;
            combx_RoofPlane.SelectedIndex = -1;
            combx_BracePlane.SelectedIndex = -1;
        }

        /// <summary>
        /// Tries candidate folders in order (the Documents path first, then LocalAppData) and keeps
        /// the first one that can be created and written. It then places shortcuts there to the
        /// bundled PDFs. Startup continues even if no folder works.
        /// </summary>
        private void SetHelpPDF()
        {
            var candidates = new List<string>();

            // 1. 従来の固定パス（要求時に作成）
            candidates.Add(helpDirectory);

            // 2. AppData\Local フォールバック
            try
            {
                // The LocalAppData fallback uses the same folder name as the constructor's choice,
                // decided by edition and license value.
                string localData = System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.LocalApplicationData);
                string localPath = string.Format("{0}\\{1}", localData,
                    IsJBDP ? "達人診断R1_参照" :
                    (int)licenseType == 0 ? "達人診断(体験版)_参照" : "T.S._参照");
                candidates.Add(localPath);
            }
            catch { /* 環境変数が取れない場合は候補から外す */ }

            string resolvedHelpDir = null;
            Exception lastError = null;

            // The loop stops at the first folder that passes. A failing folder only records its
            // exception and moves on to the next.
            foreach (var basePath in candidates)
            {
                try
                {
                    // A missing folder is created, so a successful pass may leave a new empty
                    // directory behind.
                    if (!Directory.Exists(basePath))
                    {
                        Directory.CreateDirectory(basePath);
                    }
                    // 実際に書き込めるか確認（ディレクトリ存在だけでは書き込めないケースがあるため）
                    string testFile = Path.Combine(basePath, "_test.tmp");
                    // Writing and deleting a probe file shows the folder is writable. A folder
                    // that exists but rejects writes, such as one still syncing, fails here and
                    // falls through to the next candidate.
                    File.WriteAllText(testFile, "test");
                    File.Delete(testFile);

                    resolvedHelpDir = basePath;
                    helpDirectory = basePath; // 後段で他メソッドがこのパスを使うので更新
                    break;
                }
                catch (Exception ex)
                {
                    lastError = ex;
                }
            }

            // When every candidate fails, the warning shows only the last exception's message.
            // helpDirectory keeps its earlier value and no shortcuts are made.
            if (resolvedHelpDir == null)
            {
                // 全候補で失敗した場合：ショートカット作成はスキップしアプリ本体は起動継続
                string msg = "ヘルプファイルのショートカットを作成できませんでした。\n\n";
                msg += "OneDrive等のクラウドサービスとの同期が完了してから再度お試しください。\n\n";
                if (lastError != null)
                    msg += "エラー詳細:\n" + lastError.Message;
                MessageBox.Show(msg, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Each tuple pairs a shortcut file name with its target. The manual target depends on
            // the edition, and both targets sit in the lib folder under the startup directory.
            var list = new List<Tuple<string, string>>();
            if (IsJBDP)
                list.Add(Tuple.Create("ユーザーズマニュアル.pdf.lnk", myCurrentDirectory + @"\lib\R1_SimpleManual.pdf"));
            else
                list.Add(Tuple.Create("ユーザーズマニュアル.pdf.lnk", myCurrentDirectory + @"\lib\SimpleManual.pdf"));
            list.Add(Tuple.Create("木造住宅低コスト耐震補強の手引き.pdf.lnk", myCurrentDirectory + @"\lib\木造住宅低コスト耐震補強の手引き.pdf"));

            list.ForEach((d) =>
            {
                try
                {
                    // Shortcuts go into helpDirectory, which by now holds the folder that passed
                    // the write test.
                    string saveFilePath = string.Format(@"{0}\{1}", helpDirectory, d.Item1);
                    string targetFilePath = d.Item2;

                    // The shortcut object is created late-bound through COM from its ProgID, so
                    // CreateShortcut, TargetPath and Save are resolved at run time. Any failure,
                    // including a missing target PDF, is swallowed per entry, so one bad shortcut
                    // does not stop the other.
                    dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
                    dynamic shortcut = shell.CreateShortcut(saveFilePath);
                    shortcut.TargetPath = targetFilePath;
                    shortcut.Save();

                    //必要なCOMオブジェクトの開放
                    Marshal.FinalReleaseComObject(shortcut);
                    // The shell object is released after the shortcut, in reverse order of
                    // creation; neither is released if an earlier step throws.
                    Marshal.FinalReleaseComObject(shell);
                }
                catch {; }
            });
        }
    }
}
