/*
 * A window whose only control is a WebBrowser that fills the client area. Besides the constructor,
 * its public members are the icon setter and Navigate.
 */
using System;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// ヘルプのHTMLを表示する
    /// </summary>
    public class HTMLViewer : Form
    {
        private WebBrowser webBrowser1;

        public HTMLViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// フォームのアイコン
        /// </summary>
        public System.Drawing.Icon Set_FormIcon
        {
            set { this.Icon = value; }
        }

        /// <summary>
        /// 指定したページを表示する
        /// </summary>
        public void Navigate(string path)
        {
            // new Uri needs an absolute path or URL and throws UriFormatException on a relative
            // one.
            webBrowser1.Navigate(new Uri(path));
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(800, 600);
            this.webBrowser1.TabIndex = 0;
            // 
            // HTMLViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.webBrowser1);
            this.Name = "HTMLViewer";
            this.ResumeLayout(false);
        }
    }
}
