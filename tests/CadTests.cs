/*
 * Drives a CadPanel through its InputPanel the way a user would: a recording document and two test
 * tools are installed, screen points are computed from world coordinates through the panel's
 * projector, and mouse moves and protected OnMouseDown calls are fed in. xUnit builds a fresh
 * panel and document for each test, and results are read from the document's recorded creations,
 * the panel's scale and current point, and its mode string.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cad;
using Geometry;
using Xunit;

namespace Tests
{
    // CadPanel as 003's CadDockContent hosts it: a document, a tool, setMode with CadControlModes,
    // and mouse events on its InputPanel.
    public class CadTests
    {
        /// <summary>
        /// Records every glyph-creation event in created and reports bounds as its extent; every
        /// other document call does nothing, so tests observe only creations and view fitting.
        /// </summary>
        class Doc : CadDocument
        {
            public Rectangle2D bounds;
            public List<GlyphEventArgs> created = new List<GlyphEventArgs>();
            public void HandlePointing(Point2D p, Graphics g, double scale, int ox, int oy) { }
            public void OnGlyphCreate(object sender, GlyphEventArgs e) { created.Add(e); }
            public void HandleGlyphChanged(object sender, GlyphEventArgs e) { }
            public void OnGlyphRemove(object sender, GlyphEventArgs e) { }
            public void HandleSelecting(object sender, SelectionEventArgs e, bool append = false) { }
            public void MakePerspectiveObjects(SquareMatrix projector) { }
            public void Draw(Graphics g, double scale, int ox, int oy) { }
            public void Print(Graphics g) { }
            public void Undo() { }
            public void Redo() { }
            public Rectangle2D Bounds { get { return bounds; } }
        }

        // A polygon tool without grid snap (as a room drawn point by point); keeps its vertices.
        class PolyTool : PolygonGlyphTool
        {
            /// <summary>
            /// Filled only when the tool finishes: MakeGlyph captures the vertex list for the
            /// polygon test to inspect.
            /// </summary>
            public List<PointF2D> made;
            public override bool IsGridSnap { get { return false; } }
            public override bool IsPlaceable(Point2D p, CadDocument d) { return true; }
            public override bool IsPlaceable(Glyph g, CadDocument d) { return true; }
            public override void DrawRubberBand(Graphics g, Point p1, Point p2) { }
            public override void DrawProcess(Graphics g, float scale, int ox, int oy) { }
            public override void DrawPreview(Graphics g, double scale, int ox, int oy, int cx, int cy, Point2D cp) { }
            public override Glyph[] MakeGlyph() { made = _points; return new Glyph[0]; }
            public override Control HintPanel { get { return null; } }
        }

        // A segment tool answering with 003's status names, as 003's diagonal street tool does.
        class StatusTool : SegmentGlyphTool
        {
            public override AddPointStatus AddPoint(Point2D p, CadDocument d)
            {
                // The first call stores the start; a later point sharing X or Y with the start is
                // refused as Through and the start stays, and any other point ends the segment
                // through CallFinish. Example: from (0,0), (0,1820) is Through and (1820,1820) is
                // Added.
                if (!_hasPrev) { _hasPrev = true; _start = p; return AddPointStatus.PlaceFirstPoint; }
                if (_start.X == p.X || _start.Y == p.Y) return AddPointStatus.Through;
                _end = p; _hasPrev = false; CallFinish(this); return AddPointStatus.Added;
            }
            public override void ShowAlert() { }
            public override bool IsPlaceable(Point2D p, CadDocument d) { return true; }
            public override bool IsPlaceable(Glyph g, CadDocument d) { return true; }
            public override Glyph[] MakeGlyph() { return new Glyph[0]; }
            public override Control HintPanel { get { return null; } }
        }

        /// <summary>
        /// Control.OnMouseDown is protected, so clicks reach the InputPanel by reflection.
        /// </summary>
        static readonly MethodInfo OnMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);

        Doc doc = new Doc();
        CadPanel cad = new CadPanel();
        InputPanel input;

        public CadTests()
        {
            cad.SetCadDocument(doc);
            // Single fails the setup unless the panel holds exactly one InputPanel.
            input = cad.Controls.OfType<InputPanel>().Single();
        }

        Point View(double x, double y)
        {
            // Maps a world point to pixels with the InputPanel's current projector, dividing by
            // the homogeneous w and truncating, so targets follow the current zoom and offset.
            Vector v = Vector.multi(input.Projector2D, new Point2D(x, y).homogenous());
            return new Point((int)(v[0] / v[2]), (int)(v[1] / v[2]));
        }

        void Move(Point p) { input.HandleMouseMove(input, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)); }

        void Click(Point p)
        {
            // Moving first updates the panel's current world point, snapping included, before the
            // press uses it.
            Move(p);
            OnMouseDown.Invoke(input, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        void Use(CadTool tool)
        {
            cad.SetCadTool(tool);
            cad.setMode(CadControlModes.EditMode);
        }

        [Fact]
        public void ZoomAndFitStayWithinScaleBounds()
        {
            // Thirty steps up must hit the clamp; the lower bound PixelPerModuleMax / 1.25 accepts
            // a clamp ending up to one 1.25 factor below the maximum, and the 0.8 factor does the
            // same for the minimum after forty steps down.
            for (int i = 0; i < 30; i++) input.ScaleUp();
            Assert.InRange(input.PixelPerModule, input.PixelPerModuleMax / 1.25f, input.PixelPerModuleMax);
            for (int i = 0; i < 40; i++) input.ScaleDown();
            Assert.InRange(input.PixelPerModule, input.PixelPerModuleMin, input.PixelPerModuleMin / 0.8f);

            // A 1 by 1 rectangle needs more than the maximum scale, so it gives exactly
            // PixelPerModuleMax; the ±1e7 bounds need less than the minimum, so ShowAll gives
            // exactly PixelPerModuleMin.
            input.ScaleUp(new Rectangle2D(0, 1, 0, 1));
            Assert.Equal(input.PixelPerModuleMax, input.PixelPerModule);
            doc.bounds = new Rectangle2D(-1e7, 1e7, -1e7, 1e7);
            cad.ShowAll();
            Assert.Equal(input.PixelPerModuleMin, input.PixelPerModule);
            cad.DefaultView();
            Assert.Equal(InputPanel.PixelPerModuleDefault, input.PixelPerModule);
        }

        [Fact]
        public void GridSnapGivesModuleStepPoint()
        {
            // StatusTool keeps the base IsGridSnap, and the test expects it to snap.
            Use(new StatusTool());
            // module 910, step 1/2: x 1300 -> 910 + 455, y 400 -> 455
            Move(View(1300, 400));
            Assert.Equal(1365, input.CurrentWorldPoint.x, 6);
            Assert.Equal(455, input.CurrentWorldPoint.y, 6);
        }

        [Fact]
        public void PolygonSnapsToStartAndClosesOnIt()
        {
            PolyTool tool = new PolyTool();
            Use(tool);
            // Three corners in screen pixels; PolyTool has no grid snap, so each vertex is the
            // unsnapped world point under the cursor.
            Click(new Point(100, 300));
            Click(new Point(300, 300));
            Click(new Point(300, 100));
            // 2 pixels right of and 1 above the first corner, near enough that the current point
            // is expected to snap onto StartPoint itself.
            Move(new Point(102, 299));
            Assert.True(input.CurrentWorldPoint.Equals(tool.StartPoint));
            Click(new Point(102, 299));

            // Clicking the snapped start closes the polygon: one creation, three corners plus the
            // start again as a fourth point, and the mode back at 入力.
            Assert.Single(doc.created);
            Assert.Equal(4, tool.made.Count);
            Assert.True(tool.made[0] == tool.made[3]);
            Assert.Equal("入力", input.getModeString());
        }

        [Fact]
        public void SegmentToolWith003StatusesCompletes()
        {
            Use(new StatusTool());
            // (0,0) is the first point, so the mode shows 入力中; (0,1820) shares X and creates
            // nothing; (1820,1820) finishes the segment.
            Click(View(0, 0));
            Assert.Equal("入力中", input.getModeString());
            Click(View(0, 1820));
            Assert.Empty(doc.created);
            Click(View(1820, 1820));
            Assert.Single(doc.created);
            Assert.Equal("入力", input.getModeString());
        }
    }
}
