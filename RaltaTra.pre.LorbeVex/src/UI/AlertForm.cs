/*
 * Serves as an alert or confirmation dialog, set up entirely through the constructor. OK closes
 * with DialogResult.OK and Cancel, when shown, closes with DialogResult.Cancel.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 警告・確認のダイアログ。確認ではOKで DialogResult.OK を返す
    /// </summary>
    public class AlertForm : Form
    {
        private Label messageLabel;
        private Button okButton;
        private Button cancelButton;

        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="showCancel">キャンセルボタンを表示する（確認）</param>
        /// <param name="topMost">最前面に表示する</param>
        public AlertForm(string title, string message, bool showCancel = false, bool topMost = false)
        {
            InitializeComponent();
            this.Text = title;
            this.messageLabel.Text = message;
            // Showing or hiding Cancel is the only thing that turns a plain alert into a
            // confirmation. Enter triggers OK through AcceptButton.
            this.cancelButton.Visible = showCancel;
            this.TopMost = topMost;
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(360, 110);
            this.messageLabel.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(216, 130);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(297, 130);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "キャンセル";
            // 
            // AlertForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(384, 163);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlertForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
