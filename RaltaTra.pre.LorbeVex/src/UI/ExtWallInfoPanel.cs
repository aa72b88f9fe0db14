/*
 * Editing panel for selected external walls. ShowValue fills the count and length label and the
 * spec, grade and dowel combo boxes from one wall. Each combo box handler passes ChangeData a
 * lambda that writes the chosen value onto an ExternalWall. Spec indexes found in the shared
 * HintExternalWallPanel.wallSpecs list are used directly as specComboBox indexes, so SetComboBox
 * must first copy that list into the combo box in the same order.
 */
using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 選択した面材の情報（仕様・劣化度・ログウォールのダボ本数）
    /// </summary>
    public class ExtWallInfoPanel : DataInfoPanel
    {
        public ExtWallInfoPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 仕様リストをコンボボックスに設定する
        /// </summary>
        public void SetComboBox()
        {
            // The flag stays raised only while the items are replaced; SetValue then redraws the
            // display from the current data.
            _isSetting = true;
            specComboBox.Items.Clear();
            specComboBox.Items.AddRange(HintExternalWallPanel.wallSpecs.ToArray());
            _isSetting = false;
            SetValue();
        }

        protected override void ShowValue(DocumentData data)
        {
            var wall = (ExternalWall)data;
            countLabel.Text = string.Format("{0}件選択 長さ {1:0}mm", _dataList.Count, wall.Width);
            // FindIndex gives -1 when the wall has no spec or no spec matches, which clears the
            // selection, and the spec handler then returns without writing anything.
            specComboBox.SelectedIndex = HintExternalWallPanel.wallSpecs.FindIndex(spec => wall.Spec != null && spec.Match(wall.Spec));
            SetGrade(gradeComboBox, wall.DeteriorationGrade);
            dowellComboBox.Enabled = wall.IsLogWall;
            if (wall.IsLogWall) wall.SetDowellCountComboBox(dowellComboBox); else dowellComboBox.Items.Clear();
        }

        private void specComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (specComboBox.SelectedIndex < 0) return;
            var spec = (BoardSpec)specComboBox.SelectedItem;
            ChangeData(data => { ((ExternalWall)data).Spec = spec; ((ExternalWall)data).Type = spec.Info; });
        }

        private void gradeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items are "1" to "3", so index 0 becomes grade 1 and index 2 becomes grade 3.
            int grade = gradeComboBox.SelectedIndex + 1;
            ChangeData(data => ((ExternalWall)data).DeteriorationGrade = grade);
        }

        private void dowellComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dowellComboBox.SelectedIndex < 0) return;
            // The unboxing cast only works if SetDowellCountComboBox filled the list with int
            // items.
            int count = (int)dowellComboBox.SelectedItem;
            ChangeData(data => ((ExternalWall)data).DowellCount = count);
        }

        private Label countLabel;
        private Label specLabel;
        private WallSpecComboBox specComboBox;
        private Label gradeLabel;
        private ComboBox gradeComboBox;
        private Label dowellLabel;
        private ComboBox dowellComboBox;

        private void InitializeComponent()
        {
            this.countLabel = new System.Windows.Forms.Label();
            this.specLabel = new System.Windows.Forms.Label();
            this.specComboBox = new RaltaTra.pre.LorbeVex.UI.WallSpecComboBox();
            this.gradeLabel = new System.Windows.Forms.Label();
            this.gradeComboBox = new System.Windows.Forms.ComboBox();
            this.dowellLabel = new System.Windows.Forms.Label();
            this.dowellComboBox = new System.Windows.Forms.ComboBox();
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
            this.specLabel.Text = "面材の種類";
            // 
            // specComboBox
            // 
            this.specComboBox.Location = new System.Drawing.Point(6, 40);
            this.specComboBox.Name = "specComboBox";
            this.specComboBox.Size = new System.Drawing.Size(248, 20);
            this.specComboBox.TabIndex = 2;
            this.specComboBox.SelectedIndexChanged += new System.EventHandler(this.specComboBox_SelectedIndexChanged);
            // 
            // gradeLabel
            // 
            this.gradeLabel.AutoSize = true;
            this.gradeLabel.Location = new System.Drawing.Point(3, 70);
            this.gradeLabel.Name = "gradeLabel";
            this.gradeLabel.TabIndex = 3;
            this.gradeLabel.Text = "劣化度";
            // 
            // gradeComboBox
            // 
            this.gradeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gradeComboBox.Items.AddRange(new object[] { "1", "2", "3" });
            this.gradeComboBox.Location = new System.Drawing.Point(90, 66);
            this.gradeComboBox.Name = "gradeComboBox";
            this.gradeComboBox.Size = new System.Drawing.Size(60, 20);
            this.gradeComboBox.TabIndex = 4;
            this.gradeComboBox.SelectedIndexChanged += new System.EventHandler(this.gradeComboBox_SelectedIndexChanged);
            // 
            // dowellLabel
            // 
            this.dowellLabel.AutoSize = true;
            this.dowellLabel.Location = new System.Drawing.Point(3, 96);
            this.dowellLabel.Name = "dowellLabel";
            this.dowellLabel.TabIndex = 5;
            this.dowellLabel.Text = "ダボ本数";
            // 
            // dowellComboBox
            // 
            this.dowellComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dowellComboBox.Location = new System.Drawing.Point(90, 92);
            this.dowellComboBox.Name = "dowellComboBox";
            this.dowellComboBox.Size = new System.Drawing.Size(60, 20);
            this.dowellComboBox.TabIndex = 6;
            this.dowellComboBox.SelectedIndexChanged += new System.EventHandler(this.dowellComboBox_SelectedIndexChanged);
            // 
            // ExtWallInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.specLabel);
            this.Controls.Add(this.specComboBox);
            this.Controls.Add(this.gradeLabel);
            this.Controls.Add(this.gradeComboBox);
            this.Controls.Add(this.dowellLabel);
            this.Controls.Add(this.dowellComboBox);
            this.Name = "ExtWallInfoPanel";
            this.Size = new System.Drawing.Size(260, 120);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
