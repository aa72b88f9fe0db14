/*
 * Asks for one deterioration grade from 1 to 3, pre-selecting the stored default, and the caller
 * reads DeteriorationGrade after OK closes the dialog with DialogResult.OK.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 劣化度の既定値を確認する
    /// </summary>
    public class CheckDeteriorationGradeForm : Form
    {
        private Label messageLabel;
        private ComboBox gradeComboBox;
        private Button okButton;

        /// <param name="hasDataWithoutGrade">劣化度が未設定の要素があるか</param>
        public CheckDeteriorationGradeForm(bool hasDataWithoutGrade)
        {
            InitializeComponent();
            messageLabel.Text = hasDataWithoutGrade ?
                "劣化度が設定されていない面材・筋かい・窓があります。\r\n劣化度を選択してください。選択した劣化度が設定されます。" :
                "壁基準部の劣化度を選択してください。";
            int grade = DocumentManager.DefaultDeteriorationGrade;
            // A default outside 1 to 3 falls back to index 1 (grade 2); a default of 3 selects
            // index 2.
            gradeComboBox.SelectedIndex = grade < 1 || grade > 3 ? 1 : grade - 1;
        }

        /// <summary>
        /// 選択された劣化度
        /// </summary>
        public int DeteriorationGrade
        {
            // Maps list index 0 to 2 back to grade 1 to 3.
            get { return gradeComboBox.SelectedIndex + 1; }
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.gradeComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(340, 48);
            this.messageLabel.TabIndex = 0;
            // 
            // gradeComboBox
            // 
            this.gradeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gradeComboBox.Items.AddRange(new object[] { "1", "2", "3" });
            this.gradeComboBox.Location = new System.Drawing.Point(14, 68);
            this.gradeComboBox.Name = "gradeComboBox";
            this.gradeComboBox.Size = new System.Drawing.Size(60, 20);
            this.gradeComboBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(277, 66);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // CheckDeteriorationGradeForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 101);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.gradeComboBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckDeteriorationGradeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "劣化度の確認";
            this.ResumeLayout(false);
        }
    }
}
