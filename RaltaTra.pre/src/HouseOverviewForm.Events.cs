/*
 * Holds the event handlers of the house overview form. Each handler copies a combo-box or text-box
 * choice into DocumentManager settings and sets the matching ovElemCheck entry, so other code can
 * tell which overview items are filled in. Sub-dialogs are shown modally while this form is
 * hidden; their values are then read back and navigation is refreshed. The movie-model menu
 * command runs Check_MovieInfo first. It then builds the report and validates both the existing
 * and the reinforced memo data, and only after both pass does it write check files into a "check"
 * folder under the working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre
{
    /// <summary>
    /// 診断データの概要を設定するクラス。
    /// </summary>
    public partial class HouseOverviewForm : Form
    {
        /// <summary>
        /// 短辺長さの裏コマンド用
        /// </summary>
        private void SetShortSideLengthToDocumentManager()
        {
            // Maps the first-floor selection to a short-side length: index 0 gives 3.9, 1 gives 5
            // and 2 gives 6.1. Any other index, including -1 when nothing is selected, stores -1.
            // Slot 0 holds the first floor and slot 1 the second.
            switch (cb_SEdge_1F.SelectedIndex)
            {
                case 0:
                    DocumentManager.ShortSideLength[0] = 3.9;
                    break;
                case 1:
                    DocumentManager.ShortSideLength[0] = 5;
                    break;
                case 2:
                    DocumentManager.ShortSideLength[0] = 6.1;
                    break;
                default:
                    DocumentManager.ShortSideLength[0] = -1;
                    break;
            }
            // The second floor uses the same index-to-length mapping but is stored in slot 1,
            // independent of the first-floor choice.
            switch (cb_SEdge_2F.SelectedIndex)
            {
                case 0:
                    DocumentManager.ShortSideLength[1] = 3.9;
                    break;
                case 1:
                    DocumentManager.ShortSideLength[1] = 5;
                    break;
                case 2:
                    DocumentManager.ShortSideLength[1] = 6.1;
                    break;
                default:
                    DocumentManager.ShortSideLength[1] = -1;
                    break;
            }
        }
        /// <summary>
        /// CADEvents2.dllのメインフォームを閉じるイベントです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleCadClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// CADEvent2.DLLの出力場所
        /// </summary>
        public string WorkURL
        {
            // Returns the workURL field as it is; this property never assigns it.
            get { return workURL; }
        }

        #region イベント処理
        /// <summary>設定Menu:精密診断で　WidthForm を開く</summary>
        private void 精密診断Ai法重量と高さの設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The form is hidden while the weight dialog is modal and shown again when it closes.
            // The ShowDialog result is not checked, so the values are copied back however the
            // dialog was closed.
            Visible = false;
            preWForm.ShowDialog(this);
            Visible = true;
            // The weights must be copied into DocumentManager before navigation is updated with
            // the dialog's list of non-effective values.
            SetPrecisionWeightToDocumentManager();
            navigation.UpdateCheckAiWeightInfo(preWForm.NonEffectiveValues());
        }

        /// <summary>地盤調査方法</summary>
        private void cb_GroundState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative index means nothing is selected. It clears check item 18 and returns
            // before the ground factor and condition in DocumentManager are touched.
            if (cb_GroundState.SelectedIndex < 0)
            {
                ovElemCheck[18].Setting = false;
                return;
            }
            ovElemCheck[18].Setting = true;

            // These defaults (condition 3, factor 1.5) are set before the switch; the default case
            // sets the same values again.
            g_condition = 3;
            softGroundFactor = 1.5;

            // Example: index 3 gives g_condition 2 and factor 1.5, while index 0 gives g_condition
            // 1 and factor 1.0.
            switch (cb_GroundState.SelectedIndex)
            {
                case 0:
                    g_condition = 1;
                    softGroundFactor = 1.0;
                    break;
                case 1:
                    g_condition = 2;
                    softGroundFactor = 1.0;
                    break;
                case 2:
                    g_condition = 2;
                    softGroundFactor = 1.0;
                    break;
                case 3:
                    g_condition = 2;
                    softGroundFactor = 1.5;
                    break;
                case 4:
                    g_condition = 2;
                    softGroundFactor = 1.5;
                    break;
                case 5:
                    g_condition = 3;
                    softGroundFactor = 1.5;
                    break;
                case 6:
                    g_condition = 2;
                    softGroundFactor = 1.5;
                    break;
                case 7:
                    g_condition = 3;
                    softGroundFactor = 1.5;
                    break;
                case 8:
                    g_condition = 2;
                    softGroundFactor = 1.5;
                    break;
                default:
                    g_condition = 3;
                    softGroundFactor = 1.5;
                    break;
            }
            // Factor 1.5 exceeds the 1.1 threshold and marks very soft ground, while 1.0 does not.
            // GroundCondition is stored zero-based, so g_condition 2 is saved as 1.
            DocumentManager.SoftGroundFactor = softGroundFactor;
            DocumentManager.IsVerySoftGround = softGroundFactor > 1.1;
            DocumentManager.GroundCondition = g_condition - 1;
        }

        private void bn_PrecisionComment_Click(object sender, EventArgs e)
        {
            // Uses the same hide, show-modal, re-show sequence as the weight dialog. CheckState
            // runs after the dialog closes so that NonEffective_elem reflects the user's edits.
            Visible = false;
            preCommentForm.ShowDialog(this);
            Visible = true;

            preCommentForm.CheckState();

            // Passes a copy of the non-effective elements as a list to the precise-memo check in
            // navigation.
            navigation.UppdateCheckMemo_Preci(preCommentForm.NonEffective_elem.ToList());
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With calculation method 0, tab 4 cannot be selected: choosing it snaps back to the
            // last remembered tab. Any other tab is remembered. Setting SelectedIndex raises this
            // handler again, and the re-entry stores the restored index.
            if (navigation.cb_CalcMethod.SelectedIndex == 0)
            {
                if (tabControl1.SelectedIndex == 4)// ４ページ確認メモタブ
                {   // 強制　現在のindex に差し戻す動作をさせる
                    tabControl1.SelectedIndex = tabControlSelectNo;
                }else
                {
                    tabControlSelectNo = tabControl1.SelectedIndex;
                }
            }else
            {
                // Any other calculation method pins the control to tab 4 and records 4 as the
                // remembered tab.
                tabControl1.SelectedIndex = 4;
                tabControlSelectNo = 4;
            }



        }

        #endregion

        private void a工法データの設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The message reports the current state. Answering Yes flips the flag rather than
            // asking for a value, and DocumentManager mirrors it; answering No changes nothing.
            var message = HasA_MethodDB ? "A工法データが設定されています。\r\n" : "A工法データが設定されていません。\r\n";
            var result = MessageBox.Show(
                $"{message}設定を変更しますか?",
                "A工法データの取得",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                HasA_MethodDB = !HasA_MethodDB;
                DocumentManager.EnabledTypeAMethod = HasA_MethodDB;
            }
        }

        #region イベント処理
        /// <summary>仕様グレード</summary>
        private void cb_JointSpec_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, check item 21 is cleared and the stored grade is left as it was.
            if (cb_JointSpec.SelectedIndex < 0)
            {
                ovElemCheck[21].Setting = false;
                return;
            }
            ovElemCheck[21].Setting = true;

            // Index 0 is grade First and index 1 is grade Second. Anything else stores Third.
            switch (cb_JointSpec.SelectedIndex)
            {
                case 0:
                    DocumentManager.PillarJointGrade = LorbeVex.Data.PillarJointGrade.First;
                    break;
                case 1:
                    DocumentManager.PillarJointGrade = LorbeVex.Data.PillarJointGrade.Second;
                    break;
                default:
                    DocumentManager.PillarJointGrade = LorbeVex.Data.PillarJointGrade.Third;
                    break;
            }
        }
        #endregion


        /// <summary>地盤</summary>
        private void cb_GeoState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only check item 19 is updated; this handler writes nothing to DocumentManager.
            ovElemCheck[19].Setting = cb_GeoState.SelectedIndex >= 0;
        }

        /// <summary>外壁仕様</summary>
        private void bt_MCExample_Click(object sender, EventArgs e)
        {
            // Any example window already open is closed and dropped before a new modeless one is
            // shown, so mcExample refers to one window at most.
            if (mcExample != null)
            {
                mcExample.Close();
                mcExample = null;
            }

            mcExample = new MaterialCombinationExample_Form();
            mcExample.Show(this);
        }

        private void tabControl1_MouseHover(object sender, EventArgs e)
        {
            // The general memo is refreshed on hover only when the tab control is enabled and
            // calculation method 0 is selected.
            if (!tabControl1.Enabled)
                return;

            if (navigation.cb_CalcMethod.SelectedIndex != 0)
                return;

            navigation.UpdateCheckMemo_Gene();
        }
        private void tb_OWallSpec_TextChanged(object sender, EventArgs e)
        {
            // Text made only of whitespace counts as empty after Trim. The text fields feed check
            // items 13, 14, 15, 0, 1, 2 and 3 in this order.
            ovElemCheck[13].Setting = (tb_OWallSpec.Text.Trim().Length > 0);
        }

        private void tb_IWallSpec_TextChanged(object sender, EventArgs e)
        {
            ovElemCheck[14].Setting = (tb_IWallSpec.Text.Trim().Length > 0);
        }

        private void tb_RoofSpec_TextChanged(object sender, EventArgs e)
        {
            ovElemCheck[15].Setting = (tb_RoofSpec.Text.Trim().Length > 0);
        }

        private void tbx_ArchName_TextChanged(object sender, EventArgs e)
        {
            ovElemCheck[0].Setting = (tbx_ArchName.Text.Trim().Length > 0);
        }

        private void tbx_ClientName_TextChanged(object sender, EventArgs e)
        {
            ovElemCheck[1].Setting = (tbx_ClientName.Text.Trim().Length > 0);
        }

        private void tbx_SurveyDate_TextChanged(object sender, EventArgs e)
        {
            ovElemCheck[2].Setting = (tbx_SurveyDate.Text.Trim().Length > 0);
        }

        private void tbx_Address_TextChanged(object sender, EventArgs e)
        {
            ovElemCheck[3].Setting = (tbx_Address.Text.Trim().Length > 0);
        }

        private void cb_BuildingAge_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Check item 5 is set whenever any building age is selected.
            ovElemCheck[5].Setting = cb_BuildingAge.SelectedIndex >= 0;
        }



        /// <summary>
        /// 動画計算データチェック
        /// </summary>
        private bool Check_MovieInfo()
        {
            // Checks run in order, and the first failure shows a warning and returns false. Index
            // 1 of the mixed-structure combo is rejected first.
            if (cb_MixedRCorS.SelectedIndex == 1)
            {
                MessageBox.Show("混構造は対象外になります。\r\n" +
                                        "本機能は混構造以外でご利用下さい。", "警告",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // GetIsNetworkAvailable only reports whether some network interface is up, so this
            // check does not prove the internet can be reached.
            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()) {
                MessageBox.Show("現在、インターネットへの接続が出来ませんでした。\r\n" +
                                        "データを送る為にインターネットの接続が必要です。\r\n" +
                                        "お手数ですが、確認をお願いします。", "インターネット接続確認",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // A negative CheckAll result means required settings are missing for any calculation
            // method.
            int chk_all = navigation.CheckAll();
            if (chk_all < 0)
            {
                MessageBox.Show("設定項目が不十分なため、出力は出来ません。\r\n" +
                                        "ナビゲーションウィンドウの各ボタンを押してメッセージを確認して下さい。", "警告",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Stops here when the CAD data fails its own validation, which the message ties to the
            // outline, panels or braces.
            if (!e_cad.DataValidation)
            {
                MessageBox.Show("CADデータが不十分です。\r\n外周ライン、面材又は筋交いデータを確認して下さい。", "警告",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Only for method 0 do results 1 and 2 fail. Per the messages, 1 means reinforcement
            // data is missing and 2 means existing-state data is missing; other methods accept
            // both.
            if (navigation.cb_CalcMethod.SelectedIndex == 0)
            {
                if (chk_all == 1)
                {
                    MessageBox.Show("補強診断の情報が不足しています。\r\n" +
                                        "現況、補強両方の情報が必要になります。", "警告",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if(chk_all == 2)
                {
                    MessageBox.Show("現況診断の情報が不足しています。\r\n" +
                                        "現況、補強両方の情報が必要になります。", "警告",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;

        }

        private void 動画モデル作成テストToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 入力チェック
            if (!Check_MovieInfo()) return;

            // Stays true for method 0. For any other method the precise report gets the selected
            // index and the flag becomes false.
            bool isGeneral = true;

            // 一般診断
            if (navigation.cb_CalcMethod.SelectedIndex == 0)
            {
                // 一般診断モデルの作成
                e_cad.MakeReport_General();
            }
            else
            {
                // 精密診断情報の出力
                e_cad.MakeReport_Precise(navigation.cb_CalcMethod.SelectedIndex);
                isGeneral = false;
            }

            // The story count is 2 only when the combo text matches the two-story label exactly;
            // any other text gives 1.
            int story = cb_Story.Text == "２階建て" ? 2 : 1;


            // チェックフォルダの作成
            if (!System.IO.Directory.Exists("check"))
                System.IO.Directory.CreateDirectory("check");


            List<string> list_ = new List<string>();
            string path = @"check\info_all.txt";


            var doll_ = e_cad.document.DataList.ToList();

            list_.Clear();
            doll_.ForEach(d => { list_.Add(d.ToString()); });

            // For method 0, the general-precise memo of the existing-state checker is chosen; any
            // other method switches to its precise memo.
            var look_memo = e_cad._documentManager.ExistingChecker.ReportMemo_GenePrecise;

            if (navigation.cb_CalcMethod.SelectedIndex != 0) { // 精密のMemoに読み変え
                look_memo = e_cad._documentManager.ExistingChecker.ReportMemo_Precise;
            }

            // CheckData returns a list of problem messages. If the list is not empty, the list is
            // shown and the command stops before any model file is written.
            var fd = new MovieCalcFrameInfo() { Name = "exist", Story = story, IsGeneral = isGeneral };
            fd.SetData(look_memo);
            list_.Clear();
            list_ = fd.CheckData();

            if (list_.Any()) {
                MessageBox.Show("現況モデル\r\n" + string.Join("\r\n", list_) + "\r\n" +
                    $" モデルを確認して下さい。動画作成手続きを中止します。", "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //計算に渡すデータが正しいかチェック　補強とMemo側の情報と渡されているデータの整合性確認
            var look_memogd = e_cad._documentManager.ReinforceChecker.ReportMemo_GenePrecise;

            if (navigation.cb_CalcMethod.SelectedIndex != 0) { // 精密のMemoに読み変え
                look_memogd = e_cad._documentManager.ReinforceChecker.ReportMemo_Precise;
            }

            var gd = new MovieCalcFrameInfo() { Name = "reinf", Story = story, IsGeneral = isGeneral };
            list_.Clear();
            gd.SetData(look_memogd);
            list_ = gd.CheckData();
            if (list_.Any()) {
                MessageBox.Show("補強モデル\r\n" + string.Join("\r\n", list_) + "\r\n" +
                    $" モデルを確認して下さい。動画作成手続きを中止します。", "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // The model files are written only after both the existing and reinforced checks pass.
            // Each write replaces the earlier file at the same path.
            path = @"check\calcModel_exist.txt";
            CheckOutData(path, fd.OutModelInfo());
            path = @"check\calcModel_reinf.txt";
            CheckOutData(path, gd.OutModelInfo());

            // モデルの内容をtxtで格納する
            path = @"check\model.txt";
            e_cad.WriteModelData(path);
            // モデルの内容をxml/txmlで格納する
            path = @"check\model.txml";
            // Saves the whole model to model.txml with both boolean options set to false.
            SaveAll( path, false, false);
        }

        private void CheckOutData(string path_, List<string> data_)
        {

            // The false argument overwrites rather than appends. Text is written in Shift_JIS, one
            // entry per line, and the using block closes the file even when a write throws.
            using (StreamWriter sw = new StreamWriter(path_, false, System.Text.Encoding.GetEncoding("Shift_jis")))
            {
                data_.ForEach(d => {
                    sw.WriteLine(d);
                });
            }
        }

        /// <summary>
        /// 精密診断専用のデータ取得メソッド
        /// </summary>
        private void SetPrecisionWeightToDocumentManager()
        {
            // Copies seven values from the weight dialog. It is called right after the dialog
            // closes, so DocumentManager holds the latest entries.
            DocumentManager.StoryHeight = preWForm.StoryHeight;
            DocumentManager.RoofLoad = preWForm.Roof_W;
            DocumentManager.ExternalWallLoad = preWForm.OuterWall_W;
            DocumentManager.InternalWallLoad = preWForm.InnerWall_W;
            DocumentManager.FloorLoad = preWForm.Floor_W;
            DocumentManager.LiveLoad = preWForm.LiveLoad;
            DocumentManager.HouseHeight = preWForm.BuildingHeight;
        }


        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose call when the container exists;
            // the base class dispose always runs afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
