/*
 * Records two distinct clicks as opposite corners of a rectangle, labelled by ToolMode as select,
 * enlarge or reduce. The first click sets _start and _hasPrev, and a second, different click sets
 * _end and completes the tool through CallFinish. Placement checks always pass and no grid
 * snapping is applied. The tool makes no glyph, and both panels are static, so every instance
 * returns the same panel objects.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Geometry;


namespace Cad
{
    /// <summary>
    /// 복수개의 글리프를 선택하기 위한 도구.
    /// </summary>
    public class SelectionTool : CadTool
    {
        public enum SelectionToolModes
        {
            Select, EnLarge, Reduce
        }
        protected Point2D _start        = null;
        protected Point2D _end          = null;
        protected bool _hasPrev         = false;
        /// <summary>
        /// Chooses the label returned by Name and is the only state that Clone copies.
        /// </summary>
        SelectionToolModes _mode;
        private static Panel _hintPanel = new Panel();
        private static Panel _infoPanel = new Panel();

        public override Point2D StartPoint  {get {return _start; } } 

        public override string Name {
            get {
                switch (_mode)
                {
                    case SelectionToolModes.Select:     return "SelectionTool";
                    case SelectionToolModes.EnLarge:    return "Enlarge";
                    case SelectionToolModes.Reduce:     return "Reduce";
                    // Any value outside the three named modes falls back to the selection name.
                    default:                            return "SelectionTool";
                }
            }
        }

        /// <summary>
        /// The clone starts with no clicked points; only the mode is copied.
        /// </summary>
        public override CadTool Clone()
        {
            SelectionTool clone = new SelectionTool();
            clone.ToolMode = _mode;
            return clone;
        }

        public SelectionToolModes ToolMode
        {
            get { return _mode;  }
            set { _mode = value; }
        }
        
        public override bool IsGridSnap     { get{return false;} } 

        public override bool IsStartPointSnap { get{return false;} } 

        public static Control InfoPanel {
            get { return _infoPanel; }
        }
        public override Control HintPanel
        {
            get
            {
                return _hintPanel;
            }
        }
        /// <summary>
        /// No IsPlaceable check is made here. A second click equal to the start is refused, and the
        /// tool keeps waiting for a different end point.
        /// </summary>
        public override AddPointStatus AddPoint(Point2D p, CadDocument doc) {
            if(_hasPrev)
            {
                if(!_start.Equals(p))
                {
                    _end = p;
                    CallFinish(this);
                    return AddPointStatus.Finish;
                }
                else
                    return AddPointStatus.False;
            }
            else
            {
                _hasPrev    = true;
                _start      = p;
                return AddPointStatus.True;
            }
        }

        public override void DrawPreview(Graphics g, double scale, int ox, int oy, int cx, int cy, Point2D cp)
        {
        }

        public override void DrawProcess(Graphics g, float scale, int ox, int oy)
        {
        }

        /// <summary>
        /// Outlines the axis-aligned rectangle that has p1 and p2 as opposite corners, drawing its
        /// four sides separately with a 3-pixel hatched grey pen.
        /// </summary>
        public override void DrawRubberBand(Graphics g, Point p1, Point p2)
        {
            HatchBrush b    = new HatchBrush(HatchStyle.DarkUpwardDiagonal,Color.Gray,Color.Empty);

            Pen p           = new Pen(b,3.0f);
            g.DrawLine(p,p1.X,p1.Y,p2.X,p1.Y);
            g.DrawLine(p,p1.X,p1.Y,p1.X,p2.Y);
            g.DrawLine(p,p2.X,p1.Y,p2.X,p2.Y);
            g.DrawLine(p,p1.X,p2.Y,p2.X,p2.Y);
        }
        public override Glyph[] MakeGlyph()
        {
            // Returns null: this tool yields no glyph of its own.
            return null;
        }
        public override void RemoveAll()
        {
            _start      = null;
            _end        = null;
            _hasPrev    = false;
        }

        public override void RemovePoint()
        {
            RemoveAll();
        }

        /// <summary>
        /// Both overloads accept every point and glyph, so a click anywhere is taken.
        /// </summary>
        public override bool IsPlaceable(Point2D p, CadDocument document) {
            return true;
        }
        public override bool IsPlaceable(Glyph g, CadDocument document) {
            return true;
        }
    }
}
