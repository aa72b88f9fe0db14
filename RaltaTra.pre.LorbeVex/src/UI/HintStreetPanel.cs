/*
 * A prompt where the user picks the direction of a grid line; other code reads SlopeType, and
 * AllowDiagonalStreet can turn off the diagonal choice.
 */
using System.Windows.Forms;
using Cad;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 通り芯入力のヒント。通りの向きを選ぶ
    /// </summary>
    public class HintStreetPanel : UserControl
    {
        private Label label1;
        private RadioButton horizontalRadioButton;
        private RadioButton verticalRadioButton;
        private RadioButton diagonalRadioButton;

        public HintStreetPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 選択中の通りの向き
        /// </summary>
        public SlopeTypes SlopeType
        {
            get
            {
                if (verticalRadioButton.Checked) return SlopeTypes.Vertical;
                if (diagonalRadioButton.Checked) return SlopeTypes.Diagonal;
                // Horizontal is also returned when nothing is checked.
                return SlopeTypes.Horizontal;
            }
        }

        /// <summary>
        /// 斜めの通りを許可するか
        /// </summary>
        public bool AllowDiagonalStreet
        {
            set
            {
                diagonalRadioButton.Enabled = value;
                // Without this switch, SlopeType would keep returning Diagonal through a disabled
                // button.
                if (!value && diagonalRadioButton.Checked)
                {
                    horizontalRadioButton.Checked = true;
                }
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.horizontalRadioButton = new System.Windows.Forms.RadioButton();
            this.verticalRadioButton = new System.Windows.Forms.RadioButton();
            this.diagonalRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 48);
            this.label1.TabIndex = 0;
            this.label1.Text = "通りの向きを選択します。横・縦の通りは通る位置を1回、斜めの通りは2点をクリックします。";
            // 
            // horizontalRadioButton
            // 
            this.horizontalRadioButton.AutoSize = true;
            this.horizontalRadioButton.Checked = true;
            this.horizontalRadioButton.Location = new System.Drawing.Point(6, 54);
            this.horizontalRadioButton.Name = "horizontalRadioButton";
            this.horizontalRadioButton.Size = new System.Drawing.Size(35, 16);
            this.horizontalRadioButton.TabIndex = 1;
            this.horizontalRadioButton.TabStop = true;
            this.horizontalRadioButton.Text = "横";
            // 
            // verticalRadioButton
            // 
            this.verticalRadioButton.AutoSize = true;
            this.verticalRadioButton.Location = new System.Drawing.Point(70, 54);
            this.verticalRadioButton.Name = "verticalRadioButton";
            this.verticalRadioButton.Size = new System.Drawing.Size(35, 16);
            this.verticalRadioButton.TabIndex = 2;
            this.verticalRadioButton.Text = "縦";
            // 
            // diagonalRadioButton
            // 
            this.diagonalRadioButton.AutoSize = true;
            this.diagonalRadioButton.Location = new System.Drawing.Point(134, 54);
            this.diagonalRadioButton.Name = "diagonalRadioButton";
            this.diagonalRadioButton.Size = new System.Drawing.Size(47, 16);
            this.diagonalRadioButton.TabIndex = 3;
            this.diagonalRadioButton.Text = "斜め";
            // 
            // HintStreetPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.horizontalRadioButton);
            this.Controls.Add(this.verticalRadioButton);
            this.Controls.Add(this.diagonalRadioButton);
            this.Name = "HintStreetPanel";
            this.Size = new System.Drawing.Size(260, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
