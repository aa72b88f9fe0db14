/*
 * Displays a fixed table pairing three building weight classes with example roof, outer wall and
 * inner wall materials; closing the form is the only action.
 */
using System.Windows.Forms;

namespace RaltaTra.pre
{
    /// <summary>
    /// 建物仕様（重さ）を選ぶ際の屋根・外壁・内壁の材料の組み合わせ例。概要フォームからモードレスで表示します。
    /// </summary>
    public class MaterialCombinationExample_Form : Form
    {
        public MaterialCombinationExample_Form()
        {
            InitializeComponent();
        }

        private void bt_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// The three rows are hard-coded in the item list below, and each string array fills the
        /// four columns in header order.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.bt_Close = new Button();
            this.SuspendLayout();
            // listView1
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4 });
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Items.AddRange(new ListViewItem[] {
                new ListViewItem(new string[] { "軽い建物", "石綿スレート板", "ラスモルタル壁", "ボード壁" }),
                new ListViewItem(new string[] { "重い建物", "桟瓦葺き", "土塗り壁", "ボード壁" }),
                new ListViewItem(new string[] { "非常に重い建物", "土葺き瓦", "土塗り壁", "土塗り壁" })});
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(470, 90);
            this.listView1.View = View.Details;
            // columnHeader1
            this.columnHeader1.Text = "建物仕様";
            this.columnHeader1.Width = 110;
            // columnHeader2
            this.columnHeader2.Text = "屋根";
            this.columnHeader2.Width = 120;
            // columnHeader3
            this.columnHeader3.Text = "外壁";
            this.columnHeader3.Width = 120;
            // columnHeader4
            this.columnHeader4.Text = "内壁";
            this.columnHeader4.Width = 110;
            // bt_Close
            this.bt_Close.Location = new System.Drawing.Point(402, 110);
            this.bt_Close.Name = "bt_Close";
            this.bt_Close.Size = new System.Drawing.Size(80, 26);
            this.bt_Close.Text = "閉じる";
            this.bt_Close.UseVisualStyleBackColor = true;
            this.bt_Close.Click += new System.EventHandler(this.bt_Close_Click);
            // MaterialCombinationExample_Form
            this.ClientSize = new System.Drawing.Size(494, 146);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.bt_Close);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "MaterialCombinationExample_Form";
            this.Text = "材料の組み合わせ例";
            this.ResumeLayout(false);
        }
        #endregion

        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Button bt_Close;
    }
}
