/*
 * Unit tests that pin down the geometry helpers the CAD code relies on. They cover value equality
 * and arithmetic of PointF2D, distances and line crossings, point and overlap tests on SegmentF2D,
 * containment and area of Polygon2D and Rectangle2D, polygon difference, homogeneous 3D transforms
 * and Box faces. Each test builds its own shapes and asserts exact results, so a change to
 * rounding or tolerance in those helpers shows up here. The tests share no state, so they can run
 * in any order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Xunit;

namespace Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// Shorthand most tests here use to build a float point from its two coordinates.
        /// </summary>
        static PointF2D P(float x, float y) { return new PointF2D(x, y); }

        // Drawing refuses a repeated vertex (PolygonGlyphTool) and outlines find points by Contains.
        [Fact]
        public void PointF2D_compares_by_value()
        {
            // These are two separately built points with equal coordinates. The asserts expect ==
            // and List.Contains to match them by coordinates rather than by reference, and expect
            // their hash codes to agree.
            PointF2D a = P(910, 1820), b = P(910, 1820);
            Assert.True(a == b);
            Assert.False(a != b);
            // A difference of half a unit in y already makes the points unequal, so equality is
            // expected to be exact and not within a tolerance.
            Assert.False(a == P(910, 1820.5f));
            // Comparing with null is expected to give false, and two nulls are expected to compare
            // equal, rather than either comparison throwing.
            Assert.False(a == null);
            Assert.True((PointF2D)null == null);
            Assert.Contains(b, new List<PointF2D> { P(0, 0), a });
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
        }

        // Tools store CAD points rounded to 0.1 mm, as SetPoint does.
        [Fact]
        public void PointF2D_from_cad_point_rounds_to_tenth()
        {
            // The rounding expected is to the nearest tenth, not truncation: 303.333333 becomes
            // 303.3, and -606.666666 becomes -606.7 rather than -606.6.
            var p = new PointF2D(new Point2D(303.333333, -606.666666), 1.0);
            Assert.Equal(P(303.3f, -606.7f), p);
        }

        [Fact]
        public void PointF2D_arithmetic()
        {
            PointF2D a = P(1, 2), b = P(4, 6);
            // b - a is (3, 4), so its Length is 5 and its normalized form is (0.6, 0.8). The dot
            // product is 1*4 + 2*6 = 16 and the cross product is 1*6 - 2*4 = -2.
            Assert.Equal(P(3, 4), b - a);
            Assert.Equal(P(5, 8), a + b);
            Assert.Equal(P(2, 3), 0.5f * P(4, 6));
            Assert.Equal(5f, (b - a).Length);
            Assert.Equal(P(0.6f, 0.8f), (b - a).GetNormalized());
            Assert.Equal(16f, PointF2D.DotProduct(a, b));
            Assert.Equal(-2f, PointF2D.CrossProduct(a, b));
            // Move shifts the point in place by the offset: (1, 2) + (10, 10) = (11, 12).
            a.Move(P(10, 10));
            Assert.Equal(P(11, 12), a);
            // The expected screen point fits 11 * 2 + 100 = 122 and 100 - 12 * 2 = 76, so the
            // conversion scales both axes by the first argument and flips y.
            Assert.Equal(new System.Drawing.PointF(122, 76), a.pointF(2, 100, 100));
        }

        // ExternalWall.Divide sorts the cut points along the wall.
        [Fact]
        public void PointF2D_sorts_along_axis()
        {
            var l = new List<PointF2D> { P(2, 0), P(1, 5), P(1, 3) };
            // CompareXY orders by x first and by y among equal x; CompareYX puts y first, so (2,
            // 0) comes to the front.
            l.Sort(PointF2D.CompareXY);
            Assert.Equal(new[] { P(1, 3), P(1, 5), P(2, 0) }, l);
            l.Sort(PointF2D.CompareYX);
            Assert.Equal(new[] { P(2, 0), P(1, 3), P(1, 5) }, l);
        }

        // Picking a wall or pillar: distance to the segment, clamped to its ends.
        [Fact]
        public void DistFromSegment_clamps_to_ends()
        {
            PointF2D s = P(0, 0), e = P(10, 0);
            // The foot of the perpendicular, (5, 0), lies inside the segment, so the distance is
            // the height 3. Beyond either end the distance is to the nearer end point, a 3-4-5
            // triangle in both cases.
            Assert.Equal(3f, Util.DistFromSegment(s, e, P(5, 3)));
            Assert.Equal(5f, Util.DistFromSegment(s, e, P(-3, 4)));
            Assert.Equal(5f, Util.DistFromSegment(s, e, P(13, -4)));
            // A segment whose two ends coincide must still give the plain distance to that point.
            Assert.Equal(5f, Util.DistFromSegment(s, P(0, 0), P(3, 4)));
        }

        [Fact]
        public void TwoLineIntersection_finds_crossing_and_rejects_parallel()
        {
            PointF2D i; float t1, t2;
            // The t values are fractions along each line. (5, 0) is halfway along (0,0)-(10,0),
            // and it is 5 along the second line, which is 20 long, giving 0.25.
            Assert.True(Util.TwoLineIntersection(P(0, 0), P(10, 0), P(5, -5), P(5, 15), out i, out t1, out t2));
            Assert.Equal(P(5, 0), i);
            Assert.Equal(0.5f, t1);
            Assert.Equal(0.25f, t2);
            // The lines y = 0 and y = 1 are parallel, so no crossing is reported.
            Assert.False(Util.TwoLineIntersection(P(0, 0), P(10, 0), P(0, 1), P(10, 1), out i, out t1, out t2));
        }

        // SegmentF2D.intersects: on the segment, at an end, beyond it, off the line.
        [Fact]
        public void SegmentF2D_point_inclusion()
        {
            var s = new SegmentF2D(P(0, 0), P(10, 0));
            // Interior points, end points and points past the ends or off the line each give a
            // different IncludeProperty, so an end point is told apart from the interior.
            Assert.Equal(IncludeProperty.IncludingNotBoundary, s.intersects(P(4, 0)));
            Assert.Equal(IncludeProperty.Boundary, s.intersects(P(10, 0)));
            Assert.Equal(IncludeProperty.Boundary, s.intersects(P(0, 0)));
            Assert.Equal(IncludeProperty.DoNotIntersects, s.intersects(P(11, 0)));
            Assert.Equal(IncludeProperty.DoNotIntersects, s.intersects(P(-1, 0)));
            Assert.Equal(IncludeProperty.DoNotIntersects, s.intersects(P(4, 1)));
            // the 1 mm tolerance used for pillars on outline segments
            Assert.True(s.Intersects(P(4, 0.5f), 1));
            // With a tolerance of 1, a point 0.5 off the line counts. Points 2 off sideways or 2
            // past the end do not.
            Assert.False(s.Intersects(P(4, 2), 1));
            Assert.False(s.Intersects(P(12, 0), 1));
        }

        // Overlap of collinear walls; touching at one end is no overlap.
        [Fact]
        public void SegmentF2D_overlap()
        {
            var s = new SegmentF2D(P(0, 0), P(10, 0));
            // Both segments lie on y = 0 and overlap from x = 4 to x = 10, so the overlap is 6
            // long.
            Assert.True(s.Laped(new SegmentF2D(P(4, 0), P(20, 0))));
            Assert.Equal(6, s.LapedLength(new SegmentF2D(P(4, 0), P(20, 0))));
            Assert.False(s.Laped(new SegmentF2D(P(10, 0), P(20, 0))));
            // A parallel segment at y = 5 covers the same x range, but it is not collinear, so
            // there is no overlap.
            Assert.False(s.Laped(new SegmentF2D(P(4, 5), P(20, 5))));
            // Vertical segments overlap from y = 5 to y = 10, so the check is not limited to
            // horizontal walls.
            Assert.True(new SegmentF2D(P(0, 0), P(0, 10)).Laped(new SegmentF2D(P(0, 5), P(0, 15))));
        }

        // Picking: walls and braces are hit inside their offset band, compared with IncludeProperty.True.
        [Fact]
        public void Wall_band_hit_equals_True()
        {
            // True is expected to equal IncludingOrBoundary, so comparing with True accepts both
            // interior and boundary hits.
            Assert.Equal(IncludeProperty.IncludingOrBoundary, IncludeProperty.True);
            // The band is expected to reach 48 from the segment. y = 40 is inside, y = 48 lies on
            // its edge and (0, 0) still counts, while y = 49 and x = 1001 fall outside.
            Polygon2D band = new SegmentF2D(P(0, 0), P(1000, 0)).OffsetPolygon(48);
            Assert.Equal(IncludeProperty.True, band.Intersects(new Point2D(500, 40), 0));
            Assert.Equal(IncludeProperty.True, band.Intersects(new Point2D(500, 48), 0));
            Assert.Equal(IncludeProperty.True, band.Intersects(new Point2D(0, 0), 0));
            Assert.NotEqual(IncludeProperty.True, band.Intersects(new Point2D(500, 49), 0));
            Assert.NotEqual(IncludeProperty.True, band.Intersects(new Point2D(1001, 0), 0));
        }

        [Fact]
        public void Polygon_contain_and_area()
        {
            // An L shape: a 20 by 20 square with its 10 by 10 top-right quarter cut away, so the
            // area is 400 - 100 = 300. contain gives 1 inside, -1 in the cut-away part, and 0 on
            // the notch edges (15, 10) and (10, 15).
            var l = new Polygon2D(new List<PointF2D> { P(0, 0), P(20, 0), P(20, 10), P(10, 10), P(10, 20), P(0, 20) });
            Assert.Equal(1, l.contain(new Point2D(5, 15)));
            Assert.Equal(-1, l.contain(new Point2D(15, 15)));
            Assert.Equal(0, l.contain(new Point2D(15, 10)));
            Assert.Equal(0, l.contain(new Point2D(10, 15)));
            // Abs is taken, so only the size of the area is pinned and not its sign.
            Assert.Equal(300, System.Math.Abs(l.area()));
            // a polygon tool refuses an outline of zero area
            Assert.Equal(0, new Polygon2D(new List<PointF2D> { P(0, 0), P(10, 0), P(20, 0) }).area());
        }

        // Box selection and hit of a rectangle; view bounds grow by one module.
        [Fact]
        public void Rectangle_relations_and_offset()
        {
            var r = new Rectangle2D(0, 10, 0, 10);
            // A rectangle lying inside r gives IncludingOrBoundary, one around r gives Included, a
            // partial overlap gives Intersects, and one sharing only the edge at 10 gives
            // DoNotIntersects.
            Assert.Equal(IncludeProperty.IncludingOrBoundary, r.intersects(new Rectangle2D(2, 8, 2, 8)));
            Assert.Equal(IncludeProperty.Included, r.intersects(new Rectangle2D(-1, 11, -1, 11)));
            Assert.Equal(IncludeProperty.Intersects, r.intersects(new Rectangle2D(5, 15, 5, 15)));
            Assert.Equal(IncludeProperty.DoNotIntersects, r.intersects(new Rectangle2D(10, 20, 0, 10)));
            // The corner (10, 0) counts as a hit, while 10.1 is already outside, so the point test
            // has no tolerance.
            Assert.Equal(IncludeProperty.True, r.intersects(new Point2D(10, 0)));
            Assert.Equal(IncludeProperty.DoNotIntersects, r.intersects(new Point2D(10.1, 0)));
            // Offset grows every side outward by 910: bottom and left move from 0 to -910, and top
            // and right move from 10 to 920.
            r.Offset(910);
            Assert.Equal(new[] { -910.0, 920, -910, 920 }, new[] { r.bottom(), r.top(), r.left(), r.right() });
            // With the flag set, the bottom moves inward by 1, from -910 to -909.
            r.Offset(1, true);
            Assert.Equal(-909, r.bottom());
        }

        // Roofs of a lower story: its outline minus the outline of the story above.
        [Fact]
        public void Polygon_difference_leaves_lower_roof()
        {
            // lower is 2000 by 1000 and upper covers its left half, so 1000 * 1000 = 1,000,000
            // should remain, all of it at x >= 1000.
            var lower = new Polygon2D(new List<PointF2D> { P(0, 0), P(2000, 0), P(2000, 1000), P(0, 1000) });
            var upper = new Polygon2D(new List<PointF2D> { P(0, 0), P(1000, 0), P(1000, 1000), P(0, 1000) });
            var list = new ArrayList();
            // difference appends the remaining pieces to the list passed by ref. The test sums
            // their areas, so it holds whether the remainder comes back as one polygon or several.
            Polygon2D.difference(lower, upper, ref list);
            Assert.Equal(1000000, list.Cast<Polygon2D>().Sum(p => System.Math.Abs(p.area())), 3);
            Assert.All(list.Cast<Polygon2D>(), p => Assert.True(p.bounds().left() >= 1000));
        }

        // The perspective view moves the projection reference point with a homogeneous matrix.
        [Fact]
        public void Point3D_homogeneous_transform()
        {
            // A unit matrix with a translation in its last column moves (3000, 0, 5) by (-3000,
            // 10, 0) to (0, 10, 5); the % operator applies the matrix to the point.
            var t = new SquareMatrix(4);
            t.unit();
            t[0, 3] = -3000; t[1, 3] = 10; t[2, 3] = 0;
            var p = t % new Point3D(3000, 0, 5);
            Assert.Equal(new[] { 0.0, 10, 5 }, new[] { p.x, p.y, p.z });
            // Setting w to 2 halves the result to (0, 5, 2.5), so the transformed point is
            // expected to be divided by its homogeneous w.
            t[3, 3] = 2;
            p = t % new Point3D(3000, 0, 5);
            Assert.Equal(new[] { 0.0, 5, 2.5 }, new[] { p.x, p.y, p.z });
            // The outer product of the x and y unit vectors is the z unit vector.
            var c = Point3D.outerProduct(new Point3D(1, 0, 0), new Point3D(0, 1, 0));
            Assert.Equal(new[] { 0.0, 0, 1 }, new[] { c.x, c.y, c.z });
        }

        // Box.getSurface reuses one array for all six faces.
        [Fact]
        public void Box_faces_are_distinct()
        {
            var box = new Box(1, 1, 1, 1, new Point3D(1, 0, 0), new Point3D(0, 1, 0), new Point3D(0, 0, 1),
                new Point3D(0, 0, 0), new Point3D(0, 0, 10), 0, 0);
            box.setPosition(new Point3D(0, 0, 0), new Point3D(0, 0, 10));
            var f = box.getSurface();
            // The bottom face f[0] lies at z = 0 and the top face f[1] at z = 10. Reading f[0]
            // again after f[1] shows the two faces are separate arrays and not one buffer that was
            // overwritten.
            Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(0, f[0][i].z));
            Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(10, f[1][i].z));
            Assert.Equal(new[] { 1.0, -1, -1, 1 }, Enumerable.Range(0, 4).Select(i => f[0][i].x));
        }
    }
}
