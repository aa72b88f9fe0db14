/*
 * Collects an existence mark and a deterioration mark for each entry in items and derives the
 * reduction factor dK from the point sums. The constructor adds one row per item with two check
 * boxes; a deterioration box is enabled only while its existence box is checked, and every change
 * refreshes the summary label. A reinforcement instance takes a current-state instance as
 * baseForm: its existence boxes are disabled, and ShowDialog copies the existence marks over on
 * each show, plus the deterioration marks when this form had no existence marks. State lives only
 * in the check boxes; Save writes the point arrays as comma lists and LoadDoc restores the boxes
 * from them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace RaltaTra.pre
{
    /// <summary>
    /// 劣化度入力（一般診断法の劣化度による低減係数 dK）。
    /// 項目は診断書の「7. 劣化度による低減係数」の13行と同じ順番です（合計行は報告書側で付けます）。
    /// 補強用は現況用を元にして、存在点数は現況と同じ、劣化は補強で直すものだけ外します。
    /// </summary>
    public class SpoiledCheckForm : Form
    {
        /// <summary>項目名、劣化事象、存在点数（劣化がある場合の劣化点数も同じ）</summary>
        private static readonly Tuple<string, string, int>[] items =
        {
            Tuple.Create("屋根葺き材", "金属板:変退色,さび,さび穴,ずれ,めくれ／瓦・スレート:割れ,欠け,ずれ,欠落", 2),
            Tuple.Create("樋 軒・呼び樋", "変退色,さび,割れ,ずれ,欠落がある", 2),
            Tuple.Create("樋 縦樋", "変退色,さび,割れ,ずれ,欠落がある", 2),
            Tuple.Create("外壁仕上げ", "水浸み痕,こけ,割れ,抜け節,ずれ,腐朽,さび,目地空き,シール切れ,0.3mm以上の亀裂,剥落がある", 4),
            Tuple.Create("露出した躯体", "水浸み痕,こけ,腐朽,蟻道,蟻害がある", 2),
            Tuple.Create("バルコニー 手すり壁", "水浸み痕,こけ,割れ,抜け節,ずれ,腐朽,さび,目地空き,シール切れがある", 1),
            Tuple.Create("バルコニー 外壁との接合部", "外壁面との接合部に亀裂,隙間,緩み,シール切れ・剥離がある", 1),
            Tuple.Create("バルコニー 床排水", "壁面を伝って流れている,又は排水の仕組みが無い", 1),
            Tuple.Create("内壁 一般室", "内壁,窓下:水浸み痕,はがれ,亀裂,カビがある", 2),
            Tuple.Create("内壁 浴室", "タイル壁:目地の亀裂,タイルの割れ／タイル以外:水浸み痕,変色,亀裂,カビ,腐朽,蟻害がある", 2),
            Tuple.Create("床面 一般室", "傾斜,過度の振動,床鳴りがある", 2),
            Tuple.Create("床面 廊下", "傾斜,過度の振動,床鳴りがある", 1),
            Tuple.Create("床下", "基礎のひび割れや床下部材に腐朽,蟻道,蟻害がある", 2),
        };

        private readonly bool isReinforce;
        /// <summary>
        /// May be null, in which case ShowDialog copies nothing, even for a reinforcement form.
        /// </summary>
        private readonly SpoiledCheckForm baseForm;
        /// <summary>
        /// Parallel to items: slot i of each array is item i's row.
        /// </summary>
        private readonly CheckBox[] cb_Existence = new CheckBox[items.Length];
        private readonly CheckBox[] cb_Spoiled = new CheckBox[items.Length];

        public SpoiledCheckForm(string title, bool isReinforce, SpoiledCheckForm baseForm)
        {
            InitializeComponent();
            this.Text = title;
            this.isReinforce = isReinforce;
            this.baseForm = baseForm;

            // 項目の行を作成
            for (int i = 0; i < items.Length; i++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                // Uses row i + 1 because row 0 holds the header labels added in
                // InitializeComponent.
                tableLayoutPanel1.Controls.Add(new Label() { Text = items[i].Item1, AutoSize = true, Anchor = AnchorStyles.Left }, 0, i + 1);
                tableLayoutPanel1.Controls.Add(new Label() { Text = items[i].Item2, AutoSize = true, MaximumSize = new System.Drawing.Size(420, 0), Anchor = AnchorStyles.Left }, 1, i + 1);
                // 補強用の存在点数は現況用と同じにするため、入力させない
                cb_Existence[i] = new CheckBox() { Text = items[i].Item3.ToString(), AutoSize = true, Enabled = !isReinforce };
                // Starts disabled and is enabled only by its existence box's handler; both boxes
                // show the item's point value as their text.
                cb_Spoiled[i] = new CheckBox() { Text = items[i].Item3.ToString(), AutoSize = true, Enabled = false };
                // Copied to a local so each lambda captures its own row's box rather than the
                // for-loop variable i, which all iterations share.
                var spoiled = cb_Spoiled[i];
                // Unchecking existence disables the deterioration box but keeps its check;
                // SpoiledScore still ignores it, because it also requires existence.
                cb_Existence[i].CheckedChanged += (s, e) => { spoiled.Enabled = ((CheckBox)s).Checked; UpdateResult(); };
                cb_Spoiled[i].CheckedChanged += (s, e) => UpdateResult();
                tableLayoutPanel1.Controls.Add(cb_Existence[i], 2, i + 1);
                tableLayoutPanel1.Controls.Add(cb_Spoiled[i], 3, i + 1);
            }
            // Fills the label for the empty start state: 0 points, 0 points, dK 1.00.
            UpdateResult();
        }

        /// <summary>項目ごとの存在点数（存在しない項目は0）</summary>
        public int[] ExistenceScore
        {
            // E.g. only the roof and exterior finish present gives {2, 0, 0, 4, 0, …} with 13
            // entries.
            get { return Enumerable.Range(0, items.Length).Select(i => cb_Existence[i].Checked ? items[i].Item3 : 0).ToArray(); }
        }

        /// <summary>項目ごとの劣化点数（劣化事象がない、又は存在しない項目は0）</summary>
        public int[] SpoiledScore
        {
            get { return Enumerable.Range(0, items.Length).Select(i => cb_Existence[i].Checked && cb_Spoiled[i].Checked ? items[i].Item3 : 0).ToArray(); }
        }

        /// <summary>
        /// 劣化度による低減係数 dK = 1 - (劣化点数/存在点数)、0.7を下限とする。未入力は1.0。
        /// </summary>
        public double spoiledPointD
        {
            get
            {
                int existence = ExistenceScore.Sum();
                // With no existence points, returns 1.0 instead of dividing by zero.
                if (existence == 0)
                {
                    return 1.0;
                }
                // E.g. existence 2 + 4 + 2 = 8 with the roof marked deteriorated gives 1 − 2/8 =
                // 0.75; with all 8 points deteriorated, 0 is raised to the 0.7 floor.
                return Math.Max(0.7, 1.0 - (double)SpoiledScore.Sum() / existence);
            }
        }

        /// <summary>
        /// 入力を全て消去
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < items.Length; i++)
            {
                // Each unchecked existence box fires its handler, which disables the deterioration
                // box and refreshes the label.
                cb_Existence[i].Checked = false;
                cb_Spoiled[i].Checked = false;
            }
        }

        /// <summary>
        /// 表示する。補強用は現況用の存在点数を写し、未入力なら劣化も現況用から始める。
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // Runs on every show, so the existence marks always match the current-state form as it
            // is now.
            if (isReinforce && baseForm != null)
            {
                // Measured before copying: once this form has existence marks, its own
                // deterioration marks are kept on later shows rather than overwritten.
                bool isEmpty = ExistenceScore.Sum() == 0;
                for (int i = 0; i < items.Length; i++)
                {
                    cb_Existence[i].Checked = baseForm.cb_Existence[i].Checked;
                    if (isEmpty)
                    {
                        cb_Spoiled[i].Checked = baseForm.cb_Spoiled[i].Checked;
                    }
                }
            }
            return base.ShowDialog();
        }

        /// <summary>
        /// ファイルから読込み（Saveで書いた存在点数・劣化点数）
        /// </summary>
        public void LoadDoc(XmlNodeList nodelist)
        {
            // Clears first, so items absent from the file, or beyond a shorter list, end up
            // unchecked.
            Init();
            foreach (XmlNode node in nodelist)
            {
                // Nodes with any other name are skipped.
                CheckBox[] target = node.Name == "ExistenceScore" ? cb_Existence : node.Name == "SpoiledScore" ? cb_Spoiled : null;
                if (target == null)
                {
                    continue;
                }
                string[] vals = node.InnerText.Split(',');
                for (int i = 0; i < items.Length && i < vals.Length; i++)
                {
                    int num;
                    // Any positive number checks the box and the stored value itself is not used;
                    // e.g. "0,2" checks only the second item, while blanks or non-numbers uncheck.
                    target[i].Checked = int.TryParse(vals[i], out num) && num > 0;
                }
            }
        }

        /// <summary>
        /// ファイルへ保存
        /// </summary>
        public void Save(ref XElement root)
        {
            // Writes point values rather than flags, e.g. only the roof present gives "2,0,0,…".
            root.SetElementValue("ExistenceScore", string.Join(",", ExistenceScore));
            root.SetElementValue("SpoiledScore", string.Join(",", SpoiledScore));
        }

        private void UpdateResult()
        {
            // E.g. existence 8 and deterioration 2 show "dK = 0.75".
            lb_Result.Text = string.Format("存在点数 {0}   劣化点数 {1}   dK = {2:0.00}", ExistenceScore.Sum(), SpoiledScore.Sum(), spoiledPointD);
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// Sets up only the menu, the header row and four fixed column widths here; the item rows
        /// are added by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lb_Result = new System.Windows.Forms.Label();
            this.bt_OK = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ヘルプToolStripMenuItem });
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(700, 24);
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.ヘルプToolStripMenuItem.Text = "ヘルプ";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 430F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 30);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 14;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(690, 460);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "部位";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "劣化事象";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "存在";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.Text = "劣化";
            // 
            // lb_Result
            // 
            this.lb_Result.AutoSize = true;
            this.lb_Result.Location = new System.Drawing.Point(12, 505);
            this.lb_Result.Name = "lb_Result";
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(610, 498);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(80, 26);
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = true;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // 
            // SpoiledCheckForm
            // 
            this.AcceptButton = this.bt_OK;
            this.ClientSize = new System.Drawing.Size(700, 532);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.lb_Result);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpoiledCheckForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        public System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lb_Result;
        private System.Windows.Forms.Button bt_OK;
    }
}
