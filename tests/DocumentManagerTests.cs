/*
 * Every test starts from a new Document, InitializeStaticMember and a new DocumentManager, and the
 * constructor builds an outline and partition through the same tool path. Tests then add members
 * either by clicking points with a tool (Click) or by handing finished data to OnGlyphCreate
 * (Create). They check the manager's events, Document.Instance contents, DataClass changes under
 * undo and redo, check results and drawn pixels. The static flags that drawing tests turn on are
 * turned off again before the test ends.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cad;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using Xunit;

namespace Tests
{
    // DocumentManager as the CadPanel drives it: tools add points and the finished glyphs go to
    // OnGlyphCreate; selection, delete, undo and redo come from the panel's mouse and buttons.
    [Collection("LorbeVexDocument")]
    public class DocumentManagerTests
    {
        readonly DocumentManager dm;
        /// <summary>
        /// Records every DataCreated event in order. The outline and partition from the constructor
        /// are always its first two entries.
        /// </summary>
        readonly List<GlyphEventArgs> created = new List<GlyphEventArgs>();

        // A 3640 x 2730 outline with a partition at x = 1820 on the first storey.
        public DocumentManagerTests()
        {
            new Document();
            DocumentManager.InitializeStaticMember();
            dm = new DocumentManager();
            dm.DataCreated += (s, e) => created.Add(e);
            // The last point repeats the first to close the outline.
            Click(new OutlineTool(), P(0, 0), P(3640, 0), P(3640, 2730), P(0, 2730), P(0, 0));
            Click(new InternalWallTool(), P(1820, 0), P(1820, 2730));
        }

        static Point2D P(double x, double y) { return new Point2D(x, y); }
        static PointF2D F(float x, float y) { return new PointF2D(x, y); }
        static BraceSpec Spec() { return new BraceSpec("B", "筋かい", 1, "B", Color.Red, 1.5, 100, 1.5, 1, 1, 10000); }
        Brace NewBrace(float x1, float y1, float x2, float y2)
        {
            return new Brace(F(x1, y1), F(x2, y2), "筋かい", Spec(), Brace.BraceShapes.Right);
        }

        // Clicks the points with the tool; when it finishes, its glyphs go to the document as the
        // InputPanel hands them over.
        void Click(CadTool tool, params Point2D[] points)
        {
            // The handler is attached before any point is added, because the tool may finish
            // during AddPoint. Each call attaches it to a fresh tool only.
            tool.InputFinish += (s, e) => dm.OnGlyphCreate(s, new GlyphEventArgs(tool.MakeGlyph(), null, null, null, GlyphEventArgs.GlyphEventTypes.Created));
            foreach (var p in points) tool.AddPoint(p, dm);
        }

        void Create(CadTool tool, DocumentData data)
        {
            // Asserts the tool would accept the data before it is handed over, so a test fails
            // here rather than adding something a user could not place.
            Assert.True(tool.IsPlaceable(data, dm));
            dm.OnGlyphCreate(tool, new GlyphEventArgs(new Glyph[] { data }, null, null, null, GlyphEventArgs.GlyphEventTypes.Created));
        }

        [Fact]
        public void CreatingEachKindAddsItAndRaisesDataCreated()
        {
            Click(new PillarTool(), P(0, 0));
            Create(new RoomTool(), new Room(new[] { F(0, 0), F(1820, 0), F(1820, 2730), F(0, 2730), F(0, 0) }, RoomType.Western));
            Create(new WindowTool(), new Window(F(0, 2730), F(910, 2730), WindowType.KoshiMado));
            Create(new BraceTool(), NewBrace(0, 0, 910, 0));
            var wall = new ExternalWall(F(910, 0), F(1820, 0), "A", new BoardSpec());
            Assert.True(dm.IsSegmentDataPlaceable(wall) && dm.IsBoardWallPlaceable(wall));
            // Passes the board wall with no sender, after checking both placement tests that apply
            // to it.
            dm.OnGlyphCreate(null, new GlyphEventArgs(new Glyph[] { wall }, null, null, null, GlyphEventArgs.GlyphEventTypes.Created));
            // Two equal points are enough for a street to be created.
            Create(new StreetTool(), new StreetData(SlopeTypes.Horizontal, new List<Point2D> { P(0, 910), P(0, 910) }));

            var kinds = created.Select(e => e.CreateList[0].GetType()).ToList();
            Assert.Equal(new[] { typeof(Outline), typeof(InternalWall), typeof(Pillar), typeof(Room), typeof(Window),
                typeof(Brace), typeof(ExternalWall), typeof(StreetData) }, kinds);
            foreach (var e in created)
            {
                var data = (DocumentData)e.CreateList[0];
                Assert.Contains(data, Document.Instance.DataList);
                Assert.Equal(DocumentData.DataClasses.Existing, data.DataClass);
            }
            // The wall was built without a layer argument. The test expects it on layer 1 once
            // created.
            Assert.Equal(1, wall.Layer);
        }

        [Fact]
        public void PlacementRefusesBraceAndBoardWallOffAWallLine()
        {
            var brace = new BraceTool();
            // A point inside the outline and off any wall line is refused; a point on the south
            // edge is accepted.
            Assert.False(brace.IsPlaceable(P(910, 910), dm));
            Assert.True(brace.IsPlaceable(P(910, 0), dm));
            Assert.False(brace.IsPlaceable(NewBrace(0, 910, 910, 910), dm));
            Assert.True(brace.IsPlaceable(NewBrace(1820, 0, 1820, 910), dm));   // along the partition
            // Starts on the partition but runs past the outline's top at 2730.
            Assert.False(brace.IsPlaceable(NewBrace(1820, 2730, 1820, 3640), dm)); // runs past it

            var off = new ExternalWall(F(0, 910), F(910, 910), "A", new BoardSpec());
            var on = new ExternalWall(F(3640, 0), F(3640, 910), "A", new BoardSpec());
            Assert.False(dm.IsBoardWallPlaceable(P(910, 910)) || dm.IsSegmentDataPlaceable(off));
            Assert.True(dm.IsBoardWallPlaceable(P(3640, 0)) && dm.IsSegmentDataPlaceable(on));

            // a second brace over the first is refused; the cross shape stands for both
            Create(brace, NewBrace(0, 0, 910, 0));
            // An identical brace over one already placed is refused.
            Assert.False(brace.IsPlaceable(NewBrace(0, 0, 910, 0), dm));
        }

        [Fact]
        public void SelectByRectanglePicksWhatItCovers()
        {
            var b1 = NewBrace(0, 0, 910, 0);
            var b2 = NewBrace(2730, 0, 3640, 0);
            Create(new BraceTool(), b1);
            Create(new BraceTool(), b2);
            int selecting = 0;
            dm.DataSelecting += (s, e) => selecting++;

            // The first call replaces the selection with what the rectangle covers: b1 only.
            dm.HandleSelecting(null, new SelectionEventArgs(true, new Rectangle2D(-100, 100, -100, 1000), null));
            Assert.Equal(new DocumentData[] { b1 }, dm.GetSelectedData());

            // The trailing true keeps b1, so the point pick near b2 leaves two selected.
            // DataSelecting fires once for each call.
            dm.HandleSelecting(null, new SelectionEventArgs(false, null, P(3200, 0)), true);
            Assert.Equal(2, dm.GetSelectedData().Count);
            Assert.Equal(2, selecting);
        }

        [Fact]
        public void DeleteThenUndoThenRedo()
        {
            var b = NewBrace(0, 0, 910, 0);
            Create(new BraceTool(), b);
            int index = Document.Instance.IndexOf(b);
            var removed = new List<GlyphEventArgs>();
            var commands = new List<CommandEventArgs>();
            dm.DataRemoved += (s, e) => removed.Add(e);
            dm.CommandChanged += (s, e) => commands.Add(e);

            b.Selected = true;
            // With no delete list given, the selected data is removed.
            dm.OnGlyphRemove(null, new GlyphEventArgs(null, null, null, null, GlyphEventArgs.GlyphEventTypes.Removed));
            Assert.DoesNotContain(b, Document.Instance.DataList);
            Assert.Same(b, removed.Single().DeleteList[0]);

            dm.Undo();
            // Undo puts the brace back at its old index, not at the end.
            Assert.Equal(index, Document.Instance.IndexOf(b));
            Assert.True(commands.Last().RedoEnabled);
            dm.Redo();
            Assert.DoesNotContain(b, Document.Instance.DataList);

            // in the reinforcement plan an existing member is only marked for removal
            dm.Undo();
            DocumentManager.DataClass = DocumentData.DataClasses.Reinforce;
            dm.OnGlyphRemove(null, new GlyphEventArgs(null, new Glyph[] { b }, null, null, GlyphEventArgs.GlyphEventTypes.Removed));
            Assert.Equal(DocumentData.DataClasses.Removed, b.DataClass);
            Assert.DoesNotContain(b, DocumentManager.GetVisibleData<Brace>(0));
            dm.Undo();
            Assert.Equal(DocumentData.DataClasses.Existing, b.DataClass);
        }

        // The info panels hand over the selected data and changed copies of it.
        [Fact]
        public void ChangeFromAnInfoPanelReplacesTheDataUndoably()
        {
            var b = NewBrace(0, 0, 910, 0);
            Create(new BraceTool(), b);
            var changed = new List<GlyphEventArgs>();
            dm.DataChanged += (s, e) => changed.Add(e);
            // The panel's copy gets a new shape and is handed over as the replacement for b.
            var c = (Brace)b.Clone();
            c.BraceShape = Brace.BraceShapes.Cross;

            dm.HandleGlyphChanged(null, new GlyphEventArgs(null, null, new Glyph[] { c }, new Glyph[] { b }, GlyphEventArgs.GlyphEventTypes.Changed));
            Assert.Equal(new[] { c }, DocumentManager.GetVisibleData<Brace>(0));
            Assert.Same(c, changed.Single().CreateList[0]);
            dm.Undo();
            Assert.Equal(new[] { b }, DocumentManager.GetVisibleData<Brace>(0));

            // in the reinforcement plan the existing brace stays as planned for reinforcement
            DocumentManager.DataClass = DocumentData.DataClasses.Reinforce;
            dm.HandleGlyphChanged(null, new GlyphEventArgs(null, null, new Glyph[] { c }, new Glyph[] { b }, GlyphEventArgs.GlyphEventTypes.Changed));
            Assert.Equal(DocumentData.DataClasses.Modified, b.DataClass);
            Assert.Equal(DocumentData.DataClasses.Reinforce, c.DataClass);
            // Under the existing class b is still the visible brace, while the default view shows
            // c.
            Assert.Equal(new[] { b }, DocumentManager.GetVisibleData<Brace>(0, DocumentData.DataClasses.Existing));
            Assert.Equal(new[] { c }, DocumentManager.GetVisibleData<Brace>(0));

            // clearing the reinforcement design drops the new brace and restores the existing one
            int cleared = 0;
            dm.ReinforceDataCleared += (s, e) => cleared++;
            // Clearing raises the event once, removes c from the document and returns b to
            // Existing.
            dm.ClearReinforceItem();
            Assert.Equal(1, cleared);
            Assert.DoesNotContain(c, Document.Instance.DataList);
            Assert.Equal(DocumentData.DataClasses.Existing, b.DataClass);
        }

        [Fact]
        public void CheckMarksStoreysShortOfStrengthAndListsMembersWithoutPillars()
        {
            // A single 910 brace on a 3640 × 2730 storey. The test expects both directions short
            // of strength and one member listed with no pillars.
            Create(new BraceTool(), NewBrace(0, 0, 910, 0));
            dm.Check(DocumentData.DataClasses.Existing);
            Assert.True(dm._isLowStrength[0, DocumentManager.X] && dm._isLowStrength[0, DocumentManager.Y]);
            Assert.Single(dm.CheckPillarLessItem());
        }

        // 必要金物を表示: the checked pillars' required joints are drawn only while the flag is set.
        [Fact]
        public void RequiredJointsAreDrawnOnlyWhenShown()
        {
            Click(new PillarTool(), P(0, 0));
            dm.Check(DocumentData.DataClasses.Existing);
            Assert.NotNull(DocumentManager.GetVisibleData<Pillar>(0).Single().RequiredJoint);
            // The Select runs only at ToList, so each flag value is set just before its own
            // drawing. The flag is turned off once all images exist.
            var pixels = new[] { false, true }.Select(show =>
            {
                DocumentManager.ShowRequiredJoint = show;
                using (var bmp = new Bitmap(200, 160))
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    dm.Draw(g, 0.04, 20, 130, DocumentData.DataClasses.Existing, 0);
                    // Counts every non-white pixel. The image with joints shown must have more.
                    return Enumerable.Range(0, bmp.Width * bmp.Height).Count(i => bmp.GetPixel(i % bmp.Width, i / bmp.Width).ToArgb() != Color.White.ToArgb());
                }
            }).ToList();
            DocumentManager.ShowRequiredJoint = false;
            Assert.True(pixels[1] > pixels[0]);
        }

        // 壁・柱番号を表示: a checked pillar's and deemed wall's numbers are written beside them only while the flag is set.
        [Fact]
        public void WallAndPillarNumbersAreDrawnOnlyWhenShown()
        {
            Click(new PillarTool(), P(0, 0));
            Click(new PillarTool(), P(910, 0));
            Create(new BraceTool(), NewBrace(0, 0, 910, 0));
            dm.Check(DocumentData.DataClasses.Existing);
            // Picks a pillar the check has numbered, so a number can be drawn for it.
            Pillar pillar = DocumentManager.GetVisibleData<Pillar>(0).First(p => p.Number > 0);
            VirtualWall wall = dm.ActiveChecker.CurrentVirtualWalls[0][0].SelectMany(w => w).First();
            // The third image, with the flag off again, must equal the first, showing that turning
            // the flag off removes the numbers.
            var images = new[] { false, true, false }.Select(show =>
            {
                DocumentManager.ShowWallPillarNumber = show;
                var bmp = new Bitmap(200, 160);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    dm.Draw(g, 0.04, 20, 130);
                }
                return bmp;
            }).ToList();
            DocumentManager.ShowWallPillarNumber = false;
            // Compares an 8 × 8 pixel block whose top-left corner is two pixels below the screen
            // position of the given point, the place where a number beside it is expected.
            System.Func<Bitmap, Bitmap, PointF2D, int> changed = (a, b, at) =>
            {
                PointF q = at.pointF(0.04, 20, 130);
                return Enumerable.Range(0, 64).Count(i => a.GetPixel((int)q.X + i % 8, (int)q.Y + 2 + i / 8).ToArgb() != b.GetPixel((int)q.X + i % 8, (int)q.Y + 2 + i / 8).ToArgb());
            };
            Assert.True(changed(images[0], images[1], pillar.Point) > 0);
            Assert.True(changed(images[0], images[1], wall.CenterPoint) > 0);
            Assert.Equal(0, Enumerable.Range(0, 200 * 160).Count(i => images[0].GetPixel(i % 200, i / 200) != images[2].GetPixel(i % 200, i / 200)));
        }

        [Fact]
        public void StoreyPlanImageIsDrawn()
        {
            Create(new BraceTool(), NewBrace(0, 0, 910, 0));
            Create(new StreetTool(), new StreetData(SlopeTypes.Vertical, new List<Point2D> { P(910, 0), P(910, 0) }));
            var window = new Window(F(0, 2730), F(910, 2730), WindowType.KoshiMado);
            Create(new WindowTool(), window);
            using (var bmp = new Bitmap(200, 160))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                dm.Draw(g, 0.04, 20, 130, DocumentData.DataClasses.Existing, 0);
                // Draws the street after the plan into the same bitmap; the test needs any pixel
                // left non-white.
                dm.DrawStreet(g, 0.04, 20, 130, DocumentData.DataClasses.Existing, 0, 8, 6f);
                bool drawn = false;
                for (int x = 0; x < bmp.Width && !drawn; x++)
                    for (int y = 0; y < bmp.Height && !drawn; y++)
                        drawn = bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
                Assert.True(drawn);
                // Drawing must not move the window's ends, so its width stays 910.
                Assert.Equal(910, window.Width, 1);   // drawing leaves the window's ends where they are
            }
        }
    }
}
