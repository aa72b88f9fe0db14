using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// モデルデータを出力するときの視点の方向（度）を選ぶ
    /// </summary>
    public class POVSelectForm : Form
    {
        private Label angleLabel;
        private NumericUpDown angleNumericUpDown;
        private Button okButton;

        public POVSelectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 視点の方向（度）
        /// </summary>
        public int Angle
        {
            // The range is 0–359 with step 45, so the arrows give 0, 45, …, 315. Typed values may
            // fall between these steps.
            get { return (int)angleNumericUpDown.Value; }
        }

        private void InitializeComponent()
        {
            this.angleLabel = new System.Windows.Forms.Label();
            this.angleNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.angleNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // angleLabel
            // 
            this.angleLabel.AutoSize = true;
            this.angleLabel.Location = new System.Drawing.Point(12, 16);
            this.angleLabel.Name = "angleLabel";
            this.angleLabel.TabIndex = 0;
            this.angleLabel.Text = "視点の方向(度)";
            // 
            // angleNumericUpDown
            // 
            this.angleNumericUpDown.Increment = new decimal(new int[] { 45, 0, 0, 0 });
            this.angleNumericUpDown.Location = new System.Drawing.Point(110, 12);
            this.angleNumericUpDown.Maximum = new decimal(new int[] { 359, 0, 0, 0 });
            this.angleNumericUpDown.Name = "angleNumericUpDown";
            this.angleNumericUpDown.Size = new System.Drawing.Size(60, 19);
            this.angleNumericUpDown.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(95, 44);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // POVSelectForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(184, 79);
            this.Controls.Add(this.angleLabel);
            this.Controls.Add(this.angleNumericUpDown);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "POVSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "視点の選択";
            ((System.ComponentModel.ISupportInitialize)(this.angleNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
