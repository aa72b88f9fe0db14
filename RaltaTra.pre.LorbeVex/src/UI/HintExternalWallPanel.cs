/*
 * A panel that prompts for board (面材) input and lets the user pick a board spec from a combo box
 * filled from the static wallSpecs list. Other code reads BoardSpec or its Info through Type. The
 * constructor fills the combo once, so SetComboBox must run again after wallSpecs changes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 面材入力のヒント。面材の仕様を選ぶ
    /// </summary>
    public class HintExternalWallPanel : UserControl
    {
        /// <summary>
        /// 選択できる面材の仕様
        /// </summary>
        public static List<BoardSpec> wallSpecs = new List<BoardSpec>();
        public static List<string> wallInfo = new List<string>();
        public static List<string> wallName = new List<string>();

        private Label label1;
        private WallSpecComboBox specComboBox;

        public HintExternalWallPanel()
        {
            InitializeComponent();
            // An empty wallSpecs at this point leaves the combo empty until SetComboBox is called
            // again.
            SetComboBox();
        }

        /// <summary>
        /// 選択中の面材の名称
        /// </summary>
        public string Type
        {
            get { return BoardSpec == null ? string.Empty : BoardSpec.Info; }
        }

        /// <summary>
        /// 選択中の面材の仕様 (未選択は null)
        /// </summary>
        public BoardSpec BoardSpec
        {
            // The cast is valid because only BoardSpec items are ever added.
            get { return specComboBox.SelectedIndex < 0 ? null : (BoardSpec)specComboBox.SelectedItem; }
        }

        /// <summary>
        /// 仕様リストをコンボボックスに設定する (同じ仕様があれば選択を保つ)
        /// </summary>
        public void SetComboBox()
        {
            // Captured before Clear, since clearing removes the selection and BoardSpec would
            // return null.
            var selected = BoardSpec;
            specComboBox.Items.Clear();
            foreach (var spec in wallSpecs)
            {
                specComboBox.Items.Add(spec);
                // When several specs match, the last one stays selected; with no match the combo
                // ends unselected.
                if (selected != null && spec.Match(selected))
                {
                    specComboBox.SelectedIndex = specComboBox.Items.Count - 1;
                }
            }
        }

        public void Initialize()
        {
            // Leaves BoardSpec null and Type empty.
            specComboBox.SelectedIndex = -1;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.specComboBox = new RaltaTra.pre.LorbeVex.UI.WallSpecComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 36);
            this.label1.TabIndex = 0;
            this.label1.Text = "面材の種類を選択し、面材の始点と終点をクリックします。";
            // 
            // specComboBox
            // 
            this.specComboBox.Location = new System.Drawing.Point(6, 42);
            this.specComboBox.Name = "specComboBox";
            this.specComboBox.Size = new System.Drawing.Size(248, 20);
            this.specComboBox.TabIndex = 1;
            // 
            // HintExternalWallPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.specComboBox);
            this.Name = "HintExternalWallPanel";
            this.Size = new System.Drawing.Size(260, 70);
            this.ResumeLayout(false);
        }
    }
}
