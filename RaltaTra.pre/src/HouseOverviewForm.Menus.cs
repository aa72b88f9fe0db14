/*
 * Handles the overview form's file, help and tool menus: new data, opening and saving encrypted
 * project files, starting the CAD form, and building the diagnosis report. Opening a file runs
 * FileDataInit and then LoadFile. LoadFile decrypts the file into an XmlDocument, passes each
 * section to LoadDoc, the spoiled forms, preWForm, preCommentForm and e_cad, and then picks
 * workFilePath from the user type. Each save writes plain data to a "_00" sibling with SaveAll,
 * encrypts it to the final path and deletes the temporary file. The path is then recorded in a
 * lastWorkPath text file, which HouseOverviewForm_Load reads at startup. Whenever workFilePath
 * changes, e_cad.WorkFilePath is set to the same value.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Text;

using RaltaTra.pre.ReportMaker;
using RaltaTra.pre.LorbeVex.UI;

using System.Diagnostics;

namespace RaltaTra.pre
{
    public partial class HouseOverviewForm : Form
    {
        #region ファイルオープン

        /// <summary>
        /// 新規データ作成
        /// </summary>
        /// <returns>戻り値</returns>
        bool NewData()
        {
            // Yes runs the Save dialog before resetting, and No resets without saving. Cancel
            // leaves all state as it is and returns false. The reset still runs if the user
            // cancels the Save dialog after answering Yes.
            DialogResult isOK = MessageBox.Show("開いているファイルを閉じ、作業ファイルの設定を解除します。\r\n作業ファイルを保存しますか?"
                                                 , "初期化", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            bool ret = false;
            if (isOK != DialogResult.Cancel)
            {
                if (isOK == DialogResult.Yes)
                {
                    Save();
                }
                // Once workFilePath is empty, the overwrite-save handler falls back to the Save
                // dialog, so the next save must choose a new file name.
                workFilePath = string.Empty;
                e_cad.WorkFilePath = workFilePath;
                Init();
                // Maps buildingSpec_ to the value passed to preWForm.Init: light gives 0,
                // veryheavy gives 2, and any other spec gives 1.
                int spojudge = 2;
                if (buildingSpec_ == BuildingSpec.light)
                {
                    spojudge = 0;
                }
                else if (buildingSpec_ == BuildingSpec.veryheavy)
                {
                    spojudge = 2;
                }
                else
                {
                    spojudge = 1;
                }
                preWForm.Init(spojudge);
                preCommentForm.Init();
                foreach (SpoiledCheckForm f in spoiledForm)
                {
                    f.Init();
                }
                // After the spoiled forms are reset, their reduction coefficients are passed again
                // to the document manager, so the diagnosis stops using the coefficients of the
                // file that was closed.
                SetdKFromSpoiledForms();
                e_cad.AccessNewFile();
                ret = true;

                // The default deterioration grade is reset to -1 along with the rest of the state
                // for the new data.
                DocumentManager.DefaultDeteriorationGrade = -1;

                navigation.Init();
            }
            // Runs on Cancel as well, so the status bar is refreshed whichever button was pressed.
            StatusBarLabelUpDate();
            return ret ;
        }

        /// <summary>
        /// ファイルメニューの開くボタンクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void 開くOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These locals differ from the backupPath field. backupPath_ holds the path of an
            // automatically created corrected file and stays empty unless AskAboutIllegalBoards
            // returns 0. The code after the dialog treats an empty value as "no corrected file".
            string backupPath_ = string.Empty;
            string bdoubt_ = string.Empty;
            string splitOrgElem_ = string.Empty;
            string splitModifyElem_ = string.Empty;
            if (MessageBox.Show("既存ファイル開きますか? \r\n現在開いているファイルを保存していない場合"
                               + "はキャンセルボタンでフォームに戻り保存して下さい。"
                , "ファイルを開く"
                , MessageBoxButtons.OKCancel
                , MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }

            // The filter starts as .txml only and becomes .kxml in JBDP-only mode. userTypeNo 1
            // then replaces it with .txml and .fxml, and userTypeNo 3 with all three extensions.
            OpenFileDialog fdlg = new OpenFileDialog();
            fdlg.InitialDirectory = workURL;
            fdlg.Filter = "T.S.ファイル(*.txml)|*.txml";
            if (IsJBDP && FileFormat_JBDP_Only)
            {
                fdlg.Filter = "達人診断R1ファイル(*.kxml)|*.kxml";
            }
            switch (Program.userTypeNo)
            {
                case 1:
                    fdlg.Filter = "       T.S.ファイル(*.txml;*.fxml)|*.txml;*.fxml";
                    break;
                case 3:
                    fdlg.Filter = "           達人診断(All)ファイル(*.txml;*.kxml;*.fxml)"
                        + "|*.txml;*.kxml;*.fxml";
                    break;
            }

            // answer starts at 1, so a cancelled dialog still goes to navigation.CheckAll. Only a
            // return of -1 from AskAboutIllegalBoards discards the data through NewData_NoCheck.
            int answer = 1;
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                // バックアップファイルを開いた場合の対応
                if (fdlg.FileName.Equals(backupPath))
                {
                    MessageBox.Show("バックアップファイルを読込みました。\r\n作業ファイル名は設定していない状態で開始します。"
                        , "確認"
                        , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
                    workFilePath = string.Empty;
                }
                FileDataInit();
                IsPreparation = true ;
                LoadFile(fdlg.FileName);
                // LoadFile sets workFilePath to the path it opened, so the backup case has to
                // clear it again after loading.
                if (fdlg.FileName.Equals(backupPath)) { workFilePath = string.Empty; e_cad.WorkFilePath = workFilePath; StatusBarLabelUpDate(); }

                splitOrgElem_ = string.Empty;
                splitModifyElem_ = string.Empty;
                // AskAboutIllegalBoards returns the split element lists through its out
                // parameters. A result of 0 starts the automatic corrected file and -1 discards
                // the data. Any other value keeps the data as loaded.
                answer = e_cad.AskAboutIllegalBoards(out splitOrgElem_, out splitModifyElem_);
                if (answer == 0)
                {
                    // 自動で修正ファイルを作成する
                    string dtstring;
                    // 重複がないファイル名を取得
                    do
                    {
                        // The stamp is the year, then two-digit month, day, hour, minute and
                        // second, then the milliseconds without padding. The extension is the text
                        // after the last dot of the opened file name. The loop repeats while that
                        // file exists, and each pass takes a fresh timestamp. The list file shares
                        // the stamp, but its own existence is not checked.
                        DateTime date_ = DateTime.Now;
                        dtstring = string.Format("{0}{1:00}{2:00}{3:00}{4:00}{5:00}{6}",
                            date_.Year, date_.Month, date_.Day,
                            date_.Hour, date_.Minute, date_.Second,
                            date_.Millisecond);
                        backupPath_ = string.Format("{0}\\修正の自動作成ファイル_{1}.{2}", workURL, dtstring,
                            fdlg.FileName.Split('.').Last());

                        bdoubt_ = string.Format("{0}\\分割面材一覧_{1}.txt", workURL, dtstring);
                    } while (File.Exists(backupPath_));
                }
            }
            // The working directory is restored because file dialogs can change it. IsPreparation
            // is cleared whether or not a file was chosen.
            Directory.SetCurrentDirectory(myCurrentDirectory);
            IsPreparation = false;
            if (answer != -1)
            {
                // This also runs when the dialog was cancelled, because answer is still 1 in that
                // case.
                navigation.CheckAll();
                // 自動修正ファイルを作成した場合の見直しメッセージ関連
                if (backupPath_ != string.Empty)
                {
                    // AutoSave writes the current data to backupPath_ and switches workFilePath to
                    // it. The file is then loaded again, so the form shows exactly what was saved.
                    if (AutoSave(backupPath_))
                    {
                        // 自動作成したファイルを読込み保存しているファイル名を当該に変更
                        FileDataInit();
                        LoadFile(backupPath_);
                        MessageBox.Show(string.Format(
                              "自動で修正ファイルを作成しました。作業ファイルを変更します。\r\n作業ファイル: {0}"
                            + "\r\n\r\n変更内容はファイル: {1} に出力します。", backupPath_, bdoubt_)
                            , "確認"
                            , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);

                        // The list text holds the split-board lines for existing diagnosis, then
                        // for reinforcement design. It is written in Shift_JIS, and any file of
                        // the same name is overwritten.
                        string txt;
                        txt = "データ修正に伴い分割された面材の一覧\r\n\r\n";
                        txt += "矢印左側は分割前の面材要素を表し，右側は中間柱の位置で分割された面材要素を表す。\r\n\r\n";
                        txt += "・既存診断での分割面材一覧\r\n";
                        txt += splitOrgElem_;
                        txt += "\r\n";
                        txt += "・補強設計での分割面材一覧\r\n";
                        txt += splitModifyElem_;
                        using (StreamWriter sw = new StreamWriter(bdoubt_, false, Encoding.GetEncoding("Shift_jis")))
                        {
                            // 書込み
                            sw.Write(txt);
                        }
                    }
                    else
                    {
                        MessageBox.Show("自動修正ファイルの作成に失敗しました。\r\nお手数ですが、現状でファイル名"
                                + "を変更して保存して下さい。" , "警告"
                            , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // If AutoSave fails, the handler returns without writing the list file.
                        // The user is asked to save under another name by hand.
                        return;
                    }
                }
            }
            else
            {
                NewData_NoCheck();
            }
        }

        /// <summary>
        /// Performs the same reset as NewData, but without a prompt or a status refresh. preWForm
        /// is always initialised with 2 here; LoadFile then loads the file's own weights when a
        /// PercisionWeight section exists.
        /// </summary>
        private void FileDataInit()
        {
            Init();

            preWForm.Init(2);
            preCommentForm.Init();
            foreach (SpoiledCheckForm f in spoiledForm)
            {
                f.Init();
            }
            SetdKFromSpoiledForms();
            e_cad.AccessNewFile();
        }

        /// <summary>
        /// 劣化度（現況・補強）の低減係数を診断へ渡す
        /// </summary>
        private void SetdKFromSpoiledForms()
        {
            // spoiledForm[0] supplies the coefficient for the existing state and spoiledForm[1]
            // the one for reinforcement, so the spoiled form list must hold at least two forms.
            e_cad._documentManager.SetdKExisting(spoiledForm[0].spoiledPointD);
            e_cad._documentManager.SetdKReinforce(spoiledForm[1].spoiledPointD);
        }

        /// <summary>
        /// ファイルを読込み
        /// </summary>
        /// <param name="filePath_">読込みファイルフルパス</param>
        private void LoadFile(string filePath_)
        {
            // logMessage gathers the reasons for rejecting a file. When it is not empty an
            // exception is thrown, and the general catch uses its text to choose the error
            // message.
            string logMessage = string.Empty;

            try
            {
                string readFilePath = filePath_;

                // The file is decrypted into a byte array. That array is wrapped in a MemoryStream
                // and parsed as XML, and the stream is closed once parsing is done.
                Stream stream = new MemoryStream(ChangeMyFile.ChangeMyFile.DecryptFile2(readFilePath, ""));
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(stream);
                stream.Close();

                // 概要情報の取得 -----
                XmlNodeList lst = xmldoc.GetElementsByTagName("Overview")[0].ChildNodes;

                // 1-0 他バージョンファイルの場合
                if (IsJBDP && FileFormat_JBDP_Only 
                    && !lst[0].Name.Contains("JBDP"))
                {
                    logMessage = "達人診断R1では扱えないファイルです。";
                    // The bare exception goes to the general catch, which shows the text stored in
                    // logMessage.
                    throw new Exception();
                }
                // 1-1 体験版の場合
                if (Program.userTypeNo == 0 || Program.userTypeNo == 2)
                {
                    if (lst[0].Name.Contains("TRYV"))
                    {
                        logMessage = "体験版で保存されたデータは扱えません。";
                        throw new Exception();
                    }
                }

                // LoadDoc returns error text for the overview section. Any non-empty result stops
                // the load before the CAD data is read.
                logMessage += LoadDoc(lst);
                if (!string.IsNullOrEmpty(logMessage))
                {
                    throw new Exception(logMessage);
                }

                // 劣化度評価 
                foreach (var t in new[] {
                    new {name_="SpoiledInfo0", index_ = 0},
                    new {name_="SpoiledInfo1", index_ = 1}
                })
                {
                    // Each SpoiledInfo section loads into the form at the same index, and that
                    // form's spoiledPointD is then passed on: index 0 for the existing state,
                    // index 1 for reinforcement. A missing section makes [0] null, and the
                    // ChildNodes access then throws into the general catch.
                    spoiledForm[t.index_].LoadDoc(xmldoc.GetElementsByTagName(t.name_)[0].ChildNodes);
                    if (t.index_ == 0)
                    {
                        e_cad._documentManager.SetdKExisting(spoiledForm[t.index_].spoiledPointD);
                    }
                    else
                    {
                        e_cad._documentManager.SetdKReinforce(spoiledForm[t.index_].spoiledPointD);
                    }
                }
                // 精密診断法入力/出力重量設定
                if (xmldoc.GetElementsByTagName("PercisionWeight")[0] != null)
                {
                    preWForm.LoadDoc(xmldoc.GetElementsByTagName("PercisionWeight")[0].ChildNodes);
                }
                // 精密診断法寸法比
                if (xmldoc.GetElementsByTagName("PercisionComment")[0] != null)
                {
                    preCommentForm.LoadDoc(xmldoc.GetElementsByTagName("PercisionComment")[0].ChildNodes);
                }
                // plus is 1 when the first story item is selected and 2 otherwise. It is passed
                // straight to LoadTatujin.
                int plus = cb_Story.SelectedIndex == 0 ? 1 : 2;
                // The CAD section's inner XML is split into lines after carriage returns are
                // removed. Because the first test is ss != "", the filter keeps every line that is
                // not the empty string.
                string[] readingLines = xmldoc.GetElementsByTagName("CAD")[0].InnerXml.Replace("\r", "").Split('\n');
                List<string> slist = new List<string>();
                Array.ForEach(readingLines, ss =>
                {
                    if (ss != "" || !string.IsNullOrEmpty(ss) || !string.IsNullOrWhiteSpace(ss))
                    {
                        slist.Add(ss);
                    }
                });
                e_cad.LoadTatujin(lst, plus, slist.ToArray());
                // 概要で設定した情報(重量・最短辺長)の移し先
                // 重量・最短辺長
                SetPrecisionWeightToDocumentManager();
                SetShortSideLengthToDocumentManager();
                // 寸法
                e_cad.SetFormDatas(true);
                // その他
                e_cad.OKSetting();
                if (DocumentManager.CheckMode == CheckModes.Standard)
                {
                    e_cad.MakeReport_General();
                }

                #region 達人診断バージョンの確認，違う場合バージョンチェン
                //  達人診断本体(Ver.3)はk.xmlは扱えないので，読込み時には.t.xmlに修正する．
                if (!IsJBDP && filePath_.Split('.').Last() == "kxml")
                {
                    filePath_ = uniqFileName(filePath_.Replace(".kxml", ".txml"), 5);

                    MessageBox.Show(string.Format("読込みファイル名: {0}", filePath_)
                        , "確認"
                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                #endregion
                workFilePath = filePath_;
                // userTypeNo 1 works on .fxml files. Opening house.txml sets the work path to
                // house.fxml, or to house_00001.fxml, house_00002.fxml and so on if that name
                // exists. userTypeNo 3 turns .fxml into .txml the same way. Other user types keep
                // the opened path.
                switch (Program.userTypeNo)
                {
                    case 1:
                        if (filePath_.Contains(".txml"))
                        {
                            workFilePath = filePath_.Replace(".txml", ".fxml");
                            if (File.Exists(workFilePath))
                            {
                                int num = 1;
                                string tmpPath = workFilePath.Replace(".fxml", string.Format("_{0:00000}.fxml", num++));
                                while (File.Exists(tmpPath))
                                {
                                    tmpPath = workFilePath.Replace(".fxml", string.Format("_{0:00000}.fxml", num++));
                                }
                                workFilePath = tmpPath;
                            }
                        }
                        break;
                    case 3:
                        if (filePath_.Contains(".fxml"))
                        {
                            workFilePath = filePath_.Replace(".fxml", ".txml");
                            if (File.Exists(workFilePath))
                            {
                                int num = 1;
                                string tmpPath = workFilePath.Replace(".txml", string.Format("_{0:00000}.txml", num++));
                                while (File.Exists(tmpPath))
                                {
                                    tmpPath = workFilePath.Replace(".txml", string.Format("_{0:00000}.txml", num++));
                                }
                                workFilePath = tmpPath;
                            }
                        }
                        break;
                }
                // The CAD form receives the same work path, so saves started from e_cad go to the
                // same file.
                e_cad.WorkFilePath = workFilePath;
            }
            catch (System.IO.IOException ex)
            {
                MessageBox.Show("ファイルオープンに失敗しました\n\n" + ex.Message, "エラー"
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // When logMessage contains the specific marker text, it is shown on its own.
                // Otherwise it is prefixed with the unsupported-version message and followed by
                // the exception text.
                if (logMessage.Contains("建防協版"))
                {
                    MessageBox.Show(logMessage
                        , "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("ファイル読込みに失敗しました\n\nファイルバージョンに"
                                + "対応しておりません。" + logMessage + ex.Message
                        , "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The reset matches FileDataInit, except that preWForm and preCommentForm are not
                // initialised again.
                workFilePath = string.Empty;
                Init();
                foreach (SpoiledCheckForm f in spoiledForm)
                {
                    f.Init();
                }
                SetdKFromSpoiledForms();
                e_cad.AccessNewFile();
            }

            // Runs after both success and failure. The navigation check marks are updated from
            // e_cad.DataValidation, the memos and the two degradation levels; a level counts as
            // set when its ExistenceScore sums to more than zero.
            StatusBarLabelUpDate();

            navigation.CAD_Set = e_cad.DataValidation;
            navigation.UpdateCheckMemo_Gene();
            foreach (int lv in Enumerable.Range(0, 2))
            {
                navigation.UpdateCheckDegradation(lv, spoiledForm[lv].ExistenceScore.Sum() > 0);
            }
            navigation.UppdateCheckMemo_Preci(preCommentForm.NonEffective_elem.ToList());
            // The Ai weight check is updated only when the Simple_Ai method is selected.
            if (navigation.cb_CalcMethod.SelectedIndex == (int)CalculationSpecies.Simple_Ai)
            {
                navigation.UpdateCheckAiWeightInfo(preWForm.NonEffectiveValues());
            }
        }
        #endregion

        #region ファイル保存
        /// <summary>
        /// ファイルメニューの上書き保存ボタンクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントオブジェクト</param>
        private void 上書き保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Moving focus to another control ends editing in the control that had focus, so its
            // value is taken in before the data is gathered for saving.
            this.tbx_ArchName.Focus();
            if (!string.IsNullOrEmpty(workFilePath))
            {
                try
                {
                    string tmpPath = string.Empty;
                    // The temporary name inserts "_00" before the extension, so house.txml becomes
                    // house_00.txml. .kxml is checked first for non-type-1 users, and userTypeNo 1
                    // uses .fxml.
                    if (Program.userTypeNo != 1)
                    {
                        tmpPath = workFilePath.EndsWith(".kxml") ?
                            workFilePath.Replace(".kxml", "_00.kxml")
                            : tmpPath = workFilePath.Replace(".txml", "_00.txml");
                    }
                    else
                    {
                        tmpPath = workFilePath.Replace(".fxml", "_00.fxml");
                    }
                    SaveAll(tmpPath, false);

                    // The plain file is encrypted over the work file and then deleted, so only the
                    // encrypted copy is left.
                    ChangeMyFile.ChangeMyFile.EncryptFile(tmpPath, workFilePath, "達人診断プロジェクト");
                    File.Delete(tmpPath);

                    // In JBDP mode the path is written to lastWorkPath_R1.txt, otherwise to
                    // lastWorkPath.txt. HouseOverviewForm_Load reads this file to offer the last
                    // work file at startup.
                    string appenName = IsJBDP ? "_R1" : "";
                    using (StreamWriter wr = new StreamWriter(string.Format(@"{0}\lastWorkPath{1}.txt", myCurrentDirectory, appenName)))
                    { wr.WriteLine(workFilePath); }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("データ保存に失敗しました\n\n" + ex.Message, "エラー"
                        , MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // With no work file set yet, an overwrite save behaves like Save and asks for a
                // file name.
                Save();
            }
            StatusBarLabelUpDate();
        }

        private void 達人診断R1ファイルに保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbx_ArchName.Focus();

            try
            {
                // アウトプットロジック:k.xmlではNチェックが実行する
                if (Program.userTypeNo != 3 && !e_cad.CheckLegalByNValue())
                {
                    return;
                }

                // Output goes to a .kxml sibling of the .txml work file, made unique by
                // uniqFileName. workFilePath itself does not change, so work continues on the
                // .txml file.
                string tmpPath = workFilePath.Replace(".txml", "_00.kxml");
                SaveAll(tmpPath, false, true);
                string k_txmlPath = uniqFileName(workFilePath.Replace(".txml", ".kxml"), 5);
                ChangeMyFile.ChangeMyFile.EncryptFile(tmpPath, k_txmlPath, "達人診断プロジェクト");
                File.Delete(tmpPath);

                MessageBox.Show(string.Format("保存ファイル名: {0}", k_txmlPath)
                     , "確認"
                     , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show("データ保存に失敗しました\n\n" + ex.Message, "エラー"
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns file_ unchanged if no such file exists. Otherwise it keeps the last length
        /// characters, normally the extension, and inserts a counter before them until the name is
        /// free. With length 5, a.kxml becomes a_0001.kxml, then a_0002.kxml. length must not
        /// exceed the path length.
        /// </summary>
        private string uniqFileName(string file_, int length)
        {
            string s_path = file_;
            if (File.Exists(s_path))
            {
                string left = file_.Substring(0, file_.Length - length);
                string right = file_.Substring(file_.Length - length, length);
                int num = 1;
                while (true)
                {
                    s_path = string.Format("{0}_{1:0000}{2}", left, num, right);
                    if (!File.Exists(s_path))
                    {
                        break;
                    }
                    num++;
                }
            }
            return s_path;
        }

        /// <summary>
        /// ファイルメニューの保存ボタンクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントオブジェクト</param>
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// 保存処理各ファイルの保存
        /// </summary>
        private void Save()
        {
            // The filter is .txml by default, .kxml in JBDP mode, and .fxml for userTypeNo 1,
            // which is checked last and so takes precedence.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = workURL;
            sfd.Filter = "T.S.ファイル(*.txml)|*.txml" ;
            if (IsJBDP)
            {
                sfd.Filter = "達人診断R1ファイル(*.kxml)|*.kxml";
            }
            if(Program.userTypeNo == 1)
            {
                sfd.Filter = "T.S.ファイル(*.fxml)|*.fxml";
            }
            // The dialog is shown again until a save succeeds or the user cancels. isContinue is
            // false after a save error, so the loop runs again. IsCancel records a cancel so the
            // status bar can be refreshed after the loop.
            bool isContinue = true;
            bool IsCancel = false;
            while (true)
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    string outPath = sfd.FileName;
                    // The backup file is refused as a save target, and so is any path that does
                    // not contain workURL as a substring. Either case clears the file name and
                    // shows the dialog again.
                    if (outPath.Equals(backupPath))
                    {
                        isContinue = false;
                        MessageBox.Show("バックアップファイルを設定する事は出来ません。\r\n別名を設定して下さい。"
                                       , "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        sfd.FileName = string.Empty;
                        continue;
                    }
                    if (!outPath.Contains(workURL))
                    {
                        isContinue = false;
                        MessageBox.Show("作業フォルダーの外に作業ファイルを作ることはできません。\r\n別名を設定して下さい。"
                                       , "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        sfd.FileName = string.Empty;
                        continue;
                    }
                    try
                    {
                        // オリジナルファイルを別ファイル名で作成した後、暗号化して保存するファイル名で出力し、
                        // オリジナルファイルは削除する
                        // 例　ファイル名:治具サンプル.fxml    オリジナルファイル名:治具サンプル_00.fxml
                        string tmpPath = string.Empty;
                        if (Program.userTypeNo != 1)
                        {
                            tmpPath = outPath.EndsWith(".kxml") ?
                                outPath.Replace(".kxml", "_00.kxml")
                                : tmpPath = outPath.Replace(".txml", "_00.txml");
                        }
                        else
                        {
                            tmpPath = outPath.Replace(".fxml", "_00.fxml");
                        }
                        SaveAll(tmpPath, false);

                        ChangeMyFile.ChangeMyFile.EncryptFile(tmpPath, outPath, "達人診断プロジェクト");
                        File.Delete(tmpPath);

                        // workFilePath is updated only after encryption succeeds, so a failed save
                        // keeps the previous work file.
                        workFilePath = outPath;
                        e_cad.WorkFilePath = workFilePath;
                        isContinue = true;

                        StatusBarLabelUpDate();

                        string appenName = IsJBDP ? "_R1" : "";
                        using (StreamWriter wr = new StreamWriter(string.Format(@"{0}\lastWorkPath{1}.txt", myCurrentDirectory, appenName)))
                        { wr.WriteLine(workFilePath); }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("データ保存に失敗しました\n\n" + ex.Message
                            , "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        isContinue = false;
                    }
                }
                else
                {
                    isContinue = true;
                    IsCancel = true;
                }
                if (isContinue)
                {
                    break;
                }
            }
            // On success the status bar was already refreshed inside the try, so here it is
            // refreshed only after a cancel.
            Directory.SetCurrentDirectory(myCurrentDirectory);
            if (IsCancel)
            {
                StatusBarLabelUpDate();
            }
        }

        /// <summary>
        /// 保存処理
        /// 　自動修正ファイルを作成した場合に実行
        /// </summary>
        private bool AutoSave(string outPath)
        {
            // Performs the same temporary-file, encrypt, delete and record steps as Save, without
            // a dialog. It returns false after showing an error, and the caller then shows its own
            // warning.
            bool ret = true;
            try
            {
                string tmpPath = string.Empty;
                if (Program.userTypeNo != 1)
                {
                    tmpPath = outPath.EndsWith(".kxml") ?
                        outPath.Replace(".kxml", "_00.kxml")
                        : tmpPath = outPath.Replace(".txml", "_00.txml");
                }
                else
                {
                    tmpPath = outPath.Replace(".fxml", "_00.fxml");
                }
                SaveAll(tmpPath, false);

                ChangeMyFile.ChangeMyFile.EncryptFile(tmpPath, outPath, "達人診断プロジェクト");
                File.Delete(tmpPath);
                workFilePath = outPath;
                e_cad.WorkFilePath = workFilePath;

                string appenName = IsJBDP ? "_R1" : "";
                using (StreamWriter wr = new StreamWriter(string.Format(@"{0}\lastWorkPath{1}.txt", myCurrentDirectory, appenName)))
                { wr.WriteLine(workFilePath); }
            }
            catch (Exception ex)
            {
                MessageBox.Show("データ保存に失敗しました\n\n" + ex.Message
                    , "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret  = false;
            }
            Directory.SetCurrentDirectory(myCurrentDirectory);
            return ret ;
        }


        #endregion

        /// <summary>
        /// ファイルメニューの閉じるボタンクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void 閉じるCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// ファイルメニュー-ライセンス情報の削除メニューの押下時イベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ライセンス情報の削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Button2 (Cancel) is the default button, so pressing Enter does not delete the
            // licence information.
            DialogResult answer =  MessageBox.Show("ライセンス情報を削除しますか？", "質問",
                 MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

            if (answer == DialogResult.OK)
            {
                #region ライセンス情報をレジストリから削除
                // The licence registry key is deleted and the form is then closed.
                Program.RegistoryDelete("SOFTWARE\\Tatujin3");
                #endregion

                this.Close();
            }
        }

        /// <summary>エクスプローラを開く</summary>
        /// <param name="argument_">少なくともファイル名(ファイルなければフォルダのみ)
        ///  "/select, " + path+File
        /// </param>
        private void OpenFolder_Explorer(string argument_)
        {
            // Explorer treats an argument of the form "/select,path" as a request to open the
            // containing folder with that item selected.
            System.Diagnostics.Process.Start("EXPLORER.EXE", argument_);
        }
        #region ヘルプ
        private void ヘルプToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the help folder in Explorer with the user manual shortcut selected.
            string argumentIns = string.Format(@"/select,{0}\ユーザーズマニュアル.pdf.lnk", helpDirectory);
            OpenFolder_Explorer(argumentIns);
        }
        #endregion
        #region バージョン情報
        private void バージョン情報ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 abo = new AboutBox1();
            // The form is disabled while the about box is open and enabled again once ShowDialog
            // returns.
            this.Enabled = false;
            abo.ShowDialog();
            this.Enabled = true;
        }
        #endregion

        /// <summary>
        /// 作業フォルダの変更メニューのクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生対処オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void 作業フォルダーの変更ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetWorkURL();
        }

        /// <summary>
        /// 概要フォーム ロードイベント
        /// </summary>
        /// <param name="sender">イベント発生対処オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void HouseOverviewForm_Load(object sender, EventArgs e)
        {
            // isCheck is reused three times: the history file exists, the path read from it
            // exists, and the user answered Yes. Only the first line of the file, read as UTF-8,
            // is used.
            string currentWorkFilePathTXT = string.Empty;
            string appenName = IsJBDP ? "_R1" : "";
            string currentWorkFilePathTXTFile = string.Format(@"{0}\lastWorkPath{1}.txt", myCurrentDirectory, appenName);
            bool isCheck = File.Exists(currentWorkFilePathTXTFile);
            string askMessage = string.Empty;

            if (isCheck)
            {
                using (StreamReader sr = new StreamReader(currentWorkFilePathTXTFile, Encoding.UTF8))
                {
                    currentWorkFilePathTXT = sr.ReadLine();
                }
                isCheck = File.Exists(currentWorkFilePathTXT);
                if (isCheck)
                {
                    askMessage = string.Format("最近の作業ファイル履歴があります。\r\nFile:{0}\r\nこの作業フォルダーを"
                                      + "利用し、作業ファイルを読込みますか)", currentWorkFilePathTXT);
                    isCheck = MessageBox.Show(askMessage
                    , "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                }
            }
            if (isCheck)
            {
                // Accepting the history sets the work folder to that file's directory and loads
                // the file with IsPreparation set.
                SetWorkURL(Path.GetDirectoryName(currentWorkFilePathTXT));
                IsPreparation = true;
                LoadFile(currentWorkFilePathTXT);
                IsPreparation = false;
            }
            else
            {
                // When the user gives no work folder, the process exits with code 32800 instead of
                // going through Close. The return after the exit is never reached.
                if (!SetWorkURL())
                {
                    System.Environment.Exit(32800);      // Close処理がかかってしまう為
                    return;
                }
            }
            // The navigation window is shown only after a work folder has been set.
            navigation.Show();
        }

        /// <summary>
        /// ツールメニュー CADメニュー クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生対処オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void cADToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any open mcExample form is closed and its reference cleared before the CAD form is
            // launched.
            if (mcExample != null)
            {
                mcExample.Close();
                mcExample = null;
            }

            LaunchCad();
        }

        private void LaunchCad()
        {
            // The overview's current state is copied into e_cad before it is shown: backup and
            // work paths, overview, spoil info, precision weight and comment. checkCount_ is reset
            // to 0, and the overwrite-save menu is enabled only when a work file is set.
            this.tbx_ArchName.Focus();
            e_cad.backupPath_ = backupPath;
            e_cad.userworkPath_ = workFilePath;
            e_cad.overviewInfo_ = Get_RootOverview(false);
            e_cad.spoilInfo_ = Get_SpoilInfo();
            e_cad.precisionweight_ = Get_PrecisionWeight();
            e_cad.precisionComment_ = Get_PrecisionComment();
            e_cad.checkCount_ = 0;
            e_cad.データの上書き保存ToolStripMenuItem.Enabled = string.IsNullOrEmpty(workFilePath) ? false : true;

            // The navigation window and this form are hidden, and e_cad is then shown with this
            // form as its owner.
            navigation.Visible = false;
            this.Visible = false;
            e_cad.OnShown();
            e_cad.Show(this);
            e_cad.ShowAll();
        }

        /// <summary>
        /// ツールメニュー診断書作成メニュークリックイベント
        /// </summary>
        /// <param name="sender">イベント発生対処オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void 診断書作成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Report output requires three things: a saved work file, a non-negative
            // navigation.CheckAll result, and valid CAD data. A fixType of 1 or 2 allows only the
            // general-method existing or reinforcement output, and that value is passed to
            // PrintLogForm.
            this.tbx_ArchName.Focus();

            //----------------------------------------------
            //【保存チェック】
            //----------------------------------------------
            if (string.IsNullOrEmpty(workFilePath) || string.IsNullOrWhiteSpace(workFilePath))
            {
                MessageBox.Show("ファイルが保存されていません。\r\n保存しない状態では出力することが出来ません。"
                                , "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //----------------------------------------------
            //【ナビメニューに設定に足りない項目がないかチェック】
            //----------------------------------------------
            var fixType = navigation.CheckAll();
            if (fixType < 0)
            {
                MessageBox.Show("設定項目が不十分なため、出力は出来ません。\r\nナビゲーションウィンドウの各ボタンを押して"
                                + "メッセージを確認して下さい。" , "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //----------------------------------------------
            //【CAD平面図などが用意されているかチェック】
            //----------------------------------------------
            bool isD = e_cad.DataValidation;
            if (!isD)
            {
                MessageBox.Show("CADデータが不十分です。\r\n外周ライン、面材又は筋交いデータを確認して下さい。"
                    , "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (fixType == 1)
            {
                MessageBox.Show("一般診断法_現況診断のみ出力可能です。", "確認",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (fixType == 2)
            {
                MessageBox.Show("一般診断法_補強診断のみ出力可能です。", "確認",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // CADデータの保存など
            switch ((CalculationSpecies)navigation.cb_CalcMethod.SelectedIndex)
            {
                case CalculationSpecies.Simple:
                    e_cad.MakeReport_General();
                    break;
                default:
                    e_cad.MakeReport_Precise(navigation.cb_CalcMethod.SelectedIndex);
                    break;
            }

            // 診断書パスの存在確認
            string reportSavePath = string.Format("{0}\\診断書{1}", WorkURL, WorkMain.IsJBDP ? "R1" : "");
            if (!Directory.Exists(reportSavePath))
            {
                Directory.CreateDirectory(reportSavePath);
            }
            // テンポラリ用フォルダの削除
            if (Directory.Exists(tempPath_))
            {
                Directory.Delete(tempPath_, true);
            }

            // Every method gets the cost and plan folders. Only Simple, Precision_eqForce and
            // Simple_Ai add method-specific folders. Directory.CreateDirectory also creates
            // tempPath_ itself.
            List<string> folList = new List<string>();
            folList.Add("補強工法リスト&概算コスト");
            folList.Add("平面図");
            switch ((CalculationSpecies)navigation.cb_CalcMethod.SelectedIndex)
            {
                case CalculationSpecies.Simple:
                    folList.Add("一般診断法_標準法_現況診断");
                    folList.Add("一般診断法_標準法_補強設計");
                    folList.Add("一般診断法_詳細法_現況診断");
                    folList.Add("一般診断法_詳細法_補強設計");
                    break;
                case CalculationSpecies.Precision_eqForce:
                    folList.Add("精密診断法1_精算法_現況診断");
                    folList.Add("精密診断法1_精算法_補強設計");
                    break;
                case CalculationSpecies.Simple_Ai:
                    folList.Add("精密診断法1_Ai法_現況診断");
                    folList.Add("精密診断法1_Ai法_補強設計");
                    break;
            }

            foreach (string fol in folList)
            {
                Directory.CreateDirectory(string.Format(@"{0}\{1}", tempPath_, fol));
            }


            //----------------------------------------------
            //【平面図取り出し】
            //----------------------------------------------
            e_cad.OutAccessSaveImage(string.Format(@"{0}\{1}", tempPath_, "平面図"), 900, 900);

            //----------------------------------------------
            //【性能低下処理】
            //----------------------------------------------
            switch ((CalculationSpecies)navigation.cb_CalcMethod.SelectedIndex)
            {
                case CalculationSpecies.Simple:
                    e_cad.MakeReport_General();
                    break;
                default:
                    e_cad.MakeReport_Precise(navigation.cb_CalcMethod.SelectedIndex);
                    break;
            }
           
            //----------------------------------------------------
            report_.Story = e_cad.document.StoryCount;
            report_.emfMake.Story = e_cad.document.StoryCount;
            report_.IsMixedStructure = (cb_MixedRCorS.SelectedIndex == 1);
            report_.WorkPath = tempPath_;
            report_.UserWorkPath = workURL;
            //----------------------------------------------
            //【概算コスト】
            //----------------------------------------------
            // 値取り出し
            bool isCosts = false;
            List<string> reportMessages = new List<string>();
            switch ((CalculationSpecies)navigation.cb_CalcMethod.SelectedIndex)
            {
                case CalculationSpecies.Simple:
                    reportMessages = e_cad._documentManager.ReinforceChecker.ReportMemo_GeneSimple;
                    break;
                default:
                    reportMessages = e_cad._documentManager.ReinforceChecker.ReportMemo_Precise;
                    break;
            }
            // Cost rows start two lines below the "概算補強費用" line and run up to the first blank or
            // whitespace-only line.
            int indC = reportMessages.IndexOf("概算補強費用");
            indC += 2;
            List<string> outs_ = new List<string>();
            while(true)
            {
                string s = reportMessages[indC++];
                if (string.IsNullOrWhiteSpace(s) || s == "")
                {
                    break;
                }
                outs_.Add(s);
            }
            report_.approximateCosts.Clear();
            foreach (string s in outs_)
            {
                // Each row holds, separated by commas, the name, Qw0, wall length, Qw, unit cost
                // and cost. "Wall A,1.96,0.91,1.78,50000,89000" becomes one ApproximateCost. Rows
                // named "合計", or whose first field is one character or shorter, are skipped.
                // double.Parse uses the current culture.
                string[] splittedS = s.Split(',');
                if (splittedS[0] != "合計" && splittedS[0].Length > 1)
                {
                    ApproximateCost appro_ = new ApproximateCost()
                    {
                        Name = splittedS[0].Trim(),
                        Qw0 = double.Parse(splittedS[1]),
                        WallLength = double.Parse(splittedS[2]),
                        Qw = double.Parse(splittedS[3]),
                        UnitCost = double.Parse(splittedS[4]),
                        Cost = double.Parse(splittedS[5]),
                    };
                    report_.approximateCosts.Add(appro_);
                }
            }
            // isCosts is true when at least one cost row was kept, and it tells PrintLogForm
            // whether costs are available.
            isCosts = report_.approximateCosts.Any();

            //----------------------------------------------
            //【保存の状態で印刷フォームを起動】
            //----------------------------------------------
            PrintLogForm f= new PrintLogForm(
                navigation.cb_CalcMethod.SelectedIndex, isCosts, fixType);
            // This form is hidden while the print form is open as a modal dialog. The print form
            // is disposed afterwards and this form is shown again.
            this.Hide();
            f.ShowDialog();
            f.Dispose();
            this.Show();

            // テンポラリ用フォルダの削除
            try
            {
                // The temporary tree is deleted once printing is finished. Any exception from the
                // deletion is caught, so the handler still ends normally.
                bool successDeleteTemp = true;
                if (successDeleteTemp == true
                    && Directory.Exists(tempPath_))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(tempPath_);
                    dirInfo.Delete(true);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
