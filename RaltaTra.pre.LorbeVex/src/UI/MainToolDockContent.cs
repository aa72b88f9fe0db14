using static RaltaTra.pre.LorbeVex.Data.DocumentData;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaTra.pre.LorbeVex.UI {
	public class MainToolDockContent : DockContent {
		/// <summary> ツール設定ドック </summary>
		ToolOptionDockContent _toolOption;
		/// <summary> 入力ツールドック </summary>
		InputToolDockContent _inputTool;

		/// <summary> 必須： Component デザイナのサポートに必要です。 </summary>
		private System.ComponentModel.IContainer components = null;
		private DockPanel dockPanel1;

		/// <summary>
		/// The constructor builds both child contents, so the properties, SetMode and
		/// ShowDataValidation can rely on them being non-null.
		/// </summary>
		public MainToolDockContent() {
			InitializeComponent();
			dockPanel1.Theme = new Stubs.PlainDockTheme(dockPanel1);
			// Mono ignores the auto-hide strip's Region: behind the docked windows it hides none of them.
			foreach (Control c in dockPanel1.Controls) if (c is AutoHideStripBase) c.SendToBack();
			// ドッキング表示用のコンテンツを作成
			ShowDockContent();
		}

		/// <summary> ドッキング表示用のコンテンツを作成 </summary>
		public void ShowDockContent() {
			// Each call creates new contents and replaces the held references. The options area is
			// limited to the bottom dock, where DockBottomPortion gives it half the panel height.
			_toolOption = new ToolOptionDockContent();
			_toolOption.DockAreas = DockAreas.DockBottom;
			_toolOption.Show(dockPanel1, DockState.DockBottom);
			_inputTool = new InputToolDockContent();
			// Limited to the document area, so the palette fills the space above the options area.
			_inputTool.DockAreas = DockAreas.Document;
			_inputTool.Show(dockPanel1, DockState.Document);
			CloseButtonVisible = false;
		}
		public ToolOptionDockContent ToolOption { get { return _toolOption; } }
		public InputToolDockContent InputTool { get { return _inputTool; } }

		/// <summary> モードの設定 </summary>
		public void SetMode(DataClasses cls) {
			_inputTool.SetMode(cls);
			_toolOption.SetMode(cls);
		}
		/// <summary> 警告・診断の表示 </summary>
		public bool ShowDataValidation { get { return _inputTool.ShowDataValidation; } set { _inputTool.ShowDataValidation = value; } }

		/// <summary> Mono's Refresh repaints the direct children only; the input palette sits inside the dock panel. </summary>
		public override void Refresh() {
			base.Refresh();
			_inputTool.Refresh();
		}

		/// <summary> 使用中のリソースをすべてクリーンアップします。 </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region コンポーネント デザイナで生成されたコード
		/// <summary> デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。 </summary>
		private void InitializeComponent() {
			this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.SuspendLayout();
			// 
			// dockPanel1
			// 
			this.dockPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel1.DockBottomPortion = 0.5D;
			this.dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.dockPanel1.Location = new System.Drawing.Point(0, 0);
			this.dockPanel1.Name = "dockPanel1";
			this.dockPanel1.Size = new System.Drawing.Size(317, 581);
			this.dockPanel1.TabIndex = 0;
			// 
			// MainToolDockContent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(317, 581);
			this.Controls.Add(this.dockPanel1);
			this.Name = "MainToolDockContent";
			this.Text = "入力メニュー";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
