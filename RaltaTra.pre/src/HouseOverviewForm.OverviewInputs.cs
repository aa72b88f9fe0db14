/*
 * Handles the building-overview inputs of the form. Each combo-box or text handler validates its
 * selection and writes the derived value into DocumentManager settings or the CAD editor e_cad. It
 * also marks the matching ovElemCheck entry as set, cleared, effective or not effective. Init
 * returns every input to the unselected state while IsPreparation is true, which suppresses the
 * story-reduction prompt and the deterioration-grade check that handlers would otherwise run. The
 * calculation method decides which inputs and check items are active, and story count switches the
 * second-floor inputs and the CAD story count. Arch type, story and mixed-structure changes
 * re-initialise preWForm and push its weights through SetPrecisionWeightToDocumentManager.
 */
using RaltaTra.pre.LorbeVex;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace RaltaTra.pre
{
    public partial class HouseOverviewForm : Form
    {
        /// <summary>
        /// Resets every overview input to its blank state; called by the reset menu and by
        /// NewData_NoCheck. Combo boxes are first given a real index and then set to -1, because
        /// SelectedIndexChanged fires only when the index actually changes. Without the first pass,
        /// a box already at -1 would not run its handler's unset branch, and its check item would
        /// keep a stale Setting.
        /// </summary>
        public void Init()
        {
            // Handlers triggered by the assignments below check this flag, so no confirmation
            // dialog or deterioration check pops up during the reset.
            IsPreparation = true;

            // サンプルモデルを開いた時や、再作成時に、すべてのコンボボックスの選択設定を行う。
            navigation.cb_CalcMethod.SelectedIndex = 1;
            // Default spec before the arch-type handler runs; NewData_NoCheck later maps this
            // field to a weight rank of 0, 1 or 2.
            buildingSpec_ = BuildingSpec.veryheavy;
            cb_ArchType.SelectedIndex = 1;
            cb_MixedRCorS.SelectedIndex = 1;
            cb_StairWellOver4m.SelectedIndex = 1;
            cb_JointSpec.SelectedIndex = 2;
            cb_FloorSpec.SelectedIndex = 1;
            cb_Story.SelectedIndex = 1;            
            combx_AreaCoefficientZ.SelectedIndex = 3;
            combx_SnowDepth.SelectedIndex = 0;
            combx_FloorPlane.SelectedIndex = 0;
            combx_RoofPlane.SelectedIndex = 0;
            combx_BracePlane.SelectedIndex = 0;
            combx_KoyauraProjectedArea_2F.SelectedIndex = 0;
            combx_KoyauraProjectedArea_1F.SelectedIndex = 0;

            // 「未入力」に設定するコンボボックス。
            navigation.cb_CalcMethod.SelectedIndex = -1;
            cb_ArchType.SelectedIndex = -1;
            cb_MixedRCorS.SelectedIndex = -1;
            cb_StairWellOver4m.SelectedIndex = -1;
            cb_JointSpec.SelectedIndex = -1;
            cb_FloorSpec.SelectedIndex = -1;
            cb_Story.SelectedIndex = -1;            
            combx_AreaCoefficientZ.SelectedIndex = -1;
            cb_BuildingAge.SelectedIndex = -1;
            combx_EraName.SelectedIndex = -1;
            // The year list is rebuilt from scratch with only the unknown entry; the era handler
            // later replaces it when an era is chosen.
            combx_YearBuilded.Items.Clear();
            var cinfo = new CultureInfo("ja-JP", true);
            cinfo.DateTimeFormat.Calendar = new JapaneseCalendar();
            this.combx_YearBuilded.Items.Add("不明");
            combx_SnowDepth.SelectedIndex = -1;
            combx_FloorPlane.SelectedIndex = -1;
            combx_RoofPlane.SelectedIndex = -1;
            combx_BracePlane.SelectedIndex = -1;            
            combx_KoyauraProjectedArea_2F.SelectedIndex = -1;            
            combx_KoyauraProjectedArea_1F.SelectedIndex = -1;
            cb_KoyauraInnerHeight_1F.SelectedIndex = -1;
            cb_KoyauraInnerHeight_2F.SelectedIndex = -1;
            cb_SEdge_1F.SelectedIndex = -1;
            cb_SEdge_2F.SelectedIndex = -1;
            cb_GroundState.SelectedIndex = -1;
            cb_GeoState.SelectedIndex = -1;
            cb_BaseState.SelectedIndex = -1;

            // Free-text fields are emptied directly since they carry no check-item bookkeeping
            // here.
            tbx_ArchName.Text = string.Empty;
            tbx_ClientName.Text = string.Empty;
            tbx_SurveyDate.Text = string.Empty;
            tbx_Address.Text = string.Empty;

            combx_BuildingUse.SelectedIndex = -1;
            // The free-text building use is only editable for use index 2, so it starts disabled
            // along with the unset use selection.
            tb_BuildingUse.Enabled = false;
            tb_GroundStateMemo.Text = "";
            tb_GeoStateMemo.Text = "";
            tb_BaseStateMemo.Text = "";
            tb_OtherMemo.Text = "";
            tbx_FloorMagnification.Text = "";
            tbx_RoofMagnification.Text = "";
            tbx_BraceMagnification.Text = "";
            tb_RoofSpec.Text = "";           
            tb_OWallSpec.Text = "";
            tb_IWallSpec.Text = "";

            // サンプルモデル画像を消して枠を閉じる。
            if (mcExample != null)
            {
                // The sample image window is closed and the reference dropped, so a later check of
                // mcExample against null sees no open sample.
                mcExample.Close();
                mcExample = null;
            }
            // Check items are reinitialised after all the controls are blank, so handler side
            // effects above cannot leave set flags behind.
            InitCheckElem();
            // -1 marks the deterioration grade as unset in the CAD editor, matching the reset
            // combo boxes.
            e_cad.SetDeteriorationGrade(-1);
            e_cad.Set_FormIcon = this.Icon;

            // 初期設定が終わったので、IsPreparationをfalseに戻します。
            IsPreparation = false;

            // 現状何も機能しないので、非表示。
            動画モデル作成テストToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// このフォームの表示・非表示が切り替わった時に呼ばれます。
        /// 結局ナビの設定を行うことがほとんどのためnavigationを表示非表示を対応づけます。
        /// </summary>
        private void HouseOverviewForm_VisibleChanged(object sender, EventArgs e)
        {
            // ナビの表示・非表示を設定。通常はインスタンス化した時点で表示です。
            navigation.Visible = Visible;
            // The CAD validation is only re-pushed on show, not on hide, since hiding needs
            // nothing from the navigation.
            if (Visible)
            {
                // 表示した時にCAD整形を行わせたいので、値を変化させる。
                navigation.CAD_Set = e_cad.DataValidation;
            }
        }

        /// <summary>
        /// 劣化度設定用メニュー項目　「現況診断」
        /// </summary>
        private void 現況診断用ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the existing-condition deterioration dialog (slot 0).
            SpoilFormSet(0);
            // The navigation flag is true when any existence score in the slot-0 form is positive.
            // It runs even if SpoilFormSet returned early on a contradiction, and then reflects
            // the scores already stored.
            navigation.UpdateCheckDegradation(0, spoiledForm[0].ExistenceScore.Sum() > 0);
        }

        /// <summary>
        /// 劣化度設定用メニュー項目　「補強診断」
        /// </summary>
        private void 補強診断用ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the existing-condition item but for slot 1, whose result goes to the
            // reinforcement deterioration values.
            SpoilFormSet(1);
            navigation.UpdateCheckDegradation(1, spoiledForm[1].ExistenceScore.Sum() > 0);

        }

        /// <summary>
        /// 劣化度の設定を表す枠を呼び出して、noに対応した劣化度を設定する。
        /// </summary>
        private void SpoilFormSet(int no)
        {
            // 築年数に関するチェック
            int year;
            // The year combo holds numbers or the unknown entry; hasYear is false for the latter,
            // so the numeric checks below are skipped for it.
            bool hasYear = int.TryParse(combx_YearBuilded.Text, out year);
            // Rejects building-age index 0 when the completion year is Heisei 10 or earlier; for
            // example Heisei 8 with index 0 shows the error and opens no dialog.
            if (combx_EraName.Text == "平成" && hasYear && year <= 10 && cb_BuildingAge.SelectedIndex == 0)
            {
                MessageBox.Show("築年数と竣工年が矛盾するため劣化度を設定できません。", "建物概要の入力", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The same rule for Western years: 1998 or earlier with building-age index 0 is
            // rejected, for example 1995.
            if(combx_EraName.Text == "西暦" && hasYear && year <= 1998 && cb_BuildingAge.SelectedIndex == 0)
            {
                MessageBox.Show("築年数と竣工年が矛盾するため劣化度を設定できません。", "建物概要の入力", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // For these eras, including the unknown one, building-age index 0 is always rejected,
            // whatever the year.
            if(combx_EraName.Text == "昭和" || combx_EraName.Text == "明治" || combx_EraName.Text == "大正" || combx_EraName.Text == "不明")
            {
                if(cb_BuildingAge.SelectedIndex == 0)
                {
                    MessageBox.Show("築年数と竣工年が矛盾するため劣化度を設定できません。", "建物概要の入力", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The overview form is hidden while the modal deterioration dialog is open and shown
            // again once the dialog closes.
            this.Visible = false;
            spoiledForm[no].ShowDialog();
            if (no == 0)
            {
                // Slot 0 feeds the existing-condition deterioration values and any other slot
                // feeds the reinforcement ones. The result is copied after ShowDialog returns,
                // whatever button closed it.
                e_cad._documentManager.SetdKExisting(spoiledForm[no].spoiledPointD);
            }
            else
            {
                e_cad._documentManager.SetdKReinforce(spoiledForm[no].spoiledPointD);
            }
            this.Visible = true;
        }

        /// <summary>
        /// 計算方法の設定
        /// </summary>
        public void CalcMethod_SelectedIndexChanged()
        {
            // 新規作成時の初期値以外が選ばれたら、精密または保有水平耐力の値を取得する。
            if (navigation.cb_CalcMethod.SelectedIndex < 0)
            {
                // With no method chosen, every method-dependent menu and input is disabled and
                // nothing else is updated.
                精密診断Ai法重量と高さの設定ToolStripMenuItem.Enabled = false;
                劣化度ToolStripMenuItem.Enabled = false;
                cADToolStripMenuItem.Enabled = false;
                bn_PrecisionComment.Enabled = false;
                tbx_FloorMagnification.Enabled = false;
                tbx_RoofMagnification.Enabled = false;
                tbx_BraceMagnification.Enabled = false;
                combx_FloorPlane.Enabled = false;
                combx_RoofPlane.Enabled = false;
                combx_BracePlane.Enabled = false;
                gr_FloorSpec.Enabled = false;
                return;
            }

            if (navigation.cb_CalcMethod.SelectedIndex == 0)
            {
                // Index 0 sets Standard mode with the Precise QR method and keeps the floor-spec
                // group active.
                DocumentManager.CheckMode = CheckModes.Standard;
                DocumentManager.CheckMethod = DocumentManager.CheckQrMethods.Precise;
                cADToolStripMenuItem.Enabled = true;
                tbx_FloorMagnification.Enabled = false;
                tbx_RoofMagnification.Enabled = false;
                tbx_BraceMagnification.Enabled = false;
                combx_FloorPlane.Enabled = false;
                combx_RoofPlane.Enabled = false;
                combx_BracePlane.Enabled = false;
                gr_FloorSpec.Enabled = true;
                精密診断Ai法重量と高さの設定ToolStripMenuItem.Enabled = false;
                tabControl1.Enabled = true;
                bn_PrecisionComment.Enabled = false;
                劣化度ToolStripMenuItem.Enabled = true;
                // Items 28 and 29 (floor-spec selections) count toward completeness for this
                // method, while the diaphragm items 30–32 do not; the other branch reverses this.
                ovElemCheck[28].Effective = true;
                ovElemCheck[29].Effective = true;
                ovElemCheck[30].Effective = false;
                ovElemCheck[31].Effective = false;
                ovElemCheck[32].Effective = false;
            }
            else  // 補強診断または精密診断
            {
                cADToolStripMenuItem.Enabled = true;
                gr_FloorSpec.Enabled = false;
                DocumentManager.CheckMode = CheckModes.Precise;
                // Index 1 gives the Precise QR method and index 2 gives AI. The AI-weight menu
                // below is enabled only for AI.
                DocumentManager.CheckMethod = navigation.cb_CalcMethod.SelectedIndex == 1 ? DocumentManager.CheckQrMethods.Precise : DocumentManager.CheckQrMethods.AI;
                // The deterioration-grade check runs only on a user choice, not during Init, and
                // only while the default grade is still unset (-1, as set by NewData_NoCheck).
                if (!IsPreparation && DocumentManager.DefaultDeteriorationGrade < 0) 
                {
                    e_cad.CheckDeteriorationGrade();
                }
                tbx_FloorMagnification.Enabled = true;
                tbx_RoofMagnification.Enabled = true;
                tbx_BraceMagnification.Enabled = true;
                combx_FloorPlane.Enabled = true;
                combx_RoofPlane.Enabled = true;
                combx_BracePlane.Enabled = true;
                精密診断Ai法重量と高さの設定ToolStripMenuItem.Enabled = DocumentManager.CheckMethod == DocumentManager.CheckQrMethods.AI;
                tabControl1.Enabled = false;
                bn_PrecisionComment.Enabled = true;
                劣化度ToolStripMenuItem.Enabled = false;
                ovElemCheck[28].Effective = false;
                ovElemCheck[29].Effective = false;
                ovElemCheck[30].Effective = true;
                ovElemCheck[31].Effective = true;
                ovElemCheck[32].Effective = true;
            }

            if (navigation.cb_CalcMethod.SelectedIndex >= 1)
            {
                // Runs the comment form's automatic checks first, so the NonEffective_elem list
                // read on the next line is current.
                preCommentForm.CheckState();        // 各種自動チェックをここで実行。                

                // ナビの不適合項目欄を更新
                navigation.UppdateCheckMemo_Preci(preCommentForm.NonEffective_elem.ToList());
                // The AI weight-distribution summary is only relevant to index 2, the AI method.
                if (navigation.cb_CalcMethod.SelectedIndex == 2)
                {
                    // ナビの補正を除くAi分布設定の欄も更新
                    navigation.UpdateCheckAiWeightInfo(preWForm.NonEffectiveValues());
                }
            }
            return;
        }

        /// <summary>
        /// 階数設定の変更を行う。
        /// </summary>
        private bool ChangheStory_check(int st_)
        {
            // The document's current count, not the combo box, is the reference; this matters when
            // the combo already shows the new value.
            int now_story = Document.Instance.StoryCount;
            bool ans = true;
            if (now_story > st_)
            {
                // Example: the document has 2 stories and the user picks single story, so st_ is
                // 1, 2 > 1, and the OK/Cancel prompt appears.
                ans = MessageBox.Show(string.Format("{0}階より上部のCADデータが有る場合、削除します。", st_), "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
                if (!ans)
                {
                    /// こっから下はサンプル名と建物概要設定の整合性が取れていない場合合わせる。
                    IsPreparation = true;
                    switch (now_story)
                    {
                        case 1:
                            cb_Story.SelectedIndex = 0;
                            cb_KoyauraInnerHeight_1F.Enabled = true;
                            cb_KoyauraInnerHeight_2F.Enabled = false;
                            combx_KoyauraProjectedArea_1F.Enabled = true;
                            combx_KoyauraProjectedArea_2F.Enabled = false;
                            cb_SEdge_2F.Enabled = false;
                            // Setting 0 then -1 forces a real index change, so the mixed-structure
                            // handler runs its unset branch, as in Init.
                            cb_MixedRCorS.SelectedIndex = 0;
                            cb_MixedRCorS.SelectedIndex = -1;
                            break;
                        case 2:
                            // Restores the two-story selection and enables the second-floor inputs
                            // to match a two-story document.
                            cb_Story.SelectedIndex = 1;
                            cb_KoyauraInnerHeight_1F.Enabled = true;
                            cb_KoyauraInnerHeight_2F.Enabled = true;
                            combx_KoyauraProjectedArea_1F.Enabled = true;
                            combx_KoyauraProjectedArea_2F.Enabled = true;
                            cb_SEdge_2F.Enabled = true;
                            break;
                    }
                    IsPreparation = false;
                }
            }
            return ans;
        }

        /// <summary>
        /// 「階数」項目が変更された時の処理
        /// </summary>
        private void cb_Story_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 初期値に戻したら戻す
            if (cb_Story.SelectedIndex < 0) { return; }

            // Index -1 returned above, so only 0 and 1 are handled; a declined confirmation also
            // returns before item 8 is marked set.
            if (cb_Story.SelectedIndex == 0)
            {
                // 平屋ならCADデータの削除も行う。再オープン時,2階の情報は削除されるのでCADデータの削除は不要です。
                if (!IsPreparation && cb_Story.SelectedIndex == 0)
                {
                    if (!ChangheStory_check(1))
                    { return; }
                }
                // A single-story building has no mixed structure; the 0 then -1 pair forces the
                // unset handler to run before the box is disabled.
                cb_MixedRCorS.SelectedIndex = 0;
                cb_MixedRCorS.SelectedIndex = -1;
                cb_MixedRCorS.Enabled = false;
                cb_KoyauraInnerHeight_1F.Enabled = true;
                cb_KoyauraInnerHeight_2F.Enabled = false;
                combx_KoyauraProjectedArea_1F.Enabled = true;
                combx_KoyauraProjectedArea_2F.Enabled = false;
                cb_SEdge_2F.Enabled = false;
                // The CAD editor's story count is changed only after the confirmation, so
                // cancelling leaves the CAD data untouched.
                e_cad.StoryCountChange(1);

                int sp_ = 0;
                // Maps arch type to the weight rank: index 0 gives 0, index 2 gives 2 and index 1
                // gives 1.
                sp_ = cb_ArchType.SelectedIndex == 0 ? 0 : cb_ArchType.SelectedIndex == 2 ? 2 : 1;
                // The weight form is rebuilt for the new story count and its weights are pushed to
                // DocumentManager in that order.
                preWForm.Init(sp_);
                SetPrecisionWeightToDocumentManager();
                // Items 9, 23, 25 and 27 (mixed structure and second-floor attic inputs) stop
                // counting toward completeness for a single-story building.
                ovElemCheck[9].Effective = false; ovElemCheck[23].Effective = false; ovElemCheck[25].Effective = false; ovElemCheck[27].Effective = false;
            }
            else if (cb_Story.SelectedIndex == 1)
            {
                // 二階建てを選択したら、二階データ作成に必要なデータを作成しておく
                if (!IsPreparation && cb_Story.SelectedIndex == 1)
                {
                    // Going to two stories never lowers the count, so ChangheStory_check returns
                    // true here without a prompt.
                    if (!ChangheStory_check(2))
                    { return; }
                }
                cb_MixedRCorS.Enabled = true;
                cb_KoyauraInnerHeight_1F.Enabled = true;
                cb_KoyauraInnerHeight_2F.Enabled = true;
                combx_KoyauraProjectedArea_1F.Enabled = true;
                combx_KoyauraProjectedArea_2F.Enabled = true;
                cb_SEdge_2F.Enabled = true;
                e_cad.StoryCountChange(2);

                int sp_ = 0;
                // The arch-type rank uses the same mapping as in the single-story branch.
                sp_ = cb_ArchType.SelectedIndex == 0 ? 0 : cb_ArchType.SelectedIndex == 2 ? 2 : 1;
                preWForm.Init(sp_);
                SetPrecisionWeightToDocumentManager();
                ovElemCheck[9].Effective = true; ovElemCheck[23].Effective = true; ovElemCheck[25].Effective = true; ovElemCheck[27].Effective = true;
            }
            // Reached by both branches unless the confirmation was declined.
            ovElemCheck[8].Setting = true;
        }

        /// <summary>
        /// 竣工年の年号設定が変更された時に呼ばれます。
        /// SelectionChangedだと呼ばれないことがあるとのこと
        /// </summary>
        private void combx_EraName_SelectionChangeCommitted2()
        {
            // 西暦が選ばれたら1900～現在までのリストを作成する
            if (combx_EraName.Text == "西暦")
            {
                combx_YearBuilded.Items.Clear();
                DateTime now = DateTime.Today;
                object[] array = Enumerable.Range(1900, now.Year - 1900 + 1)
                    .Select(x => x.ToString()).ToArray();
                combx_YearBuilded.Items.AddRange(array);
            }
            // 平成が選ばれたら1～31年のリストを作成する
            else if (combx_EraName.Text == "平成")
            {
                combx_YearBuilded.Items.Clear();
                object[] array = Enumerable.Range(1, 31)
                    .Select(x => x.ToString()).ToArray();
                combx_YearBuilded.Items.AddRange(array);
            }
            // 昭和が選ばれたら1～63年のリストを作成する
            else if (combx_EraName.Text == "昭和")
            {
                combx_YearBuilded.Items.Clear();
                object[] array = Enumerable.Range(1, 63)
                    .Select(x => x.ToString()).ToArray();
                combx_YearBuilded.Items.AddRange(array);
            }
            // 大正が選ばれたら1～14年のリストを作成する
            else if (combx_EraName.Text == "大正")
            {
                combx_YearBuilded.Items.Clear();
                object[] array = Enumerable.Range(1, 14)
                    .Select(x => x.ToString()).ToArray();
                combx_YearBuilded.Items.AddRange(array);
            }
            else if (combx_EraName.Text == "明治")
            {
                combx_YearBuilded.Items.Clear();
                object[] array = Enumerable.Range(1, 44)
                    .Select(x => x.ToString()).ToArray();
                combx_YearBuilded.Items.AddRange(array);
            }
            // 「不明」が選ばれたらリストを「不明」だけにする
            else if (combx_EraName.Text == "不明")
            {
                combx_YearBuilded.Items.Clear();
                combx_YearBuilded.Items.Add("不明");
            }
        }

        /// <summary>
        /// 「MixedRCorS」が項目選択された時の処理
        /// </summary>
        private void cb_MixedRCorS_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_MixedRCorS.SelectedIndex < 0)
            {
                ovElemCheck[9].Setting = false;
                return;
            }

            // The rank mapping matches the story handler: arch index 0 → 0, 2 → 2, anything else
            // (including -1) → 1.
            int sp_ = 0;
            sp_ = cb_ArchType.SelectedIndex == 0 ? 0 : cb_ArchType.SelectedIndex == 2 ? 2 : 1;
            preWForm.Init(sp_);
            SetPrecisionWeightToDocumentManager();

            // 「１・２階が混構造の場合、床の協力効果を考慮した耐力要素の割り増し係数β」をチェック
            DocumentManager.IsHybrid = (cb_MixedRCorS.SelectedIndex == 1) && (cb_Story.SelectedIndex == 1);
            // 木造の場合の壁仕様を設定
            if (DocumentManager.DataClass == DocumentData.DataClasses.Existing)
            {
                e_cad.SetWallSpecComboBox();
            }
            ovElemCheck[9].Setting = true;
            // The CAD form data is refreshed before the navigation reads DataValidation and reruns
            // CheckAll.
            e_cad.SetFormDatas(true);
            navigation.CAD_Set = e_cad.DataValidation;
            navigation.CheckAll();
        }

        /// <summary>
        /// 「地域係数 Z」が項目選択された時の処理
        /// </summary>
        private void combx_AreaCoefficientZ_SelectedValueChanged(object sender, EventArgs e)
        {
            if (combx_AreaCoefficientZ.SelectedIndex < 0)
            {
                ovElemCheck[16].Setting = false;
                return;
            }

            ovElemCheck[16].Setting = true;// 値が空の場合はエラー
            // The assignment happens inside the condition, so the value is stored whether or not
            // the warning shows. The 1.01 threshold means 1.0 passes silently while, for example,
            // 1.2 triggers the warning.
            if ((DocumentManager.FactorZ = float.Parse(this.combx_AreaCoefficientZ.Text)) > 1.01) // 1.0 = 付近の数値なので。
            {
                // 1を越える係数の場合
                MessageBox.Show("地域係数Zに1.0を超えた値が設定されています。\r\nこの状態で診断書を出力する場合は別途資料を添付して下さい。",
                    "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// ch_IsSnowChecked_CheckedChangedの代わり
        /// </summary>
        private void combx_SnowDepth_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idx = combx_SnowDepth.SelectedIndex;
            if (idx < 0)
            {
                ovElemCheck[17].Setting = false;
                return;
            }

            ovElemCheck[17].Setting = true;
            // Index 0 → 0 m; index 1 → 1.0 m; each later index adds 0.1 m, so index 4 → 1.3 m.
            float dp = idx == 0 ? 0f : (1f + (idx - 1) * 0.1f);
            // Every index of 1 or more yields at least 1.0, so the flag is true for any depth
            // other than index 0.
            DocumentManager.IsSnowRegion = dp > 0.99999f;   // 浮動小数点の誤差を考慮して、0.99999fと比較しています。
            DocumentManager.SnowDepth = dp;
        }

        /// <summary>
        /// CAD部分の精密診断に渡すAi分布の値を設定する。0:軽い建物,1:重い建物,2:非常に重い建物
        /// </summary>
        /// <param name="no_">設定項目</param>
        private void SetCADWeightRank(int no_)
        {
            DocumentManager.WeightRank = no_;
        }

        /// <summary>
        /// 「建て方」が項目選択された時の処理
        /// </summary>
        private void cb_ArchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int arch = cb_ArchType.SelectedIndex;
            if (arch < 0)
            {
                ovElemCheck[12].Setting = false;
                return;
            }

            ovElemCheck[12].Setting = true;

            if (arch == 0)
            {
                SetCADWeightRank(0);
                buildingSpec_ = (BuildingSpec.light);
                preWForm.Init(0);
            }
            else if (arch == 1)
            {
                SetCADWeightRank(1);
                buildingSpec_ = (BuildingSpec.heavy);
                preWForm.Init(1);
            }
            else if (arch == 2)
            {
                SetCADWeightRank(2);
                buildingSpec_ = (BuildingSpec.veryheavy);
                preWForm.Init(2);
            }
            // Weights are pushed after preWForm.Init so DocumentManager gets the re-initialised
            // values; an index above 2 only pushes the current weights.
            SetPrecisionWeightToDocumentManager();
        }

        /// <summary>
        /// 床仕様をCADに設定し、チェックを行う。
        /// </summary>
        /// <param name="val_">床仕様の項目で何番目が選ばれたか</param>
        private void SetCadFloorSpec(int val_)
        {
            DocumentManager.SlabGrade = val_;
            e_cad.Check();
        }

        /// <summary>
        /// 「垂れ壁・腰壁に架かる床スラブ」が項目選択された時の処理
        /// </summary>
        private void cb_FloorSpec_SelectedIndexChanged(object sender, EventArgs e)
        {
            int sp = cb_FloorSpec.SelectedIndex;
            if (sp < 0)
            {
                ovElemCheck[28].Setting = false;
                return;
            }

            ovElemCheck[28].Setting = true;
            // Example: with stairwell option 0, floor index 0 becomes grade 1 and 1 becomes 2,
            // while index 2 stays 2. The stairwell handler computes the same capped result.
            if (sp <= 1)
            {
                // 現段階で「垂れ壁、腰壁なし」を選択していたら、腰壁や垂れ壁を考慮しない場合の選択と同じ値にする
                if (cb_StairWellOver4m.SelectedIndex == 0)
                { sp++; }
            }
            SetCadFloorSpec(sp);
        }

        /// <summary>
        /// 「床仕様（腰壁・垂れ壁を考慮）」が項目選択された時の処理
        /// </summary>
        private void cb_StairWellOver4m_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_StairWellOver4m.SelectedIndex < 0) { return; }

            int value_ = cb_StairWellOver4m.SelectedIndex;
            if (value_ < 0)
            {
                ovElemCheck[29].Setting = false;
                return;
            }

            ovElemCheck[29].Setting = true;
            // Read before the adjustment; when the floor spec is unset (-1) the grade passed on is
            // 0 for option 0 and -1 otherwise.
            int floor_ = cb_FloorSpec.SelectedIndex;
            if (value_ >= 0)
            {
                if (cb_StairWellOver4m.SelectedIndex == 0)
                {
                    // 腰壁や垂れ壁を考慮する床仕様を考慮しない場合は、考慮する場合に１を足して値を調整する。ただし、壁なしを除く
                    value_ = floor_ + 1; if (value_ > 2) { value_ = 2; }
                }
                else
                {
                    // それ以外はそのままの値を用いる。
                    value_ = floor_;
                }
                SetCadFloorSpec(value_);
            }
        }

        /// <summary>
        /// 「2階床面積に対する屋根裏物置等の投影面積の割合」が項目選択された時の処理
        /// </summary>
        private void combx_KoyauraProjectedArea_2F_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (combx_KoyauraProjectedArea_2F.SelectedIndex < 0)
            {
                ovElemCheck[23].Setting = false;
                return;
            }

            ovElemCheck[23].Setting = true;

            // If the text does not parse, the exception is swallowed and the ratio is stored as 0.
            double val = 0;
            try
            {
                val = double.Parse(combx_KoyauraProjectedArea_2F.Text);
            }
            catch (Exception)
            {

            }

            DocumentManager.AtticStoreRoomRatio[1] = val;
        }

        /// <summary>
        /// 「１階床面積に対する屋根裏物置等の投影面積の割合」が項目選択された時の処理
        /// </summary>
        private void combx_KoyauraProjectedArea_1F_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (combx_KoyauraProjectedArea_1F.SelectedIndex < 0)
            {
                ovElemCheck[22].Setting = false;
                return;
            }

            ovElemCheck[22].Setting = true;
            double val = 0;
            try
            {
                val = double.Parse(combx_KoyauraProjectedArea_1F.Text);
            }
            catch (Exception)
            {

            }
            DocumentManager.AtticStoreRoomRatio[0] = val;
        }

        /// <summary>
        /// 「１階　小屋裏物置等の天井高」が項目選択された時の処理
        /// </summary>
        private void cb_KoyauraInnerHeight_1F_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_KoyauraInnerHeight_1F.SelectedIndex < 0)
            {
                ovElemCheck[24].Setting = false;
                return;
            }

            ovElemCheck[24].Setting = true;
            double val = double.Parse(cb_KoyauraInnerHeight_1F.Text);
            DocumentManager.AtticStoreRoomHeight[0] = val;
        }

        /// <summary>
        ///  「２階　小屋裏物置等の天井高」が項目選択された時の処理
        /// </summary>
        private void cb_KoyauraInnerHeight_2F_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_KoyauraInnerHeight_2F.SelectedIndex < 0)
            {
                ovElemCheck[25].Setting = false;
                return;
            }

            ovElemCheck[25].Setting = true;
            double val = double.Parse(cb_KoyauraInnerHeight_2F.Text);
            DocumentManager.AtticStoreRoomHeight[1] = val;
        }
        /// <summary>
        /// The label click handlers below only show explanatory message boxes and change no state.
        /// </summary>
        private void lb_YearBuilded_Click(object sender, EventArgs e)
        {
            MessageBox.Show("\u3000｢劣化度による低減係数｣の計算方法が異なるため、築１０年未満か、築１０年以上かを必ず選択してください。又、竣工年不明の場合は入力しなくてもかまいません。",
                "竣工年入力の解説", MessageBoxButtons.OK, MessageBoxIcon.Information); // Error以外の時には、Informationを使う。IconError非推奨。
        }

        private void lb_ArchiSpec_Click(object sender, EventArgs e)
        {
            MessageBox.Show("屋根の仕様を目安に｢軽い建物｣｢重い建物｣｢非常に重い建物｣に分類します。分類により｢必要耐力｣の値が異なります。\r\n実状に合わせて安全側に設定して下さい。",
                "建物仕様", MessageBoxButtons.OK, MessageBoxIcon.Information); // Error以外の時には、Informationを使う。IconError非推奨。
        }

        private void lb_WeakGround_Click(object sender, EventArgs e)
        {
            MessageBox.Show("\u3000軟弱地盤割増では、地盤が非常に悪い場合に｢必要耐力｣を割り増します。地盤が非常に悪い場合には｢1.5｣を、それ以外の場合\r\nには｢1.0｣を選択します。",
                "軟弱地盤割増の解説", MessageBoxButtons.OK, MessageBoxIcon.Information); // Error以外の時には、Informationを使う。IconError非推奨。
        }

        private void lb_ShapeCoefficient_Click(object sender, EventArgs e)
        {
            MessageBox.Show("\u3000建物の短辺の幅が4.0ｍ未満の短い場\r\n合には、｢必要耐力｣を割り増します。",
                "形状割増係数の解説", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        private void lb_SnowDepth_Click(object sender, EventArgs e)
        {
            MessageBox.Show("\u3000多雪区域では積雪深により｢必要耐力｣が割り増されます。積雪割増は、積雪1～2ｍの場合は｢0.39Ｚ｣にて行います。ただし、雪下ろしの状況に応じて、積雪深さを1ｍまで減らすことができます。",
                "積雪深さの解説", MessageBoxButtons.OK, MessageBoxIcon.Information); // Error以外の時には、Informationを使う。IconError非推奨。

        }

        /// <summary>
        /// Stores the floor diaphragm spec and shows its magnification with two decimals, for
        /// example 1.5 as "1.50". Items must be DiaphragmSpec objects, because as yields null
        /// otherwise and reading Mag would then throw.
        /// </summary>
        private void combx_FloorPlane_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (combx_FloorPlane.SelectedIndex < 0)
            {
                ovElemCheck[30].Setting = false;
                return;
            }

            ovElemCheck[30].Setting = true;
            var val = combx_FloorPlane.SelectedItem as DiaphragmSpec;
            this.tbx_FloorMagnification.Text = val.Mag.ToString("0.00");
            DocumentManager.FloorSpec = val;
        }

        /// <summary>
        /// Same as the floor handler for the roof diaphragm, check item 31.
        /// </summary>
        private void combx_RoofPlane_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (combx_RoofPlane.SelectedIndex < 0)
            {
                ovElemCheck[31].Setting = false;
                return;
            }

            ovElemCheck[31].Setting = true;
            var val = combx_RoofPlane.SelectedItem as DiaphragmSpec;
            this.tbx_RoofMagnification.Text = val.Mag.ToString("0.00");
            DocumentManager.RoofSpec = val;
        }

        /// <summary>
        /// Same for the angle-brace spec, check item 32.
        /// </summary>
        private void combx_BracePlane_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (combx_BracePlane.SelectedIndex < 0)
            {
                ovElemCheck[32].Setting = false;
                return;
            }

            ovElemCheck[32].Setting = true;
            var val = combx_BracePlane.SelectedItem as DiaphragmSpec;
            this.tbx_BraceMagnification.Text = val.Mag.ToString("0.00");
            DocumentManager.AngleBraceSpec = val;
        }

        private void combx_EraName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the era clears the year selection (its handler clears check item 7) and then
            // rebuilds the year list, so a year from the old era is never kept.
            this.combx_YearBuilded.SelectedIndex = -1;
            this.combx_EraName_SelectionChangeCommitted2();
            // Item 6 counts as set exactly when an era is chosen; clearing the era unsets it.
            ovElemCheck[6].Setting = combx_EraName.SelectedIndex >= 0;
        }

        private void combx_YearBuilded_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Item 7 is set whenever any year entry is chosen, including the unknown entry.
            ovElemCheck[7].Setting = combx_YearBuilded.SelectedIndex >= 0;
        }

        /// <summary>
        /// 「建物用途」のコンボボックスの項目を選択した時の処理
        /// </summary>
        private void combx_BuildingUse_SelectedIndexChanged(object sender, EventArgs e)
        {
            ovElemCheck[10].Setting = combx_BuildingUse.SelectedIndex >= 0;
            this.tb_BuildingUse.Enabled = this.combx_BuildingUse.SelectedIndex == 2;
            ovElemCheck[11].Effective = (this.combx_BuildingUse.SelectedIndex == 2);
            if (ovElemCheck[11].Effective)
            {
                ovElemCheck[11].Setting = tb_BuildingUse.Text.Trim().Length > 0;
            }
        }

        private void tb_BuildingUse_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty. This runs even while item 11 is not effective,
            // keeping its Setting current for a later switch to index 2.
            ovElemCheck[11].Setting = tb_BuildingUse.Text.Trim().Length > 0;
        }
        private void lb_HelpKoyauraCheck_Click(object sender, EventArgs e)
        {
            MessageBox.Show("\u3000小屋裏物置などの最高天井高≦1.4m に該当しない場合は、投影面積を床面積に算入しません。",
                "小屋裏物置などの投影面積の算入の解説", MessageBoxButtons.OK, MessageBoxIcon.None);

        }

        private void lb_HelpProjectedArea_Click(object sender, EventArgs e)
        {
            MessageBox.Show("\u3000投影面積の床面積に対する割合の合計が1/8以下の場合、床面積に算入しません。",
                "小屋裏物置などの投影面積の算入条件の解説", MessageBoxButtons.OK, MessageBoxIcon.None);
        }
        private void デフォルトに戻すToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Init runs only on OK; cancelling leaves the inputs unchanged.
            if (MessageBox.Show("建物概要フォームデータを初期値に戻します", "初期化", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                Init();
            }
        }
        private void 新規作成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // NewData is the variant with a confirmation step, while NewData_NoCheck below does
            // the reset itself.
            NewData();
        }
        /// <summary>
        /// 質問なしに、新規データに更新する作業を行う関数
        /// </summary>
        private void NewData_NoCheck()
        {
            // Clearing the path in both the form and the CAD editor means the new data has no file
            // to save over.
            workFilePath = string.Empty;
            e_cad.WorkFilePath = workFilePath;
            Init();     // 色々初期設定のためサンプル表示を除外。

            // 住宅仕様を設定。
            int spe = 2;
            // Maps the spec left after Init to a weight rank: light → 0, very heavy → 2, any other
            // value → 1.
            if (buildingSpec_ == BuildingSpec.light)
            {
                spe = 0;
            }
            else if (buildingSpec_ == BuildingSpec.veryheavy)
            {
                spe = 2;
            }
            else
            {
                spe = 1;
            }
            preWForm.Init(spe);
            preCommentForm.Init();
            // Every deterioration form is reset before SetdKFromSpoiledForms copies their values
            // into the document, so the document receives the fresh values.
            foreach (var i in spoiledForm)
            {
                i.Init();
            }
            SetdKFromSpoiledForms();
            e_cad.AccessNewFile();
            // Reset to -1 so that the next Precise or AI method choice runs
            // CheckDeteriorationGrade again.
            DocumentManager.DefaultDeteriorationGrade = -1;
            // The navigation and status bar are refreshed last, after all the data they show has
            // been reset.
            this.navigation.Init();
            StatusBarLabelUpDate();

        }
    }
}
