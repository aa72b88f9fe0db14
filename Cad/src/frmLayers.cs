/*
 * Provides a layer row control and a tool-window palette that stacks those rows. Clicking a row's
 * name label toggles its selection highlight, and its view and edit handlers flip flags and raise
 * StatusChanged. The palette docks each added row into a scrolling panel and listens to each row's
 * StatusChanged. It then copies every row's isVisible into its visible array by panel position and
 * re-raises the event to its own subscribers.
 */
using System;
using System.Windows.Forms;
namespace Cad
{
	public class LayerController : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Label _nameLabel;
        private System.ComponentModel.IContainer components;
        private bool _selected;
        /// <summary>
        /// Static, so all rows share it; each constructor overwrites it with the first image of its
        /// own list.
        /// </summary>
        private static System.Drawing.Image _viewImage;
        private bool _visible;
        private System.Windows.Forms.ImageList imageList1;
        private bool _editable;

        public event EventHandler StatusChanged;

        static LayerController()
		{
		}

		public LayerController(string  title)
		{
			InitializeComponent();
			// Only clicks on the label toggle selection, and the label starts 34 pixels in from
			// the control's left edge.
			this._nameLabel.MouseDown += new MouseEventHandler(handleMouseDown);

			this._nameLabel.Text = title;


			_viewImage = imageList1.Images[0];
			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        //選択切り替え
		public void handleMouseDown(object sender, MouseEventArgs e) {
			
			// Each mouse down flips the state: White means unselected and Orange means selected.
			if(_selected){
				_selected = false;
				_nameLabel.BackColor = System.Drawing.Color.White;
			}else{
				_selected = true;
				_nameLabel.BackColor = System.Drawing.Color.Orange;
			}
			this.Refresh();
		}

		//属性
		public bool Selected
		{
			get
			{
				return _selected;
			}

			// Sets only the flag; the label colour stays as it was until the next click.
			set
			{
				_selected = value;
			}
		}


		public bool isVisible
		{
			get
			{
				return true;
			}

			set
			{
				
			}
		}

		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LayerController));
            this._nameLabel = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            this._nameLabel.BackColor = System.Drawing.Color.White;
            this._nameLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._nameLabel.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this._nameLabel.Location = new System.Drawing.Point(34, 0);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(230, 17);
            this._nameLabel.TabIndex = 2;
            this._nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._nameLabel});
            this.Name = "LayerController";
            this.Size = new System.Drawing.Size(264, 17);
            this.ResumeLayout(false);

        }

        //表示切り替え
		private void handleViewBtn(object sender, MouseEventArgs e) {
			// Flips the flag before notifying, so listeners see the new state.
			_visible = ! _visible;
			if(StatusChanged != null){
				this.StatusChanged(sender ,new EventArgs() );
			}
		}

		//編集切り替え
		private void handleEditBtn(object sender, MouseEventArgs e) {
			_editable = ! _editable;
			if(StatusChanged != null){
				this.StatusChanged(sender, new EventArgs() );
			}
		}

	}
	
	public class LayerPalette : System.Windows.Forms.Form
	{   
		private System.ComponentModel.Container components;   
		private System.Windows.Forms.Panel _layerPanel;   
		private System.Windows.Forms.Label _title;   
		public event EventHandler StatusChanged;   
		public int _count = 0;   
		public bool[] visible = new bool[100];


		public LayerPalette()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Every slot starts visible, and the array holds room for 100 rows.
			for(int i = 0; i < 100; i++)　visible[i] = true;
		} 
	  
		//
		// 使用されているリソースに後処理を実行します。
		//
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}  

		//layer追加   
		public void addLayer(LayerController lc ) {      
			_layerPanel.Controls.Add((System.Windows.Forms.Control)lc);      
 
			// Top docking stacks the rows vertically inside the auto-scrolling panel.
			lc.Dock = System.Windows.Forms.DockStyle.Top;      
			_layerPanel.Refresh();   
			lc.StatusChanged += new EventHandler(handleLayerController);
			lc.isVisible = true;
			_count++;
		}    
 
        private void InitializeComponent() {   
			this._layerPanel = new System.Windows.Forms.Panel();
			this._title = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _layerPanel
			// 
			this._layerPanel.AutoScroll = true;
			this._layerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._layerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._layerPanel.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this._layerPanel.Location = new System.Drawing.Point(0, 16);
			this._layerPanel.Name = "_layerPanel";
			this._layerPanel.Size = new System.Drawing.Size(194, 272);
			this._layerPanel.TabIndex = 2;
			// 
			// _title
			// 
			this._title.Dock = System.Windows.Forms.DockStyle.Top;
			this._title.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this._title.Name = "_title";
			this._title.Size = new System.Drawing.Size(194, 16);
			this._title.TabIndex = 3;
			this._title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LayerPalette
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(194, 288);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._layerPanel,
																		  this._title});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "LayerPalette";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "表示オプション";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.LayerPalette_Closing);
			this.ResumeLayout(false);
		}   
		private void LayerPalette_Closing(object sender, System.ComponentModel.CancelEventArgs e)    
		{     
			// Cancelling the close and hiding instead keeps the form and its rows alive for a
			// later Show.
			e.Cancel = true;
			this.Hide();   
		}           

		private void handleLayerController(object sender, System.EventArgs e)   
		{      
			for(int i = 0 ; i < this._layerPanel.Controls.Count; i++){
				// The cast assumes that every control added to the panel came through addLayer.
				LayerController lc = (LayerController)this._layerPanel.Controls[i];
				this.visible[i] = lc.isVisible;
			}
 
			if(this.StatusChanged != null){
				StatusChanged(sender, e);}   
 
		}

	}
	
}
