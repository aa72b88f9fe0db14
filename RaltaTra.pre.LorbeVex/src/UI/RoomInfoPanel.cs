using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 選択した用途（部屋）の情報（用途・室名）
    /// </summary>
    public class RoomInfoPanel : DataInfoPanel
    {
        public RoomInfoPanel()
        {
            InitializeComponent();
            for (int i = 0; i < (int)RoomType.Null; i++)
            {
                typeComboBox.Items.Add(Room.RoomTypeString((RoomType)i));
            }
        }

        protected override void ShowValue(DocumentData data)
        {
            var room = (Room)data;
            countLabel.Text = string.Format("{0}件選択", _dataList.Count);
            typeComboBox.SelectedIndex = room.Type == RoomType.Null ? -1 : (int)room.Type;
            nameTextBox.Text = room.RoomName;
        }

        private void typeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (typeComboBox.SelectedIndex < 0) return;
            var type = (RoomType)typeComboBox.SelectedIndex;
            ChangeData(data => ((Room)data).Type = type);
        }

        private void nameTextBox_Validated(object sender, EventArgs e)
        {
            if (_dataList.Count == 0 || nameTextBox.Text == ((Room)_dataList[0]).RoomName) return;
            var name = nameTextBox.Text;
            ChangeData(data => ((Room)data).RoomName = name);
        }

        private Label countLabel;
        private Label typeLabel;
        private ComboBox typeComboBox;
        private Label nameLabel;
        private TextBox nameTextBox;

        private void InitializeComponent()
        {
            this.countLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // countLabel
            // 
            this.countLabel.AutoSize = true;
            this.countLabel.Location = new System.Drawing.Point(3, 3);
            this.countLabel.Name = "countLabel";
            this.countLabel.TabIndex = 0;
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new System.Drawing.Point(3, 28);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.TabIndex = 1;
            this.typeLabel.Text = "用途";
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.Location = new System.Drawing.Point(50, 24);
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.Size = new System.Drawing.Size(150, 20);
            this.typeComboBox.TabIndex = 2;
            this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.typeComboBox_SelectedIndexChanged);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(3, 54);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.TabIndex = 3;
            this.nameLabel.Text = "室名";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(50, 50);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(150, 19);
            this.nameTextBox.TabIndex = 4;
            this.nameTextBox.Validated += new System.EventHandler(this.nameTextBox_Validated);
            // 
            // RoomInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.typeComboBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Name = "RoomInfoPanel";
            this.Size = new System.Drawing.Size(260, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
