/*
 * Asks which foundation grade lies under the アイワン when the base grade is Ⅲ. After OK,
 * FoundationGrade returns the chosen radio button as 0–2.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 基礎Ⅲでアイワンを使うときの注意。アイワンの下の基礎の仕様を選ぶ
    /// </summary>
    public class AiwanAlertForm : Form
    {
        private Label messageLabel;
        private RadioButton grade1RadioButton;
        private RadioButton grade2RadioButton;
        private RadioButton grade3RadioButton;
        private Button okButton;

        public AiwanAlertForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// アイワンの下の基礎の仕様 (0:Ⅰ 1:Ⅱ 2:Ⅲ)
        /// </summary>
        public int FoundationGrade
        {
            // Returns 2 unless the user changes the choice, because grade3RadioButton starts
            // checked.
            get { return grade1RadioButton.Checked ? 0 : (grade2RadioButton.Checked ? 1 : 2); }
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.grade1RadioButton = new System.Windows.Forms.RadioButton();
            this.grade2RadioButton = new System.Windows.Forms.RadioButton();
            this.grade3RadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(340, 48);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "基礎の仕様がⅢです。アイワンを設置する箇所の基礎の仕様を選択してください。";
            // 
            // grade1RadioButton
            // 
            this.grade1RadioButton.AutoSize = true;
            this.grade1RadioButton.Location = new System.Drawing.Point(20, 66);
            this.grade1RadioButton.Name = "grade1RadioButton";
            this.grade1RadioButton.Size = new System.Drawing.Size(59, 16);
            this.grade1RadioButton.TabIndex = 1;
            this.grade1RadioButton.Text = "基礎Ⅰ";
            // 
            // grade2RadioButton
            // 
            this.grade2RadioButton.AutoSize = true;
            this.grade2RadioButton.Location = new System.Drawing.Point(120, 66);
            this.grade2RadioButton.Name = "grade2RadioButton";
            this.grade2RadioButton.Size = new System.Drawing.Size(59, 16);
            this.grade2RadioButton.TabIndex = 2;
            this.grade2RadioButton.Text = "基礎Ⅱ";
            // 
            // grade3RadioButton
            // 
            this.grade3RadioButton.AutoSize = true;
            this.grade3RadioButton.Checked = true;
            this.grade3RadioButton.Location = new System.Drawing.Point(220, 66);
            this.grade3RadioButton.Name = "grade3RadioButton";
            this.grade3RadioButton.Size = new System.Drawing.Size(59, 16);
            this.grade3RadioButton.TabIndex = 3;
            this.grade3RadioButton.TabStop = true;
            this.grade3RadioButton.Text = "基礎Ⅲ";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(277, 96);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            // 
            // AiwanAlertForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 131);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.grade1RadioButton);
            this.Controls.Add(this.grade2RadioButton);
            this.Controls.Add(this.grade3RadioButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AiwanAlertForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "アイワンの基礎";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
