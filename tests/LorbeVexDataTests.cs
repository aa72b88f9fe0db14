/*
 * Tests for the plan model behind the CAD window. They cover saving a two-storey Document to
 * project text and loading it back, undo and redo of removal and insertion through CommandSet,
 * per-axis effective lengths of virtual walls, splitting an external wall at pillars, and how wall
 * strength is gathered over an opening. The static helpers build points, board and brace specs and
 * rectangular outlines for these cases. Membership in the LorbeVexDocument collection makes xUnit
 * run these tests one at a time with the other classes in that collection.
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
    // The plan model of the CAD window: records through the project file, undo steps, and the
    // geometric rules the diagnosis builds on.
    [Collection("LorbeVexDocument")]
    public class LorbeVexDataTests
    {
        /// <summary>
        /// Shorthand for a float point.
        /// </summary>
        static PointF2D F(float x, float y) { return new PointF2D(x, y); }

        /// <summary>
        /// Only the wall strength ratio varies between calls. The tests use 5.2 and 2.5 and read
        /// them back through Strength and Fw_standard.
        /// </summary>
        static BoardSpec Board(double strength)
        {
            return new BoardSpec { Info = "構造用合板", Name = "W1", Sign = "W1", WallStrengthRatio = strength, WallListNo = "" };
        }

        static BraceSpec BraceSpec()
        {
            return new BraceSpec("B", "筋かい木材30×90", 1, "B", Color.Red, 2.4, 100, 1.5, 1, 1, 0);
        }

        /// <summary>
        /// Axis-aligned rectangle with one corner at the origin, its four corners listed in order
        /// around it.
        /// </summary>
        static List<PointF2D> Rect(float w, float h)
        {
            return new List<PointF2D> { F(0, 0), F(w, 0), F(w, h), F(0, h) };
        }

        [Fact]
        public void TwoStoreyPlanRoundTripsThroughTheProjectFile()
        {
            // also where the decimal separator is a comma
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // Under this culture, 100.5 would print as 100,5. The FURNITURE record checked below
            // must still read 100.5 in its comma-separated fields. The previous culture is
            // restored in finally so later tests are unaffected.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var doc = new Document();
                // The brace is kept in a variable because its Spec is copied onto the loaded brace
                // after reloading.
                var brace = new Brace(0, F(0, 0), F(0, 1820), "筋かい") { Spec = BraceSpec(), BraceShape = Brace.BraceShapes.Cross };
                // There is one element of each kind on storey 0, plus an outline and a pillar on
                // storey 1, so the reload must give two storeys and 12 elements.
                var data = new List<DocumentData>
                {
                    new Outline(0, Rect(7280, 5460)),
                    new Room(0, Rect(3640, 2730), RoomType.Japanese) { RoomName = "客間" },
                    new InternalWall(0, F(3640, 0), F(3640, 2730)),
                    new Window(0, F(910, 0), F(2730, 0), WindowType.Door) { DoorHingeSide = DoorHingeSides.Left, FoundationGrade = 1, DeteriorationGrade = 2 },
                    new ExternalWall(0, F(7280, 0), F(7280, 1820), 1, "構造用合板", Board(5.2)) { DeteriorationGrade = 1, DowellCount = 3 },
                    brace,
                    new Pillar(0, F(7280, 5460)) { TopJoint = PillarJoint.FindByName("通し柱"), DeteriorationGrade = 2, DataClass = DocumentData.DataClasses.Reinforce },
                    new Furniture(0, F(100.5f, 100), F(900, 500), 1800, 50),
                    new Camera(0, F(0, 0), F(1000, 1000), 1500),
                    new StreetData(SlopeTypes.Horizontal, new List<Point2D> { new Point2D(0, 1820) }) { Name = "Y2.0" },
                    new Outline(1, Rect(7280, 3640)) { DataClass = DocumentData.DataClasses.Modified },
                    new Pillar(1, F(7280, 3640)),
                };
                foreach (var d in data) doc.Add(d);

                // What 001 stores in <CAD> and hands back to LoadTatujin: the lines without blanks.
                string text = doc.SaveInfo();
                var loaded = new Document();
                // LoadTatujin gets the saved text as lines, with carriage returns stripped and
                // empty lines dropped.
                loaded.LoadTatujin(text.Replace("\r", "").Split('\n').Where(s => s != "").ToArray());
                // The brace spec is not in the record; the window restores it, as here.
                loaded.GetDataOnStory<Brace>(-1).Single().Spec = brace.Spec;

                Assert.Equal(2, loaded.StoryCount);
                for (int story = 0; story < 2; story++)
                {
                    // Each storey is compared element by element, by type name plus ToString, so
                    // both the order and every field ToString prints must survive the round trip.
                    Assert.Equal(doc.GetDataOnStory(story).Select(d => d.GetType().Name + d),
                        loaded.GetDataOnStory(story).Select(d => d.GetType().Name + d));
                }
                Assert.Equal(12, loaded.DataList.Count);
                var pillar = loaded.GetDataOnStory<Pillar>(0).Single();
                // The pillar's top joint was looked up by the name 通し柱, and it must load back as a
                // through column.
                Assert.True(pillar.IsThroughColumn);
                Assert.Equal("客間", loaded.GetDataOnStory<Room>(0).Single().RoomName);
                // The report reads the room's corners from fields 1-4 and its name from field 6.
                Assert.StartsWith("ROOM,0,0,3640,2730,Japanese,客間,Existing,", loaded.GetDataOnStory<Room>(0).Single().ToString());
                // The storey-1 outline record starts with its corner count 4 and then the corner
                // coordinates (0, 0) and (7280, 0).
                Assert.StartsWith("OUTLINE,4,0,0,7280,0,", loaded.GetOutlineOnStory(1).ToString());
                Assert.StartsWith("FURNITURE,100.5,100,", loaded.GetDataOnStory<Furniture>(0).Single().ToString());
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void UndoOfARemovalPutsTheElementBackAndRedoTakesItOutAgain()
        {
            var doc = new Document();
            var wall = new InternalWall(0, F(0, 0), F(0, 1820));
            var pillar = new Pillar(0, F(0, 0));
            doc.Add(new Outline(0, Rect(1820, 1820)));
            doc.Add(wall);
            doc.Add(pillar);
            // The position is noted so the test can check that Undo puts the wall back at that
            // same index.
            int index = doc.IndexOf(wall);

            // Remove records its step in this CommandSet, so Undo and Redo here act on that
            // removal alone.
            var cs = new CommandSet();
            doc.Remove(wall, cs);
            Assert.DoesNotContain(wall, doc.DataList);
            cs.Undo();
            Assert.Equal(index, doc.IndexOf(wall));
            cs.Redo();
            Assert.DoesNotContain(wall, doc.DataList);

            var insert = new CommandSet();
            // Insert records into a separate CommandSet, so undoing it leaves the removal's steps
            // alone.
            doc.Insert(0, wall, insert);
            Assert.Equal(0, doc.IndexOf(wall));
            insert.Undo();
            Assert.DoesNotContain(wall, doc.DataList);
            // Of the three elements, only the outline and the pillar are left: the redone removal
            // took the wall out, and undoing the insert takes it out again.
            Assert.Equal(2, doc.DataList.Count);
        }

        [Fact]
        public void VirtualWallsAreEffectiveAlongTheAxesTheyRunOn()
        {
            // Builds a virtual wall from the origin to (x, y), with both trailing arguments null.
            VirtualWall V(float x, float y) { return new VirtualWall(0, F(0, 0), F(x, y), null, null); }

            // A horizontal wall counts its full 1820 on x and nothing on y. A downward wall counts
            // +910 on y, so lengths are taken without sign.
            Assert.Equal(new[] { 1820.0, 0.0 }, new[] { V(1820, 0).EffectiveLength().x, V(1820, 0).EffectiveLength().y });
            Assert.Equal(new[] { 0.0, 910.0 }, new[] { V(0, -910).EffectiveLength().x, V(0, -910).EffectiveLength().y });
            // Within 1 mm of 45 degrees a wall counts on both axes with its projections ...
            Point2D d = V(1000, 999.5f).EffectiveLength();
            Assert.Equal(1000, d.x, 3);
            Assert.Equal(999.5, d.y, 3);
            // ... otherwise only on the axis it mostly runs along.
            Assert.Equal(0, V(1000, 300).EffectiveLength().y);
            Assert.Equal(1000, V(1000, 300).EffectiveLength().x);

            // The set adds up its walls' axis lengths: 1820 on x from the first wall and 910 on y
            // from the second.
            var set = new VirtualWallSet(V(1820, 0));
            set.AddVirtualWall(V(0, 910));
            Assert.Equal(1820, set.EffectiveLength().x);
            Assert.Equal(910, set.EffectiveLength().y);
        }

        [Fact]
        public void AWallIsSplitAtThePillarsInsideItInItsOwnDirection()
        {
            var wall = new ExternalWall(0, F(3640, 0), F(0, 0), 1, "構造用合板", Board(5.2));
            // The cut points are given in ascending x, yet the pieces run from 3640 down to 0,
            // following the wall.
            var pieces = wall.Divide(new List<PointF2D> { F(910, 0), F(2730, 0) }, DocumentData.DataClasses.Reinforce);

            Assert.Equal(new[] { "3640-2730", "2730-910", "910-0" }, pieces.Select(p => p.StartPoint.x + "-" + p.EndPoint.x));
            Assert.All(pieces, p => Assert.Equal(DocumentData.DataClasses.Reinforce, p.DataClass));
            // Every piece refers to the very same spec object as the original wall.
            Assert.All(pieces, p => Assert.Same(wall.Spec, p.Spec));

            // A pillar on an end does not split the segment; one strictly inside does.
            var list = new List<SegmentData>();
            Assert.False(wall.Divide(F(0, 0), list));
            Assert.True(wall.Divide(F(1820, 0), list));
            Assert.Equal(3, list.Count);
        }

        [Fact]
        public void WallsOverAnOpeningCountEvenWhenShortAndTheCompositionIsCappedAt10()
        {
            // A 455-long wall flagged as short is Invalid, and its modified strength is 0, so on
            // its own it adds nothing.
            var shortWall = new ExternalWall(0, F(0, 0), F(455, 0), 1, "構造用合板", Board(5.2)) { IsShortWall = true };
            Assert.True(shortWall.Invalid);
            Assert.Equal(0, shortWall.ModifiedStrength());

            var window = new Window(0, F(0, 0), F(1820, 0), WindowType.KoshiMado);
            window.AddWall(shortWall);
            window.AddWall(shortWall);   // the same board again is not counted twice
            Assert.Equal(1, window.Walls.Count);
            // The composition sums the ratios of distinct boards. A second board built with 2
            // instead of 1 as its third argument counts separately, and the sum 5.2 + 5.2 = 10.4
            // comes out as 10.
            Assert.Equal(5.2, window.Walls.Strength(10, false), 6);
            var second = new ExternalWall(0, F(0, 0), F(455, 0), 2, "構造用合板", Board(5.2));
            window.AddWall(second);
            Assert.Equal(10, window.Walls.Strength(10, false));

            // The opening adds its walls' strength to a virtual wall only next to a bearing wall.
            var opening = new VirtualWall(0, F(0, 0), F(1820, 0), null, window);
            Assert.True(opening.IsTarekabe);
            Assert.Equal(0, opening.Fw_standard());
            opening.IsOpeningStregthValid = true;
            Assert.Equal(10, opening.Fw_standard());
            // 18.2 is the Fw of 10 times the 1.82 m length of the 1820 mm wall.
            Assert.Equal(18.2, opening.Qw_standard().x, 6);

            // Solid walls count once the run they are in is long enough.
            var solid = new WallComposition();
            // The 455-long board with ratio 2.5 is added to a composition. With the composition
            // the virtual wall's Fw is 2.5, and clearing IsBoardValid drops it to 0.
            solid.AddWall(new ExternalWall(0, F(1820, 0), F(2275, 0), 1, "構造用合板", Board(2.5)), true);
            var board = new VirtualWall(0, F(1820, 0), F(2275, 0), solid, null);
            Assert.Equal(2.5, board.Fw_standard());
            board.IsBoardValid = false;
            Assert.Equal(0, board.Fw_standard());
            // A composition made from the virtual wall matches it, but the window's composition
            // does not.
            Assert.True(new WallComposition(board).Match(board));
            Assert.False(window.Walls.Match(board));
        }
    }
}
