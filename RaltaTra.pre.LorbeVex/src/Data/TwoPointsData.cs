/*
 * Abstract base that stores exactly two plan points. Point writes through SetPoint are rounded to
 * 0.1, hits within 150 units count as on the line, and Move shifts both points.
 */
using System;
using Geometry;

namespace RaltaTra.pre.LorbeVex.Data
{
    [Serializable()]
    public abstract class TwoPointsData : DocumentData
    {
        private Geometry.PointF2D[] points = new Geometry.PointF2D[2];

        public TwoPointsData()
            : base()
        {
        }

        /// <summary>
        /// The constructors store p1 and p2 without the rounding that SetPoint applies.
        /// </summary>
        public TwoPointsData(int story, Geometry.PointF2D p1, Geometry.PointF2D p2) : base(story)
        {
            points[0] = p1;
            points[1] = p2;
        }

        /// <summary>
        /// Does not pass a story to the base, so DocumentData's parameterless constructor runs.
        /// </summary>
        public TwoPointsData(Geometry.PointF2D p1, Geometry.PointF2D p2)
        {
            points[0] = p1;
            points[1] = p2;
        }

        public Geometry.PointF2D GetPoint(int index)
        {
            return points[index];
        }

        /// <summary>
        /// Rounds both coordinates to one decimal before storing, so 12.34 becomes 12.3. The index
        /// must be 0 or 1.
        /// </summary>
        public void SetPoint(int index, Geometry.PointF2D p)
        {
            p.x = (float)System.Math.Round(p.x, 1);
            p.y = (float)System.Math.Round(p.y, 1);
            points[index] = p;
        }

        /// <summary>
        /// Has an empty body, so calling it changes neither point.
        /// </summary>
        public void SetPoints(Geometry.PointF2D s, Geometry.PointF2D e)
        {
        }

        public override bool At(Geometry.PointF2D p)
        {
            double d = Geometry.Util.DistFromSegment(points[0], points[1], p);
            return d < 150.0;
        }

        /// <summary>
        /// Shifts both stored points by the same offset.
        /// </summary>
        public override void Move(Geometry.Point2D dp)
        {
            points[0].Move(new PointF2D(dp));
            points[1].Move(new PointF2D(dp));
        }
    }
}
