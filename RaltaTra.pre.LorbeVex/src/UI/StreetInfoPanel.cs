using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 選択した通り芯の情報（通り名）
    /// </summary>
    public class StreetInfoPanel : DataInfoPanel
    {
        public StreetInfoPanel()
        {
            InitializeComponent();
        }

        public StreetData StreetData
        {
            set { SetData(new List<DocumentData> { value }); }
        }

        protected override void ShowValue(DocumentData data)
        {
            nameTextBox.Text = data.Name;
            nameTextBox.ReadOnly = data.ReadOnly;
        }

        private void nameTextBox_Validated(object sender, EventArgs e)
        {
            if (_dataList.Count == 0 || nameTextBox.Text == _dataList[0].Name) return;
            var name = nameTextBox.Text;
            ChangeData(data => data.Name = name);
        }

        private Label nameLabel;
        private TextBox nameTextBox;

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(3, 7);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "通り名";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(50, 3);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(100, 19);
            this.nameTextBox.TabIndex = 1;
            this.nameTextBox.Validated += new System.EventHandler(this.nameTextBox_Validated);
            // 
            // StreetInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Name = "StreetInfoPanel";
            this.Size = new System.Drawing.Size(260, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
