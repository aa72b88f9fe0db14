/*
 * Asks whether the high-spec pillars and bases entered in the data are really used, and shows how
 * many of each there are. The answer is read back through HasHighSpecData.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 柱・基礎に高仕様のものが使われているかをユーザーに確認する
    /// </summary>
    public class AskAboutHighSpecPillarAndBaseForm : Form
    {
        private Label messageLabel;
        private Button yesButton;
        private Button noButton;

        public AskAboutHighSpecPillarAndBaseForm()
        {
            InitializeComponent();
            // Reads both counts once, at construction, so the text does not follow later changes
            // to the data.
            messageLabel.Text = string.Format("高仕様の柱（{0}本）・基礎（{1}箇所）が入力されています。\r\n実際に高仕様の柱・基礎を使用していますか？",
                DocumentManager.GetVisibleHighSpecPillar().Count, DocumentManager.GetVisibleHighSpecBase().Count);
        }

        /// <summary>
        /// 「はい」と答えたら真
        /// </summary>
        public bool HasHighSpecData
        {
            get { return DialogResult == DialogResult.Yes; }
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.yesButton = new System.Windows.Forms.Button();
            this.noButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(340, 60);
            this.messageLabel.TabIndex = 0;
            // 
            // yesButton
            // 
            this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesButton.Location = new System.Drawing.Point(196, 80);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = new System.Drawing.Size(75, 23);
            this.yesButton.TabIndex = 1;
            this.yesButton.Text = "はい";
            // 
            // noButton
            // 
            this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.noButton.Location = new System.Drawing.Point(277, 80);
            this.noButton.Name = "noButton";
            this.noButton.Size = new System.Drawing.Size(75, 23);
            this.noButton.TabIndex = 2;
            this.noButton.Text = "いいえ";
            // 
            // AskAboutHighSpecPillarAndBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 115);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.yesButton);
            this.Controls.Add(this.noButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskAboutHighSpecPillarAndBaseForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "柱・基礎の仕様の確認";
            this.ResumeLayout(false);
        }
    }
}
