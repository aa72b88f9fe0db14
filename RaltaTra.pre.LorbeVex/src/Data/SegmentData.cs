/*
 * A line segment between two plan points with an optional Pillar at each end, used for hit tests,
 * overlap tests and splitting. SlopeType and Position sort segments into horizontal, vertical or
 * inclined, and the isColinear, Laped and Intersects overloads build on that split. They compare
 * coordinate intervals along y for vertical segments and along x otherwise. The Divide overloads
 * cut a segment at a point, or remove the part another segment covers. When cutting by a segment,
 * the code rewires the pillars' ConnectedData lists so the new pieces replace this one. The pillar
 * references are not serialized, so they are null after deserialization until SetPillar or the
 * connection methods fill them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

using SlopeTypes = Cad.SlopeTypes;


namespace RaltaTra.pre.LorbeVex.Data
{
    [Serializable()]
    public abstract class SegmentData : TwoPointsData
    {
        [NonSerialized]
        public Pillar SPillar;
        [NonSerialized]
        public Pillar EPillar;

        public SegmentData()
        {
        }

        public SegmentData(int story, PointF2D p1, PointF2D p2) : base(story, p1, p2)
        {
        }
 
        public SegmentData(PointF2D p1, PointF2D p2) : base(p1, p2)
        {
        }

        /// <summary>
        /// A point counts as on the segment when its distance to it is under 150 coordinate units.
        /// This is the same threshold as TwoPointsData.At.
        /// </summary>
        public override bool At(PointF2D p)
        {
            double d = Geometry.Util.DistFromSegment(GetPoint(0), GetPoint(1), p);
            return d < 150.0;
        }

        /// <summary>
        /// Atan alone only covers -π/2 to π/2, so π is added when the run is negative. For a
        /// segment from (0,0) to (-1,1), Atan(-1) is -π/4, and adding π gives 3π/4. A zero run
        /// divides by zero, which gives ±Infinity and so ±π/2.
        /// </summary>
        public float Angle
        {
            get
            {
                double w = EndPoint.x - StartPoint.x;
                double e = System.Math.Atan((EndPoint.y - StartPoint.y) / w);
                if (w < 0.0f)
                {
                    e = e + System.Math.PI;
                }
                return (float)e;
            }
        }

        public abstract float LineWidth
        {
            get;
        }

        /// <summary>
        /// Builds the rectangle the drawn line covers. (dx, dy) is the unit normal scaled to half
        /// of LineWidth. For (0,0)-(10,0) with LineWidth 4, the normal is (0,2), so the corners are
        /// (0,-2), (10,-2), (10,2) and (0,2).
        /// </summary>
        public override IncludeProperty Intersects(Geometry.Point2D p)
        {
            double dx = GetPoint(0).y - GetPoint(1).y;
            double dy = GetPoint(1).x - GetPoint(0).x;
            double d = System.Math.Sqrt(dx * dx + dy * dy);
            dx = dx * 0.5 * LineWidth / d;
            dy = dy * 0.5 * LineWidth / d;
            Geometry.Polygon2D area = new Geometry.Polygon2D(
                new Geometry.Point2D[] {
                    new Point2D(GetPoint(0).x - dx, GetPoint(0).y - dy),
                    new Point2D(GetPoint(1).x - dx, GetPoint(1).y - dy),
                    new Point2D(GetPoint(1).x + dx, GetPoint(1).y + dy),
                    new Point2D(GetPoint(0).x + dx, GetPoint(0).y + dy)
                }
                );
            return area.Intersects(p, 0.0);
        }

        /// <summary>
        /// Tests only the axis-aligned bounding box, not the drawn width.
        /// </summary>
        public override IncludeProperty Intersects(Rectangle2D bounds)
        {
            return bounds.intersects(Bounds());
        }

        /// <summary>
        /// The order of the tests decides the result. A shared lowest or highest coordinate gives
        /// Equal even when one interval holds the other. For example, [0,10] against [0,5] is
        /// Equal. End-to-end contact such as [0,5] against [5,10] is Exclude. [2,8] inside [0,10]
        /// is Covered. [0,10] around [2,8] is Coverd.
        /// </summary>
        public IncludeProperty Intersects(SegmentData sg)
        {
            IncludeProperty answer;
            // 共線でないならば交差せず
            if (!this.isColinear(sg))
            {
                answer = IncludeProperty.Exclude;
            }
            else
            {
                // 低い方、高い方の値を集める
                double t = 0, s = 0, T = 0, S = 0;
                if (this.SlopeType() == SlopeTypes.Vertical)
                {
                    t = System.Math.Min(StartPoint.y, EndPoint.y);
                    s = System.Math.Max(StartPoint.y, EndPoint.y);
                    T = System.Math.Min(sg.StartPoint.y, sg.EndPoint.y);
                    S = System.Math.Max(sg.StartPoint.y, sg.EndPoint.y);
                }
                else
                {
                    t = System.Math.Min(StartPoint.x, EndPoint.x);
                    s = System.Math.Max(StartPoint.x, EndPoint.x );
                    T = System.Math.Min(sg.StartPoint.x, sg.EndPoint.x);
                    S = System.Math.Max(sg.StartPoint.x, sg.EndPoint.x);
                }
                if (T == t || s == S)
                {
                    // どちらかが接触
                    answer = IncludeProperty.Equal;
                }
                else if (S <= t || s <= T)
                {
                    // 離れている
                    answer = IncludeProperty.Exclude;
                }
                else if (T <= t && s <= S)
                {
                    // selfが包含
                    answer = IncludeProperty.Covered;
                }
                else if (t <= T && S <= s)
                {
                    // swが包含
                    answer = IncludeProperty.Coverd;
                }
                else
                {
                    // 交差
                    answer = IncludeProperty.Intersect;
                }
            }
            return answer;
        }

        /// <summary>
        /// Both pillars must be non-null. The segment's ends are moved onto the pillar points, and
        /// SetPoint rounds them to 0.1.
        /// </summary>
        public void SetPillar(Pillar sp, Pillar ep)
        {
            this.SPillar = sp;
            this.EPillar = ep;
            this.StartPoint = sp.Point;
            this.EndPoint = ep.Point;
        }

        /// <summary>
        /// Rectangle2D receives its arguments as minimum y, maximum y, minimum x, maximum x.
        /// </summary>
        public override Rectangle2D Bounds()
        {
            double minX = System.Math.Min(GetPoint(0).x, GetPoint(1).x);
            double maxX = System.Math.Max(GetPoint(0).x, GetPoint(1).x);
            double maxY = System.Math.Max(GetPoint(0).y, GetPoint(1).y);

            return new Rectangle2D(System.Math.Min(GetPoint(0).y, GetPoint(1).y), maxY, minX, maxX);
        }

        /// <summary>
        /// Setting a point goes through SetPoint, so the stored coordinates are rounded to one
        /// decimal place.
        /// </summary>
        public PointF2D StartPoint
        {
            set
            {
                SetPoint(0, value);
            }
            get
            {
                return GetPoint(0);
            }
        }

        public PointF2D EndPoint
        {
            set
            {
                SetPoint(1, value);
            }
            get
            {
                return GetPoint(1);
            }
        }

        /// <summary>
        /// The setter ignores its value. The getter always returns the midpoint of the current
        /// ends.
        /// </summary>
        public PointF2D CenterPoint
        {
            set
            {
            }
            get
            {
                return 0.5F * (StartPoint + EndPoint);
            }
        }

        /// <summary>
        /// Builds a new geometry object on each access. Width therefore recomputes the length every
        /// time.
        /// </summary>
        public Segment2D Segment2D
        {
            get
            {
                return new Segment2D(new Point2D(GetPoint(0)), new Point2D(GetPoint(1)));
            }
        }

        public SegmentF2D SegmentF2D
        {
            get
            {
                return new SegmentF2D(new PointF2D(GetPoint(0)), new PointF2D(GetPoint(1)));
            }
        }

        public double Width
        {
            get
            {
                return Segment2D.Length;
            }
        }

        /// <summary>
        /// Uses exact equality, so any nonzero difference in both axes counts as Inclined. A
        /// zero-length segment is reported as Vertical, because x is checked first.
        /// </summary>
        public SlopeTypes SlopeType()
        {
            PointF2D dp = EndPoint - StartPoint;
            if (0.0 == dp.x)
            {
                return SlopeTypes.Vertical;
            }
            else if (0.0 == dp.y)
            {
                return SlopeTypes.Horizontal;
            }
            return SlopeTypes.Inclined;
        }

        /// <summary>
        /// Gives the fixed coordinate of an axis-aligned line (y for horizontal, x for vertical).
        /// Inclined lines return 0, so callers compare Position only after matching slope types.
        /// </summary>
        public float Position()
        {
            float position = 0;
            switch (SlopeType())
            {
                case SlopeTypes.Horizontal:
                    position = StartPoint.y;
                    break;
                case SlopeTypes.Vertical:
                    position = StartPoint.x;
                    break;
                case SlopeTypes.Inclined:
                    position = 0;
                    break;
            }
            return position;
        }

        public bool isColinear(PointF2D p)
        {
            return Segment2D.isColinear(p, 1);
        }

        public bool isColinear(Point2D p)
        {
            return Segment2D.isColinear(p, 1);
        }

        /// <summary>
        /// Axis-aligned segments must have the same slope type and exactly equal Position. Inclined
        /// segments are tested with Segment2D.isColinear, passing 1 as the second argument.
        /// </summary>
        public bool isColinear(SegmentData sg)
        {
            bool answer = false;
            switch (SlopeType())
            {
                case SlopeTypes.Horizontal:
                    answer = sg.SlopeType() == SlopeTypes.Horizontal
                        && Position() == sg.Position();
                    break;
                case SlopeTypes.Vertical:
                    answer = sg.SlopeType() == SlopeTypes.Vertical
                        && Position() == sg.Position();
                    break;
                case SlopeTypes.Inclined:
                    Segment2D s = new Segment2D(StartPoint, EndPoint);
                    Segment2D o = new Segment2D(sg.StartPoint, sg.EndPoint);
                    answer = s.isColinear(o, 1);
                    break;
            }
            return answer;
        }
        /// <summary>
        /// Same rules as the SegmentData overload, applied to a Cad.SegmentGlyph.
        /// </summary>
        public bool isColinear(Cad.SegmentGlyph sg)
        {
            bool answer = false;
            switch (SlopeType())
            {
                case SlopeTypes.Horizontal:
                    answer = sg.SlopeType() == SlopeTypes.Horizontal
                        && Position() == sg.Position();
                    break;
                case SlopeTypes.Vertical:
                    answer = sg.SlopeType() == SlopeTypes.Vertical
                        && Position() == sg.Position();
                    break;
                case SlopeTypes.Inclined:
                    Segment2D s = new Segment2D(StartPoint, EndPoint);
                    Segment2D o = new Segment2D(sg.StartPoint, sg.EndPoint);
                    answer = s.isColinear(o, 1);
                    break;
            }
            return answer;
        }

        /// <summary>
        /// True only when the point is collinear and strictly between the ends. On a segment from x
        /// 0 to 10, x = 5 gives true, and x = 0 or 10 gives false. Inclined segments compare x.
        /// </summary>
        public bool Laped(PointF2D p)
        {
            if (this.isColinear(p))
            {
                float sm = 0, se = 0, pp = 0;
                if (this.SlopeType() == SlopeTypes.Vertical)
                {
                    sm = System.Math.Min(StartPoint.y, EndPoint.y);
                    se = System.Math.Max(StartPoint.y, EndPoint.y);
                    pp = p.y;
                }
                else
                {
                    sm = System.Math.Min(StartPoint.x, EndPoint.x);
                    se = System.Math.Max(StartPoint.x, EndPoint.x);
                    pp = p.x;
                }
                if (pp <= sm || se <= pp)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same strict-interior rule as the PointF2D overload, in double precision.
        /// </summary>
        public bool Laped(Point2D p)
        {
            if (this.isColinear(p))
            {
                double sm = 0, se = 0, pp = 0;
                if (this.SlopeType() == SlopeTypes.Vertical)
                {
                    sm = System.Math.Min(StartPoint.y, EndPoint.y);
                    se = System.Math.Max(StartPoint.y, EndPoint.y);
                    pp = p.y;
                }
                else
                {
                    sm = System.Math.Min(StartPoint.x, EndPoint.x);
                    se = System.Math.Max(StartPoint.x, EndPoint.x);
                    pp = p.x;
                }
                if (pp <= sm || se <= pp)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only when the two intervals share a positive length. [0,5] against [5,10] gives
        /// false, because me &lt;= ms2.
        /// </summary>
        public bool Laped(SegmentData sg)
        {
            if (isColinear(sg))
            {
                double ms = 0, ms2 = 0;
                double me = 0, me2 = 0;;
                if (SlopeType() == SlopeTypes.Vertical)
                {
                    ms = System.Math.Min(StartPoint.y, EndPoint.y);
                    me = System.Math.Max(StartPoint.y, EndPoint.y);
                    ms2 = System.Math.Min(sg.StartPoint.y, sg.EndPoint.y);
                    me2 = System.Math.Max(sg.StartPoint.y, sg.EndPoint.y);
                }
                else
                {
                    ms = System.Math.Min(StartPoint.x, EndPoint.x);
                    me = System.Math.Max(StartPoint.x, EndPoint.x);
                    ms2 = System.Math.Min(sg.StartPoint.x, sg.EndPoint.x);
                    me2 = System.Math.Max(sg.StartPoint.x, sg.EndPoint.x);
                }
                if (me2 <= ms || me <= ms2)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same overlap rule as the SegmentData overload, applied to a Cad.SegmentGlyph.
        /// </summary>
        public bool Laped(Cad.SegmentGlyph sg)
        {
            if (isColinear(sg))
            {
                double ms = 0, ms2 = 0;
                double me = 0, me2 = 0;;
                if (SlopeType() == SlopeTypes.Vertical)
                {
                    ms = System.Math.Min(StartPoint.y, EndPoint.y);
                    me = System.Math.Max(StartPoint.y, EndPoint.y);
                    ms2 = System.Math.Min(sg.StartPoint.y, sg.EndPoint.y);
                    me2 = System.Math.Max(sg.StartPoint.y, sg.EndPoint.y);
                }
                else
                {
                    ms = System.Math.Min(StartPoint.x, EndPoint.x);
                    me = System.Math.Max(StartPoint.x, EndPoint.x);
                    ms2 = System.Math.Min(sg.StartPoint.x, sg.EndPoint.x);
                    me2 = System.Math.Max(sg.StartPoint.x, sg.EndPoint.x);
                }
                if (me2 <= ms || me <= ms2)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public enum Quadrant
        {
            First,
            Second,
            Third,
            Forth,
        }

        /// <summary>
        /// Places the direction from start to end into a quadrant, with each axis assigned to one
        /// side. +y and a zero vector give First, +x gives Forth, -x gives Second, and -y gives
        /// Third.
        /// </summary>
        public Quadrant GetQuadrant()
        {
            PointF2D dp = EndPoint - StartPoint;
            if (dp.x == 0.0f)
            {
                if (dp.y == 0.0f)
                {
                    return Quadrant.First;
                }
                else if (dp.y > 0.0f)
                {
                    return Quadrant.First;
                }
                return Quadrant.Third;
            }
            else if (dp.x > 0.0f)
            {
                if (dp.y == 0.0f)
                {
                    return Quadrant.Forth;
                }
                else if (dp.y > 0.0f)
                {
                    return Quadrant.First;
                }
                return Quadrant.Forth;
            }
            if (dp.y == 0.0f)
            {
                return Quadrant.Second;
            }
            else if (dp.y > 0.0f)
            {
                return Quadrant.Second;
            }
            return Quadrant.Third;
        }

        /// <summary>
        /// A point strictly inside produces two clones, start-to-point then point-to-end, added in
        /// that order. Any other point adds this segment unchanged and returns false, so newList
        /// always receives a result.
        /// </summary>
        public bool Divide(PointF2D point, List<SegmentData> newList)
        {
            if (this.Laped(point))
            {
                SegmentData s1 = (SegmentData)Clone();
                s1.EndPoint = new PointF2D(point);
                SegmentData s2 = (SegmentData)Clone();
                s2.StartPoint = new PointF2D(point);
                newList.Add(s1);
                newList.Add(s2);
                return true;
            }
            else
            {
                newList.Add(this);
                return false;
            }
        }
        
        /// <summary>
        /// Handles only axis-aligned segments and works on exact coordinate equality. Unlike
        /// Divide, a miss adds nothing to newList.
        /// </summary>
        public bool Divide_deprecated(PointF2D point, List<SegmentData> newList)
        {

            if (StartPoint.x == EndPoint.x)
            {
                if (StartPoint.x == point.x)
                {
                    float s = 0, e = 0;
                    if (StartPoint.y < EndPoint.y)
                    {
                        s = StartPoint.y;
                        e = EndPoint.y;
                    }
                    else
                    {
                        s = EndPoint.y;
                        e = StartPoint.y;
                    }
                    if (s < point.y && point.y < e)
                    {
                        SegmentData wl1 = (SegmentData)Clone();
                        wl1.EndPoint = new PointF2D(EndPoint.x, point.y);
                        SegmentData wl2 = (SegmentData)Clone();
                        wl2.StartPoint = new PointF2D(StartPoint.x, point.y);
                        newList.Add(wl1);
                        newList.Add(wl2);
                        return true;
                    }
                    return false;
                }
                return false;
            }

            if ((StartPoint.y == EndPoint.y))
            {
                if (StartPoint.y == point.y)
                {
                    float s = 0, e = 0;
                    if (StartPoint.x < EndPoint.x)
                    {
                        s = StartPoint.x;
                        e = EndPoint.x;
                    }
                    else
                    {
                        s = EndPoint.x;
                        e = StartPoint.x;
                    }
                    if (s < point.x && point.x < e)
                    {
                        SegmentData wl1 = (SegmentData)Clone();
                        wl1.EndPoint = new PointF2D(point.x, EndPoint.y);
                        SegmentData wl2 = (SegmentData)Clone();
                        wl2.StartPoint = new PointF2D(point.x, StartPoint.y);
                        newList.Add(wl1);
                        newList.Add(wl2);
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Removes from this segment the part that w overlaps. Both segments must have non-null
        /// pillars. n picks the axis (1 = y for vertical, else 0 = x). Each segment's pillars are
        /// reordered so sp is the low end. For this from x 0 to 10 and w from 3 to 6, the pieces
        /// are 0–3 and 6–10. If w covers all of this, it returns true, adds nothing and leaves the
        /// pillar lists untouched.
        /// </summary>
        public bool Divide(SegmentData w, List<SegmentData> newList)
        {
            if (Laped(w))
            {
                int n = 0;
                if (StartPoint.x == EndPoint.x)
                {
                    n = 1;
                }
                // Records whether this segment runs high-to-low, so the new pieces can be given
                // the same direction as the original.
                bool reverseOn1 = false;
                Pillar sp1 = SPillar, ep1 = EPillar, sp2 = w.SPillar, ep2 = w.EPillar;
                if (StartPoint[n] > EndPoint[n])
                {
                    reverseOn1 = true;
                    ep1 = SPillar;
                    sp1 = EPillar;
                }
                if (w.StartPoint[n] > w.EndPoint[n])
                {
                    sp2 = w.EPillar;
                    ep2 = w.SPillar;
                }
                // w starts at or before this segment. The remainder, if any, is the single piece
                // from w's high end to this segment's high end.
                if (sp2.Point[n] <= sp1.Point[n])
                {
                    if (ep1.Point[n] <= ep2.Point[n])
                    {
                        return true;
                    }
                    else
                    {
                        SegmentData pS = (SegmentData)Clone();
                        if (reverseOn1)
                        {
                            // Each new piece replaces this segment in the outer pillar's list and
                            // is added to the pillar it shares with w.
                            pS.SetPillar(ep1, ep2);
                            ep1.ConnectedData.Remove(this);
                            ep1.ConnectedData.Add(pS);
                            ep2.ConnectedData.Add(pS);
                        }
                        else
                        {
                            pS.SetPillar(ep2, ep1);
                            ep1.ConnectedData.Remove(this);
                            ep1.ConnectedData.Add(pS);
                            ep2.ConnectedData.Add(pS);
                        }
                        newList.Add(pS);
                        return true;
                    }
                }
                // w starts inside this segment and reaches its high end, so only the lower piece,
                // from sp1 to sp2, survives.
                if (ep1.Point[n] <= ep2.Point[n])
                {

                    SegmentData pE = (SegmentData)Clone();
                    if (reverseOn1)
                    {
                        pE.SetPillar(sp2, sp1);
                        sp2.ConnectedData.Add(pE);
                        sp1.ConnectedData.Add(pE);
                        sp1.ConnectedData.Remove(this);
                    }
                    else
                    {
                        pE.SetPillar(sp1, sp2);
                        sp2.ConnectedData.Add(pE);
                        sp1.ConnectedData.Add(pE);
                        sp1.ConnectedData.Remove(this);
                    }
                    newList.Add(pE);
                    return true;
                }
                // w lies strictly inside, so both a lower and an upper piece are built. Each is
                // rewired to its outer pillar and the matching end of w.
                SegmentData pS2 = (SegmentData)Clone();
                SegmentData pE2 = (SegmentData)Clone();
                if (reverseOn1)
                {
                    pS2.SetPillar(sp2, sp1);
                    sp2.ConnectedData.Add(pS2);
                    sp1.ConnectedData.Add(pS2);
                    sp1.ConnectedData.Remove(this);

                    pE2.SetPillar(ep1, ep2);
                    ep1.ConnectedData.Remove(this);
                    ep1.ConnectedData.Add(pE2);
                    ep2.ConnectedData.Add(pE2);
                }
                else
                {
                    pS2.SetPillar(sp1, sp2);
                    sp2.ConnectedData.Add(pS2);
                    sp1.ConnectedData.Add(pS2);
                    sp1.ConnectedData.Remove(this);

                    pE2.SetPillar(ep2, ep1);
                    ep1.ConnectedData.Remove(this);
                    ep1.ConnectedData.Add(pE2);
                    ep2.ConnectedData.Add(pE2);
                }
                newList.Add(pS2);
                newList.Add(pE2);
                return true;
            }
            else
            {
                newList.Add(this);
                return false;
            }
        }

        /// <summary>
        /// Null pillars are skipped. With onlyReinforce set, this segment is only removed from
        /// pillars whose DataClass is Reinforce.
        /// </summary>
        public void RemoveConnection(bool onlyReinforce = false)
        {
            if (SPillar != null)
            {
                if (!onlyReinforce || SPillar.DataClass == DocumentData.DataClasses.Reinforce)
                {
                    SPillar.ConnectedData.Remove(this);
                }
            }
            if (EPillar != null)
            {
                if (!onlyReinforce || EPillar.DataClass == DocumentData.DataClasses.Reinforce)
                {
                    EPillar.ConnectedData.Remove(this);
                }
            }
        }

        /// <summary>
        /// Moves each pillar link to other only where other's end equals this end. A matched end
        /// must have a non-null pillar.
        /// </summary>
        public void ChangePillarConnection(SegmentData other)
        {
            if (other.StartPoint == StartPoint)
            {
                other.SPillar = SPillar;
                SPillar.ConnectedData.Remove(this);
                SPillar.ConnectedData.Add(other);
            }
            if (other.EndPoint == EndPoint)
            {
                other.EPillar = EPillar;
                EPillar.ConnectedData.Remove(this);
                EPillar.ConnectedData.Add(other);
            }
        }

        /// <summary>
        /// Both pillars must be non-null. Other joins this segment at both pillars, and this
        /// segment keeps its links.
        /// </summary>
        public void AddPillarConnection(SegmentData other)
        {
            other.SPillar = SPillar;
            other.EPillar = EPillar;
            SPillar.ConnectedData.Add(other);
            EPillar.ConnectedData.Add(other);
        }

        public PointF2D ProjectedLength()
        {
            PointF2D dp = EndPoint - StartPoint;
            return new PointF2D(System.Math.Abs(dp.x), System.Math.Abs(dp.y));
        }

        /// <summary>
        /// Returns flags for x and y, each true when the segment runs mainly along that axis.
        /// Projections within 1 unit of each other set both flags. (100, 100.5) sets both, (100,
        /// 300) sets only y, and (300, 100) sets only x.
        /// </summary>
        public bool[] IsEffective()
        {
            bool[] e = { false, false };
            PointF2D m = ProjectedLength();
            float err = 1;
            if (m.x - err < m.y && m.y < m.x + err)
            {
                e[0] = true;
                e[1] = true;
            }
            else if (m.x < m.y)
            {
                e[1] = true;
            }
            else
            {
                e[0] = true;
            }
            return e;
        }

        /// <summary>
        /// Draws a red circle of radius 300 × scale at each end that has no pillar. The previous
        /// smoothing mode is restored afterwards.
        /// </summary>
        public void DrawPillarLess(System.Drawing.Graphics g, double scale, int ox, int oy)
        {
            var m = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            float r = (float)(300 * scale);
            float d = r * 2;
            using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Red, 4))
            {
                if (EPillar == null)
                {
                    System.Drawing.PointF e = EndPoint.pointF(scale, ox, oy);
                    g.DrawEllipse(p, e.X - r, e.Y - r, d, d);
                }
                if (SPillar == null)
                {
                    System.Drawing.PointF s = StartPoint.pointF(scale, ox, oy);
                    g.DrawEllipse(p, s.X - r, s.Y - r, d, d);
                }
            }
            g.SmoothingMode = m;
        }

        /// <summary>
        /// The start-coordinate difference is truncated to int, so segments less than 1 unit apart
        /// compare as 0.
        /// </summary>
        public static int Compare_deprecated(SegmentData x, SegmentData y)
        {
            if (x.SlopeType() == SlopeTypes.Vertical)
            {
                return (int)(x.StartPoint.y - y.StartPoint.y);
            }

            return (int)(x.StartPoint.x - y.StartPoint.x);
        }

        /// <summary>
        /// Null sorts before any segment. Segments are ordered first by the SlopeType enum, then by
        /// start y for vertical segments and start x for the others. For two horizontal segments
        /// starting at x 5 and x 2, the second sorts first.
        /// </summary>
        public static int Compare(SegmentData x, SegmentData y)
        {
            if (object.ReferenceEquals(x, y))
            {
                return 0;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (y == null)
            {
                return 1;
            }

            int answer = x.SlopeType().CompareTo(y.SlopeType());

            if (answer != 0)
            {
                return answer;
            }

            if (x.SlopeType() == SlopeTypes.Vertical)
            {
                return x.StartPoint.y.CompareTo(y.StartPoint.y);
            }

            return x.StartPoint.x.CompareTo(y.StartPoint.x);
        }
    }
}
