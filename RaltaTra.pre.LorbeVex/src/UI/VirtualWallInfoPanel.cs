/*
 * Shows a virtual wall's number, its effective X and Y lengths rounded to whole millimetres, and
 * its standard wall strength to two decimals in one label that fills the control.
 */
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 選択した見なし壁の情報（番号・有効長さ・壁基準耐力）
    /// </summary>
    public class VirtualWallInfoPanel : UserControl
    {
        private Label infoLabel;

        public VirtualWallInfoPanel()
        {
            InitializeComponent();
        }

        public void SetData(VirtualWall wall)
        {
            var length = wall.EffectiveLength();
            // IsTarekabe is checked before IsSolidWall, so it wins when both are set; a wall with
            // neither flag is shown as 開口.
            infoLabel.Text = string.Format("見なし壁 No.{0}\r\n有効長さ X {1:0}mm  Y {2:0}mm\r\n壁基準耐力 {3:0.00}kN/m\r\n{4}",
                wall.Number, length.X, length.Y, wall.Fw_standard(),
                wall.IsTarekabe ? "垂れ壁・腰壁" : (wall.IsSolidWall ? "壁" : "開口"));
        }

        private void InitializeComponent()
        {
            this.infoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoLabel.Location = new System.Drawing.Point(0, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(260, 70);
            this.infoLabel.TabIndex = 0;
            // 
            // VirtualWallInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.infoLabel);
            this.Name = "VirtualWallInfoPanel";
            this.Size = new System.Drawing.Size(260, 70);
            this.ResumeLayout(false);
        }
    }
}
