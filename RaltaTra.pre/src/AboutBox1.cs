/*
 * Shows a fixed-size About dialog whose product name and version depend on
 * HouseOverviewForm.IsJBDP; the license line appears only when Program.OutLimitDate is longer than
 * five characters.
 */
using System;
using System.Windows.Forms;

namespace RaltaTra.pre
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    public class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            // The icon follows Program.IsJBDP_, a separate flag from the one the labels use.
            this.Icon = (Program.IsJBDP_) ? Properties.Resources.KTatujin : Properties.Resources.Tatujin1;
            bool isJBDP = HouseOverviewForm.IsJBDP;
            this.labelProductName.Text = isJBDP ? "達人診断R1" : "T.S.";
            this.labelVersion.Text = string.Format("バージョン {0}", isJBDP ? Program.versinID_R1 : Program.versinID);
            this.labelLimitDate.Text = Program.OutLimitDate.Length > 5 ? string.Format("ライセンス有効期限：{0}", Program.OutLimitDate) : "";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // okButton is both AcceptButton and CancelButton, so Enter and Esc reach this close
            // too.
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelProductName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelLimitDate = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.Location = new System.Drawing.Point(20, 20);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(80, 15);
            this.labelProductName.TabIndex = 0;
            this.labelProductName.Text = "製品名";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(20, 48);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(80, 15);
            this.labelVersion.TabIndex = 1;
            this.labelVersion.Text = "バージョン";
            // 
            // labelLimitDate
            // 
            this.labelLimitDate.AutoSize = true;
            this.labelLimitDate.Location = new System.Drawing.Point(20, 76);
            this.labelLimitDate.Name = "labelLimitDate";
            this.labelLimitDate.Size = new System.Drawing.Size(0, 15);
            this.labelLimitDate.TabIndex = 2;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.Location = new System.Drawing.Point(232, 110);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(88, 27);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK(&O)";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // AboutBox1
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(336, 150);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelLimitDate);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelLimitDate;
        private System.Windows.Forms.Button okButton;
    }
}
