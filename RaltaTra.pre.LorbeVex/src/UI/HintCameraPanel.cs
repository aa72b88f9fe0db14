/*
 * A prompt to click the eye point and the target point, with a numeric box for the camera height
 * in mm, from 0 to 10000 and 1500 by default.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// カメラアングル入力のヒント。視点と注視点をクリックする
    /// </summary>
    public class HintCameraPanel : UserControl
    {
        private Label label1;
        private NumericUpDown heightNumericUpDown;

        public HintCameraPanel()
        {
            InitializeComponent();
        }

        /// <summary> カメラの高さ(mm) </summary>
        public float CameraHeight { get { return (float)heightNumericUpDown.Value; } }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.heightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "視点と注視点をクリックします。カメラの高さ(mm)";
            // 
            // heightNumericUpDown
            // 
            this.heightNumericUpDown.Location = new System.Drawing.Point(6, 30);
            this.heightNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.heightNumericUpDown.Name = "heightNumericUpDown";
            this.heightNumericUpDown.Size = new System.Drawing.Size(80, 19);
            this.heightNumericUpDown.TabIndex = 1;
            this.heightNumericUpDown.Value = new decimal(new int[] { 1500, 0, 0, 0 });
            // 
            // HintCameraPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.heightNumericUpDown);
            this.Name = "HintCameraPanel";
            this.Size = new System.Drawing.Size(260, 56);
            this.ResumeLayout(false);
        }
    }
}
