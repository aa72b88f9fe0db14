/*
 * Shows a small always-on-top tool window with a text label and three buttons that put advice into
 * the label. Each button runs its own handler from InitializeComponent plus any extra handler the
 * owner adds through the Set… methods. The X and Y advice reads DocumentManager's per-story arrays
 * indexed [story, direction], with 0 for X and 1 for Y. A user close only hides the window, and
 * hiding raises AdviceWindowHided, so the owner can track visibility and show the same instance
 * again.
 */
using System;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 入力と補強のアドバイスを表示するウィンドウ
    /// </summary>
    public class AdvisorForm : Form
    {
        /// <summary>
        /// ウィンドウが隠されたときに発生する
        /// </summary>
        public event EventHandler AdviceWindowHided;

        private DocumentManager _documentManager;

        public AdvisorForm(DocumentManager documentManager)
        {
            InitializeComponent();
            _documentManager = documentManager;
        }

        public void SetLocation(int x, int y)
        {
            // Manual placement makes the form open at the given location instead of one chosen by
            // the system.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(x, y);
        }

        public void SetShowXAdviceHandler(EventHandler handler)
        {
            // Subscribed after the built-in handler from InitializeComponent, so on a click the
            // label updates before this handler runs.
            xAdviceButton.Click += handler;
        }

        public void SetShowYAdviceHandler(EventHandler handler)
        {
            yAdviceButton.Click += handler;
        }

        public void SetShowDataValidation(EventHandler handler)
        {
            dataValidationButton.Click += handler;
        }

        /// <summary>
        /// 最初の案内を表示する
        /// </summary>
        public void ShowInitialHint()
        {
            adviceLabel.Text = "まず各階の外周線を入力し、次に面材・筋かい・窓・柱を入力してください。\r\n" +
                "「入力データの確認」で未入力の項目を、「X方向」「Y方向」で耐力が不足する箇所を表示します。";
        }

        /// <summary>
        /// 方向ごとの不足・偏りを表示する
        /// </summary>
        private void ShowAdvice(int dir)
        {
            string advice = string.Empty;
            for (int story = 0; story < Data.Document.Instance.StoryCount; story++)
            {
                if (_documentManager._isLowStrength[story, dir])
                {
                    // Example: story index 0 with a wanting count of 2.26 gives
                    // "1階：耐力が不足しています。壁があと約2.3枚必要です。".
                    advice += string.Format("{0}階：耐力が不足しています。壁があと約{1:0.0}枚必要です。\r\n", story + 1, _documentManager._wantingCount[story, dir]);
                }
                if (_documentManager._isBadBalance[story, dir])
                {
                    advice += string.Format("{0}階：壁の配置が偏っています。\r\n", story + 1);
                }
            }
            // When no story has a shortfall or imbalance, the direction heading is followed by the
            // all-clear message.
            adviceLabel.Text = (dir == 0 ? "X方向\r\n" : "Y方向\r\n") + (advice == string.Empty ? "耐力・バランスとも問題ありません。" : advice);
        }

        private void xAdviceButton_Click(object sender, EventArgs e)
        {
            ShowAdvice(0);
        }

        private void yAdviceButton_Click(object sender, EventArgs e)
        {
            ShowAdvice(1);
        }

        private void dataValidationButton_Click(object sender, EventArgs e)
        {
            adviceLabel.Text = "赤枠の「未入力」の項目を入力してください。外周線と、面材または筋かいが各階に必要です。";
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Raised on every hide, including the one from OnFormClosing, but not when the window
            // is shown.
            if (!Visible) AdviceWindowHided?.Invoke(this, e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a user close is cancelled and turned into a hide; other close reasons let the
            // form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private Label adviceLabel;
        private Button xAdviceButton;
        private Button yAdviceButton;
        private Button dataValidationButton;

        private void InitializeComponent()
        {
            this.adviceLabel = new System.Windows.Forms.Label();
            this.xAdviceButton = new System.Windows.Forms.Button();
            this.yAdviceButton = new System.Windows.Forms.Button();
            this.dataValidationButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // adviceLabel
            // 
            this.adviceLabel.Location = new System.Drawing.Point(12, 12);
            this.adviceLabel.Name = "adviceLabel";
            this.adviceLabel.Size = new System.Drawing.Size(296, 120);
            this.adviceLabel.TabIndex = 0;
            // 
            // xAdviceButton
            // 
            this.xAdviceButton.Location = new System.Drawing.Point(12, 140);
            this.xAdviceButton.Name = "xAdviceButton";
            this.xAdviceButton.Size = new System.Drawing.Size(70, 23);
            this.xAdviceButton.TabIndex = 1;
            this.xAdviceButton.Text = "X方向";
            this.xAdviceButton.Click += new System.EventHandler(this.xAdviceButton_Click);
            // 
            // yAdviceButton
            // 
            this.yAdviceButton.Location = new System.Drawing.Point(88, 140);
            this.yAdviceButton.Name = "yAdviceButton";
            this.yAdviceButton.Size = new System.Drawing.Size(70, 23);
            this.yAdviceButton.TabIndex = 2;
            this.yAdviceButton.Text = "Y方向";
            this.yAdviceButton.Click += new System.EventHandler(this.yAdviceButton_Click);
            // 
            // dataValidationButton
            // 
            this.dataValidationButton.Location = new System.Drawing.Point(188, 140);
            this.dataValidationButton.Name = "dataValidationButton";
            this.dataValidationButton.Size = new System.Drawing.Size(120, 23);
            this.dataValidationButton.TabIndex = 3;
            this.dataValidationButton.Text = "入力データの確認";
            this.dataValidationButton.Click += new System.EventHandler(this.dataValidationButton_Click);
            // 
            // AdvisorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 175);
            this.Controls.Add(this.adviceLabel);
            this.Controls.Add(this.xAdviceButton);
            this.Controls.Add(this.yAdviceButton);
            this.Controls.Add(this.dataValidationButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdvisorForm";
            this.Text = "アドバイザー";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
