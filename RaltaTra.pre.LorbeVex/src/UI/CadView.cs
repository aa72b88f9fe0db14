/*
 * Draws one story of a Document as a 2D plan, converting between client pixels and real
 * coordinates using a center point and a scale of real units per pixel, with real y pointing up.
 * Painting layers a grid, story label and north arrow, optional dotted outlines of lower stories,
 * each item on the shown story, the current mouse handler's guides, and a cross cursor. Left
 * clicks go to the CadMouseHandler, which is told OnEnd and OnBegin when it is swapped. Every
 * mouse move forces a repaint so the cursor follows, snapped to half the document module when
 * snapping is on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI {
    public partial class CadView : UserControl {
        /// <summary>
        /// While this is null, Paint draws nothing and Snap returns its input unchanged; setting it
        /// does not invalidate the view.
        /// </summary>
        Document doc;
        int      shownStory;

        /// <summary>
        /// This is read only during Paint, and its setter does not invalidate, so a change appears
        /// on the next repaint.
        /// </summary>
        bool showBelowOutlines;

        /// <summary>
        /// This is the real point shown at the middle of the client area, and LeftX, RightX, TopY
        /// and BottomY are all derived from it.
        /// </summary>
        private PointF2D center = new PointF2D( 0, 0 );
        /// <summary>
        /// RealToClient and RealToClientLength divide by this value, so zero gives no usable pixel
        /// positions.
        /// </summary>
        private float mmPerPixel = 30;

        private bool isSnapping = true;

        private CadMouseHandler mouseHandler;

        public CadView()
        {
            InitializeComponent();
            // Double buffering limits flicker, since each mouse move repaints the whole view.
            this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            this.DoubleBuffered = true;
        }

        public Document Document
        {
            get
            {
                return doc;
            }
            set
            {
                doc = value;
            }
        }

        public int ShownStory
        {
            get
            {
                return shownStory;
            }
            set
            {
                shownStory = value;
                this.Invalidate();
            }
        }

        public PointF2D Center
        {
            get
            {
                return center;
            }
            set
            {
                center = value;
                this.Invalidate();
            }
        }

        public float MmPerPixel
        {
            get
            {
                return mmPerPixel;
            }
            set
            {
                mmPerPixel = value;
                this.Invalidate();
            }
        }

        public bool IsSnapping
        {
            get
            {
                return isSnapping;
            }
            set
            {
                isSnapping = value;
            }
        }

        public bool ShowBelowOutlines
        {
            get
            {
                return showBelowOutlines;
            }
            set
            {
                showBelowOutlines = value;
            }
        }

        /// <summary>
        /// For a width of 146, mmPerPixel 30 and center x 0, this is -2190 and RightX is 2190.
        /// </summary>
        public float LeftX
        {
            get
            {
                return center.x - this.ClientSize.Width * mmPerPixel / 2;
            }
        }

        public float RightX
        {
            get
            {
                return center.x + this.ClientSize.Width * mmPerPixel / 2;
            }
        }

        public float TopY
        {
            get
            {
                // The sign is plus because real y grows upward while client y grows downward.
                return center.y + this.ClientSize.Height * mmPerPixel / 2;
            }
        }

        public float BottomY
        {
            get
            {
                return center.y - this.ClientSize.Height * mmPerPixel / 2;
            }
        }

        public PointF2D CursorPosition
        {
            get
            {
                // Control.MousePosition is in screen coordinates, so it is converted to client and
                // then to real coordinates.
                PointF2D pos = ClientToReal( this.PointToClient( Control.MousePosition ) );
                if ( isSnapping ) {
                    return Snap( pos );
                }
                else {
                    return pos;
                }
            }
        }

        public CadMouseHandler MouseHandler
        {
            get
            {
                return mouseHandler;
            }
            set
            {
                // This is a reference comparison, so assigning the current handler again does
                // nothing. The old handler gets OnEnd before the swap and the new one gets OnBegin
                // after it.
                if ( mouseHandler != value ) {
                    if ( mouseHandler != null ) {
                        mouseHandler.OnEnd( this );
                    }
                    mouseHandler = value;
                    if ( mouseHandler != null ) {
                        mouseHandler.OnBegin( this );
                    }
                    this.Invalidate();
                }
            }
        }

        //
        // メソッド

        public PointF2D ClientToReal( Point p )
        {
            // Client (0,0) maps to (LeftX, TopY), and each pixel right or down moves by
            // mmPerPixel.
            return new PointF2D( LeftX + p.X * mmPerPixel, TopY - p.Y * mmPerPixel );
        }

        public Point RealToClient( PointF2D p )
        {
            // The int cast truncates toward zero, so points left of or above the view round toward
            // the edge rather than down.
            return new Point(
                (int) ( ( p.x - LeftX ) / mmPerPixel ),
                (int) ( ( TopY - p.y ) / mmPerPixel ) );
        }

        public float ClientToRealLength( float len )
        {
            return len * mmPerPixel;
        }

        public float RealToClientLength( float len )
        {
            return len / mmPerPixel;
        }

        public PointF2D Snap( PointF2D p )
        {
            if ( doc != null ) {
                // Each axis snaps to the nearest multiple of half the module. With module 900, r
                // is 450: x=1000 gives modx 100, below 225, so 900; x=1200 gives 300, so
                // 1200+150=1350. Because % keeps the dividend's sign, x=-1200 gives -300 and snaps
                // to -1350.
                float r = doc.Module / 2;
                float modx = p.x % r;
                float mody = p.y % r;
                PointF2D q = new PointF2D();
                if ( Math.Abs( modx ) < r / 2 ) {
                    q.x = p.x - modx;
                }
                else {
                    q.x = p.x + Math.Sign( modx ) * ( r - Math.Abs( modx ) );
                }
                if ( Math.Abs( mody ) < r / 2 ) {
                    q.y = p.y - mody;
                }
                else {
                    q.y = p.y + Math.Sign( mody ) * ( r - Math.Abs( mody ) );
                }
                return q;
            }
            else {
                return p;
            }
        }

        //
        // イベント

        private void CadMouseMove( object sender, MouseEventArgs e )
        {
            // Refresh repaints at once rather than queuing an invalidate, so the cross cursor
            // tracks the mouse.
            this.Refresh();
        }

        private void CadMouseClick( object sender, EventArgs e )
        {
            // Click only passes EventArgs, so the cast filters out clicks that carry no mouse
            // data. The position is read again from Control.MousePosition.
            MouseEventArgs mouse = e as MouseEventArgs;
            if ( mouse != null && mouse.Button == MouseButtons.Left && mouseHandler != null ) {
                Point pos = this.PointToClient( Control.MousePosition );
                mouseHandler.OnClick( pos, this );
            }
        }

        // 描画します。
        private void CadPanel_Paint( object sender, PaintEventArgs e )
        {
            if ( doc != null ) {
                // グリッド線を引きます
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                DrawGrid( g );
                DrawViewInfo( g );

                // 下層の構造線を点線で表示。
                if ( showBelowOutlines ) {
                    // Outline.UseDotLine is a static flag that makes Outline.Draw use dotted
                    // lines. It is reset afterwards so outlines on the shown story draw solid.
                    // Stories 0 up to shownStory-1 are drawn.
                    Outline.UseDotLine = true;
                    for ( int i = 0; i < shownStory; ++i ) {
                        foreach ( Outline data in doc.GetDataOnStory<Outline>( i ) ) {
                            data.Draw( g, this );
                        }
                    }
                    Outline.UseDotLine = false;
                }

                // すべての部材／荷重を物件を描画します。
                foreach ( DocumentData data in doc.GetDataOnStory( shownStory ) ) {
                    // These items draw after the lower-story outlines, so they sit on top of them.
                    data.Draw( g, this );
                }

                // カーソル設置時の補助線を描像します。
                if ( mouseHandler != null ) {
                    // The handler's guide lines draw after the document data so they overlay it.
                    mouseHandler.Draw( g, this );
                }

                // カーソルを描画します。
                DrawCursor( g );
            }
        }

        private void DrawGrid( Graphics g )
        {
            Pen gridPen = new Pen( Color.FromArgb( 200, 230, 230 ) );
            Pen zeroLinePen = new Pen( Color.Orange );
            float module = doc.Module;
            // Lines sit at multiples of module, walking outward from the origin in each direction
            // until they reach the view edge.
            for ( float x = module; x < RightX; x += module ) { // 右方向
                g.DrawLine( gridPen, RealToClient( new PointF2D( x, TopY ) ), RealToClient( new PointF2D( x, BottomY ) ) );
            }
            for ( float x = -module; x > LeftX; x -= module ) { // 左方向
                g.DrawLine( gridPen, RealToClient( new PointF2D( x, TopY ) ), RealToClient( new PointF2D( x, BottomY ) ) );
            }
            for ( float y = module; y < TopY; y += module ) { // 上方向
                g.DrawLine( gridPen, RealToClient( new PointF2D( LeftX, y ) ), RealToClient( new PointF2D( RightX, y ) ) );
            }
            for ( float y = -module; y > BottomY; y -= module ) { // 下方向
                g.DrawLine( gridPen, RealToClient( new PointF2D( LeftX, y ) ), RealToClient( new PointF2D( RightX, y ) ) );
            }
            // The orange zero axes draw after the grid so they stay visible on top of it.
            g.DrawLine( zeroLinePen, RealToClient( new PointF2D( LeftX, 0 ) ), RealToClient( new PointF2D( RightX, 0 ) ) );
            g.DrawLine( zeroLinePen, RealToClient( new PointF2D( 0, BottomY ) ), RealToClient( new PointF2D( 0, TopY ) ) );
        }

        private void DrawViewInfo( Graphics g )
        {
            // shownStory is zero-based and the label is one-based, so story 0 shows as "1階".
            string floor = String.Format( "{0}階", shownStory + 1 );
            Font font = new Font( SystemFonts.DefaultFont.FontFamily, 20 );
            Brush brush = new SolidBrush( Color.FromArgb( 255, 128, 128 ) );
            g.DrawString( floor, font, brush, new PointF( 10, 10 ) );

            PointF center = new PointF( 40, 80 );
            float r = 20;
            RectangleF circle = new RectangleF( center.X - r, center.Y - r, 2 * r, 2 * r );
            Pen pen = new Pen( Color.Black );
            g.DrawEllipse( pen, circle );

            // Azimuth is truncated to int and counted in 45-degree steps. -90 degrees points up on
            // screen because client y grows downward. Azimuth 0 points the needle straight up, and
            // 1 gives -135 degrees, up and to the left, so larger values turn counter-clockwise.
            double ang = ( -90 - (int) doc.Azimuth * 45 ) * Math.PI / 180.0;
            float x = (float) ( center.X + r * Math.Cos( ang ) );
            float y = (float) ( center.Y + r * Math.Sin( ang ) );
            g.DrawLine( new Pen( Color.Black, 3 ), center, new PointF( x, y ) );

            float r2 = 30;
            // The N is placed 10 pixels beyond the needle tip, and the offset of 5 roughly centers
            // the text on that point.
            x = (float) ( center.X + r2 * Math.Cos( ang ) ) - 5;
            y = (float) ( center.Y + r2 * Math.Sin( ang ) ) - 5;
            g.DrawString( "N", SystemFonts.DefaultFont, SystemBrushes.ControlText, x, y );
        }

        private void DrawCursor( Graphics g )
        {
            // CursorPosition is already snapped when snapping is on, and the cross arms are 6
            // pixels long.
            Point pt = RealToClient( CursorPosition );
            Pen pen = new Pen( Color.Black );
            g.DrawLine( pen, pt.X - 6, pt.Y, pt.X + 6, pt.Y );
            g.DrawLine( pen, pt.X, pt.Y - 6, pt.X, pt.Y + 6 );
        }
    }
}
