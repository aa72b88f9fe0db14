/*
 * A prompt for room input where the user picks a use from a list box and an input method,
 * rectangle or polygon. The chosen method is pushed into the RoomTool given through the setter,
 * and other code reads RoomType.
 */
using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using Cad;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 用途（部屋）入力のヒント。用途と入力方法（矩形・多角形）を選ぶ
    /// </summary>
    public class HintRoomPanel : UserControl
    {
        private Label label1;
        private ListBox roomTypeListBox;
        private RadioButton rectRadioButton;
        private RadioButton pointRadioButton;
        private RoomTool _roomTool;

        public HintRoomPanel()
        {
            InitializeComponent();
            // Items are added in enum order from 0 up to Null, so a list index equals its RoomType
            // value; the getter depends on this when it casts the index back.
            for (int i = 0; i < (int)RoomType.Null; i++)
            {
                roomTypeListBox.Items.Add(Room.RoomTypeString((RoomType)i));
            }
        }

        /// <summary>
        /// 選択中の用途 (未選択は Null)
        /// </summary>
        public RoomType RoomType
        {
            get { return roomTypeListBox.SelectedIndex < 0 ? RoomType.Null : (RoomType)roomTypeListBox.SelectedIndex; }
        }

        /// <summary>
        /// 入力方法を切り替える部屋ツール
        /// </summary>
        public RoomTool RoomTool
        {
            set
            {
                _roomTool = value;
                // Applies the current radio choice at once, so a tool set later still gets the
                // right mode.
                SetInputMode();
            }
        }

        public void Initialize()
        {
            roomTypeListBox.ClearSelected();
            // Checking the rect button fires CheckedChanged when the state changes, which pushes
            // Rect into the tool.
            rectRadioButton.Checked = true;
        }

        private void SetInputMode()
        {
            // Without a tool, mode changes only live in the buttons until RoomTool is set.
            if (_roomTool != null)
            {
                _roomTool.InputMode = rectRadioButton.Checked ? PolygonGlyphTool.InputModes.Rect : PolygonGlyphTool.InputModes.Point;
            }
        }

        /// <summary>
        /// Only the rect button is wired, but checking the polygon button unchecks it, so this one
        /// handler covers both.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            SetInputMode();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.roomTypeListBox = new System.Windows.Forms.ListBox();
            this.rectRadioButton = new System.Windows.Forms.RadioButton();
            this.pointRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 36);
            this.label1.TabIndex = 0;
            this.label1.Text = "用途・室名を選択し、部屋の対角の2点（多角形は頂点を順に）クリックします。";
            // 
            // rectRadioButton
            // 
            this.rectRadioButton.AutoSize = true;
            this.rectRadioButton.Checked = true;
            this.rectRadioButton.Location = new System.Drawing.Point(6, 42);
            this.rectRadioButton.Name = "rectRadioButton";
            this.rectRadioButton.Size = new System.Drawing.Size(47, 16);
            this.rectRadioButton.TabIndex = 1;
            this.rectRadioButton.TabStop = true;
            this.rectRadioButton.Text = "矩形";
            this.rectRadioButton.UseVisualStyleBackColor = true;
            this.rectRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // pointRadioButton
            // 
            this.pointRadioButton.AutoSize = true;
            this.pointRadioButton.Location = new System.Drawing.Point(80, 42);
            this.pointRadioButton.Name = "pointRadioButton";
            this.pointRadioButton.Size = new System.Drawing.Size(59, 16);
            this.pointRadioButton.TabIndex = 2;
            this.pointRadioButton.Text = "多角形";
            this.pointRadioButton.UseVisualStyleBackColor = true;
            // 
            // roomTypeListBox
            // 
            this.roomTypeListBox.FormattingEnabled = true;
            this.roomTypeListBox.ItemHeight = 12;
            this.roomTypeListBox.Location = new System.Drawing.Point(6, 64);
            this.roomTypeListBox.Name = "roomTypeListBox";
            this.roomTypeListBox.Size = new System.Drawing.Size(180, 292);
            this.roomTypeListBox.TabIndex = 3;
            // 
            // HintRoomPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rectRadioButton);
            this.Controls.Add(this.pointRadioButton);
            this.Controls.Add(this.roomTypeListBox);
            this.Name = "HintRoomPanel";
            this.Size = new System.Drawing.Size(260, 360);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
