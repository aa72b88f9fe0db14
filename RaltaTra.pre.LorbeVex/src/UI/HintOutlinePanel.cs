/*
 * A fixed text prompt for entering the building outline by clicking vertices in order.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 外周線の入力のヒント
    /// </summary>
    public class HintOutlinePanel : UserControl
    {
        private Label label1;

        public HintOutlinePanel()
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
            this.label1.Text = "建物の外周の頂点を順にクリックします。\r\n始点をクリックすると外周線が閉じます。\r\n外周線は各階に一つだけ入力できます。";
            // 
            // HintOutlinePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Name = "HintOutlinePanel";
            this.Size = new System.Drawing.Size(260, 100);
            this.ResumeLayout(false);
        }
    }
}
