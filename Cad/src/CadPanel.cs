/*
 * A Windows Forms user control that wraps an InputPanel drawing canvas with a toolbar, rulers,
 * scroll bars, a grid-division combo box and a status bar. Most public members only forward to the
 * InputPanel. Three InputPanel events flow back into the control: pointer moves update the
 * coordinate and mode text, view-site changes update the visible-range text and redraw the rulers,
 * and scroll changes resync the scroll bars. Moving a scroll bar goes the other way, sending a new
 * view center to the panel. The select, enlarge and reduce toggle buttons act as one exclusive
 * group: each installs a SelectionTool, calls setMode and raises SelectToolSelected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Geometry;

namespace Cad
{
	/// <summary>
	/// CADパネルクラス
	/// </summary>
	public class CadPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Grid divisions offered in the combo box. Combo index i maps to InputSteps[i], and the
		/// canvas InputStep becomes 1/InputSteps[i]. For example, index 2 gives 3, so the step is
		/// about 0.333.
		/// </summary>
		private static int[] InputSteps = new int[] { 1, 2, 3, 4, 6 };

		#region フィールド
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel3;
		private System.Windows.Forms.Panel scrollPanel;
		private System.Windows.Forms.Panel spcPanel1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton buttonDelete;
		private System.Windows.Forms.ToolBarButton buttonSelect;
		private System.Windows.Forms.ToolBarButton buttonEnlarge;
		private System.Windows.Forms.ToolBarButton buttonReduce;
		private System.Windows.Forms.ToolBarButton buttonUndo;
		private System.Windows.Forms.ToolBarButton buttonRedo;
		private System.Windows.Forms.ImageList toolImage;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel _rulerPanel;
        private System.Windows.Forms.Panel _rulerSpacer;
        /// <summary>
        /// Mode last passed to setMode. It is reported as the old mode on the next call, and before
        /// any call it holds the int default of 0.
        /// </summary>
        private int mInputMode;
        private VRuler _vRuler;
        private System.Windows.Forms.VScrollBar _vScrollBar;
		private System.Windows.Forms.HScrollBar _hScrollBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanel5;
        private System.Windows.Forms.StatusBarPanel _rightPanel;
        private System.Windows.Forms.StatusBarPanel _topPanel;
        private System.Windows.Forms.StatusBarPanel _bottomPanel;
        private System.Windows.Forms.StatusBarPanel _leftPanel;
        private System.Windows.Forms.StatusBarPanel _xPanel;
        private System.Windows.Forms.StatusBarPanel _yPanel;
		private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolBarButton buttonDefaultView;
        private System.Windows.Forms.ToolBarButton buttonShowAll;
        private HRuler _hRuler;
        private InputPanel _inputPanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox _inputModuleCB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _statusL;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Container that owns the image list. Dispose releases it.
        /// </summary>
        private IContainer components;
		#endregion


		#region 構築――破棄

		/// <summary>
		/// InitializeComponent must run first because it creates every control used below. The
		/// designer sets ruler Owner to null and GridStyle to NONE, so both are overridden here.
		/// The handlers are attached before DefaultView, so any of these events it raises already
		/// reach them.
		/// </summary>
		public CadPanel()
		{
			InitializeComponent();
            _hRuler.Owner = _inputPanel;
            _vRuler.Owner = _inputPanel;
            _inputPanel.GridStyle = GridStyle.DOT;
            _inputPanel.SiteChanged += new System.EventHandler(_inputPanel_SiteChanged);
            _inputPanel.ScrollChanged += new System.EventHandler(_inputPanel_ScrollChanged);
            _inputPanel.PointerMoved += new PointerMovedHandler(_inputPanel_PointerMoved);

            this.DefaultView();

            // The designer fills the same strings. They are rebuilt from InputSteps so that item
            // positions stay aligned with the array indexes that InputModuleChanged reads.
            this._inputModuleCB.Items.Clear();
            foreach (int i in InputSteps)
            {
                this._inputModuleCB.Items.Add("1/" + i);
            }
            // Selects "1/2" (index 1), which gives an InputStep of 0.5, the same value the
            // designer assigns.
            this.setInputStep(2);
        }

        /// <summary>
        /// Raised by every setMode call with the previous and the new mode.
        /// </summary>
        public event InputModeChangedHandler modeChanged;

        /// <summary>
        /// clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// disposing is true only when called through Dispose(). On the finalizer path, managed
			// components are not touched.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region コンポーネント デザイナ生成コード
		/// <summary>
		/// Docking is resolved in reverse order of Controls.Add. toolBar1 and panel2 take the top
		/// first, then statusBar1 and scrollPanel take the bottom, and _inputPanel, added first,
		/// fills whatever space is left.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CadPanel));
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel5 = new System.Windows.Forms.StatusBarPanel();
            this._xPanel = new System.Windows.Forms.StatusBarPanel();
            this._yPanel = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
            this._leftPanel = new System.Windows.Forms.StatusBarPanel();
            this._rightPanel = new System.Windows.Forms.StatusBarPanel();
            this._topPanel = new System.Windows.Forms.StatusBarPanel();
            this._bottomPanel = new System.Windows.Forms.StatusBarPanel();
            this._vScrollBar = new System.Windows.Forms.VScrollBar();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this._hScrollBar = new System.Windows.Forms.HScrollBar();
            this.spcPanel1 = new System.Windows.Forms.Panel();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.buttonSelect = new System.Windows.Forms.ToolBarButton();
            this.buttonDelete = new System.Windows.Forms.ToolBarButton();
            this.buttonEnlarge = new System.Windows.Forms.ToolBarButton();
            this.buttonReduce = new System.Windows.Forms.ToolBarButton();
            this.buttonDefaultView = new System.Windows.Forms.ToolBarButton();
            this.buttonShowAll = new System.Windows.Forms.ToolBarButton();
            this.buttonUndo = new System.Windows.Forms.ToolBarButton();
            this.buttonRedo = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._rulerPanel = new System.Windows.Forms.Panel();
            this._hRuler = new HRuler();
            this._rulerSpacer = new System.Windows.Forms.Panel();
            this._vRuler = new VRuler();
            this._inputPanel = new InputPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._inputModuleCB = new System.Windows.Forms.ComboBox();
            this._statusL = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._xPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._yPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).BeginInit();
            this.scrollPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this._rulerPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 500);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel5,
            this._xPanel,
            this._yPanel,
            this.statusBarPanel3,
            this._leftPanel,
            this._rightPanel,
            this._topPanel,
            this._bottomPanel});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(616, 20);
            this.statusBar1.TabIndex = 0;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel5
            // 
            this.statusBarPanel5.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.statusBarPanel5.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel5.Name = "statusBarPanel5";
            this.statusBarPanel5.Text = "現在位置";
            this.statusBarPanel5.Width = 64;
            // 
            // _xPanel
            // 
            this._xPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this._xPanel.Name = "_xPanel";
            this._xPanel.Text = "X:";
            this._xPanel.Width = 24;
            // 
            // _yPanel
            // 
            this._yPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this._yPanel.Name = "_yPanel";
            this._yPanel.Text = "Y:";
            this._yPanel.Width = 24;
            // 
            // statusBarPanel3
            // 
            this.statusBarPanel3.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.statusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.statusBarPanel3.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel3.Name = "statusBarPanel3";
            this.statusBarPanel3.Text = "　画面表示範囲";
            this.statusBarPanel3.Width = 97;
            // 
            // _leftPanel
            // 
            this._leftPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this._leftPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this._leftPanel.Name = "_leftPanel";
            this._leftPanel.Text = "左:";
            this._leftPanel.Width = 29;
            // 
            // _rightPanel
            // 
            this._rightPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this._rightPanel.Name = "_rightPanel";
            this._rightPanel.Text = "右:";
            this._rightPanel.Width = 29;
            // 
            // _topPanel
            // 
            this._topPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this._topPanel.Name = "_topPanel";
            this._topPanel.Text = "上:";
            this._topPanel.Width = 29;
            // 
            // _bottomPanel
            // 
            this._bottomPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Text = "下:";
            this._bottomPanel.Width = 29;
            // 
            // _vScrollBar
            // 
            this._vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this._vScrollBar.Location = new System.Drawing.Point(599, 48);
            this._vScrollBar.Name = "_vScrollBar";
            this._vScrollBar.Size = new System.Drawing.Size(17, 435);
            this._vScrollBar.TabIndex = 3;
            this._vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this._vScrollBar_Scroll);
            // 
            // scrollPanel
            // 
            this.scrollPanel.BackColor = System.Drawing.Color.White;
            this.scrollPanel.Controls.Add(this.panel1);
            this.scrollPanel.Controls.Add(this.spcPanel1);
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.ForeColor = System.Drawing.Color.White;
            this.scrollPanel.Location = new System.Drawing.Point(3, 483);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(613, 17);
            this.scrollPanel.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._hScrollBar);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(597, 17);
            this.panel1.TabIndex = 1;
            // 
            // _hScrollBar
            // 
            this._hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._hScrollBar.Location = new System.Drawing.Point(0, 0);
            this._hScrollBar.Name = "_hScrollBar";
            this._hScrollBar.Size = new System.Drawing.Size(597, 17);
            this._hScrollBar.TabIndex = 0;
            this._hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this._hScrollBar_Scroll);
            // 
            // spcPanel1
            // 
            this.spcPanel1.BackColor = System.Drawing.Color.Gray;
            this.spcPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.spcPanel1.ForeColor = System.Drawing.Color.Gray;
            this.spcPanel1.Location = new System.Drawing.Point(597, 0);
            this.spcPanel1.Name = "spcPanel1";
            this.spcPanel1.Size = new System.Drawing.Size(16, 17);
            this.spcPanel1.TabIndex = 0;
            // 
            // toolBar1
            // 
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buttonSelect,
            this.buttonDelete,
            this.buttonEnlarge,
            this.buttonReduce,
            this.buttonDefaultView,
            this.buttonShowAll,
            this.buttonUndo,
            this.buttonRedo});
            this.toolBar1.ButtonSize = new System.Drawing.Size(20, 20);
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(616, 28);
            this.toolBar1.TabIndex = 5;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // buttonSelect
            // 
            this.buttonSelect.ImageIndex = 3;
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.buttonSelect.ToolTipText = "選択ツール";
            // 
            // buttonDelete
            // 
            this.buttonDelete.ImageIndex = 0;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.ToolTipText = "選択要素を削除";
            // 
            // buttonEnlarge
            // 
            this.buttonEnlarge.ImageIndex = 1;
            this.buttonEnlarge.Name = "buttonEnlarge";
            this.buttonEnlarge.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.buttonEnlarge.ToolTipText = "表示を拡大";
            // 
            // buttonReduce
            // 
            this.buttonReduce.ImageIndex = 2;
            this.buttonReduce.Name = "buttonReduce";
            this.buttonReduce.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.buttonReduce.ToolTipText = "表示を縮小";
            // 
            // buttonDefaultView
            // 
            this.buttonDefaultView.ImageIndex = 6;
            this.buttonDefaultView.Name = "buttonDefaultView";
            this.buttonDefaultView.ToolTipText = "初期画面に戻る";
            // 
            // buttonShowAll
            // 
            this.buttonShowAll.ImageIndex = 7;
            this.buttonShowAll.Name = "buttonShowAll";
            this.buttonShowAll.ToolTipText = "全体を表示";
            // 
            // buttonUndo
            // 
            this.buttonUndo.Enabled = false;
            this.buttonUndo.ImageIndex = 4;
            this.buttonUndo.Name = "buttonUndo";
            this.buttonUndo.ToolTipText = "元に戻す（アンドゥ）";
            // 
            // buttonRedo
            // 
            this.buttonRedo.Enabled = false;
            this.buttonRedo.ImageIndex = 5;
            this.buttonRedo.Name = "buttonRedo";
            this.buttonRedo.ToolTipText = "やり直し（リドゥ）";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "delete1.gif");
            this.imageList1.Images.SetKeyName(1, "scaleUp1.gif");
            this.imageList1.Images.SetKeyName(2, "scaleDown1.gif");
            this.imageList1.Images.SetKeyName(3, "select1.gif");
            this.imageList1.Images.SetKeyName(4, "undo.png");
            this.imageList1.Images.SetKeyName(5, "redo.png");
            this.imageList1.Images.SetKeyName(6, "defaultView.gif");
            this.imageList1.Images.SetKeyName(7, "showAll.gif");
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 48);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 452);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // _rulerPanel
            // 
            this._rulerPanel.Controls.Add(this._hRuler);
            this._rulerPanel.Controls.Add(this._rulerSpacer);
            this._rulerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._rulerPanel.Location = new System.Drawing.Point(3, 48);
            this._rulerPanel.Name = "_rulerPanel";
            this._rulerPanel.Size = new System.Drawing.Size(596, 40);
            this._rulerPanel.TabIndex = 8;
            // 
            // _hRuler
            // 
            this._hRuler.BackColor = System.Drawing.SystemColors.Control;
            this._hRuler.Dock = System.Windows.Forms.DockStyle.Fill;
            this._hRuler.Location = new System.Drawing.Point(40, 0);
            this._hRuler.Name = "_hRuler";
            this._hRuler.Owner = null;
            this._hRuler.Size = new System.Drawing.Size(556, 40);
            this._hRuler.TabIndex = 2;
            // 
            // _rulerSpacer
            // 
            this._rulerSpacer.Dock = System.Windows.Forms.DockStyle.Left;
            this._rulerSpacer.Location = new System.Drawing.Point(0, 0);
            this._rulerSpacer.Name = "_rulerSpacer";
            this._rulerSpacer.Size = new System.Drawing.Size(40, 40);
            this._rulerSpacer.TabIndex = 0;
            // 
            // _vRuler
            // 
            this._vRuler.Dock = System.Windows.Forms.DockStyle.Left;
            this._vRuler.Location = new System.Drawing.Point(3, 88);
            this._vRuler.Name = "_vRuler";
            this._vRuler.Owner = null;
            this._vRuler.Size = new System.Drawing.Size(40, 395);
            this._vRuler.TabIndex = 9;
            // 
            // _inputPanel
            // 
            this._inputPanel.BackColor = System.Drawing.Color.White;
            this._inputPanel.CadDocument = null;
            this._inputPanel.CenterOfVision = null;
            this._inputPanel.COP = ((Geometry.Point3D)(resources.GetObject("_inputPanel.COP")));
            this._inputPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._inputPanel.ForeColor = System.Drawing.Color.White;
            this._inputPanel.GridStyle = Cad.GridStyle.NONE;
            this._inputPanel.InputStep = 0.5F;
            this._inputPanel.Location = new System.Drawing.Point(43, 88);
            this._inputPanel.Module = 910;
            this._inputPanel.Name = "_inputPanel";
            this._inputPanel.Orientation = Cad.Orientation.North;
            this._inputPanel.PixelPerModule = 40F;
            this._inputPanel.Size = new System.Drawing.Size(556, 395);
            this._inputPanel.TabIndex = 13;
            this._inputPanel.ViewMode = Cad.ViewModes.View2D;
            this._inputPanel.ViewPoint = null;
            this._inputPanel.VRP = ((Geometry.Point3D)(resources.GetObject("_inputPanel.VRP")));
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._inputModuleCB);
            this.panel2.Controls.Add(this._statusL);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(616, 20);
            this.panel2.TabIndex = 14;
            // 
            // _inputModuleCB
            // 
            this._inputModuleCB.BackColor = System.Drawing.SystemColors.Control;
            this._inputModuleCB.FormattingEnabled = true;
            this._inputModuleCB.Items.AddRange(new object[] {
            "1/1",
            "1/2",
            "1/3",
            "1/4",
            "1/6"});
            this._inputModuleCB.Location = new System.Drawing.Point(70, 0);
            this._inputModuleCB.Name = "_inputModuleCB";
            this._inputModuleCB.Size = new System.Drawing.Size(68, 20);
            this._inputModuleCB.TabIndex = 1;
            this._inputModuleCB.SelectedIndexChanged += new System.EventHandler(this.InputModuleChanged);
            // 
            // _statusL
            // 
            this._statusL.AutoSize = true;
            this._statusL.Location = new System.Drawing.Point(206, 3);
            this._statusL.Name = "_statusL";
            this._statusL.Size = new System.Drawing.Size(0, 12);
            this._statusL.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "状態";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "グリッド分割";
            // 
            // CadPanel
            // 
            this.Controls.Add(this._inputPanel);
            this.Controls.Add(this._vRuler);
            this.Controls.Add(this._rulerPanel);
            this.Controls.Add(this._vScrollBar);
            this.Controls.Add(this.scrollPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.toolBar1);
            this.Name = "CadPanel";
            this.Size = new System.Drawing.Size(616, 520);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._xPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._yPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).EndInit();
            this.scrollPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this._rulerPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region 入力支援６不変モード
        /// <summary>
        /// Records the old mode, switches the canvas, refreshes the mode label and adjusts grid
        /// snapping, then notifies listeners.
        /// </summary>
        public void setMode(int mode)
		{
            // Captured before mInputMode is overwritten so the event can report the transition.
            int oldMode = mInputMode;
            _inputPanel.setMode(mode);
            mInputMode = mode;
            // Read after _inputPanel.setMode so the label shows the new mode's text.
            _statusL.Text = _inputPanel.getModeString();
			// Only PLAIN and SELECT change snapping. INITIAL, ENLARGE, REDUCE and any other value
			// keep the current snap setting.
			switch(mode)
			{
			case InputPanel.PLAIN:
				_inputPanel.setGridSnap(true);
				break;
			case InputPanel.SELECT:
				_inputPanel.setGridSnap(false);
				break;
			case InputPanel.INITIAL:
				break;
			}
            //
            // モードが変更が発生するときは、モード変更イベントを発行して、モードの処理を行うオブジェクトに通知する。
            //
            if (this.modeChanged != null)
            {
                // Raised even when the new mode equals the old one.
                ModeChangedEventArgs e = new ModeChangedEventArgs(oldMode, this.mInputMode);
                this.modeChanged(this, e);
            }
        }

		/// <summary>
		/// 入力ピッチを設定する。
		/// </summary>
		/// <param name="a">入力ピッチ</param>
		public void setInputStep(int a)
		{
            // Linear search that leaves i at the matching index. With no match, i ends equal to
            // InputSteps.Length. For example, a=4 gives i=3 and a step of 0.25, while a=5 finds no
            // match.
            int i = 0;
            for (i = 0; i < InputSteps.Length; i++)
            {
                if (a == InputSteps[i])
                {
                    break;
                }
            }
            if (i == InputSteps.Length)
            {
                // Unknown values fall back to index 1, which is "1/2" and a step of 0.5.
                i = 1;
            }
            // When the index actually changes, this raises SelectedIndexChanged, so
            // InputModuleChanged sets the same step. The next line still sets it for the case
            // where the index was already selected and no event fires.
            this._inputModuleCB.SelectedIndex = i;
            this._inputPanel.InputStep = 1.0f / InputSteps[i];
		}
        #endregion 入力支援６不変モード

		#region 独自メソッド

        /// <summary>
        /// Combo box handler. It relies on the item order matching InputSteps exactly.
        /// </summary>
        private void InputModuleChanged(object sender, System.EventArgs e)
        {
            int step = InputSteps[this._inputModuleCB.SelectedIndex];
            // Float division. For example, a step of 6 gives about 0.1667.
            this._inputPanel.InputStep = 1.0f / step;
        }

        /// <summary>
        /// ボタン類を為にする。
        /// </summary>
		public void ClearToolButton()
		{
			// Only releases the toggle buttons. The mode and the installed CadTool stay as they
			// are.
			this.buttonSelect.Pushed = false;
			this.buttonEnlarge.Pushed = false;
				this.buttonReduce.Pushed = false;

		}

        #region 初期画面に戻る
        public void DefaultView()
        {
            this._inputPanel.DefaultView();
        }
        #endregion 初期画面に戻る

        #region 全体を表示
        public void ShowAll()
        {
            this._inputPanel.ShowAll();
        }
        #endregion 全体を表示

		#endregion

		#region イベントハンドラ

		#region ツールボタンが押された
		/// <summary>
		/// For toggle buttons, Pushed already holds the state after the click when this handler
		/// runs.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Pushing one of the three toggles releases the other two. Releasing a toggle returns
			// to INITIAL but leaves the last installed tool in place.
			if(e.Button.Equals(this.buttonSelect))
			{
				if(this.buttonSelect.Pushed)
				{
					this.buttonEnlarge.Pushed = false;
					this.buttonReduce.Pushed = false;
					// Default SelectionTool. It is installed before setMode, so the mode change
					// sees the new tool already set.
					SelectionTool tool = new SelectionTool();
					SetCadTool(tool);
					setMode(InputPanel.SELECT);
					if (this.SelectToolSelected != null)
					{
						this.SelectToolSelected(this, new ToolSelectedEventArgs(tool, null, 0, 0));
					}
				}
				else
				{
					setMode(InputPanel.INITIAL);
				}
			}
			else if(e.Button.Equals(this.buttonEnlarge))
			{
				if(this.buttonEnlarge.Pushed)
				{
					this.buttonSelect.Pushed = false;
					this.buttonReduce.Pushed = false;
					SelectionTool tool = new SelectionTool();
					// Besides installing the enlarge tool, pushing this button also zooms in once
					// right away, through ScaleUp after listeners are notified.
					tool.ToolMode = SelectionTool.SelectionToolModes.EnLarge;
					SetCadTool(tool);
					setMode(InputPanel.ENLARGE);
					if (this.SelectToolSelected != null)
					{
                        this.SelectToolSelected(this, new ToolSelectedEventArgs(tool, null, 0, 0));
					}
					this._inputPanel.ScaleUp();
				}
				else
				{
					setMode(InputPanel.INITIAL);
				}
			}
			else if(e.Button.Equals(this.buttonReduce))
			{
				if(this.buttonReduce.Pushed)
				{
					this.buttonSelect.Pushed = false;
					this.buttonEnlarge.Pushed = false;
					SelectionTool tool = new SelectionTool();
					// The reduce counterpart, which zooms out once immediately through ScaleDown.
					tool.ToolMode = SelectionTool.SelectionToolModes.Reduce;
					SetCadTool(tool);
					setMode(InputPanel.REDUCE);
					if (this.SelectToolSelected != null)
					{
                        this.SelectToolSelected(this, new ToolSelectedEventArgs(tool, null, 0, 0));
					}
					this._inputPanel.ScaleDown();
				}
				else
				{
					setMode(InputPanel.INITIAL);
				}
			}
			else if (e.Button.Equals(this.buttonDelete))
			{
                // Sends a removal event carrying no specific glyph to the document. This needs a
                // document set beforehand through SetCadDocument.
                this._inputPanel.CadDocument.OnGlyphRemove(this, new GlyphEventArgs(null, null, null, null, GlyphEventArgs.GlyphEventTypes.Removed));
			}
			else if(e.Button.Equals(this.buttonUndo))
			{
				// These buttons start disabled and are enabled only through SetUndoButton and
				// SetRedoButton.
				this._inputPanel.CadDocument.Undo();
			}
			else if(e.Button.Equals(this.buttonRedo))
			{
				this._inputPanel.CadDocument.Redo();
			}
            else if (e.Button.Equals(this.buttonDefaultView))
            {
                this.DefaultView();
            }
            else if (e.Button.Equals(this.buttonShowAll))
            {
                this._inputPanel.ShowAll();
            }
        }
		#endregion

        #region ポインターが移動したイベント
        /// <summary>
        /// The point argument is ignored. The text comes from CurrentWorldPoint with two decimals,
        /// so 1234.5 becomes "X:1234.50".
        /// </summary>
        private void _inputPanel_PointerMoved(object sender, System.Drawing.PointF point)
        {
            _xPanel.Text = "X:" + _inputPanel.CurrentWorldPoint.x.ToString("0.00");
            _yPanel.Text = "Y:" + _inputPanel.CurrentWorldPoint.y.ToString("0.00");
            _statusL.Text = _inputPanel.getModeString();
        }
        #endregion

        #region 画面表示位置が変わった
        /// <summary>
        /// Picks the 2D world window or the perspective one according to ViewMode. Other view modes
        /// keep the old text but are still refreshed. Format "0" rounds, so -455.6 shows as
        /// "左:-456".
        /// </summary>
        private void _inputPanel_SiteChanged(object sender, System.EventArgs e)
        {
            if (_inputPanel.ViewMode == ViewModes.View2D)
            {
                _leftPanel.Text = "左:" + _inputPanel._worldWindow.left().ToString("0");
                _rightPanel.Text = "右:" + _inputPanel._worldWindow.right().ToString("0");
                _topPanel.Text = "上:" + _inputPanel._worldWindow.top().ToString("0");
                _bottomPanel.Text = "下:" + _inputPanel._worldWindow.bottom().ToString("0");
            }
            else if (_inputPanel.ViewMode == ViewModes.Parspective)
            {
                _leftPanel.Text = "左:" + _inputPanel.worldWindow3Dper.left().ToString("0");
                _rightPanel.Text = "右:" + _inputPanel.worldWindow3Dper.right().ToString("0");
                _topPanel.Text = "上:" + _inputPanel.worldWindow3Dper.top().ToString("0");
                _bottomPanel.Text = "下:" + _inputPanel.worldWindow3Dper.bottom().ToString("0");
            };
            // Repaints the rulers so their scales follow the new visible range.
            this.Refresh();
            _hRuler.Refresh();
            _vRuler.Refresh();
        }
        #endregion

        #region スクロールが変わった
        /// <summary>
        /// Brings the scroll bars back in line whenever the canvas scrolls by itself.
        /// </summary>
        private void _inputPanel_ScrollChanged(object sender, System.EventArgs e)
        {
            this.SetScrollBar();
        }
        #endregion

        #region スクロールバー
        /// <summary>
        /// Both bars share ScrollBarScroll, because the new center always needs both coordinates.
        /// </summary>
        private void _hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
           this.ScrollBarScroll();
		}

        private void _vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
            this.ScrollBarScroll();
		}

        /// <summary>
        /// Turns both bar values into a world center. The y value is negated because SetScrollBar
        /// stores -centerY: bars grow downward while world y grows upward. For example, h=500 and
        /// v=300 give a center of (500, -300).
        /// </summary>
        private void ScrollBarScroll()
        {
            int x = _hScrollBar.Value;
            int y = _vScrollBar.Value;
            Point2D newCenter = new Point2D((double)x, (double)-y);
            _inputPanel.scrollChange(newCenter);
            _inputPanel.DrawAll();
            _hRuler.Refresh();
            _vRuler.Refresh();
            // Snap points are recomputed after the view moves.
            this. SetSnapPoints();
       }

        /// <summary>
        /// Each bar's range is symmetric, from -max to +max of maxWorldWindow. LargeChange is half
        /// the visible width or height and SmallChange is one module. Value must fall within
        /// Minimum..Maximum, so the window center is expected to lie inside ±max.
        /// </summary>
        private void SetScrollBar()
        {
            int maxX = (int)Math.Round(_inputPanel.maxWorldWindow.right());
            int maxY = (int)Math.Round(_inputPanel.maxWorldWindow.top());
            if (_hScrollBar != null)
            {
                _hScrollBar.Maximum = maxX;
                _hScrollBar.Minimum = -maxX;
                _hScrollBar.LargeChange = (int)Math.Round(_inputPanel._worldWindow.width() / 2.0);
                _hScrollBar.SmallChange = _inputPanel.Module;
                // The int cast truncates toward zero, unlike the Math.Round used for the range.
                // For example, left -1000 and right 3001.4 give a center of 1000.
                int centerX = (int)((_inputPanel._worldWindow.left() + _inputPanel._worldWindow.right()) / 2.0);
                _hScrollBar.Value = centerX;
                _hScrollBar.Refresh();
            }
            if (_vScrollBar != null)
            {
                _vScrollBar.Maximum = maxY;
                _vScrollBar.Minimum = -maxY;
                int largeChange = (int)Math.Round(_inputPanel._worldWindow.height() / 2.0);
                _vScrollBar.LargeChange = largeChange;
                _vScrollBar.SmallChange = _inputPanel.Module;
                int centerY = (int)((_inputPanel._worldWindow.top() + _inputPanel._worldWindow.bottom()) / 2.0);
                // Stored negated. For example, top 2000 and bottom 0 give a center of 1000 and a
                // Value of -1000.
                _vScrollBar.Value = -centerY;
                _vScrollBar.Refresh();
            }
        }

		#endregion

        #endregion

        #region プロパティー

        #region HRuler
        /// <summary>
        /// Gives the host access to the ruler, whose Owner is the canvas.
        /// </summary>
        public HRuler HorizontalRuler
        {
            get
            {
                return this._hRuler;
            }
        }
        #endregion HRuler

        #region VRuler
        public VRuler VerticalRuler
        {
            get
            {
                return this._vRuler;
            }
        }
        #endregion VRuler

        #region 印刷出力
        /// <summary>
        /// Delegates printing to the canvas.
        /// </summary>
        public void print()
        {
            this._inputPanel.print();
        }
        #endregion 印刷出力

        #region このCADパネルが取り扱う図面情報を設定する
        /// <summary>
        /// The delete, undo and redo buttons act on this document, so it must be set before those
        /// are used.
        /// </summary>
        public void SetCadDocument(CadDocument doc)
        {
            this._inputPanel.CadDocument = doc;
        }
        #endregion このCADパネルが取り扱う図面情報を設定する

        #region キャンバスの入力モジュール
        /// <summary>
        /// 入力モジュール。
        /// 入力モジュールとは、入力情報をどの程度の大きさで入力するかを表しています。
        /// </summary>
        public int Module
        {
            // The same module value SetScrollBar uses as SmallChange for both scroll bars.
            get
            {
                return this._inputPanel.Module;
            }
            set
            {
                this._inputPanel.Module = value;
            }
        }
        #endregion キャンバスの入力モジュール

		#region InputPanelの垂直水平道路の追加削除
        /// <summary>
        /// InputPanelが管理している道路の情報に対して、追加削除を行うメソッド
		/// </summary>
		/// <param name="street"></param>
		public void AddStreet(Street street)
		{
            // Street add and remove calls are handed straight to the canvas.
            this._inputPanel.AddStreet(street);
		}

		public void AddStreets(List<Street> list)
		{
            this._inputPanel.AddStreets(list);
		}
		
		public void removeStreet(Street street)
		{
            this._inputPanel.RemoveStreet(street);
		}

        public void AddStreets(List<Street> hStreets, List<Street> vStreets, ArrayList dStreets)
		{
            this._inputPanel.AddStreets(hStreets, vStreets, dStreets);
        }

        public void ClearStreets()
        {
            this._inputPanel.ClearStreets();
        }

        public void ClearVStreets()
        {
            this._inputPanel.ClearVStreets();
        }

        public void ClearHStreets()
        {
            this._inputPanel.ClearHStreets();
        }

		#endregion
		
        /// <summary>
        /// Also called by ScrollBarScroll after every scroll-bar move.
        /// </summary>
        public void SetSnapPoints()
        {
            this._inputPanel.SetSnapPoints();
        }

        #region 図面の描画
        /// <summary>
        /// 図面を描画します。
        /// </summary>
        public void DrawAll()
		{
            // Redraws the drawing on the canvas.
            this._inputPanel.DrawAll();
		}
        #endregion 図面の描画

        #region グリッドの描画
        /// <summary>
        /// Draws the canvas grid into the given Graphics, using the caller's size, world bounds and
        /// scale.
        /// </summary>
        public void DrawGrid(Graphics g, int width, int height, Rectangle2D worldBounds, double scale)
        {
            this._inputPanel.DrawGrid(g, width, height, worldBounds, scale);
        }
        #endregion グリッドの描画

		#region CAD Tool の設定
        /// <summary>
        /// Used by the toolbar handler before setMode, so the canvas holds the tool when the mode
        /// changes.
        /// </summary>
        public void SetCadTool(CadTool cadTool)
        {
            this._inputPanel.SetCadTool(cadTool);
        }
		#endregion

        /// <summary>
        /// Write-only, and forwarded unchanged.
        /// </summary>
        public DrawModes DrawMode
        {
            set
            {
                this._inputPanel.DrawMode = value;
            }
        }

        public Point3D ViewPoint
        {
            get
            {
                return _inputPanel.ViewPoint;
            }
            set
            {
                _inputPanel.ViewPoint = value;
            }
        }

        public Point3D CenterOfVision
        {
            get
            {
                return this._inputPanel.CenterOfVision;
            }
            set
            {
                this._inputPanel.CenterOfVision = value;
            }
        }

        /// <summary>
        /// Forwards the canvas lock flag in both directions.
        /// </summary>
        public bool Locked
        {
            get
            {
                return this._inputPanel.Locked;
            }
            set
            {
                this._inputPanel.Locked = value;
            }
        }

        public ViewModes ViewMode
        {
            get
            {
                return this._inputPanel.ViewMode;
            }
            set
            {
                this._inputPanel.ViewMode = value;
            }
        }

        public Orientation Orientation
        {
            get
            {
                return this._inputPanel.Orientation;
            }
            set
            {
                this._inputPanel.Orientation = value;
            }
        }

        #region グリッドスタイル
        public GridStyle GridStyle
        {
            get
            {
                return this._inputPanel.GridStyle;
            }
            set
            {
                this._inputPanel.GridStyle = value;
            }
        }
        #endregion グリッドスタイル

        #region キャンパスの背景色
        /// <summary>
        /// キャンバスの背景色を取り扱うプロパティです。
        /// </summary>
        public Color CanvasBackColor
        {
            get
            {
                return this._inputPanel.BackColor;
            }
            set
            {
                this._inputPanel.BackColor = value;
            }
        }
        #endregion キャンパスの背景色

        #region 透視変換モードに切り替える
        /// <summary>
        /// Switches the canvas to perspective projection. The SiteChanged handler then shows the
        /// perspective window's range.
        /// </summary>
        public void setPerspective()
        {
            _inputPanel.setPerspective();
        }
        #endregion 透視変換モードに切り替える

        #region 視点座標を取得
        /// <summary>
        /// Projection points that the canvas stores. The designer loads their initial values from
        /// resources.
        /// </summary>
        public Point3D getCOP()
        {
            return this._inputPanel.COP;
        }
        #endregion 視点座標を取得

        #region 視界の中心
        public Point3D getVRP()
        {
            return this._inputPanel.VRP;
        }

        public void setCOP(Point3D value)
        {
            this._inputPanel.COP = value;
        }

        public void setVRP(Point3D value)
        {
            this._inputPanel.VRP = value;
        }
        #endregion 視界の中心

        #region 現在使われているCADツールを取り扱うプロパティです。
        public CadTool CadTool
        {
            get
            {
                return this._inputPanel.CadTool;
            }
        }
        #endregion 現在使われているCADツールを取り扱うプロパティです。
        #endregion プロパティー

		#region イベント

		/// <summary>
		/// Raised only when the select, enlarge or reduce toggle becomes pushed, carrying the newly
		/// created SelectionTool.
		/// </summary>
		public event ToolSelectedEventHandler SelectToolSelected;

        #endregion イベント

        #region 元に戻すボタンの更新
        /// <summary>
        /// The tooltip is rebuilt as the prefix plus commandName even when the button is disabled,
        /// replacing the designer's text from the first call onward.
        /// </summary>
        public void SetUndoButton(bool enabled, string commandName)
        {
            this.buttonUndo.Enabled = enabled;
            this.buttonUndo.ToolTipText = "取り消し：" + commandName;
        }
        #endregion 元に戻すボタンの更新

        #region やり直しボタンの更新
        /// <summary>
        /// Same pattern as SetUndoButton, for the redo button.
        /// </summary>
        public void SetRedoButton(bool enabled, string commandName)
        {
            this.buttonRedo.Enabled = enabled;
            this.buttonRedo.ToolTipText = "やり直し：" + commandName;
        }
        #endregion やり直しボタンの更新

        #region シフトキーの押下状態
        /// <summary>
        /// Write-only. This control does no key handling itself, so the host must push the Shift
        /// state here.
        /// </summary>
        public bool ShiftKeyPressed
        {
            set
            {
                this._inputPanel.ShiftKeyPressed = value;
            }
        }
        #endregion シフトキーの押下状態

    }

}
