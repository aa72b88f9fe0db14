/*
 * Hosts either the active tool's hint panel or a caller-supplied info panel at the same spot in
 * this pane, showing at most one of them. HintPanelSetting hides both, then adopts and shows the
 * tool's hint panel; InfoPanelSetting swaps in or re-shows an info panel and hides the hint panel.
 */
using Cad;
using static RaltaTra.pre.LorbeVex.Data.DocumentData;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaTra.pre.LorbeVex.UI {
	public class ToolOptionDockContent : DockContent {
		/// <summary> ヒント表示用パネル </summary>
		Control hintPanel;
		Control infoPanel;

		/// <summary> 必須のデザイナ変数です。 </summary>
		private System.ComponentModel.IContainer components = null;

		public ToolOptionDockContent() {
			InitializeComponent();
			CloseButtonVisible = false;
		}
		/// <summary> ツールにより表示を切り替える </summary>
		public void HintPanelSetting(CadTool tool) {
			// The info panel is only hidden here and its reference kept, so a later
			// InfoPanelSetting with the same control just shows it again.
			if (hintPanel != null) { hintPanel.Visible = false; }
			if (infoPanel != null) { infoPanel.Visible = false; }
			if (tool != null) {
				// A tool without a hint panel leaves nothing visible.
				hintPanel = tool.HintPanel;
				if (hintPanel != null) {
					// Reparenting moves the control out of any previous container and into this
					// pane.
					if (hintPanel.Parent != this) { hintPanel.Parent = this; }
					// Both panels use the point (2, 15) and so overlap, which is why each setter
					// hides the other.
					hintPanel.Location = new System.Drawing.Point(2, 15);
					hintPanel.Visible = true;
				}
			} else {
				hintPanel = null;
			}
		}
		/// <summary> 情報パネルの設定 </summary>
		public void InfoPanelSetting(Control control) {
			if (infoPanel != null) {
				// Passing the current info panel again re-shows it, even after HintPanelSetting
				// hid it.
				if (infoPanel == control) {
					infoPanel.Visible = true;
					if (hintPanel != null) { hintPanel.Visible = false; }
					return;
				}
				infoPanel.Visible = false;
			}
			if (control != null) {
				if (hintPanel != null) { hintPanel.Visible = false; }
				infoPanel = control;
				if (infoPanel.Parent != this) { infoPanel.Parent = this; }
				infoPanel.Location = new System.Drawing.Point(2, 15);
				infoPanel.Visible = true;
			} else if (infoPanel != null) {
				infoPanel.Visible = false;
				infoPanel = null;
			}
		}
		public void SetMode(DataClasses cls) {
			switch (cls) {
				case DataClasses.Existing:
					break;
				case DataClasses.Removed:
					break;
				case DataClasses.Modified:
					break;
				case DataClasses.Reinforce:
					break;
			}
		}

		/// <summary> 使用中のリソースをすべてクリーンアップします。 </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// ToolOptionDockContent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(284, 261);
			this.Name = "ToolOptionDockContent";
			this.Text = "操作方法・オプション";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
