/*
 * A prompt for furniture input with four numeric boxes, each 0 to 10000, read back as floats for
 * widths, height (mm) and weight (kg). Height is declared with new, so it hides Control.Height
 * only when accessed through a HintFurniturePanel reference.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 家具入力のヒント。家具の寸法・重量を入力する
    /// </summary>
    public class HintFurniturePanel : UserControl
    {
        private Label label1;
        private NumericUpDown widthXNumericUpDown;
        private NumericUpDown widthYNumericUpDown;
        private NumericUpDown heightNumericUpDown;
        private NumericUpDown weightNumericUpDown;

        public HintFurniturePanel()
        {
            InitializeComponent();
        }

        /// <summary> X方向の幅(mm) </summary>
        public float WidthX { get { return (float)widthXNumericUpDown.Value; } }
        /// <summary> Y方向の幅(mm) </summary>
        public float WidthY { get { return (float)widthYNumericUpDown.Value; } }
        /// <summary> 家具の高さ(mm) </summary>
        public new float Height { get { return (float)heightNumericUpDown.Value; } }
        /// <summary> 家具の重量(kg) </summary>
        public float Weight { get { return (float)weightNumericUpDown.Value; } }

        /// <summary>
        /// Starting values are 900 by 450 by 1800 mm and 50 kg.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.widthXNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.widthYNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.heightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.weightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "幅X・幅Y・高さ(mm)、重量(kg)";
            // 
            // widthXNumericUpDown
            // 
            this.widthXNumericUpDown.Location = new System.Drawing.Point(6, 30);
            this.widthXNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.widthXNumericUpDown.Name = "widthXNumericUpDown";
            this.widthXNumericUpDown.Size = new System.Drawing.Size(60, 19);
            this.widthXNumericUpDown.TabIndex = 1;
            this.widthXNumericUpDown.Value = new decimal(new int[] { 900, 0, 0, 0 });
            // 
            // widthYNumericUpDown
            // 
            this.widthYNumericUpDown.Location = new System.Drawing.Point(70, 30);
            this.widthYNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.widthYNumericUpDown.Name = "widthYNumericUpDown";
            this.widthYNumericUpDown.Size = new System.Drawing.Size(60, 19);
            this.widthYNumericUpDown.TabIndex = 2;
            this.widthYNumericUpDown.Value = new decimal(new int[] { 450, 0, 0, 0 });
            // 
            // heightNumericUpDown
            // 
            this.heightNumericUpDown.Location = new System.Drawing.Point(134, 30);
            this.heightNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.heightNumericUpDown.Name = "heightNumericUpDown";
            this.heightNumericUpDown.Size = new System.Drawing.Size(60, 19);
            this.heightNumericUpDown.TabIndex = 3;
            this.heightNumericUpDown.Value = new decimal(new int[] { 1800, 0, 0, 0 });
            // 
            // weightNumericUpDown
            // 
            this.weightNumericUpDown.Location = new System.Drawing.Point(198, 30);
            this.weightNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.weightNumericUpDown.Name = "weightNumericUpDown";
            this.weightNumericUpDown.Size = new System.Drawing.Size(56, 19);
            this.weightNumericUpDown.TabIndex = 4;
            this.weightNumericUpDown.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // HintFurniturePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.widthXNumericUpDown);
            this.Controls.Add(this.widthYNumericUpDown);
            this.Controls.Add(this.heightNumericUpDown);
            this.Controls.Add(this.weightNumericUpDown);
            this.Name = "HintFurniturePanel";
            this.Size = new System.Drawing.Size(260, 56);
            this.ResumeLayout(false);
        }
    }
}
