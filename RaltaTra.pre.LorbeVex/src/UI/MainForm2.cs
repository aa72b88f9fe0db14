/*
 * Hosts the CAD editing window for a building's seismic diagnosis data. It shows a docking panel
 * with a CAD view, a top toolbar, an input tool panel and a data tree, and places an advisor
 * window at the screen's lower right. The constructor builds these contents and subscribes to
 * events from the DocumentManager, the tree, the check form, the tools and the toolbar. Each
 * handler updates static DocumentManager settings or Document.Instance, reruns Check, and
 * refreshes the tree, the information panel and the CAD view; Check also counts calls and writes
 * an encrypted backup through Save_OnTime_Update every few checks. Wall and brace specs come from
 * an encrypted system file and a user file under WorkURL, merged in WallSpecManager and pushed
 * into the hint panels and tools by SetWallSpecComboBox. Closing or going back hides the form
 * instead of disposing it, then raises the FormClosed delegate so the owner window reappears.
 */
using RaltaTra.pre.LorbeVex.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using RaltaTra.pre.WallCharaTable.Data;
using RaltaTra.pre.WallCharaTable.IO;
using Cad;
using Geometry;
using Microsoft.Win32;
using Document = RaltaTra.pre.LorbeVex.Data.Document;
using DocumentData = RaltaTra.pre.LorbeVex.Data.DocumentData;
using Brace = RaltaTra.pre.LorbeVex.Data.Brace;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// メインのフォーム
    /// </summary>
    public partial class MainForm2 : Form
    {
        /// <summary>
        /// CADコンテンツ
        /// </summary>
        private CadDockContent _cadContent;

        /// <summary>
        /// トップ用コンテンツ
        /// </summary>
        private TopToolBarDockContent _topToolBarContent;

        /// <summary>
        /// メインツール用コンテンツ
        /// </summary>
        private MainToolDockContent _mainToolContent;

        /// <summary>
        /// データ表示用コンテンツ
        /// </summary>
        private DataViewDockContent _dataViewContent;

        /// <summary>
        /// コンテンツのフォーム
        /// </summary>
        private Form1 _form1;


        /// <summary>
        /// 診断データ
        /// </summary>
        public Document document;

        /// <summary>
        /// ドキュメントマネージャ
        /// </summary>
        public DocumentManager _documentManager;

        /// <summary>
        /// データが正しく入力されいるか
        /// </summary>
        private bool dataValidation;

        /// <summary>
        /// 達人アドバイザー
        /// </summary>
        private AdvisorForm _advisor;

        /// <summary>
        /// プロジェクト名
        /// </summary>
        private String _workURL;

        /// <summary>
        /// プロジェクトファイルパス
        /// </summary>
        private String _workFilePath;

        /// <summary>
        /// 建物情報
        /// </summary>
        public XElement[] spoilInfo_;

        /// <summary>
        /// CAD以外の情報
        /// </summary>
        public XElement overviewInfo_;

        /// <summary>
        /// 最重視用ウエイト値
        /// </summary>
        public XElement precisionweight_;

        /// <summary>
        /// 最重視用コメント
        /// </summary>
        public XElement precisionComment_;

        /// <summary>
        /// バックアップ用パス
        /// </summary>
        public string backupPath_;

        /// <summary>
        /// 通常保存用パス
        /// </summary>
        public string userworkPath_;

        /// <summary>
        /// マイドキュメントパス
        /// </summary>
        public string myCurrentDirectory_;

        /// <summary>
        /// Folder holding the guide shortcut that 木造住宅低コスト耐震補強の手引きToolStripMenuItem_Click selects
        /// in Explorer. The code adds the backslash before the file name, so the value is expected
        /// without a trailing one.
        /// </summary>
        public string helpDirectory;       

        /// <summary>
        /// Number of Check calls since the last backup. Check increments it and resets it to 0 once
        /// it passes allowCheckN_, so with the value 5 a backup is written on every sixth call.
        /// </summary>
        public int checkCount_;

        /// <summary>
        /// Cadページが閉じたときに呼び出されるイベント
        /// </summary>
        public EventHandler FormClosed;

        /// <summary>
        /// Holds the system, user and document spec lists. InitializeWallSpecs fills them,
        /// WallSpecSelectMenuItem_Click edits them through its dialog, and LoadTatujin uses it to
        /// reattach specs to loaded walls, braces and windows.
        /// </summary>
        private WallSpecManager _wallSpecManager = new WallSpecManager();

        /// <summary>
        /// "アドバイザーの初期表示を出していなければ真
        /// (アドバイザーの初期表示はプロジェクトを開くタイミングで行う)
        /// </summary>
        private bool needAdvisorInitialHint = true;

        /// <summary>
        /// データのチェック、バックアップの頻度
        /// </summary>
        private int allowCheckN_ = 5;
        
        /// <summary>
        /// Set from the alert form's HideThisDialogFromNow after the alert has been shown. Once
        /// true, switching to the Reinforce mode in HandleModeChanged skips the alert for the rest
        /// of this form's lifetime.
        /// </summary>
        private bool _dontShowReinforceAlert;
        private bool _allowDiagonalWall = true;

        /// <summary>
        /// ライセンスの種別
        /// </summary>
        public int LicenceType { get; set; }

        /// <summary>
        /// データが正しく入力されいるか
        /// </summary>
        public bool DataValidation
        {
            // Cached result of DataValidate. Only SetFormDatas recomputes it and InitControlValues
            // resets it to false, so it can lag behind edits made since the form was last hidden.
            get { return dataValidation; }
        }

        /// <summary>
        /// 壁量計算方法を返す
        /// </summary>
        public int Get_QeMethod
        {
            // Reads a static DocumentManager setting, so every MainForm2 instance reports the same
            // value.
            get { return DocumentManager.Method_Qe; }
        }

        /// <summary>
        /// 仕様入力フォームのアイコンを受け取る
        /// </summary>
        public System.Drawing.Icon Set_FormIcon
        {
            set
            {
                // The icon is passed on to the spec manager so its spec-editing dialog shows the
                // same icon as this form.
                this.Icon = value;
                _wallSpecManager.Set_FormIcon = this.Icon;
            }
        }
        

        /// <summary>
        /// メインフォームのコンストラクタ
        /// </summary>
        public MainForm2()
        {
            // The designer controls must exist first, because ShowDockContent attaches the docking
            // contents to dockPanel1.
            InitializeComponent();
            // The theme is assigned while the panel is still empty, before ShowDockContent adds
            // the four contents.
            this.dockPanel1.Theme = new Stubs.PlainDockTheme(this.dockPanel1);

            // Creates _cadContent, _topToolBarContent, _mainToolContent and _dataViewContent.
            // Every later step in this constructor dereferences them, so this call has to stay
            // ahead of InitControlValues and the event wiring.
            this.ShowDockContent();
            // Mono ignores the auto-hide strip's Region: behind the docked windows it hides none of them.
            foreach (Control c in this.dockPanel1.Controls) if (c is WeifenLuo.WinFormsUI.Docking.AutoHideStripBase) c.SendToBack();

            this.WindowState = FormWindowState.Maximized;

            // Kept in the public document field. Most code in this class goes through
            // Document.Instance instead; LoadTatujin and SetFormDatas are the members that read
            // this field.
            document = new Document();

            _documentManager = new DocumentManager();
            // Handlers below read static manager settings such as ShownStory, DataClass and
            // CheckMode, so the static members are initialized here before any event can fire.
            DocumentManager.InitializeStaticMember();

            _advisor = new AdvisorForm(this._documentManager);
            // Places the advisor at the lower right of the working area of the screen that holds
            // this form. For a 1920×1040 working area starting at 0,0 and a 400×300 advisor, the
            // location is 1520,740.
            var rect = Screen.GetWorkingArea(this);
            int _x = rect.Right - _advisor.Width;
            int _y = rect.Bottom - _advisor.Height;
            _advisor.ShowInTaskbar = false;
            _advisor.SetLocation(_x, _y);

            // Sets the module to 910, the toolbar defaults, the story controls and the OK display,
            // and clears dataValidation.
            InitControlValues();

            UpdateTitle();

            // Connects the CAD panel to the same DocumentManager whose events are subscribed
            // below, so drawing and editing in the panel go through that manager.
            _cadContent.CadPanel.SetCadDocument(_documentManager);

            // Manager events for data edits, creation, removal, selection, pointing, undo/redo
            // state and reinforce clearing each go to one Handle method below.
            _documentManager.DataChanged +=new GlyphEventHandler(HandleDataChanged);
            _documentManager.DataCreated += new GlyphEventHandler(HandleDataCreated);
            _documentManager.DataRemoved += new GlyphEventHandler(HandleDataRemoved);
            _documentManager.DataSelecting += new EventHandler(HandleSelectionChanged);
            _documentManager.DataPointed += new GlyphEventHandler(HandlePointing);
            _documentManager.CommandChanged += new DocumentManager.CommandEventHandler(HandleCommandChanged);
            _documentManager.ReinforceDataCleared += new GlyphEventHandler(HandleClearReinforce);

            // Tree selection shares HandleSelectionChanged with the manager. The handler checks
            // the sender so that a selection made in the tree is not pushed back into it.
            _dataViewContent.DataTreeView.DataSelectionChanged += new EventHandler(HandleSelectionChanged);
            _dataViewContent.DataTreeView.DataViewModeChanged += new EventHandler(HandleDataViewModeChanged);
            _dataViewContent.CheckForm.CheckStandardPanel.CheckMethodChanged += new EventHandler(HandleCheckMethodChanged);

            // Both the input tool panel and the CAD panel's select tool raise ToolSelected into
            // one handler.
            _mainToolContent.InputTool.ToolSelected += new ToolSelectedEventHandler(HandleToolSelected);
            _cadContent.CadPanel.SelectToolSelected += new ToolSelectedEventHandler(HandleToolSelected);

            // Each toolbar event maps to one handler below. Several of them write a static
            // DocumentManager setting that is read during drawing and checking.
            _topToolBarContent.ShowBelowOutilneChanged +=new EventHandler(showBelowOutline_Click);
            _topToolBarContent.StoryCountChanged += new EventHandler(HandleStoryCountChanged);
            _topToolBarContent.StoryChanged += new EventHandler(HandleShownStoryChanged);
            _topToolBarContent.ShowVirtualNullWallChanged += new EventHandler(HandleShowVirtualWallChanged);
            _topToolBarContent.ShowWallPillarNumberChanged += new EventHandler(HandleShowWallPillarNumberChanged);
            _topToolBarContent.AzimuthChanged += new EventHandler(HandleAzimuthChanged);
            _topToolBarContent.ModuleClicked += new EventHandler(setModuleBt_Click);
            _topToolBarContent.TransparentClicked += new EventHandler(setTransparentBt_Click);
            _topToolBarContent.ModeChanged += new EventHandler(HandleModeChanged);
            _topToolBarContent.IgnoreSnowLoadChanged += new EventHandler(HandleIgnoreSnowLoadChanged);
            _topToolBarContent.ShowRequiredJointChanged += new EventHandler(HandleShowRequiredJointChanged);
            // The advisor receives delegates through setter methods for X advice, Y advice and
            // data validation, while its hide notification is an ordinary event.
            _advisor.SetShowXAdviceHandler(new EventHandler(HandleShowXAdvice));
            _advisor.SetShowYAdviceHandler(new EventHandler(HandleShowYAdvice));
            _advisor.SetShowDataValidation(new EventHandler(HandleShowDataValidation));
            _advisor.AdviceWindowHided += new EventHandler(HandleAdviceHide);
            //ライセンス情報初期化
            this.LicenceType = 3;
        }

        /// <summary>
        /// 達人の建物データをロードする
        /// </summary>
        /// <param name="ovndlist"></param>
        /// <param name="storyCount">階数</param>
        /// <param name="slist">達人の建物データ</param>
        public void LoadTatujin(XmlNodeList ovndlist, int storyCount, string[] slist)
        {
            // Runs first so the toolbar story count is in place before the building data are
            // loaded. For a one-story building it also clears the second story first.
            StoryCountChange(storyCount);

            document.LoadTatujin(slist);

            //面材/筋交いスペックを復旧
            var bds = Document.Instance.GetDataOnStory<ExternalWall>(-1);
            var brs = Document.Instance.GetDataOnStory<Brace>(-1);
            var wds = Document.Instance.GetDataOnStory<Window>(-1);
            // Each loaded wall, brace and window is passed to the spec manager so its spec is
            // restored from the lists that InitializeWallSpecs filled. The lists are queried with
            // story -1 rather than a single story index.
            foreach (var wall in bds)
            {
                _wallSpecManager.RestoreSpec(wall);
            }
            foreach (var brace in brs)
            {
                _wallSpecManager.RestoreSpec(brace);
            }
            foreach (var window in wds)
            {
                _wallSpecManager.RestoreSpec(window);
            }

            // The per-story layer reset runs after all specs are restored, with one call for each
            // story index from 0 to StoryCount − 1.
            for (int i = 0; i < Document.Instance.StoryCount; i++)
            {
                _documentManager.ResetAiwanLayer(i);
            }

            // Street read-only flags depend on the outlines and diagonal segments just loaded.
            // SetCadStreet then sends the shown story's streets and snap points to the CAD panel.
            ResetStreetReadOnly();
            SetCadStreet();

            // Check computes results for the current DataClass. It may also write a backup if the
            // check counter passes its limit.
            this.Check();

            // The tree is rebuilt from scratch for the shown story, and then its view mode is
            // applied.
            _dataViewContent.DataTreeView.SetData(this._documentManager.GetVisibleData(), DocumentManager.ShownStory);
            _dataViewContent.DataTreeView.SetDataViewMode();
        }

        /// <summary>
        /// Rebuilds the spec lists. System specs come from ./lib/DefaultWallSpecs.xml and are
        /// marked as system; user specs come from userWallSpecs.xml under WorkURL and are marked as
        /// user. Both are then appended to the document lists, system entries first. A missing or
        /// unreadable file contributes nothing, because LoadSpecs ignores its exceptions. A null
        /// WorkURL turns the user path into /userWallSpecs.xml.
        /// </summary>
        public void InitializeWallSpecs()
        {
            _wallSpecManager.ClearSpecLists();

            LoadSpecs(_wallSpecManager.SystemBoardSpecList, _wallSpecManager.SystemBraceSpecList, "./lib/DefaultWallSpecs.xml", true);

            LoadSpecs(_wallSpecManager.UserBoardSpecList, _wallSpecManager.UserBraceSpecList, WorkURL + "/userWallSpecs.xml", false);

            // Order matters for any code that indexes the document lists: system boards come
            // before user boards, and the same holds for braces.
            _wallSpecManager.DocumentBoardSpecList.AddRange(_wallSpecManager.SystemBoardSpecList);
            _wallSpecManager.DocumentBraceSpecList.AddRange(_wallSpecManager.SystemBraceSpecList);
            _wallSpecManager.DocumentBoardSpecList.AddRange(_wallSpecManager.UserBoardSpecList);
            _wallSpecManager.DocumentBraceSpecList.AddRange(_wallSpecManager.UserBraceSpecList);

            SetWallSpecComboBox();
        }

        /// <summary>
        /// Picks the existing-building or reinforcement subset of specs by the current DataClass
        /// and stores it in the hint panels' static lists. The wall, window and brace tools then
        /// reload their spec lists. Mode changes, shown-story changes and check-method changes all
        /// call this, so the spec choices follow those settings.
        /// </summary>
        public void SetWallSpecComboBox()
        {
            if (DocumentManager.DataClass == DocumentData.DataClasses.Existing)
            {
                HintExternalWallPanel.wallSpecs = _wallSpecManager.GetBoardListForExisting();
                HintBracePanel.braceSpecs = _wallSpecManager.GetBraceListForExisting();
            }
            else
            {
                HintExternalWallPanel.wallSpecs = _wallSpecManager.GetBoardListForReinforce();
                HintBracePanel.braceSpecs = _wallSpecManager.GetBraceListForReinforce();
            }
            ExternalWallTool.SetSpecList();
            WindowTool.SetSpecList();
            BraceTool.SetSpecList();
        }

        /// <summary>
        /// Builds specs from ./lib/WallCharaList.xml rather than the encrypted defaults. Entries of
        /// type KScreen become brace specs signed Br plus their number, and all other entries
        /// become board specs signed W plus their number; both groups are sorted by number. The
        /// result is written as plain XML to ./lib/DefaultWallSpecs2.xml through SaveSpec_old.
        /// </summary>
        private void SetWallSpecs_old()
        {
            var doc = WallCharaTable.Data.Document.Instance;

            doc.Load("./lib/WallCharaList.xml");

            // The fixed seed makes the generated colors the same on every run.
            var rnd = new System.Random(1000);

            foreach (var data in doc.DataList.Where(x => x.EbisuwallType != WallCharaTable.Data.ZaltarexWallType.KScreen).OrderBy(x => x.No))
            {
                HintExternalWallPanel.wallInfo.Add(data.Info);
                HintExternalWallPanel.wallName.Add(data.Name);
                var wallSpec = new Data.BoardSpec(data);
                wallSpec.Sign = "W" + data.No.ToString();
                // Colors are drawn from the shared generator in loop order. Reordering or
                // filtering the entries therefore changes which color each spec gets.
                wallSpec.Color = HSVColor.Random(0.5f, 1.0f, 0.5f, 1.0f, rnd);
                HintExternalWallPanel.wallSpecs.Add(wallSpec);
            }

            foreach (var data in doc.DataList.Where(x => x.EbisuwallType == WallCharaTable.Data.ZaltarexWallType.KScreen).OrderBy(x => x.No))
            {
                HintBracePanel.wallInfo.Add(data.Info);
                HintBracePanel.wallName.Add(data.Name);
                var braceSpec = new Data.BraceSpec(data);
                braceSpec.Sign = "Br" + data.No.ToString();
                braceSpec.Color = HSVColor.Random(0.5f, 1.0f, 0.5f, 1.0f, rnd);
                HintBracePanel.braceSpecs.Add(braceSpec);
            }

            SaveSpec_old("./lib/DefaultWallSpecs2.xml");
        }

        /// <summary>
        /// Reads one encrypted spec file into the given board and brace lists. The file is
        /// decrypted into memory, and each child element's classname attribute is turned into an
        /// object through its parameterless constructor. BoardSpec objects go to boardList,
        /// BraceSpec objects go to braceList, and other types are dropped. Any exception, such as a
        /// missing file or an unknown class, ends the loop quietly and keeps the entries added
        /// before it.
        /// </summary>
        private void LoadSpecs(List<BoardSpec> boardList, List<BraceSpec> braceList, string filename, bool isSystemSpec)
        {
            try
            {
                var doc = new XmlDocument();
                System.IO.Stream stream = new System.IO.MemoryStream(ChangeMyFile.ChangeMyFile.DecryptFile2(filename, ""));
                doc.Load(stream);
                stream.Close();
                foreach (XmlNode node in doc.DocumentElement)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        var element = node as XmlElement;
                        var classname = element.GetAttribute("classname");
                        // Type.GetType with a bare full name searches only the calling assembly
                        // and the core library, so the classname written by SaveSpec must name a
                        // type there. Otherwise Type.GetType returns null and this line throws
                        // into the catch below.
                        var obj = Type.GetType(classname).GetConstructor(new Type[0]).Invoke(null);
                        if (obj is BoardSpec)
                        {
                            var data = obj as BoardSpec;
                            data.Load(new ObjectDeserializer(element));
                            // The flag comes from the caller, not from the file, so the same spec
                            // class is marked as system or user depending on which file it was
                            // read from.
                            data.IsSystemSpec = isSystemSpec;
                            // Runs after Load and after the flag is set, so the sign is rebuilt
                            // from the loaded values.
                            data.RestoreSign();
                            boardList.Add(data);
                        }
                        if (obj is BraceSpec)
                        {
                            var data = obj as BraceSpec;
                            data.Load(new ObjectDeserializer(element));
                            data.IsSystemSpec = isSystemSpec;
                            data.RestoreSign();
                            braceList.Add(data);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes the hint panels' current static spec lists as indented UTF-8 XML under a 達人診断
        /// root. It skips the encryption step that SaveSpec performs.
        /// </summary>
        public void SaveSpec_old(string filename)
        {
            var doc = new XmlDocument();
            var root = doc.CreateElement("達人診断");
            doc.AppendChild(root);
            SaveSpec_old(doc, root);

            using (var writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8))
            {
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = 4;
                doc.Save(writer);
            }
        }

        /// <summary>
        /// Each spec becomes an object element whose classname attribute holds the spec's full type
        /// name, which is the format LoadSpecs reads back.
        /// </summary>
        public void SaveSpec_old(XmlDocument doc, XmlElement root)
        {
            var specList = new List<WallCharaTable.Data.DocumentData>();
            specList.AddRange(HintExternalWallPanel.wallSpecs);
            specList.AddRange(HintBracePanel.braceSpecs);
            specList.ForEach(data =>
            {
                var child = doc.CreateElement("object");
                child.SetAttribute("classname", data.GetType().FullName);
                root.AppendChild(child);
                data.Save(new ObjectSerializer(child));
            });
        }

        /// <summary>
        /// Writes the list to a plain XML file beside the target, encrypts that file into the
        /// target, and deletes the plain copy. For userWallSpecs.xml the plain file is
        /// userWallSpecs_00.xml. Errors while writing the plain file reach the caller, while errors
        /// during encryption or deletion are ignored.
        /// </summary>
        public void SaveSpec(List<WallCharaTable.Data.DocumentData> dataList, string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("達人診断");
            doc.AppendChild(root);
            SaveSpec(dataList, doc, root);

            // Only this _00 file is written in plain form, and it is the input to EncryptFile
            // below.
            string filename_xml = filename.Replace(".xml", "_00.xml");
            using (var writer = new XmlTextWriter(filename_xml, System.Text.Encoding.UTF8))
            {
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = 4;
                doc.Save(writer);
            }
            try
            {
                ChangeMyFile.ChangeMyFile.EncryptFile(filename_xml, filename, "達人診断プロジェクト");
                System.IO.File.Delete(filename_xml);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each item is serialized into its own object element under root, in list order.
        /// </summary>
        public void SaveSpec(List<WallCharaTable.Data.DocumentData> dataList, XmlDocument doc, XmlElement root)
        {
            dataList.ForEach(data =>
            {
                var child = doc.CreateElement("object");
                child.SetAttribute("classname", data.GetType().FullName);
                root.AppendChild(child);
                data.Save(new ObjectSerializer(child));
            });
        }

        /// <summary>
        /// Appends the document's board specs and then its brace specs to an XElement root, each as
        /// an object element carrying its classname. It uses the XElement overload of Save, with a
        /// serializer built from a null XmlElement passed alongside.
        /// </summary>
        public void SaveSpec(XElement root)
        {
            var specList = new List<WallCharaTable.Data.DocumentData>();
            specList.AddRange(_wallSpecManager.DocumentBoardSpecList);
            specList.AddRange(_wallSpecManager.DocumentBraceSpecList);
            foreach (var spec in specList)
            {
                var element = new XElement("object");
                element.SetAttributeValue("classname", spec.GetType().FullName);
                root.Add(element);
                spec.Save(element, new ObjectSerializer((XmlElement)null));
            }
        }

        /// <summary>
        /// Saves the project in encrypted form. Save_OnTime writes plain XML to a sibling file with
        /// _00 before the extension, EncryptFile turns that into fileName, and the plain file is
        /// deleted. For proj.xml the plain file is proj_00.xml. A null or empty name does nothing,
        /// so callers can pass backupPath_ or userworkPath_ before either is set. Any failure is
        /// reported in an error box instead of being thrown.
        /// </summary>
        public void Save_OnTime_Update(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) == false)
            {
                try
                {
                    string fileName_Rename = System.IO.Path.ChangeExtension(fileName, null) + "_00" + System.IO.Path.GetExtension(fileName);
                    this.Save_OnTime(fileName_Rename);
                    ChangeMyFile.ChangeMyFile.EncryptFile(fileName_Rename, fileName, "達人診断プロジェクト");
                    System.IO.File.Delete(fileName_Rename);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("ファイル保存に失敗しました\n\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Builds a TatujinInfo document from the overview element, the first two building-info
        /// elements, the weight element, the comment element, and a CAD element holding the
        /// serialized diagnosis data. spoilInfo_ needs at least two entries, while null values
        /// among the other elements are skipped by XElement. SaveInfo shows its own error box and
        /// rethrows, so doc.Save is never reached and the exception lands in Save_OnTime_Update's
        /// catch.
        /// </summary>
        private void Save_OnTime(string fileName)
        {
            var workSpoilInfo = this.spoilInfo_;
            var workOverviewInfo = this.overviewInfo_;
            var workPrecisionweight = this.precisionweight_;
            var workPrecisionComment = this.precisionComment_;

            var cad = new XElement("CAD");
            // SetValue stores the string as text content, so any markup in it is escaped on save
            // instead of being nested as elements.
            cad.SetValue(SaveInfo());

            XDocument doc = new XDocument(
                                new XDeclaration("1.0", "utf-8", "yes"),
                                new XElement("TatujinInfo",
                                    workOverviewInfo,
                                    workSpoilInfo[0],
                                    workSpoilInfo[1],
                                    workPrecisionweight,
                                    workPrecisionComment,
                                    cad));
            doc.Save(fileName);
        }

        /// <summary>
        /// ドッキングコンテンツを表示する
        /// </summary>
        public void ShowDockContent()
        {
            #region CADコンテンツ表示
            // Each content is limited to floating plus one docked position: the CAD view in the
            // document area, the toolbar at the top, the input tools on the left and the data view
            // on the right. Their sizes come from the portion settings on dockPanel1 in the
            // designer.
            _cadContent = new CadDockContent();
            _cadContent.DockAreas = (WeifenLuo.WinFormsUI.Docking.DockAreas.Float |
                WeifenLuo.WinFormsUI.Docking.DockAreas.Document);
            _cadContent.Show(this.dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            #endregion


            #region トップ表示用コンテンツ表示
            _topToolBarContent = new TopToolBarDockContent();
            _topToolBarContent.DockAreas = (WeifenLuo.WinFormsUI.Docking.DockAreas.Float |
                WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop);
            _topToolBarContent.Show(this.dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.DockTop);
            #endregion


            #region メインツール用コンテンツ表示
            _mainToolContent = new MainToolDockContent();
            _mainToolContent.DockAreas = (WeifenLuo.WinFormsUI.Docking.DockAreas.Float |
                WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft);
            _mainToolContent.Show(this.dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.DockLeft);
            #endregion


            #region データ表示用コンテンツ表示
            _dataViewContent = new DataViewDockContent();
            _dataViewContent.DockAreas = (WeifenLuo.WinFormsUI.Docking.DockAreas.Float |
                WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight);
            _dataViewContent.Show(this.dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
            
            #endregion


            // Runs after all four contents are shown and brings the left dock area to the front of
            // the z-order, with the full-edge flag set.
            this.dockPanel1.UpdateDockWindowZOrder(DockStyle.Left, true);

            // The toolbar is given a fixed height of 200 after it has been docked.
            int _tmpHeight = 200;
            _topToolBarContent.Height = _tmpHeight;
        }

        /// <summary>
        /// コントロールの値を初期化する
        /// </summary>
        private void InitControlValues()
        {
            // This local hides the public document field and points at Document.Instance, so the
            // module set below goes to the shared instance.
            Document document = Document.Instance;

            // The toolbar's defaults are applied before its ShowBelowOutline is turned on.
            _topToolBarContent.InitControlValues();

            //モジュール一律910
            document.Module = 910;
            
            _topToolBarContent.ShowBelowOutline = true;

            _cadContent.Invalidate();

            StoryControlSetting();

            OKSetting();
            // dataValidation stays false until SetFormDatas recomputes it, so DataValidation
            // reports false right after a reset.
            dataValidation = false;
        }

        /// <summary>
        /// 階の制御の初期設定をおこなう
        /// </summary>
        private void StoryControlSetting()
        {
            // Clamps the shown story before the toolbar and input tools are updated. With
            // StoryCount 1 and ShownStory 1, ShownStory becomes 0.
            int storyCount = Document.Instance.StoryCount;

            if (DocumentManager.ShownStory >= storyCount)
            {
                DocumentManager.ShownStory = 0;
            }
            
            _topToolBarContent.StoryControlSetting(DocumentManager.ShownStory);
            _mainToolContent.InputTool.StoryControlSetting();
            FloorAreaSetting();
        }

        /// <summary>
        /// OK表示条件を設定する
        /// </summary>
        public void OKSetting()
        {
            // Called after data changes, creation, removal, mode changes, undo/redo and reinforce
            // clearing, so the input tool's OK display follows the data.
            _mainToolContent.InputTool.OKSetting();
            _mainToolContent.InputTool.Refresh();
        }
        
        /// <summary>
        /// ヒント表示部の初期設定をおこなう
        /// </summary>
        /// <param name="tool"></param>
        private void HintPanelSetting(CadTool tool)
        {
            _mainToolContent.ToolOption.HintPanelSetting(tool);
        }

        /// <summary>
        /// コントロールボタンの初期設定をおこなう
        /// </summary>
        /// <param name="checkedButton"></param>
        private void ButtonsSetting(RadioButton checkedButton)
        {
            _mainToolContent.InputTool.ButtonsSetting(checkedButton);
        }

        /// <summary>
        /// 床面積のラベルを設定する
        /// </summary>
        private void FloorAreaSetting()
        {
        }

        /// <summary>
        /// タイトルバーを更新する
        /// </summary>
        private void UpdateTitle()
        {
            // Uses the document's file name, or （タイトルなし） when it is empty, giving for example
            // plan.dat - 達人Cad -. SetFormTitle writes the same Text property in another format, so
            // whichever of the two runs last decides the title.
            string fileNameText = Document.Instance.FileName;
            if (fileNameText == string.Empty)
            {
                fileNameText = "（タイトルなし）";
            }

            this.Text = string.Format("{0} - 達人Cad -", fileNameText);
        }

        private void SetFormTitle()
        {
            // Builds the title from the last backslash-separated part of WorkURL and WorkFilePath,
            // using an empty part for either one when it is null. C:\p\Proj1 and C:\p\Proj1\a.xml
            // give [Proj1]-[a.xml]. Paths are split only on backslashes.
            string baseDir = "";
            string workFile = "";

            if (WorkURL != null)
            {
                baseDir = WorkURL.Split('\\').Last();
            }
            if (WorkFilePath != null)
            {
                workFile = WorkFilePath.Split('\\').Last();
            }

            this.Text = string.Format("[{0}]-[{1}]", baseDir, workFile);
        }

        /// <summary>
        /// データが変更されたときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleDataChanged(object sender, GlyphEventArgs e)
        {
            // Runs when the manager reports edited data. It recomputes the OK display and the
            // check results, rebuilds the tree for the shown story, and refills the info panel for
            // the edited kind. Only the first item of CreateList decides which panel and which
            // street updates run.
            OKSetting();
            FloorAreaSetting();
                        
            this.Check();

            _dataViewContent.DataTreeView.SetData(this._documentManager.GetVisibleData(), DocumentManager.ShownStory);
            _dataViewContent.Refresh();

            // An empty CreateList skips all the type-specific refreshes, but the CAD view is still
            // refreshed at the end.
            if (e.CreateList.Count > 0)
            {
                if (e.CreateList[0] is Pillar)
                { 
                    PillarTool.InfoPanel.SetValue();
                }

                // Walls and braces can be diagonal, so a change to either can change which
                // diagonal streets ResetStreetReadOnly locks.
                if (e.CreateList[0] is ExternalWall)
                {
                    ResetStreetReadOnly();
                    ExternalWallTool.InfoPanel.SetValue();
                }

                if (e.CreateList[0] is Brace)
                {
                    ResetStreetReadOnly();
                    BraceTool.InfoPanel.SetValue();
                }

                if (e.CreateList[0] is Window)
                {
                    WindowTool.InfoPanel.SetValue();                
                }

                // A street change also resends the shown story's streets and snap points to the
                // CAD panel.
                if (e.CreateList[0] is StreetData)
                {
                    ResetStreetReadOnly();
                    SetCadStreet();
                }
            }

            _cadContent.Refresh();
        }

        /// <summary>
        /// データが生成されたときの制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleDataCreated(object sender, GlyphEventArgs e)
        {
            // Unlike HandleDataChanged, this updates the tree incrementally, adding CreateList and
            // removing DeleteList, instead of rebuilding it. It reads CreateList[0] without a
            // count check, so the manager must raise it with at least one created item.
            OKSetting();
            FloorAreaSetting();

            // A new outline can add diagonal outline edges, and a new street has to reach the CAD
            // panel, so both cases reset the read-only flags and resend streets. Any other segment
            // affects only the flags.
            if (e.CreateList[0] is Outline ||
                e.CreateList[0] is StreetData)
            {
                ResetStreetReadOnly();
                SetCadStreet();
            }
            else if (e.CreateList[0] is SegmentData)
            {
                ResetStreetReadOnly();
            }

            // Check runs after the street state is settled and before the tree is updated.
            Check();

            _dataViewContent.DataTreeView.AddData(e.CreateList, DocumentManager.ShownStory);
            _dataViewContent.DataTreeView.RemoveData(e.DeleteList, DocumentManager.ShownStory);            

            _cadContent.Refresh();
        }

        /// <summary>
        /// 斜めの通りの読み取り専用を設定し直す
        /// 斜めの外周線や斜めの壁・窓・筋かいと重なる通りは読み取り専用にする
        /// </summary>
        private void ResetStreetReadOnly()
        {
            // First collects the diagonal edges of every story's outline. An edge is diagonal when
            // its consecutive points differ in both x and y, so (0,0) to (910,910) counts while
            // (0,0) to (0,1820) does not. The edges from all stories are later tested against each
            // story's streets.
            List<Segment2D> diagonalOutlineSegments = new List<Segment2D>();

            for (int story = 0; story < Document.Instance.StoryCount; story++)
            {
                var outline = Document.Instance.GetOutlineOnStory(story);
                if (outline != null)
                {
                    for (int i = 0; i < outline.Points.Count - 1; i++)
                    {
                        int next = i + 1;
                        if (outline.Points[i].x != outline.Points[next].x && outline.Points[i].y != outline.Points[next].y)
                        {
                            diagonalOutlineSegments.Add(new Segment2D(outline.Points[i], outline.Points[next]));
                        }
                    }
                }
            }

            // Second pass, per story: every street is first made writable, and only a diagonal
            // street can be locked. A diagonal street is locked when it lies colinear, within
            // tolerance 1.0, with a diagonal outline edge from any story, or with a diagonal
            // visible wall, window or brace on its own story.
            for (int story = 0; story < Document.Instance.StoryCount; story++)
            {
                var streets = Document.Instance.GetDataOnStory<StreetData>(story);
                var segments = new List<SegmentData>();
                segments.AddRange(DocumentManager.GetVisibleData<ExternalWall>(story));
                segments.AddRange(DocumentManager.GetVisibleData<Window>(story));
                segments.AddRange(DocumentManager.GetVisibleData<Brace>(story));

                foreach (var street in streets)
                {
                    // Clearing the flag first means a street that no longer lines up with anything
                    // becomes writable again after an edit or undo.
                    street.ReadOnly = false;
                    bool isOnOutline = false;

                    if (street.SlopeType == SlopeTypes.Diagonal)
                    {
                        foreach (var segment in diagonalOutlineSegments)
                        {
                            if (segment.isColinear(street.Segment2D, 1.0))
                            {
                                street.ReadOnly = true;
                                isOnOutline = true;
                                break;
                            }
                        }

                        // Segments are tested only when no outline edge matched, since one match
                        // already locks the street.
                        if (!isOnOutline)
                        {
                            foreach (var data in segments)
                            {
                                if (data.SlopeType() == SlopeTypes.Diagonal && data.Segment2D.isColinear(street.Segment2D, 1.0))
                                {
                                    street.ReadOnly = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 斜めの通りの名前を付け直す
        /// </summary>
        private void ResetDiagonalStreetName()
        {
            // Renumbers diagonal streets story by story in list order, starting again at 1 on each
            // story. Three diagonal streets on one story become W01, W02 and W03 whatever their
            // earlier names. The 00 format pads to two digits, so the tenth is W10 and the
            // hundredth W100. Non-diagonal streets keep their names.
            for (int story = 0; story < Document.Instance.StoryCount; story++)
            {
                var streets = Document.Instance.GetDataOnStory<StreetData>(story);
                int number = 1;

                foreach (var street in streets)
                {
                    if (street.SlopeType == SlopeTypes.Diagonal)
                    {
                        street.Name = "W" + number.ToString("00");
                        number++;
                    }
                }
            }
        }

        /// <summary>
        /// 表示中の階の通りをCADに設定する
        /// </summary>
        private void SetCadStreet()
        {
            // Replaces the CAD panel's streets with the visible streets of the shown story only,
            // then recomputes the snap points after the streets have changed.
            List<Cad.Street> streets = new List<Cad.Street>();
            streets.AddRange(DocumentManager.GetVisibleData<StreetData>(DocumentManager.ShownStory));

            _cadContent.CadPanel.ClearStreets();
            _cadContent.CadPanel.AddStreets(streets);
            _cadContent.CadPanel.SetSnapPoints();
        }

        /// <summary>
        /// データが消えたときの制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleDataRemoved(object sender, GlyphEventArgs e)
        {
            // Uses DeleteList[0] to choose the follow-up, so the list must hold at least one item.
            // A removed street renumbers the diagonal streets and resends streets to the CAD
            // panel. A removed wall, window, brace or other segment recomputes the read-only
            // flags.
            OKSetting();
            FloorAreaSetting();

            if (e.DeleteList[0] is StreetData)
            {
                ResetDiagonalStreetName();
                SetCadStreet();
            }
            else if ((e.DeleteList[0] is SegmentData))
            {
                ResetStreetReadOnly();
            }

            Check();

            // The info panel is reset because the removed item may have been the one it showed.
            // The tree is then rebuilt in full.
            SetInformationPanel();
            _dataViewContent.DataTreeView.SetData(this._documentManager.GetVisibleData(), DocumentManager.ShownStory);
            _cadContent.Refresh();
        }

        /// <summary>
        /// 選択が変わったときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            // Handles selection changes from both the manager and the tree. The tree is told to
            // follow the new selection only when virtual walls are hidden and the change did not
            // come from the tree itself.
            SetInformationPanel();
            if (!DocumentManager.ShowVirtualWall && !(sender is DataTreeView))
            {
                _dataViewContent.DataTreeView.HandleSelectionChanged();
            }
            _cadContent.Refresh();
        }

        private void SetInformationPanel()
        {
            // In virtual-wall mode the panel shows the first selected virtual wall and ignores the
            // ordinary selection. With no virtual wall selected, the panel is cleared.
            if (DocumentManager.ShowVirtualWall)
            {
                List<DocumentData> selectedData = _documentManager.GetSelectedVirtualWall();

                if (selectedData == null || selectedData.Count == 0)
                {
                    _mainToolContent.ToolOption.InfoPanelSetting(null);
                    return;
                }

                VirtualWallInfoPanel virtualWallInfoPanel = VirtualWall.InfoPanel;
                virtualWallInfoPanel.SetData(selectedData[0] as VirtualWall);
                _mainToolContent.ToolOption.InfoPanelSetting(virtualWallInfoPanel);

                return;
            }

            List<DocumentData> selectedDataList = _documentManager.GetSelectedData();

            if (selectedDataList == null || selectedDataList.Count == 0)
            {
                _mainToolContent.ToolOption.InfoPanelSetting(null);
                return;
            }

            // A panel is shown only when every selected item has exactly the runtime type of the
            // first one. Because GetType values are compared, a derived type selected next to its
            // base type counts as mixed and clears the panel.
            bool isDifferentType = false;

            for (int i = 1; i < selectedDataList.Count; i++)
            {
                if (selectedDataList[i].GetType() != selectedDataList[0].GetType())
                {
                    isDifferentType = true;
                    break;
                }
            }

            if (!isDifferentType)
            {
                // Each branch reuses the tool's shared static info panel and gives it the manager,
                // the selection and the manager's HandleGlyphChanged as change handler, then
                // returns. Edits made in the panel therefore go back through the manager.
                if (selectedDataList[0] is ExternalWall)
                {
                    ExtWallInfoPanel infoPanel = ExternalWallTool.InfoPanel;
                    infoPanel.DocumentManager = this._documentManager;
                    infoPanel.SetData(selectedDataList);
                    infoPanel.SetDataChangedHandler(new GlyphEventHandler(this._documentManager.HandleGlyphChanged));
                    _mainToolContent.ToolOption.InfoPanelSetting(infoPanel);
                    return;
                }
                else if (selectedDataList[0] is Brace)
                {
                    BraceInfoPanel infoPanel = BraceTool.InfoPanel;
                    infoPanel.DocumentManager = this._documentManager;
                    infoPanel.SetData(selectedDataList);
                    infoPanel.SetDataChangedHandler(new GlyphEventHandler(this._documentManager.HandleGlyphChanged));
                    _mainToolContent.ToolOption.InfoPanelSetting(infoPanel);
                    return;
                }
                else if (selectedDataList[0] is Pillar)
                {
                    PillarInfoPanel infoPanel = PillarTool.InfoPanel;
                    infoPanel.DocumentManager = this._documentManager;
                    infoPanel.SetData(selectedDataList);
                    infoPanel.SetDataChangedHandler(new GlyphEventHandler(this._documentManager.HandleGlyphChanged));
                    _mainToolContent.ToolOption.InfoPanelSetting(infoPanel);
                    return;
                }
                else if (selectedDataList[0] is Window)
                {
                    WindowInfoPanel infoPanel = WindowTool.InfoPanel;
                    infoPanel.DocumentManager = this._documentManager;
                    infoPanel.SetData(selectedDataList);
                    infoPanel.SetDataChangedHandler(new GlyphEventHandler(this._documentManager.HandleGlyphChanged));
                    _mainToolContent.ToolOption.InfoPanelSetting(infoPanel);
                    return;
                }
                else if (selectedDataList[0] is Room)
                {
                    RoomInfoPanel infoPanel = RoomTool.InfoPanel;
                    infoPanel.DocumentManager = this._documentManager;
                    infoPanel.SetData(selectedDataList);
                    infoPanel.SetDataChangedHandler(new GlyphEventHandler(this._documentManager.HandleGlyphChanged));
                    _mainToolContent.ToolOption.InfoPanelSetting(infoPanel);
                    return;
                }
                else if (selectedDataList[0] is StreetData)
                {
                    // The street panel takes only the first selected street, even when several
                    // streets are selected.
                    StreetInfoPanel infoPanel = StreetTool.InfoPanel;
                    infoPanel.DocumentManager = this._documentManager;
                    infoPanel.StreetData = (StreetData)selectedDataList[0];
                    infoPanel.SetDataChangedHandler(new GlyphEventHandler(this._documentManager.HandleGlyphChanged));
                    _mainToolContent.ToolOption.InfoPanelSetting(infoPanel);
                    return;
                }
            }

            // Reached for mixed types and for any selected type that has no branch above.
            _mainToolContent.ToolOption.InfoPanelSetting(null);
        }

        /// <summary>
        /// ポインティングしたときのイベント
        /// ヒットしたデータがあるときに制御はこっち
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlePointing(object sender, GlyphEventArgs e)
        {
            _cadContent.Refresh();
        }

        /// <summary>
        /// データ表示モードが変わったときの制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleDataViewModeChanged(object sender, EventArgs e)
        {
            _cadContent.Refresh();
        }

        /// <summary>
        /// コマンドのUndoやRedoが可能になったときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleCommandChanged(object sender, CommandEventArgs e)
        {
            // The undo and redo buttons are updated on every command event, using the manager's
            // enabled flags and command names.
            _cadContent.CadPanel.SetUndoButton(e.UndoEnabled, e.UndoName);
            _cadContent.CadPanel.SetRedoButton(e.RedoEnabled, e.RedoName);

            // After an undo or redo any data may have changed, so the selection is dropped and the
            // check results, tree, info panel, street flags, diagonal street names, CAD streets
            // and OK display are all rebuilt. Renaming runs after the read-only reset and before
            // SetCadStreet, so the CAD panel receives the renumbered streets.
            if (e.CommandEventType == CommandEventTypes.Redo || e.CommandEventType == CommandEventTypes.Undo)
            {
                Document.Instance.DeselectAll();
                this.Check();
                _dataViewContent.DataTreeView.SetData(this._documentManager.GetVisibleData(), DocumentManager.ShownStory);
                SetInformationPanel();
                ResetStreetReadOnly();
                ResetDiagonalStreetName();
                SetCadStreet();
                _cadContent.CadPanel.Refresh();
                OKSetting();
            }
        }

        /// <summary>
        /// 補強要素をクリアするときに呼ばれるハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleClearReinforce(object sender, GlyphEventArgs e)
        {
			// Same rebuild as after an undo, minus the street steps: it drops the selection,
			// rechecks, and refreshes the tree, info panel, CAD panel and OK display.
			Document.Instance.DeselectAll();
            this.Check();
			_dataViewContent.DataTreeView.SetData(this._documentManager.GetVisibleData(), DocumentManager.ShownStory);
            SetInformationPanel();
			_cadContent.CadPanel.Refresh();
            OKSetting();
        }

        /// <summary>
        /// 階数が変化したときに呼ばれるハンドラ。
        /// ただ、値が変化したときなので、修正時，チェックボタンを押した時はデータ変化したとはみなさず、呼ばれない。

        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleStoryCountChanged(object sender, EventArgs e)
        {
            // Copies the toolbar's count into the document. StoryControlSetting then clamps
            // ShownStory if the shown story no longer exists.
            Document.Instance.StoryCount = _topToolBarContent.StoryCount;

            this.StoryControlSetting();
        }

        /// <summary>
        /// 仕様へ戻るか、階数が変化したときに呼ばれるハンドラ。
        /// ただ、値が変化したときなので、修正時，チェックボタンを押した時はデータ変化したとはみなさず、呼ばれない。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleShownStoryChanged(object sender, EventArgs e)
        {
            // ShownStory is written first because SetCadStreet and the tree read it. The selection
            // is cleared so nothing stays selected on a story that is no longer shown.
            DocumentManager.ShownStory = _topToolBarContent.ShownStory;
            Document.Instance.DeselectAll();

            SetCadStreet();
            _dataViewContent.DataTreeView.SetData(this._documentManager.GetVisibleData(), DocumentManager.ShownStory);
            _dataViewContent.DataTreeView.SetDataViewMode();
            SetInformationPanel();
            SetWallSpecComboBox();

            _cadContent.Refresh();
        }

        /// <summary>
        /// 仮想壁の可視性が変化したときに呼ばれるハンドラ
        /// </summary>
        /// <param name="sender">Window: 柱と仮壁のチェックボックス/Option: 仮壁のチェックボックス</param>
        /// <param name="e"></param>
        private void HandleShowVirtualWallChanged(object sender, EventArgs e)
        {
            // The sender must be a CheckBox. The as cast gives null for anything else, and the
            // property access then throws.
            DocumentManager.ShowVirtualWall = (sender as CheckBox).Checked;
            _cadContent.Refresh();
        }

        /// <summary>
        /// 壁・柱番号の表示が変化したときに呼ばれるハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleShowWallPillarNumberChanged(object sender, EventArgs e)
        {
            DocumentManager.ShowWallPillarNumber = (sender as CheckBox).Checked;
            _cadContent.Refresh();
        }

        /// <summary>
        /// 方位が変化したときに呼ばれるハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleAzimuthChanged(object sender, EventArgs e)
        {
            // Only the document's azimuth changes; no recheck runs.
            Document.Instance.Azimuth = _topToolBarContent.Azimuth;
            _cadContent.Refresh();
        }

        /// <summary>
        /// モードが変わったときに呼ばれるハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleModeChanged(object sender, EventArgs e)
        {
            // The toolbar passes the new DataClasses value, boxed, as the sender instead of a
            // control, so any other sender is ignored.
            if (sender is DocumentData.DataClasses)
            {
                var dataClass = (DocumentData.DataClasses)sender;

                // Switching to Reinforce shows the alert unless the user chose earlier to hide it.
                // Switching to Existing never shows it.
                if (dataClass == DocumentData.DataClasses.Reinforce && !_dontShowReinforceAlert)
                {
                    var form = new AlertExsitToReinforce();

                    form.SetAdvice(this._documentManager);

                    form.ShowDialog(this);

                    _dontShowReinforceAlert = form.HideThisDialogFromNow;
                }

                // DataClass is set before Check, so the check, the tree and the spec lists below
                // all use the new mode.
                DocumentManager.DataClass = dataClass;

                Check();

                _dataViewContent.DataTreeView.SetData(this._documentManager.GetVisibleData(), DocumentManager.ShownStory);

                _mainToolContent.SetMode(dataClass);

                OKSetting();

                // The selection is cleared after the tree and tool mode have changed and before
                // the info panel is refilled, so the panel shows no stale selection.
                Document.Instance.DeselectAll();

                SetInformationPanel();

                SetWallSpecComboBox();

                SetAdviceEnable();

                SetCadStreet();

                _cadContent.Refresh();
            }
        }

        public void SetIgnoreSnowLoadEnable()
        {
            // Enables the ignore-snow-load control only when the static IsSnowRegion flag is set.
            // OnShown calls this method.
            _topToolBarContent.SetIgnoreSnowLoadEnable(DocumentManager.IsSnowRegion);
        }

        public void SetAdviceEnable()
        {
        }

        private void setModuleBt_Click(object sender, EventArgs e)
        {
            // The dialog starts at the current module, truncated to int, and form.Value is read
            // however the dialog was closed. The value goes to the toolbar and the CAD panel, the
            // street names are regenerated, and the snap points are rebuilt.
            SetModuleForm form = new SetModuleForm((int)Document.Instance.Module);
            form.Set_FormIcon = this.Icon;
            form.ShowDialog(this);
            int value = form.Value;
            _topToolBarContent.SetModule(value);
            _cadContent.CadPanel.Module = value;
            ResetStreetName();
            _cadContent.CadPanel.SetSnapPoints();
            _cadContent.Refresh();
        }
       
        private void setTransparentBt_Click(object sender, EventArgs e)
        {
            // Same pattern for the transparency alpha, which is stored in the static
            // DocumentData.TransparentAlpha.
            SetTransparentForm form = new SetTransparentForm(DocumentData.TransparentAlpha);
            form.ShowDialog(this);
            int value = form.Value;
            _topToolBarContent.SetTransparent(value);
            DocumentData.TransparentAlpha = value;
            _cadContent.Refresh();
        }

        /// <summary>
        /// 通り名を初期化する
        /// </summary>
        private void ResetStreetName()
        {
            // Resets the name of every street returned for story -1; setModuleBt_Click calls this
            // after a module change.
            foreach (StreetData streetData in Document.Instance.GetDataOnStory<StreetData>(-1))
            {
                streetData.ResetName();
            }
        }

        /// <summary>
        /// 壁量計算方法が変更されたときのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleCheckMethodChanged(object sender, EventArgs e)
        {
            // Only Standard mode takes the method from the standard panel and disables the
            // deterioration grade. In any other mode the method is left as it is and the grade is
            // enabled. OnShown calls this with a null sender and null arguments, so neither may be
            // used here.
            if (DocumentManager.CheckMode == CheckModes.Standard)
            {
                DocumentManager.CheckMethod = _dataViewContent.CheckForm.CheckStandardPanel.CheckMethod;
                _topToolBarContent.DeteriorationGradeEnabled = false;
            }
            else
            {
                _topToolBarContent.DeteriorationGradeEnabled = true;
            }

            // The check form is synced to the static mode and method before Check runs, and the
            // spec lists then follow the new settings.
            _dataViewContent.CheckForm.SetCheckMode(DocumentManager.CheckMode);
            _dataViewContent.CheckForm.SetCheckMethod(DocumentManager.CheckMethod);
            Check();
            SetWallSpecComboBox();
            SetAdviceEnable();
            _cadContent.CadPanel.Refresh();

        }

        /// <summary>
        /// 雪荷重除外が変更されたときのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleIgnoreSnowLoadChanged(object sender, EventArgs e)
        {
            // Rechecks only; the CAD view is not refreshed here.
            DocumentManager.IgnoreSnowLoad = _topToolBarContent.IgnoreSnowLoad;
            Check();
        }

        private void HandleShowRequiredJointChanged(object sender, EventArgs e)
        {
            DocumentManager.ShowRequiredJoint = _topToolBarContent.ShowRequiredJoint;
            _cadContent.Refresh();
        }

        /// <summary>
        /// ツールが選択されたときのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleToolSelected(object sender, ToolSelectedEventArgs e)
        {
            // Every selected tool is bound to this form's manager, and the selection is cleared. A
            // SelectionTool only clears the input tool buttons. Any other tool is installed in the
            // CAD panel, the panel's own tool button is cleared, the panel switches to edit mode,
            // and the hint panel shows that tool.
            e.CadTool.CadDocument = _documentManager;
            Document.Instance.DeselectAll();

            if (e.CadTool is SelectionTool)
            {
                _mainToolContent.InputTool.ClearButtons();
            }
            else
            {
                _cadContent.CadPanel.SetCadTool(e.CadTool);
                _cadContent.CadPanel.ClearToolButton();
                _cadContent.CadPanel.setMode(CadControlModes.EditMode);
                HintPanelSetting(e.CadTool);
                _cadContent.CadPanel.Refresh();
            }
        }

        /// <summary>
        /// STAP-XModeIII X軸アドバイス表示のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleShowXAdvice(object sender, EventArgs e)
        {
            // X and Y advice are exclusive: showing one turns the other off, and nothing is
            // redrawn when X is already shown.
            if (!_documentManager.ShowXAdvice)
            {
                _documentManager.ShowXAdvice = true;
                _documentManager.ShowYAdvice = false;
                _cadContent.Refresh();
            }
        }

        /// <summary>
        /// STAP-XModeIII Y軸アドバイス表示のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleShowYAdvice(object sender, EventArgs e)
        {
            if (!_documentManager.ShowYAdvice)
            {
                _documentManager.ShowXAdvice = false;
                _documentManager.ShowYAdvice = true;
                _cadContent.Refresh();
            }
        }

        /// <summary>
        /// データ検証のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleShowDataValidation(object sender, EventArgs e)
        {
            _mainToolContent.ShowDataValidation = true;
            _mainToolContent.Refresh();
        }

        /// <summary>
        /// アドバイス非表示のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleAdviceHide(object sender, EventArgs e)
        {
            // Keeps the menu check in step with the advisor's own hide. Advice overlays and the
            // data validation display are turned off, and each redraws only if it was on.
            AdvisorToolStripMenuItem.Checked = false;
            if (_documentManager.ShowXAdvice || _documentManager.ShowYAdvice)
            {
                _documentManager.ShowXAdvice = false;
                _documentManager.ShowYAdvice = false;
                _cadContent.Refresh();
            }

            if (_mainToolContent.ShowDataValidation)
            {
                _mainToolContent.ShowDataValidation = false;
                _mainToolContent.Refresh();
            }
        }

        private void ShowTechniqueMenuItem_Click(object sender, EventArgs e)
        {
            // The relative path is resolved against the process's current directory by
            // GetFullPath, and the viewer is shown modally and maximized.
            var form = new HTMLViewer();
            var path = "./lib/達人テクニック/index.html";
            form.Set_FormIcon = this.Icon;
            form.Text = "達人テクニック";
            form.WindowState = FormWindowState.Maximized;
            form.Navigate(System.IO.Path.GetFullPath(path));
            form.ShowDialog(this);
        }

        /// <summary>
        /// 新規ファイルを作成する
        /// </summary>
        public void AccessNewFile()
        {
            // The document is reset and the CAD panel's streets and snap points are cleared. Then
            // control values and spec lists are rebuilt, the command history is cleared with both
            // undo buttons disabled, and the tool settings, including the default deterioration
            // grade, are reset.
            Document.Instance.Init();
            _cadContent.CadPanel.ClearStreets();
            _cadContent.CadPanel.SetSnapPoints();
            InitControlValues();
            InitializeWallSpecs();
            _documentManager.InitCommandHistory();
            _cadContent.CadPanel.SetUndoButton(false, "");
            _cadContent.CadPanel.SetRedoButton(false, "");

            //ユーザーによるCAD設定を初期化
            InitializeToolSettings();

        }

        /// <summary>
        /// 新規ファイルを作成する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newFile_Click(object sender, EventArgs e)
        {
            AccessNewFile();
        }

        /// <summary>
        /// ファイルを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void open_Click(object sender, EventArgs e)
        {
            // A failed load resets the document to empty and reports the error. Control values and
            // the title are reinitialized afterwards in every case, including a cancelled dialog,
            // so the module is set to 910 even after a successful load.
            OpenFileDialog dialog = new OpenFileDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string fileName = dialog.FileName;
                    Document.Instance.Load(fileName);
                }
                catch (Exception ex)
                {
                    Document.Instance.Init();
                    Console.WriteLine(ex.StackTrace);
                    MessageBox.Show("ファイルオープンに失敗しました\n\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            InitControlValues();
            UpdateTitle();            
        }

        /// <summary>
        /// 上書き保存する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void save_Click(object sender, EventArgs e)
        {
            // An empty file name falls through to saveAs_Click, which asks for a path. The title
            // is updated afterwards either way.
            string fileName = Document.Instance.FileName;

            if (fileName != string.Empty)
            {
                try
                {
                    Document.Instance.Save(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("ファイル保存に失敗しました\n\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                saveAs_Click(sender, e);
            }

            UpdateTitle();
        }

        /// <summary>
        /// 名前をつけて保存する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveAs_Click(object sender, EventArgs e)
        {
            // A cancelled dialog saves nothing but still updates the title.
            SaveFileDialog dialog = new SaveFileDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string filePath = dialog.FileName;
                    Document.Instance.Save(filePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("ファイル保存に失敗しました\n\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            UpdateTitle();
        }

        /// <summary>
        /// プログラムを終了する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exit_Click(object sender, EventArgs e)
        {
            // Close goes through MainForm2_FormClosing, which cancels the close and hides the form
            // unless the owner is closing or the application is exiting.
            Close();
        }

		/// <summary>
        /// 建物の外周の外を表示するのチェックボックスの値が変更されたときのハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void showBelowOutline_Click(object sender, EventArgs e)
		{
            DocumentManager.ShowBelowOutline = _topToolBarContent.ShowBelowOutline;
			_cadContent.Refresh();
		}

        /// <summary>
        /// 壁仕様を設定するメニューがクリックされ、OKが押されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WallSpecSelectMenuItem_Click(object sender, EventArgs e)
        {
            // Only OK applies the edit. The user specs are saved encrypted to userWallSpecs.xml
            // under WorkURL, the manager applies them, and the spec lists in the tools, the tree
            // and the tool options are refreshed.
            if (_wallSpecManager.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                SaveSpec(_wallSpecManager.GetUserSpecList(), WorkURL + "/userWallSpecs.xml");
                _wallSpecManager.SetSpecs();
                SetWallSpecComboBox();

                _dataViewContent.DataTreeView.RefreshWallSpec();

                _mainToolContent.ToolOption.Refresh();
            }
        }

        /// <summary>
        /// アドバイザーの表示を切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvisorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu check holds the toggle state. The first time the advisor is shown in this
            // form's lifetime, it also shows its initial hint.
            if (AdvisorToolStripMenuItem.Checked)
            {
                this.AdvisorToolStripMenuItem.Checked = false;
                this._advisor.Hide();
            }
            else
            {
                this.AdvisorToolStripMenuItem.Checked = true;
                this._advisor.Show();

                //アドバイザーの初期表示
                if (needAdvisorInitialHint)
                {
                    _advisor.ShowInitialHint();
                    needAdvisorInitialHint = false;
                }
            }
        }

        private void SaveImage_Click(object sender, EventArgs e)
        {
            // Saves the 16 × StoryCount images from GetPlanImages as PNG files under WorkURL.
            // Nothing is written when the model has no bounds.
            var bitmapList = GetPlanImages(1200, 900);
            if (bitmapList == null)
            {
                return;
            }

            // The keywords follow the nesting in GetPlanImages. The first eight are drawn with
            // ShowRequiredJoint off and the last eight with it on; within each eight the order is
            // Standard Simple, Standard Precise, Precise Precise and Precise AI, each existing
            // then reinforced.
            string[] _fileKeywords = new string[] {  "実状金物_一般簡易_既存",
                                                      "実状金物_一般簡易_補強",
                                                      "実状金物_一般詳細_既存",
                                                      "実状金物_一般詳細_補強",
                                                      "実状金物_精密精算_既存",
                                                      "実状金物_精密精算_補強",
                                                      "実状金物_精密Ai_既存",
                                                      "実状金物_精密Ai_補強",
                                                      "必要金物_一般簡易_既存",
                                                      "必要金物_一般簡易_補強",
                                                      "必要金物_一般詳細_既存",
                                                      "必要金物_一般詳細_補強",
                                                      "必要金物_精密精算_既存",
                                                      "必要金物_精密精算_補強",
                                                      "必要金物_精密Ai_既存",
                                                      "必要金物_精密Ai_補強", };

            int index = 0;

            for (int i = 0; i < _fileKeywords.Length; i++)
            {
                for (int j = 0; j < Document.Instance.StoryCount; j++)
                {
                    // index counts across both loops. With two stories, 平面図0 and 平面図1 are the 1F
                    // and 2F files for the first keyword, and 平面図2 starts the second keyword. Each
                    // bitmap is disposed after saving.
                    var fileName = WorkURL + "/平面図" + index.ToString() + "_" + _fileKeywords[i] + "_" + (j + 1).ToString() + "F" + ".png";
                    bitmapList[index].Save(fileName, ImageFormat.Png);
                    bitmapList[index].Dispose();
                    index++;
                }
            }
        }

        /// <summary>
        /// Pdfに外部アクセスして画像を保存
        /// </summary>
        public void OutAccessSaveImage(string outPath0 = null, int width_ = 900, int height_ = 900)
        {
            // Writes every plan image as 平面図_N.png into outPath0, or into WorkURL when no path is
            // given. Backslashes in the name are turned into the platform separator. The default
            // size is 900×900.
            var bitmapList = GetPlanImages(width_, height_);
            if (bitmapList == null)
            {
                return;
            }

            string _filePath = outPath0 == null ? WorkURL : outPath0;

            for (int i = 0; i < bitmapList.Count; i++)
			{
                var fileName = _filePath + "/平面図_" + i.ToString() + ".png";
                bitmapList[i].Save(fileName.Replace('\\', System.IO.Path.DirectorySeparatorChar), ImageFormat.Png);
                bitmapList[i].Dispose();
            }
        }

        private void メインフォームへ戻るToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // In Standard mode the report checks run first. Then a backup is written, the form
            // data are pushed without hiding, and the form is hidden here directly. Finally the
            // advisor is hidden and unchecked, the FormClosed delegate is raised, and the owner,
            // if any, is shown again.
            if (DocumentManager.CheckMode == CheckModes.Standard)
            {
                this.MakeReport_General();
            }

            //データのバックアップ
            this.Save_OnTime_Update(backupPath_);

            SetFormDatas(false);
            this.Visible = false;

            //アドバイザーウィンドウを消す
            if (this.AdvisorToolStripMenuItem.Checked)
            {
                this.AdvisorToolStripMenuItem.Checked = false;
                this._advisor.Hide();
            }
            //Cad終了
            this.FormClosed?.Invoke(this, e);
            if (this.Owner != null) this.Owner.Visible = true;

        }

        private void データの上書き保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the same project to the working path and then to the backup path. A null or
            // empty path is skipped inside Save_OnTime_Update, and a failure on one path still
            // lets the other run.
            string[] _saveFiles = new[] { userworkPath_, backupPath_ };

            foreach (var files in _saveFiles)
            {
                Save_OnTime_Update(files);
            }
        }

        private void 木造住宅低コスト耐震補強の手引きToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts Explorer with /select so the guide shortcut is highlighted. For helpDirectory
            // C:\help the argument is /select,"C:\help\木造住宅低コスト耐震補強の手引き.pdf.lnk".
            string param = string.Format("/select,\"{0}\\木造住宅低コスト耐震補強の手引き.pdf.lnk\"", helpDirectory);
            var process = System.Diagnostics.Process.Start("EXPLORER.EXE", param);
        }

        /// <summary>
        /// 図表を作成する
        /// </summary>
        public void MakeReport_General()
        {
            //建防協認定の場合は(壁量と仕様の順番を変える)
            var indexQr = new int[] { 0, 1 };
            // Runs both checkers under Simple and Precise, ordered so the current settings run
            // last. With Method_Qr Simple the order is Precise then Simple, otherwise Simple then
            // Precise. With DataClass Existing the reinforce checker runs before the existing one,
            // otherwise existing runs first. CheckMethod is left at the last method run, so an AI
            // setting ends as Precise.
            var indexCls = new int[] { 0, 1 };

            if (DocumentManager.Method_Qr == DocumentManager.CheckQrMethods.Simple)
            {
                indexQr = Enumerable.Reverse(indexQr).ToArray();
            }

            if (DocumentManager.DataClass == DocumentData.DataClasses.Existing)
            {
                indexCls = Enumerable.Reverse(indexCls).ToArray();
            }

            foreach (var qr in indexQr)
            {
                DocumentManager.CheckMethod = qr == 0 ? DocumentManager.CheckQrMethods.Simple : DocumentManager.CheckQrMethods.Precise;

                foreach (var cls in indexCls)
                {
                    if (cls == 0)
                    {
                        _documentManager.ExistingChecker.Check();
                    }
                    else
                    {
                        _documentManager.ReinforceChecker.Check();
                    }
                }
            }
        }

        /// <summary>
        /// 図表を作成する
        /// </summary>
        public void MakeReport_Precise(int typeNo_)
        {
            // typeNo_ 1 selects Precise and any other value selects AI. The checkers run with the
            // current class last, as in MakeReport_General.
            var indexCls = new int[] { 0, 1 };

            if (DocumentManager.DataClass == DocumentData.DataClasses.Existing)
            {
                indexCls = Enumerable.Reverse(indexCls).ToArray();
            }

            DocumentManager.CheckMethod = typeNo_ == 1 ? DocumentManager.CheckQrMethods.Precise : DocumentManager.CheckQrMethods.AI;

            foreach (var cls in indexCls)
            {
				if (cls == 0)
                {
                    _documentManager.ExistingChecker.Check();
                }
                else
                {
                    _documentManager.ReinforceChecker.Check();
                }
            }
        }

        /// <summary>
        /// 診断結果をチェックして、図表を更新する
        /// </summary>
        public void Check()
        {
            // Checks only the current DataClass and pushes the results to the check form. In
            // Reinforce mode it shows the reinforcement cost with thousands separators, such as
            // 1,234,567; in Existing mode it clears the cost.
            _documentManager.Check(DocumentManager.DataClass);
            _dataViewContent.CheckForm.SetValue(_documentManager);

            if (DocumentManager.DataClass == DocumentData.DataClasses.Reinforce)
            {
                _topToolBarContent.CostString = string.Format("{0:#,0}", _documentManager.ReinforceCost);
            }
            else
            {
                _topToolBarContent.CostString = "";
            }

            // Every call counts toward the periodic backup. With allowCheckN_ 5, the sixth call
            // after a reset writes backupPath_ and restarts the count. Since data edits end in
            // Check, this is how edits reach the backup file.
            checkCount_++;

            if (allowCheckN_ < checkCount_)
            {
                this.Save_OnTime_Update(backupPath_);
                checkCount_ = 0;
            }
        }

        /// <summary>
        /// 柱のない箇所のリストを作成する
        /// </summary>
        /// <returns></returns>
        public List<string> CheckPillarLessItem()
        {
            return _documentManager.CheckPillarLessItem();
        }

        /// <summary>
        /// 達人のマスター過多のデータによる流し込みを処理
        /// </summary>
        /// <returns></returns>
        public void SetFormDatas(bool hideMainForm=true)
        {
            //Module
            float module = document.Module;
            // Pushes the document field's module and azimuth into the toolbar and the CAD panel,
            // recomputes dataValidation, and by default hides the form. MainForm2_FormClosing uses
            // the default, while the return menu passes false and hides the form itself.
            _topToolBarContent.SetModule(module);

            //Azimuth
            this._topToolBarContent.Azimuth = document.Azimuth;
            _cadContent.CadPanel.Module = (int)module;
            _cadContent.Refresh();

            dataValidation = this.DataValidate();

            if (hideMainForm)
            {
                this.Visible = false;
            }
        }

        /// <summary>
        /// 既存データが適切に入力されているか調べる
        /// </summary>
        /// <returns></returns>
        public bool DataValidateExisting()
        {
            return DocumentManager.DataValidate(DocumentData.DataClasses.Existing);
        }

        /// <summary>
        /// 補強データが適切に入力されているか調べる
        /// </summary>
        /// <returns></returns>
        public bool DataValidateReinforce()
        {
            return DocumentManager.DataValidate(DocumentData.DataClasses.Reinforce);
        }

        /// <summary>
        /// データが適切に入力されているか調べる
        /// </summary>
        /// <returns></returns>
        public bool DataValidate()
        {
            // Both classes must pass. The && stops after a failed existing check, so the
            // reinforcement check does not run in that case.
            return DataValidateExisting() && DataValidateReinforce();
        }

        public string WorkURL
        {
            get { return _workURL; }
            set
            {
                // Each set also rewrites the title through SetFormTitle, replacing any title that
                // UpdateTitle set.
                _workURL = value;
                SetFormTitle();
            }
        }

        public string WorkFilePath
        {
            get { return _workFilePath; }
            set
            {
                _workFilePath = value;
                SetFormTitle();
            }
        }

        /// <summary>
        /// 達人モデルに保存するための診断データを返す
        /// </summary>
        /// <returns></returns>
        public string SaveInfo()
        {
            // Reports a failure to the user and rethrows, so callers still receive the exception
            // after the error box. Save_OnTime therefore stops before writing its file.
            string messageString = string.Empty;

            try
            {
                messageString = Document.Instance.SaveInfo();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                MessageBox.Show("ファイル保存に失敗しました\n\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }

            return messageString;
        }

        /// <summary>
        /// ギャラリーモードのときにフォームの見た目を変える
        /// </summary>
        /// <param name="state"></param>
        public void StoryCountEnableChange(bool state)
        {
            _topToolBarContent.StoryCountEnableChange(state);
        }

        /// <summary>
        /// 増改築で再計算するときにモデルの階数を反映する
        /// </summary>
        /// <param name="story"></param>
        public void StoryCountChange(int story)
        {
            // A one-story model clears story index 1 and its check results before the toolbar
            // count is set, so second-story data do not survive a switch to one story. Other
            // counts keep all data.
            if (story == 1)
            {
                ClearDataOnStory(1);
            }
            _topToolBarContent.StoryCount = story;
        }

        /// <summary>
        /// 達人CADが表示されたときに呼ばれる
        /// </summary>
        public void OnShown()
        {
            // Both branches allow diagonal walls and hide the test menu; licence type 4 differs
            // only in enabling the wall and pillar number checkbox. LicenceType is 3 from the
            // constructor unless it is set before this runs.
            if (LicenceType != 4)
            {
                _allowDiagonalWall = true;
                _mainToolContent.InputTool.AllowDiagonalWall = true;
                _topToolBarContent.EnableShowWallPillarNumberCB = false;
                テスト用ToolStripMenuItem.Visible = false;
            }
            else
            {
                _allowDiagonalWall = true;          
                _mainToolContent.InputTool.AllowDiagonalWall = true;
                _topToolBarContent.EnableShowWallPillarNumberCB = true;
                テスト用ToolStripMenuItem.Visible = false;
            }

            // Called with nulls to sync the check form, the method and the deterioration grade
            // control to the static settings before the alert and the first backup.
            this.HandleCheckMethodChanged(null, null);
            this.SetIgnoreSnowLoadEnable();

            this.ShowAlert();

            this.Save_OnTime_Update(backupPath_);
        }

        public void ShowAlert()
        {
            // Checks for outlines on story indexes 0 and 1, and forces the second flag true for a
            // one-story building. With two stories and only a 1F outline, the message lists 2階
            // alone; with neither outline, both floors are listed.
            bool flag1 = Document.Instance.HasData<Outline>(0);
            bool flag2 = Document.Instance.HasData<Outline>(1);

            if (Document.Instance.StoryCount == 1)
            {
                flag2 = true;
            }

            if (flag1 && flag2)
            {
                return;
            }

            string description = "建物の外周線が未入力です。（";

            if (!flag1)
            {
                description = description + "　1階　";
            }

            if (Document.Instance.StoryCount == 2 && !flag2)
            {
                description = description + "　2階　";
            }

            description = description + "）" + "\r\n\r\n";
            description = description + "各要素は原則として外周線の内部にのみ入力できます。" + "\r\n\r\n";
            description = description + "要素を配置するためには、まず外周線を入力してください。";

            AlertForm form = new AlertForm("外周線の未入力", description, false, false);
            form.ShowDialog(this);
        }

        /// <summary>
        /// すべてを表示する
        /// </summary>
        public void ShowAll()
        {
            _cadContent.CadPanel.ShowAll();
        }

        private void MainForm2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes caused by the owner closing or by application exit go through. Any other
            // close, including the close button and exit_Click, is cancelled and turned into a
            // hide through SetFormDatas.
            if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall) return;
            e.Cancel = true;

            SetFormDatas();

            //アドバイザーウィンドウを消す
            this._advisor.Hide();

            // Invokes the public FormClosed delegate field declared in this class, passing the
            // FormClosingEventArgs as its EventArgs.
            this.FormClosed?.Invoke(this, e);
            if (this.Owner != null) this.Owner.Visible = true;

        }

        public void ClearDataOnStory(int story)
        {
            Document.Instance.ClearDataOnStory(story);
            _dataViewContent.CheckForm.ClearData();
        }

        /// <summary>
        /// キーが押されたときに呼ばれるハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm2_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees keys before the focused
            // control does. Escape deselects, drops the current tool, puts the CAD panel into
            // select mode, empties the hint panel and marks the key as handled.
            if (e.KeyCode == Keys.Escape)
            {
                Document.Instance.DeselectAll();
                _mainToolContent.InputTool.ClearButtons();
                _cadContent.CadPanel.ClearToolButton();
                _cadContent.CadPanel.setMode(CadControlModes.SelectMode);
                HintPanelSetting(null);
                _cadContent.CadPanel.Refresh();
                e.Handled = true;
            }

            // Shift is tracked as a flag on the CAD panel; it is set here and cleared in
            // MainForm2_KeyUp.
            if(e.KeyCode == Keys.ShiftKey)
            {
                _cadContent.CadPanel.ShiftKeyPressed = true;
            }

        }

        private void ShowGameWindowMI_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 補強要素をクリアする
        /// </summary>
        private void ClearReinforceItemMI_Click(object sender, EventArgs e)
        {
            // Clears the items only after the user confirms with OK. The manager's
            // ReinforceDataCleared event is wired to HandleClearReinforce in the constructor.
            string title = "補強設計のクリア";

            string description = "実行すると、補強設計で追加・変更された要素が全てクリアされます。既存診断データは変更されません。";

            AlertForm form = new AlertForm(title, description, true, false);

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                _documentManager.ClearReinforceItem();
            }
        }

        /// <summary>
        /// 平面図を生成し、リストで返す
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public List<Bitmap> GetPlanImages(int width, int height)
        {
            // Renders one bitmap for each combination of required-joint display (off, on), check
            // mode (Standard, Precise), two methods per mode, data class (Existing, Reinforce) and
            // story, nested in that order, giving 16 × StoryCount images. SaveImage_Click's file
            // names depend on this order. The static mode, method and joint flag are saved before
            // the loops and restored after them.
            List<Bitmap> bitmapList = new List<Bitmap>();

            int fontSize = 18;
            // Margins are measured in pixels, eight and four font sizes wide: 144 horizontally and
            // 72 vertically at size 18.
            int horzMargin = 8 * fontSize;
            int vertMargin = 4 * fontSize;

            Rectangle2D bounds = this._documentManager.Bounds;
            // Returns null when the manager has no bounds, before any setting is touched.
            if (bounds == null)
            {
                return null;
            }

            ////モジュール分ずらす
            bounds.Offset(Document.Instance.Module);

            //倍率を決定
            double scaleX = (width - horzMargin) / bounds.width();
            // The smaller of the two scales fits the model inside the image minus the margins. For
            // 1200×900 and a 9100 by 7280 model, scaleX is 1056/9100 ≈ 0.116 and scaleY is
            // 828/7280 ≈ 0.114, so 0.114 is used.
            double scaleY = (height - vertMargin) / bounds.height();
            double scale = Math.Min(scaleX, scaleY);

            //中心からの相対座標でモデルの境界を求める
            Point2D center = bounds.Center();
            // The drawing window spans height/scale by width/scale but is off center. The model
            // center sits 0.5·(h − vm)/scale below the window's top and 0.5·(w + hm)/scale right
            // of its left edge. In pixels at 1200×900 that is 414 and 672, so the extra margin
            // falls below and to the left.
            double bt = center.Y + 0.5 * ((height - vertMargin) / scale);
            double bb = center.Y - 0.5 * ((height + vertMargin) / scale);
            double bl = center.X - 0.5 * ((width + horzMargin) / scale);
            double br = center.X + 0.5 * ((width - horzMargin) / scale);
            Rectangle2D drawBounds = new Rectangle2D(bb, bt, bl, br);

            //原点の位置
            int originX = (int)(-scale * drawBounds.left());
            int originY = (int)(scale * drawBounds.top());

            float gridFontSize = 9.5f;
            // The street font shrinks only at very small scales. Below 18/455 ≈ 0.0396 it becomes
            // floor(455·scale), for example 13 at scale 0.03.
            if (fontSize > 455 * scale)
            {
                fontSize = (int)Math.Floor(455 * scale);
            }

            //計算方法を退避
            var tmpType = DocumentManager.CheckMode;
            // Method_Qr is saved here and written back through CheckMethod at the end, because the
            // loop below changes CheckMethod for every combination.
            var tmpMethodType = DocumentManager.Method_Qr;
            var tmpIsShow = DocumentManager.ShowRequiredJoint;

            var checkTypes = new CheckModes[] { CheckModes.Standard, CheckModes.Precise };
            var dataTypes = new[] { DocumentData.DataClasses.Existing, DocumentData.DataClasses.Reinforce };

            foreach (var isShow in new[] { false, true })
            {
                DocumentManager.ShowRequiredJoint = isShow;

                foreach (var type in checkTypes)
                {
                    var methodTypes = new DocumentManager.CheckQrMethods[2];//やってるのは、診断種別の画像を取ってる。精密または一般 ※AI含む。

                    // Standard mode is drawn with Simple and Precise, and Precise mode with
                    // Precise and AI.
                    if (type == CheckModes.Standard)
                    {
                        methodTypes[0] = DocumentManager.CheckQrMethods.Simple;
                        methodTypes[1] = DocumentManager.CheckQrMethods.Precise;
                    }
                    else
                    {
                        methodTypes[0] = DocumentManager.CheckQrMethods.Precise;
                        methodTypes[1] = DocumentManager.CheckQrMethods.AI;
                    }

                    foreach (DocumentManager.CheckQrMethods methodType in methodTypes)
                    {
                        // Mode and method are set inside the method loop and before the class
                        // loop, so each class check below runs under the pair being drawn.
                        DocumentManager.CheckMode = type;
                        DocumentManager.CheckMethod = methodType;

                        foreach (var dataType in dataTypes)
                        {
                            // Each class is checked right before its stories are drawn, so the
                            // images show that class's results rather than the live DataClass.
                            this._documentManager.Check(dataType);

                            for (int j = 0; j < Document.Instance.StoryCount; j++)
                            {
                                // Each story gets a fresh white bitmap, drawn in layers: grid
                                // first, then data, then streets with the possibly reduced font
                                // size.
                                Bitmap bitmap = new Bitmap(width, height);

                                Graphics graphics = Graphics.FromImage(bitmap);
                                graphics.Clear(Color.White);

                                _cadContent.CadPanel.DrawGrid(graphics, width, height, drawBounds, scale);

                                _documentManager.Draw(graphics, scale, originX, originY, dataType, j);

                                _documentManager.DrawStreet(graphics, scale, originX, originY, dataType, j, fontSize, gridFontSize);

                                bitmapList.Add(bitmap);
                            }
                        }
                    }
                }
            }

            // Restores the mode, the method and the joint flag, then reruns Check for the live
            // DataClass, because the last loop pass left results for another class.
            DocumentManager.CheckMode = tmpType;
            DocumentManager.CheckMethod = tmpMethodType;
            DocumentManager.ShowRequiredJoint = tmpIsShow;
            _documentManager.Check(DocumentManager.DataClass);

            return bitmapList;
        }

        /// <summary>
        /// 柱・基礎の高仕様の使用を確認する
        /// </summary>
        private void AskAboutPillarAndBaseMI_Click(object sender, EventArgs e)
        {
            AskAboutHighSpecPillarAndBase();
        }

        /// <summary>
        /// キーが離されたときに呼ばれるハンドラ
        /// </summary>
        private void MainForm2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                _cadContent.CadPanel.ShiftKeyPressed = false;
            }
        }

        /// <summary>
        /// 判定を建防協・達人で切り替える
        /// </summary>
        private void JDBPChangeMI_Click(object sender, EventArgs e)
        {
            // Flips the static IsJDBP flag, mirrors it in the menu check, and rechecks under the
            // new judgment.
            DocumentManager.IsJDBP = !DocumentManager.IsJDBP;
            JDBPChangeMI.Checked = DocumentManager.IsJDBP;
            this.Check();
        }

        /// <summary>
        /// 柱・基礎に高仕様が使われているかを確認し、ユーザーの回答を返す
        /// </summary>
        /// <returns>真なら使われている、偽なら使われていない（または「どうでもよい」という回答）</returns>
        public bool AskAboutHighSpecPillarAndBase()
        {
            // The top toolbar is hidden while the modal dialog is open and shown again afterwards.
            // The answer is read from the form after it closes.
            _topToolBarContent.Visible = false;
            var form = new AskAboutHighSpecPillarAndBaseForm();
            form.ShowDialog(this);
            _topToolBarContent.Visible = true;

            return form.HasHighSpecData;
        }

        /// <summary>
        /// データに劣化度がないかを調べる
        /// 劣化度なしのデータがあれば劣化度を調べるフォームを表示して反映する
        /// 反映したら真を返す
        /// </summary>
        public bool CheckDeteriorationGrade()
        {
            // A negative DeteriorationGrade marks an item without a grade. Walls, braces and
            // windows from the story -1 lists are scanned. The dialog appears when the default
            // grade is unset or any item lacks a grade; the chosen grade is then written to those
            // items, to the default and to the toolbar, and true is returned. For example, a
            // default of 2 and one brace at -1 shows the dialog and assigns its value to that
            // brace only.
            bool isExsitDataWithoutDeteriorationGrade = false;

            var wallList = Document.Instance.GetDataOnStory<ExternalWall>(-1);
            var braceList = Document.Instance.GetDataOnStory<Brace>(-1);
            var windowList = Document.Instance.GetDataOnStory<Window>(-1);

            var dataWithoutDeteriorationGradeWallList = new List<ExternalWall>();
            var dataWithoutDeteriorationGradeBraceList = new List<Brace>();
            var dataWithoutDeteriorationGradeWindowList = new List<Window>();

            foreach (var data in wallList)
            {
                if (data.DeteriorationGrade < 0)
                {
                    dataWithoutDeteriorationGradeWallList.Add(data);
                }
            }

            foreach (var data in braceList)
            {
                if (data.DeteriorationGrade < 0)
                {
                    dataWithoutDeteriorationGradeBraceList.Add(data);
                }
            }

            foreach (var data in windowList)
            {
                if (data.DeteriorationGrade < 0)
                {
                    dataWithoutDeteriorationGradeWindowList.Add(data);
                }
            }

            if (dataWithoutDeteriorationGradeWallList.Count > 0 ||
                dataWithoutDeteriorationGradeBraceList.Count > 0 ||
                dataWithoutDeteriorationGradeWindowList.Count > 0)
            {
                isExsitDataWithoutDeteriorationGrade = true;
            }

            // While the default is still -1, as InitializeToolSettings leaves it, the dialog
            // appears even when every item has a grade. Its constructor argument tells it which
            // case applies.
            if (DocumentManager.DefaultDeteriorationGrade < 0 || isExsitDataWithoutDeteriorationGrade)
            {
                var form = new CheckDeteriorationGradeForm(isExsitDataWithoutDeteriorationGrade);
                form.ShowDialog(this);
                int deteriorationGrade = form.DeteriorationGrade;

                foreach (var data in dataWithoutDeteriorationGradeWallList)
                {
                    data.DeteriorationGrade = deteriorationGrade;
                }
                foreach (var data in dataWithoutDeteriorationGradeBraceList)
                {
                    data.DeteriorationGrade = deteriorationGrade;
                }
                foreach (var data in dataWithoutDeteriorationGradeWindowList)
                {
                    data.DeteriorationGrade = deteriorationGrade;
                }

                DocumentManager.DefaultDeteriorationGrade = deteriorationGrade;

                _topToolBarContent.SetDeteriorationGrade(deteriorationGrade);

                return true;
            }

            return false;
        }

        public void InitializeToolSettings()
        {
            // Resets the room, brace, wall and window tools and sets the default deterioration
            // grade back to -1, so the next CheckDeteriorationGrade call asks again.
            RoomTool.Initialize();
            BraceTool.Initialize();
            ExternalWallTool.Initialize();
            WindowTool.Initialize();
            DocumentManager.DefaultDeteriorationGrade = -1;
        }

        public void SetDeteriorationGrade(int deteriorationGrade)
        {
            DocumentManager.DefaultDeteriorationGrade = deteriorationGrade;
            _topToolBarContent.SetDeteriorationGrade(deteriorationGrade);
        }

        /// <summary>
        /// モデルデータをテキスト形式のファイルに出力する
        /// </summary>
        /// <param name="filepath"></param>
        public void WriteModelData(string filepath)
        {
            // Asks for a viewing angle first, then overwrites filepath with Shift_JIS text: an
            // ANGLE line followed by GetModelString. The dialog form is disposed after the file
            // has been written.
            POVSelectForm form = new POVSelectForm();
            form.ShowDialog();
            var angle = form.Angle;
            using (var writer = new System.IO.StreamWriter(filepath, false, System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                writer.WriteLine("ANGLE," + angle.ToString());
                writer.WriteLine(GetModelString());
            }
            form.Dispose();
        }

        /// <summary>
        /// モデルデータを出力する
        /// </summary>
        private void SaveModelMI_Click(object sender, EventArgs e)
        {
            // A relative name, so model.txt goes to the process's current directory.
            const string filename = "model.txt";
            WriteModelData(filename);
        }

        /// <summary>
        /// モデルデータの文字列を取得する
        /// </summary>
        /// <returns></returns>
        public string GetModelString()
        {
            // Produces line-based text: a STORIES line, a fixed LEVEL line, a BOUNDS line with
            // left, right, top and bottom, then one block per story. Each block runs from nF_BEGIN
            // to nF_END and holds the outline's ToString, if there is an outline, and each visible
            // window's ToString. For two stories the blocks are 1F_BEGIN…1F_END and
            // 2F_BEGIN…2F_END. Walls, braces and pillars are not written.
            string dataText = "STORIES," + Document.Instance.StoryCount.ToString() + "\r\n";
            // 高さは0から、柱頭・柱脚400 1階階高3000 2階階高2800
            dataText += "LEVEL,400,500,3000,5800\r\n";

            //境界
            Rectangle2D bounds = Document.Instance.Bounds;
            dataText += "BOUNDS," + bounds.left().ToString() + "," + bounds.right().ToString() + "," + bounds.top().ToString() + "," + bounds.bottom().ToString() + "\r\n";

            for (int i = 0; i < Document.Instance.StoryCount; i++)
            {
                dataText += (i + 1).ToString() + "F_BEGIN\r\n";

                var outline = Document.Instance.GetOutlineOnStory(i);
                if (outline != null)
                {
                    dataText += outline.ToString() + "\r\n";
                }

                foreach (var window in DocumentManager.GetVisibleData<Window>(i))
                {
                    dataText += window.ToString() + "\r\n";
                }

                dataText += (i + 1).ToString() + "F_END\r\n";
            }

            return dataText;
        }

        /// <summary>
        /// 面材分割の表示
        /// </summary>
        private void BoardTestMI_Click(object sender, EventArgs e)
        {
            // Runs the board division flow and prints both resulting lists to the console without
            // looking at the return code.
            string illegalBoardListExisting;
            string illegalBoardListReinforce;
            AskAboutIllegalBoards(out illegalBoardListExisting, out illegalBoardListReinforce);
            Console.WriteLine("既存面材");
            Console.WriteLine(illegalBoardListExisting);
            Console.WriteLine("補強面材");
            Console.WriteLine(illegalBoardListReinforce);
        }

        /// <summary>
        /// 面材分割についてユーザーに確認する
        /// </summary>
        public int AskAboutIllegalBoards(out string boardListExisting, out string boardListReinforce)
        {
            // Return codes: 1 when no board needs dividing, in which case no dialog is shown; 0
            // after the user confirms and both classes are divided; -1 when the dialog is
            // cancelled. The out strings are filled only on 0 and stay empty otherwise.
            boardListExisting = string.Empty;
            boardListReinforce = string.Empty;

            // Both checkers run first so their _Walls and _Pillars lists reflect the current data
            // before the form reads them.
            _documentManager.ExistingChecker.Check();
            _documentManager.ReinforceChecker.Check();

            AskAboutIllegalBoardsForm form = new AskAboutIllegalBoardsForm();
            form.SetIllegalBoards(_documentManager.ExistingChecker._Walls, _documentManager.ReinforceChecker._Walls, _documentManager.ExistingChecker._Pillars, _documentManager.ReinforceChecker._Pillars);
            form.SetNewBoards();
            form.SetListBox();

            if (form.IllegalBoardsCount() == 0)
            {
                return 1;
            }

            if (form.ShowDialog() == DialogResult.OK)
            {
                // Existing walls are divided first. Then the reinforce checker reruns and the form
                // is reloaded with its new walls and pillars, so the reinforce step works on data
                // that already includes the divided existing walls. Reinforce walls are divided
                // last.
                form.DivideWalls(DocumentData.DataClasses.Existing);
                _documentManager.ReinforceChecker.Check();
                form.SetIllegalBoards(_documentManager.ReinforceChecker._Walls, _documentManager.ReinforceChecker._Pillars, DocumentData.DataClasses.Reinforce);
                form.SetNewBoards(DocumentData.DataClasses.Reinforce);
                form.DivideWalls(DocumentData.DataClasses.Reinforce);

                // External wall layers are reset on every story once both divisions are done.
                for (int i = 0; i < Document.Instance.StoryCount; i++)
                {
                    _documentManager.ResetExternalWallLayer(i);
                }

                boardListExisting = form.GetIllegalBoardListExisting();
                boardListReinforce = form.GetIllegalBoardListReinforce();
                return 0;
            }
            else
            {
                return -1;
            }
        }

        private void 表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// N値が負の柱に対して基準法適合Onとする処理
        /// </summary>
        /// <returns></returns>
        public bool CheckLegalByNValue()
        {
            // After OK, the manager applies the change for Existing and then for Reinforce, and
            // true is returned. Cancelling changes nothing and returns false.
            string title = "N値が負の柱の基準法適合チェック";
            string description = "N値が負の柱に対して、「基準法（告示1460号）に適合」チェックをONにします。\r\n\r\n"
                               + "この変更は、達人診断R1に対してのみ有効です。\r\n\r\n"
                               + "この処理は取り消しできません。";

            AlertForm form = new AlertForm(title, description, true, false);

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                foreach (var cls in new[] { DocumentData.DataClasses.Existing, DocumentData.DataClasses.Reinforce })
                {
                    _documentManager.CheckLegalByNValue(cls);
                }

                return true;
            }

            return false;
        }

    }
}
