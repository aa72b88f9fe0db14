/*
 * A fixed text prompt telling the user to click the start and end of a partition.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 間仕切りの入力のヒント
    /// </summary>
    public class HintInternalWallPanel : UserControl
    {
        private Label label1;

        public HintInternalWallPanel()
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
            this.label1.Text = "間仕切りの始点と終点をクリックします。";
            // 
            // HintInternalWallPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "HintInternalWallPanel";
            this.Size = new System.Drawing.Size(260, 100);
            this.ResumeLayout(false);
        }
    }
}
