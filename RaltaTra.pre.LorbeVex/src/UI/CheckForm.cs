/*
 * Shows the check results in a docked table. SetCheckMode sets the caption and shows the
 * calculation-method panel only in standard mode. SetValue uses the global check mode to pick the
 * law, standard or precise arrays from the active checker. It then rebuilds the table with an X
 * row and a Y row for each story, top story first.
 */
using System.Windows.Forms;
using Geometry;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 診断結果（各階・各方向の保有耐力・必要耐力・評点）を表示する
    /// </summary>
    public class CheckForm : DockContent
    {
        private CheckStandardPanel _checkStandardPanel;
        private Label modeLabel;
        private DataGridView resultGridView;

        public CheckForm()
        {
            InitializeComponent();
            // The window stays docked because the user cannot close it.
            CloseButtonVisible = false;
        }

        public CheckStandardPanel CheckStandardPanel
        {
            get { return _checkStandardPanel; }
        }

        public void SetCheckMode(CheckModes mode)
        {
            // Only the standard method offers the simple/precise choice for required strength.
            _checkStandardPanel.Visible = mode == CheckModes.Standard;
            switch (mode)
            {
                case CheckModes.Standard: modeLabel.Text = "一般診断法"; break;
                case CheckModes.Precise: modeLabel.Text = "精密診断法"; break;
                // Any mode other than Standard or Precise is shown as the building-standard-law
                // check.
                default: modeLabel.Text = "建築基準法"; break;
            }
        }

        public void SetCheckMethod(DocumentManager.CheckQrMethods method)
        {
            _checkStandardPanel.CheckMethod = method;
        }

        /// <summary>
        /// 表示中のモード（既存・補強）の診断結果を表示する
        /// </summary>
        public void SetValue(DocumentManager documentManager)
        {
            var checker = documentManager.ActiveChecker;
            Point2D[] qu;
            double[] qr;
            Point2D[] scores;
            switch (DocumentManager.CheckMode)
            {
                // Strength, required strength and score all come from one method, so the columns
                // of a row stay consistent.
                case CheckModes.Standard: qu = checker.edQu_standard; qr = checker.Qr_standard; scores = checker.Scores_standard; break;
                case CheckModes.Precise: qu = checker.edQu_precise; qr = checker.Qr_precise; scores = checker.Scores_precise; break;
                default: qu = checker.edQu_law; qr = checker.Qr_law; scores = checker.Scores_law; break;
            }
            // The grid is cleared first so repeated calls never append duplicate rows.
            ClearData();
            // Stories go from the top down. A story with a null strength or score is skipped, so a
            // partly computed checker lists only its finished stories.
            for (int i = Data.Document.Instance.StoryCount - 1; i >= 0; i--)
            {
                if (qu[i] == null || scores[i] == null)
                {
                    continue;
                }
                // Required strength has one value per story, so qr[i] fills both the X row and the
                // Y row. Every value is formatted to two decimals.
                resultGridView.Rows.Add((i + 1) + "階", "X", qu[i].X.ToString("0.00"), qr[i].ToString("0.00"), scores[i].X.ToString("0.00"));
                resultGridView.Rows.Add((i + 1) + "階", "Y", qu[i].Y.ToString("0.00"), qr[i].ToString("0.00"), scores[i].Y.ToString("0.00"));
            }
        }

        public void ClearData()
        {
            resultGridView.Rows.Clear();
        }

        private void InitializeComponent()
        {
            this._checkStandardPanel = new RaltaTra.pre.LorbeVex.UI.CheckStandardPanel();
            this.modeLabel = new System.Windows.Forms.Label();
            this.resultGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // modeLabel
            // 
            this.modeLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.modeLabel.Location = new System.Drawing.Point(0, 0);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new System.Drawing.Size(300, 18);
            this.modeLabel.TabIndex = 0;
            this.modeLabel.Text = "一般診断法";
            // 
            // _checkStandardPanel
            // 
            this._checkStandardPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._checkStandardPanel.Location = new System.Drawing.Point(0, 18);
            this._checkStandardPanel.Name = "_checkStandardPanel";
            this._checkStandardPanel.Size = new System.Drawing.Size(300, 26);
            this._checkStandardPanel.TabIndex = 1;
            // 
            // resultGridView
            // 
            this.resultGridView.AllowUserToAddRows = false;
            this.resultGridView.AllowUserToDeleteRows = false;
            this.resultGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.resultGridView.ColumnCount = 5;
            this.resultGridView.Columns[0].HeaderText = "階";
            this.resultGridView.Columns[1].HeaderText = "方向";
            this.resultGridView.Columns[2].HeaderText = "保有耐力";
            this.resultGridView.Columns[3].HeaderText = "必要耐力";
            this.resultGridView.Columns[4].HeaderText = "評点";
            this.resultGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultGridView.Location = new System.Drawing.Point(0, 44);
            this.resultGridView.Name = "resultGridView";
            this.resultGridView.ReadOnly = true;
            this.resultGridView.RowHeadersVisible = false;
            this.resultGridView.Size = new System.Drawing.Size(300, 156);
            this.resultGridView.TabIndex = 2;
            // 
            // CheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this.resultGridView);
            this.Controls.Add(this._checkStandardPanel);
            this.Controls.Add(this.modeLabel);
            this.Name = "CheckForm";
            this.Text = "診断結果";
            ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
