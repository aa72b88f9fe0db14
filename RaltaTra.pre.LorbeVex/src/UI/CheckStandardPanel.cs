/*
 * Selects the required-strength method with two radio buttons. CheckMethod reads the buttons and
 * sets them, and CheckMethodChanged is raised only when the user changes the choice.
 */
using System;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 一般診断法の必要耐力の算定方法（簡易・詳細）を選ぶパネル
    /// </summary>
    public class CheckStandardPanel : UserControl
    {
        public event EventHandler CheckMethodChanged;

        private RadioButton simpleRadioButton;
        private RadioButton preciseRadioButton;
        /// <summary>
        /// True while the CheckMethod setter changes the buttons, so those changes raise no event.
        /// </summary>
        private bool _isSetting;

        public CheckStandardPanel()
        {
            InitializeComponent();
        }

        public DocumentManager.CheckQrMethods CheckMethod
        {
            get { return simpleRadioButton.Checked ? DocumentManager.CheckQrMethods.Simple : DocumentManager.CheckQrMethods.Precise; }
            set
            {
                _isSetting = true;
                simpleRadioButton.Checked = value == DocumentManager.CheckQrMethods.Simple;
                // Any value other than Simple, AI included, checks the precise button, so the
                // getter only ever returns Simple or Precise.
                preciseRadioButton.Checked = value != DocumentManager.CheckQrMethods.Simple;
                _isSetting = false;
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // One click raises CheckedChanged on both buttons. Testing Checked lets only the newly
            // selected button raise the event, so there is one event per change.
            if (!_isSetting && ((RadioButton)sender).Checked) CheckMethodChanged?.Invoke(this, e);
        }

        private void InitializeComponent()
        {
            this.simpleRadioButton = new System.Windows.Forms.RadioButton();
            this.preciseRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // simpleRadioButton
            // 
            this.simpleRadioButton.AutoSize = true;
            this.simpleRadioButton.Location = new System.Drawing.Point(6, 4);
            this.simpleRadioButton.Name = "simpleRadioButton";
            this.simpleRadioButton.Size = new System.Drawing.Size(71, 16);
            this.simpleRadioButton.TabIndex = 0;
            this.simpleRadioButton.Text = "簡易計算";
            this.simpleRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // preciseRadioButton
            // 
            this.preciseRadioButton.AutoSize = true;
            this.preciseRadioButton.Checked = true;
            this.preciseRadioButton.Location = new System.Drawing.Point(100, 4);
            this.preciseRadioButton.Name = "preciseRadioButton";
            this.preciseRadioButton.Size = new System.Drawing.Size(71, 16);
            this.preciseRadioButton.TabIndex = 1;
            this.preciseRadioButton.TabStop = true;
            this.preciseRadioButton.Text = "詳細計算";
            this.preciseRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // CheckStandardPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.simpleRadioButton);
            this.Controls.Add(this.preciseRadioButton);
            this.Name = "CheckStandardPanel";
            this.Size = new System.Drawing.Size(260, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
