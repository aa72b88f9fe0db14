using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Properties;
using WeifenLuo.WinFormsUI.Docking;
                        
namespace RaltaTra.pre.LorbeVex.UI {
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	partial class InputToolDockContent {
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label camera_ok;
		private System.Windows.Forms.Label furniture_ok3;
		private System.Windows.Forms.Label furniture_ok2;
		private System.Windows.Forms.Label furniture_ok1;
		private System.Windows.Forms.Label pillar_ok3;
		private System.Windows.Forms.Label pillar_ok2;
		private System.Windows.Forms.Label pillar_ok1;
		private System.Windows.Forms.Label brace_ok3;
		private System.Windows.Forms.Label brace_ok2;
		private System.Windows.Forms.Label brace_ok1;
		private System.Windows.Forms.Label extwall_ok3;
		private System.Windows.Forms.Label extwall_ok2;
		private System.Windows.Forms.Label extwall_ok1;
		private System.Windows.Forms.Label window_ok3;
		private System.Windows.Forms.Label window_ok2;
		private System.Windows.Forms.Label window_ok1;
		private System.Windows.Forms.Label intwall_ok3;
		private System.Windows.Forms.Label intwall_ok2;
		private System.Windows.Forms.Label intwall_ok1;
		private System.Windows.Forms.Label room_ok3;
		private System.Windows.Forms.Label room_ok2;
		private System.Windows.Forms.Label room_ok1;
		private System.Windows.Forms.Label outline_ok3;
		private System.Windows.Forms.Label outline_ok2;
		private RadioButton2 camera;
		private RadioButton2 furniture;
		private RadioButton2 pillar;
		private RadioButton2 brace;
		private RadioButton2 extwall;
		private RadioButton2 window;
		private RadioButton2 intwall;
		private RadioButton2 room;
		private System.Windows.Forms.Label outline_ok1;
		private System.Windows.Forms.Label okhead3;
		private System.Windows.Forms.Label okhead2;
		private System.Windows.Forms.Label okhead1;
		private Label[] okhead;
		private Label[] outline_ok;
		private Label[] room_ok;
		private Label[] intwall_ok;
		private Label[] window_ok;
		private Label[] extwall_ok;
		private Label[] brace_ok;
		private Label[] pillar_ok;
		private Label[] furniture_ok;
		private RadioButton2 outline;
        private RadioButton2 street;
	
        /// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.camera_ok = new System.Windows.Forms.Label();
            this.furniture_ok3 = new System.Windows.Forms.Label();
            this.furniture_ok2 = new System.Windows.Forms.Label();
            this.furniture_ok1 = new System.Windows.Forms.Label();
            this.pillar_ok3 = new System.Windows.Forms.Label();
            this.pillar_ok2 = new System.Windows.Forms.Label();
            this.pillar_ok1 = new System.Windows.Forms.Label();
            this.brace_ok3 = new System.Windows.Forms.Label();
            this.brace_ok2 = new System.Windows.Forms.Label();
            this.brace_ok1 = new System.Windows.Forms.Label();
            this.extwall_ok3 = new System.Windows.Forms.Label();
            this.extwall_ok2 = new System.Windows.Forms.Label();
            this.extwall_ok1 = new System.Windows.Forms.Label();
            this.window_ok3 = new System.Windows.Forms.Label();
            this.window_ok2 = new System.Windows.Forms.Label();
            this.window_ok1 = new System.Windows.Forms.Label();
            this.intwall_ok3 = new System.Windows.Forms.Label();
            this.intwall_ok2 = new System.Windows.Forms.Label();
            this.intwall_ok1 = new System.Windows.Forms.Label();
            this.room_ok3 = new System.Windows.Forms.Label();
            this.room_ok2 = new System.Windows.Forms.Label();
            this.room_ok1 = new System.Windows.Forms.Label();
            this.outline_ok3 = new System.Windows.Forms.Label();
            this.outline_ok2 = new System.Windows.Forms.Label();
            this.camera = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.furniture = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.pillar = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.brace = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.extwall = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.window = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.intwall = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.room = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.outline_ok1 = new System.Windows.Forms.Label();
            this.okhead3 = new System.Windows.Forms.Label();
            this.okhead2 = new System.Windows.Forms.Label();
            this.okhead1 = new System.Windows.Forms.Label();
            this.outline = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.street = new RaltaTra.pre.LorbeVex.UI.RadioButton2();
            this.SuspendLayout();
            // 
            // camera_ok
            // 
            this.camera_ok.AutoSize = true;
            this.camera_ok.Location = new System.Drawing.Point(128, 403);
            this.camera_ok.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.camera_ok.Name = "camera_ok";
            this.camera_ok.Size = new System.Drawing.Size(41, 12);
            this.camera_ok.TabIndex = 129;
            this.camera_ok.Text = "未入力";
            this.camera_ok.Visible = false;
            // 
            // furniture_ok3
            // 
            this.furniture_ok3.AutoSize = true;
            this.furniture_ok3.Location = new System.Drawing.Point(254, 363);
            this.furniture_ok3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.furniture_ok3.Name = "furniture_ok3";
            this.furniture_ok3.Size = new System.Drawing.Size(41, 12);
            this.furniture_ok3.TabIndex = 128;
            this.furniture_ok3.Text = "未入力";
            this.furniture_ok3.Visible = false;
            // 
            // furniture_ok2
            // 
            this.furniture_ok2.AutoSize = true;
            this.furniture_ok2.Location = new System.Drawing.Point(192, 363);
            this.furniture_ok2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.furniture_ok2.Name = "furniture_ok2";
            this.furniture_ok2.Size = new System.Drawing.Size(41, 12);
            this.furniture_ok2.TabIndex = 127;
            this.furniture_ok2.Text = "未入力";
            this.furniture_ok2.Visible = false;
            // 
            // furniture_ok1
            // 
            this.furniture_ok1.AutoSize = true;
            this.furniture_ok1.Location = new System.Drawing.Point(128, 363);
            this.furniture_ok1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.furniture_ok1.Name = "furniture_ok1";
            this.furniture_ok1.Size = new System.Drawing.Size(41, 12);
            this.furniture_ok1.TabIndex = 126;
            this.furniture_ok1.Text = "未入力";
            this.furniture_ok1.Visible = false;
            // 
            // pillar_ok3
            // 
            this.pillar_ok3.AutoSize = true;
            this.pillar_ok3.Location = new System.Drawing.Point(254, 287);
            this.pillar_ok3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.pillar_ok3.Name = "pillar_ok3";
            this.pillar_ok3.Size = new System.Drawing.Size(41, 12);
            this.pillar_ok3.TabIndex = 125;
            this.pillar_ok3.Text = "未入力";
            // 
            // pillar_ok2
            // 
            this.pillar_ok2.AutoSize = true;
            this.pillar_ok2.Location = new System.Drawing.Point(192, 287);
            this.pillar_ok2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.pillar_ok2.Name = "pillar_ok2";
            this.pillar_ok2.Size = new System.Drawing.Size(41, 12);
            this.pillar_ok2.TabIndex = 124;
            this.pillar_ok2.Text = "未入力";
            // 
            // pillar_ok1
            // 
            this.pillar_ok1.AutoSize = true;
            this.pillar_ok1.Location = new System.Drawing.Point(128, 287);
            this.pillar_ok1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.pillar_ok1.Name = "pillar_ok1";
            this.pillar_ok1.Size = new System.Drawing.Size(41, 12);
            this.pillar_ok1.TabIndex = 123;
            this.pillar_ok1.Text = "未入力";
            // 
            // brace_ok3
            // 
            this.brace_ok3.AutoSize = true;
            this.brace_ok3.Location = new System.Drawing.Point(254, 207);
            this.brace_ok3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.brace_ok3.Name = "brace_ok3";
            this.brace_ok3.Size = new System.Drawing.Size(41, 12);
            this.brace_ok3.TabIndex = 122;
            this.brace_ok3.Text = "未入力";
            // 
            // brace_ok2
            // 
            this.brace_ok2.AutoSize = true;
            this.brace_ok2.Location = new System.Drawing.Point(192, 207);
            this.brace_ok2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.brace_ok2.Name = "brace_ok2";
            this.brace_ok2.Size = new System.Drawing.Size(41, 12);
            this.brace_ok2.TabIndex = 121;
            this.brace_ok2.Text = "未入力";
            // 
            // brace_ok1
            // 
            this.brace_ok1.AutoSize = true;
            this.brace_ok1.Location = new System.Drawing.Point(128, 207);
            this.brace_ok1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.brace_ok1.Name = "brace_ok1";
            this.brace_ok1.Size = new System.Drawing.Size(41, 12);
            this.brace_ok1.TabIndex = 120;
            this.brace_ok1.Text = "未入力";
            // 
            // extwall_ok3
            // 
            this.extwall_ok3.AutoSize = true;
            this.extwall_ok3.Location = new System.Drawing.Point(254, 167);
            this.extwall_ok3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.extwall_ok3.Name = "extwall_ok3";
            this.extwall_ok3.Size = new System.Drawing.Size(41, 12);
            this.extwall_ok3.TabIndex = 119;
            this.extwall_ok3.Text = "未入力";
            // 
            // extwall_ok2
            // 
            this.extwall_ok2.AutoSize = true;
            this.extwall_ok2.Location = new System.Drawing.Point(192, 167);
            this.extwall_ok2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.extwall_ok2.Name = "extwall_ok2";
            this.extwall_ok2.Size = new System.Drawing.Size(41, 12);
            this.extwall_ok2.TabIndex = 118;
            this.extwall_ok2.Text = "未入力";
            // 
            // extwall_ok1
            // 
            this.extwall_ok1.AutoSize = true;
            this.extwall_ok1.Location = new System.Drawing.Point(128, 167);
            this.extwall_ok1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.extwall_ok1.Name = "extwall_ok1";
            this.extwall_ok1.Size = new System.Drawing.Size(41, 12);
            this.extwall_ok1.TabIndex = 117;
            this.extwall_ok1.Text = "未入力";
            // 
            // window_ok3
            // 
            this.window_ok3.AutoSize = true;
            this.window_ok3.Location = new System.Drawing.Point(254, 247);
            this.window_ok3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.window_ok3.Name = "window_ok3";
            this.window_ok3.Size = new System.Drawing.Size(41, 12);
            this.window_ok3.TabIndex = 116;
            this.window_ok3.Text = "未入力";
            // 
            // window_ok2
            // 
            this.window_ok2.AutoSize = true;
            this.window_ok2.Location = new System.Drawing.Point(192, 247);
            this.window_ok2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.window_ok2.Name = "window_ok2";
            this.window_ok2.Size = new System.Drawing.Size(41, 12);
            this.window_ok2.TabIndex = 115;
            this.window_ok2.Text = "未入力";
            // 
            // window_ok1
            // 
            this.window_ok1.AutoSize = true;
            this.window_ok1.Location = new System.Drawing.Point(128, 247);
            this.window_ok1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.window_ok1.Name = "window_ok1";
            this.window_ok1.Size = new System.Drawing.Size(41, 12);
            this.window_ok1.TabIndex = 114;
            this.window_ok1.Text = "未入力";
            // 
            // intwall_ok3
            // 
            this.intwall_ok3.AutoSize = true;
            this.intwall_ok3.Location = new System.Drawing.Point(254, 127);
            this.intwall_ok3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.intwall_ok3.Name = "intwall_ok3";
            this.intwall_ok3.Size = new System.Drawing.Size(41, 12);
            this.intwall_ok3.TabIndex = 113;
            this.intwall_ok3.Text = "未入力";
            // 
            // intwall_ok2
            // 
            this.intwall_ok2.AutoSize = true;
            this.intwall_ok2.Location = new System.Drawing.Point(192, 127);
            this.intwall_ok2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.intwall_ok2.Name = "intwall_ok2";
            this.intwall_ok2.Size = new System.Drawing.Size(41, 12);
            this.intwall_ok2.TabIndex = 112;
            this.intwall_ok2.Text = "未入力";
            // 
            // intwall_ok1
            // 
            this.intwall_ok1.AutoSize = true;
            this.intwall_ok1.Location = new System.Drawing.Point(128, 127);
            this.intwall_ok1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.intwall_ok1.Name = "intwall_ok1";
            this.intwall_ok1.Size = new System.Drawing.Size(41, 12);
            this.intwall_ok1.TabIndex = 111;
            this.intwall_ok1.Text = "未入力";
            // 
            // room_ok3
            // 
            this.room_ok3.AutoSize = true;
            this.room_ok3.Location = new System.Drawing.Point(254, 87);
            this.room_ok3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.room_ok3.Name = "room_ok3";
            this.room_ok3.Size = new System.Drawing.Size(41, 12);
            this.room_ok3.TabIndex = 110;
            this.room_ok3.Text = "未入力";
            // 
            // room_ok2
            // 
            this.room_ok2.AutoSize = true;
            this.room_ok2.Location = new System.Drawing.Point(192, 87);
            this.room_ok2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.room_ok2.Name = "room_ok2";
            this.room_ok2.Size = new System.Drawing.Size(41, 12);
            this.room_ok2.TabIndex = 109;
            this.room_ok2.Text = "未入力";
            // 
            // room_ok1
            // 
            this.room_ok1.AutoSize = true;
            this.room_ok1.Location = new System.Drawing.Point(128, 87);
            this.room_ok1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.room_ok1.Name = "room_ok1";
            this.room_ok1.Size = new System.Drawing.Size(41, 12);
            this.room_ok1.TabIndex = 108;
            this.room_ok1.Text = "未入力";
            // 
            // outline_ok3
            // 
            this.outline_ok3.AutoSize = true;
            this.outline_ok3.Location = new System.Drawing.Point(254, 47);
            this.outline_ok3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.outline_ok3.Name = "outline_ok3";
            this.outline_ok3.Size = new System.Drawing.Size(41, 12);
            this.outline_ok3.TabIndex = 107;
            this.outline_ok3.Text = "未入力";
            // 
            // outline_ok2
            // 
            this.outline_ok2.AutoSize = true;
            this.outline_ok2.Location = new System.Drawing.Point(192, 47);
            this.outline_ok2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.outline_ok2.Name = "outline_ok2";
            this.outline_ok2.Size = new System.Drawing.Size(41, 12);
            this.outline_ok2.TabIndex = 106;
            this.outline_ok2.Text = "未入力";
            // 
            // camera
            // 
            this.camera.Appearance = System.Windows.Forms.Appearance.Button;
            this.camera.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.camera1;
            this.camera.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.camera.Location = new System.Drawing.Point(14, 395);
            this.camera.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.camera.Name = "camera";
            this.camera.Size = new System.Drawing.Size(99, 26);
            this.camera.TabIndex = 105;
            this.camera.Text = "カメラアングル";
            this.camera.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.camera.UseVisualStyleBackColor = true;
            this.camera.Visible = false;
            this.camera.Click += new System.EventHandler(this.camera_CheckedChanged);
            // 
            // furniture
            // 
            this.furniture.Appearance = System.Windows.Forms.Appearance.Button;
            this.furniture.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.funiture1;
            this.furniture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.furniture.Location = new System.Drawing.Point(14, 355);
            this.furniture.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.furniture.Name = "furniture";
            this.furniture.Size = new System.Drawing.Size(99, 26);
            this.furniture.TabIndex = 104;
            this.furniture.Text = "家具";
            this.furniture.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.furniture.UseVisualStyleBackColor = true;
            this.furniture.Visible = false;
            this.furniture.Click += new System.EventHandler(this.furniture_CheckedChanged);
            // 
            // pillar
            // 
            this.pillar.Appearance = System.Windows.Forms.Appearance.Button;
            this.pillar.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.pillar1;
            this.pillar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pillar.Location = new System.Drawing.Point(14, 279);
            this.pillar.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pillar.Name = "pillar";
            this.pillar.Size = new System.Drawing.Size(99, 26);
            this.pillar.TabIndex = 103;
            this.pillar.Text = "柱";
            this.pillar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.pillar.UseVisualStyleBackColor = true;
            this.pillar.Click += new System.EventHandler(this.pillar_CheckedChanged);
            // 
            // brace
            // 
            this.brace.Appearance = System.Windows.Forms.Appearance.Button;
            this.brace.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.brace1;
            this.brace.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.brace.Location = new System.Drawing.Point(14, 199);
            this.brace.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.brace.Name = "brace";
            this.brace.Size = new System.Drawing.Size(99, 26);
            this.brace.TabIndex = 102;
            this.brace.Text = "筋かい";
            this.brace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.brace.UseVisualStyleBackColor = true;
            this.brace.Click += new System.EventHandler(this.brace_CheckedChanged);
            // 
            // extwall
            // 
            this.extwall.Appearance = System.Windows.Forms.Appearance.Button;
            this.extwall.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.extWall1;
            this.extwall.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.extwall.Location = new System.Drawing.Point(14, 159);
            this.extwall.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.extwall.Name = "extwall";
            this.extwall.Size = new System.Drawing.Size(99, 26);
            this.extwall.TabIndex = 101;
            this.extwall.Text = "面材要素";
            this.extwall.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.extwall.UseVisualStyleBackColor = true;
            this.extwall.Click += new System.EventHandler(this.extwall_CheckedChanged);
            // 
            // window
            // 
            this.window.Appearance = System.Windows.Forms.Appearance.Button;
            this.window.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.window1;
            this.window.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.window.Location = new System.Drawing.Point(14, 239);
            this.window.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.window.Name = "window";
            this.window.Size = new System.Drawing.Size(99, 26);
            this.window.TabIndex = 100;
            this.window.Text = "窓・ドア";
            this.window.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.window.UseVisualStyleBackColor = true;
            this.window.Click += new System.EventHandler(this.window_CheckedChanged);
            // 
            // intwall
            // 
            this.intwall.Appearance = System.Windows.Forms.Appearance.Button;
            this.intwall.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.intwall1;
            this.intwall.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.intwall.Location = new System.Drawing.Point(14, 119);
            this.intwall.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.intwall.Name = "intwall";
            this.intwall.Size = new System.Drawing.Size(99, 26);
            this.intwall.TabIndex = 99;
            this.intwall.Text = "間仕切り";
            this.intwall.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.intwall.UseVisualStyleBackColor = true;
            this.intwall.Click += new System.EventHandler(this.intwall_CheckedChanged);
            // 
            // room
            // 
            this.room.Appearance = System.Windows.Forms.Appearance.Button;
            this.room.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.room1;
            this.room.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.room.Location = new System.Drawing.Point(14, 79);
            this.room.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.room.Name = "room";
            this.room.Size = new System.Drawing.Size(99, 26);
            this.room.TabIndex = 98;
            this.room.Text = "用途(部屋)";
            this.room.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.room.UseVisualStyleBackColor = true;
            this.room.Click += new System.EventHandler(this.room_Click);
            // 
            // outline_ok1
            // 
            this.outline_ok1.AutoSize = true;
            this.outline_ok1.Location = new System.Drawing.Point(128, 47);
            this.outline_ok1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.outline_ok1.Name = "outline_ok1";
            this.outline_ok1.Size = new System.Drawing.Size(41, 12);
            this.outline_ok1.TabIndex = 97;
            this.outline_ok1.Text = "未入力";
            // 
            // okhead3
            // 
            this.okhead3.AutoSize = true;
            this.okhead3.Location = new System.Drawing.Point(264, 17);
            this.okhead3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.okhead3.Name = "okhead3";
            this.okhead3.Size = new System.Drawing.Size(23, 12);
            this.okhead3.TabIndex = 96;
            this.okhead3.Text = "3階";
            // 
            // okhead2
            // 
            this.okhead2.AutoSize = true;
            this.okhead2.Location = new System.Drawing.Point(200, 17);
            this.okhead2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.okhead2.Name = "okhead2";
            this.okhead2.Size = new System.Drawing.Size(23, 12);
            this.okhead2.TabIndex = 95;
            this.okhead2.Text = "2階";
            // 
            // okhead1
            // 
            this.okhead1.AutoSize = true;
            this.okhead1.Location = new System.Drawing.Point(138, 17);
            this.okhead1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.okhead1.Name = "okhead1";
            this.okhead1.Size = new System.Drawing.Size(23, 12);
            this.okhead1.TabIndex = 94;
            this.okhead1.Text = "1階";
            // 
            // outline
            // 
            this.outline.Appearance = System.Windows.Forms.Appearance.Button;
            this.outline.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.outline1;
            this.outline.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.outline.Location = new System.Drawing.Point(14, 39);
            this.outline.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.outline.Name = "outline";
            this.outline.Size = new System.Drawing.Size(99, 26);
            this.outline.TabIndex = 93;
            this.outline.Text = "外周(ライン)";
            this.outline.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.outline.UseVisualStyleBackColor = true;
            this.outline.Click += new System.EventHandler(this.outline_Click);
            // 
            // street
            // 
            this.street.Appearance = System.Windows.Forms.Appearance.Button;
            this.street.Image = global::RaltaTra.pre.LorbeVex.Properties.Resources.street1;
            this.street.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.street.Location = new System.Drawing.Point(14, 318);
            this.street.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.street.Name = "street";
            this.street.Size = new System.Drawing.Size(99, 26);
            this.street.TabIndex = 103;
            this.street.Text = "通り芯";
            this.street.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.street.UseVisualStyleBackColor = true;
            this.street.Click += new System.EventHandler(this.street_CheckedChanged);
            // 
            // InputToolDockContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 430);
            this.Controls.Add(this.camera_ok);
            this.Controls.Add(this.furniture_ok3);
            this.Controls.Add(this.furniture_ok2);
            this.Controls.Add(this.furniture_ok1);
            this.Controls.Add(this.pillar_ok3);
            this.Controls.Add(this.pillar_ok2);
            this.Controls.Add(this.pillar_ok1);
            this.Controls.Add(this.brace_ok3);
            this.Controls.Add(this.brace_ok2);
            this.Controls.Add(this.brace_ok1);
            this.Controls.Add(this.extwall_ok3);
            this.Controls.Add(this.extwall_ok2);
            this.Controls.Add(this.extwall_ok1);
            this.Controls.Add(this.window_ok3);
            this.Controls.Add(this.window_ok2);
            this.Controls.Add(this.window_ok1);
            this.Controls.Add(this.intwall_ok3);
            this.Controls.Add(this.intwall_ok2);
            this.Controls.Add(this.intwall_ok1);
            this.Controls.Add(this.room_ok3);
            this.Controls.Add(this.room_ok2);
            this.Controls.Add(this.room_ok1);
            this.Controls.Add(this.outline_ok3);
            this.Controls.Add(this.outline_ok2);
            this.Controls.Add(this.camera);
            this.Controls.Add(this.furniture);
            this.Controls.Add(this.street);
            this.Controls.Add(this.pillar);
            this.Controls.Add(this.brace);
            this.Controls.Add(this.extwall);
            this.Controls.Add(this.window);
            this.Controls.Add(this.intwall);
            this.Controls.Add(this.room);
            this.Controls.Add(this.outline_ok1);
            this.Controls.Add(this.okhead3);
            this.Controls.Add(this.okhead2);
            this.Controls.Add(this.okhead1);
            this.Controls.Add(this.outline);
            this.Name = "InputToolDockContent";
            this.Text = "入力メニュー";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
		
	}

}
