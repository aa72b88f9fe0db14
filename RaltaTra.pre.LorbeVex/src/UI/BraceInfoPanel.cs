/*
 * Shows the selected braces: the ShowValue override loads spec, shape and grade from one Brace
 * into three combo boxes. Each combo handler passes a setter lambda to ChangeData to write the new
 * choice back. SetComboBox refills the spec list from HintBracePanel.braceSpecs, so the box's
 * indices line up with that list.
 */
using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 選択した筋かいの情報（仕様・形状・劣化度）
    /// </summary>
    public class BraceInfoPanel : DataInfoPanel
    {
        public BraceInfoPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 仕様リストをコンボボックスに設定する
        /// </summary>
        public void SetComboBox()
        {
            // _isSetting is raised only while the item list is rebuilt; SetValue then redraws the
            // current values.
            _isSetting = true;
            specComboBox.Items.Clear();
            specComboBox.Items.AddRange(HintBracePanel.braceSpecs.ToArray());
            _isSetting = false;
            SetValue();
        }

        protected override void ShowValue(DocumentData data)
        {
            var brace = (Brace)data;
            countLabel.Text = string.Format("{0}件選択 長さ {1:0}mm", _dataList.Count, brace.Width);
            // FindIndex returns -1 when the brace has no spec or no spec matches, which leaves the
            // box blank. The guard in the spec handler then skips writing.
            specComboBox.SelectedIndex = HintBracePanel.braceSpecs.FindIndex(spec => brace.Spec != null && spec.Match(brace.Spec));
            // The combo items must stay in BraceShapes order, because the index and the enum value
            // are cast to each other directly.
            shapeComboBox.SelectedIndex = brace.BraceShape == Brace.BraceShapes.Null ? -1 : (int)brace.BraceShape;
            SetGrade(gradeComboBox, brace.DeteriorationGrade);
        }

        private void specComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (specComboBox.SelectedIndex < 0) return;
            var spec = (BraceSpec)specComboBox.SelectedItem;
            ChangeData(data => ((Brace)data).Spec = spec);
        }

        private void shapeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var shape = (Brace.BraceShapes)shapeComboBox.SelectedIndex;
            ChangeData(data => ((Brace)data).BraceShape = shape);
        }

        private void gradeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts index 0–2 into grade 1–3.
            int grade = gradeComboBox.SelectedIndex + 1;
            ChangeData(data => ((Brace)data).DeteriorationGrade = grade);
        }

        private Label countLabel;
        private Label specLabel;
        private WallSpecComboBox specComboBox;
        private Label shapeLabel;
        private ComboBox shapeComboBox;
        private Label gradeLabel;
        private ComboBox gradeComboBox;

        private void InitializeComponent()
        {
            this.countLabel = new System.Windows.Forms.Label();
            this.specLabel = new System.Windows.Forms.Label();
            this.specComboBox = new RaltaTra.pre.LorbeVex.UI.WallSpecComboBox();
            this.shapeLabel = new System.Windows.Forms.Label();
            this.shapeComboBox = new System.Windows.Forms.ComboBox();
            this.gradeLabel = new System.Windows.Forms.Label();
            this.gradeComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // countLabel
            // 
            this.countLabel.AutoSize = true;
            this.countLabel.Location = new System.Drawing.Point(3, 3);
            this.countLabel.Name = "countLabel";
            this.countLabel.TabIndex = 0;
            // 
            // specLabel
            // 
            this.specLabel.AutoSize = true;
            this.specLabel.Location = new System.Drawing.Point(3, 24);
            this.specLabel.Name = "specLabel";
            this.specLabel.TabIndex = 1;
            this.specLabel.Text = "筋かいの種類";
            // 
            // specComboBox
            // 
            this.specComboBox.Location = new System.Drawing.Point(6, 40);
            this.specComboBox.Name = "specComboBox";
            this.specComboBox.Size = new System.Drawing.Size(248, 20);
            this.specComboBox.TabIndex = 2;
            this.specComboBox.SelectedIndexChanged += new System.EventHandler(this.specComboBox_SelectedIndexChanged);
            // 
            // shapeLabel
            // 
            this.shapeLabel.AutoSize = true;
            this.shapeLabel.Location = new System.Drawing.Point(3, 70);
            this.shapeLabel.Name = "shapeLabel";
            this.shapeLabel.TabIndex = 3;
            this.shapeLabel.Text = "形状";
            // 
            // shapeComboBox
            // 
            this.shapeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shapeComboBox.Items.AddRange(new object[] { "片筋かい(右上がり)", "片筋かい(左上がり)", "たすき掛け" });
            this.shapeComboBox.Location = new System.Drawing.Point(90, 66);
            this.shapeComboBox.Name = "shapeComboBox";
            this.shapeComboBox.Size = new System.Drawing.Size(140, 20);
            this.shapeComboBox.TabIndex = 4;
            this.shapeComboBox.SelectedIndexChanged += new System.EventHandler(this.shapeComboBox_SelectedIndexChanged);
            // 
            // gradeLabel
            // 
            this.gradeLabel.AutoSize = true;
            this.gradeLabel.Location = new System.Drawing.Point(3, 96);
            this.gradeLabel.Name = "gradeLabel";
            this.gradeLabel.TabIndex = 5;
            this.gradeLabel.Text = "劣化度";
            // 
            // gradeComboBox
            // 
            this.gradeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gradeComboBox.Items.AddRange(new object[] { "1", "2", "3" });
            this.gradeComboBox.Location = new System.Drawing.Point(90, 92);
            this.gradeComboBox.Name = "gradeComboBox";
            this.gradeComboBox.Size = new System.Drawing.Size(60, 20);
            this.gradeComboBox.TabIndex = 6;
            this.gradeComboBox.SelectedIndexChanged += new System.EventHandler(this.gradeComboBox_SelectedIndexChanged);
            // 
            // BraceInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.specLabel);
            this.Controls.Add(this.specComboBox);
            this.Controls.Add(this.shapeLabel);
            this.Controls.Add(this.shapeComboBox);
            this.Controls.Add(this.gradeLabel);
            this.Controls.Add(this.gradeComboBox);
            this.Name = "BraceInfoPanel";
            this.Size = new System.Drawing.Size(260, 120);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
