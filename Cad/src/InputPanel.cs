/*
 * Turns mouse movement over a panel into world coordinates, snaps them to a module grid and to
 * street crossings, and feeds them to a drawing tool, or to the document's selection and pointing
 * handlers, depending on an integer mode. The world window, _scale and the
 * _projector2D/_iProjector2D pair are shared state that setWorldWindow and scrollChange keep in
 * step. Each mouse move recomputes the current point, repaints grid and document into an offscreen
 * bitmap and copies it to the screen; mouse down and up then act on that stored point. Zooming,
 * printing and a perspective projection chain build on the same state.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Geometry;

namespace Cad
{
    /// <summary>
    /// MODE drives every mouse handler. Each idle mode (INPUTMODE, SELECTMODE, ENLARGEMODE,
    /// REDUCEMODE) has an active partner that mouse down enters. Mouse up leaves it, as do
    /// finishing an input and undoing its last point. The anchor lists hold the points fixed while
    /// a partner mode is active.
    /// </summary>
    public class InputPanel : UserControl
    {
        /// <summary>
        /// MODE holds one of these plain int values. setMode accepts any int, and a value outside 0
        /// to 8 falls to the default branches: mouse moves draw no preview, clicks do nothing, and
        /// getModeString returns "?".
        /// </summary>
        public const int WAITMODE = 0;
        public const int INPUTMODE = 1;
        public const int INPUTINGMODE = 2;
        public const int SELECTMODE = 3;
        public const int SELECTINGMODE = 4;
        public const int ENLARGEMODE = 5;
        public const int ENLARGINGMODE = 6;
        public const int REDUCEMODE = 7;
        public const int REDUCINGMODE = 8;
        // Names CadPanel.setMode uses for the modes above.
        public const int PLAIN = INPUTMODE;
        public const int SELECT = SELECTMODE;
        public const int INITIAL = WAITMODE;
        public const int ENLARGE = ENLARGEMODE;
        public const int REDUCE = REDUCEMODE;

        /// <summary>
        /// PointerMoved carries the new view pixel and fires only when it differs from the previous
        /// one. SiteChanged and ScrollChanged follow changes of zoom, module, size or center.
        /// Selecting fires on mouse up after a selection drag or click.
        /// </summary>
        public event PointerMovedHandler PointerMoved;
        public event SelectionEventHandler Selecting;
        public event System.EventHandler SiteChanged;
        public event System.EventHandler ScrollChanged;
        public event GlyphEventHandler GlyphCreated;

        /// <summary>
        /// While a shape is being input, info shows the X and Y offset from the last fixed point.
        /// snapInfo shows the name of the snap point the pointer is held on.
        /// </summary>
        static InformationWindow info;
        static InformationWindow snapInfo;

        /// <summary>
        /// A static constructor runs once, before the first panel is created. snapInfo gets the
        /// attention background color, while info keeps its default.
        /// </summary>
        static InputPanel()
        {
            // The two info windows are static and shared by all panels. The constructor recreates
            // them if they have been disposed.
            info = new InformationWindow();
            snapInfo = new InformationWindow();
            snapInfo.BackColor = InformationWindow.AttensionBackColor;
        }

        /// <summary>
        /// When Locked is true, HandleMouseMove returns without updating anything, so the pointer,
        /// snapping and previews freeze. Mouse down and up still run, and they act on the last
        /// point computed before locking.
        /// </summary>
        public bool Locked;
        DrawModes _drawMode;
        GridStyle _gridStyle;
        ViewModes _viewMode;
        Orientation _orientation;

        /// <summary>
        /// Half-width, in modules, of the square that maxWorldWindow and maxViewPort span around
        /// the origin.
        /// </summary>
        const int _maxNumberOfModules = 56;

        /// <summary>
        /// World units per grid module. Grid lines, grid snapping, street-to-grid snap points and
        /// the maximum window are all multiples of it. Together with _pixelPerModule it fixes the
        /// 2D scale.
        /// </summary>
        private int _module;
        /// <summary>
        /// setWorldWindow and scrollChange replace this with a new Rectangle2D on every change
        /// rather than editing it. It is null only until the constructor's first SetWorldWindow
        /// call.
        /// </summary>
        public Rectangle2D _worldWindow;
        public Rectangle2D maxWorldWindow;
        /// <summary>
        /// Measured in view pixels: a square centered on 0 spanning ±56 modules. At 40 px per
        /// module, its Right and Bottom, read through MVPR and MVPB, are both 2240.
        /// </summary>
        public RectangleF maxViewPort;

        /// <summary>
        /// PixelPerModuleMax and PixelPerModuleMin are public fields and can be changed at run
        /// time. ScaleUp, ScaleDown and the rectangle zoom read them on each call.
        /// </summary>
        public const float PixelPerModuleDefault = 40;
        public float PixelPerModuleMax = 1000;
        public float PixelPerModuleMin = 10;
        private float _pixelPerModule;
        /// <summary>
        /// Pixels per world unit. In 2D it equals _pixelPerModule / _module. setWorldWindow2Dper
        /// and the perspective branches of ScaleUp and ScaleDown also write it.
        /// </summary>
        private double _scale;
        /// <summary>
        /// Page units per world unit. setPrintScale sets it before each page is printed, and only
        /// the print grid methods read it.
        /// </summary>
        private double _printScale;

        /// <summary>
        /// Fraction of a module between snap positions. With 0.5 the steps are half a module, which
        /// is 455 world units at the default module of 910.
        /// </summary>
        private float _inputStep = 0.5f;

        /// <summary>
        /// _projector2D maps homogeneous world points to view pixels, and _iProjector2D maps them
        /// back. Both are rebuilt together from the same left, top and scale, so they stay inverse
        /// to each other.
        /// </summary>
        private SquareMatrix _projector3D;
        private SquareMatrix _projector2D;
        private SquareMatrix _iProjector2D;
        /// <summary>
        /// _currentViewPoint and _currentWorldPoint hold the final pointer position after snapping
        /// and locking. The Snap pair holds the grid-snapped or list-snapped position.
        /// _beforeViewPoint is the view point of the previous move, compared to decide whether to
        /// repaint.
        /// </summary>
        public Point _currentViewPoint;
        public Point _beforeViewPoint;
        public Point2D _currentWorldPoint;
        public Point _currentSnapViewPoint;
        public Point2D _currentSnapWorldPoint;

        /// <summary>
        /// Vertical streets go into _hStreets and horizontal ones into _vStreets, and each street's
        /// Position is read as x or y to match. _dStreets is an untyped ArrayList holding the
        /// slanted ones, cast back to Street when read.
        /// </summary>
        public List<Street> _vStreets;
        public List<Street> _hStreets;
        ArrayList _dStreets;

        /// <summary>
        /// SetSnapPoints rebuilds this list from scratch. HandleMouseMove reads it in order and
        /// takes the first entry within range.
        /// </summary>
        public List<Snapper> _snapPoints;
        /// <summary>
        /// An empty snapStr means no snap caption is shown. HandleMouseMove clears it on each move,
        /// then sets it from the captured snap point or the start point.
        /// </summary>
        private string snapStr = "";
        public bool gridSnap = true;
        public bool startPointSnap = true;
        /// <summary>
        /// Set through OrthogonalInput. It is copied from the tool when input starts, and set false
        /// when AddPoint finishes the input at once or when the last point is undone.
        /// </summary>
        private bool orthogonalInput;

        private Color _dotGridColor = Color.Black;
        private Color _lineGridColor = Color.Gray;
        private Color _coordinateColor = Color.FromArgb(255, 202, 10, 59);

        //-----------------------------------------
        int MODE;
        //-----------------------------------------
        public Bitmap bitmap;
        /// <summary>
        /// All drawing goes into bitmap through defaultGraphics, and each finished frame is copied
        /// to the screen with a single DrawImage. defaultGraphics is bound to one bitmap, so it has
        /// to be recreated whenever bitmap is replaced, as the resize handler does.
        /// </summary>
        public Graphics defaultGraphics;
        //-----------------------------------------
        private bool _rectangleSelection;

        /// <summary>
        /// Points fixed during a drag or an input, in view pixels (I) and world units (D). Entries
        /// are added, removed and cleared in pairs. The last entry is the anchor for rubber bands,
        /// the orthogonal lock, the offset box and DraggedRectangle.
        /// </summary>
        List<Point> anchorBeforeI = new List<Point>();
        List<Point2D> anchorBeforeD = new List<Point2D>();

        //-----------------------------------------
        private Point3D _cop;  /*center of projection*/
        private Point3D _vrp;  /*ビューリファレンスポイント（ビュー座標系原点）*/
        private Point3D _nvrp;  /*ビューリファレンスポイント（正規化ビュー座標系原点）*/

        /// <summary>
        /// setVPN sets both _vpn and _vup to _cop − _vrp. setR derives the three view axes _Rx, _Ry
        /// and _Rz from _vpn alone.
        /// </summary>
        private Point3D _vpn;
        private Point3D _vup;
        private Point3D _prp;
        private Point3D _dop;
        private Point3D _Rx;
        private Point3D _Ry;
        private Point3D _Rz;

        /// <summary>
        /// Stages of the perspective chain, each filled by the set method of the same name inside
        /// setProjector3Dper. Nper and Mper combine the others.
        /// </summary>
        private SquareMatrix Tvrp;
        private SquareMatrix R;
        private SquareMatrix SH;
        private SquareMatrix Tper;
        private SquareMatrix Sper;
        private SquareMatrix Nper;
        private SquareMatrix Tprp;
        private SquareMatrix Mper;

        // for Perspective
        private SquareMatrix _projector3Dper;
        /// <summary>
        /// Perspective counterparts of _projector2D and _worldWindow. setWorldWindow2Dper creates
        /// them, and the perspective branches of ScaleUp, ScaleDown and scrollChange replace them.
        /// </summary>
        private SquareMatrix _projector2Dper;
        public Rectangle2D worldWindow3Dper;
        //-----------------------------------------
        private Point3D _viewPoint;   /*viewpoint*/
        private Point3D _centerOfVision;  /*centerOfVision*/

        //------------------------------------------------
        private CadTool _cadTool;
        /// <summary>
        /// Selection, pointing in SELECTMODE, glyph creation, ShowAll, setPerspective and printing
        /// call the document directly, so it has to be assigned before those run. Only the drawing
        /// calls check it for null.
        /// </summary>
        private CadDocument _document;

        /// <summary>
        /// Set false here and reset on each left click in INPUTINGMODE; the click is processed
        /// either way.
        /// </summary>
        private bool skipProcess;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        //--------------------------------------------------------
        //  Initialize
        //--------------------------------------------------------
        public InputPanel()
        {
            //
            // Required for Windows Form Designer support
            //
            DoubleBuffered = true;

            // InitializeComponent sets the 240×240 size and the background color, then
            // initializeControls hooks the mouse handlers. SetWorldWindow below takes the window's
            // extent from that size.
            InitializeComponent();
            initializeControls();

            // The same default that the Module setter falls back to for a zero or negative value.
            _module = 910;

            _pixelPerModule = PixelPerModuleDefault;
            // The world window must exist before SetSnapPoints or any drawing is done, because
            // both read _worldWindow and _scale.
            SetWorldWindow();

            // The bitmap matches the control's size at construction; InpPanel_Resize replaces it
            // when the panel is resized.
            bitmap = new Bitmap(Size.Width, Size.Height);

            defaultGraphics = Graphics.FromImage(bitmap);
            defaultGraphics.Clear(BackColor);

            skipProcess = false;
            _viewMode = ViewModes.View2D;
            _hStreets = new List<Street>();
            _vStreets = new List<Street>();
            _dStreets = new ArrayList();
            // The snap list starts empty and stays empty until SetSnapPoints runs, for example
            // through the PixelPerModule setter or a zoom. Until then only the grid snapping in
            // HandleMouseMove applies.
            _snapPoints = new List<Snapper>();

            // setProjector3Dper reads these two points in its first step, so they must be assigned
            // before it is called.
            _cop = new Point3D(3000,3000,3000);
            _vrp = new Point3D(0,0,0);
            // The perspective projector is built from a fixed eye at (3000, 3000, 3000) looking at
            // the origin.
            setProjector3Dper();

            if (info == null || info.IsDisposed)
                info = new InformationWindow();
            // The window is shown once with this panel as its owner and then hidden, so later Show
            // and Hide calls reuse that owner.
            info.Show(this);
            // Positions are screen coordinates taken from Cursor.Position. info sits 15 px below
            // and right of the cursor, and snapInfo uses −35 so it appears above it.
            info.SetLocation(Cursor.Position.X + 15, Cursor.Position.Y - 15, 120, 20);
            info.Hide();

            if (snapInfo == null || snapInfo.IsDisposed)
                snapInfo = new InformationWindow();
            snapInfo.Show(this);
            snapInfo.SetLocation(Cursor.Position.X + 15, Cursor.Position.Y - 35, 60, 20);
            snapInfo.Hide();
        }

        //---------------------------------------------------------------
        //  Public Properies
        //---------------------------------------------------------------
        public int Module
        {
            get { return _module; }
            // The setter keeps the current window center and recomputes only the scale. Unlike
            // PixelPerModule, it does not rebuild the snap list, so SetSnapPoints has to be called
            // for snap points to follow the new module.
            set
            {
                _module = value;
                // A module of zero or less would make the scale divide by zero, so it is reset to
                // 910.
                if (_module <= 0)
                {
                    _module = 910;
                }
                SetWorldWindow();
                SiteChanged?.Invoke(this, EventArgs.Empty);
                ScrollChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public float PixelPerModule
        {
            set
            {
                // No clamping happens here. ScaleUp and ScaleDown check PixelPerModuleMax and
                // PixelPerModuleMin before assigning, while SetWorldWindow with bounds clamps on
                // its own and writes the field directly.
                _pixelPerModule = value;
                SetWorldWindow();
                SetSnapPoints();
                SiteChanged?.Invoke(this, new EventArgs());
                ScrollChanged?.Invoke(this, new EventArgs());
            }
            get { return _pixelPerModule; }
        }

        private void SetWorldWindow()
        {
            double cx, cy;
            // On the first call the window is still null, so the view centers on the world origin.
            // Later calls keep the current center, so zooming and resizing pivot on the middle of
            // the panel.
            if (_worldWindow == null)
            {
                cx = cy = 0;
            }
            else
            {
                cx = (_worldWindow.left() + _worldWindow.right()) / 2.0;
                cy = (_worldWindow.top() + _worldWindow.bottom()) / 2.0;
            }
            // The scale is pixels per world unit. With the default 40 px per module and a 910-unit
            // module it is 40/910 ≈ 0.044.
            setWorldWindow(cx, cy, _pixelPerModule / _module);
        }

        /// <summary>
        /// Rectangle zoom. It returns false and changes nothing when there is no window, the window
        /// has zero width or height, or bounds is null; the callers then skip the snap rebuild and
        /// SiteChanged. A true result means the window, scale and matrices were replaced.
        /// </summary>
        private bool SetWorldWindow(Rectangle2D bounds, bool isReduce)
        {
            if (_worldWindow == null)
            {
                return false;
            }

            if (_worldWindow.width() == 0)
            {
                return false;
            }

            if (_worldWindow.height() == 0)
            {
                return false;
            }

            if (bounds == null)
            {
                return false;
            }

            double w, h;

            if (isReduce)
            {
                // When reducing, the factor is bounds/window, and the larger of the two ratios is
                // used so the zoom goes out enough on both axes.
                w = bounds.width() / _worldWindow.width();
                h = Math.Max(bounds.height() / _worldWindow.height(), w);
            }
            else
            {
                // When enlarging, the factor is window/bounds, and the smaller ratio is used so
                // the whole rectangle fits. For example, a 10000-wide window and a 2500-wide drag
                // give 4, so 40 px per module becomes 160, before clamping.
                w = _worldWindow.width() / bounds.width();
                h = Math.Min(_worldWindow.height() / bounds.height(), w);
            }

            // h is zero only when reducing to a bounds of zero width and height, because the
            // reduce ratio is at least w. When enlarging to a zero-width bounds, w is infinite and
            // the height ratio decides. If both sides are zero, h is infinite and the clamp caps
            // the zoom at PixelPerModuleMax.
            if (h == 0)
            {
                return false;
            }

            // Pixels per module are clamped to the range PixelPerModuleMin to PixelPerModuleMax,
            // which is 10 to 1000 by default.
            float ppm = _pixelPerModule * (float)h;
            if (ppm > PixelPerModuleMax)
            {
                ppm = PixelPerModuleMax;
            }
            else if (ppm < PixelPerModuleMin)
            {
                ppm = PixelPerModuleMin;
            }

            _pixelPerModule = ppm;

            double cx, cy;
            if (bounds == null)
            {
                cx = cy = 0;
            }
            else
            {
                cx = (bounds.left() + bounds.right()) / 2.0;
                cy = (bounds.top() + bounds.bottom()) / 2.0;
            }
            // The new window is centered on the bounds, so the chosen rectangle ends up in the
            // middle of the panel. Because of the clamp, it may not fill the panel exactly.
            setWorldWindow(cx, cy, _pixelPerModule / _module);
            return true;
        }

        /// <summary>
        /// Most 2D zoom and resize paths end here. From one center and one scale, it replaces
        /// _scale, _worldWindow, both matrices and the two maximum extents.
        /// </summary>
        private void setWorldWindow(double cx, double cy, double scale)
        {
            _scale = scale;

            // The window spans the panel size divided by the scale. A 240 px wide panel at 40/910
            // covers 240·910/40 = 5460 world units, from cx − 2730 to cx + 2730.
            double left = cx - 0.5 * this.Width / _scale;
            double right = cx + 0.5 * this.Width / _scale;
            double top = cy + 0.5 * this.Height / _scale;
            double bottom = cy - 0.5 * this.Height / _scale;

            // Rectangle2D takes its edges in the order bottom, top, left, right; every window
            // built in this class follows that order.
            _worldWindow = new Rectangle2D(bottom, top, left, right);

            // World to view: vx = scale·(x − left) and vy = scale·(top − y), so world y grows
            // upward while screen y grows downward. For example, with scale 40/910 ≈ 0.044 and
            // left = −1000, world x = 0 lands at about 44 px.
            _projector2D = new SquareMatrix(3);
            _projector2D.unit();
            _projector2D[0, 0] = _scale;
            _projector2D[1, 1] = -_scale;
            _projector2D[0, 2] = -_scale * left;
            _projector2D[1, 2] = _scale * top;

            // The module world window may set (-56,56)x(-56,56) as maximum.
            // So the matrix size may be same.
            _iProjector2D = new SquareMatrix(3);
            _iProjector2D.unit();
            // The inverse reads x = left + vx/scale and y = top − vy/scale, so pixel (0, 0) maps
            // back to the window's corner (left, top).
            _iProjector2D[0, 0] = 1 / _scale;
            _iProjector2D[1, 1] = -1 / _scale;
            _iProjector2D[0, 2] = left;
            _iProjector2D[1, 2] = top;

            // The maximum window does not depend on the current center. With module 910 it spans
            // ±50960 world units on both axes.
            maxWorldWindow = new Rectangle2D(-_module * _maxNumberOfModules, _module * _maxNumberOfModules, -_module * _maxNumberOfModules, _module * _maxNumberOfModules);
            maxViewPort = new RectangleF(-_pixelPerModule * _maxNumberOfModules, -_pixelPerModule * _maxNumberOfModules,
                2.0f * _pixelPerModule * _maxNumberOfModules, 2.0f * _pixelPerModule * _maxNumberOfModules);
        }

        /// <summary>
        /// Snap points are generated only from the current window. Any pan, zoom, module, step or
        /// street change leaves the list stale until this runs again.
        /// </summary>
        public void SetSnapPoints()
        {
            _snapPoints.Clear();

            // These are the module indices covering the window. For the 5460-wide window around
            // the origin, left −2730/910 floors to −3 and right floors to 3, giving 7 module
            // lines. At step 0.5 that makes 14 x positions from −2730 to 3185, the last lying just
            // outside the window.
            int left = (int)Math.Floor(_worldWindow.left() / _module);
            int right = (int)Math.Floor(_worldWindow.right() / _module);
            int bottom = (int)Math.Floor(_worldWindow.bottom() / _module);
            int top = (int)Math.Floor(_worldWindow.top() / _module);
            // This is the number of input positions per module. A step of 0.5 gives 2, so one
            // extra midpoint is added between module lines; a step of 0.3 gives 4.
            int nInput = (int)Math.Ceiling(1.0f / _inputStep);
            List<float> vPos = new List<float>();
            // vPos collects the x positions of vertical grid lines and hPos the y positions of
            // horizontal ones. Each module line comes first, followed by its step positions.
            for (int i = left; i <= right; i++)
            {
                float vp = i * _module;
                vPos.Add(vp);
                for (int j = 1; j < nInput; j++)
                    vPos.Add(vp + _inputStep * _module * j);
            }
            List<float> hPos = new List<float>();
            for (int i = bottom; i <= top; i++)
            {
                float hp = i * _module;
                hPos.Add(hp);
                for (int j = 1; j < nInput; j++)
                    hPos.Add(hp + _inputStep * _module * j);
            }

            for (int i = 0; i < _hStreets.Count; i++)
            {
                for (int j = 0; j < _vStreets.Count; j++)
                {
                    // Streets in _hStreets supply the x coordinate and streets in _vStreets supply
                    // the y coordinate, so each pair produces one crossing point.
                    Snapper s1 = new Snapper(new Point2D(_hStreets[i].Position, _vStreets[j].Position), _hStreets[i].Name + "-" + _vStreets[j].Name);
                    _snapPoints.Add(s1);
                }
            }
            // Slanted streets are read from the ArrayList one at a time. Each is intersected with
            // the vertical streets, the horizontal streets, the later slanted streets and the grid
            // positions.
            for (int i = 0; i < _dStreets.Count; i++)
            {
                Street line1 = (Street)_dStreets[i];
                Point2D p0 = line1.Point(0);
                Point2D p1 = line1.Point(1);
                bool isSnapable = false;
                // Only slanted streets are used here. Vertical or horizontal lines would make sl
                // or sl2 divide by zero.
                if ((p1.x != p0.x) && (p1.y != p0.y))//垂直・水平ストリート以外のストリートならば
                    isSnapable = true;
                if (isSnapable)
                {
                    // sl is dy/dx and sl2 its reciprocal dx/dy. For a street from (0, 0) to (1000,
                    // 500), sl is 0.5 and sl2 is 2.
                    double sl = (p1.y - p0.y) / (p1.x - p0.x);//傾きと逆数
                    double sl2 = (p1.x - p0.x) / (p1.y - p0.y);
                    for (int j = 0; j < _hStreets.Count; j++)
                    {
                        double x1 = _hStreets[j].Position;
                        // The crossing lies at the vertical street's x, with y from the line
                        // equation. For the street above and a vertical street at x = 910, y1 =
                        // 0.5·910 = 455.
                        double y1 = sl * (x1 - p0.x) + p0.y;
                        Snapper s1 = new Snapper(new Point2D(x1, y1), _hStreets[j].Name + "-" + line1.Name);
                        _snapPoints.Add(s1);
                    }
                    for (int j = 0; j < _vStreets.Count; j++)
                    {
                        double x2 = _vStreets[j].Position;
                        // Note the swap: x2 holds a y coordinate here, and the Point2D is built as
                        // (y2, x2).
                        double y2 = sl2 * (x2 - p0.y) + p0.x;
                        // For the same street and a horizontal street at y = 910, y2 = 2·910 =
                        // 1820, so the crossing stored is (1820, 910).
                        Snapper s2 = new Snapper(new Point2D(y2, x2), _vStreets[j].Name + "-" + line1.Name);
                        _snapPoints.Add(s2);
                    }
                    // Starting at i + 1 computes each pair of slanted streets only once, and the
                    // crossing is named after both streets.
                    for (int j = i + 1; j < _dStreets.Count; j++)
                    {
                        Street line2 = (Street)_dStreets[j];
                        Point2D p2 = line2.Point(0);
                        Point2D p3 = line2.Point(1);
                        // The crossing between two slanted streets is skipped when the second one
                        // is vertical or parallel to the first, because the denominator sl − sl3
                        // would be zero.
                        if (p3.x != p2.x)
                        {
                            double sl3 = (p3.y - p2.y) / (p3.x - p2.x);
                            if (sl != sl3)
                            {
                                // This solves sl·(x − p0.x) + p0.y = sl3·(x − p2.x) + p2.y for x.
                                double x1 = (sl * p0.x - sl3 * p2.x - p0.y + p2.y) / (sl - sl3);
                                // Example: sl 0.5 through the origin and sl3 −1 through (0, 3000)
                                // give x = 3000/1.5 = 2000 and y = 1000, a point on both lines.
                                double y1 = sl * (x1 - p0.x) + p0.y;
                                Snapper s1 = new Snapper(new Point2D(x1, y1), line1.Name + "-" + line2.Name);
                                _snapPoints.Add(s1);
                            }
                        }
                    }
                    // These points are where the slanted street meets each module or input-step
                    // line inside the visible window.
                    for (int j = 0; j < vPos.Count; j++)
                    {
                        double x1 = vPos[j];
                        double y1 = sl * (x1 - p0.x) + p0.y;
                        Snapper s1 = new Snapper(new Point2D(x1, y1), line1.Name);
                        _snapPoints.Add(s1);
                    }
                    for (int j = 0; j < hPos.Count; j++)
                    {
                        double y1 = hPos[j];
                        // For the horizontal grid lines, x comes from sl2. These points carry only
                        // the street's own name, not a pair of names.
                        Snapper s1 = new Snapper(new Point2D(sl2 * (y1 - p0.y) + p0.x, y1), line1.Name);
                        _snapPoints.Add(s1);
                    }
                }
            }
            // These are points along each vertical street at every horizontal grid and step height
            // in the window, named after the street alone.
            for (int i = 0; i < _hStreets.Count; i++)
            {
                for (int j = 0; j < hPos.Count; j++)
                {
                    Snapper s1 = new Snapper(new Point2D(_hStreets[i].Position, hPos[j]), _hStreets[i].Name);
                    _snapPoints.Add(s1);
                }
            }
            // These are points along each horizontal street at every vertical grid and step
            // position in the window.
            for (int i = 0; i < _vStreets.Count; i++)
            {
                for (int j = 0; j < vPos.Count; j++)
                {
                    Snapper s1 = new Snapper(new Point2D(vPos[j], _vStreets[i].Position), _vStreets[i].Name);
                    _snapPoints.Add(s1);
                }
            }

            // This second pass adds the same slanted-street and grid points again, so those
            // positions appear twice in the list.
            for (int i = 0; i < _dStreets.Count; i++)
            {
                Street line1 = (Street)_dStreets[i];
                Point2D p0 = line1.Point(0);
                Point2D p1 = line1.Point(1);
                bool isSnapable = false;
                if ((p1.x != p0.x) && (p1.y != p0.y))
                    isSnapable = true;
                if (isSnapable)
                {
                    double sl = (p1.y - p0.y) / (p1.x - p0.x);
                    double sl2 = (p1.x - p0.x) / (p1.y - p0.y);
                    for (int j = 0; j < vPos.Count; j++)
                    {
                        double x1 = vPos[j];
                        double y1 = sl * (x1 - p0.x) + p0.y;
                        Snapper s1 = new Snapper(new Point2D(x1, y1), line1.Name);
                        _snapPoints.Add(s1);
                    }
                    for (int j = 0; j < hPos.Count; j++)
                    {
                        double y1 = hPos[j];
                        Snapper s1 = new Snapper(new Point2D(sl2 * (y1 - p0.y) + p0.x, y1), line1.Name);
                        _snapPoints.Add(s1);
                    }
                }
            }
        }

        private void setPrintScale(Rectangle bounds)
        {
            // The print scale fits the current world window onto the page. The smaller ratio is
            // used so both directions fit.
            double w = bounds.Width / _worldWindow.width();
            double h = bounds.Height / _worldWindow.height();
            // Example: page bounds of 1100×850 and a 5460×5460 window give ratios of about 0.201
            // and 0.156, so 0.156 page units per world unit is used.
            _printScale = Math.Min(w, h);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
        #region Component Designer generated code

        /// <summary>
        /// Mouse down and up read the point that the last MouseMove stored, not the event's own
        /// coordinates. The move handler therefore has to stay hooked for clicks to land on the
        /// snapped and locked position.
        /// </summary>
        void initializeControls()
        {
            this.MouseMove += new MouseEventHandler(HandleMouseMove);
            this.MouseDown += new MouseEventHandler(handleMouseDown);
            this.MouseUp += new MouseEventHandler(HandleMouseUp);
        }

        public void HandleMouseMove(object sender, MouseEventArgs e)
        {
            // The steps run in this order: view to world, grid snap, choice of snapped or raw
            // point, snap list, start-point snap, orthogonal lock, background repaint, mode
            // preview, snap caption, pointer, copy to screen, offset box. Later steps may
            // overwrite the point, so the orthogonal lock has the last word.
            if (!Locked)
            {
                int isx = 0;
                int isy = 0;

                // Example at scale 40/910 with left −2730 and top 2730: pixel (120, 120) maps to
                // world (0, 0).
                Vector x = new Point2D(e.X, e.Y).homogenous();
                Vector wx = Vector.multi(_iProjector2D, x);
                Point2D currentWorldPoint = new Point2D(wx[0] / wx[2], wx[1] / wx[2]);
                // g is the screen surface. It is used only for the final DrawImage and is disposed
                // at the end of the method.
                Graphics g = CreateGraphics();
                {
                    double wwx = currentWorldPoint.x;
                    double wwy = currentWorldPoint.y;
                    double inp = _module * _inputStep;

                    // The pointer snaps in two stages: first to the nearest module line, then to
                    // the nearest input step from that line. With module 910, step 0.5 (455 units)
                    // and x = 1300: the nearest module gives 910, the remainder 390/455 rounds to
                    // 1, and the result is 1365.
                    int s_mx = (int)Math.Round(wwx / _module);
                    int s_my = (int)Math.Round(wwy / _module);
                    double s_px = s_mx * _module;
                    double s_py = s_my * _module;
                    double dt_mx = wwx - s_px;
                    double dt_my = wwy - s_py;
                    int s_bx = (int)Math.Round(dt_mx / inp);
                    int s_by = (int)Math.Round(dt_my / inp);
                    s_px += inp * s_bx;
                    s_py += inp * s_by;
                    // The grid-snapped point is computed even when grid snap is off, because it
                    // seeds _currentSnapWorldPoint and its view pixel.
                    _currentSnapWorldPoint = new Point2D(s_px, s_py);
                }

                Vector px = _currentSnapWorldPoint.homogenous();
                Vector pxx = Vector.multi(_projector2D, px);
                // Casting to int truncates toward zero, so the pixel can differ by one from a
                // rounded value.
                _currentSnapViewPoint = new Point((int)(pxx[0] / pxx[2]), (int)(pxx[1] / pxx[2]));
                // This is taken before _currentViewPoint is updated, so the later comparison tells
                // whether this event moved the pointer.
                _beforeViewPoint = new Point(_currentViewPoint.X, _currentViewPoint.Y);

                {
                    bool snapOn = false;
                    // With no tool, grid snapping is on; otherwise the tool's IsGridSnap decides.
                    if (_cadTool == null)
                    {
                        snapOn = true;
                    }
                    else
                    {
                        snapOn = _cadTool.IsGridSnap;
                    }

                    if (snapOn)
                    {
                        _currentWorldPoint = new Point2D(_currentSnapWorldPoint.x, _currentSnapWorldPoint.y);
                        _currentViewPoint = new Point(_currentSnapViewPoint.X, _currentSnapViewPoint.Y);
                        snapStr = "";
                    }
                    else
                    {
                        _currentWorldPoint = new Point2D(currentWorldPoint.x, currentWorldPoint.y);
                        _currentViewPoint = new Point(e.X, e.Y);
                        snapStr = "";
                    }
                }
                // HandleMouseMove takes the first snap point within range and stops. The order in
                // which SetSnapPoints fills the list therefore sets the priority: street crossings
                // come first, then slanted crossings, then the street-to-grid points.
                if (MODE != SELECTMODE && MODE != SELECTINGMODE)
                {
                    // The snap list is skipped while selecting, so selection rectangles follow the
                    // grid or the raw pointer.
                    for (int i = 0; i < _snapPoints.Count; i++)
                    {
                        Point2D ps = WorldToView(_snapPoints[i].Position);
                        // Range is compared in view pixels, so the capture distance stays the same
                        // at every zoom level.
                        if ((new Point2D(e.X, e.Y) - ps).norm() <= _snapPoints[i].Range)
                        {
                            // The orthogonal test needs a last anchor, and anchors exist only in
                            // INPUTINGMODE.
                            if (MODE == INPUTINGMODE)
                            {
                                if (orthogonalInput)
                                {
                                    // In orthogonal input, a snap point is accepted only if it
                                    // shares an x or a y coordinate with the last fixed point, so
                                    // the orthogonal lock below cannot pull the pointer off it.
                                    bool snapxLine = (_snapPoints[i].Position.x == anchorBeforeD[anchorBeforeD.Count - 1].X);
                                    bool snapyLine = (_snapPoints[i].Position.y == anchorBeforeD[anchorBeforeD.Count - 1].Y);

                                    if (!((snapxLine) || (snapyLine)))
                                        continue;
                                }
                            }
                            // The chained assignments put the captured point into both the current
                            // fields and the snap fields. The view pixel is the truncated
                            // projection of the snap point, not the mouse position.
                            _currentSnapViewPoint.X = _currentViewPoint.X = (int)ps.x;
                            _currentSnapViewPoint.Y = _currentViewPoint.Y = (int)ps.y;
                            _currentWorldPoint.x = _currentSnapWorldPoint.x = _snapPoints[i].Position.x;
                            _currentWorldPoint.y = _currentSnapWorldPoint.y = _snapPoints[i].Position.y;
                            snapStr = _snapPoints[i].Name;
                            break;
                        }
                    }
                }
                if (MODE == INPUTINGMODE)
                {
                    // Snapping back to the tool's start point is offered only once at least two
                    // points are fixed, so a shape can be closed on it. Capture requires being
                    // within 3 px.
                    if (anchorBeforeI.Count > 1)
                    {
                        if (_cadTool.IsStartPointSnap)
                        {
                            // The start point is projected to a pixel so that capture can be
                            // tested in view space.
                            Point2D ps = new Point2D(_cadTool.StartPoint.X, _cadTool.StartPoint.Y);
                            Vector ppx = ps.homogenous();
                            Vector ppxx = Vector.multi(_projector2D, ppx);
                            isx = (int)(ppxx[0] / ppxx[2]);
                            isy = (int)(ppxx[1] / ppxx[2]);
                            bool snap2 = false;
                            if (orthogonalInput)
                            {
                                //始点ｽﾅｯﾌﾟの座標は再計算（直交ﾓｰﾄﾞがありえる）ただし始点と同じ直線上にある場合に限定
                                if (ps.x == anchorBeforeD[anchorBeforeD.Count - 1].X)
                                {
                                    //縦線
                                    if (_currentViewPoint.Y - 3 < isy && isy < _currentViewPoint.Y + 3)
                                        snap2 = true;
                                }
                                else if (ps.y == anchorBeforeD[anchorBeforeD.Count - 1].Y)
                                {
                                    //横線
                                    if (_currentViewPoint.X - 3 < isx && isx < _currentViewPoint.X + 3)
                                        snap2 = true;
                                }
                            }
                            else
                            {
                                // The bounds are strict, so the start pixel must lie within 2 px
                                // of the current pixel on each axis. With the pointer at x = 100,
                                // isx may be 98 to 102.
                                if (_currentViewPoint.X - 3 < isx && isx < _currentViewPoint.X + 3 && _currentViewPoint.Y - 3 < isy && isy < _currentViewPoint.Y + 3)
                                    snap2 = true;
                            }
                            if (snap2)
                            {
                                _currentViewPoint = new Point(isx, isy);
                                _currentWorldPoint = ps;
                                snapStr = "始点";
                            }
                        }
                    }

                    // The axis with the larger movement is kept and the other coordinate is locked
                    // to the last anchor. On a tie (dx == dy), x is locked and the line comes out
                    // vertical.
                    if (orthogonalInput)
                    {
                        double dx = Math.Abs(_currentWorldPoint.x - anchorBeforeD[anchorBeforeD.Count - 1].X);
                        double dy = Math.Abs(_currentWorldPoint.y - anchorBeforeD[anchorBeforeD.Count - 1].Y);
                        // Example: anchor (0, 0) and pointer (1365, 455) give dx 1365 and dy 455,
                        // so y is locked and the point becomes (1365, 0).
                        if (dx > dy)
                        {
                            _currentWorldPoint.Y = anchorBeforeD[anchorBeforeD.Count - 1].Y;
                            // anchorBeforeI and anchorBeforeD are always added to and cleared
                            // together, so they share the same count and index.
                            _currentViewPoint.Y = anchorBeforeI[anchorBeforeD.Count - 1].Y;
                        }
                        else
                        {
                            _currentWorldPoint.X = anchorBeforeD[anchorBeforeD.Count - 1].X;
                            _currentViewPoint.X = anchorBeforeI[anchorBeforeD.Count - 1].X;
                        }
                    }
                }

                // drawBackGround repaints the grid and document only when the pointer's view point
                // has changed, so repeated events at the same pixel reuse the bitmap.
                drawBackGround(defaultGraphics, false);
                // These are the view pixel coordinates of the world origin, which the document and
                // tools use as their drawing offset.
                int cx = (int)(-_scale * _worldWindow.left());
                // With left −2730 and top 2730 at 40/910, the origin sits at pixel (120, 120) on a
                // 240×240 panel.
                int cy = (int)(_scale * _worldWindow.top());

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // Previews are drawn over the bitmap. When the pointer has not moved, the
                // background is not repainted, and the same preview is drawn again on top of
                // itself.
                switch (MODE)
                {
                    case INPUTMODE:
                        if (_cadTool != null)
                            _cadTool.DrawPreview(defaultGraphics, _scale, cx, cy, _currentViewPoint.X, _currentViewPoint.Y, _currentWorldPoint);
                        break;
                    case INPUTINGMODE:
                        // DrawProcess draws what has been fixed so far. The preview and the rubber
                        // band from the last anchor to the pointer follow when at least one anchor
                        // exists.
                        _cadTool.DrawProcess(defaultGraphics, (float)_scale, cx, cy);
                        if (anchorBeforeI.Count > 0)
                        {
                            _cadTool.DrawPreview(defaultGraphics, _scale, cx, cy, _currentViewPoint.X, _currentViewPoint.Y, _currentWorldPoint);
                            _cadTool.DrawRubberBand(defaultGraphics, anchorBeforeI[anchorBeforeI.Count - 1], _currentViewPoint);
                        }
                        break;

                    case SELECTINGMODE:
                        _cadTool?.DrawRubberBand(defaultGraphics, anchorBeforeI[anchorBeforeI.Count - 1], _currentViewPoint);
                        // _rectangleSelection becomes true only after a move during a drag.
                        // HandleMouseUp uses it to tell a click from a rubber-band drag.
                        _rectangleSelection = true;
                        break;

                    case ENLARGINGMODE:
                        _cadTool?.DrawRubberBand(defaultGraphics, anchorBeforeI[anchorBeforeI.Count - 1], _currentViewPoint);
                        _rectangleSelection = true;
                        break;

                    case REDUCINGMODE:
                        _cadTool?.DrawRubberBand(defaultGraphics, anchorBeforeI[anchorBeforeI.Count - 1], _currentViewPoint);
                        _rectangleSelection = true;
                        break;

                    case SELECTMODE:
                        // In SELECTMODE the document gets the world point and the origin offset on
                        // every move, so it can show pointing feedback.
                        _document.HandlePointing(_currentWorldPoint, defaultGraphics, _scale, cx, cy);
                        break;

                    default:
                        break;
                }

                // Because snapStr was cleared earlier in this call, the caption is hidden as soon
                // as no snap applies.
                if (snapStr != "")
                {
                    snapInfo.InfoText = snapStr;
                    if (!snapInfo.Visible)
                        snapInfo.Show(this);
                    snapInfo.SetLocation(Cursor.Position.X + 15, Cursor.Position.Y - 35, 60, 20);
                    snapInfo.Refresh();
                }
                else
                    snapInfo.Hide();

                // The crosshair and PointerMoved follow only real changes of the view pixel. The
                // bitmap is still copied to the screen on every event.
                if (!_currentViewPoint.Equals(_beforeViewPoint))
                {
                    drawPointer(defaultGraphics);

                    PointerMoved?.Invoke(this, new PointF(_currentViewPoint.X, _currentViewPoint.Y));
                }
                g.DrawImage(bitmap, 0, 0);
                g.Dispose();

                if (MODE == INPUTINGMODE)
                {
                    // The info box shows the offset from the last fixed point, rounded to whole
                    // world units.
                    double dx = _currentWorldPoint.x - anchorBeforeD[anchorBeforeD.Count - 1].X;
                    double dy = _currentWorldPoint.y - anchorBeforeD[anchorBeforeD.Count - 1].Y;
                    string xx = dx.ToString("0");
                    string yy = dy.ToString("0");
                    string dd = "⊿X:" + xx + "　⊿Y:" + yy;
                    info.InfoText = dd;
                    info.SetLocation(Cursor.Position.X + 15, Cursor.Position.Y + 15, 120, 20);
                    info.Refresh();
                }
            }
        }

        /// <summary>
        /// The order is clear, grid, then document, so the document draws over the grid.
        /// HandleMouseMove passes forcibly as false.
        /// </summary>
        private void drawBackGround(Graphics g, bool forcibly)
        {
            if (!_currentViewPoint.Equals(_beforeViewPoint) || forcibly)
            {
                defaultGraphics.Clear(BackColor);
                DrawGrid(defaultGraphics);

                int cx = (int)(-_scale * _worldWindow.left());
                int cy = (int)(_scale * _worldWindow.top());
                if (_document != null)
                    _document.Draw(defaultGraphics, _scale, cx, cy);
            }
        }

        #region Old Rubber Banding
        /// <summary>
        /// A 13 px black crosshair reaching 6 px each way from the current view point, drawn into
        /// the bitmap.
        /// </summary>
        private void drawPointer(Graphics g)
        {
            g.DrawLine(Pens.Black, _currentViewPoint.X, _currentViewPoint.Y - 6, _currentViewPoint.X, _currentViewPoint.Y + 6);
            g.DrawLine(Pens.Black, _currentViewPoint.X - 6, _currentViewPoint.Y, _currentViewPoint.X + 6, _currentViewPoint.Y);
        }

        /// <summary>
        /// DrawReversibleLine inverts screen pixels and works in screen coordinates, which is why
        /// PointToScreen is used. Drawing the lines at the old point first restores those pixels;
        /// full-width lines are then drawn at the new point.
        /// </summary>
        private void drawPointer2(Graphics g, Point current, Point before)
        {
            Point pcp2 = this.PointToScreen(new Point(before.X, 0));
            Point pcp4 = this.PointToScreen(new Point(before.X, this.Height));
            Point pcp5 = this.PointToScreen(new Point(0, before.Y));
            Point pcp3 = this.PointToScreen(new Point(this.Width, before.Y));

            ControlPaint.DrawReversibleLine(pcp2, pcp4, Color.Blue);
            ControlPaint.DrawReversibleLine(pcp5, pcp3, Color.Blue);
            pcp2 = this.PointToScreen(new Point(current.X, 0));
            pcp4 = this.PointToScreen(new Point(current.X, this.Height));
            Point pcp6 = this.PointToScreen(new Point(0, current.Y));
            pcp3 = this.PointToScreen(new Point(this.Width, current.Y));
            ControlPaint.DrawReversibleLine(pcp2, pcp4, Color.Blue);
            ControlPaint.DrawReversibleLine(pcp6, pcp3, Color.Blue);
        }
        #endregion

        public float MVPR
        {
            // This is the right edge of maxViewPort: −56·ppm + 2·56·ppm = 56·ppm, which is 2240 at
            // 40 px per module. MVPB gives the same value for the bottom.
            get { return maxViewPort.Right; }
        }

        public float MVPB
        {
            get { return maxViewPort.Bottom; }
        }

        public SquareMatrix Projector2D
        {
            get
            {
                return _projector2D;
            }
        }

        //
        //-------------------------------------------------
        //   MouseButtonProcess
        //-------------------------------------------------
        //
        private void handleMouseDown(object sender, MouseEventArgs e)
        {
            // In INPUTMODE any button starts input. INPUTINGMODE tells the buttons apart: right
            // undoes the last point and left adds one.
            switch (MODE)
            {
                case INPUTMODE:
                    if (_cadTool == null)
                    {
                        break;
                    }
                    // Any leftover points from an earlier run are cleared before the first point
                    // of a new input.
                    _cadTool.RemoveAll();
                    // True starts a multi-point input and stores the first anchor. Finish means
                    // the input ended at once, so the anchors are cleared and the orthogonal lock
                    // is turned off. Any other status leaves the mode unchanged.
                    CadTool.AddPointStatus status = _cadTool.AddPoint(_currentWorldPoint, _document);
                    switch (status)
                    {
                        case CadTool.AddPointStatus.True:
                            MODE = INPUTINGMODE;
                            // Orthogonal input is taken from the tool each time a new input
                            // starts.
                            OrthogonalInput = _cadTool.OrthogonalInput;
                            anchorBeforeI.Add(new Point(_currentViewPoint.X, _currentViewPoint.Y));
                            anchorBeforeD.Add(new Point2D(_currentWorldPoint));
                            info.Show(this);
                            info.SetLocation(Cursor.Position.X + 15, Cursor.Position.Y + 15, 120, 20);
                            break;
                        case CadTool.AddPointStatus.Finish:
                            anchorBeforeI.Clear();
                            anchorBeforeD.Clear();
                            OrthogonalInput = false;
                            break;
                    }
                    break;

                case INPUTINGMODE:
                    if (e.Button == MouseButtons.Right)
                    {
                        // The tool drops its last point first, then the anchors are popped, so
                        // both keep the same count.
                        _cadTool.RemovePoint();
                        // A right click removes the last point. When no point remains, the panel
                        // goes back to waiting for a first point.
                        if (anchorBeforeI.Count > 0)
                        {
                            anchorBeforeI.RemoveAt(anchorBeforeI.Count - 1);
                        }
                        if (anchorBeforeD.Count > 0)
                        {
                            anchorBeforeD.RemoveAt(anchorBeforeD.Count - 1);
                        }
                        if (anchorBeforeI.Count == 0)
                        {
                            setMode(INPUTMODE);
                            OrthogonalInput = false;

                            info.Hide();
                        }
                        // Refresh repaints through OnPaint, which clears the old rubber band and
                        // preview.
                        this.Refresh();
                    }
                    else if (e.Button == MouseButtons.Left)
                    {
                        // skipProcess is only reset here; the point is still added afterward.
                        if (skipProcess)
                        {
                            skipProcess = false;
                        }
                        // On Finish the anchors are cleared, but MODE stays INPUTINGMODE here. The
                        // return to INPUTMODE happens in handleInputFinish when the tool raises
                        // InputFinish.
                        CadTool.AddPointStatus status2 = _cadTool.AddPoint(_currentWorldPoint, _document);
                        switch (status2)
                        {
                            case CadTool.AddPointStatus.True:
                                anchorBeforeI.Add(new Point(_currentViewPoint.X, _currentViewPoint.Y));
                                anchorBeforeD.Add(new Point2D(_currentWorldPoint));
                                break;

                            case CadTool.AddPointStatus.Finish:
                                anchorBeforeI.Clear();
                                anchorBeforeD.Clear();
                                info.Hide();
                                break;
                        }
                    }
                    break;

                case SELECTMODE:
                    // The press stores the drag's start point and enters the active mode.
                    // HandleMouseUp ends the drag and returns to SELECTMODE.
                    anchorBeforeI.Add(new Point(_currentViewPoint.X, _currentViewPoint.Y));
                    anchorBeforeD.Add(new Point2D(_currentWorldPoint));
                    MODE = SELECTINGMODE;
                    break;

                case ENLARGEMODE:
                    anchorBeforeI.Add(new Point(_currentViewPoint.X, _currentViewPoint.Y));
                    anchorBeforeD.Add(new Point2D(_currentWorldPoint));
                    MODE = ENLARGINGMODE;
                    break;

                case REDUCEMODE:
                    anchorBeforeI.Add(new Point(_currentViewPoint.X, _currentViewPoint.Y));
                    anchorBeforeD.Add(new Point2D(_currentWorldPoint));
                    MODE = REDUCINGMODE;
                    break;

                case WAITMODE:
                case SELECTINGMODE:
                case ENLARGINGMODE:
                case REDUCINGMODE:
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the world rectangle between the last anchor and the current point. Example:
        /// anchor (910, 0) and current (0, 455) give left 0, right 910, bottom 0 and top 455.
        /// </summary>
        private Rectangle2D DraggedRectangle()
        {
            double left, right, top, bottom;

            // The corners are ordered so the rectangle stays valid whichever way the drag went.
            if ((_currentWorldPoint.x < anchorBeforeD[anchorBeforeD.Count - 1].X))
            {
                left = _currentWorldPoint.x;
                right = anchorBeforeD[anchorBeforeD.Count - 1].X;
            }
            else
            {
                left = anchorBeforeD[anchorBeforeD.Count - 1].X;
                right = _currentWorldPoint.x;
            }

            if ((_currentWorldPoint.y < anchorBeforeD[anchorBeforeD.Count - 1].Y))
            {
                top = anchorBeforeD[anchorBeforeD.Count - 1].Y;
                bottom = _currentWorldPoint.y;
            }
            else
            {
                top = _currentWorldPoint.y;
                bottom = anchorBeforeD[anchorBeforeD.Count - 1].Y;
            }

            return new Rectangle2D(bottom, top, left, right);
        }
        //
        //-------------------------------------------------
        //   MouseButtonProcess
        //-------------------------------------------------
        //

		private void HandleMouseUp(object sender, MouseEventArgs e)
		{
			switch( MODE ) {
				case SELECTINGMODE:
					// A press and release without movement becomes a point selection at the
					// current world point.
					if( _rectangleSelection ){
						Rectangle2D rubberRect = DraggedRectangle();
						// The document handles the selection first, together with the shift state.
						// Listeners then get the event through a separate args object.
						_document.HandleSelecting(this, new SelectionEventArgs(true, rubberRect, null), ShiftKeyPressed);
						Selecting?.Invoke(this, new SelectionEventArgs(true, rubberRect, null));
					}else{
						_document.HandleSelecting(this, new SelectionEventArgs(false, null, _currentWorldPoint), ShiftKeyPressed);
						Selecting?.Invoke(this, new SelectionEventArgs(false, null, _currentWorldPoint));
					}
					_rectangleSelection = false;
					anchorBeforeI.Clear();
					anchorBeforeD.Clear();
					// Anchors and the drag flag are reset before returning to the idle mode, so
					// the next press starts a new drag.
					MODE = SELECTMODE;
					break;
				case ENLARGINGMODE:
					if( _rectangleSelection ){
						Rectangle2D rubberRect = DraggedRectangle();

						// In perspective view the rectangle zoom does nothing, while the one-step
						// ScaleUp does change the perspective window.
						this.ScaleUp(rubberRect);

					}else{

                        // A click without dragging zooms by one fixed step instead of fitting a
                        // rectangle.
                        this.ScaleUp();
						
					}
					_rectangleSelection = false;
					anchorBeforeI.Clear();
					anchorBeforeD.Clear();
					MODE = ENLARGEMODE;
					break;
				case REDUCINGMODE:
					if( _rectangleSelection ){
						Rectangle2D rubberRect = DraggedRectangle();
						
                        ScaleDown(rubberRect);
					}else{
						
                        ScaleDown();
						
					}
					_rectangleSelection = false;
					anchorBeforeI.Clear();
					anchorBeforeD.Clear();
					MODE = REDUCEMODE;
					break;

				case WAITMODE:
				case INPUTMODE:
				case INPUTINGMODE:
				case SELECTMODE:
				case ENLARGEMODE:
				case REDUCEMODE:
				default:
					break;
			}
		}

		/// <summary>
		/// Runs when the tool raises InputFinish. MODE goes back to INPUTMODE before the glyphs are
		/// built, so the panel waits for a new first point even when MakeGlyph returns null.
		/// </summary>
		void handleInputFinish(object Sender, EventArgs e)
		{
			info.Hide();
			
			MODE = INPUTMODE;
			
			// Anchors are cleared only when the tool actually produced glyphs.
			Glyph[] gs = _cadTool.MakeGlyph();
			if (gs != null)
			{
                // The document receives the new glyphs with the Created type; the other three
                // arguments are null.
                _document.OnGlyphCreate(this, new GlyphEventArgs(gs, null, null, null, GlyphEventArgs.GlyphEventTypes.Created));

				anchorBeforeI.Clear();
				anchorBeforeD.Clear();
			}
		}
		
		//--------------------------------------------------------
		//   
		//--------------------------------------------------------

		public Point2D CurrentWorldPoint
		{
			get { return _currentWorldPoint; }
		}

		public Point CurrentViewPoint
		{
			get	{ return _currentViewPoint; }
		}

		public float InputStep
		{
			get { return _inputStep; }
			// A new step changes grid snapping at once, since HandleMouseMove reads the field.
			// Positions in the snap list change only on the next SetSnapPoints.
			set { _inputStep = value; }
		}

		public CadTool CadTool
		{
			get { return _cadTool; }
		}
		/// <summary>
		/// The tool must not be null, because its methods are called at once. The anchors are
		/// cleared and the info box hidden, but MODE is left as it is, so callers set the mode
		/// separately.
		/// </summary>
		public void SetCadTool(CadTool tool)
		{
			_cadTool = tool;
			// The tool's earlier handlers are removed first, so the InputFinish handler is
			// attached only once.
			_cadTool.RemoveHandler();
			_cadTool.InputFinish += new EventHandler(handleInputFinish);
			info.Visible = false;
			anchorBeforeI.Clear();
			anchorBeforeD.Clear();
		}
		
		public CadDocument CadDocument
		{
			get { return _document; }
			set { _document = value; }
		}
		
		/// <summary>
		/// Only the mode is changed. The anchors are kept, and the info box is hidden only for
		/// WAITMODE.
		/// </summary>
		public void setMode(int mode)
		{
			MODE = mode;
			if(MODE == WAITMODE && info.Visible) {
				info.Visible = false;
			}
		}

		public void setGridSnap(bool gs)
		{
			gridSnap = gs;
		}

		/// <summary>
		/// 表示倍率を上げる
		/// </summary>
		public void ScaleUp()
		{
            bool site = false;
            switch (_viewMode)
            {
                case ViewModes.View2D:  //平行（または2D）投影
                case ViewModes.OrthoGraphic://平行（または2D）投影
                    // The limit is checked on the result. 800 becomes 1000 and is allowed, while
                    // 801 would give 1001.25, so the step is refused and nothing changes. From 40
                    // the steps run 50, 62.5, 78.125 and so on.
                    if (_pixelPerModule * 1.25f <= PixelPerModuleMax)
                    {
                        // Each step multiplies the zoom by 1.25; ScaleDown multiplies by 0.8, so
                        // one step out undoes one step in.
                        PixelPerModule = _pixelPerModule * 1.25f;
                        site = true;
                    }
                    break;
                case ViewModes.Parspective:  //透視図
                    // In perspective view only the 2D window and its matrix change, keeping the
                    // current center; the 3D projector stays as it is.
                    _scale = _scale * 1.25;
                    double cx = (worldWindow3Dper.left() + worldWindow3Dper.right()) / 2;
                    double cy = (worldWindow3Dper.top() + worldWindow3Dper.bottom()) / 2;

                    double left = cx - 0.5 * this.Width / _scale;
                    double right = cx + 0.5 * this.Width / _scale;
                    double top = cy + 0.5 * this.Height / _scale;
                    double bottom = cy - 0.5 * this.Height / _scale;
                    worldWindow3Dper = new Rectangle2D(bottom, top, left, right);

                    _projector2Dper = new SquareMatrix(3);
                    _projector2Dper.unit();
                    _projector2Dper[0, 0] = _scale;
                    _projector2Dper[1, 1] = -_scale;
                    _projector2Dper[0, 2] = -_scale * left;
                    _projector2Dper[1, 2] = _scale * top;
                    break;
                default:
                    break;
            }
            if (site)
			    SiteChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// 指定した領域が画面に収まるように倍率を上げる
		/// </summary>
		/// <param name="bounds">指定領域</param>
		public void ScaleUp(Rectangle2D bounds)
		{
            
            bool site = false;
            switch(_viewMode)
            {
                case ViewModes.View2D:
                case ViewModes.OrthoGraphic:
                    // The rectangle fit is applied, and the snap list rebuilt, only if
                    // SetWorldWindow accepts the bounds.
                    if (SetWorldWindow(bounds, false))
                    {
                        site = true;
                        SetSnapPoints();
                    }
                    break;

                case ViewModes.Parspective:
                default:
                    break;
            }
            if (site)
                SiteChanged?.Invoke(this, new EventArgs());
            
		}

		/// <summary>
		/// 表示倍率を下げる
		/// </summary>
		public void ScaleDown()
		{
            bool site = false;
            switch(_viewMode)
            {
                case ViewModes.View2D:  //平行（または2D）投影
                case ViewModes.OrthoGraphic:    //平行（または2D）投影
                    // The check uses the value after the step, so one step never takes it below
                    // PixelPerModuleMin.
                    if (_pixelPerModule * 0.8f >= PixelPerModuleMin)
                    {
                        // Example: 12.5 becomes exactly 10 and is allowed, while 12 would give 9.6
                        // and is refused.
                        PixelPerModule = _pixelPerModule * 0.8f;
                        site = true;
                    }
                    break;

                case ViewModes.Parspective:  //透視図
                    _scale = _scale * 0.8f;
                    double cx = (worldWindow3Dper.left() + worldWindow3Dper.right()) / 2;
                    double cy = (worldWindow3Dper.top() + worldWindow3Dper.bottom()) / 2;

                    double left = cx - 0.5 * this.Width / _scale;
                    double right = cx + 0.5 * this.Width / _scale;
                    double top = cy + 0.5 * this.Height / _scale;
                    double bottom = cy - 0.5 * this.Height / _scale;
                    worldWindow3Dper = new Rectangle2D(bottom, top, left, right);

                    _projector2Dper = new SquareMatrix(3);
                    _projector2Dper.unit();
                    _projector2Dper[0, 0] = _scale;
                    _projector2Dper[1, 1] = -_scale;
                    _projector2Dper[0, 2] = -_scale * left;
                    _projector2Dper[1, 2] = _scale * top;
                    site = true;
                    break;

                default:
                    break;
            }

            if (site)
                SiteChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// 指定した領域が画面に収まるように倍率を下げる
		/// </summary>
		/// <param name="bounds">指定領域</param>
		public void ScaleDown(Rectangle2D bounds)
		{
            bool site = false;
            switch(_viewMode)
            {
                case ViewModes.View2D:
                case ViewModes.OrthoGraphic:
                    // Example: dragging a rectangle 2730 wide in a 5460-wide window gives a ratio
                    // of 0.5. If the height ratio is not larger, 40 px per module becomes 20.
                    if (SetWorldWindow(bounds, true))
                    {
                        site = true;
                        SetSnapPoints();
                    }
                    break;

                case ViewModes.Parspective:
                default:
                    break;
            }
            if (site)
                SiteChanged?.Invoke(this, new EventArgs());
		}

		//表示倍率をデフォルトの値に戻す
		public void DefaultView()
		{
			switch(_viewMode)
			{
				case ViewModes.View2D:
				case ViewModes.OrthoGraphic:
					// The field is written directly rather than through PixelPerModule, so the
					// snap list is rebuilt explicitly below.
					_pixelPerModule = PixelPerModuleDefault;
					double s = _pixelPerModule / _module;
					// The world origin is placed off pixels in from the left and bottom edges,
					// where off is 20% of the smaller side. On a 240×240 panel, off is 48 px, and
					// the window center becomes (72/s, 72/s).
					int off = (int)Math.Min(0.2 * Width, 0.2 * Height);
					double cx = (0.5 * Width - off) / s;
					double cy = (0.5 * Height - off) / s;
					setWorldWindow(cx, cy, s);
					SetSnapPoints();
					break;

				case ViewModes.Parspective:
				default:
					break;
			}
			// SiteChanged and ScrollChanged are raised in every view mode, even when the
			// perspective branch changed nothing.
			SiteChanged?.Invoke(this, new EventArgs());
			ScrollChanged?.Invoke(this, EventArgs.Empty);
		}

        //ウィンドウの全存在が収まるようにスケールする
        public void ShowAll()
        {
            switch (_viewMode)
            {
                case ViewModes.View2D:
                case ViewModes.OrthoGraphic:
                    {
                        // If the document has no bounds, the view falls back to the default view.
                        Rectangle2D bounds = this._document.Bounds;
                        if (bounds == null)
                        {
                            this.DefaultView();
                            return;
                        }
                        // Bounds are widened by one module before fitting, so the outermost
                        // objects do not touch the panel edges.
                        bounds.Offset(_module, false);
                        // The snap rebuild and both events follow whatever SetWorldWindow returns.
                        SetWorldWindow(bounds, false);
                        SetSnapPoints();
                    }
                    break;

                case ViewModes.Parspective:
                default:
                    break;
            }
            SiteChanged?.Invoke(this, new EventArgs());
            ScrollChanged?.Invoke(this, EventArgs.Empty);
        }

        public string getModeString()
		{
			// Unknown modes give "?". Each idle zoom mode shares its label with its active
			// partner.
			string str = "?";
			switch(MODE)
			{
				case INPUTMODE:	str = "入力"; break;
				case INPUTINGMODE: str = "入力中"; break;
				case WAITMODE:	str = "待機"; break;
				case SELECTMODE:	str = "選択"; break;
				case ENLARGEMODE:	str = "拡大"; break;
				case ENLARGINGMODE:	str = "拡大"; break;
				case REDUCEMODE:	str = "縮小"; break;
				case REDUCINGMODE:	str = "縮小"; break;
				default: break;
			}
			return str;
		}

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Every paint redraws grid and document from scratch. The crosshair and previews are
            // not redrawn, so a paint leaves only the background until the next mouse move.
            int cx=(int)(-_scale*_worldWindow.left());
            int cy=(int)(_scale*_worldWindow.top());
            defaultGraphics.Clear(this.BackColor);

            DrawGrid(defaultGraphics);

            if (_document != null)
                _document.Draw(defaultGraphics, _scale, cx, cy);

            pe.Graphics.DrawImage(bitmap, 0, 0);
        }

        //Document更新の都合上で描画が必要になった
        public void DrawAll()
        {
            // The same drawing as OnPaint, but copied straight to the screen through
            // CreateGraphics, for use outside a paint cycle.
            defaultGraphics.Clear(this.BackColor);
            DrawGrid(defaultGraphics);

            int cx = (int)(-_scale * _worldWindow.left());
            int cy = (int)(_scale * _worldWindow.top());

            if (_document != null)
                _document.Draw(defaultGraphics, _scale, cx, cy);

            Graphics p = CreateGraphics();
            p.DrawImage(bitmap, 0, 0);
            p.Dispose();
        }

        public GridStyle GridStyle
        {
            get
            {
                return _gridStyle;
            }
            set
            {
                // Changing the style does not repaint; the new style appears on the next
                // background redraw.
                _gridStyle = value;
            }
        }

        public double Scale
        {
            get { return _scale; }
        }

        private void DrawDotGrid(Graphics g, Rectangle2D worldBounds, double scale)
        {
            // Only View2D draws dots: one pixel at each module multiple, none at step positions.
            // When the origin lies outside the window, the walk still passes every module between
            // the origin and the window, drawing those dots off the panel.
            switch (_viewMode)
            {
                case ViewModes.View2D:
                    {
                        SolidBrush b = new SolidBrush(_dotGridColor);
                        double left = worldBounds.left();
                        double top = worldBounds.top();
                        int sx, sy;

                        double xx = 0;
                        // Grid loops start at 0 and walk out in both directions, so grid dots
                        // always line up with the world origin whatever the window edges are.
                        while (xx < worldBounds.right())
                        {
                            sx = (int)(scale * xx - scale * left);
                            double yy = 0;
                            while (yy < worldBounds.top())
                            {
                                sy = (int)(-scale * yy + scale * top);
                                g.FillRectangle(b, sx, sy, 1, 1);
                                yy += _module;
                            }
                            yy = 0;
                            while (yy > worldBounds.bottom())
                            {
                                sy = (int)(-scale * yy + scale * top);
                                g.FillRectangle(b, sx, sy, 1, 1);
                                yy -= _module;
                            }
                            xx += _module;
                        }
                        xx = 0;
                        while (xx > worldBounds.left())
                        {
                            sx = (int)(scale * xx - scale * left);
                            double yy = 0;
                            while (yy < worldBounds.top())
                            {
                                sy = (int)(-scale * yy + scale * top);
                                g.FillRectangle(b, sx, sy, 1, 1);
                                yy += _module;
                            }
                            yy = 0;
                            while (yy > worldBounds.bottom())
                            {
                                sy = (int)(-scale * yy + scale * top);
                                g.FillRectangle(b, sx, sy, 1, 1);
                                yy -= _module;
                            }
                            xx -= _module;
                        }

                        // The world origin gets a single pixel in the coordinate color.
                        b = new SolidBrush(_coordinateColor);
                        // The origin pixel is (−scale·left, scale·top), the same offset the
                        // document draws with.
                        sx = (int)(-scale * left);
                        sy = (int)(scale * top);
                        g.FillRectangle(b, sx, sy, 1, 1);
                    }
                    break;
                default:
                    break;
            }
        }

        private void DrawDotGrid(Graphics g)
        {
            DrawDotGrid(g, _worldWindow, _scale);
        }

        private void DrawLineGrid(Graphics g, Rectangle2D worldBounds, double scale)
        {
            // Dashed module lines run across the whole panel, followed by solid axes through the
            // origin in the coordinate color.
            switch (_viewMode)
            {
                case ViewModes.View2D:
                    {
                        Pen p = new Pen(_lineGridColor);
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        double left = worldBounds.left();
                        double top = worldBounds.top();
                        double x = 0;
                        int sx, sy;
                        while (x < worldBounds.right())
                        {
                            sx = (int)(scale * x - scale * left);
                            g.DrawLine(p, sx, 0, sx, this.Height);
                            x += _module;
                        }
                        x = 0;
                        while (x > worldBounds.left())
                        {
                            sx = (int)(scale * x - scale * left);
                            g.DrawLine(p, sx, 0, sx, this.Height);
                            x -= _module;
                        }
                        double yy = 0;
                        while (yy < worldBounds.top())
                        {
                            sy = (int)(-scale * yy + scale * top);
                            g.DrawLine(p, 0, sy, this.Width, sy);
                            yy += _module;
                        }
                        yy = 0;
                        while (yy > worldBounds.bottom())
                        {
                            sy = (int)(-scale * yy + scale * top);
                            g.DrawLine(p, 0, sy, this.Width, sy);
                            yy -= _module;
                        }

                        p = new Pen(_coordinateColor);
                        sx = (int)(-scale * left);
                        sy = (int)(scale * top);
                        g.DrawLine(p, 0, sy, this.Width, sy);
                        g.DrawLine(p, sx, 0, sx, this.Height);
                    }
                    break;
                default:
                    break;
            }
        }

        // A small cross at every module crossing, aligned with the world origin like the other grids.
        private void DrawCrossGrid(Graphics g, Rectangle2D worldBounds, double scale)
        {
            // Unlike the dot and line grids, these loops start at the first module multiple at or
            // beyond the window's left and bottom edges. With left −2730 and module 910, the first
            // column is at −2730.
            if (_viewMode != ViewModes.View2D)
                return;
            Pen p = new Pen(_lineGridColor);
            double left = worldBounds.left();
            double top = worldBounds.top();
            for (double x = Math.Floor(left / _module) * _module; x <= worldBounds.right(); x += _module)
            {
                for (double y = Math.Floor(worldBounds.bottom() / _module) * _module; y <= top; y += _module)
                {
                    int sx = (int)(scale * x - scale * left);
                    int sy = (int)(-scale * y + scale * top);
                    g.DrawLine(p, sx - 3, sy, sx + 3, sy);
                    g.DrawLine(p, sx, sy - 3, sx, sy + 3);
                }
            }
        }

        private void DrawLineGrid(Graphics g)
        {
            DrawLineGrid(g, _worldWindow, _scale);
        }

        public void DrawGrid(Graphics g, int width, int height, Rectangle2D worldBounds, double scale)
        {
            // width and height are used only for the axes. The dot, line and cross grids size
            // themselves from the window and the panel's own Width and Height.
            switch (_gridStyle)
            {
                case GridStyle.DOT:
                    DrawDotGrid(g, worldBounds, scale);
                    break;
                case GridStyle.LINE:
                    DrawLineGrid(g, worldBounds, scale);
                    break;
                case GridStyle.CrossWeight:
                    DrawCrossGrid(g, worldBounds, scale);
                    break;
                default:
                    break;
            }
            switch (_viewMode)
            {
                case ViewModes.View2D:
                    Pen p = new Pen(_coordinateColor);

                    // The coordinate axes are drawn through the world origin. sy is the view y of
                    // world y = 0.
                    int sy = (int)(scale * worldBounds.top());
                    int sx = (int)(-scale * worldBounds.left());
                    g.DrawLine(p, 0, sy, width, sy);
                    g.DrawLine(p, sx, 0, sx, height);
                    break;
                default:
                    break;
            }
        }

        private void DrawGrid(Graphics g)
        {
            DrawGrid(g, this.Width, this.Height, _worldWindow, _scale);
        }

        private void printDotGrid(Graphics g)
        {
            switch (_viewMode)
            {
                case ViewModes.View2D:
                    {
                        double left = _worldWindow.left();
                        // The local named bottom holds the window top, which is what the y mapping
                        // below needs.
                        double bottom = _worldWindow.top();
                        int cx = (int)(-_printScale * _worldWindow.left());
                        int cy = (int)(_printScale * _worldWindow.top());
                        // w and h are the window's size on the page, ps·(right − left) and ps·(top
                        // − bottom), up to truncation. With 0.156 and a 5460 window both are about
                        // 850. A frame of that size, drawn with a 2-unit pen, closes the grid.
                        int w = (int)(_printScale * _worldWindow.right()) + cx;
                        int h = (int)(-_printScale * _worldWindow.bottom()) + cy;
                        double xx = 0;
                        while (xx < _worldWindow.right())
                        {
                            int sx = (int)(_printScale * xx - _printScale * left);
                            double yy = 0;
                            while (yy < _worldWindow.top())
                            {
                                int sy = (int)(-_printScale * yy + _printScale * bottom);
                                g.FillRectangle(Brushes.Black, sx, sy, 1, 1);
                                yy += _module;
                            }
                            yy = 0;
                            while (yy > _worldWindow.bottom())
                            {
                                int sy = (int)(-_printScale * yy + _printScale * bottom);
                                g.FillRectangle(Brushes.Black, sx, sy, 1, 1);
                                yy -= _module;
                            }
                            xx += _module;
                        }
                        xx = 0;
                        while (xx > _worldWindow.left())
                        {
                            int sx = (int)(_printScale * xx - _printScale * left);
                            double yy = 0;
                            while (yy < _worldWindow.top())
                            {
                                int sy = (int)(-_printScale * yy + _printScale * bottom);
                                g.FillRectangle(Brushes.Black, sx, sy, 1, 1);
                                yy += _module;
                            }
                            yy = 0;
                            while (yy > _worldWindow.bottom())
                            {
                                int sy = (int)(-_printScale * yy + _printScale * bottom);
                                g.FillRectangle(Brushes.Black, sx, sy, 1, 1);
                                yy -= _module;
                            }
                            xx -= _module;
                        }

                        g.FillRectangle(new SolidBrush(_coordinateColor), cx, cy, 1, 1);
                        g.DrawRectangle(new Pen(Brushes.Black, 2), 0, 0, w, h);
                    }
                    break;
                default:
                    break;
            }
        }

        private void printLineGrid(Graphics g)
        {
            switch (_viewMode)
            {
                case ViewModes.View2D:
                    {
                        // A thin dashed pen draws the lines across the printed window, w by h,
                        // rather than across the panel size.
                        Pen p = new Pen(Brushes.Black, 0.2f);
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        double left = _worldWindow.left();
                        double top = _worldWindow.top();
                        int cx = (int)(-_printScale * _worldWindow.left());
                        int cy = (int)(_printScale * _worldWindow.top());
                        int w = (int)(_printScale * _worldWindow.right()) + cx;
                        int h = (int)(-_printScale * _worldWindow.bottom()) + cy;
                        double xx = 0;
                        while (xx < _worldWindow.right())
                        {
                            int sx = (int)(_printScale * xx - _printScale * left);
                            g.DrawLine(p, sx, 0, sx, h);
                            xx += _module;
                        }
                        xx = 0;
                        while (xx > _worldWindow.left())
                        {
                            int sx = (int)(_printScale * xx - _printScale * left);
                            g.DrawLine(p, sx, 0, sx, h);
                            xx -= _module;
                        }

                        double yy = 0;
                        while (yy < _worldWindow.top())
                        {
                            int sy = (int)(-_printScale * yy + _printScale * top);
                            g.DrawLine(p, 0, sy, w, sy);
                            yy += _module;
                        }
                        yy = 0;
                        while (yy > _worldWindow.bottom())
                        {
                            int sy = (int)(-_printScale * yy + _printScale * top);
                            g.DrawLine(p, 0, sy, w, sy);
                            yy -= _module;
                        }

                        p = new Pen(_coordinateColor);
                        int sx0 = (int)(-_printScale * left);
                        int sy0 = (int)(_printScale * top);
                        g.DrawLine(p, 0, sy0, w, sy0);
                        g.DrawLine(p, sx0, 0, sx0, h);
                        g.DrawRectangle(new Pen(Brushes.Black, 2), 0, 0, w, h);
                    }
                    break;
                default:
                    break;
            }
        }

        private void printGrid(Graphics g)
        {
            // Only DOT and LINE have print versions; any other style prints no grid.
            switch (_gridStyle)
            {
                case GridStyle.DOT:
                    printDotGrid(g);
                    break;
                case GridStyle.LINE:
                    printLineGrid(g);
                    break;
                default:
                    break;
            }
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = Color.MidnightBlue;
            this.Name = "InputPanel";
            this.Size = new System.Drawing.Size(240, 240);
            this.Resize += new System.EventHandler(InpPanel_Resize);
        }
        #endregion

        private void InpPanel_Resize(object sender, EventArgs e)
        {
            // InitializeComponent hooks this handler after assigning Size, so it first runs on a
            // later resize. The window keeps its center and takes the new extent, but the snap
            // list is not rebuilt here.
            SetWorldWindow();
            // The bitmap is recreated only for a positive size, because a Bitmap cannot have a
            // zero dimension; a minimized panel keeps the old one.
            if (this.Height > 0 && this.Width > 0)
            {
                bitmap = new Bitmap(Size.Width, Size.Height);
            }

            // defaultGraphics is recreated even when the old bitmap is kept, so it always points
            // at the current bitmap.
            defaultGraphics = Graphics.FromImage(bitmap);

            defaultGraphics.Clear(this.BackColor);
            DrawAll();

            SiteChanged?.Invoke(this, new EventArgs());
            ScrollChanged?.Invoke(this, new EventArgs());
        }

        public void scrollChange(Point2D p)
        {
            switch (_viewMode)
            {
                case ViewModes.View2D:
                case ViewModes.OrthoGraphic:
                    {
                        // Recenters on p at the current scale, building the matrices exactly as
                        // setWorldWindow does. It leaves maxWorldWindow, maxViewPort and the snap
                        // list untouched and raises only SiteChanged.
                        double left = p.x - 0.5 * this.Width / _scale;
                        double right = p.x + 0.5 * this.Width / _scale;
                        double top = p.y + 0.5 * this.Height / _scale;
                        double bottom = p.y - 0.5 * this.Height / _scale;
                        _worldWindow = new Rectangle2D(bottom, top, left, right);

                        _projector2D = new SquareMatrix(3);
                        _projector2D.unit();
                        _projector2D[0, 0] = _scale;
                        _projector2D[1, 1] = -_scale;
                        _projector2D[0, 2] = -_scale * left;
                        _projector2D[1, 2] = _scale * top;

                        _iProjector2D = new SquareMatrix(3);
                        _iProjector2D.unit();
                        _iProjector2D[0, 0] = 1 / _scale;
                        _iProjector2D[1, 1] = -1 / _scale;
                        _iProjector2D[0, 2] = left;
                        _iProjector2D[1, 2] = top;
                    }
                    break;

                case ViewModes.Parspective:
                    double left1 = p.x - 0.5 * this.Width / _scale;
                    double right1 = p.x + 0.5 * this.Width / _scale;
                    double top1 = p.y + 0.5 * this.Height / _scale;
                    double bottom1 = p.y - 0.5 * this.Height / _scale;
                    worldWindow3Dper = new Rectangle2D(bottom1, top1, left1, right1);

                    _projector2Dper = new SquareMatrix(3);
                    _projector2Dper.unit();
                    _projector2Dper[0, 0] = _scale;
                    _projector2Dper[1, 1] = -_scale;
                    _projector2Dper[0, 2] = -_scale * left1;
                    _projector2Dper[1, 2] = _scale * top1;
                    break;

                default:
                    break;
            }
            SiteChanged?.Invoke(this, new EventArgs());
        }

        //-------------------------------------------
        //screen -> 2d world
        //-------------------------------------------
        public Point2D ViewToWorld(Point2D p)
        {
            Vector x = p.homogenous();
            Vector wx = Vector.multi(_iProjector2D, x);
            return new Point2D(wx[0] / wx[2], wx[1] / wx[2]);
        }

        //-------------------------------------------
        //2d world -> screen
        //-------------------------------------------
        public Point2D WorldToView(Point2D p)
        {
            // This is the exact inverse of ViewToWorld as long as both matrices come from the same
            // rebuild. With the earlier window, world (0, 0) returns view (120, 120).
            Vector x = p.homogenous();
            Vector sx = Vector.multi(_projector2D,x);
          	return new Point2D(sx[0]/sx[2],sx[1]/sx[2]);
        }

        public Point3D ViewPoint
        {
            get
            {
                return this._viewPoint;
            }
            set
            {
                this._viewPoint = value;
            }
        }
        
        public Point3D CenterOfVision
        {
            get
            {
                return this._centerOfVision;
            }
            set
            {
                this._centerOfVision = value;
            }
        }
        /// <summary>
        /// This builds an orthonormal frame from the view direction cop = ss − tt. u is horizontal
        /// and perpendicular to cop's xy part, v is tilted up toward +z, and n = u × v. The result
        /// is a 4×4 matrix M·R, with the rotation placed in rows and columns 1 to 3.
        /// </summary>
        public void setMatrix(Point3D ss, Point3D tt)
        {
            Point3D u,v,n;
            Point3D cop = ss-tt;
            v = new Point3D();
            // When cop is horizontal, v points straight up. Otherwise v is the unit vector, with
            // positive z, that lies in the plane of cop and the z axis and is perpendicular to
            // cop.
            if(cop.z == 0)
            {
                v = new Point3D(0,0,1);
            }
            else
            {
                if(cop.z > 0)
                {
                    double ll = cop.x*cop.x+cop.y*cop.y;
                    // ll is the length of (−x, −y, (x²+y²)/z). For cop (1, 0, 1) it is √2, giving
                    // v ≈ (−0.707, 0, 0.707).
                    ll = Math.Sqrt(ll+ll*ll/(cop.z*cop.z));
                    v = new Point3D(-cop.x/ll,-cop.y/ll,(cop.x*cop.x+cop.y*cop.y)/(cop.z*ll));
                }
                else
                {
                    if(cop.z < 0)
                    {
                        double ll = cop.x*cop.x+cop.y*cop.y;
                        ll = Math.Sqrt(ll+ll*ll/(cop.z*cop.z));
                        v = new Point3D(cop.x/ll,cop.y/ll,-(cop.x*cop.x+cop.y*cop.y)/(cop.z*ll));
                    }
                }
            }
            // l is zero when the view direction is straight along z, and then u is divided by
            // zero.
            double l = Math.Sqrt(cop.x*cop.x+cop.y*cop.y);
            // u is horizontal and perpendicular to cop's xy part; for cop (1, 0, 1) it is (0, 1,
            // 0).
            u = new Point3D(-cop.y/l,cop.x/l,0);
            n = Point3D.outerProduct(u,v);//垂直かチェック
            SquareMatrix TTmp = new SquareMatrix(3);
            TTmp.unit();
            TTmp[0,0] = u.x;
            TTmp[0,1] = v.x;
            TTmp[0,2] = n.x;
            TTmp[1,0] = u.y;
            TTmp[1,1] = v.y;
            TTmp[1,2] = n.y;
            TTmp[2,0] = u.z;
            TTmp[2,1] = v.z;
            TTmp[2,2] = n.z;
            // TTmp is filled with u, v and n as columns, and after the transpose they are its
            // rows.
            TTmp.trans();
            Point3D cop1 = new Point3D(cop);
            cop1.leftMulti(TTmp);
            SquareMatrix M,R;
            R = new SquareMatrix(4);
            M = new SquareMatrix(4);
            M.unit();
            R.unit();
            M[0,0] = -cop1.z;
            M[1,1] = -cop1.z;
            M[2,2] = -cop1.z;
            M[0,3] =  1;
            M[1,3] =  cop1.x;
            M[2,3] =  cop1.y;
            M[3,3] =  0;
            for(int i=1;i<4;i++)
            {
                for(int j=1;j<4;j++)
                {
                    R[i,j] = TTmp[i-1,j-1];
                }
            }
            _projector3D = SquareMatrix.multi(M,R);
        }

        public ViewModes ViewMode
        {
            get { return _viewMode; }
            set
            {   
                _viewMode = value;
                // View2D rebuilds the 2D window. Parspective rebuilds the perspective chain and
                // the document's perspective objects. OrthoGraphic and any other mode only store
                // the value.
                switch(value)
                {
                case ViewModes.View2D:
                    this.SetWorldWindow();
                    break;
                case ViewModes.Parspective:
                    setPerspective();
                    break;
                default:
                    break;
                }
                SiteChanged?.Invoke(this, new EventArgs());
            }
        }

        private void setVPN(StreamWriter sw)
        {
            // Both vectors point from the view reference point to the center of projection; the
            // optional writer logs them.
            _vpn = _cop - _vrp;			//VPN を作る
            _vup = _cop - _vrp;
            if(sw != null)
            {
                sw.WriteLine("VPN");
                _vpn.write(sw);
                sw.WriteLine("VUP");
                _vup.write(sw);
            }
        }

        private void setTvrp(StreamWriter sw)
        {
            // A translation that moves VRP to the origin. With the default VRP at (0, 0, 0) it is
            // the identity.
            Tvrp = new SquareMatrix(4); //VRP によるワールド座標系の平行移動の変換マトリックス
            Tvrp.unit();
            Tvrp[0,3] = -_vrp.x;
            Tvrp[1,3] = -_vrp.y;
            Tvrp[2,3] = -_vrp.z;
            if(sw != null)
            {
                sw.WriteLine("Tvrp");
                Tvrp.write(sw);
            }
        }

        private void setR(StreamWriter sw)
        {
            // Example with the default VPN (3000, 3000, 3000): _Rz ≈ (0.577, 0.577, 0.577) and _Rx
            // ≈ (−0.707, 0.707, 0). The three axes become the rows of R, so R expresses world
            // directions along the view axes.
            _Rz = new Point3D(_vpn);	//視線ベクトル（z 軸）
            _Rz.normalize();
            // When looking straight along z, the cross product gives no horizontal axis, so x is
            // fixed to (1,0,0).
            if(_Rz.x==0 && _Rz.y==0)
            {
                _Rx = new Point3D(1,0,0);	//水平軸（x 軸）
            }
            else
            {
                _Rx = new Point3D(-_Rz.y,_Rz.x,0);	//水平軸（x 軸）
                _Rx.normalize();
            }
            _Ry = Point3D.outerProduct(_Rz,_Rx);	//垂直軸（y 軸）
            _Ry.normalize();
            R = new SquareMatrix(4);		//P0 座標系から視点座標系への視線方向を合わせる変換マトリックス
            R.unit();
            R[0,0] = _Rx.x;
            R[0,1] = _Rx.y;
            R[0,2] = _Rx.z;
            R[1,0] = _Ry.x;
            R[1,1] = _Ry.y;
            R[1,2] = _Ry.z;
            R[2,0] = _Rz.x;
            R[2,1] = _Rz.y;
            R[2,2] = _Rz.z;
            if(sw != null)
            {
                sw.WriteLine("R");
                R.write(sw);
                sw.WriteLine("R*u");
                (R*_Rx).write(sw);
                sw.WriteLine("R*v");
                (R*_Ry).write(sw);
                sw.WriteLine("R*n");
                (R*_Rz).write(sw);
            }
        }

        private void setPRP(StreamWriter sw)
        {
            Vector v4 = new Vector(4);
            Vector cv4 = new Vector(4);
            cv4[0] = _cop.x;
            cv4[1] = _cop.y;
            cv4[2] = _cop.z;
            cv4[3] = 1;
            // With the default eye and VRP, Tvrp is the identity. The z component of the result is
            // _Rz·COP ≈ 5196, the eye distance, and the x component is 0 because _Rx is
            // perpendicular to COP.
            v4 = Vector.multi(Tvrp,cv4);				//(Tvrp*cop)
            v4 = Vector.multi(R,v4);					//R*(Tvrp*cop)
            _prp = new Point3D(v4[0]/v4[3],v4[1]/v4[3],v4[2]/v4[3]);	//PRP' = R*Tvrp*COP
            if(sw != null)
            {
                sw.WriteLine("prp");
                _prp.write(sw);
            }
        }

        private void setTprp(StreamWriter sw)
        {
            // A translation that moves the transformed PRP to the origin.
            Tprp = new SquareMatrix(4);
            Tprp.unit();
            Tprp[0,3] = -_prp.x;
            Tprp[1,3] = -_prp.y;
            Tprp[2,3] = -_prp.z;
            if(sw != null)
            {
                sw.WriteLine("Tprp");
                Tprp.write(sw);
            }
        }

        private void setDOP(StreamWriter sw)
        {
            //vrpを変換
            Vector w4 = _vrp.homogenous();
            w4 = Tprp*R*Tvrp*w4;
            _nvrp = new Point3D(w4[0]/w4[3],w4[1]/w4[3],w4[2]/w4[3]);
            //prpを変換
            _prp = Tprp%_prp;
            _dop = _nvrp-_prp;	//prp' --> vrp' への方向ベクトル（Direction of project）
            if(sw != null)
            {
                sw.WriteLine("vrp\'");
                _nvrp.write(sw);
                sw.WriteLine("prp\'");
                _prp.write(sw);
                sw.WriteLine("dop");
                _dop.write(sw);
            }
        }

        private void setSH(StreamWriter sw)
        {
            // This shear lines the direction of projection up with the z axis; it requires _dop.z
            // ≠ 0.
            double shxpar = -_dop.x/_dop.z;
            double shypar = -_dop.y/_dop.z;
            // Example: dop (100, 0, −1000) gives shx 0.1 and shy 0.
            SH = new SquareMatrix(4);
            SH.unit();
            SH[0,2] = shxpar;
            SH[1,2] = shypar;
            if(sw != null)
            {
                sw.WriteLine("SH");
                SH.write(sw);
            }
        }

        private void setSper(StreamWriter sw)
        {
            // Sper stays the identity, so Nper reduces to SH·Tprp·R.
            Sper = new SquareMatrix(4);
            Sper.unit();
            if(sw != null)
            {
                sw.WriteLine("Sper");
                Sper.write(sw);
            }
        }

        private void setNper(StreamWriter sw)
        {
            // Read right to left: R is applied first, then Tprp, SH and Sper.
            Nper = Sper*SH*Tprp*R;
            if(sw != null)
            {
                sw.WriteLine("Nper");
                Nper.write(sw);
            }
        }

        private void setMper(StreamWriter sw)
        {
            Mper = new SquareMatrix(4);
            Mper.unit();
            // vz is the z of the transformed VRP computed in setDOP, so setDOP has to run first.
            double vz = _nvrp.z;
            Mper[3,3] = 0;
            // The perspective matrix makes w = z/vz, so the divide scales points by their depth
            // relative to the view reference point.
            Mper[3,2] = 1/vz;
            if(sw != null)
            {
                sw.WriteLine("Mper");
                Mper.write(sw);
            }
        }

        /// <summary>
        /// Each step reads fields set by the one before it (VPN → Tvrp → R → PRP → Tprp → DOP → SH
        /// → Nper → Mper), so the calls must stay in this order.
        /// </summary>
        private void setProjector3Dper()
        {
            // The writer stays null, so no matrices are logged.
            StreamWriter tsw = null;

            setVPN(tsw);

            setTvrp(tsw);

            setR(tsw);

            setPRP(tsw);

            setTprp(tsw);

            setDOP(tsw);
            setSH(tsw);

            setSper(tsw);

            setNper(tsw);
            setMper(tsw);

            // setWorldWindow2Dper reads _dop, so it runs after setDOP; it also overwrites _scale.
            setWorldWindow2Dper(tsw);

            //--------------------------
            // M*N*P*V
            //--------------------------
            _projector3Dper = Mper*Nper;
            if(tsw != null){
                tsw.WriteLine("Mper*Nper");
                _projector3Dper.write(tsw);
                tsw.Close();
            }
        }

        public Point3D COP
        {
            get { return _cop; }
            // Setting COP or VRP does not rebuild the projection. setPerspective, or setting
            // ViewMode to Parspective, does.
            set { _cop = value; }
        }

        public Point3D VRP
        {
            get{ return _vrp; }
            set{ _vrp = value; }
        }
        
        //////////////////////////////////////////////////////////////
        private void setWorldWindow2Dper(StreamWriter sw)
        {
            // The perspective window is |dop.z| wide and takes its height from the panel's aspect
            // ratio. _scale is overwritten here, the same field the 2D view uses.
            double wwsx = Math.Abs(_dop.z);
            double wwsy = Math.Abs(_dop.z);
            double wwcx = 0f;
            double wwcy = 0f;
            double wwLeft = wwcx - 0.5 * wwsx;
            double wwRight = wwcx + 0.5 * wwsx;
            double wwTop = wwcy + 0.5 * wwsy * this.Height / this.Width;
            double wwBottom = wwcy - 0.5 * wwsx * this.Height / this.Width;
            worldWindow3Dper = new Rectangle2D( wwBottom, wwTop,
                wwLeft, wwRight );

            // Example: with |dop.z| = d on a 240×240 panel, the window spans ±d/2 on both axes and
            // _scale is 240/d pixels per unit.
            _scale = (this.Width) / wwsx;

            _projector2Dper = new SquareMatrix(3);
            _projector2Dper.unit();
            _projector2Dper[0, 0] = _scale;
            _projector2Dper[1, 1] = -_scale;
            _projector2Dper[0, 2] = -_scale * wwLeft;
            _projector2Dper[1, 2] = _scale * wwTop;
            if(sw != null)
            {
                sw.WriteLine("WorldWindow");
                worldWindow3Dper.write(sw);
            }
        }

        public void setPerspective()
        {
            this.setProjector3Dper();
            // The document must be set before switching to perspective, because its objects are
            // rebuilt with the new projector.
            this._document.MakePerspectiveObjects(this._projector3Dper);
        }

        //------------------------------------------------
        //Streetの管理
        //------------------------------------------------
        public void ClearStreets()
        {
            // Clearing streets leaves the snap list as it is; SetSnapPoints has to run for the
            // change to reach snapping, and the same holds for adding and removing streets.
            _vStreets.Clear();
            _hStreets.Clear();
            _dStreets.Clear();
        }

        public void ClearVStreets()
        {
            _vStreets.Clear();
        }

        public void ClearHStreets()
        {
            _hStreets.Clear();
        }

        public void AddStreet(Street s)
        {
            // A Vertical street is stored in _hStreets and a Horizontal one in _vStreets.
            // SetSnapPoints reads _hStreets positions as x and _vStreets positions as y, so this
            // routing must match.
            if (s.SlopeType == SlopeTypes.Vertical)
            {
                _hStreets.Add(s);
            }
            else if (s.SlopeType == SlopeTypes.Horizontal)
            {
                _vStreets.Add(s);
            }
            else
            {
                _dStreets.Add(s);
            }
        }

        public void AddStreets(List<Street> streets)
        {
            // Each street goes to the list matching its slope type, with the same routing as
            // AddStreet.
            for (int i = 0; i < streets.Count; i++)
            {
                if (streets[i].SlopeType == SlopeTypes.Vertical)
                {
                    _hStreets.Add(streets[i]);
                }
                else if (streets[i].SlopeType == SlopeTypes.Horizontal)
                {
                    _vStreets.Add(streets[i]);
                }
                else
                {
                    _dStreets.Add(streets[i]);
                }
            }
        }

        public void AddStreets(List<Street> hStreets, List<Street> vStreets, ArrayList dStreets)
        {
            // These lists are added as given; their slope types are not checked.
            _hStreets.AddRange(hStreets);
            _vStreets.AddRange(vStreets);
            _dStreets.AddRange(dStreets);
        }

        public void RemoveStreet(Street s)
        {
            if (s.SlopeType == SlopeTypes.Vertical)
            {
                // Removal must use the same routing as AddStreet, or the street will not be found.
                _hStreets.Remove(s);
            }
            else if (s.SlopeType == SlopeTypes.Horizontal)
            {
                _vStreets.Remove(s);
            }
            else
            {
                _dStreets.Remove(s);
            }
        }

        public void print()
        {
            try
            {
                PrintDocument pd = new PrintDocument();
                pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
                // The page is set to landscape before the setup dialog opens, and printing happens
                // only if the dialog returns OK.
                pd.DefaultPageSettings.Landscape = true;
                // PaperSources[1] needs the printer to report at least two paper sources. Any
                // exception here is only shown in a message box.
                pd.DefaultPageSettings.PaperSource = pd.PrinterSettings.PaperSources[1];
                PageSetupDialog psd = new PageSetupDialog();
                psd.Document = pd;
                if (psd.ShowDialog() == DialogResult.OK)
                    pd.Print();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // The grid is printed with the same world window as the screen, scaled to the page
            // bounds.
            ev.PageSettings.Landscape = true;
            Rectangle bounds = ev.PageSettings.Bounds;
            setPrintScale(bounds);

            printGrid(ev.Graphics);
            // The document prints after the grid, so it lands on top of it.
            this._document.Print(ev.Graphics);
        }

        public DrawModes DrawMode
        {
            set { _drawMode = value; }
        }

        public Orientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        //直交入力ﾓｰﾄﾞ
        public bool OrthogonalInput
        {
            set { orthogonalInput = value; }
        }
		
		/// <summary>
		/// Set from outside; HandleMouseUp passes it to the document's selection handler.
		/// </summary>
		public bool ShiftKeyPressed
		{
		    get;
			set;
		}
    }
}
