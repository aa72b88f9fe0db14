/*
 * A fixed text prompt telling the user to click a pillar position.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 柱の入力のヒント
    /// </summary>
    public class HintPillarPanel : UserControl
    {
        private Label label1;

        public HintPillarPanel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 100);
            this.label1.TabIndex = 0;
            this.label1.Text = "柱の位置をクリックします。";
            // 
            // HintPillarPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "HintPillarPanel";
            this.Size = new System.Drawing.Size(260, 100);
            this.ResumeLayout(false);
        }
    }
}
