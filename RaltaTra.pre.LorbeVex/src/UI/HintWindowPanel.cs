/*
 * A prompt where the user picks a window or door type and, for doors, a hinge side. The hinge
 * buttons sit in their own group box, so they are exclusive among themselves and apart from the
 * four type buttons. The group is enabled only while the door type is checked.
 */
using System;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 窓・ドア入力のヒント。種類とドアの開き勝手を選ぶ
    /// </summary>
    public class HintWindowPanel : UserControl
    {
        private Label label1;
        private RadioButton koshiMadoRadioButton;
        private RadioButton hakidashiMadoRadioButton;
        private RadioButton doorRadioButton;
        private RadioButton fullRadioButton;
        private GroupBox hingeGroupBox;
        private RadioButton rightRadioButton;
        private RadioButton leftRadioButton;

        public HintWindowPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 選択中の窓の種類 (未選択は Null)
        /// </summary>
        public WindowType WindowType
        {
            get
            {
                if (koshiMadoRadioButton.Checked) return WindowType.KoshiMado;
                if (hakidashiMadoRadioButton.Checked) return WindowType.HakidashiMado;
                if (doorRadioButton.Checked) return WindowType.Door;
                if (fullRadioButton.Checked) return WindowType.Full;
                // Null comes back when no type is checked, as after Initialize.
                return WindowType.Null;
            }
        }

        /// <summary>
        /// 選択中のドアの開き勝手 (未選択は Null)
        /// </summary>
        public DoorHingeSides DoorHingeSide
        {
            get
            {
                if (rightRadioButton.Checked) return DoorHingeSides.Right;
                if (leftRadioButton.Checked) return DoorHingeSides.Left;
                // Reads the hinge buttons whatever WindowType is; disabling the group does not
                // uncheck them, so a side chosen under Door stays after switching type.
                return DoorHingeSides.Null;
            }
        }

        /// <summary>
        /// Unchecking the door button fires its handler, which disables the hinge group again.
        /// </summary>
        public void Initialize()
        {
            koshiMadoRadioButton.Checked = false;
            hakidashiMadoRadioButton.Checked = false;
            doorRadioButton.Checked = false;
            fullRadioButton.Checked = false;
            rightRadioButton.Checked = false;
            leftRadioButton.Checked = false;
        }

        private void doorRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both check and uncheck, keeping the group's Enabled equal to the door
            // button's state.
            hingeGroupBox.Enabled = doorRadioButton.Checked;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.koshiMadoRadioButton = new System.Windows.Forms.RadioButton();
            this.hakidashiMadoRadioButton = new System.Windows.Forms.RadioButton();
            this.doorRadioButton = new System.Windows.Forms.RadioButton();
            this.fullRadioButton = new System.Windows.Forms.RadioButton();
            this.hingeGroupBox = new System.Windows.Forms.GroupBox();
            this.rightRadioButton = new System.Windows.Forms.RadioButton();
            this.leftRadioButton = new System.Windows.Forms.RadioButton();
            this.hingeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "種類を選択し、窓・ドアの始点と終点をクリックします。";
            // 
            // koshiMadoRadioButton
            // 
            this.koshiMadoRadioButton.AutoSize = true;
            this.koshiMadoRadioButton.Location = new System.Drawing.Point(6, 36);
            this.koshiMadoRadioButton.Name = "koshiMadoRadioButton";
            this.koshiMadoRadioButton.TabIndex = 1;
            this.koshiMadoRadioButton.Text = "腰窓";
            // 
            // hakidashiMadoRadioButton
            // 
            this.hakidashiMadoRadioButton.AutoSize = true;
            this.hakidashiMadoRadioButton.Location = new System.Drawing.Point(6, 58);
            this.hakidashiMadoRadioButton.Name = "hakidashiMadoRadioButton";
            this.hakidashiMadoRadioButton.TabIndex = 2;
            this.hakidashiMadoRadioButton.Text = "掃き出し窓";
            // 
            // doorRadioButton
            // 
            this.doorRadioButton.AutoSize = true;
            this.doorRadioButton.Location = new System.Drawing.Point(6, 80);
            this.doorRadioButton.Name = "doorRadioButton";
            this.doorRadioButton.TabIndex = 3;
            this.doorRadioButton.Text = "ドア";
            this.doorRadioButton.CheckedChanged += new System.EventHandler(this.doorRadioButton_CheckedChanged);
            // 
            // fullRadioButton
            // 
            this.fullRadioButton.AutoSize = true;
            this.fullRadioButton.Location = new System.Drawing.Point(6, 102);
            this.fullRadioButton.Name = "fullRadioButton";
            this.fullRadioButton.TabIndex = 4;
            this.fullRadioButton.Text = "全開口";
            // 
            // hingeGroupBox
            // 
            this.hingeGroupBox.Controls.Add(this.rightRadioButton);
            this.hingeGroupBox.Controls.Add(this.leftRadioButton);
            this.hingeGroupBox.Enabled = false;
            this.hingeGroupBox.Location = new System.Drawing.Point(6, 126);
            this.hingeGroupBox.Name = "hingeGroupBox";
            this.hingeGroupBox.Size = new System.Drawing.Size(180, 44);
            this.hingeGroupBox.TabIndex = 5;
            this.hingeGroupBox.TabStop = false;
            this.hingeGroupBox.Text = "ドアの開き勝手";
            // 
            // rightRadioButton
            // 
            this.rightRadioButton.AutoSize = true;
            this.rightRadioButton.Location = new System.Drawing.Point(8, 18);
            this.rightRadioButton.Name = "rightRadioButton";
            this.rightRadioButton.Size = new System.Drawing.Size(35, 16);
            this.rightRadioButton.TabIndex = 0;
            this.rightRadioButton.Text = "右";
            // 
            // leftRadioButton
            // 
            this.leftRadioButton.AutoSize = true;
            this.leftRadioButton.Location = new System.Drawing.Point(80, 18);
            this.leftRadioButton.Name = "leftRadioButton";
            this.leftRadioButton.Size = new System.Drawing.Size(35, 16);
            this.leftRadioButton.TabIndex = 1;
            this.leftRadioButton.Text = "左";
            // 
            // HintWindowPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.koshiMadoRadioButton);
            this.Controls.Add(this.hakidashiMadoRadioButton);
            this.Controls.Add(this.doorRadioButton);
            this.Controls.Add(this.fullRadioButton);
            this.Controls.Add(this.hingeGroupBox);
            this.Name = "HintWindowPanel";
            this.Size = new System.Drawing.Size(260, 180);
            this.hingeGroupBox.ResumeLayout(false);
            this.hingeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
