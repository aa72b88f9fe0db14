/*
 * Draws a vertical ruler strip for an InputPanel owner. The background, the Module-spaced ticks,
 * the rotated coordinate labels and the circled index captions are rendered into an off-screen
 * bitmap, which OnPaint copies to the screen. World y maps to the pixel row scale*(worldTop - y),
 * so the top of the world window is row 0. Assigning Owner subscribes to its PointerMoved event,
 * and each pointer move then restores the bitmap and overlays a dotted red line at the pointer's
 * row. The grid part is drawn only when an owner is set and is in View2D mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Cad
{
	public class VRuler : UserControl
	{
		private System.ComponentModel.Container components;
        InputPanel _owner;

		public Bitmap bitmap;
		public Graphics defaultGraphics;
		
		private	Color _gridColor = Color.Black;
		private	Color _coordinateColor = Color.Red;
        /// <summary>
        /// Width in pixels of the white label strip, which sits 2 pixels in from the right edge.
        /// </summary>
        private int _canvasWidth = 15;
		private	Color _streetColor = Color.FromArgb(255, 202, 10, 59);

		public VRuler()
		{
			InitializeComponent();
            _owner = null;
			// The first bitmap uses the size set by InitializeComponent, and handleResize replaces
			// it.
			bitmap 	= new Bitmap(this.Size.Width, this.Size.Height);
			defaultGraphics = Graphics.FromImage(bitmap);
			defaultGraphics.Clear(this.BackColor);
		}

		protected override void Dispose(bool disposing)
		{
			// 컨테이너가 잘 정리되도록 사용하십시오.
			if( disposing ){
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        // 눈금 그리기
		private void drawBackGround(Graphics g)
		{
			// The strip's left edge is Width - _canvasWidth - 2, for example 40 - 15 - 2 = 23 for
			// a 40-pixel-wide ruler.
			g.FillRectangle(new SolidBrush(Color.White),
					this.Width - _canvasWidth - 2, 0, _canvasWidth, this.Height);
			g.DrawRectangle(new Pen(Color.Black),
					this.Width - _canvasWidth - 2, 0, _canvasWidth, this.Height);
		}
		private void drawGrid(Graphics g)
		{
			// The grid needs the owner's world window, scale and module, and nothing beyond the
			// background is drawn outside View2D.
			if(_owner != null){
				if( _owner.ViewMode == ViewModes.View2D ){
				    // 안티 엘리어 닝이 처리되도록
				    g.SmoothingMode = SmoothingMode.AntiAlias;
				    Pen pen = new Pen(_gridColor);
				    //세계좌표 확인
				    _owner._worldWindow.left();
				    double worldTop	= _owner._worldWindow.top();
				    double worldBtm	= _owner._worldWindow.bottom();
				    double scale	= _owner.Scale;
				    double mod	= _owner.Module;
				    int n;
				    double uSize;
				    StringFormat sf;

				    // Minor ticks walk up from y = 0 in Module steps, so every tick lands on a
				    // multiple of Module. Each is a 2-pixel mark at the right edge, at row
				    // scale*(worldTop - y). For example, scale 2, worldTop 100 and y 30 give row
				    // 140.
				    double y = 0;
				    while(y < worldTop){
					    int n_y = (int)(-scale * y + scale * worldTop);
                        g.DrawLine(pen, this.Width-4, n_y, this.Width-2, n_y);
					    y += mod;
				    }
				    y = 0;
				    // Same mapping for the negative side, stepping down by Module while y stays
				    // above worldBtm.
				    while(y > worldBtm){
					    int n_y = (int)(-scale * y + scale * worldTop);
					    g.DrawLine(pen, this.Width-4, n_y, this.Width-2, n_y);
					    y -= mod;
				    }

				    // n is the smallest whole number of modules spanning at least 120 pixels. For
				    // example, scale 2 and module 10 give ceil(120/20) = 6, so labels fall every
				    // 60 world units. The guard keeps n at least 1.
				    n = (int)Math.Ceiling(120/(scale*mod));
				    if(n <= 0) 	n = 1;
				    uSize = n * mod;

				    sf = new StringFormat();
				    sf.Alignment = StringAlignment.Near;
				    sf.LineAlignment = StringAlignment.Center;

				    // Each label is drawn in a frame moved to the strip's left edge at the label
				    // row and rotated -90 degrees, so the 50-by-_canvasWidth text box runs upward
				    // along the strip. ResetTransform restores the identity before the next label,
				    // and the label text is y truncated to an int.
				    y = 0;
				    while(y > worldBtm){
					    float y_pos = (int)(-scale * y + scale * worldTop);
					    int coordinate = (int)y;
					    g.TranslateTransform(this.Width - _canvasWidth-2, y_pos);
					    g.RotateTransform(-90f);
					    g.DrawLine(pen, 0, 0, 0, _canvasWidth);
					    RectangleF rectF = new RectangleF(0, 0, 50, _canvasWidth);
					    g.DrawString(coordinate.ToString(), new Font("Arial", 7), Brushes.Black, rectF, sf);
					    g.ResetTransform();

					    y -= uSize;
				    }
				    y = 0;
				    while(y < worldTop){
					    float y_pos = (int)(-scale * y + scale * worldTop);
					    int coordinate = (int)y;
					    g.TranslateTransform(this.Width-_canvasWidth-2, y_pos);
					    g.RotateTransform(-90f);
					    g.DrawLine(pen, 0, 0, 0, _canvasWidth);
					    RectangleF rectF = new RectangleF(0, 0, 50, _canvasWidth);
					    g.DrawString(coordinate.ToString(), new Font("Arial", 7), Brushes.Black, rectF, sf);
					    g.ResetTransform();

					    y += uSize;
				    }

				    // Circled captions sit left of the strip at the label rows from y = 0 upward.
				    // They read Y0, Yn, Y2n and so on, for example Y0, Y6, Y12 when n = 6, and the
				    // radius is 0.46 of the width left of the strip.
				    int tmpCnt = 0;
				    sf.Alignment = StringAlignment.Center;

				    y = 0;
				    while(y < worldTop){
					    float yPos = (int)(-scale * y + scale * worldTop);
					    g.TranslateTransform((this.Width-_canvasWidth-2)/2, yPos);
					    int radius = (int)(0.46 * (this.Width - _canvasWidth-2));
					    RectangleF rect = new RectangleF(-radius, -radius, 2*radius, 2*radius);
					    g.DrawEllipse(new Pen(_streetColor), rect);
					    string tmp = "Y" + tmpCnt;
					    g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
					    Font f = new Font(SystemFonts.DefaultFont.FontFamily, 8, FontStyle.Bold);
					    // Widens the text box by 10 pixels on each side and moves it 2 pixels down
					    // so the centred caption fits across the circle.
					    rect.X -= 10;
					    rect.Width += 20;
					    rect.Y += 2;
					    g.DrawString(tmp, f, new SolidBrush(_streetColor), rect, sf);
					    g.ResetTransform();

					    tmpCnt += n;
					    y += uSize;
				    }
                    return;
                }
            }
		}


		#region handle methods
		private void drawAll()
		{
			drawBackGround(defaultGraphics);
			drawGrid(defaultGraphics);
			return;
		}
		/// <summary>
		/// At zero width or height the old bitmap is kept, because a Bitmap cannot have a zero
		/// dimension. The graphics object is still recreated over it and the ruler redrawn.
		/// </summary>
		private void handleResize(object sender, EventArgs e)
		{ 
			if( Height > 0 && Width > 0 )
				bitmap = new Bitmap(Size.Width, Size.Height);
			defaultGraphics = Graphics.FromImage(bitmap);
			defaultGraphics.Clear(BackColor);
			this.drawAll();

			return;
		}
		/// <summary>
		/// Redraws the whole ruler into the bitmap on every paint and then copies it. The pointer
		/// line is not in the bitmap, so a paint removes it until the next pointer move.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			defaultGraphics.Clear(this.BackColor);
			this.drawAll();

			g.DrawImage(bitmap, 0, 0);
			return;
		}
		#endregion

		#region public properties
		/// <summary>
		/// Setting a non-null owner subscribes handlePointerMove to its PointerMoved event and
		/// refreshes, so the grid is drawn with that owner's world window.
		/// </summary>
		public InputPanel Owner
		{
			get{ return _owner; }
			set
			{ 
				_owner = value;
				if(_owner != null){
					_owner.PointerMoved += new PointerMovedHandler(handlePointerMove);
					Refresh();
				}
			}
		}
		#endregion

		#region private functions
		/// <summary>
		/// Draws straight onto the control. Copying the cached bitmap first erases the previous
		/// pointer line, and then a dotted 1-on, 1-off red line crosses the strip at point.Y, used
		/// as a pixel row.
		/// </summary>
		private void handlePointerMove(object sender, PointF point)
		{
            Graphics g = this.CreateGraphics();
            g.DrawImage(bitmap, 0, 0);
            Pen pen = new Pen(Color.Red);
            pen.DashPattern = new float[] { 1, 1 };
            g.DrawLine(pen, this.Width - _canvasWidth - 2, point.Y, this.Width - 2, point.Y);
		    g.Dispose();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            this.Name = "VRuler";
            this.Size = new Size(432, 16);
            this.Resize += new EventHandler(handleResize);
            this.ResumeLayout(false);
		}
		#endregion
	}
}
