/*
 * Defines the base contract that interactive drawing tools implement, a horizontal ruler control
 * that paints world-coordinate ticks, labels and numbered circles for an InputPanel, and an event
 * argument that carries lists of created, deleted and changed glyphs. A tool collects points
 * through AddPoint, draws its in-progress state, builds glyphs with MakeGlyph and raises
 * InputFinish through CallFinish. The ruler draws into its own bitmap and copies it to the screen
 * on paint. It also draws a pointer line directly on each PointerMoved event from its owner. The
 * ruler shows ticks and labels only after Owner is set and the owner is in 2D view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Geometry;

namespace Cad
{
	#region CadTool 基底クラス
	//テンプレートメソッドパターン
	//テンプレートメソッド中で呼ばれる処理のインターフェースを定義
	//通常はAbstractクラスの形で表現される
	public abstract class CadTool
	{
		public abstract bool IsPlaceable( Point2D p, CadDocument document );
		public abstract bool IsPlaceable( Glyph g, CadDocument document );
		public abstract AddPointStatus AddPoint( Point2D p, CadDocument document );

		public abstract void RemovePoint();

		public abstract void RemoveAll();

		public abstract Point2D StartPoint {
			get;
		}
		//テンプレートメソッド 描画プロセス処理のひな形
		//generic definition
		//>미리보기 처리의 템플릿 메서드
		public abstract void DrawRubberBand( Graphics g, Point p1, Point p2 );   //사각형 미리보기

		public abstract void DrawProcess( Graphics g, float scale, int ox, int oy ); //임시선 그리기

		public abstract void DrawPreview(Graphics g, double scale, int ox, int oy, int cx, int cy, Point2D cp); // 모든 원지도 그리기

		public abstract Glyph[] MakeGlyph();

		/// <summary>
		/// MemberwiseClone makes a shallow copy, so the clone shares the same CadDocument reference
		/// and the same InputFinish subscribers as the original.
		/// </summary>
		public virtual CadTool Clone()
		{
			return (CadTool)MemberwiseClone();
		}
		public abstract string Name {
			get;
		}

		public virtual Glyph Dummy {
			set { }
			get { return null; }
		}

		public abstract Control HintPanel {
			get;
		}

        public abstract bool IsGridSnap
        {
            get;
        }
        public abstract bool IsStartPointSnap
        {
            get;
        }
		protected bool _isPlaceable;
		protected bool _orthogonalInput;

		protected CadDocument _cadDocument;

		public event EventHandler InputFinish;

		/// <summary>
		/// Raises InputFinish with an empty EventArgs, passing the given sender rather than this
		/// tool; nothing happens when no handler is attached.
		/// </summary>
		protected virtual void CallFinish(object sender){
			if(InputFinish != null){
				InputFinish(sender,new EventArgs());
			}
		}

		/// <summary>
		/// Detaches every subscriber at once by clearing the event's delegate field.
		/// </summary>
		public void RemoveHandler(){
			if(InputFinish != null){
				InputFinish = null;
			}
		}

		public void SetPlaceable(bool b)
		{
			_isPlaceable = b;
		}
		public bool OrthogonalInput
		{
			get
			{
				return _orthogonalInput;
			}
			set	
			{
				_orthogonalInput = value;
			}
		}
		public virtual CadDocument CadDocument
		{
			set{
				_cadDocument = value;
			}
			get{
				return _cadDocument;
			}
		}

		/// <summary>
		/// The aliases share values: PlaceFirstPoint equals True, Added equals Finish, and Through,
		/// Invalid and Error all equal False, so callers cannot tell those three apart.
		/// </summary>
		public enum AddPointStatus
		{
			True,
			False,
			Finish,
			PlaceFirstPoint = True,
			Added = Finish,
			Through = False,
			Invalid = False,
			Error = False
		}
			
	}
	#endregion

	public class HRuler : UserControl
	{
		private System.ComponentModel.Container components;

		private InputPanel _owner;
		//マウスポインタ移動追跡用ビットマップへのハンドル
		public Bitmap bitmap;
		//全体ビットマップへのハンドル
		public Graphics defaultGraphics;

		private Color _gridColor = Color.Black;
		private Color _coordinateColor = Color.Red;
		private Color _streetColor = Color.FromArgb(255, 202, 10, 59);

		private int _canvasHeight = 15;

		/// <summary>
		/// The bitmap is sized from the designer size set in InitializeComponent (432 by 16),
		/// before any resize happens.
		/// </summary>
		public HRuler() {
			InitializeComponent();
			_owner = null;
			//NOTICE OwnerがSetされるまでは、Ownerとのワールド座標系の整合性がとれていないので注意
			bitmap = new Bitmap( this.Size.Width, this.Size.Height );
			defaultGraphics = Graphics.FromImage(bitmap);
			defaultGraphics.Clear(this.BackColor);
		}

		protected override void Dispose(bool disposing){
			if(disposing){
				if(components!=null){
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//背景を描画する
		private void drawBackGround( Graphics g )
		{
			// The white strip lies along the bottom edge, starting at Height minus the 15 pixel
			// canvas height minus 2.
			g.FillRectangle(new SolidBrush(Color.White),0, (this.Height - _canvasHeight - 2), this.Width, _canvasHeight);
			g.DrawRectangle(new Pen(Color.Black),0, (this.Height - _canvasHeight - 2), this.Width, _canvasHeight);
		}

		private void drawGrid( Graphics g )
		{
			// Ticks, labels and circles appear only once an owner is set and in the 2D view;
			// otherwise only the background strip is drawn.
			if(_owner != null && _owner.ViewMode == ViewModes.View2D) {
				g.SmoothingMode = SmoothingMode.AntiAlias;
				Pen pen = new Pen(_gridColor);
				// World x maps to pixel x as scale times (x minus left); the ruler only uses the
				// horizontal extent of the owner's world window.
				double left = _owner._worldWindow.left();
				double top = _owner._worldWindow.top();
				double right = _owner._worldWindow.right();
				double scale = _owner.Scale;
				double module = _owner.Module;

				int labelSkipCnt ; //-2016.08.25- 부동소수점 오류 해결

				double labelStep; //label이 그려질 step -2016.08.25-

				//상측 그리드 및 라벨 그리기
				for(double dwPosX=0; dwPosX<right; dwPosX += module){
					int x = (int)(scale * dwPosX - scale*left);
					g.DrawLine(pen, x, (Height - 4), x, (Height-2));
				}
				//좌측 그리드 및 라벨 그리기
				for(double dwNegX=0; dwNegX>left; dwNegX -= module)
				{
					int x = (int)(scale * dwNegX  - scale*left);
					g.DrawLine(pen, x, (Height - 4), x, (Height-2));
				}

                // Labels are spaced at least about 120 pixels apart, in whole multiples of module;
                // for example, scale 2 and module 10 give ceil(120/20) = 6, so a label every 60
                // world units.
                labelSkipCnt = (int)Math.Ceiling(120 / (scale * module)); //120pixel단위로 한번만 그리기.
				if(labelSkipCnt <= 0) { labelSkipCnt = 1; }
                labelStep = labelSkipCnt * module;

				//상단 라벨 그리기
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Center;

				// Each label shows the world x truncated to an integer and is drawn to the right
				// of its tick in a 50 pixel wide box.
				for(double dwPosX=0; dwPosX<right; dwPosX += labelStep){
					int cx = (int)(scale * dwPosX - scale*left);
					int labelCd = (int)dwPosX;

					g.DrawLine(pen, cx , Height - (_canvasHeight + 2) , cx , Height - 2);
					RectangleF lkRect = new RectangleF( cx, (this.Height - _canvasHeight - 2), 50, _canvasHeight);
					g.DrawString(labelCd.ToString() ,new Font("Arial",7), Brushes.Black,lkRect, sf);
				}

				//하단 라벨 그리기
				for(double dwNegX=0; dwNegX>left; dwNegX -= labelStep)
				{
					// When left is below zero and right above it, both label loops start at 0, so
					// the origin label is drawn twice at the same place.
					int cx = (int)(scale * dwNegX  - scale*left);
					int labelCd = (int)dwNegX;

					g.DrawLine(pen, cx , Height - (_canvasHeight + 2), cx , Height - 2);
					RectangleF lkRect = new RectangleF( cx, (this.Height - _canvasHeight - 2), 50, _canvasHeight);
					g.DrawString(labelCd.ToString() ,new Font("Arial",7), Brushes.Black, lkRect, sf);
				}

				sf.Alignment = StringAlignment.Center;

				//좌표계 원 그리기
				int cnt = 0;
				// Circles are drawn only from zero toward the right, above the strip, with a
				// radius of 0.46 of the space left above it.
				for(double dwPosX=0; dwPosX<right; dwPosX += labelStep){
					int ddx = (int)(scale * dwPosX - scale*left);

					// Translating to the circle centre lets the ellipse and its text use
					// coordinates around (0,0).
					g.TranslateTransform(ddx , (Height - _canvasHeight - 2)/2 );

					int radius = (int)(0.46*(Height-_canvasHeight-2));
					RectangleF ddRect = new RectangleF( -radius, -radius ,  radius*2, radius*2);
					g.DrawEllipse(new Pen(_streetColor), ddRect );

					string ddLabel = "X"+ cnt.ToString();

                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    System.Drawing.Font labelFont = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 8, System.Drawing.FontStyle.Bold);
					// The text box is widened by 20 and moved left by 10, so it stays centred on
					// the circle while leaving room for longer labels.
					ddRect.X -= 10;
					ddRect.Width += 20;
					ddRect.Y += 2;
					g.DrawString(ddLabel, labelFont, new SolidBrush(_streetColor) ,ddRect, sf);
                    // Each TranslateTransform adds to the previous one, so without this reset
                    // every later circle would be shifted further.
                    g.ResetTransform(); // Transform 리셋

					// Circles are numbered in module steps from zero; with labelSkipCnt 6 they
					// read X0, X6, X12.
					cnt += labelSkipCnt;
				}
			} //-- if(_ownerViewMode == 설계면위)
		}

		private void drawAll()
		{
			drawBackGround(defaultGraphics);
			drawGrid(defaultGraphics);
		}

		/// <summary>
		/// A new bitmap is made only when both sides are positive; on a zero-sized resize, the old
		/// bitmap is kept and redrawn.
		/// </summary>
		private void handleResize(object sender, EventArgs e)
		{
			if (this.Height > 0 && this.Width > 0)
			{
				bitmap = new Bitmap( this.Size.Width, this.Size.Height );
			}
			defaultGraphics = Graphics.FromImage(bitmap);
			defaultGraphics.Clear(this.BackColor);
			drawAll();
		}

		/// <summary>
		/// The whole bitmap is cleared and repainted on every paint, and this also erases any
		/// pointer line drawn earlier.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			defaultGraphics.Clear( this.BackColor );
			drawAll();
			g.DrawImage(bitmap, 0, 0);
		}


		/// <summary>
		/// Setting an owner subscribes to its PointerMoved event and repaints at once, so the ticks
		/// appear with the owner's current window and scale.
		/// </summary>
		public InputPanel Owner{
			get{return _owner;}
			set{
				_owner = value;
				if(_owner != null)
				{
					_owner.PointerMoved += new PointerMovedHandler(this.handlePointerMove);
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// Copies the buffered bitmap over the screen and then draws a dotted red line at the
		/// pointer's x across the strip, so the previous pointer line is removed without a full
		/// redraw.
		/// </summary>
		private void handlePointerMove(object sender,PointF point)
		{
			Graphics g = this.CreateGraphics();
			g.DrawImage(bitmap, 0, 0);
			Pen pen = new Pen(Color.Red);
			pen.DashPattern = new float[]{ 1, 1 };
			g.DrawLine(pen,point.X,(float)(this.Height - _canvasHeight - 2),point.X,(float)(this.Height - 2));
			g.Dispose();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// HRuler
			// 
			this.Name = "HRuler";
			this.Size = new System.Drawing.Size(432, 16);
			this.Resize += new System.EventHandler(this.handleResize);
			this.ResumeLayout(false);
		}
		#endregion
	}

	#region GlyphEventArgs
	/// <summary>
	/// Carries the glyphs affected by one document change, grouped by role, along with the kind of
	/// event.
	/// </summary>
	public class GlyphEventArgs : EventArgs
	{
		private List<Glyph> _createList = new List<Glyph>();
		private List<Glyph> _deleteList = new List<Glyph>();
		private List<Glyph> _changeAfterList = new List<Glyph>();
		private List<Glyph> _changeBeforeList = new List<Glyph>();
		private GlyphEventTypes _type;

		/// <summary>
		/// Each argument is copied into a new list, and a null argument leaves that list empty.
		/// </summary>
		public GlyphEventArgs(IEnumerable<Glyph> cr,IEnumerable<Glyph> rm,IEnumerable<Glyph> ca,IEnumerable<Glyph> cb,GlyphEventTypes type)
		{
			if(cr!=null)
			{
				_createList.AddRange(cr);
			}
			if(rm!=null)
			{
				_deleteList.AddRange(rm);
			}
			if(ca!=null)
			{
				_changeAfterList.AddRange(ca);
			}
			if(cb!=null)
			{
				_changeBeforeList.AddRange(cb);
			}
			_type = type;
		}

		/// <summary>
		/// The properties return the live lists, so changes made by receivers are visible to
		/// everyone holding this instance.
		/// </summary>
		public List<Glyph> CreateList {
			get { return _createList; }
		}
		public List<Glyph> DeleteList {
			get { return _deleteList; }
		}
		public List<Glyph> ChangeAfterList {
			get { return _changeAfterList; }
		}
		public List<Glyph> ChangeBeforeList {
			get { return _changeBeforeList; }
		}

		public GlyphEventTypes GlyphEventType {
			get { return _type; }
			set { _type = value; }
		}

		public void AddCreateGlyph(Glyph g)
		{
			_createList.Add(g);
		}
		public void AddDeleteGlyph(Glyph g)
		{
			_deleteList.Add(g);
		}
		public void AddChangeAfterGlyph(Glyph g)
		{
			_changeAfterList.Add(g);
		}
		public void AddChangeBeforeGlyph(Glyph g)
		{
			_changeBeforeList.Add(g);
		}

		/// <summary>
		/// List.Remove deletes only the first matching entry and does nothing if the glyph is
		/// absent.
		/// </summary>
		public void RemoveCreateGlyph(Glyph g)
		{
			_createList.Remove(g);
		}
		public void RemoveDeleteGlyph(Glyph g)
		{
			_deleteList.Remove(g);
		}
		public void RemoveChangeAfterGlyph(Glyph g)
		{
			_changeAfterList.Remove(g);
		}
		public void RemoveChangeBeforeGlyph(Glyph g)
		{
			_changeBeforeList.Remove(g);
		}
		public enum GlyphEventTypes {
			Created,
			Removed,
			Changed,
			Selected,
			Pointed
		}
	}
	#endregion
}
