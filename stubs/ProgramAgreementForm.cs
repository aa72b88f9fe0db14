// Stand-in for the maker's library JallelixClass (not to be had), of which the program uses only the terms-of-use
// window ProgramAgreementForm(folder, file name, view only). It shows the terms file it is given as text, and says
// so when the file is missing; the terms file itself is not part of the repository.
using System.IO;
using System.Windows.Forms;

namespace JallelixClass
{
    public class ProgramAgreementForm : Form
    {
        /// <param name="directory">利用規約ファイルのあるフォルダ</param>
        /// <param name="fileName">利用規約ファイル名</param>
        /// <param name="isViewOnly">true: 閲覧のみ（閉じるボタン）、false: 同意を求める</param>
        public ProgramAgreementForm(string directory, string fileName, bool isViewOnly)
        {
            InitializeComponent();
            string path = Path.Combine(directory, fileName);
            tb_Agreement.Text = File.Exists(path)
                ? File.ReadAllText(path)
                : string.Format("利用規約ファイルが見つかりません。\r\n{0}", path);
            bt_OK.Text = isViewOnly ? "閉じる" : "同意する";
        }

        private void InitializeComponent()
        {
            this.tb_Agreement = new TextBox();
            this.bt_OK = new Button();
            this.SuspendLayout();
            // tb_Agreement
            this.tb_Agreement.Location = new System.Drawing.Point(12, 12);
            this.tb_Agreement.Multiline = true;
            this.tb_Agreement.Name = "tb_Agreement";
            this.tb_Agreement.ReadOnly = true;
            this.tb_Agreement.ScrollBars = ScrollBars.Vertical;
            this.tb_Agreement.Size = new System.Drawing.Size(560, 400);
            // bt_OK
            this.bt_OK.DialogResult = DialogResult.OK;
            this.bt_OK.Location = new System.Drawing.Point(492, 420);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(80, 26);
            this.bt_OK.UseVisualStyleBackColor = true;
            // ProgramAgreementForm
            this.AcceptButton = this.bt_OK;
            this.ClientSize = new System.Drawing.Size(584, 458);
            this.Controls.Add(this.tb_Agreement);
            this.Controls.Add(this.bt_OK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgramAgreementForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "プログラム利用規約";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox tb_Agreement;
        private Button bt_OK;
    }
}
