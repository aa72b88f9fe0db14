/*
 * Float-precision helpers on PointF2D: the distance from a point to a bounded segment, and the
 * meeting point of two infinite lines together with each line's parameter.
 */
namespace Geometry
{
    public static class Util
    {
        public static float DistFromSegment(PointF2D s, PointF2D e, PointF2D p)
        {
            if (s == e)
            {
                return (s - p).Length;
            }
            PointF2D v = (e - s).GetNormalized();

            float l = (e - s).Length;
            float u = PointF2D.DotProduct(p - s, v);
            // u is how far p projects along the segment, and the result clamps to the nearer end
            // outside 0..l. For (0,0)-(10,0), p (13,4) gives u = 13 and a distance of 5 to the
            // end, while p (5,4) gives 4.
            if (u <= 0)
            {
                return (p - s).Length;
            }
            if (u >= l)
            {
                return (p - e).Length;
            }
            return (s + u * v - p).Length;
        }

        public static bool TwoLineIntersection(PointF2D start1, PointF2D end1,PointF2D start2,PointF2D end2,out PointF2D isect,out float t1,out float t2)
        {
            PointF2D s1 = end1 - start1;
            PointF2D s2 = end2 - start2;
            // div is zero for parallel or coincident lines, which return false with zeroed
            // outputs. Otherwise t1 and t2 place the intersection along each line, and values in
            // 0..1 on both mean the segments themselves cross; this method does not check that.
            // For (0,0)-(2,0) and (1,-1)-(1,1), div = -4, t1 = t2 = 0.5 and isect = (1,0).
            float div = -s1.x * s2.y + s1.y * s2.x;
            if (div == 0)
            {
                isect = new PointF2D();
                t1 = t2 = 0;
                return false;
            }
            t1 = (-s2.y * (start2.x - start1.x) + s2.x * (start2.y - start1.y)) / div;
            t2 = (-s1.y * (start2.x - start1.x) + s1.x * (start2.y - start1.y)) / div;
            isect = new PointF2D(start1.x + t1 * s1.x, start1.y + t1 * s1.y);
            return true;
        }
    }

}
