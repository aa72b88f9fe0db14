namespace RaltaTra.pre
{
    partial class HouseOverviewForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新規作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.開くOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.上書き保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.達人診断R1ファイルに保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.作業フォルダーの変更ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.デフォルトに戻すToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ライセンス情報の削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.閉じるCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cADToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.診断書作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.劣化度ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.現況診断用ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.補強診断用ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.精密診断Ai法重量と高さの設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.a工法データの取得ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.動画モデル作成テストToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.プログラム利用規約ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbx_ArchName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbx_ClientName = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbx_SurveyDate = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbx_Address = new System.Windows.Forms.TextBox();
            this.lb_YearBuilded = new System.Windows.Forms.Label();
            this.cb_BuildingAge = new System.Windows.Forms.ComboBox();
            this.combx_EraName = new System.Windows.Forms.ComboBox();
            this.combx_YearBuilded = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.combx_BuildingUse = new System.Windows.Forms.ComboBox();
            this.tb_BuildingUse = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cb_Story = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cb_MixedRCorS = new System.Windows.Forms.ComboBox();
            this.grbx_Hinkaku = new System.Windows.Forms.GroupBox();
            this.lb_ArchiSpec = new System.Windows.Forms.Label();
            this.cb_ArchType = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.tb_RoofSpec = new System.Windows.Forms.TextBox();
            this.bt_MCExample = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.tb_OWallSpec = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tb_IWallSpec = new System.Windows.Forms.TextBox();
            this.lb_AreaCoefficientZ = new System.Windows.Forms.Label();
            this.combx_AreaCoefficientZ = new System.Windows.Forms.ComboBox();
            this.lb_SnowDepth = new System.Windows.Forms.Label();
            this.combx_SnowDepth = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_GroundState = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cb_GeoState = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cb_BaseState = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cb_JointSpec = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.combx_KoyauraProjectedArea_1F = new System.Windows.Forms.ComboBox();
            this.cb_KoyauraInnerHeight_1F = new System.Windows.Forms.ComboBox();
            this.cb_SEdge_1F = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.combx_KoyauraProjectedArea_2F = new System.Windows.Forms.ComboBox();
            this.cb_KoyauraInnerHeight_2F = new System.Windows.Forms.ComboBox();
            this.cb_SEdge_2F = new System.Windows.Forms.ComboBox();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.gr_FloorSpec = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cb_FloorSpec = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cb_StairWellOver4m = new System.Windows.Forms.ComboBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.combx_FloorPlane = new System.Windows.Forms.ComboBox();
            this.tbx_FloorMagnification = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.combx_RoofPlane = new System.Windows.Forms.ComboBox();
            this.tbx_RoofMagnification = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.combx_BracePlane = new System.Windows.Forms.ComboBox();
            this.tbx_BraceMagnification = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.bn_PrecisionComment = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tb_GroundStateMemo = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tb_GeoStateMemo = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tb_BaseStateMemo = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tb_OtherMemo = new System.Windows.Forms.TextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grbx_Hinkaku.SuspendLayout();
            this.gr_FloorSpec.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルToolStripMenuItem,
            this.cADToolStripMenuItem,
            this.診断書作成ToolStripMenuItem,
            this.劣化度ToolStripMenuItem,
            this.精密診断Ai法重量と高さの設定ToolStripMenuItem,
            this.a工法データの取得ToolStripMenuItem,
            this.動画モデル作成テストToolStripMenuItem,
            this.ヘルプToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(898, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // ファイルToolStripMenuItem
            // 
            this.ファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新規作成ToolStripMenuItem,
            this.開くOToolStripMenuItem,
            this.上書き保存ToolStripMenuItem,
            this.保存ToolStripMenuItem,
            this.達人診断R1ファイルに保存ToolStripMenuItem,
            this.作業フォルダーの変更ToolStripMenuItem,
            this.デフォルトに戻すToolStripMenuItem,
            this.ライセンス情報の削除ToolStripMenuItem,
            this.閉じるCToolStripMenuItem});
            this.ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            this.ファイルToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // 新規作成ToolStripMenuItem
            // 
            this.新規作成ToolStripMenuItem.Name = "新規作成ToolStripMenuItem";
            this.新規作成ToolStripMenuItem.Text = "新規作成(&N)";
            this.新規作成ToolStripMenuItem.Click += new System.EventHandler(this.新規作成ToolStripMenuItem_Click);
            // 
            // 開くOToolStripMenuItem
            // 
            this.開くOToolStripMenuItem.Name = "開くOToolStripMenuItem";
            this.開くOToolStripMenuItem.Text = "開く(&O)";
            this.開くOToolStripMenuItem.Click += new System.EventHandler(this.開くOToolStripMenuItem_Click);
            // 
            // 上書き保存ToolStripMenuItem
            // 
            this.上書き保存ToolStripMenuItem.Name = "上書き保存ToolStripMenuItem";
            this.上書き保存ToolStripMenuItem.Text = "上書き保存(&S)";
            this.上書き保存ToolStripMenuItem.Click += new System.EventHandler(this.上書き保存ToolStripMenuItem_Click);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Text = "名前を付けて保存(&A)";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 達人診断R1ファイルに保存ToolStripMenuItem
            // 
            this.達人診断R1ファイルに保存ToolStripMenuItem.Name = "達人診断R1ファイルに保存ToolStripMenuItem";
            this.達人診断R1ファイルに保存ToolStripMenuItem.Text = "達人診断R1ファイルに保存";
            this.達人診断R1ファイルに保存ToolStripMenuItem.Click += new System.EventHandler(this.達人診断R1ファイルに保存ToolStripMenuItem_Click);
            // 
            // 作業フォルダーの変更ToolStripMenuItem
            // 
            this.作業フォルダーの変更ToolStripMenuItem.Name = "作業フォルダーの変更ToolStripMenuItem";
            this.作業フォルダーの変更ToolStripMenuItem.Text = "作業フォルダーの変更";
            this.作業フォルダーの変更ToolStripMenuItem.Click += new System.EventHandler(this.作業フォルダーの変更ToolStripMenuItem_Click);
            // 
            // デフォルトに戻すToolStripMenuItem
            // 
            this.デフォルトに戻すToolStripMenuItem.Name = "デフォルトに戻すToolStripMenuItem";
            this.デフォルトに戻すToolStripMenuItem.Text = "デフォルトに戻す";
            this.デフォルトに戻すToolStripMenuItem.Click += new System.EventHandler(this.デフォルトに戻すToolStripMenuItem_Click);
            // 
            // ライセンス情報の削除ToolStripMenuItem
            // 
            this.ライセンス情報の削除ToolStripMenuItem.Name = "ライセンス情報の削除ToolStripMenuItem";
            this.ライセンス情報の削除ToolStripMenuItem.Text = "ライセンス情報の削除";
            this.ライセンス情報の削除ToolStripMenuItem.Click += new System.EventHandler(this.ライセンス情報の削除ToolStripMenuItem_Click);
            // 
            // 閉じるCToolStripMenuItem
            // 
            this.閉じるCToolStripMenuItem.Name = "閉じるCToolStripMenuItem";
            this.閉じるCToolStripMenuItem.Text = "閉じる(&C)";
            this.閉じるCToolStripMenuItem.Click += new System.EventHandler(this.閉じるCToolStripMenuItem_Click);
            // 
            // cADToolStripMenuItem
            // 
            this.cADToolStripMenuItem.Name = "cADToolStripMenuItem";
            this.cADToolStripMenuItem.Text = "CAD";
            this.cADToolStripMenuItem.Click += new System.EventHandler(this.cADToolStripMenuItem_Click);
            // 
            // 診断書作成ToolStripMenuItem
            // 
            this.診断書作成ToolStripMenuItem.Name = "診断書作成ToolStripMenuItem";
            this.診断書作成ToolStripMenuItem.Text = "診断書作成";
            this.診断書作成ToolStripMenuItem.Click += new System.EventHandler(this.診断書作成ToolStripMenuItem_Click);
            // 
            // 劣化度ToolStripMenuItem
            // 
            this.劣化度ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.現況診断用ToolStripMenuItem,
            this.補強診断用ToolStripMenuItem});
            this.劣化度ToolStripMenuItem.Name = "劣化度ToolStripMenuItem";
            this.劣化度ToolStripMenuItem.Text = "劣化度";
            // 
            // 現況診断用ToolStripMenuItem
            // 
            this.現況診断用ToolStripMenuItem.Name = "現況診断用ToolStripMenuItem";
            this.現況診断用ToolStripMenuItem.Text = "現況診断用";
            this.現況診断用ToolStripMenuItem.Click += new System.EventHandler(this.現況診断用ToolStripMenuItem_Click);
            // 
            // 補強診断用ToolStripMenuItem
            // 
            this.補強診断用ToolStripMenuItem.Name = "補強診断用ToolStripMenuItem";
            this.補強診断用ToolStripMenuItem.Text = "補強診断用";
            this.補強診断用ToolStripMenuItem.Click += new System.EventHandler(this.補強診断用ToolStripMenuItem_Click);
            // 
            // 精密診断Ai法重量と高さの設定ToolStripMenuItem
            // 
            this.精密診断Ai法重量と高さの設定ToolStripMenuItem.Name = "精密診断Ai法重量と高さの設定ToolStripMenuItem";
            this.精密診断Ai法重量と高さの設定ToolStripMenuItem.Text = "精密診断(Ai法)重量と高さの設定";
            this.精密診断Ai法重量と高さの設定ToolStripMenuItem.Click += new System.EventHandler(this.精密診断Ai法重量と高さの設定ToolStripMenuItem_Click);
            // 
            // a工法データの取得ToolStripMenuItem
            // 
            this.a工法データの取得ToolStripMenuItem.Name = "a工法データの取得ToolStripMenuItem";
            this.a工法データの取得ToolStripMenuItem.Text = "A工法データの取得";
            this.a工法データの取得ToolStripMenuItem.Click += new System.EventHandler(this.a工法データの設定ToolStripMenuItem_Click);
            // 
            // 動画モデル作成テストToolStripMenuItem
            // 
            this.動画モデル作成テストToolStripMenuItem.Name = "動画モデル作成テストToolStripMenuItem";
            this.動画モデル作成テストToolStripMenuItem.Text = "動画モデル作成テスト";
            this.動画モデル作成テストToolStripMenuItem.Click += new System.EventHandler(this.動画モデル作成テストToolStripMenuItem_Click);
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ヘルプToolStripMenuItem1,
            this.プログラム利用規約ToolStripMenuItem,
            this.バージョン情報ToolStripMenuItem});
            this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.Text = "ヘルプ(&H)";
            // 
            // ヘルプToolStripMenuItem1
            // 
            this.ヘルプToolStripMenuItem1.Name = "ヘルプToolStripMenuItem1";
            this.ヘルプToolStripMenuItem1.Text = "ヘルプ";
            this.ヘルプToolStripMenuItem1.Click += new System.EventHandler(this.ヘルプToolStripMenuItem1_Click);
            // 
            // プログラム利用規約ToolStripMenuItem
            // 
            this.プログラム利用規約ToolStripMenuItem.Name = "プログラム利用規約ToolStripMenuItem";
            this.プログラム利用規約ToolStripMenuItem.Text = "プログラム利用規約";
            this.プログラム利用規約ToolStripMenuItem.Click += new System.EventHandler(this.プログラム利用規約ToolStripMenuItem_Click);
            // 
            // バージョン情報ToolStripMenuItem
            // 
            this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            this.バージョン情報ToolStripMenuItem.Text = "バージョン情報";
            this.バージョン情報ToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報ToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 668);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(898, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.tbx_ArchName);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.tbx_ClientName);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.tbx_SurveyDate);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbx_Address);
            this.groupBox2.Controls.Add(this.lb_YearBuilded);
            this.groupBox2.Controls.Add(this.cb_BuildingAge);
            this.groupBox2.Controls.Add(this.combx_EraName);
            this.groupBox2.Controls.Add(this.combx_YearBuilded);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.combx_BuildingUse);
            this.groupBox2.Controls.Add(this.tb_BuildingUse);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.cb_Story);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.cb_MixedRCorS);
            this.groupBox2.Location = new System.Drawing.Point(12, 32);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 262);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.Text = "建物概要";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "建物名称";
            // 
            // tbx_ArchName
            // 
            this.tbx_ArchName.Location = new System.Drawing.Point(110, 22);
            this.tbx_ArchName.Name = "tbx_ArchName";
            this.tbx_ArchName.Size = new System.Drawing.Size(305, 19);
            this.tbx_ArchName.TabIndex = 1;
            this.tbx_ArchName.TextChanged += new System.EventHandler(this.tbx_ArchName_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "診断依頼者";
            // 
            // tbx_ClientName
            // 
            this.tbx_ClientName.Location = new System.Drawing.Point(110, 52);
            this.tbx_ClientName.Name = "tbx_ClientName";
            this.tbx_ClientName.Size = new System.Drawing.Size(305, 19);
            this.tbx_ClientName.TabIndex = 3;
            this.tbx_ClientName.TextChanged += new System.EventHandler(this.tbx_ClientName_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 85);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 12);
            this.label13.TabIndex = 4;
            this.label13.Text = "調査日";
            // 
            // tbx_SurveyDate
            // 
            this.tbx_SurveyDate.Location = new System.Drawing.Point(110, 82);
            this.tbx_SurveyDate.Name = "tbx_SurveyDate";
            this.tbx_SurveyDate.Size = new System.Drawing.Size(305, 19);
            this.tbx_SurveyDate.TabIndex = 5;
            this.tbx_SurveyDate.TextChanged += new System.EventHandler(this.tbx_SurveyDate_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "所在地";
            // 
            // tbx_Address
            // 
            this.tbx_Address.Location = new System.Drawing.Point(110, 112);
            this.tbx_Address.Name = "tbx_Address";
            this.tbx_Address.Size = new System.Drawing.Size(305, 19);
            this.tbx_Address.TabIndex = 7;
            this.tbx_Address.TextChanged += new System.EventHandler(this.tbx_Address_TextChanged);
            // 
            // lb_YearBuilded
            // 
            this.lb_YearBuilded.AutoSize = true;
            this.lb_YearBuilded.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_YearBuilded.ForeColor = System.Drawing.Color.Blue;
            this.lb_YearBuilded.Location = new System.Drawing.Point(12, 146);
            this.lb_YearBuilded.Name = "lb_YearBuilded";
            this.lb_YearBuilded.Size = new System.Drawing.Size(54, 12);
            this.lb_YearBuilded.TabIndex = 8;
            this.lb_YearBuilded.Text = "竣工年(?)";
            this.toolTip1.SetToolTip(this.lb_YearBuilded, "クリックで解説を表示");
            this.lb_YearBuilded.Click += new System.EventHandler(this.lb_YearBuilded_Click);
            // 
            // cb_BuildingAge
            // 
            this.cb_BuildingAge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_BuildingAge.FormattingEnabled = true;
            this.cb_BuildingAge.Items.AddRange(new object[] {
            "築10年未満",
            "築10年以上"});
            this.cb_BuildingAge.Location = new System.Drawing.Point(110, 142);
            this.cb_BuildingAge.Name = "cb_BuildingAge";
            this.cb_BuildingAge.Size = new System.Drawing.Size(100, 20);
            this.cb_BuildingAge.TabIndex = 9;
            this.cb_BuildingAge.SelectedIndexChanged += new System.EventHandler(this.cb_BuildingAge_SelectedIndexChanged);
            // 
            // combx_EraName
            // 
            this.combx_EraName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_EraName.FormattingEnabled = true;
            this.combx_EraName.Items.AddRange(new object[] {
            "西暦",
            "平成",
            "昭和",
            "大正",
            "明治",
            "不明"});
            this.combx_EraName.Location = new System.Drawing.Point(215, 142);
            this.combx_EraName.Name = "combx_EraName";
            this.combx_EraName.Size = new System.Drawing.Size(70, 20);
            this.combx_EraName.TabIndex = 10;
            this.combx_EraName.SelectedIndexChanged += new System.EventHandler(this.combx_EraName_SelectedIndexChanged);
            // 
            // combx_YearBuilded
            // 
            this.combx_YearBuilded.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_YearBuilded.FormattingEnabled = true;
            this.combx_YearBuilded.Location = new System.Drawing.Point(290, 142);
            this.combx_YearBuilded.Name = "combx_YearBuilded";
            this.combx_YearBuilded.Size = new System.Drawing.Size(70, 20);
            this.combx_YearBuilded.TabIndex = 11;
            this.combx_YearBuilded.SelectedIndexChanged += new System.EventHandler(this.combx_YearBuilded_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(365, 146);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(12, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "年";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 176);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 12);
            this.label9.TabIndex = 13;
            this.label9.Text = "建物用途";
            // 
            // combx_BuildingUse
            // 
            this.combx_BuildingUse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_BuildingUse.FormattingEnabled = true;
            this.combx_BuildingUse.Items.AddRange(new object[] {
            "住宅",
            "店舗併用住宅",
            "その他"});
            this.combx_BuildingUse.Location = new System.Drawing.Point(110, 172);
            this.combx_BuildingUse.Name = "combx_BuildingUse";
            this.combx_BuildingUse.Size = new System.Drawing.Size(120, 20);
            this.combx_BuildingUse.TabIndex = 14;
            this.combx_BuildingUse.SelectedIndexChanged += new System.EventHandler(this.combx_BuildingUse_SelectedIndexChanged);
            // 
            // tb_BuildingUse
            // 
            this.tb_BuildingUse.Location = new System.Drawing.Point(235, 172);
            this.tb_BuildingUse.Name = "tb_BuildingUse";
            this.tb_BuildingUse.Size = new System.Drawing.Size(180, 19);
            this.tb_BuildingUse.TabIndex = 15;
            this.tb_BuildingUse.TextChanged += new System.EventHandler(this.tb_BuildingUse_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 206);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(24, 12);
            this.label12.TabIndex = 16;
            this.label12.Text = "階数";
            // 
            // cb_Story
            // 
            this.cb_Story.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Story.FormattingEnabled = true;
            this.cb_Story.Items.AddRange(new object[] {
            "平屋建て",
            "２階建て"});
            this.cb_Story.Location = new System.Drawing.Point(110, 202);
            this.cb_Story.Name = "cb_Story";
            this.cb_Story.Size = new System.Drawing.Size(120, 20);
            this.cb_Story.TabIndex = 17;
            this.cb_Story.SelectedIndexChanged += new System.EventHandler(this.cb_Story_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 236);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(54, 12);
            this.label14.TabIndex = 18;
            this.label14.Text = "1階の構造";
            // 
            // cb_MixedRCorS
            // 
            this.cb_MixedRCorS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_MixedRCorS.FormattingEnabled = true;
            this.cb_MixedRCorS.Items.AddRange(new object[] {
            "木造",
            "混構造(1階がRC造またはS造)"});
            this.cb_MixedRCorS.Location = new System.Drawing.Point(110, 232);
            this.cb_MixedRCorS.Name = "cb_MixedRCorS";
            this.cb_MixedRCorS.Size = new System.Drawing.Size(305, 20);
            this.cb_MixedRCorS.TabIndex = 19;
            this.cb_MixedRCorS.SelectedIndexChanged += new System.EventHandler(this.cb_MixedRCorS_SelectedIndexChanged);
            // 
            // grbx_Hinkaku
            // 
            this.grbx_Hinkaku.Controls.Add(this.lb_ArchiSpec);
            this.grbx_Hinkaku.Controls.Add(this.cb_ArchType);
            this.grbx_Hinkaku.Controls.Add(this.label22);
            this.grbx_Hinkaku.Controls.Add(this.tb_RoofSpec);
            this.grbx_Hinkaku.Controls.Add(this.bt_MCExample);
            this.grbx_Hinkaku.Controls.Add(this.label23);
            this.grbx_Hinkaku.Controls.Add(this.tb_OWallSpec);
            this.grbx_Hinkaku.Controls.Add(this.label24);
            this.grbx_Hinkaku.Controls.Add(this.tb_IWallSpec);
            this.grbx_Hinkaku.Controls.Add(this.lb_AreaCoefficientZ);
            this.grbx_Hinkaku.Controls.Add(this.combx_AreaCoefficientZ);
            this.grbx_Hinkaku.Controls.Add(this.lb_SnowDepth);
            this.grbx_Hinkaku.Controls.Add(this.combx_SnowDepth);
            this.grbx_Hinkaku.Controls.Add(this.label15);
            this.grbx_Hinkaku.Controls.Add(this.label1);
            this.grbx_Hinkaku.Controls.Add(this.cb_GroundState);
            this.grbx_Hinkaku.Controls.Add(this.label6);
            this.grbx_Hinkaku.Controls.Add(this.cb_GeoState);
            this.grbx_Hinkaku.Controls.Add(this.label10);
            this.grbx_Hinkaku.Controls.Add(this.cb_BaseState);
            this.grbx_Hinkaku.Controls.Add(this.label21);
            this.grbx_Hinkaku.Controls.Add(this.cb_JointSpec);
            this.grbx_Hinkaku.Location = new System.Drawing.Point(12, 300);
            this.grbx_Hinkaku.Name = "grbx_Hinkaku";
            this.grbx_Hinkaku.Size = new System.Drawing.Size(430, 330);
            this.grbx_Hinkaku.TabIndex = 3;
            this.grbx_Hinkaku.Text = "建物仕様・地盤";
            // 
            // lb_ArchiSpec
            // 
            this.lb_ArchiSpec.AutoSize = true;
            this.lb_ArchiSpec.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_ArchiSpec.ForeColor = System.Drawing.Color.Blue;
            this.lb_ArchiSpec.Location = new System.Drawing.Point(12, 26);
            this.lb_ArchiSpec.Name = "lb_ArchiSpec";
            this.lb_ArchiSpec.Size = new System.Drawing.Size(102, 12);
            this.lb_ArchiSpec.TabIndex = 0;
            this.lb_ArchiSpec.Text = "建物重さの分類(?)";
            this.toolTip1.SetToolTip(this.lb_ArchiSpec, "クリックで解説を表示");
            this.lb_ArchiSpec.Click += new System.EventHandler(this.lb_ArchiSpec_Click);
            // 
            // cb_ArchType
            // 
            this.cb_ArchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ArchType.FormattingEnabled = true;
            this.cb_ArchType.Items.AddRange(new object[] {
            "軽い建物",
            "重い建物",
            "非常に重い建物"});
            this.cb_ArchType.Location = new System.Drawing.Point(110, 22);
            this.cb_ArchType.Name = "cb_ArchType";
            this.cb_ArchType.Size = new System.Drawing.Size(150, 20);
            this.cb_ArchType.TabIndex = 1;
            this.cb_ArchType.SelectedIndexChanged += new System.EventHandler(this.cb_ArchType_SelectedIndexChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(12, 55);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(48, 12);
            this.label22.TabIndex = 2;
            this.label22.Text = "屋根仕様";
            // 
            // tb_RoofSpec
            // 
            this.tb_RoofSpec.Location = new System.Drawing.Point(110, 52);
            this.tb_RoofSpec.Name = "tb_RoofSpec";
            this.tb_RoofSpec.Size = new System.Drawing.Size(220, 19);
            this.tb_RoofSpec.TabIndex = 3;
            this.tb_RoofSpec.TextChanged += new System.EventHandler(this.tb_RoofSpec_TextChanged);
            // 
            // bt_MCExample
            // 
            this.bt_MCExample.Location = new System.Drawing.Point(335, 50);
            this.bt_MCExample.Name = "bt_MCExample";
            this.bt_MCExample.Size = new System.Drawing.Size(80, 23);
            this.bt_MCExample.TabIndex = 4;
            this.bt_MCExample.Text = "仕様例";
            this.bt_MCExample.UseVisualStyleBackColor = true;
            this.bt_MCExample.Click += new System.EventHandler(this.bt_MCExample_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(12, 85);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(48, 12);
            this.label23.TabIndex = 5;
            this.label23.Text = "外壁仕様";
            // 
            // tb_OWallSpec
            // 
            this.tb_OWallSpec.Location = new System.Drawing.Point(110, 82);
            this.tb_OWallSpec.Name = "tb_OWallSpec";
            this.tb_OWallSpec.Size = new System.Drawing.Size(220, 19);
            this.tb_OWallSpec.TabIndex = 6;
            this.tb_OWallSpec.TextChanged += new System.EventHandler(this.tb_OWallSpec_TextChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(12, 115);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(48, 12);
            this.label24.TabIndex = 7;
            this.label24.Text = "内壁仕様";
            // 
            // tb_IWallSpec
            // 
            this.tb_IWallSpec.Location = new System.Drawing.Point(110, 112);
            this.tb_IWallSpec.Name = "tb_IWallSpec";
            this.tb_IWallSpec.Size = new System.Drawing.Size(220, 19);
            this.tb_IWallSpec.TabIndex = 8;
            this.tb_IWallSpec.TextChanged += new System.EventHandler(this.tb_IWallSpec_TextChanged);
            // 
            // lb_AreaCoefficientZ
            // 
            this.lb_AreaCoefficientZ.AutoSize = true;
            this.lb_AreaCoefficientZ.Location = new System.Drawing.Point(12, 146);
            this.lb_AreaCoefficientZ.Name = "lb_AreaCoefficientZ";
            this.lb_AreaCoefficientZ.Size = new System.Drawing.Size(60, 12);
            this.lb_AreaCoefficientZ.TabIndex = 9;
            this.lb_AreaCoefficientZ.Text = "地域係数 Z";
            // 
            // combx_AreaCoefficientZ
            // 
            this.combx_AreaCoefficientZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_AreaCoefficientZ.FormattingEnabled = true;
            this.combx_AreaCoefficientZ.Items.AddRange(new object[] {
            "0.7",
            "0.8",
            "0.9",
            "1.0",
            "1.1",
            "1.2"});
            this.combx_AreaCoefficientZ.Location = new System.Drawing.Point(110, 142);
            this.combx_AreaCoefficientZ.Name = "combx_AreaCoefficientZ";
            this.combx_AreaCoefficientZ.Size = new System.Drawing.Size(80, 20);
            this.combx_AreaCoefficientZ.TabIndex = 10;
            this.combx_AreaCoefficientZ.SelectedValueChanged += new System.EventHandler(this.combx_AreaCoefficientZ_SelectedValueChanged);
            // 
            // lb_SnowDepth
            // 
            this.lb_SnowDepth.AutoSize = true;
            this.lb_SnowDepth.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_SnowDepth.ForeColor = System.Drawing.Color.Blue;
            this.lb_SnowDepth.Location = new System.Drawing.Point(12, 176);
            this.lb_SnowDepth.Name = "lb_SnowDepth";
            this.lb_SnowDepth.Size = new System.Drawing.Size(66, 12);
            this.lb_SnowDepth.TabIndex = 11;
            this.lb_SnowDepth.Text = "積雪深さ(?)";
            this.toolTip1.SetToolTip(this.lb_SnowDepth, "クリックで解説を表示");
            this.lb_SnowDepth.Click += new System.EventHandler(this.lb_SnowDepth_Click);
            // 
            // combx_SnowDepth
            // 
            this.combx_SnowDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_SnowDepth.FormattingEnabled = true;
            this.combx_SnowDepth.Items.AddRange(new object[] {
            "なし",
            "1.0",
            "1.1",
            "1.2",
            "1.3",
            "1.4",
            "1.5",
            "1.6",
            "1.7",
            "1.8",
            "1.9",
            "2.0"});
            this.combx_SnowDepth.Location = new System.Drawing.Point(110, 172);
            this.combx_SnowDepth.Name = "combx_SnowDepth";
            this.combx_SnowDepth.Size = new System.Drawing.Size(80, 20);
            this.combx_SnowDepth.TabIndex = 12;
            this.combx_SnowDepth.SelectedIndexChanged += new System.EventHandler(this.combx_SnowDepth_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(195, 176);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(12, 12);
            this.label15.TabIndex = 13;
            this.label15.Text = "m";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 206);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "地盤の状態・種別";
            this.label1.Click += new System.EventHandler(this.lb_WeakGround_Click);
            // 
            // cb_GroundState
            // 
            this.cb_GroundState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_GroundState.FormattingEnabled = true;
            this.cb_GroundState.Items.AddRange(new object[] {
            "よい・普通の地盤_第1種(1.0)",
            "よい・普通の地盤_第2種(1.0)",
            "悪い地盤_第2種(1.0)",
            "悪い地盤_第2種(1.5)",
            "非常に悪い地盤(表層の地盤改良を行っている)_第2種(1.5)",
            "非常に悪い地盤(表層の地盤改良を行っている)_第3種(1.5)",
            "非常に悪い地盤(杭基礎である)_第2種(1.5)",
            "非常に悪い地盤(杭基礎である)_第3種(1.5)",
            "非常に悪い地盤(特別な対策を行っていない)_第2種(1.5)"});
            this.cb_GroundState.Location = new System.Drawing.Point(110, 202);
            this.cb_GroundState.Name = "cb_GroundState";
            this.cb_GroundState.Size = new System.Drawing.Size(305, 20);
            this.cb_GroundState.TabIndex = 15;
            this.cb_GroundState.SelectedIndexChanged += new System.EventHandler(this.cb_GroundState_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 236);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 12);
            this.label6.TabIndex = 16;
            this.label6.Text = "地形の状態";
            // 
            // cb_GeoState
            // 
            this.cb_GeoState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_GeoState.FormattingEnabled = true;
            this.cb_GeoState.Items.AddRange(new object[] {
            "平坦・普通",
            "がけ地・急斜面(コンクリート擁壁)",
            "がけ地・急斜面(石積み)",
            "がけ地・急斜面(特別な対策を行っていない)"});
            this.cb_GeoState.Location = new System.Drawing.Point(110, 232);
            this.cb_GeoState.Name = "cb_GeoState";
            this.cb_GeoState.Size = new System.Drawing.Size(305, 20);
            this.cb_GeoState.TabIndex = 17;
            this.cb_GeoState.SelectedIndexChanged += new System.EventHandler(this.cb_GeoState_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 266);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 12);
            this.label10.TabIndex = 18;
            this.label10.Text = "基礎の状態";
            // 
            // cb_BaseState
            // 
            this.cb_BaseState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_BaseState.FormattingEnabled = true;
            this.cb_BaseState.Items.AddRange(new object[] {
            "Ⅰ 健全な鉄筋コンクリート基礎",
            "Ⅱ ひび割れが生じている鉄筋コンクリート基礎",
            "Ⅱ 健全な無筋コンクリート基礎",
            "Ⅱ 軽微なひび割れが生じている無筋コンクリート基礎",
            "Ⅲ ひび割れが生じている無筋コンクリート基礎",
            "Ⅱ RC底盤設置し足固め等緊結した玉石基礎",
            "Ⅲ 足固めありの玉石基礎",
            "Ⅲ 足固めなしの玉石基礎",
            "Ⅲ その他(ブロック基礎等)"});
            this.cb_BaseState.Location = new System.Drawing.Point(110, 262);
            this.cb_BaseState.Name = "cb_BaseState";
            this.cb_BaseState.Size = new System.Drawing.Size(305, 20);
            this.cb_BaseState.TabIndex = 19;
            this.cb_BaseState.SelectedIndexChanged += new System.EventHandler(this.cb_BaseState_SelectedIndexChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(12, 296);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 12);
            this.label21.TabIndex = 20;
            this.label21.Text = "柱接合部仕様";
            // 
            // cb_JointSpec
            // 
            this.cb_JointSpec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_JointSpec.FormattingEnabled = true;
            this.cb_JointSpec.Items.AddRange(new object[] {
            "I 平成12年建設省告示第1460号に適合する仕様",
            "II 羽子板ボルト、山形プレートVP、かど金物CP-L、込み栓",
            "III/IV ほぞ差し、釘打ち、かすがい等(III:構面の両端が通し柱の場合)"});
            this.cb_JointSpec.Location = new System.Drawing.Point(110, 292);
            this.cb_JointSpec.Name = "cb_JointSpec";
            this.cb_JointSpec.Size = new System.Drawing.Size(305, 20);
            this.cb_JointSpec.TabIndex = 21;
            this.cb_JointSpec.SelectedIndexChanged += new System.EventHandler(this.cb_JointSpec_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(455, 40);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(132, 12);
            this.label7.TabIndex = 4;
            this.label7.Text = "小屋裏物置等・短辺長さ";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(510, 62);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(84, 12);
            this.label32.TabIndex = 5;
            this.label32.Text = "投影面積の割合";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(630, 62);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(114, 12);
            this.label33.TabIndex = 6;
            this.label33.Text = "内法高さの平均値(m)";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label34.ForeColor = System.Drawing.Color.Blue;
            this.label34.Location = new System.Drawing.Point(760, 62);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(66, 12);
            this.label34.TabIndex = 7;
            this.label34.Text = "短辺長さ(?)";
            this.toolTip1.SetToolTip(this.label34, "クリックで解説を表示");
            this.label34.Click += new System.EventHandler(this.lb_ShapeCoefficient_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(460, 83);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(18, 12);
            this.label16.TabIndex = 8;
            this.label16.Text = "1階";
            // 
            // combx_KoyauraProjectedArea_1F
            // 
            this.combx_KoyauraProjectedArea_1F.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_KoyauraProjectedArea_1F.FormattingEnabled = true;
            this.combx_KoyauraProjectedArea_1F.Items.AddRange(new object[] {
            "0.000",
            "0.125",
            "0.250",
            "0.375",
            "0.500"});
            this.combx_KoyauraProjectedArea_1F.Location = new System.Drawing.Point(510, 80);
            this.combx_KoyauraProjectedArea_1F.Name = "combx_KoyauraProjectedArea_1F";
            this.combx_KoyauraProjectedArea_1F.Size = new System.Drawing.Size(110, 20);
            this.combx_KoyauraProjectedArea_1F.TabIndex = 9;
            this.combx_KoyauraProjectedArea_1F.SelectedIndexChanged += new System.EventHandler(this.combx_KoyauraProjectedArea_1F_SelectedIndexChanged);
            // 
            // cb_KoyauraInnerHeight_1F
            // 
            this.cb_KoyauraInnerHeight_1F.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_KoyauraInnerHeight_1F.FormattingEnabled = true;
            this.cb_KoyauraInnerHeight_1F.Location = new System.Drawing.Point(630, 80);
            this.cb_KoyauraInnerHeight_1F.Name = "cb_KoyauraInnerHeight_1F";
            this.cb_KoyauraInnerHeight_1F.Size = new System.Drawing.Size(120, 20);
            this.cb_KoyauraInnerHeight_1F.TabIndex = 10;
            this.cb_KoyauraInnerHeight_1F.SelectedIndexChanged += new System.EventHandler(this.cb_KoyauraInnerHeight_1F_SelectedIndexChanged);
            // 
            // cb_SEdge_1F
            // 
            this.cb_SEdge_1F.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_SEdge_1F.FormattingEnabled = true;
            this.cb_SEdge_1F.Items.AddRange(new object[] {
            "4m未満",
            "4m以上6m未満",
            "6m以上"});
            this.cb_SEdge_1F.Location = new System.Drawing.Point(760, 80);
            this.cb_SEdge_1F.Name = "cb_SEdge_1F";
            this.cb_SEdge_1F.Size = new System.Drawing.Size(125, 20);
            this.cb_SEdge_1F.TabIndex = 11;
            this.cb_SEdge_1F.SelectedIndexChanged += new System.EventHandler(this.cb_SEdge_1F_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(460, 111);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(18, 12);
            this.label17.TabIndex = 12;
            this.label17.Text = "2階";
            // 
            // combx_KoyauraProjectedArea_2F
            // 
            this.combx_KoyauraProjectedArea_2F.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_KoyauraProjectedArea_2F.FormattingEnabled = true;
            this.combx_KoyauraProjectedArea_2F.Items.AddRange(new object[] {
            "0.000",
            "0.125",
            "0.250",
            "0.375",
            "0.500"});
            this.combx_KoyauraProjectedArea_2F.Location = new System.Drawing.Point(510, 108);
            this.combx_KoyauraProjectedArea_2F.Name = "combx_KoyauraProjectedArea_2F";
            this.combx_KoyauraProjectedArea_2F.Size = new System.Drawing.Size(110, 20);
            this.combx_KoyauraProjectedArea_2F.TabIndex = 13;
            this.combx_KoyauraProjectedArea_2F.SelectedIndexChanged += new System.EventHandler(this.combx_KoyauraProjectedArea_2F_SelectedIndexChanged);
            // 
            // cb_KoyauraInnerHeight_2F
            // 
            this.cb_KoyauraInnerHeight_2F.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_KoyauraInnerHeight_2F.FormattingEnabled = true;
            this.cb_KoyauraInnerHeight_2F.Location = new System.Drawing.Point(630, 108);
            this.cb_KoyauraInnerHeight_2F.Name = "cb_KoyauraInnerHeight_2F";
            this.cb_KoyauraInnerHeight_2F.Size = new System.Drawing.Size(120, 20);
            this.cb_KoyauraInnerHeight_2F.TabIndex = 14;
            this.cb_KoyauraInnerHeight_2F.SelectedIndexChanged += new System.EventHandler(this.cb_KoyauraInnerHeight_2F_SelectedIndexChanged);
            // 
            // cb_SEdge_2F
            // 
            this.cb_SEdge_2F.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_SEdge_2F.FormattingEnabled = true;
            this.cb_SEdge_2F.Items.AddRange(new object[] {
            "4m未満",
            "4m以上6m未満",
            "6m以上"});
            this.cb_SEdge_2F.Location = new System.Drawing.Point(760, 108);
            this.cb_SEdge_2F.Name = "cb_SEdge_2F";
            this.cb_SEdge_2F.Size = new System.Drawing.Size(125, 20);
            this.cb_SEdge_2F.TabIndex = 15;
            this.cb_SEdge_2F.SelectedIndexChanged += new System.EventHandler(this.cb_SEdge_2F_SelectedIndexChanged);
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label42.ForeColor = System.Drawing.Color.Blue;
            this.label42.Location = new System.Drawing.Point(460, 136);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(246, 12);
            this.label42.TabIndex = 16;
            this.label42.Text = "※最高天井高≦1.4mの小屋裏物置等が対象(?)";
            this.label42.Click += new System.EventHandler(this.lb_HelpKoyauraCheck_Click);
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label43.ForeColor = System.Drawing.Color.Blue;
            this.label43.Location = new System.Drawing.Point(460, 154);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(324, 12);
            this.label43.TabIndex = 17;
            this.label43.Text = "※投影面積の割合の合計が1/8以下は床面積に算入しない(?)";
            this.label43.Click += new System.EventHandler(this.lb_HelpProjectedArea_Click);
            // 
            // gr_FloorSpec
            // 
            this.gr_FloorSpec.Controls.Add(this.label18);
            this.gr_FloorSpec.Controls.Add(this.cb_FloorSpec);
            this.gr_FloorSpec.Controls.Add(this.label19);
            this.gr_FloorSpec.Controls.Add(this.cb_StairWellOver4m);
            this.gr_FloorSpec.Location = new System.Drawing.Point(455, 176);
            this.gr_FloorSpec.Name = "gr_FloorSpec";
            this.gr_FloorSpec.Size = new System.Drawing.Size(430, 82);
            this.gr_FloorSpec.TabIndex = 18;
            this.gr_FloorSpec.Text = "床仕様(一般診断法)";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 26);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(36, 12);
            this.label18.TabIndex = 0;
            this.label18.Text = "床仕様";
            // 
            // cb_FloorSpec
            // 
            this.cb_FloorSpec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_FloorSpec.FormattingEnabled = true;
            this.cb_FloorSpec.Items.AddRange(new object[] {
            "I 合板",
            "II 火打ち+荒板",
            "III 火打ちなし"});
            this.cb_FloorSpec.Location = new System.Drawing.Point(130, 22);
            this.cb_FloorSpec.Name = "cb_FloorSpec";
            this.cb_FloorSpec.Size = new System.Drawing.Size(285, 20);
            this.cb_FloorSpec.TabIndex = 1;
            this.cb_FloorSpec.SelectedIndexChanged += new System.EventHandler(this.cb_FloorSpec_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(12, 56);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(84, 12);
            this.label19.TabIndex = 2;
            this.label19.Text = "4m以上の吹抜け";
            // 
            // cb_StairWellOver4m
            // 
            this.cb_StairWellOver4m.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_StairWellOver4m.FormattingEnabled = true;
            this.cb_StairWellOver4m.Items.AddRange(new object[] {
            "あり",
            "なし"});
            this.cb_StairWellOver4m.Location = new System.Drawing.Point(130, 52);
            this.cb_StairWellOver4m.Name = "cb_StairWellOver4m";
            this.cb_StairWellOver4m.Size = new System.Drawing.Size(100, 20);
            this.cb_StairWellOver4m.TabIndex = 3;
            this.cb_StairWellOver4m.SelectedIndexChanged += new System.EventHandler(this.cb_StairWellOver4m_SelectedIndexChanged);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.label25);
            this.groupBox15.Controls.Add(this.label8);
            this.groupBox15.Controls.Add(this.combx_FloorPlane);
            this.groupBox15.Controls.Add(this.tbx_FloorMagnification);
            this.groupBox15.Controls.Add(this.label11);
            this.groupBox15.Controls.Add(this.combx_RoofPlane);
            this.groupBox15.Controls.Add(this.tbx_RoofMagnification);
            this.groupBox15.Controls.Add(this.label20);
            this.groupBox15.Controls.Add(this.combx_BracePlane);
            this.groupBox15.Controls.Add(this.tbx_BraceMagnification);
            this.groupBox15.Location = new System.Drawing.Point(455, 264);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(430, 124);
            this.groupBox15.TabIndex = 19;
            this.groupBox15.Text = "水平構面の仕様(精密診断法)";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(360, 16);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(36, 12);
            this.label25.TabIndex = 0;
            this.label25.Text = "床倍率";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 38);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "床構面";
            // 
            // combx_FloorPlane
            // 
            this.combx_FloorPlane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_FloorPlane.FormattingEnabled = true;
            this.combx_FloorPlane.Location = new System.Drawing.Point(80, 34);
            this.combx_FloorPlane.Name = "combx_FloorPlane";
            this.combx_FloorPlane.Size = new System.Drawing.Size(270, 20);
            this.combx_FloorPlane.TabIndex = 2;
            this.combx_FloorPlane.SelectedIndexChanged += new System.EventHandler(this.combx_FloorPlane_SelectedIndexChanged);
            // 
            // tbx_FloorMagnification
            // 
            this.tbx_FloorMagnification.Location = new System.Drawing.Point(360, 34);
            this.tbx_FloorMagnification.Name = "tbx_FloorMagnification";
            this.tbx_FloorMagnification.Size = new System.Drawing.Size(55, 19);
            this.tbx_FloorMagnification.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 66);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 12);
            this.label11.TabIndex = 4;
            this.label11.Text = "屋根構面";
            // 
            // combx_RoofPlane
            // 
            this.combx_RoofPlane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_RoofPlane.FormattingEnabled = true;
            this.combx_RoofPlane.Location = new System.Drawing.Point(80, 62);
            this.combx_RoofPlane.Name = "combx_RoofPlane";
            this.combx_RoofPlane.Size = new System.Drawing.Size(270, 20);
            this.combx_RoofPlane.TabIndex = 5;
            this.combx_RoofPlane.SelectedIndexChanged += new System.EventHandler(this.combx_RoofPlane_SelectedIndexChanged);
            // 
            // tbx_RoofMagnification
            // 
            this.tbx_RoofMagnification.Location = new System.Drawing.Point(360, 62);
            this.tbx_RoofMagnification.Name = "tbx_RoofMagnification";
            this.tbx_RoofMagnification.Size = new System.Drawing.Size(55, 19);
            this.tbx_RoofMagnification.TabIndex = 6;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 94);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(48, 12);
            this.label20.TabIndex = 7;
            this.label20.Text = "火打構面";
            // 
            // combx_BracePlane
            // 
            this.combx_BracePlane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combx_BracePlane.FormattingEnabled = true;
            this.combx_BracePlane.Location = new System.Drawing.Point(80, 90);
            this.combx_BracePlane.Name = "combx_BracePlane";
            this.combx_BracePlane.Size = new System.Drawing.Size(270, 20);
            this.combx_BracePlane.TabIndex = 8;
            this.combx_BracePlane.SelectedIndexChanged += new System.EventHandler(this.combx_BracePlane_SelectedIndexChanged);
            // 
            // tbx_BraceMagnification
            // 
            this.tbx_BraceMagnification.Location = new System.Drawing.Point(360, 90);
            this.tbx_BraceMagnification.Name = "tbx_BraceMagnification";
            this.tbx_BraceMagnification.Size = new System.Drawing.Size(55, 19);
            this.tbx_BraceMagnification.TabIndex = 9;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(460, 400);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(120, 12);
            this.label27.TabIndex = 20;
            this.label27.Text = "精密診断法の注記事項";
            // 
            // bn_PrecisionComment
            // 
            this.bn_PrecisionComment.Location = new System.Drawing.Point(600, 394);
            this.bn_PrecisionComment.Name = "bn_PrecisionComment";
            this.bn_PrecisionComment.Size = new System.Drawing.Size(140, 25);
            this.bn_PrecisionComment.TabIndex = 21;
            this.bn_PrecisionComment.Text = "注記事項の入力";
            this.bn_PrecisionComment.UseVisualStyleBackColor = true;
            this.bn_PrecisionComment.Click += new System.EventHandler(this.bn_PrecisionComment_Click);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(460, 428);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(120, 12);
            this.label26.TabIndex = 22;
            this.label26.Text = "確認メモ(一般診断法)";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(455, 446);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(430, 184);
            this.tabControl1.TabIndex = 23;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.MouseHover += new System.EventHandler(this.tabControl1_MouseHover);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tb_GroundStateMemo);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(422, 158);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "地盤";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tb_GroundStateMemo
            // 
            this.tb_GroundStateMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_GroundStateMemo.Location = new System.Drawing.Point(3, 3);
            this.tb_GroundStateMemo.Multiline = true;
            this.tb_GroundStateMemo.Name = "tb_GroundStateMemo";
            this.tb_GroundStateMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_GroundStateMemo.Size = new System.Drawing.Size(416, 152);
            this.tb_GroundStateMemo.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tb_GeoStateMemo);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(422, 158);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "地形";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tb_GeoStateMemo
            // 
            this.tb_GeoStateMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_GeoStateMemo.Location = new System.Drawing.Point(3, 3);
            this.tb_GeoStateMemo.Multiline = true;
            this.tb_GeoStateMemo.Name = "tb_GeoStateMemo";
            this.tb_GeoStateMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_GeoStateMemo.Size = new System.Drawing.Size(416, 152);
            this.tb_GeoStateMemo.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.tb_BaseStateMemo);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(422, 158);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "基礎";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tb_BaseStateMemo
            // 
            this.tb_BaseStateMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_BaseStateMemo.Location = new System.Drawing.Point(3, 3);
            this.tb_BaseStateMemo.Multiline = true;
            this.tb_BaseStateMemo.Name = "tb_BaseStateMemo";
            this.tb_BaseStateMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_BaseStateMemo.Size = new System.Drawing.Size(416, 152);
            this.tb_BaseStateMemo.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.tb_OtherMemo);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(422, 158);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "その他";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tb_OtherMemo
            // 
            this.tb_OtherMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_OtherMemo.Location = new System.Drawing.Point(3, 3);
            this.tb_OtherMemo.Multiline = true;
            this.tb_OtherMemo.Name = "tb_OtherMemo";
            this.tb_OtherMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_OtherMemo.Size = new System.Drawing.Size(416, 152);
            this.tb_OtherMemo.TabIndex = 0;
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(422, 158);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "精密診断法";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // HouseOverviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 690);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.grbx_Hinkaku);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.combx_KoyauraProjectedArea_1F);
            this.Controls.Add(this.cb_KoyauraInnerHeight_1F);
            this.Controls.Add(this.cb_SEdge_1F);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.combx_KoyauraProjectedArea_2F);
            this.Controls.Add(this.cb_KoyauraInnerHeight_2F);
            this.Controls.Add(this.cb_SEdge_2F);
            this.Controls.Add(this.label42);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.gr_FloorSpec);
            this.Controls.Add(this.groupBox15);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.bn_PrecisionComment);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "HouseOverviewForm";
            this.Text = "建物概要";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HouseOverviewForm_FormClosing);
            this.Load += new System.EventHandler(this.HouseOverviewForm_Load);
            this.VisibleChanged += new System.EventHandler(this.HouseOverviewForm_VisibleChanged);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grbx_Hinkaku.ResumeLayout(false);
            this.grbx_Hinkaku.PerformLayout();
            this.gr_FloorSpec.ResumeLayout(false);
            this.gr_FloorSpec.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabPage tabPage5;
    }
}
