namespace RaltaTra.pre.LorbeVex.UI
{
    partial class MainForm2
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.メインフォームへ戻るToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.データの上書き保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.編集ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新規作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.上書き保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.名前をつけて保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.終了XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.面材筋かい仕様リストToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AdvisorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowTechniqueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.木造住宅低コスト耐震補強の手引きToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearReinforceItemMI = new System.Windows.Forms.ToolStripMenuItem();
            this.テスト用ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.平面図画像を保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowGameWindowMI = new System.Windows.Forms.ToolStripMenuItem();
            this.AskAboutPillarAndBaseMI = new System.Windows.Forms.ToolStripMenuItem();
            this.JDBPChangeMI = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveModelMI = new System.Windows.Forms.ToolStripMenuItem();
            this.BoardTestMI = new System.Windows.Forms.ToolStripMenuItem();
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.メインフォームへ戻るToolStripMenuItem,
            this.データの上書き保存ToolStripMenuItem,
            this.編集ToolStripMenuItem,
            this.表示ToolStripMenuItem,
            this.テスト用ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(764, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // メインフォームへ戻るToolStripMenuItem
            // 
            this.メインフォームへ戻るToolStripMenuItem.Name = "メインフォームへ戻るToolStripMenuItem";
            this.メインフォームへ戻るToolStripMenuItem.Size = new System.Drawing.Size(109, 20);
            this.メインフォームへ戻るToolStripMenuItem.Text = "メインフォームへ戻る";
            this.メインフォームへ戻るToolStripMenuItem.Click += new System.EventHandler(this.メインフォームへ戻るToolStripMenuItem_Click);
            // 
            // データの上書き保存ToolStripMenuItem
            // 
            this.データの上書き保存ToolStripMenuItem.Name = "データの上書き保存ToolStripMenuItem";
            this.データの上書き保存ToolStripMenuItem.Size = new System.Drawing.Size(76, 20);
            this.データの上書き保存ToolStripMenuItem.Text = "上書き保存";
            this.データの上書き保存ToolStripMenuItem.Click += new System.EventHandler(this.データの上書き保存ToolStripMenuItem_Click);
            // 
            // 編集ToolStripMenuItem
            // 
            this.編集ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新規作成ToolStripMenuItem,
            this.開くToolStripMenuItem,
            this.toolStripMenuItem1,
            this.上書き保存ToolStripMenuItem,
            this.名前をつけて保存ToolStripMenuItem,
            this.toolStripMenuItem2,
            this.終了XToolStripMenuItem});
            this.編集ToolStripMenuItem.Name = "編集ToolStripMenuItem";
            this.編集ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.編集ToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // 新規作成ToolStripMenuItem
            // 
            this.新規作成ToolStripMenuItem.Enabled = false;
            this.新規作成ToolStripMenuItem.Name = "新規作成ToolStripMenuItem";
            this.新規作成ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.新規作成ToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.新規作成ToolStripMenuItem.Text = "新規作成(&N)";
            this.新規作成ToolStripMenuItem.Click += new System.EventHandler(this.newFile_Click);
            // 
            // 開くToolStripMenuItem
            // 
            this.開くToolStripMenuItem.Enabled = false;
            this.開くToolStripMenuItem.Name = "開くToolStripMenuItem";
            this.開くToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.開くToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.開くToolStripMenuItem.Text = "開く(&O)...";
            this.開くToolStripMenuItem.Click += new System.EventHandler(this.open_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(242, 6);
            // 
            // 上書き保存ToolStripMenuItem
            // 
            this.上書き保存ToolStripMenuItem.Enabled = false;
            this.上書き保存ToolStripMenuItem.Name = "上書き保存ToolStripMenuItem";
            this.上書き保存ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.上書き保存ToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.上書き保存ToolStripMenuItem.Text = "上書き保存(&S)";
            this.上書き保存ToolStripMenuItem.Click += new System.EventHandler(this.save_Click);
            // 
            // 名前をつけて保存ToolStripMenuItem
            // 
            this.名前をつけて保存ToolStripMenuItem.Enabled = false;
            this.名前をつけて保存ToolStripMenuItem.Name = "名前をつけて保存ToolStripMenuItem";
            this.名前をつけて保存ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.S)));
            this.名前をつけて保存ToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.名前をつけて保存ToolStripMenuItem.Text = "名前をつけて保存(&A)...";
            this.名前をつけて保存ToolStripMenuItem.Click += new System.EventHandler(this.saveAs_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(242, 6);
            // 
            // 終了XToolStripMenuItem
            // 
            this.終了XToolStripMenuItem.Enabled = false;
            this.終了XToolStripMenuItem.Name = "終了XToolStripMenuItem";
            this.終了XToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.終了XToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.終了XToolStripMenuItem.Text = "終了(&X)";
            this.終了XToolStripMenuItem.Click += new System.EventHandler(this.exit_Click);
            // 
            // 表示ToolStripMenuItem
            // 
            this.表示ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.面材筋かい仕様リストToolStripMenuItem,
            this.AdvisorToolStripMenuItem,
            this.ShowTechniqueMenuItem,
            this.木造住宅低コスト耐震補強の手引きToolStripMenuItem,
            this.ClearReinforceItemMI});
            this.表示ToolStripMenuItem.Name = "表示ToolStripMenuItem";
            this.表示ToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.表示ToolStripMenuItem.Text = "表示(&V)";
            this.表示ToolStripMenuItem.Click += new System.EventHandler(this.表示ToolStripMenuItem_Click);
            // 
            // 面材筋かい仕様リストToolStripMenuItem
            // 
            this.面材筋かい仕様リストToolStripMenuItem.Name = "面材筋かい仕様リストToolStripMenuItem";
            this.面材筋かい仕様リストToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.面材筋かい仕様リストToolStripMenuItem.Text = "面材・筋かい仕様リスト編集";
            this.面材筋かい仕様リストToolStripMenuItem.Click += new System.EventHandler(this.WallSpecSelectMenuItem_Click);
            // 
            // AdvisorToolStripMenuItem
            // 
            this.AdvisorToolStripMenuItem.Name = "AdvisorToolStripMenuItem";
            this.AdvisorToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.AdvisorToolStripMenuItem.Text = "アドバイザーの表示";
            this.AdvisorToolStripMenuItem.Click += new System.EventHandler(this.AdvisorToolStripMenuItem_Click);
            // 
            // ShowTechniqueMenuItem
            // 
            this.ShowTechniqueMenuItem.Name = "ShowTechniqueMenuItem";
            this.ShowTechniqueMenuItem.Size = new System.Drawing.Size(217, 22);
            this.ShowTechniqueMenuItem.Text = "達人テクニック鉄則 簡単対応";
            this.ShowTechniqueMenuItem.Click += new System.EventHandler(this.ShowTechniqueMenuItem_Click);
            // 
            // 木造住宅低コスト耐震補強の手引きToolStripMenuItem
            // 
            this.木造住宅低コスト耐震補強の手引きToolStripMenuItem.Name = "木造住宅低コスト耐震補強の手引きToolStripMenuItem";
            this.木造住宅低コスト耐震補強の手引きToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.木造住宅低コスト耐震補強の手引きToolStripMenuItem.Text = "図表携帯版の表示";
            this.木造住宅低コスト耐震補強の手引きToolStripMenuItem.Click += new System.EventHandler(this.木造住宅低コスト耐震補強の手引きToolStripMenuItem_Click);
            // 
            // ClearReinforceItemMI
            // 
            this.ClearReinforceItemMI.Name = "ClearReinforceItemMI";
            this.ClearReinforceItemMI.Size = new System.Drawing.Size(217, 22);
            this.ClearReinforceItemMI.Text = "補強設計をクリア";
            this.ClearReinforceItemMI.Click += new System.EventHandler(this.ClearReinforceItemMI_Click);
            // 
            // テスト用ToolStripMenuItem
            // 
            this.テスト用ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.平面図画像を保存ToolStripMenuItem,
            this.ShowGameWindowMI,
            this.AskAboutPillarAndBaseMI,
            this.JDBPChangeMI,
            this.SaveModelMI,
            this.BoardTestMI});
            this.テスト用ToolStripMenuItem.Name = "テスト用ToolStripMenuItem";
            this.テスト用ToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.テスト用ToolStripMenuItem.Text = "テスト用";
            // 
            // 平面図画像を保存ToolStripMenuItem
            // 
            this.平面図画像を保存ToolStripMenuItem.Name = "平面図画像を保存ToolStripMenuItem";
            this.平面図画像を保存ToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.平面図画像を保存ToolStripMenuItem.Text = "平面図（画像）を保存";
            this.平面図画像を保存ToolStripMenuItem.Click += new System.EventHandler(this.SaveImage_Click);
            // 
            // ShowGameWindowMI
            // 
            this.ShowGameWindowMI.Name = "ShowGameWindowMI";
            this.ShowGameWindowMI.Size = new System.Drawing.Size(191, 22);
            this.ShowGameWindowMI.Text = "ゲームウィンドウ";
            this.ShowGameWindowMI.Click += new System.EventHandler(this.ShowGameWindowMI_Click);
            // 
            // AskAboutPillarAndBaseMI
            // 
            this.AskAboutPillarAndBaseMI.Name = "AskAboutPillarAndBaseMI";
            this.AskAboutPillarAndBaseMI.Size = new System.Drawing.Size(191, 22);
            this.AskAboutPillarAndBaseMI.Text = "柱・基礎仕様の確認";
            this.AskAboutPillarAndBaseMI.Click += new System.EventHandler(this.AskAboutPillarAndBaseMI_Click);
            // 
            // JDBPChangeMI
            // 
            this.JDBPChangeMI.Name = "JDBPChangeMI";
            this.JDBPChangeMI.Size = new System.Drawing.Size(191, 22);
            this.JDBPChangeMI.Text = "建防協認定←→達人";
            this.JDBPChangeMI.Click += new System.EventHandler(this.JDBPChangeMI_Click);
            // 
            // SaveModelMI
            // 
            this.SaveModelMI.Name = "SaveModelMI";
            this.SaveModelMI.Size = new System.Drawing.Size(191, 22);
            this.SaveModelMI.Text = "建物モデルデータ保存";
            this.SaveModelMI.Click += new System.EventHandler(this.SaveModelMI_Click);
            // 
            // BoardTestMI
            // 
            this.BoardTestMI.Name = "BoardTestMI";
            this.BoardTestMI.Size = new System.Drawing.Size(191, 22);
            this.BoardTestMI.Text = "面材分割テスト";
            this.BoardTestMI.Click += new System.EventHandler(this.BoardTestMI_Click);
            // 
            // dockPanel1
            // 
            this.dockPanel1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.dockPanel1.DefaultFloatWindowSize = new System.Drawing.Size(500, 700);
            this.dockPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel1.DockLeftPortion = 0.23D;
            this.dockPanel1.DockRightPortion = 0.2D;
            this.dockPanel1.DockTopPortion = 95D;
            this.dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel1.Location = new System.Drawing.Point(0, 24);
            this.dockPanel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(764, 518);
            this.dockPanel1.TabIndex = 0;
            // 
            // MainForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(764, 542);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = global::RaltaTra.pre.LorbeVex.Properties.Resources.formIcon;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "MainForm2";
            this.Text = "MainForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm2_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm2_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm2_KeyUp);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem メインフォームへ戻るToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem 編集ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新規作成ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 開くToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 上書き保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 名前をつけて保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem 終了XToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 面材筋かい仕様リストToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AdvisorToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem データの上書き保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowTechniqueMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 木造住宅低コスト耐震補強の手引きToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem テスト用ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 平面図画像を保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowGameWindowMI;
        private System.Windows.Forms.ToolStripMenuItem ClearReinforceItemMI;
        private System.Windows.Forms.ToolStripMenuItem AskAboutPillarAndBaseMI;
        private System.Windows.Forms.ToolStripMenuItem JDBPChangeMI;
        private System.Windows.Forms.ToolStripMenuItem SaveModelMI;
        private System.Windows.Forms.ToolStripMenuItem BoardTestMI;
    }
}
