/*
 * A WinForms panel that prompts for brace input and collects two choices: a brace spec, picked in
 * a combo box filled from the static braceSpecs list, and a shape, picked with three radio
 * buttons. Other code reads Type, BraceSpec and BraceShape while the user clicks the start and end
 * points. The constructor fills the combo only once, so SetComboBox has to run again whenever
 * braceSpecs changes. Initialize clears both choices.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 筋かい入力のヒント。筋かいの仕様と形状を選ぶ
    /// </summary>
    public class HintBracePanel : UserControl
    {
        /// <summary>
        /// 選択できる筋かいの仕様
        /// </summary>
        public static List<BraceSpec> braceSpecs = new List<BraceSpec>();
        public static List<string> wallInfo = new List<string>();
        public static List<string> wallName = new List<string>();

        private Label label1;
        private WallSpecComboBox specComboBox;
        private RadioButton rightRadioButton;
        private RadioButton leftRadioButton;
        private RadioButton crossRadioButton;

        public HintBracePanel()
        {
            InitializeComponent();
            // Takes whatever braceSpecs holds at construction; an empty list leaves the combo
            // empty and BraceSpec null.
            SetComboBox();
        }

        public DocumentManager DocumentManager { get; set; }

        /// <summary>
        /// 選択中の筋かいの名称
        /// </summary>
        public string Type
        {
            get { return BraceSpec == null ? string.Empty : BraceSpec.Info; }
        }

        /// <summary>
        /// 選択中の筋かいの仕様 (未選択は null)
        /// </summary>
        public BraceSpec BraceSpec
        {
            // The cast holds because SetComboBox adds only BraceSpec items.
            get { return specComboBox.SelectedIndex < 0 ? null : (BraceSpec)specComboBox.SelectedItem; }
        }

        /// <summary>
        /// 選択中の筋かいの形状 (未選択は Null)
        /// </summary>
        public Brace.BraceShapes BraceShape
        {
            get
            {
                // The three buttons sit directly on the panel, so at most one is checked; Null
                // comes back when none is, as after Initialize.
                if (rightRadioButton.Checked) return Brace.BraceShapes.Right;
                if (leftRadioButton.Checked) return Brace.BraceShapes.Left;
                if (crossRadioButton.Checked) return Brace.BraceShapes.Cross;
                return Brace.BraceShapes.Null;
            }
        }

        /// <summary>
        /// 仕様リストをコンボボックスに設定する (同じ仕様があれば選択を保つ)
        /// </summary>
        public void SetComboBox()
        {
            // Read before Clear, because Clear drops the selection and BraceSpec would then be
            // null.
            var selected = BraceSpec;
            specComboBox.Items.Clear();
            foreach (var spec in braceSpecs)
            {
                specComboBox.Items.Add(spec);
                // Each match overwrites the index, so the last match wins: with items [A, B, A']
                // where A and A' both match, index 2 ends selected.
                if (selected != null && spec.Match(selected))
                {
                    specComboBox.SelectedIndex = specComboBox.Items.Count - 1;
                }
            }
        }

        public void Initialize()
        {
            // -1 makes BraceSpec null and Type an empty string.
            specComboBox.SelectedIndex = -1;
            rightRadioButton.Checked = false;
            leftRadioButton.Checked = false;
            crossRadioButton.Checked = false;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.specComboBox = new RaltaTra.pre.LorbeVex.UI.WallSpecComboBox();
            this.rightRadioButton = new System.Windows.Forms.RadioButton();
            this.leftRadioButton = new System.Windows.Forms.RadioButton();
            this.crossRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(254, 36);
            this.label1.TabIndex = 0;
            this.label1.Text = "筋かいの種類と形状を選択し、筋かいの始点と終点をクリックします。";
            // 
            // specComboBox
            // 
            this.specComboBox.Location = new System.Drawing.Point(6, 42);
            this.specComboBox.Name = "specComboBox";
            this.specComboBox.Size = new System.Drawing.Size(248, 20);
            this.specComboBox.TabIndex = 1;
            // 
            // rightRadioButton
            // 
            this.rightRadioButton.AutoSize = true;
            this.rightRadioButton.Location = new System.Drawing.Point(6, 70);
            this.rightRadioButton.Name = "rightRadioButton";
            this.rightRadioButton.Size = new System.Drawing.Size(71, 16);
            this.rightRadioButton.TabIndex = 2;
            this.rightRadioButton.Text = "右上がり";
            // 
            // leftRadioButton
            // 
            this.leftRadioButton.AutoSize = true;
            this.leftRadioButton.Location = new System.Drawing.Point(90, 70);
            this.leftRadioButton.Name = "leftRadioButton";
            this.leftRadioButton.Size = new System.Drawing.Size(71, 16);
            this.leftRadioButton.TabIndex = 3;
            this.leftRadioButton.Text = "左上がり";
            // 
            // crossRadioButton
            // 
            this.crossRadioButton.AutoSize = true;
            this.crossRadioButton.Location = new System.Drawing.Point(174, 70);
            this.crossRadioButton.Name = "crossRadioButton";
            this.crossRadioButton.Size = new System.Drawing.Size(83, 16);
            this.crossRadioButton.TabIndex = 4;
            this.crossRadioButton.Text = "たすき掛け";
            // 
            // HintBracePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.specComboBox);
            this.Controls.Add(this.rightRadioButton);
            this.Controls.Add(this.leftRadioButton);
            this.Controls.Add(this.crossRadioButton);
            this.Name = "HintBracePanel";
            this.Size = new System.Drawing.Size(260, 100);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
