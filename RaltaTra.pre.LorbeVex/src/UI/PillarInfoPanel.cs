using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 選択した柱の情報（柱頭・柱脚の接合部、劣化度、N値）
    /// </summary>
    public class PillarInfoPanel : DataInfoPanel
    {
        public PillarInfoPanel()
        {
            InitializeComponent();
            // The combo indices follow PreDefinedList order. ShowValue and the handlers use this
            // to map an index to a joint and back.
            foreach (var joint in PillarJoint.PreDefinedList)
            {
                topJointComboBox.Items.Add(joint.DisplayName());
                bottomJointComboBox.Items.Add(joint.DisplayName());
            }
        }

        protected override void ShowValue(DocumentData data)
        {
            var pillar = (Pillar)data;
            countLabel.Text = string.Format("{0}件選択 N値 {1:0.00}", _dataList.Count, pillar.NValue);
            // A joint not in the list gives IndexOf -1, which clears the selection. The handler
            // then returns early.
            topJointComboBox.SelectedIndex = PillarJoint.PreDefinedList.IndexOf(pillar.TopJoint);
            bottomJointComboBox.SelectedIndex = PillarJoint.PreDefinedList.IndexOf(pillar.BottomJoint);
            SetGrade(gradeComboBox, pillar.DeteriorationGrade);
        }

        private void topJointComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (topJointComboBox.SelectedIndex < 0) return;
            var joint = PillarJoint.PreDefinedList[topJointComboBox.SelectedIndex];
            ChangeData(data => ((Pillar)data).TopJoint = joint);
        }

        private void bottomJointComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bottomJointComboBox.SelectedIndex < 0) return;
            var joint = PillarJoint.PreDefinedList[bottomJointComboBox.SelectedIndex];
            ChangeData(data => ((Pillar)data).BottomJoint = joint);
        }

        private void gradeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Grades are 1-based: index 0 gives grade 1 and index 2 gives grade 3. With no
            // selection the index is -1 and grade becomes 0.
            int grade = gradeComboBox.SelectedIndex + 1;
            ChangeData(data => ((Pillar)data).DeteriorationGrade = grade);
        }

        private Label countLabel;
        private Label topJointLabel;
        private ComboBox topJointComboBox;
        private Label bottomJointLabel;
        private ComboBox bottomJointComboBox;
        private Label gradeLabel;
        private ComboBox gradeComboBox;

        private void InitializeComponent()
        {
            this.countLabel = new System.Windows.Forms.Label();
            this.topJointLabel = new System.Windows.Forms.Label();
            this.topJointComboBox = new System.Windows.Forms.ComboBox();
            this.bottomJointLabel = new System.Windows.Forms.Label();
            this.bottomJointComboBox = new System.Windows.Forms.ComboBox();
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
            // topJointLabel
            // 
            this.topJointLabel.AutoSize = true;
            this.topJointLabel.Location = new System.Drawing.Point(3, 28);
            this.topJointLabel.Name = "topJointLabel";
            this.topJointLabel.TabIndex = 1;
            this.topJointLabel.Text = "柱頭";
            // 
            // topJointComboBox
            // 
            this.topJointComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.topJointComboBox.Location = new System.Drawing.Point(50, 24);
            this.topJointComboBox.Name = "topJointComboBox";
            this.topJointComboBox.Size = new System.Drawing.Size(204, 20);
            this.topJointComboBox.TabIndex = 2;
            this.topJointComboBox.SelectedIndexChanged += new System.EventHandler(this.topJointComboBox_SelectedIndexChanged);
            // 
            // bottomJointLabel
            // 
            this.bottomJointLabel.AutoSize = true;
            this.bottomJointLabel.Location = new System.Drawing.Point(3, 54);
            this.bottomJointLabel.Name = "bottomJointLabel";
            this.bottomJointLabel.TabIndex = 3;
            this.bottomJointLabel.Text = "柱脚";
            // 
            // bottomJointComboBox
            // 
            this.bottomJointComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bottomJointComboBox.Location = new System.Drawing.Point(50, 50);
            this.bottomJointComboBox.Name = "bottomJointComboBox";
            this.bottomJointComboBox.Size = new System.Drawing.Size(204, 20);
            this.bottomJointComboBox.TabIndex = 4;
            this.bottomJointComboBox.SelectedIndexChanged += new System.EventHandler(this.bottomJointComboBox_SelectedIndexChanged);
            // 
            // gradeLabel
            // 
            this.gradeLabel.AutoSize = true;
            this.gradeLabel.Location = new System.Drawing.Point(3, 80);
            this.gradeLabel.Name = "gradeLabel";
            this.gradeLabel.TabIndex = 5;
            this.gradeLabel.Text = "劣化度";
            // 
            // gradeComboBox
            // 
            this.gradeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gradeComboBox.Items.AddRange(new object[] { "1", "2", "3" });
            this.gradeComboBox.Location = new System.Drawing.Point(50, 76);
            this.gradeComboBox.Name = "gradeComboBox";
            this.gradeComboBox.Size = new System.Drawing.Size(60, 20);
            this.gradeComboBox.TabIndex = 6;
            this.gradeComboBox.SelectedIndexChanged += new System.EventHandler(this.gradeComboBox_SelectedIndexChanged);
            // 
            // PillarInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.topJointLabel);
            this.Controls.Add(this.topJointComboBox);
            this.Controls.Add(this.bottomJointLabel);
            this.Controls.Add(this.bottomJointComboBox);
            this.Controls.Add(this.gradeLabel);
            this.Controls.Add(this.gradeComboBox);
            this.Name = "PillarInfoPanel";
            this.Size = new System.Drawing.Size(260, 104);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
