/*
 * Collects precision-diagnosis findings on six tabs, each holding check boxes and one multiline
 * memo box inside a single flow panel. Init, LoadDoc and Save all walk the same controls, using
 * each control's Name as the XML element name, so saving and loading match. Each memo box is
 * paired by index with a part name in states. CheckState refreshes which parts have text, and
 * NonEffective_elem reports the blank ones.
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
    /// 精密診断の注記事項（所見）。チェック項目と所見は診断書の判定ページ（005 PrecisionComment）にそのまま写されます。
    /// </summary>
    public class PrecisionCommentForm : Form
    {
        /// <summary>
        /// 所見欄ごとの入力状態（部位名は診断書の「その他の問題報告」の部位）
        /// </summary>
        private readonly List<StatePrecisionMemo> states;
        /// <summary>
        /// Index-aligned with states: entry i is the memo box for part name i, so both lists must
        /// keep the same order and the same length of six.
        /// </summary>
        private readonly TextBox[] memoBoxes;

        public PrecisionCommentForm()
        {
            InitializeComponent();
            memoBoxes = new[] { tb_pGeo, tb_pBase, tb_pHP, tb_pJoint, tb_pRoof, tb_pOther };
            states = new[] { "地盤の崩壊等", "基礎の破損・亀裂等", "水平構面の損傷", "横架材接合部の外れ", "屋根葺き材の落下", "その他注意事項" }
                .Select(d => new StatePrecisionMemo() { Name = d }).ToList();
        }

        /// <summary>
        /// 所見が未入力の部位名
        /// </summary>
        public IEnumerable<string> NonEffective_elem
        {
            // Evaluated lazily from the Effective flags, so it reflects the last CheckState call
            // rather than the current text; call CheckState after edits.
            get { return states.Where(d => !d.Effective).Select(d => d.Name); }
        }

        /// <summary>
        /// 所見欄の入力状態を確認する
        /// </summary>
        public void CheckState()
        {
            for (int i = 0; i < states.Count; i++)
            {
                // Trim makes a memo of only spaces or line breaks count as empty; for example, "
                // \r\n" trims to length 0, so Effective is false.
                states[i].Effective = memoBoxes[i].Text.Trim().Length > 0;
            }
        }

        private IEnumerable<Control> Items()
        {
            // Controls[0] is taken to be the tab page's flow panel, and the type filter drops the
            // labels, leaving only the check boxes and memo boxes.
            return tabControl1.TabPages.Cast<TabPage>().SelectMany(p => p.Controls[0].Controls.Cast<Control>())
                .Where(c => c is CheckBox || c is TextBox);
        }

        /// <summary>
        /// 入力を全て消去
        /// </summary>
        public void Init()
        {
            foreach (var c in Items())
            {
                if (c is CheckBox)
                    ((CheckBox)c).Checked = false;
                else
                    c.Text = string.Empty;
            }
            // Re-running CheckState after clearing marks every part as lacking a finding.
            CheckState();
        }

        /// <summary>
        /// ファイルから読込み（改行は♪で保存）
        /// </summary>
        public void LoadDoc(XmlNodeList nodelist)
        {
            foreach (XmlNode node in nodelist)
            {
                // Nodes whose name matches no control are skipped, and controls missing from the
                // file keep their current value, so call Init first to start from empty.
                var c = Items().FirstOrDefault(d => d.Name == node.Name);
                if (c is CheckBox)
                    ((CheckBox)c).Checked = node.InnerText == bool.TrueString;
                else if (c != null)
                    c.Text = node.InnerText.Replace("♪", "\r\n");
            }
            CheckState();
        }

        /// <summary>
        /// ファイルへ保存
        /// </summary>
        public void Save(ref XElement root)
        {
            foreach (var c in Items())
            {
                // SetElementValue replaces any existing child of the same name, so saving twice
                // into one root does not duplicate elements.
                root.SetElementValue(c.Name, c is CheckBox ? ((CheckBox)c).Checked.ToString() : c.Text.Replace("\r\n", "♪"));
            }
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows フォーム デザイナーで生成されたコード
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.bt_OK = new Button();
            this.tabPage1 = new TabPage();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label1 = new Label();
            this.tb_pGeo = new TextBox();
            this.cb_pGeo1 = new CheckBox();
            this.cb_pGeo2 = new CheckBox();
            this.cb_pGeo3 = new CheckBox();
            this.cb_pGeo4 = new CheckBox();
            this.cb_pGeo5 = new CheckBox();
            this.cb_pGeo6 = new CheckBox();
            this.tabPage2 = new TabPage();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.label2 = new Label();
            this.tb_pBase = new TextBox();
            this.cb_pBase11 = new CheckBox();
            this.cb_pBase12 = new CheckBox();
            this.cb_pBase13 = new CheckBox();
            this.cb_pBase21 = new CheckBox();
            this.cb_pBase22 = new CheckBox();
            this.cb_pBase23 = new CheckBox();
            this.cb_pBase31 = new CheckBox();
            this.cb_pBase32 = new CheckBox();
            this.cb_pBase33 = new CheckBox();
            this.cb_pBaseB0 = new CheckBox();
            this.cb_pBaseB1 = new CheckBox();
            this.cb_pBaseB2 = new CheckBox();
            this.tabPage3 = new TabPage();
            this.flowLayoutPanel3 = new FlowLayoutPanel();
            this.label3 = new Label();
            this.tb_pHP = new TextBox();
            this.cb_pHP1 = new CheckBox();
            this.cb_pHP2 = new CheckBox();
            this.cb_pHP3 = new CheckBox();
            this.cb_pHP4 = new CheckBox();
            this.cb_pHP5 = new CheckBox();
            this.tabPage4 = new TabPage();
            this.flowLayoutPanel4 = new FlowLayoutPanel();
            this.label4 = new Label();
            this.tb_pJoint = new TextBox();
            this.cb_pJoint1 = new CheckBox();
            this.cb_pJoint2 = new CheckBox();
            this.cb_pJoint3 = new CheckBox();
            this.tabPage5 = new TabPage();
            this.flowLayoutPanel5 = new FlowLayoutPanel();
            this.label5 = new Label();
            this.tb_pRoof = new TextBox();
            this.cb_pRoof1 = new CheckBox();
            this.cb_pRoof2 = new CheckBox();
            this.cb_pRoof3 = new CheckBox();
            this.cb_pRoof4 = new CheckBox();
            this.cb_pRoof5 = new CheckBox();
            this.cb_pRoof6 = new CheckBox();
            this.tabPage6 = new TabPage();
            this.flowLayoutPanel6 = new FlowLayoutPanel();
            this.label6 = new Label();
            this.tb_pOther = new TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.SuspendLayout();
            // tabControl1
            this.tabControl1.Controls.AddRange(new Control[] { this.tabPage1, this.tabPage2, this.tabPage3, this.tabPage4, this.tabPage5, this.tabPage6 });
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(660, 400);
            // tabPage1
            this.tabPage1.Controls.Add(this.flowLayoutPanel1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "地盤";
            // flowLayoutPanel1
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.AddRange(new Control[] { this.cb_pGeo1, this.cb_pGeo2, this.cb_pGeo3, this.cb_pGeo4, this.cb_pGeo5, this.cb_pGeo6, this.label1, this.tb_pGeo });
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.WrapContents = false;
            // cb_pGeo1
            this.cb_pGeo1.AutoSize = true;
            this.cb_pGeo1.Name = "cb_pGeo1";
            this.cb_pGeo1.Text = "敷地が傾斜地で、敷地内に盛り土、切り土部分がある。";
            // cb_pGeo2
            this.cb_pGeo2.AutoSize = true;
            this.cb_pGeo2.Name = "cb_pGeo2";
            this.cb_pGeo2.Text = "建物周辺に1.5m以上の擁壁がある。";
            // cb_pGeo3
            this.cb_pGeo3.AutoSize = true;
            this.cb_pGeo3.Name = "cb_pGeo3";
            this.cb_pGeo3.Text = "付近は液状化の可能性があると言われている地域である。";
            // cb_pGeo4
            this.cb_pGeo4.AutoSize = true;
            this.cb_pGeo4.Name = "cb_pGeo4";
            this.cb_pGeo4.Text = "田畑の造成地で、造成後5年以内である。";
            // cb_pGeo5
            this.cb_pGeo5.AutoSize = true;
            this.cb_pGeo5.Name = "cb_pGeo5";
            this.cb_pGeo5.Text = "河川・湖沼・池などの埋立地である。";
            // cb_pGeo6
            this.cb_pGeo6.AutoSize = true;
            this.cb_pGeo6.Name = "cb_pGeo6";
            this.cb_pGeo6.Text = "スウェーデン式サウンディング試験等で、地耐力30kN/m2以下の層が3m以上ある。";
            // label1
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "所見";
            // tb_pGeo
            this.tb_pGeo.Multiline = true;
            this.tb_pGeo.Name = "tb_pGeo";
            this.tb_pGeo.ScrollBars = ScrollBars.Vertical;
            this.tb_pGeo.Size = new System.Drawing.Size(620, 120);
            // tabPage2
            this.tabPage2.Controls.Add(this.flowLayoutPanel2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "基礎";
            // flowLayoutPanel2
            this.flowLayoutPanel2.AutoScroll = true;
            this.flowLayoutPanel2.Controls.AddRange(new Control[] { this.cb_pBase11, this.cb_pBase12, this.cb_pBase13, this.cb_pBase21, this.cb_pBase22, this.cb_pBase23, this.cb_pBase31, this.cb_pBase32, this.cb_pBase33, this.cb_pBaseB0, this.cb_pBaseB1, this.cb_pBaseB2, this.label2, this.tb_pBase });
            this.flowLayoutPanel2.Dock = DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.WrapContents = false;
            // cb_pBase11
            this.cb_pBase11.AutoSize = true;
            this.cb_pBase11.Name = "cb_pBase11";
            this.cb_pBase11.Text = "良い・普通の地盤、鉄筋が入っている基礎：安全である。";
            // cb_pBase12
            this.cb_pBase12.AutoSize = true;
            this.cb_pBase12.Name = "cb_pBase12";
            this.cb_pBase12.Text = "良い・普通の地盤、鉄筋が入っていない基礎：ひび割れが入る恐れがある。";
            // cb_pBase13
            this.cb_pBase13.AutoSize = true;
            this.cb_pBase13.Name = "cb_pBase13";
            this.cb_pBase13.Text = "良い・普通の地盤、玉石、石積、ブロック基礎等：玉石などが移動したり、傾く可能性がある。";
            // cb_pBase21
            this.cb_pBase21.AutoSize = true;
            this.cb_pBase21.Name = "cb_pBase21";
            this.cb_pBase21.Text = "悪い地盤、鉄筋が入っている基礎：ひび割れが入る恐れがある。";
            // cb_pBase22
            this.cb_pBase22.AutoSize = true;
            this.cb_pBase22.Name = "cb_pBase22";
            this.cb_pBase22.Text = "悪い地盤、鉄筋が入っていない基礎：亀裂が入る恐れがある。";
            // cb_pBase23
            this.cb_pBase23.AutoSize = true;
            this.cb_pBase23.Name = "cb_pBase23";
            this.cb_pBase23.Text = "悪い地盤、玉石、石積、ブロック基礎等：玉石などが移動したり、傾く可能性がある。";
            // cb_pBase31
            this.cb_pBase31.AutoSize = true;
            this.cb_pBase31.Name = "cb_pBase31";
            this.cb_pBase31.Text = "非常に悪い地盤、鉄筋が入っている基礎：ひび割れが入る恐れがある。住宅が傾く可能性がある。";
            // cb_pBase32
            this.cb_pBase32.AutoSize = true;
            this.cb_pBase32.Name = "cb_pBase32";
            this.cb_pBase32.Text = "非常に悪い地盤、鉄筋が入っていない基礎：大きな亀裂が入る恐れがある。住宅が傾く可能性が高い。";
            // cb_pBase33
            this.cb_pBase33.AutoSize = true;
            this.cb_pBase33.Name = "cb_pBase33";
            this.cb_pBase33.Text = "非常に悪い地盤、玉石、石積、ブロック基礎等：玉石などが移動したり、不陸が生ずる。住宅が傾く可能性が高い。";
            // cb_pBaseB0
            this.cb_pBaseB0.AutoSize = true;
            this.cb_pBaseB0.Name = "cb_pBaseB0";
            this.cb_pBaseB0.Text = "耐力壁両端のアンカーボルト：あり";
            // cb_pBaseB1
            this.cb_pBaseB1.AutoSize = true;
            this.cb_pBaseB1.Name = "cb_pBaseB1";
            this.cb_pBaseB1.Text = "耐力壁両端のアンカーボルト：なし";
            // cb_pBaseB2
            this.cb_pBaseB2.AutoSize = true;
            this.cb_pBaseB2.Name = "cb_pBaseB2";
            this.cb_pBaseB2.Text = "耐力壁両端のアンカーボルト：不明";
            // label2
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "所見";
            // tb_pBase
            this.tb_pBase.Multiline = true;
            this.tb_pBase.Name = "tb_pBase";
            this.tb_pBase.ScrollBars = ScrollBars.Vertical;
            this.tb_pBase.Size = new System.Drawing.Size(620, 120);
            // tabPage3
            this.tabPage3.Controls.Add(this.flowLayoutPanel3);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "水平構面";
            // flowLayoutPanel3
            this.flowLayoutPanel3.AutoScroll = true;
            this.flowLayoutPanel3.Controls.AddRange(new Control[] { this.cb_pHP1, this.cb_pHP2, this.cb_pHP3, this.cb_pHP4, this.cb_pHP5, this.label3, this.tb_pHP });
            this.flowLayoutPanel3.Dock = DockStyle.Fill;
            this.flowLayoutPanel3.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.WrapContents = false;
            // cb_pHP1
            this.cb_pHP1.AutoSize = true;
            this.cb_pHP1.Name = "cb_pHP1";
            this.cb_pHP1.Text = "平面形に凹凸が多い。";
            // cb_pHP2
            this.cb_pHP2.AutoSize = true;
            this.cb_pHP2.Name = "cb_pHP2";
            this.cb_pHP2.Text = "2階又は3階が荒板などの床で、住宅幅の1/2以上の大きさの吹き抜けがある。";
            // cb_pHP3
            this.cb_pHP3.AutoSize = true;
            this.cb_pHP3.Name = "cb_pHP3";
            this.cb_pHP3.Text = "短辺が4mを超える大きな吹き抜けがある。";
            // cb_pHP4
            this.cb_pHP4.AutoSize = true;
            this.cb_pHP4.Name = "cb_pHP4";
            this.cb_pHP4.Text = "2階の直下に壁がない外周壁が2面以上ある。（ただし、枠組壁工法の場合を除く）";
            // cb_pHP5
            this.cb_pHP5.AutoSize = true;
            this.cb_pHP5.Name = "cb_pHP5";
            this.cb_pHP5.Text = "部分2階建てで、2階の直下部に壁が少ない。";
            // label3
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "所見";
            // tb_pHP
            this.tb_pHP.Multiline = true;
            this.tb_pHP.Name = "tb_pHP";
            this.tb_pHP.ScrollBars = ScrollBars.Vertical;
            this.tb_pHP.Size = new System.Drawing.Size(620, 120);
            // tabPage4
            this.tabPage4.Controls.Add(this.flowLayoutPanel4);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "横架材接合部";
            // flowLayoutPanel4
            this.flowLayoutPanel4.AutoScroll = true;
            this.flowLayoutPanel4.Controls.AddRange(new Control[] { this.cb_pJoint1, this.cb_pJoint2, this.cb_pJoint3, this.label4, this.tb_pJoint });
            this.flowLayoutPanel4.Dock = DockStyle.Fill;
            this.flowLayoutPanel4.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.WrapContents = false;
            // cb_pJoint1
            this.cb_pJoint1.AutoSize = true;
            this.cb_pJoint1.Name = "cb_pJoint1";
            this.cb_pJoint1.Text = "12畳以上の大きな部屋がある。";
            // cb_pJoint2
            this.cb_pJoint2.AutoSize = true;
            this.cb_pJoint2.Name = "cb_pJoint2";
            this.cb_pJoint2.Text = "母屋部分より、下屋部分に壁が多い。";
            // cb_pJoint3
            this.cb_pJoint3.AutoSize = true;
            this.cb_pJoint3.Name = "cb_pJoint3";
            this.cb_pJoint3.Text = "羽子板ボルトなどの横架材接合部に補強金物がない。";
            // label4
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.Text = "所見";
            // tb_pJoint
            this.tb_pJoint.Multiline = true;
            this.tb_pJoint.Name = "tb_pJoint";
            this.tb_pJoint.ScrollBars = ScrollBars.Vertical;
            this.tb_pJoint.Size = new System.Drawing.Size(620, 120);
            // tabPage5
            this.tabPage5.Controls.Add(this.flowLayoutPanel5);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "屋根葺き材";
            // flowLayoutPanel5
            this.flowLayoutPanel5.AutoScroll = true;
            this.flowLayoutPanel5.Controls.AddRange(new Control[] { this.cb_pRoof1, this.cb_pRoof2, this.cb_pRoof3, this.cb_pRoof4, this.cb_pRoof5, this.cb_pRoof6, this.label5, this.tb_pRoof });
            this.flowLayoutPanel5.Dock = DockStyle.Fill;
            this.flowLayoutPanel5.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.WrapContents = false;
            // cb_pRoof1
            this.cb_pRoof1.AutoSize = true;
            this.cb_pRoof1.Name = "cb_pRoof1";
            this.cb_pRoof1.Text = "瓦等 棟瓦 補強棟：脱落の可能性は小さい";
            // cb_pRoof2
            this.cb_pRoof2.AutoSize = true;
            this.cb_pRoof2.Name = "cb_pRoof2";
            this.cb_pRoof2.Text = "瓦等 棟瓦 それ以外：脱落の可能性が大きい";
            // cb_pRoof3
            this.cb_pRoof3.AutoSize = true;
            this.cb_pRoof3.Name = "cb_pRoof3";
            this.cb_pRoof3.Text = "瓦等 平瓦 全てを留めつけ：安全です";
            // cb_pRoof4
            this.cb_pRoof4.AutoSize = true;
            this.cb_pRoof4.Name = "cb_pRoof4";
            this.cb_pRoof4.Text = "瓦等 平瓦 3～4段毎の留めつけ：一応安全です";
            // cb_pRoof5
            this.cb_pRoof5.AutoSize = true;
            this.cb_pRoof5.Name = "cb_pRoof5";
            this.cb_pRoof5.Text = "瓦等 平瓦 留めつけなし：脱落の可能性がある";
            // cb_pRoof6
            this.cb_pRoof6.AutoSize = true;
            this.cb_pRoof6.Name = "cb_pRoof6";
            this.cb_pRoof6.Text = "金属板葺き：安全です";
            // label5
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            this.label5.Text = "所見";
            // tb_pRoof
            this.tb_pRoof.Multiline = true;
            this.tb_pRoof.Name = "tb_pRoof";
            this.tb_pRoof.ScrollBars = ScrollBars.Vertical;
            this.tb_pRoof.Size = new System.Drawing.Size(620, 120);
            // tabPage6
            this.tabPage6.Controls.Add(this.flowLayoutPanel6);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "その他";
            // flowLayoutPanel6
            this.flowLayoutPanel6.AutoScroll = true;
            this.flowLayoutPanel6.Controls.AddRange(new Control[] { this.label6, this.tb_pOther });
            this.flowLayoutPanel6.Dock = DockStyle.Fill;
            this.flowLayoutPanel6.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.WrapContents = false;
            // label6
            this.label6.AutoSize = true;
            this.label6.Name = "label6";
            this.label6.Text = "所見";
            // tb_pOther
            this.tb_pOther.Multiline = true;
            this.tb_pOther.Name = "tb_pOther";
            this.tb_pOther.ScrollBars = ScrollBars.Vertical;
            this.tb_pOther.Size = new System.Drawing.Size(620, 300);
            // bt_OK
            this.bt_OK.Location = new System.Drawing.Point(592, 420);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(80, 26);
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = true;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // PrecisionCommentForm
            this.ClientSize = new System.Drawing.Size(684, 458);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.bt_OK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrecisionCommentForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "精密診断 注記事項（所見）";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.flowLayoutPanel6.ResumeLayout(false);
            this.flowLayoutPanel6.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private TabControl tabControl1;
        private Button bt_OK;
        private TabPage tabPage1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label1;
        /// <summary>
        /// Control names double as element names in Save and LoadDoc, so renaming a check box or
        /// memo box leaves values already saved under the old name unread.
        /// </summary>
        public TextBox tb_pGeo;
        public CheckBox cb_pGeo1;
        public CheckBox cb_pGeo2;
        public CheckBox cb_pGeo3;
        public CheckBox cb_pGeo4;
        public CheckBox cb_pGeo5;
        public CheckBox cb_pGeo6;
        private TabPage tabPage2;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label label2;
        public TextBox tb_pBase;
        public CheckBox cb_pBase11;
        public CheckBox cb_pBase12;
        public CheckBox cb_pBase13;
        public CheckBox cb_pBase21;
        public CheckBox cb_pBase22;
        public CheckBox cb_pBase23;
        public CheckBox cb_pBase31;
        public CheckBox cb_pBase32;
        public CheckBox cb_pBase33;
        public CheckBox cb_pBaseB0;
        public CheckBox cb_pBaseB1;
        public CheckBox cb_pBaseB2;
        private TabPage tabPage3;
        private FlowLayoutPanel flowLayoutPanel3;
        private Label label3;
        public TextBox tb_pHP;
        public CheckBox cb_pHP1;
        public CheckBox cb_pHP2;
        public CheckBox cb_pHP3;
        public CheckBox cb_pHP4;
        public CheckBox cb_pHP5;
        private TabPage tabPage4;
        private FlowLayoutPanel flowLayoutPanel4;
        private Label label4;
        public TextBox tb_pJoint;
        public CheckBox cb_pJoint1;
        public CheckBox cb_pJoint2;
        public CheckBox cb_pJoint3;
        private TabPage tabPage5;
        private FlowLayoutPanel flowLayoutPanel5;
        private Label label5;
        public TextBox tb_pRoof;
        public CheckBox cb_pRoof1;
        public CheckBox cb_pRoof2;
        public CheckBox cb_pRoof3;
        public CheckBox cb_pRoof4;
        public CheckBox cb_pRoof5;
        public CheckBox cb_pRoof6;
        private TabPage tabPage6;
        private FlowLayoutPanel flowLayoutPanel6;
        private Label label6;
        public TextBox tb_pOther;
    }
}
