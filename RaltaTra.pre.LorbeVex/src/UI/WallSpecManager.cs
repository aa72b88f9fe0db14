/*
 * Keeps board and brace specs in three lists each: built-in system specs, user-defined specs, and
 * document lists that SetSpecs rebuilds as the system specs followed by the user specs. Loaded
 * walls, braces and windows get their Spec objects back by matching a saved type name against the
 * document lists, and the GetXxxList methods hand out new lists for existing or reinforcement use.
 * As a dialog it copies the user lists into private buffers when shown, and lets the user add or
 * remove entries for the kind picked by the radio buttons. It writes the buffers back only on OK,
 * and the document lists stay as they were until SetSpecs is called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 面材・筋かいの仕様リスト（システム・ユーザー・ドキュメント）を管理し、ユーザー仕様を編集するダイアログ
    /// </summary>
    public class WallSpecManager : Form
    {
        /// <summary>
        /// These properties are get-only, so callers fill and clear these lists in place instead of
        /// replacing them.
        /// </summary>
        public List<BoardSpec> SystemBoardSpecList { get; } = new List<BoardSpec>();
        public List<BoardSpec> UserBoardSpecList { get; } = new List<BoardSpec>();
        public List<BoardSpec> DocumentBoardSpecList { get; } = new List<BoardSpec>();
        public List<BraceSpec> SystemBraceSpecList { get; } = new List<BraceSpec>();
        public List<BraceSpec> UserBraceSpecList { get; } = new List<BraceSpec>();
        public List<BraceSpec> DocumentBraceSpecList { get; } = new List<BraceSpec>();

        /// <summary>
        /// 編集中のユーザー仕様 (OKで確定する)
        /// </summary>
        private List<BoardSpec> _userBoards = new List<BoardSpec>();
        /// <summary>
        /// Together with _userBoards, this is a working copy taken in OnShown; Cancel leaves it
        /// uncommitted, and the next showing overwrites it.
        /// </summary>
        private List<BraceSpec> _userBraces = new List<BraceSpec>();
        private Random _random = new Random();

        public WallSpecManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// フォームのアイコン
        /// </summary>
        public System.Drawing.Icon Set_FormIcon
        {
            set { this.Icon = value; }
        }

        public void ClearSpecLists()
        {
            SystemBoardSpecList.Clear();
            UserBoardSpecList.Clear();
            DocumentBoardSpecList.Clear();
            SystemBraceSpecList.Clear();
            UserBraceSpecList.Clear();
            DocumentBraceSpecList.Clear();
        }

        /// <summary>
        /// 面材の仕様を名称から復旧する
        /// </summary>
        public void RestoreSpec(ExternalWall wall)
        {
            // The first spec whose Info equals the saved Type is used; with no match, the wall
            // keeps whatever Spec it already had.
            var spec = DocumentBoardSpecList.FirstOrDefault(s => s.Info == wall.Type);
            if (spec != null) wall.Spec = spec;
        }

        /// <summary>
        /// 筋かいの仕様を名称から復旧する
        /// </summary>
        public void RestoreSpec(Brace brace)
        {
            var spec = DocumentBraceSpecList.FirstOrDefault(s => s.Info == brace.Type);
            if (spec != null) brace.Spec = spec;
        }

        /// <summary>
        /// 窓の垂れ壁・腰壁の仕様を復旧する
        /// </summary>
        public void RestoreSpec(Window window)
        {
            for (int i = 0; i < window.Walls.Count; i++)
            {
                // Only ExternalWall entries are restored; other wall kinds in the window are
                // skipped.
                if (window.Walls[i] is ExternalWall) RestoreSpec((ExternalWall)window.Walls[i]);
            }
        }

        public List<BoardSpec> GetBoardListForExisting()
        {
            // A new list holding the same spec objects, so callers can reorder or trim it without
            // changing the document list.
            return new List<BoardSpec>(DocumentBoardSpecList);
        }

        /// <summary>
        /// 補強に使える面材 (既存のみ有効な仕様 EffectiveState == 1 を除く)
        /// </summary>
        public List<BoardSpec> GetBoardListForReinforce()
        {
            return DocumentBoardSpecList.Where(s => s.EffectiveState != 1).ToList();
        }

        public List<BraceSpec> GetBraceListForExisting()
        {
            return new List<BraceSpec>(DocumentBraceSpecList);
        }

        /// <summary>
        /// 補強に使える筋かい (既存のみ有効な仕様 EffectiveState == 1 を除く)
        /// </summary>
        public List<BraceSpec> GetBraceListForReinforce()
        {
            return DocumentBraceSpecList.Where(s => s.EffectiveState != 1).ToList();
        }

        /// <summary>
        /// 保存するユーザー仕様
        /// </summary>
        public List<WallCharaTable.Data.DocumentData> GetUserSpecList()
        {
            // Boards come first, then braces, both typed as their common DocumentData base.
            var list = new List<WallCharaTable.Data.DocumentData>();
            list.AddRange(UserBoardSpecList);
            list.AddRange(UserBraceSpecList);
            return list;
        }

        /// <summary>
        /// ドキュメントの仕様リストをシステム仕様とユーザー仕様から作り直す
        /// </summary>
        public void SetSpecs()
        {
            // Clearing first stops repeated calls from duplicating entries; since system specs
            // come before user specs, RestoreSpec resolves a name that both share to the system
            // spec.
            DocumentBoardSpecList.Clear();
            DocumentBoardSpecList.AddRange(SystemBoardSpecList);
            DocumentBoardSpecList.AddRange(UserBoardSpecList);
            DocumentBraceSpecList.Clear();
            DocumentBraceSpecList.AddRange(SystemBraceSpecList);
            DocumentBraceSpecList.AddRange(UserBraceSpecList);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Copies are taken here instead of editing the public lists directly, so only
            // okButton_Click commits changes.
            _userBoards = new List<BoardSpec>(UserBoardSpecList);
            _userBraces = new List<BraceSpec>(UserBraceSpecList);
            SetListBoxes();
        }

        private bool IsBoard
        {
            get { return boardRadioButton.Checked; }
        }

        /// <summary>
        /// Each row is Sign, a space, then DisplayName, in buffer order; removeButton_Click relies
        /// on that order to map a selected row back to its spec.
        /// </summary>
        private void SetListBoxes()
        {
            systemListBox.Items.Clear();
            userListBox.Items.Clear();
            if (IsBoard)
            {
                systemListBox.Items.AddRange(SystemBoardSpecList.Select(s => s.Sign + " " + s.DisplayName).ToArray());
                userListBox.Items.AddRange(_userBoards.Select(s => s.Sign + " " + s.DisplayName).ToArray());
            }
            else
            {
                systemListBox.Items.AddRange(SystemBraceSpecList.Select(s => s.Sign + " " + s.DisplayName).ToArray());
                userListBox.Items.AddRange(_userBraces.Select(s => s.Sign + " " + s.DisplayName).ToArray());
            }
        }

        /// <summary>
        /// Only boardRadioButton is wired to this handler; both radio buttons share one container,
        /// so selecting the other one unchecks this one and still raises the event.
        /// </summary>
        private void kindRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            SetListBoxes();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Names that are blank or only whitespace add nothing.
            if (infoTextBox.Text.Trim() == string.Empty) return;
            if (IsBoard)
            {
                var spec = new BoardSpec();
                // The number comes from the current buffer size: with two user boards, the new one
                // gets No 3 and Sign W3.
                spec.No = _userBoards.Count + 1;
                // Info is the key that RestoreSpec later matches against a saved Type.
                spec.Info = spec.Name = infoTextBox.Text.Trim();
                spec.WallListNo = string.Empty;
                spec.WallStrengthRatio = (double)strengthNumericUpDown.Value;
                spec.WallRatio = (double)ratioNumericUpDown.Value;
                spec.Ks = (double)ksNumericUpDown.Value;
                spec.EbisuwallType = WallCharaTable.Data.ZaltarexWallType.Panel;
                spec.Sign = "W" + spec.No;
                spec.Color = HSVColor.Random(0.5f, 1.0f, 0.5f, 1.0f, _random);
                spec.RestoreSign();
                _userBoards.Add(spec);
            }
            else
            {
                var spec = new BraceSpec();
                spec.No = _userBraces.Count + 1;
                spec.Info = spec.Name = infoTextBox.Text.Trim();
                spec.WallListNo = string.Empty;
                spec.WallStrengthRatio = (double)strengthNumericUpDown.Value;
                spec.WallRatio = (double)ratioNumericUpDown.Value;
                spec.Ks = (double)ksNumericUpDown.Value;
                spec.EbisuwallType = WallCharaTable.Data.ZaltarexWallType.Brace;
                // Braces use the Br prefix, so the third brace gets Sign Br3.
                spec.Sign = "Br" + spec.No;
                spec.Color = HSVColor.Random(0.5f, 1.0f, 0.5f, 1.0f, _random);
                spec.RestoreSign();
                _userBraces.Add(spec);
            }
            SetListBoxes();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; otherwise it indexes the buffer of the
            // kind shown now.
            int index = userListBox.SelectedIndex;
            if (index < 0) return;
            if (IsBoard) _userBoards.RemoveAt(index); else _userBraces.RemoveAt(index);
            SetListBoxes();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Cancel has no handler, so the user lists change only here; the document lists stay
            // the same until SetSpecs runs.
            UserBoardSpecList.Clear();
            UserBoardSpecList.AddRange(_userBoards);
            UserBraceSpecList.Clear();
            UserBraceSpecList.AddRange(_userBraces);
        }

        #region Windows フォーム デザイナで生成されたコード

        private RadioButton boardRadioButton;
        private RadioButton braceRadioButton;
        private Label systemLabel;
        private ListBox systemListBox;
        private Label userLabel;
        private ListBox userListBox;
        private Label infoLabel;
        private TextBox infoTextBox;
        private Label strengthLabel;
        private NumericUpDown strengthNumericUpDown;
        private Label ratioLabel;
        private NumericUpDown ratioNumericUpDown;
        private Label ksLabel;
        private NumericUpDown ksNumericUpDown;
        private Button addButton;
        private Button removeButton;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// The system list uses SelectionMode.None, so it only displays specs. Strength and ratio
        /// step by 0.1 with two decimals under the default maximum of 100, while rigidity allows up
        /// to 100000.
        /// </summary>
        private void InitializeComponent()
        {
            this.boardRadioButton = new System.Windows.Forms.RadioButton();
            this.braceRadioButton = new System.Windows.Forms.RadioButton();
            this.systemLabel = new System.Windows.Forms.Label();
            this.systemListBox = new System.Windows.Forms.ListBox();
            this.userLabel = new System.Windows.Forms.Label();
            this.userListBox = new System.Windows.Forms.ListBox();
            this.infoLabel = new System.Windows.Forms.Label();
            this.infoTextBox = new System.Windows.Forms.TextBox();
            this.strengthLabel = new System.Windows.Forms.Label();
            this.strengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ratioLabel = new System.Windows.Forms.Label();
            this.ratioNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ksLabel = new System.Windows.Forms.Label();
            this.ksNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.strengthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ratioNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ksNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // boardRadioButton
            // 
            this.boardRadioButton.AutoSize = true;
            this.boardRadioButton.Checked = true;
            this.boardRadioButton.Location = new System.Drawing.Point(12, 12);
            this.boardRadioButton.Name = "boardRadioButton";
            this.boardRadioButton.Size = new System.Drawing.Size(47, 16);
            this.boardRadioButton.TabIndex = 0;
            this.boardRadioButton.TabStop = true;
            this.boardRadioButton.Text = "面材";
            this.boardRadioButton.CheckedChanged += new System.EventHandler(this.kindRadioButton_CheckedChanged);
            // 
            // braceRadioButton
            // 
            this.braceRadioButton.AutoSize = true;
            this.braceRadioButton.Location = new System.Drawing.Point(80, 12);
            this.braceRadioButton.Name = "braceRadioButton";
            this.braceRadioButton.Size = new System.Drawing.Size(59, 16);
            this.braceRadioButton.TabIndex = 1;
            this.braceRadioButton.Text = "筋かい";
            // 
            // systemLabel
            // 
            this.systemLabel.AutoSize = true;
            this.systemLabel.Location = new System.Drawing.Point(12, 38);
            this.systemLabel.Name = "systemLabel";
            this.systemLabel.TabIndex = 2;
            this.systemLabel.Text = "システム仕様";
            // 
            // systemListBox
            // 
            this.systemListBox.ItemHeight = 12;
            this.systemListBox.Location = new System.Drawing.Point(12, 54);
            this.systemListBox.Name = "systemListBox";
            this.systemListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.systemListBox.Size = new System.Drawing.Size(300, 280);
            this.systemListBox.TabIndex = 3;
            // 
            // userLabel
            // 
            this.userLabel.AutoSize = true;
            this.userLabel.Location = new System.Drawing.Point(324, 38);
            this.userLabel.Name = "userLabel";
            this.userLabel.TabIndex = 4;
            this.userLabel.Text = "ユーザー仕様";
            // 
            // userListBox
            // 
            this.userListBox.ItemHeight = 12;
            this.userListBox.Location = new System.Drawing.Point(324, 54);
            this.userListBox.Name = "userListBox";
            this.userListBox.Size = new System.Drawing.Size(300, 160);
            this.userListBox.TabIndex = 5;
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new System.Drawing.Point(324, 226);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.TabIndex = 6;
            this.infoLabel.Text = "名称";
            // 
            // infoTextBox
            // 
            this.infoTextBox.Location = new System.Drawing.Point(400, 222);
            this.infoTextBox.Name = "infoTextBox";
            this.infoTextBox.Size = new System.Drawing.Size(224, 19);
            this.infoTextBox.TabIndex = 7;
            // 
            // strengthLabel
            // 
            this.strengthLabel.AutoSize = true;
            this.strengthLabel.Location = new System.Drawing.Point(324, 252);
            this.strengthLabel.Name = "strengthLabel";
            this.strengthLabel.TabIndex = 8;
            this.strengthLabel.Text = "壁基準耐力";
            // 
            // strengthNumericUpDown
            // 
            this.strengthNumericUpDown.DecimalPlaces = 2;
            this.strengthNumericUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.strengthNumericUpDown.Location = new System.Drawing.Point(400, 248);
            this.strengthNumericUpDown.Name = "strengthNumericUpDown";
            this.strengthNumericUpDown.Size = new System.Drawing.Size(70, 19);
            this.strengthNumericUpDown.TabIndex = 9;
            // 
            // ratioLabel
            // 
            this.ratioLabel.AutoSize = true;
            this.ratioLabel.Location = new System.Drawing.Point(480, 252);
            this.ratioLabel.Name = "ratioLabel";
            this.ratioLabel.TabIndex = 10;
            this.ratioLabel.Text = "壁倍率";
            // 
            // ratioNumericUpDown
            // 
            this.ratioNumericUpDown.DecimalPlaces = 2;
            this.ratioNumericUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.ratioNumericUpDown.Location = new System.Drawing.Point(554, 248);
            this.ratioNumericUpDown.Name = "ratioNumericUpDown";
            this.ratioNumericUpDown.Size = new System.Drawing.Size(70, 19);
            this.ratioNumericUpDown.TabIndex = 11;
            // 
            // ksLabel
            // 
            this.ksLabel.AutoSize = true;
            this.ksLabel.Location = new System.Drawing.Point(324, 278);
            this.ksLabel.Name = "ksLabel";
            this.ksLabel.TabIndex = 12;
            this.ksLabel.Text = "剛性";
            // 
            // ksNumericUpDown
            // 
            this.ksNumericUpDown.DecimalPlaces = 2;
            this.ksNumericUpDown.Location = new System.Drawing.Point(400, 274);
            this.ksNumericUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.ksNumericUpDown.Name = "ksNumericUpDown";
            this.ksNumericUpDown.Size = new System.Drawing.Size(70, 19);
            this.ksNumericUpDown.TabIndex = 13;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(468, 304);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 14;
            this.addButton.Text = "追加";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(549, 304);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(75, 23);
            this.removeButton.TabIndex = 15;
            this.removeButton.Text = "削除";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(468, 346);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 16;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(549, 346);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 17;
            this.cancelButton.Text = "キャンセル";
            // 
            // WallSpecManager
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(636, 381);
            this.Controls.Add(this.boardRadioButton);
            this.Controls.Add(this.braceRadioButton);
            this.Controls.Add(this.systemLabel);
            this.Controls.Add(this.systemListBox);
            this.Controls.Add(this.userLabel);
            this.Controls.Add(this.userListBox);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.infoTextBox);
            this.Controls.Add(this.strengthLabel);
            this.Controls.Add(this.strengthNumericUpDown);
            this.Controls.Add(this.ratioLabel);
            this.Controls.Add(this.ratioNumericUpDown);
            this.Controls.Add(this.ksLabel);
            this.Controls.Add(this.ksNumericUpDown);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WallSpecManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "面材・筋かい仕様リスト";
            ((System.ComponentModel.ISupportInitialize)(this.strengthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ratioNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ksNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
