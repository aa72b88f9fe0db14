/*
 * Builds the diagnosis reports when the dialog is first shown, then prints them on request. The
 * Shown handler runs MakeReports, which picks the report set from the calculation method, fixType
 * and hasCosts and passes each report to Make. Make runs the generator on
 * HouseOverviewForm.instance, counts the .emf files in that report's folder under WorkPath and
 * logs the count. The print button starts disabled, is enabled once generation finishes, and then
 * hands printing to the report object's Work_Print.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RaltaTra.pre
{
    /// <summary>
    /// 診断法（ナビゲーションの計算方法の番号）
    /// </summary>
    public enum CalculationSpecies
    {
        Simple = 0,             // 一般診断法
        Precision_eqForce = 1,  // 精密診断法1（精算法）
        /// <summary>
        /// MakeReports labels every value other than Simple and Simple_Ai as the exact method.
        /// </summary>
        Simple_Ai = 2,          // 精密診断法1（Ai法）
    }

    /// <summary>
    /// 診断書の作成と印刷。表示されると診断法と設定状態に応じた診断書（EMF）をTempに作成して記録し、印刷ボタンでまとめて印刷します。
    /// </summary>
    public class PrintLogForm : Form
    {
        private readonly int calcMethodIndex;
        private readonly bool hasCosts;
        /// <summary>
        /// Only values 1 and 2 narrow the design modes; any other value, including 3 and 4, gives
        /// both current and reinforced reports.
        /// </summary>
        private readonly int fixType;

        /// <param name="calcMethodIndex">CalculationSpeciesの番号</param>
        /// <param name="hasCosts">概算補強費用があるか</param>
        /// <param name="fixType">NavigationWindow.CheckAll：0 現況・補強、1 現況のみ、2 補強のみ、3 精算法、4 Ai法</param>
        public PrintLogForm(int calcMethodIndex, bool hasCosts, int fixType)
        {
            InitializeComponent();
            this.calcMethodIndex = calcMethodIndex;
            this.hasCosts = hasCosts;
            this.fixType = fixType;
        }

        /// <summary>
        /// 診断書を作成する。作成したフォルダとページ数を記録します。
        /// </summary>
        private void MakeReports()
        {
            var ov = HouseOverviewForm.instance;
            // Mode 0 is current state and 1 is reinforcement, and modes index designNames; e.g.
            // fixType 2 gives {1} only.
            var modes = fixType == 1 ? new[] { 0 } : fixType == 2 ? new[] { 1 } : new[] { 0, 1 };
            string[] designNames = { "現況診断", "補強設計" };

            if ((CalculationSpecies)calcMethodIndex == CalculationSpecies.Simple)
            {
                string[] methodNames = { "標準法", "詳細法" };
                // Both calcType 0 and 1 run for each mode, so fixType 0 yields four reports here.
                foreach (int calcType in new[] { 0, 1 })
                    foreach (int mode in modes)
                        Make(string.Format("一般診断法_{0}_{1}", methodNames[calcType], designNames[mode]), () => ov.Work_ReportGene(calcType, mode));
                // The cost list is skipped when only the current state is requested.
                if (hasCosts && fixType != 1)
                    Make("補強工法リスト&概算コスト", () => ov.Work_ReportGene(1, 1, true));
                // The presentation sheet is made only when fixType is 0.
                if (fixType == 0)
                    Make("プレゼンシート", () => ov.Work_ReportGene(0, 0, false, true));
            }
            else
            {
                string methodName = (CalculationSpecies)calcMethodIndex == CalculationSpecies.Simple_Ai ? "Ai法" : "精算法";
                foreach (int mode in modes)
                    Make(string.Format("精密診断法1_{0}_{1}", methodName, designNames[mode]), () => ov.Work_ReportPrecise(calcMethodIndex, mode));
                // Unlike the simple branch, the cost list here does not depend on fixType, and the
                // presentation sheet is always made.
                if (hasCosts)
                    Make("補強工法リスト&概算コスト", () => ov.Work_ReportPrecise(calcMethodIndex, 1, true));
                Make("プレゼンシート", () => ov.Work_ReportPrecise(calcMethodIndex, 1, false, true));
            }
        }

        private void Make(string folder, Action work)
        {
            // Pages are counted in WorkPath\folder, so if the generator writes under another
            // folder name the log shows 0 pages.
            string dir = string.Format(@"{0}\{1}", HouseOverviewForm.instance.report_.WorkPath, folder);
            try
            {
                work();
                int pages = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.emf").Length : 0;
                tb_Log.AppendText(string.Format("{0} : {1}ページ作成しました。\r\n", folder, pages));
            }
            catch (Exception ex)
            {
                // A failure is logged with its message, and MakeReports goes on to the next
                // report.
                tb_Log.AppendText(string.Format("{0} : 作成できませんでした。{1}\r\n", folder, ex.Message));
            }
            // Repaints the log right away, because generation runs on the UI thread inside the
            // Shown handler.
            tb_Log.Update();
        }

        private void PrintLogForm_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            MakeReports();
            Cursor = Cursors.Default;
            // Enabled after every report has been attempted, whether or not it succeeded.
            bt_Print.Enabled = true;
        }

        private void bt_Print_Click(object sender, EventArgs e)
        {
            HouseOverviewForm.instance.report_.Work_Print(hasCosts);
            tb_Log.AppendText("印刷の処理を終了しました。\r\n");
        }

        private void bt_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows フォーム デザイナーで生成されたコード
        private void InitializeComponent()
        {
            this.tb_Log = new TextBox();
            this.bt_Print = new Button();
            this.bt_Close = new Button();
            this.SuspendLayout();
            // tb_Log
            this.tb_Log.Location = new System.Drawing.Point(12, 12);
            this.tb_Log.Multiline = true;
            this.tb_Log.Name = "tb_Log";
            this.tb_Log.ReadOnly = true;
            this.tb_Log.ScrollBars = ScrollBars.Vertical;
            this.tb_Log.Size = new System.Drawing.Size(460, 200);
            // bt_Print
            this.bt_Print.Enabled = false;
            this.bt_Print.Location = new System.Drawing.Point(306, 220);
            this.bt_Print.Name = "bt_Print";
            this.bt_Print.Size = new System.Drawing.Size(80, 26);
            this.bt_Print.Text = "印刷";
            this.bt_Print.UseVisualStyleBackColor = true;
            this.bt_Print.Click += new System.EventHandler(this.bt_Print_Click);
            // bt_Close
            this.bt_Close.Location = new System.Drawing.Point(392, 220);
            this.bt_Close.Name = "bt_Close";
            this.bt_Close.Size = new System.Drawing.Size(80, 26);
            this.bt_Close.Text = "閉じる";
            this.bt_Close.UseVisualStyleBackColor = true;
            this.bt_Close.Click += new System.EventHandler(this.bt_Close_Click);
            // PrintLogForm
            this.ClientSize = new System.Drawing.Size(484, 256);
            this.Controls.Add(this.tb_Log);
            this.Controls.Add(this.bt_Print);
            this.Controls.Add(this.bt_Close);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintLogForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "診断書の作成と印刷";
            this.Shown += new System.EventHandler(this.PrintLogForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private TextBox tb_Log;
        private Button bt_Print;
        private Button bt_Close;
    }
}
