/*
 * Shows the selected windows or doors and lets the user edit their type, hinge side, the facing
 * spec of the wall above or below the opening, and deterioration grade. ShowValue fills each combo
 * box from one Window, and each SelectedIndexChanged handler passes ChangeData a lambda that
 * writes the chosen value into a Window. Combo positions are cast straight to enum values, so item
 * order must match the enum ordinals.
 */
using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 選択した窓・ドアの情報（種類・開き勝手・垂れ壁/腰壁の面材・劣化度）
    /// </summary>
    public class WindowInfoPanel : DataInfoPanel
    {
        public WindowInfoPanel()
        {
            InitializeComponent();
            // This runs after InitializeComponent because wallComboBox must already exist.
            InitializeWallComboBox();
        }

        /// <summary>
        /// 開口部の壁に使う面材の仕様をコンボボックスに設定する (先頭は「なし」)
        /// </summary>
        public void InitializeWallComboBox()
        {
            // Clear and Add can change the selection and raise SelectedIndexChanged, so the flag
            // stays raised while the list is rebuilt and is lowered before SetValue runs.
            _isSetting = true;
            wallComboBox.Items.Clear();
            // Index 0 means no wall, so the spec at position i in wallSpecs sits at combo index
            // i+1; ShowValue and the change handler both rely on this offset.
            wallComboBox.Items.Add("なし");
            foreach (var spec in HintExternalWallPanel.wallSpecs)
            {
                wallComboBox.Items.Add(spec.Info);
            }
            _isSetting = false;
            SetValue();
        }

        protected override void ShowValue(DocumentData data)
        {
            var window = (Window)data;
            countLabel.Text = string.Format("{0}件選択 幅 {1:0}mm", _dataList.Count, window.Width);
            // An index of -1 leaves the box blank when the type is Null.
            typeComboBox.SelectedIndex = window.WindowType == WindowType.Null ? -1 : (int)window.WindowType;
            // The hinge side can be edited only for doors.
            hingeComboBox.Enabled = window.WindowType == WindowType.Door;
            hingeComboBox.SelectedIndex = window.DoorHingeSide == DoorHingeSides.Null ? -1 : (int)window.DoorHingeSide;
            var wall = window.HasWall() ? window.Walls[0] as ExternalWall : null;
            // With no wall or no spec the box shows なし. A spec matched at position 2 shows at
            // index 3; no match gives FindIndex -1, plus 1, which also shows なし.
            wallComboBox.SelectedIndex = wall == null || wall.Spec == null ? 0 : HintExternalWallPanel.wallSpecs.FindIndex(spec => spec.Match(wall.Spec)) + 1;
            SetGrade(gradeComboBox, window.DeteriorationGrade);
        }

        private void typeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection (-1) writes nothing.
            if (typeComboBox.SelectedIndex < 0) return;
            var type = (WindowType)typeComboBox.SelectedIndex;
            ChangeData(data => ((Window)data).WindowType = type);
        }

        private void hingeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (hingeComboBox.SelectedIndex < 0) return;
            var side = (DoorHingeSides)hingeComboBox.SelectedIndex;
            ChangeData(data => ((Window)data).DoorHingeSide = side);
        }

        private void wallComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (wallComboBox.SelectedIndex < 0) return;
            // This reverses the +1 offset used when the list was filled.
            var spec = wallComboBox.SelectedIndex == 0 ? null : HintExternalWallPanel.wallSpecs[wallComboBox.SelectedIndex - 1];
            ChangeData(data =>
            {
                var window = (Window)data;
                // Old walls are removed first, so picking なし leaves the window with none. Any
                // other choice adds one ExternalWall from the window's start point to its end
                // point.
                window.ClearWalls();
                if (spec != null)
                {
                    window.AddWall(new ExternalWall(window.StartPoint, window.EndPoint, spec.Info, spec));
                }
            });
        }

        private void gradeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Positions 0–2 become grades 1–3.
            int grade = gradeComboBox.SelectedIndex + 1;
            ChangeData(data => ((Window)data).DeteriorationGrade = grade);
        }

        private Label countLabel;
        private Label typeLabel;
        private ComboBox typeComboBox;
        private Label hingeLabel;
        private ComboBox hingeComboBox;
        private Label wallLabel;
        private ComboBox wallComboBox;
        private Label gradeLabel;
        private ComboBox gradeComboBox;

        private void InitializeComponent()
        {
            this.countLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.hingeLabel = new System.Windows.Forms.Label();
            this.hingeComboBox = new System.Windows.Forms.ComboBox();
            this.wallLabel = new System.Windows.Forms.Label();
            this.wallComboBox = new System.Windows.Forms.ComboBox();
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
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new System.Drawing.Point(3, 28);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.TabIndex = 1;
            this.typeLabel.Text = "種類";
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.Items.AddRange(new object[] { "腰窓", "掃き出し窓", "ドア", "全開口" });
            this.typeComboBox.Location = new System.Drawing.Point(70, 24);
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.Size = new System.Drawing.Size(120, 20);
            this.typeComboBox.TabIndex = 2;
            this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.typeComboBox_SelectedIndexChanged);
            // 
            // hingeLabel
            // 
            this.hingeLabel.AutoSize = true;
            this.hingeLabel.Location = new System.Drawing.Point(3, 54);
            this.hingeLabel.Name = "hingeLabel";
            this.hingeLabel.TabIndex = 3;
            this.hingeLabel.Text = "開き勝手";
            // 
            // hingeComboBox
            // 
            this.hingeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hingeComboBox.Items.AddRange(new object[] { "右", "左" });
            this.hingeComboBox.Location = new System.Drawing.Point(70, 50);
            this.hingeComboBox.Name = "hingeComboBox";
            this.hingeComboBox.Size = new System.Drawing.Size(60, 20);
            this.hingeComboBox.TabIndex = 4;
            this.hingeComboBox.SelectedIndexChanged += new System.EventHandler(this.hingeComboBox_SelectedIndexChanged);
            // 
            // wallLabel
            // 
            this.wallLabel.AutoSize = true;
            this.wallLabel.Location = new System.Drawing.Point(3, 80);
            this.wallLabel.Name = "wallLabel";
            this.wallLabel.TabIndex = 5;
            this.wallLabel.Text = "垂れ壁・腰壁";
            // 
            // wallComboBox
            // 
            this.wallComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wallComboBox.Location = new System.Drawing.Point(6, 96);
            this.wallComboBox.Name = "wallComboBox";
            this.wallComboBox.Size = new System.Drawing.Size(248, 20);
            this.wallComboBox.TabIndex = 6;
            this.wallComboBox.SelectedIndexChanged += new System.EventHandler(this.wallComboBox_SelectedIndexChanged);
            // 
            // gradeLabel
            // 
            this.gradeLabel.AutoSize = true;
            this.gradeLabel.Location = new System.Drawing.Point(3, 126);
            this.gradeLabel.Name = "gradeLabel";
            this.gradeLabel.TabIndex = 7;
            this.gradeLabel.Text = "劣化度";
            // 
            // gradeComboBox
            // 
            this.gradeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gradeComboBox.Items.AddRange(new object[] { "1", "2", "3" });
            this.gradeComboBox.Location = new System.Drawing.Point(70, 122);
            this.gradeComboBox.Name = "gradeComboBox";
            this.gradeComboBox.Size = new System.Drawing.Size(60, 20);
            this.gradeComboBox.TabIndex = 8;
            this.gradeComboBox.SelectedIndexChanged += new System.EventHandler(this.gradeComboBox_SelectedIndexChanged);
            // 
            // WindowInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.typeComboBox);
            this.Controls.Add(this.hingeLabel);
            this.Controls.Add(this.hingeComboBox);
            this.Controls.Add(this.wallLabel);
            this.Controls.Add(this.wallComboBox);
            this.Controls.Add(this.gradeLabel);
            this.Controls.Add(this.gradeComboBox);
            this.Name = "WindowInfoPanel";
            this.Size = new System.Drawing.Size(260, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
