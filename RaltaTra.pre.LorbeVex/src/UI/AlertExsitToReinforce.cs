/*
 * Shows a notice when switching from existing to reinforcement mode. SetAdvice must be called
 * before the dialog is shown, because the label starts with no text. HideThisDialogFromNow returns
 * the checkbox state after the dialog closes.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 既存から補強モードに切り替えるときの案内。既存の診断で不足する階・方向を示す
    /// </summary>
    public class AlertExsitToReinforce : Form
    {
        private Label messageLabel;
        private CheckBox hideCheckBox;
        private Button okButton;

        public AlertExsitToReinforce()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 今後このダイアログを表示しない
        /// </summary>
        public bool HideThisDialogFromNow
        {
            get { return hideCheckBox.Checked; }
        }

        /// <summary>
        /// 既存の診断結果から補強が必要な階・方向を表示する
        /// </summary>
        public void SetAdvice(DocumentManager documentManager)
        {
            string advice = "補強設計モードに切り替えます。既存の要素はそのまま残り、補強で追加・変更した要素は補強データとして記録されます。\r\n\r\n";
            string[] directions = { "X", "Y" };
            // Adds one line for each flagged story and direction, numbering stories from 1. For
            // example, _isLowStrength[0, 1] adds 「1階 Y方向：耐力が不足しています。」, and a cell flagged for both
            // strength and balance adds two lines.
            for (int story = 0; story < Data.Document.Instance.StoryCount; story++)
            {
                for (int dir = 0; dir < 2; dir++)
                {
                    if (documentManager._isLowStrength[story, dir])
                    {
                        advice += string.Format("{0}階 {1}方向：耐力が不足しています。\r\n", story + 1, directions[dir]);
                    }
                    if (documentManager._isBadBalance[story, dir])
                    {
                        advice += string.Format("{0}階 {1}方向：壁の配置のバランスが悪くなっています。\r\n", story + 1, directions[dir]);
                    }
                }
            }
            // If no flag is set, only the fixed introduction appears.
            messageLabel.Text = advice;
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.hideCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(400, 160);
            this.messageLabel.TabIndex = 0;
            // 
            // hideCheckBox
            // 
            this.hideCheckBox.AutoSize = true;
            this.hideCheckBox.Location = new System.Drawing.Point(14, 184);
            this.hideCheckBox.Name = "hideCheckBox";
            this.hideCheckBox.TabIndex = 1;
            this.hideCheckBox.Text = "今後このメッセージを表示しない";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(337, 180);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // AlertExsitToReinforce
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 215);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.hideCheckBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlertExsitToReinforce";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "補強設計モード";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
