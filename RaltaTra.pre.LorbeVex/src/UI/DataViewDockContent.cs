/*
 * Hosts its own nested DockPanel. The constructor builds the panel, gives it a plain theme and
 * calls ShowDockContent. That call creates a CheckForm docked at the bottom and a DataTreeView
 * filling the document area, and both are exposed through read-only properties. Neither inner
 * window nor this content has a close button.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// データリストと診断結果を表示するコンテンツ
    /// </summary>
    public class DataViewDockContent : DockContent
    {
        private DataTreeView _dataTreeView;
        private CheckForm _checkForm;
        private DockPanel dockPanel1;

        public DataViewDockContent()
        {
            InitializeComponent();
            this.dockPanel1.Theme = new Stubs.PlainDockTheme(this.dockPanel1);
            // Mono ignores the auto-hide strip's Region: behind the docked windows it hides none of them.
            foreach (Control c in this.dockPanel1.Controls) if (c is AutoHideStripBase) c.SendToBack();
            // Each call to ShowDockContent makes new instances and replaces the references; the
            // constructor calls it once.
            ShowDockContent();
        }

        /// <summary> ドッキング表示用のコンテンツを作成 </summary>
        public void ShowDockContent()
        {
            _checkForm = new CheckForm();
            _checkForm.DockAreas = DockAreas.DockBottom;
            _checkForm.Show(dockPanel1, DockState.DockBottom);
            _dataTreeView = new DataTreeView();
            _dataTreeView.DockAreas = DockAreas.Document;
            _dataTreeView.CloseButtonVisible = false;
            _dataTreeView.Show(dockPanel1, DockState.Document);
            CloseButtonVisible = false;
        }

        public DataTreeView DataTreeView
        {
            get { return _dataTreeView; }
        }

        public CheckForm CheckForm
        {
            get { return _checkForm; }
        }

        private void InitializeComponent()
        {
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.SuspendLayout();
            // 
            // dockPanel1
            // 
            this.dockPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel1.DockBottomPortion = 0.4D;
            this.dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel1.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(300, 600);
            this.dockPanel1.TabIndex = 0;
            // 
            // DataViewDockContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 600);
            this.Controls.Add(this.dockPanel1);
            this.Name = "DataViewDockContent";
            this.Text = "データ";
            this.ResumeLayout(false);
        }
    }
}
