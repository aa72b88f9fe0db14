using System;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// モジュールの設定。キャンセルしたときは元の値を返す
    /// </summary>
    public class SetModuleForm : Form
    {
        private Label valueLabel;
        private NumericUpDown valueNumericUpDown;
        private Button okButton;
        private Button cancelButton;
        private int _initialValue;

        public SetModuleForm(int value)
        {
            InitializeComponent();
            _initialValue = value;
            valueNumericUpDown.Value = Math.Max(valueNumericUpDown.Minimum, Math.Min(valueNumericUpDown.Maximum, value));
        }

        /// <summary>
        /// フォームのアイコン
        /// </summary>
        public System.Drawing.Icon Set_FormIcon
        {
            set { this.Icon = value; }
        }

        /// <summary>
        /// 設定されたモジュール
        /// </summary>
        public int Value
        {
            get { return DialogResult == DialogResult.OK ? (int)valueNumericUpDown.Value : _initialValue; }
        }

        private void InitializeComponent()
        {
            this.valueLabel = new System.Windows.Forms.Label();
            this.valueNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.valueNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new System.Drawing.Point(12, 16);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.TabIndex = 0;
            this.valueLabel.Text = "モジュール(mm)";
            // 
            // valueNumericUpDown
            // 
            this.valueNumericUpDown.Location = new System.Drawing.Point(130, 12);
            this.valueNumericUpDown.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.valueNumericUpDown.Minimum = new decimal(new int[] { 300, 0, 0, 0 });
            this.valueNumericUpDown.Name = "valueNumericUpDown";
            this.valueNumericUpDown.Size = new System.Drawing.Size(80, 19);
            this.valueNumericUpDown.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(54, 44);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(135, 44);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "キャンセル";
            // 
            // SetModuleForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(224, 79);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.valueNumericUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetModuleForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "モジュールの設定";
            ((System.ComponentModel.ISupportInitialize)(this.valueNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
