/*
 * A WinForms status panel that tracks, for the diagnosis method chosen in the combo box, whether
 * each input group is complete: overview form, CAD, degradation, annotations and Ai-method load
 * settings. Each button turns black when its group is complete, or red with "(設定中)" when it is
 * not. Other code pushes state in through CAD_Set, UpdateCheckDegradation, UppdateCheckMemo_Preci
 * and UpdateCheckAiWeightInfo. The annotation and overview states are read from
 * HouseOverviewForm.instance, so that instance must exist before the timer ticks or CheckAll runs.
 * CheckAll folds everything into one code: -1 means incomplete, 0–2 is the general method by
 * degradation state, 3 is the precise method and 4 is the Ai method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
namespace RaltaTra.pre {
  public class NavigationWindow : Form {
    /// <summary>
    /// Backing field for CAD_Set; false until some caller reports the CAD data as sufficient.
    /// </summary>
    bool cad_Set_;
    /// <summary>
    /// True means the CAD data is sufficient. The setter also restyles bt_CAD, so assigning the
    /// same value again still refreshes the button.
    /// </summary>
    public bool CAD_Set {
      get { return cad_Set_; }
      set {
        cad_Set_ = value;
        if (value) {
          bt_CAD.Text = "CAD";
          bt_CAD.ForeColor = System.Drawing.Color.Black;
        } else {
          bt_CAD.Text = "CAD(設定中)";
          bt_CAD.ForeColor = System.Drawing.Color.Red;
        }
      }
    }
    
    /// <summary>
    /// 劣化度の入力判定　0：入力あり、1：入力なし
    /// </summary>
    int[] degradation_State;

    /// <summary>
    /// Ai法の荷重等の設定のチェックメモ
    /// </summary>
    List<string> CheckAiWeightInfo;

    /// <summary>
    /// 精密診断の注記事項のチェックメモ
    /// </summary>
    List<string> CheckMemo_Preci;

    /// <summary>
    /// 一般診断の注記事項のチェックメモ
    /// </summary>
    List<string> CheckMemo_Gene;

    /// <summary>
    /// 一般診断の注記事項の状態管理リスト
    /// </summary>
    List<StateDegradation_Gene> deg_gen;

    /// <summary>
    /// Builds the form and immediately calls Init, so every group starts marked unset (red) until
    /// the callers report otherwise.
    /// </summary>
    public NavigationWindow() {
      this.InitializeComponent();
      this.Icon = 
          Program.IsZENVONO_
          ? Properties.Resources.KTatujin
          : Properties.Resources.Tatujin1;
      // Left and Top only take effect because StartPosition is set to Manual right after,
      // overriding the designer's CenterScreen.
      this.Left = 25;
      this.Top = 100;
      this.StartPosition = FormStartPosition.Manual;

      this.CheckMemo_Preci = new List<string>();
      this.CheckMemo_Gene = new List<string>();
      this.CheckAiWeightInfo = new List<string>();

      // Slot 0 holds the current degradation and slot 1 the reinforcement degradation. Both start
      // at 0 here, but Init sets both to 1 before the form is used.
      this.degradation_State = new int[2];
      this.deg_gen = new List<StateDegradation_Gene>();
      // These four names are the lookup keys in UpdateCheckMemo_Gene and the items listed to the
      // user; renaming one here makes that FirstOrDefault return null and throw.
      this.deg_gen.Add(new StateDegradation_Gene() { Name = "地盤", Effective = false });
      this.deg_gen.Add(new StateDegradation_Gene() { Name = "地形", Effective = false });
      this.deg_gen.Add(new StateDegradation_Gene() { Name = "基礎", Effective = false });
      this.deg_gen.Add(new StateDegradation_Gene() { Name = "その他", Effective = false });
      Init();
      // Starts polling the overview form; the first tick comes after the designer interval of 3000
      // ms.
      this.timer1.Enabled = true;
    }

    /// <summary>
    /// 工法選択コンボボックスの変更イベント
    /// 概要フォーム、CAD、劣化度、注記事項、Ai法の荷重設定等の色及び文字を初期に戻す。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cb_CalcMethod_SelectedIndexChanged(object sender, EventArgs e) {
      // The overview form is notified first, so its ovElemCheck flags are updated for the new
      // method before this form reads them.
      HouseOverviewForm.instance.CalcMethod_SelectedIndexChanged();

      int index = cb_CalcMethod.SelectedIndex;
      this.lb_CalcMethod.Text = index < 0 ? "診断法:未設定です" : cb_CalcMethod.Text;
      // SelectedIndex is -1 when nothing is chosen, which disables the CAD and annotation buttons.
      this.bt_CAD.Enabled = (index >= 0);
      this.bt_Anotation.Enabled = (index >= 0);

      // Both method-specific buttons are disabled first, so switching methods never leaves the
      // previous method's button enabled.
      this.bt_Ai.Enabled = false;
      this.bt_Degr.Enabled = false;

      switch (index) {
        // The case numbers follow the combo item order: 0 is the general method, 1 is precise
        // calculation and 2 is the Ai method.
        case 0: // 一般法　// 劣化度
          this.bt_Degr.Enabled = true;
          break;
        case 1:  // 精密法1,2
          break;
        case 2: // Ai法
          this.bt_Ai.Enabled = true;
          break;
      }
    }

    #region 概要フォーム、CAD、劣化度、注記事項、Ai法の荷重設定等の値を初期化する処理

    /// <summary>
    /// Clears every tracked state back to "not entered" without touching the combo selection, so
    /// the buttons stay disabled until the method changes again.
    /// </summary>
    public void Init() {
      this.deg_gen.ForEach(d => d.Effective = false);
      this.CheckMemo_Preci.Clear();
      this.CheckMemo_Gene.Clear();
      this.CheckAiWeightInfo.Clear();
      // Calls the update for slots 0 and 1, setting both to 1 and turning bt_Degr red.
      foreach (int elem in Enumerable.Range(0, 2)) {
        this.UpdateCheckDegradation(elem, false);
      }
      // Goes through the property so bt_CAD is also relabelled red.
      this.CAD_Set = false;

      {
        this.bt_CAD.Enabled = false;
        this.bt_Ai.Enabled = false;
        this.bt_Degr.Enabled = false;
      }

      bt_OvForm.Text = "概要フォーム(設定中)";
      bt_OvForm.ForeColor = System.Drawing.Color.Red;
    }

    #endregion 概要フォーム、CAD、劣化度、注記事項、Ai法の荷重設定等の値を初期化する処理

    #region 工法と概要フォーム、CAD、劣化度又は注記事項DigA2の入力状態をチェック処理

    /// <summary>
    /// 工法と概要フォーム、CAD、劣化度又は注記事項DigA2の入力状態をチェック処理
    /// </summary>
    /// <returns></returns>
    public int CheckAll() {

      // Refreshes the general-method memo list from the overview text boxes first, so the count
      // below is current even if no annotation click has happened.
      this.UpdateCheckMemo_Gene();

      int Ret = -1;
      int calcID = this.cb_CalcMethod.SelectedIndex;
      if (calcID < 0) {
        return Ret;
      }

      // Counts overview items that apply to this method but are not yet set; this also sets the
      // overview button colour, like the timer does.
      int TotalNum = HouseOverviewForm.instance.ovElemCheck.Where(d => d.Effective).Count(d => !d.Setting);

      if (TotalNum == 0) {
        this.bt_OvForm.Text = "概要フォーム";
        this.bt_OvForm.ForeColor = System.Drawing.Color.Black;
      } else {
        this.bt_OvForm.Text = "概要フォーム(設定中)";
        this.bt_OvForm.ForeColor = System.Drawing.Color.Red;
      }

      // An unset CAD adds one missing item.
      TotalNum += this.CAD_Set ? 0 : 1;
      if (calcID == 0) { // 一般診断法
        TotalNum += this.CheckMemo_Gene.Count;
        // Incomplete if anything is missing or neither degradation slot is entered. Example:
        // counts all 0 with degradation_State {0,1} gives Ret 1; {1,0} gives 2; {0,0} gives 0.
        if ((TotalNum > 0) || degradation_State.All(d => d == 1)) {
          return Ret;
        }

        if (degradation_State.All(d => d == 0)) {
          Ret = 0;
        } else if (degradation_State[0] == 0) {
          Ret = 1;
        } else {
          Ret = 2;
        }
      } else if (calcID == 1) { // 精密法
        TotalNum += this.CheckMemo_Preci.Count;
        // Precise method: 3 only when the overview, CAD and precise memo items are all complete.
        Ret = TotalNum == 0 ? 3 : -1;

      } else { // Ai法
        // Ai method also needs the precise memo list empty. Example: overview 0, CAD set, one Ai
        // weight entry gives a total of 1, so -1.
        TotalNum += this.CheckMemo_Preci.Count;
        TotalNum += this.CheckAiWeightInfo.Count;
        Ret = TotalNum == 0 ? 4 : -1;
      }
      return Ret;
    }

    #endregion 工法と概要フォーム、CAD、劣化度又は注記事項DigA2の入力状態をチェック処

    /// <summary>
    /// 劣化度状態に更新　設定ボタンに　、true=入力あり、false＝入力なし,no_=0:現況劣化度、1:補強劣化度
    /// </summary>
    /// <param name="no_">0:現況劣化度、1:補強劣化度</param>
    /// <param name="val_">true=入力あり、false＝入力なし</param>
    public void UpdateCheckDegradation(int no_, bool val_) {
      // true (entered) is stored as 0 and false as 1. no_ must be 0 or 1, or the array index
      // throws.
      this.degradation_State[no_] = (val_ == false) ? 1 : 0;
      if (this.degradation_State.All(d => d == 0)) {
        this.bt_Degr.Text = "劣化度";
        this.bt_Degr.ForeColor = System.Drawing.Color.Black;
      } else {
        this.bt_Degr.Text = "劣化度(設定中)";
        this.bt_Degr.ForeColor = System.Drawing.Color.Red;
      }
    }

    /// <summary>
    /// 一般診断法の注記事項条件を更新する処理
    /// </summary>
    public void UpdateCheckMemo_Gene() {
      // A general-method memo counts as entered when its overview text box holds any
      // non-whitespace text.
      this.deg_gen.FirstOrDefault(d => d.Name == "地盤").Effective
              = HouseOverviewForm.instance.tb_GroundStateMemo.Text.Trim().Length > 0;
      this.deg_gen.FirstOrDefault(d => d.Name == "地形").Effective
              = HouseOverviewForm.instance.tb_GeoStateMemo.Text.Trim().Length > 0;
      this.deg_gen.FirstOrDefault(d => d.Name == "基礎").Effective
              = HouseOverviewForm.instance.tb_BaseStateMemo.Text.Trim().Length > 0;
      this.deg_gen.FirstOrDefault(d => d.Name == "その他").Effective
              = HouseOverviewForm.instance.tb_OtherMemo.Text.Trim().Length > 0;
      // Rebuilt from scratch each call, listing the names of memos still empty, in constructor
      // order.
      this.CheckMemo_Gene.Clear();
      foreach (var elem in
          from d in this.deg_gen
          where d.Effective == false
          select d) {
        this.CheckMemo_Gene.Add(elem.Name);
      }

      #region 色、文字を更新する
      // Only the general method restyles bt_Anotation here, because the precise methods share that
      // button through UppdateCheckMemo_Preci.
      if (this.cb_CalcMethod.SelectedIndex == 0) {
        if (this.CheckMemo_Gene.Count == 0) {
          this.bt_Anotation.Text = "注記事項";
          this.bt_Anotation.ForeColor = System.Drawing.Color.Black;
        } else {
          this.bt_Anotation.Text = "注記事項(設定中)";
          this.bt_Anotation.ForeColor = System.Drawing.Color.Red;
        }
      }
      #endregion 色、文字を更新する
    }

    /// <summary>
    /// 精密法1,2の注記事項条件を更新する処理
    /// </summary>
    /// <param name="data_"></param>
    public void UppdateCheckMemo_Preci(List<string> data_) {
      this.CheckMemo_Preci.Clear();
      // The field now refers to the caller's list itself, so later changes the caller makes to
      // that list are seen by CheckAll and the click handler.
      this.CheckMemo_Preci = data_;

      #region 色、文字を更新する
      // Index 1 or 2: both precise calculation and the Ai method use the precise annotation list.
      if (this.cb_CalcMethod.SelectedIndex > 0) {
        if (this.CheckMemo_Preci.Count == 0) {
          this.bt_Anotation.Text = "注記事項";
          this.bt_Anotation.ForeColor = System.Drawing.Color.Black;
        } else {
          this.bt_Anotation.Text = "注記事項(設定中)";
          this.bt_Anotation.ForeColor = System.Drawing.Color.Red;
        }
      }
      #endregion 色、文字を更新する

    }

    /// <summary>
    /// Ai法の荷重等の設定を更新する処理
    /// </summary>
    /// <param name="data_"></param>
    public void UpdateCheckAiWeightInfo(List<string> data_) {
      this.CheckAiWeightInfo.Clear();
      this.CheckAiWeightInfo = data_;

      #region 色、文字を更新する
      // Only the Ai method restyles bt_Ai; for other methods the list is stored but the button is
      // left alone.
      if (this.cb_CalcMethod.SelectedIndex == 2) {
        if (this.CheckAiWeightInfo.Count == 0) {
          this.bt_Ai.Text = "Ai法:荷重等の設定";
          this.bt_Ai.ForeColor = System.Drawing.Color.Black;
        } else {
          this.bt_Ai.Text = "Ai法:荷重等の設定(設定中)";
          this.bt_Ai.ForeColor = System.Drawing.Color.Red;
        }
      }
      #endregion 色、文字を更新する
    }

    #region ボタンイベント（概要フォーム、注記事項、CAD、劣化度、Ai）
    /// <summary>
    /// 概要フォーム初期表示ボタンのクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bt_OvForm_Click(object sender, EventArgs e) {
      // A deferred query, evaluated again by both Any and the foreach, so each reflects the
      // overview form at that moment.
      var ovCheckItems = HouseOverviewForm
                            .instance
                            .ovElemCheck
                            .Where(d => d.Effective && d.Setting == false);

      if (ovCheckItems.Any()) {
        string Ret = "以下の項目を設定して下さい。\r\n\r\n";
        foreach (var elem in ovCheckItems) {
          Ret += string.Format(" ・{0}\r\n", elem.Name);
        }
        MessageBox.Show(Ret, "概要フォーム:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      } else {
        MessageBox.Show("必要項目は全て設定済です。", "概要フォーム:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// 注記事項初期表示エリアボタンのクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bt_Anotation_Click(object sender, EventArgs e) {
      // With no method selected (-1), neither branch runs and no message is shown.
      int index = this.cb_CalcMethod.SelectedIndex;
      if (index == 0) { // 一般診断法
        // Refreshed before reporting, so the message matches the text boxes as they are now.
        this.UpdateCheckMemo_Gene();
        if (this.CheckMemo_Gene.Any()) {
          string Ret = "以下の項目を設定して下さい。\r\n\r\n";
          foreach (var elem in this.CheckMemo_Gene) {
            Ret += string.Format(" ・{0}\r\n", elem);
          }
          MessageBox.Show(Ret, "注記事項:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        } else {
          MessageBox.Show("必要項目は全て設定済です。", "注記事項:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      } else if (index > 0) {
        if (this.CheckMemo_Preci.Any()) {
          string Ret = "以下の項目を設定して下さい。\r\n\r\n";
          foreach (var elem in this.CheckMemo_Preci) {
            Ret += string.Format(" ・{0}\r\n", elem);
          }
          MessageBox.Show(Ret, "注記事項:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        } else {
          MessageBox.Show("必要項目は全て設定済です。", "注記事項:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    /// <summary>
    /// CADボタンのクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bt_CAD_Click(object sender, EventArgs e) {
      if (this.CAD_Set == false) {
        MessageBox.Show("CADデータが不十分です。\r\n外周ライン、面材又は筋交いデータを確認して下さい。", "CAD:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      } else {
        MessageBox.Show("必要項目は全て設定済です。", "CAD:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// 劣化度のクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bt_Degr_Click(object sender, EventArgs e) {
      if (this.degradation_State.All(d => d == 0)) {
        // 現況劣化度と補強劣化度を設定済
        MessageBox.Show("必要項目は全て設定済です。", "劣化度:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Information);
      } else {
        // Reaching here means at least one slot is 1. If slot 0 is entered, only the reinforcement
        // degradation is missing.
        if (this.degradation_State[0] == 0) {
          // 現況劣化度が設定済
          MessageBox.Show("補強劣化度は未設定です。", "劣化度:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        } else {
          // Slot 0 is unentered; only the current degradation is named, even when slot 1 is also
          // missing.
          MessageBox.Show("現況劣化度は未設定です。", "劣化度:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }

    /// <summary>
    /// Ai法の荷重等の設定のクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bt_Ai_Click(object sender, EventArgs e) {
      // Each entry in the list is shown as one bullet under the positive-value instruction.
      if (this.CheckAiWeightInfo.Any()) {
        string Ret2 = "Ai法の荷重等の設定では各値に0を超える数値を入力して下さい。\r\n以下の項目を設定して下さい。\r\n\r\n";
        foreach (var elem in this.CheckAiWeightInfo) {
          Ret2 += string.Format(" ・{0}\r\n", elem);
        }
        MessageBox.Show(Ret2, "Ai法荷重等:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      } else {
        MessageBox.Show("必要項目は全て設定済です。", "Ai法荷重等:設定項目のチェック", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }
    #endregion ボタンイベント（概要フォーム、注記事項、CAD、劣化度、Ai）
    /// <summary>
    /// Polls the overview form's completeness with the same rule as CheckAll, backing off to 10 s
    /// once complete and returning to 3 s while items are missing.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e) {
      if (HouseOverviewForm
                .instance
                .ovElemCheck
                .Where(d => d.Effective)
                .Count(d => d.Setting == false) == 0) {
        this.bt_OvForm.Text = "概要フォーム";
        this.bt_OvForm.ForeColor = System.Drawing.Color.Black;
        this.timer1.Interval = 10000;
      } else {
        this.bt_OvForm.Text = "概要フォーム(設定中)";
        this.bt_OvForm.ForeColor = System.Drawing.Color.Red;
        this.timer1.Interval = 3000;
      }
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      // Disposes designer-created components such as timer1.
      if(disposing&&(this.components!=null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigationWindow));
      this.lb_CalcMethod = new System.Windows.Forms.Label();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.label1 = new System.Windows.Forms.Label();
      this.cb_CalcMethod = new System.Windows.Forms.ComboBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.bt_OvForm = new System.Windows.Forms.Button();
      this.bt_Anotation = new System.Windows.Forms.Button();
      this.bt_CAD = new System.Windows.Forms.Button();
      this.bt_Degr = new System.Windows.Forms.Button();
      this.bt_Ai = new System.Windows.Forms.Button();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.tableLayoutPanel2.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lb_CalcMethod
      // 
      this.lb_CalcMethod.AutoSize = true;
      this.lb_CalcMethod.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.lb_CalcMethod.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lb_CalcMethod.Font = new System.Drawing.Font("ＭＳ ゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.lb_CalcMethod.ForeColor = System.Drawing.Color.Red;
      this.lb_CalcMethod.Location = new System.Drawing.Point(5, 48);
      this.lb_CalcMethod.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.lb_CalcMethod.Name = "lb_CalcMethod";
      this.lb_CalcMethod.Size = new System.Drawing.Size(345, 69);
      this.lb_CalcMethod.TabIndex = 5;
      this.lb_CalcMethod.Text = "text";
      this.lb_CalcMethod.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
      this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.cb_CalcMethod, 1, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(2, 2);
      this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(1);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(351, 44);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label1.Location = new System.Drawing.Point(2, 1);
      this.label1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(67, 42);
      this.label1.TabIndex = 1;
      this.label1.Text = "診断法";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // cb_CalcMethod
      // 
      this.cb_CalcMethod.Dock = System.Windows.Forms.DockStyle.Fill;
      this.cb_CalcMethod.DropDownHeight = 120;
      this.cb_CalcMethod.FormattingEnabled = true;
      this.cb_CalcMethod.IntegralHeight = false;
      this.cb_CalcMethod.ItemHeight = 15;
      this.cb_CalcMethod.Items.AddRange(new object[] {
            "一般診断法",
            "精密診断法1（精算法）",
            "精密診断法1（Ai法）"});
      this.cb_CalcMethod.Location = new System.Drawing.Point(72, 11);
      this.cb_CalcMethod.Margin = new System.Windows.Forms.Padding(1, 10, 1, 1);
      this.cb_CalcMethod.Name = "cb_CalcMethod";
      this.cb_CalcMethod.Size = new System.Drawing.Size(277, 23);
      this.cb_CalcMethod.TabIndex = 0;
      this.cb_CalcMethod.SelectedIndexChanged += new System.EventHandler(this.cb_CalcMethod_SelectedIndexChanged);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.lb_CalcMethod, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.bt_OvForm, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.bt_Anotation, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.bt_CAD, 0, 4);
      this.tableLayoutPanel1.Controls.Add(this.bt_Degr, 0, 5);
      this.tableLayoutPanel1.Controls.Add(this.bt_Ai, 0, 6);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 7;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(355, 584);
      this.tableLayoutPanel1.TabIndex = 2;
      // 
      // bt_OvForm
      // 
      this.bt_OvForm.Dock = System.Windows.Forms.DockStyle.Fill;
      this.bt_OvForm.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.bt_OvForm.Location = new System.Drawing.Point(4, 121);
      this.bt_OvForm.Name = "bt_OvForm";
      this.bt_OvForm.Size = new System.Drawing.Size(347, 86);
      this.bt_OvForm.TabIndex = 6;
      this.bt_OvForm.Text = "概要フォーム";
      this.bt_OvForm.UseVisualStyleBackColor = true;
      this.bt_OvForm.Click += new System.EventHandler(this.bt_OvForm_Click);
      // 
      // bt_Anotation
      // 
      this.bt_Anotation.Dock = System.Windows.Forms.DockStyle.Fill;
      this.bt_Anotation.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.bt_Anotation.Location = new System.Drawing.Point(4, 214);
      this.bt_Anotation.Name = "bt_Anotation";
      this.bt_Anotation.Size = new System.Drawing.Size(347, 86);
      this.bt_Anotation.TabIndex = 7;
      this.bt_Anotation.Text = "注記事項";
      this.bt_Anotation.UseVisualStyleBackColor = true;
      this.bt_Anotation.Click += new System.EventHandler(this.bt_Anotation_Click);
      // 
      // bt_CAD
      // 
      this.bt_CAD.Dock = System.Windows.Forms.DockStyle.Fill;
      this.bt_CAD.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.bt_CAD.ForeColor = System.Drawing.Color.Black;
      this.bt_CAD.Location = new System.Drawing.Point(4, 307);
      this.bt_CAD.Name = "bt_CAD";
      this.bt_CAD.Size = new System.Drawing.Size(347, 86);
      this.bt_CAD.TabIndex = 8;
      this.bt_CAD.Text = "CAD";
      this.bt_CAD.UseVisualStyleBackColor = true;
      this.bt_CAD.Click += new System.EventHandler(this.bt_CAD_Click);
      // 
      // bt_Degr
      // 
      this.bt_Degr.Dock = System.Windows.Forms.DockStyle.Fill;
      this.bt_Degr.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.bt_Degr.Location = new System.Drawing.Point(4, 400);
      this.bt_Degr.Name = "bt_Degr";
      this.bt_Degr.Size = new System.Drawing.Size(347, 86);
      this.bt_Degr.TabIndex = 9;
      this.bt_Degr.Text = "劣化度";
      this.bt_Degr.UseVisualStyleBackColor = true;
      this.bt_Degr.Click += new System.EventHandler(this.bt_Degr_Click);
      // 
      // bt_Ai
      // 
      this.bt_Ai.Dock = System.Windows.Forms.DockStyle.Fill;
      this.bt_Ai.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.bt_Ai.Location = new System.Drawing.Point(4, 493);
      this.bt_Ai.Name = "bt_Ai";
      this.bt_Ai.Size = new System.Drawing.Size(347, 87);
      this.bt_Ai.TabIndex = 10;
      this.bt_Ai.Text = "Ai法:荷重等の設定";
      this.bt_Ai.UseVisualStyleBackColor = true;
      this.bt_Ai.Click += new System.EventHandler(this.bt_Ai_Click);
      // 
      // timer1
      // 
      this.timer1.Interval = 3000;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // NavigationWindow
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(355, 584);
      this.ControlBox = false;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "NavigationWindow";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ナビゲーションウィンドウ";
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lb_CalcMethod;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Label label1;
    /// <summary>
    /// Its item order (general, precise, Ai) is the index mapping every SelectedIndex check in this
    /// class relies on.
    /// </summary>
    public System.Windows.Forms.ComboBox cb_CalcMethod;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button bt_OvForm;
    private System.Windows.Forms.Button bt_Anotation;
    private System.Windows.Forms.Button bt_CAD;
    private System.Windows.Forms.Button bt_Degr;
    private System.Windows.Forms.Button bt_Ai;
    private System.Windows.Forms.Timer timer1;
  }

  /// <summary>
  /// Name/flag pair for one general-method annotation item; Effective is true once its memo text
  /// box on the overview form is non-empty.
  /// </summary>
  public class StateDegradation_Gene {
    public string Name;
    public bool Effective;
  }
}
