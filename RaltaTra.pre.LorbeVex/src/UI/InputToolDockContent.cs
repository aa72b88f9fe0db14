/*
 * Works as a docked panel in which each tool button, when clicked and checked, builds a new
 * input-tool object and raises it through the ToolSelected delegate, then leaves only that button
 * checked. Three columns of status labels, one per story, show what data each story holds.
 * OKSetting fills these labels with counts from DocumentManager, and StoryControlSetting hides the
 * columns for stories the building lacks. DataValidate reads nothing but the label text and
 * visibility, so OKSetting and StoryControlSetting must run before it for its result to reflect
 * the document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.Properties;
using Cad;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI {

	/// <summary>
	/// 入力ツールダイアログクラス
	/// </summary>
	/// <remarks>
	/// 各棟データ入力ツールの選択と、各階ごとのデータ入力済み状況の表示を行います。
	/// </remarks>
	public partial class InputToolDockContent : DockContent {

		/// <summary>
		/// ハンドラボタンの配列
		/// </summary>
		RadioButton[] handlerButtons;
        /// <summary>
        /// ツールセレクトイベント 
        /// </summary>
        public ToolSelectedEventHandler ToolSelected;

		/// <summary>
		/// ダイアログを初期化します。
		/// </summary>
		public InputToolDockContent() {
			// InitializeComponent must run first, because the arrays below copy the label and
			// button references it creates; before it those fields are null.
			this.InitializeComponent();
			// Each array is indexed by story, 0 to 2, which matches the loops in OKSetting and
			// StoryControlSetting.
			this.okhead = new Label[] { this.okhead1, this.okhead2, this.okhead3 };
			this.outline_ok = new Label[] { this.outline_ok1, this.outline_ok2, this.outline_ok3 };
			this.room_ok = new Label[] { this.room_ok1, this.room_ok2, this.room_ok3 };
			this.intwall_ok = new Label[] { this.intwall_ok1, this.intwall_ok2, this.intwall_ok3 };
			this.window_ok = new Label[] { this.window_ok1, this.window_ok2, this.window_ok3 };
			this.extwall_ok = new Label[] { this.extwall_ok1, this.extwall_ok2, this.extwall_ok3 };
			this.brace_ok = new Label[] { this.brace_ok1, this.brace_ok2, this.brace_ok3 };
			this.pillar_ok = new Label[] { this.pillar_ok1, this.pillar_ok2, this.pillar_ok3 };
			this.furniture_ok = new Label[] { this.furniture_ok1, this.furniture_ok2, this.furniture_ok3 };
			// ButtonsSetting and ClearButtons act only on this list, so a button left out of it
			// would not be unchecked when another tool is picked.
			this.handlerButtons = new RadioButton[] {
				this.outline, this.room, this.intwall, this.window, this.extwall,
				this.brace, this.pillar, this.furniture, camera, street
			};
			// Hides the DockContent close button.
			this.CloseButtonVisible = false;
		}

		#region チェックボタン制御の処理

		/// <summary>
		/// ボタンのチェック状態を確認する処理
		/// </summary>
		/// <param name="checkedButton">チェックされているボタン</param>
		public void ButtonsSetting(RadioButton checkedButton) {
			// Checks the given button and unchecks every other one; passing a button not in the
			// list, or null, leaves all of them unchecked.
			foreach (RadioButton rb in this.handlerButtons) {
				if (rb == checkedButton) {
					rb.Checked = true;
				} else {
					rb.Checked = false;
				}
			}
		}

		/// <summary>
		/// すべてのボタンのチェックを外す処理
		/// </summary>
		public void ClearButtons() {
			foreach (RadioButton rb in this.handlerButtons) {
				rb.Checked = false;
			}
		}

        #endregion

        /// <summary>
        /// 未入力ステータスの背景色
        /// </summary>
        private Color _ngColor = Color.FromArgb(255, 202, 10, 59);

        /// <summary>
        /// ステータス設定
        /// </summary>
        /// <remarks>
        /// 各階ごとに各データ要素のデータ入力済み状況の表示を行います。データがないもの:『未入力』データがあるもの:『済 (件数)』
        /// </remarks>
        public void OKSetting()
        {
            var doc = Document.Instance;
            // チェック結果
            var ngresults = new Dictionary<bool, string>();
            // The three lookups are keyed on whether the count is above zero. For example, n = 0
            // gives "未入力" in white on _ngColor, and n = 5 gives "済 (5)" in black on a transparent
            // background. The false string has no placeholder, so the count is ignored there.
            var ngbgcolor = new Dictionary<bool, Color>();
            var ngfgcolor = new Dictionary<bool, Color>();
            ngresults[false] = "未入力";
            ngresults[true] = "済 ({0})";
            ngbgcolor[false] = _ngColor;
            ngbgcolor[true] = Color.Transparent;
            ngfgcolor[false] = Color.White;
            ngfgcolor[true] = Color.Black;
            // The story count is fixed at three whatever StoryCount is. Only the outline,
            // external-wall and brace labels get colours; the other labels change text only. The
            // camera count further down uses story -1 and goes through the Document instance
            // instead of DocumentManager.
            for (int i = 0; i < 3; i++)
            {
                int n;
                n = DocumentManager.GetDataCount<Outline>(i);
                this.outline_ok[i].Text = string.Format(ngresults[n > 0], n);
                this.outline_ok[i].BackColor = ngbgcolor[n > 0];
                this.outline_ok[i].ForeColor = ngfgcolor[n > 0];

                n = DocumentManager.GetDataCount<Room>(i);
                this.room_ok[i].Text = string.Format(ngresults[n > 0], n);
                n = DocumentManager.GetDataCount<InternalWall>(i);
                this.intwall_ok[i].Text = string.Format(ngresults[n > 0], n);
                n = DocumentManager.GetDataCount<Window>(i);
                this.window_ok[i].Text = string.Format(ngresults[n > 0], n);
                n = DocumentManager.GetDataCount<ExternalWall>(i);
                this.extwall_ok[i].Text = string.Format(ngresults[n > 0], n);
                this.extwall_ok[i].BackColor = ngbgcolor[n > 0];
                this.extwall_ok[i].ForeColor = ngfgcolor[n > 0];

                n = DocumentManager.GetDataCount<Brace>(i);
                this.brace_ok[i].Text = string.Format(ngresults[n > 0], n);
                this.brace_ok[i].BackColor = ngbgcolor[n > 0];
                this.brace_ok[i].ForeColor = ngfgcolor[n > 0];

                n = DocumentManager.GetDataCount<Pillar>(i);
                this.pillar_ok[i].Text = string.Format(ngresults[n > 0], n);
                // 家具は表示無し
                this.furniture_ok[i].Text = "";
            }
            // カメラ
            
            camera_ok.Text =
                string.Format(ngresults[doc.HasData<Camera>(-1)],
                    doc.GetDataCount<Camera>(-1));
        }

		
		/// <summary>
		/// 各階ごとのステータスの表示
		/// </summary>
		/// <remarks>
		/// 各棟によって階数が違うため、各棟ごとに表示/非表示を行います。
		/// </remarks>
		public void StoryControlSetting() {
			// Shows column i only when i < StoryCount. For example, with StoryCount 2 the first
			// and second columns show and the third is hidden; with 0 all are hidden. camera_ok is
			// not affected.
			int n = Document.Instance.StoryCount;
			for (int i = 0; i < 3; i++) {
				bool visible = (i < n);
				this.okhead[i].Visible = visible;
				this.outline_ok[i].Visible = visible;
				this.room_ok[i].Visible = visible;
				this.intwall_ok[i].Visible = visible;
				this.window_ok[i].Visible = visible;
				this.extwall_ok[i].Visible = visible;
				this.brace_ok[i].Visible = visible;
				this.pillar_ok[i].Visible = visible;
				this.furniture_ok[i].Visible = visible;
			}
		}


		#region チェックイベントの処理

        // 外周(ライン)の選択
        private void outline_Click(object sender, EventArgs e)
        {
            // The designer wires this to Click, so the tool is only raised when the click leaves
            // the button checked. OrthogonalInput is taken from AllowDiagonalWall when the tool is
            // created, so changing that flag later has no effect until the button is clicked
            // again.
            if (outline.Checked)
            {
                if (this.ToolSelected != null)
                {
                    var args = new ToolSelectedEventArgs(new OutlineTool
                    {
                        OrthogonalInput = !AllowDiagonalWall,
                    });
                    this.ToolSelected(this, args);
                }
                ButtonsSetting(outline);
            }
        }
        // 用途(部屋)の選択
        private void room_Click(object sender, EventArgs e)
        {
            if (room.Checked)
            {
                if (this.ToolSelected != null)
                {
                    // Each click creates a new tool instance; no tool is reused between
                    // selections.
                    var args = new ToolSelectedEventArgs(new RoomTool());
                    this.ToolSelected(this, args);
                }
                ButtonsSetting(room);
            }
        }

		// 間仕切りの選択
		private void intwall_CheckedChanged(object sender, EventArgs e) {
			if (this.intwall.Checked) {
				// Unlike the outline and room handlers, this one calls ToolSelected without a null
				// check, so a subscriber must be attached before the button is clicked.
				var args = new ToolSelectedEventArgs(new InternalWallTool());
				this.ToolSelected(this, args);
				ButtonsSetting(this.intwall);
			}
		}

		// 窓・ドアの選択
		private void window_CheckedChanged(object sender, EventArgs e) {
			if (this.window.Checked) {
				// Window input gets the same orthogonal constraint as the walls, the inverse of
				// AllowDiagonalWall.
				var args = new ToolSelectedEventArgs(new WindowTool
				{
					OrthogonalInput = !AllowDiagonalWall,
				});
				this.ToolSelected(this, args);
				ButtonsSetting(this.window);
			}
		}

		// 外壁の選択
		private void extwall_CheckedChanged(object sender, EventArgs e) {
			if (this.extwall.Checked) {
				var args = new ToolSelectedEventArgs(new ExternalWallTool
				{
					OrthogonalInput = !AllowDiagonalWall,
				});
				this.ToolSelected(this, args);
				ButtonsSetting(this.extwall);
			}
		}

		// 筋交いの選択
		private void brace_CheckedChanged(object sender, EventArgs e) {
			if (this.brace.Checked) {
				var args = new ToolSelectedEventArgs(new BraceTool
				{
					OrthogonalInput = !AllowDiagonalWall,
				});
				this.ToolSelected(this, args);
				ButtonsSetting(this.brace);
			}
		}

		// 柱の選択
		private void pillar_CheckedChanged(object sender, EventArgs e) {
			if (this.pillar.Checked) {
				var args = new ToolSelectedEventArgs(new PillarTool());
				this.ToolSelected(this, args);
				ButtonsSetting(this.pillar);
			}
		}

		// 家具の選択
		private void furniture_CheckedChanged(object sender, EventArgs e) {
			if (furniture.Checked) {
				var args = new ToolSelectedEventArgs(new OutlineTool());
				this.ToolSelected(this, args);
				ButtonsSetting(this.furniture);
			}
		}

		// カメラの選択
		private void camera_CheckedChanged(object sender, EventArgs e) {
			if (this.camera.Checked) {
				var args = new ToolSelectedEventArgs(new OutlineTool());
				this.ToolSelected(this, args);
				ButtonsSetting(this.camera);
			}
		}

        // 通り芯の選択
        private void street_CheckedChanged(object sender, EventArgs e)
        {
            if (street.Checked) {
                // Both flags come from AllowDiagonalWall. When it is true, OrthogonalInput is
                // false and AllowDiagonalStreet is true, and the reverse when it is false.
                var args = new ToolSelectedEventArgs(new StreetTool
                {
                    OrthogonalInput = !AllowDiagonalWall,
                    AllowDiagonalStreet = AllowDiagonalWall,
                });
                ToolSelected(this, args);
                ButtonsSetting(street);
            }
        }

        #endregion chekEventProc

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns></returns>
        public bool DataValidate()
        {
            // The check fails if any visible outline label still reads "未入力".
            bool check = true;

            Array.ForEach(this.outline_ok, ch =>
            {
                // ステータスが表示中でテキストが「未入力」ならチェック失敗
                if (ch.Visible && ch.Text.Contains("未入力"))
                    check = false;
            });

            if (!check)
                return false;

            // 外壁筋交いは、それぞれどちらかが入力されていればチェックOK
            for (var i = 0; i < this.extwall_ok.Length; i++)
            {
                // For each story, an external wall and a brace stand in for each other. Story i
                // fails only when its external-wall label is visible and both it and the brace
                // label read "未入力". For example, 0 external walls and 3 braces gives "済 (3)" on
                // the brace label, so that story passes.
                if (this.extwall_ok[i].Visible && this.extwall_ok[i].Text.Contains("未入力") &&
                    this.brace_ok[i].Text.Contains("未入力"))
                {
                    check = false;
                    break;
                }
            }

            return check;
        }

        /// <summary>
        /// Setting this does not invalidate the panel, so the highlight appears or disappears at
        /// the next repaint.
        /// </summary>
        public bool ShowDataValidation { get; set; }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (ShowDataValidation)
            {
                Graphics g = pe.Graphics;
                // Draws a semi-transparent crimson frame, 5 px wide, 120 × 300 at (120, 10), over
                // the status-label area. The pen is disposed straight after use.
                Pen pen = new Pen(Color.FromArgb(150, Color.Crimson), 5.0f);
                g.DrawRectangle(pen, 120, 10, 120, 300);
                pen.Dispose();
            }
        }

        /// <summary>
        /// 斜め入力の許可ON/OFF
        /// </summary>
        public bool AllowDiagonalWall { get; set; }

        public void SetMode(DocumentData.DataClasses cls)
        {
        }
    }
}
