/*
 * Holds the story heights, unit-area loads and building height for the Ai-method precision
 * diagnosis as text in thirteen text boxes, and parses that text into numbers on every read. Init
 * fills the boxes from the static tables for a building rank. The array properties parse each
 * 1F/2F pair into a three-element array. NonEffectiveValues lists boxes that do not hold a
 * positive number. LoadDoc and Save pair each box with an XML element named after the box's Name,
 * and both go through AllBoxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace RaltaTra.pre
{
    /// <summary>
    /// 精密診断法(Ai法)の重量と高さの設定。各階の階高、単位面積当たりの荷重[kN/m2]、建物高さ。
    /// </summary>
    public class PrecisionWeightForm : Form
    {
        // 建物仕様(0:軽い建物、1:重い建物、2:非常に重い建物)ごとの単位面積当たりの重量[kN/m2]
        private static readonly double[] roofLoads = { 0.95, 1.30, 2.40 };
        /// <summary>
        /// Indexed by the same rank as roofLoads; Init reads all three tables with one rank, so
        /// each needs exactly three entries.
        /// </summary>
        private static readonly double[] outerWallLoads = { 0.75, 1.20, 1.20 };
        private static readonly double[] innerWallLoads = { 0.20, 0.20, 0.45 };
        /// <summary>
        /// Floor and live loads do not depend on rank, so Init writes these values for every rank.
        /// </summary>
        private const double floorLoad = 0.60;
        private const double liveLoad = 0.60;

        public PrecisionWeightForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes into the text boxes that method
            // creates; the form starts with the rank 0 defaults.
            Init(0);
        }

        /// <summary>
        /// 建物仕様の標準値に戻す
        /// </summary>
        /// <param name="rank">0:軽い建物、1:重い建物、2:非常に重い建物</param>
        public void Init(int rank)
        {
            // The story heights are written before any table is indexed, so a rank outside 0–2
            // throws IndexOutOfRangeException at the roof step and leaves the heights already
            // reset.
            foreach (var tb in new[] { tb_StoryHeight_1F, tb_StoryHeight_2F })
                tb.Text = "2.80";
            // Formatted with two decimals, e.g. rank 1 writes "1.30" to both roof boxes.
            foreach (var tb in new[] { tb_Roof_1F, tb_Roof_2F })
                tb.Text = roofLoads[rank].ToString("0.00");
            foreach (var tb in new[] { tb_OuterWall_1F, tb_OuterWall_2F })
                tb.Text = outerWallLoads[rank].ToString("0.00");
            foreach (var tb in new[] { tb_InnerWall_1F, tb_InnerWall_2F })
                tb.Text = innerWallLoads[rank].ToString("0.00");
            foreach (var tb in new[] { tb_Floor_1F, tb_Floor_2F })
                tb.Text = floorLoad.ToString("0.00");
            foreach (var tb in new[] { tb_LiveLoad_1F, tb_LiveLoad_2F })
                tb.Text = liveLoad.ToString("0.00");
            tb_BuildingHeight.Text = "6.00";
        }

        private static double Value(TextBox tb)
        {
            double val;
            // Text that does not parse, including an empty box, reads as 0, so a blank box and a
            // typed zero look the same to callers and to NonEffectiveValues; parsing follows the
            // current culture.
            return double.TryParse(tb.Text, out val) ? val : 0;
        }

        private static double[] Values(TextBox tb1F, TextBox tb2F)
        {
            // The third slot is always 0, e.g. story heights 2.80 and 2.80 give {2.8, 2.8, 0}.
            return new double[] { Value(tb1F), Value(tb2F), 0 };
        }

        /// <summary>各階の階高[m]</summary>
        public double[] StoryHeight { get { return Values(tb_StoryHeight_1F, tb_StoryHeight_2F); } }

        /// <summary>屋根荷重[kN/m2]</summary>
        public double[] Roof_W { get { return Values(tb_Roof_1F, tb_Roof_2F); } }

        /// <summary>外壁荷重[kN/m2]</summary>
        public double[] OuterWall_W { get { return Values(tb_OuterWall_1F, tb_OuterWall_2F); } }

        /// <summary>内壁荷重[kN/m2]</summary>
        public double[] InnerWall_W { get { return Values(tb_InnerWall_1F, tb_InnerWall_2F); } }

        /// <summary>床荷重[kN/m2]</summary>
        public double[] Floor_W { get { return Values(tb_Floor_1F, tb_Floor_2F); } }

        /// <summary>積載荷重[kN/m2]</summary>
        public double[] LiveLoad { get { return Values(tb_LiveLoad_1F, tb_LiveLoad_2F); } }

        /// <summary>建物高さ[m]</summary>
        public double BuildingHeight { get { return Value(tb_BuildingHeight); } }

        private IEnumerable<TextBox> AllBoxes()
        {
            // This order sets the order of names returned by NonEffectiveValues and of new
            // elements added by Save.
            return new[] { tb_StoryHeight_1F, tb_StoryHeight_2F, tb_Roof_1F, tb_Roof_2F, tb_OuterWall_1F, tb_OuterWall_2F,
                tb_InnerWall_1F, tb_InnerWall_2F, tb_Floor_1F, tb_Floor_2F, tb_LiveLoad_1F, tb_LiveLoad_2F, tb_BuildingHeight };
        }

        /// <summary>
        /// 0を超える数値が入っていない項目名の一覧。平屋の場合は2階の欄を除きます。
        /// </summary>
        public List<string> NonEffectiveValues()
        {
            // When the overview form instance is null the house counts as two stories, so the 2F
            // boxes are checked too; SelectedIndex 0 means one story.
            bool isOneStory = HouseOverviewForm.instance != null && HouseOverviewForm.instance.cb_Story.SelectedIndex == 0;
            return AllBoxes()
                .Where(tb => !(isOneStory && tb.Name.EndsWith("_2F")) && Value(tb) <= 0)
                .Select(tb => (string)tb.Tag)
                .ToList();
        }

        /// <summary>
        /// ファイルから読込み
        /// </summary>
        public void LoadDoc(XmlNodeList nodelist)
        {
            foreach (XmlNode node in nodelist)
            {
                // A node is matched to a box by its element name, so data saved by Save returns to
                // the same box. Unknown nodes are ignored, boxes with no node keep their text, and
                // with duplicate names the last node wins.
                var tb = AllBoxes().FirstOrDefault(d => d.Name == node.Name);
                if (tb != null)
                    tb.Text = node.InnerText;
            }
        }

        /// <summary>
        /// ファイルへ保存
        /// </summary>
        public void Save(ref XElement root)
        {
            // Saves the raw text rather than parsed numbers, so an unparsable entry is stored
            // exactly as typed.
            foreach (var tb in AllBoxes())
                root.SetElementValue(tb.Name, tb.Text);
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            // Closes without checking the values and sets no DialogResult.
            this.Close();
        }

        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// Each text box's Tag holds the label that NonEffectiveValues returns, and its Name
        /// doubles as the XML element name, so renaming a box changes the file format.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tb_StoryHeight_1F = new System.Windows.Forms.TextBox();
            this.tb_StoryHeight_2F = new System.Windows.Forms.TextBox();
            this.tb_Roof_1F = new System.Windows.Forms.TextBox();
            this.tb_Roof_2F = new System.Windows.Forms.TextBox();
            this.tb_OuterWall_1F = new System.Windows.Forms.TextBox();
            this.tb_OuterWall_2F = new System.Windows.Forms.TextBox();
            this.tb_InnerWall_1F = new System.Windows.Forms.TextBox();
            this.tb_InnerWall_2F = new System.Windows.Forms.TextBox();
            this.tb_Floor_1F = new System.Windows.Forms.TextBox();
            this.tb_Floor_2F = new System.Windows.Forms.TextBox();
            this.tb_LiveLoad_1F = new System.Windows.Forms.TextBox();
            this.tb_LiveLoad_2F = new System.Windows.Forms.TextBox();
            this.tb_BuildingHeight = new System.Windows.Forms.TextBox();
            this.bt_OK = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_StoryHeight_1F, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_StoryHeight_2F, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_Roof_1F, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_Roof_2F, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_OuterWall_1F, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_OuterWall_2F, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_InnerWall_1F, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_InnerWall_2F, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_Floor_1F, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_Floor_2F, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_LiveLoad_1F, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_LiveLoad_2F, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_BuildingHeight, 1, 7);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(320, 230);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "1階";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "2階";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "階高 [m]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.Text = "屋根 [kN/m2]";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            this.label5.Text = "外壁 [kN/m2]";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Name = "label6";
            this.label6.Text = "内壁 [kN/m2]";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Name = "label7";
            this.label7.Text = "床 [kN/m2]";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Name = "label8";
            this.label8.Text = "積載 [kN/m2]";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Name = "label9";
            this.label9.Text = "建物高さ [m]";
            // 
            // tb_StoryHeight_1F
            // 
            this.tb_StoryHeight_1F.Name = "tb_StoryHeight_1F";
            this.tb_StoryHeight_1F.Tag = "1階の階高";
            // 
            // tb_StoryHeight_2F
            // 
            this.tb_StoryHeight_2F.Name = "tb_StoryHeight_2F";
            this.tb_StoryHeight_2F.Tag = "2階の階高";
            // 
            // tb_Roof_1F
            // 
            this.tb_Roof_1F.Name = "tb_Roof_1F";
            this.tb_Roof_1F.Tag = "1階の屋根荷重";
            // 
            // tb_Roof_2F
            // 
            this.tb_Roof_2F.Name = "tb_Roof_2F";
            this.tb_Roof_2F.Tag = "2階の屋根荷重";
            // 
            // tb_OuterWall_1F
            // 
            this.tb_OuterWall_1F.Name = "tb_OuterWall_1F";
            this.tb_OuterWall_1F.Tag = "1階の外壁荷重";
            // 
            // tb_OuterWall_2F
            // 
            this.tb_OuterWall_2F.Name = "tb_OuterWall_2F";
            this.tb_OuterWall_2F.Tag = "2階の外壁荷重";
            // 
            // tb_InnerWall_1F
            // 
            this.tb_InnerWall_1F.Name = "tb_InnerWall_1F";
            this.tb_InnerWall_1F.Tag = "1階の内壁荷重";
            // 
            // tb_InnerWall_2F
            // 
            this.tb_InnerWall_2F.Name = "tb_InnerWall_2F";
            this.tb_InnerWall_2F.Tag = "2階の内壁荷重";
            // 
            // tb_Floor_1F
            // 
            this.tb_Floor_1F.Name = "tb_Floor_1F";
            this.tb_Floor_1F.Tag = "1階の床荷重";
            // 
            // tb_Floor_2F
            // 
            this.tb_Floor_2F.Name = "tb_Floor_2F";
            this.tb_Floor_2F.Tag = "2階の床荷重";
            // 
            // tb_LiveLoad_1F
            // 
            this.tb_LiveLoad_1F.Name = "tb_LiveLoad_1F";
            this.tb_LiveLoad_1F.Tag = "1階の積載荷重";
            // 
            // tb_LiveLoad_2F
            // 
            this.tb_LiveLoad_2F.Name = "tb_LiveLoad_2F";
            this.tb_LiveLoad_2F.Tag = "2階の積載荷重";
            // 
            // tb_BuildingHeight
            // 
            this.tb_BuildingHeight.Name = "tb_BuildingHeight";
            this.tb_BuildingHeight.Tag = "建物高さ";
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(252, 252);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(80, 26);
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = true;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // 
            // PrecisionWeightForm
            // 
            this.AcceptButton = this.bt_OK;
            this.ClientSize = new System.Drawing.Size(344, 290);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.bt_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrecisionWeightForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "精密診断(Ai法) 重量と高さの設定";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Only the two story-height boxes are public; the others are read through the properties.
        /// </summary>
        public System.Windows.Forms.TextBox tb_StoryHeight_1F;
        public System.Windows.Forms.TextBox tb_StoryHeight_2F;
        private System.Windows.Forms.TextBox tb_Roof_1F;
        private System.Windows.Forms.TextBox tb_Roof_2F;
        private System.Windows.Forms.TextBox tb_OuterWall_1F;
        private System.Windows.Forms.TextBox tb_OuterWall_2F;
        private System.Windows.Forms.TextBox tb_InnerWall_1F;
        private System.Windows.Forms.TextBox tb_InnerWall_2F;
        private System.Windows.Forms.TextBox tb_Floor_1F;
        private System.Windows.Forms.TextBox tb_Floor_2F;
        private System.Windows.Forms.TextBox tb_LiveLoad_1F;
        private System.Windows.Forms.TextBox tb_LiveLoad_2F;
        private System.Windows.Forms.TextBox tb_BuildingHeight;
        private System.Windows.Forms.Button bt_OK;
    }
}
