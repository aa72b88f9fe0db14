/*
 * Holds a polygon as an array of Point2D vertices, with the edge from the last vertex back to the
 * first implied, and provides measurements, point-in-polygon tests, cuts along a horizontal or
 * vertical line, GDI+ drawing, and Boolean intersection and difference of two polygons. Most
 * routines walk the vertex ring with an index that wraps from _n - 1 to 0. intersection and
 * difference first run standardForm on both inputs, which rewrites them in place. They then split
 * every edge at its crossings with the other polygon, classify each piece with contain at its
 * midpoint, and chain the pieces end to start into result loops. Triangulate_Polygon links each
 * polygon's edges into a ring of segments and gets a random order of them through Initialise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Geometry
{
    /// <summary>
    /// Instances can be changed after construction: move, setx, sety, the indexer setter and
    /// standardForm all alter the stored vertices. intersection and difference call standardForm on
    /// both of their arguments.
    /// </summary>
    [Serializable]
    public class Polygon2D
    {
        /// <summary>
        /// Vertex count, set equal to _points.Length by every constructor and by standardForm. Most
        /// loops bound themselves by _n while bounds uses _points.Length, so the two must be kept
        /// in step.
        /// </summary>
        protected int _n;
        /// <summary>
        /// Vertices in ring order, with no closing duplicate needed because edges wrap from the
        /// last index to 0. Elements are object references, so the indexer getter hands out the
        /// stored object itself.
        /// </summary>
        protected Point2D[] _points;
        protected double area3;

        private const double C_EPS = 1E-7;

        //--------------------------------
        public Polygon2D(int a)
        {
            // Fills every slot with a new default Point2D so that setx, sety and the indexer can
            // be used at once. A negative count makes the array creation throw OverflowException,
            // and 0 gives an empty polygon that bounds and center cannot handle.
            _n = a;
            _points = new Point2D[_n];
            for (int i = 0; i < _n; i++)
                _points[i] = new Point2D();
        }

        public Polygon2D(Point2D[] p)
        {
            // A null array throws NullReferenceException here. Each vertex is built with new
            // Point2D(p[i]) instead of storing p[i], so the polygon holds its own objects and not
            // the caller's array elements.
            _n = p.Length;
            _points = new Point2D[_n];
            for (int i = 0; i < _n; i++)
                _points[i] = new Point2D(p[i]);
        }

        public Polygon2D(Polygon2D org)
        {
            // Reads the count through n() and each vertex through the indexer, building a new
            // Point2D from each. Later assignments to this polygon's vertex coordinates therefore
            // go to new objects and not to org's.
            _n = org.n();
            _points = new Point2D[_n];
            for (int i = 0; i < _n; i++)
                _points[i] = new Point2D(org[i]);
        }

        public Polygon2D(List<PointF2D> points)
        {
            // Builds each vertex from a PointF2D through a Point2D constructor. A null list throws
            // at Count.
            _n = points.Count;
            _points = new Point2D[_n];
            for (int i = 0; i < _n; i++)
                _points[i] = new Point2D(points[i]);
        }

        /// <summary>
        /// 点の個数を返す。
        /// </summary>
        public int n()
        {
            // Used by intersection and difference to size their crossing tables and by the draw
            // routines to size their pixel arrays.
            return _n;
        }

        /// <summary>
        /// 点の座標値ｘを返す
        /// </summary>
        public double x(int i)
        {
            // Has no range check of its own: an i outside 0 to _n - 1 throws
            // IndexOutOfRangeException from the array access.
            return _points[i].x;
        }

        /// <summary>
        /// 点の座標値xを格納
        /// </summary>
        public void setx(double v, int i)
        {
            // Writes into the stored Point2D object, so a caller that got this vertex earlier
            // through the indexer sees the new x as well.
            _points[i].x = v;
        }

        /// <summary>
        /// 点の座標値yを返す
        /// </summary>
        public double y(int i)
        {
            return _points[i].y;
        }

        /// <summary>
        /// 点の座標値yを格納
        /// </summary>
        public void sety(double v, int i)
        {
            _points[i].y = v;
        }

        /// <summary>
        /// 点の座標値iを返す
        /// </summary>
        public Point2D this[int i]
        {
            // Returns the stored object itself, not a new one, so changing the returned point
            // changes this polygon.
            get { return _points[i]; }
            // Stores the given reference without building a new point. intersection and difference
            // fill their result polygons this way with segment start points.
            set { _points[i] = value; }
        }

        /// <summary>
        /// 多角形を囲む矩形の座標値を求める。＊求めた座標は、画面出力のためYは逆で、矩形クラスの引数#として入力
        /// </summary>
        public Rectangle2D bounds()
        {
            // All four extremes start at vertex 0 so the loop can begin at 1, and an empty polygon
            // throws here. The else-if is enough because a value above the running maximum cannot
            // also be below the running minimum, which is never larger.
            double maxx = _points[0].x, minx = _points[0].x, maxy = _points[0].y, miny = _points[0].y;
            for (int i = 1; i < _points.Length; i++)
            {
                if (maxx < _points[i].x)
                    maxx = _points[i].x;
                else if (minx > _points[i].x)
                    minx = _points[i].x;
                if (maxy < _points[i].y)
                    maxy = _points[i].y;
                else if (miny > _points[i].y)
                    miny = _points[i].y;
            }
            // Arguments are passed as miny, maxy, minx, maxx. Example: vertices (0,0), (3,1),
            // (1,4) give miny 0, maxy 4, minx 0, maxx 3.
            return new Rectangle2D(miny, maxy, minx, maxx);
        }

        /// <summary>
        /// 多角形の面積を求める。
        /// </summary>
        public double area()
        {
            // Sums outerProduct over every edge, including the closing edge from the last vertex
            // back to the first. It then halves the absolute value, so the result is the same
            // whether the vertices run clockwise or counter-clockwise.
            double aa = 0;
            for (int i = 0; i < _n; i++)
            {
                // oi is the next vertex index, wrapped to 0 for the last vertex so the ring is
                // closed without a repeated point.
                int oi = i + 1;
                if (i == _n - 1)
                    oi = 0;

                aa += Point2D.outerProduct(_points[i], _points[oi]);
            }

            return System.Math.Abs(aa * 0.5);
        }

        /// <summary>
        /// 多角形の重心位置を求める。
        /// </summary>
        public Point2D centroid()
        {
            // Adds each edge's outerProduct sq into aa, and sq times the sum of the edge's end
            // coordinates over 3 into cx and cy. Dividing by aa at the end cancels any overall
            // sign, so orientation does not matter. Example: if the square (0,0),(1,0),(1,1),(0,1)
            // gives sq values 0, 1, 1, 0 with x sums 1, 2, 1, 0, then cx = (2/3 + 1/3) / 2 = 0.5.
            double aa = 0, cx = 0, cy = 0;
            int nn = _n;
            // When the last vertex repeats the first, nn drops by one and the final edge ends at
            // that repeated point, which is where the wrap would have led. Closed and open vertex
            // lists therefore give the same edges. An empty polygon throws here at x(-1).
            if (x(_n - 1) == x(0) && y(_n - 1) == y(0))
                nn = _n - 1;
            for (int i = 0; i < nn; i++)
            {
                int pi = i + 1;
                // The wrap only takes effect when nn is _n. With the repeat dropped, i stops at _n
                // - 2.
                if (i == _n - 1)
                    pi = 0;
                double sq = Point2D.outerProduct(_points[i], _points[pi]);
                cx += sq * (_points[i].x + _points[pi].x) / 3.0;
                cy += sq * (_points[i].y + _points[pi].y) / 3.0;
                aa += sq;
            }
            // A zero total aa makes both divisions return NaN or infinity, since double division
            // does not throw.
            return new Point2D(cx / aa, cy / aa);
        }

        /// <summary>
        /// 多角形を標準形に変形 点が重なっているとき、隣あう点を除去し、回転方向も逆方向になっているときは回転方向を反対に変える
        /// </summary>
        public void standardForm()
        {
            // 点が重なっているとき、隣あう点を除去
            List<Point2D> pp = new List<Point2D>();
            for (int i = 0; i < _n; i++)
                if (pp.Count > 0)
                {
                    // Compares with the last kept point, so only runs of equal neighbours
                    // collapse; equal points that are not adjacent stay.
                    if (!(pp[pp.Count - 1].Equals(_points[i])))
                        pp.Add(_points[i]);
                }
                else
                    pp.Add(_points[i]);
            // The Count > 1 guard keeps a one-point polygon from being emptied by comparing the
            // point with itself.
            if (pp.Count > 1 && pp[pp.Count - 1].Equals(pp[0]))
                pp.RemoveAt(pp.Count - 1);
            // 回転方向
            double sumOuterProduct = 0;
            // Sums outerProduct over the deduplicated ring, wrap included, to find its turning
            // direction. Unlike area, the sign is kept here.
            for (int i = 0; i < pp.Count; i++)
            {
                int j = i + 1;
                if (i == pp.Count - 1)
                    j = 0;
                sumOuterProduct += Point2D.outerProduct(pp[i], pp[j]);
            }
            // 点の配置を整え直す
            _n = pp.Count;
            // _n and _points are replaced together so they stay in step. The new array holds the
            // same Point2D objects as before, with duplicates gone and possibly in reverse order.
            // A ring whose sum is exactly zero keeps its order.
            _points = new Point2D[_n];
            // A negative sum marks the clockwise order named in the comment; reversing the list
            // flips its sign.
            if (sumOuterProduct < 0)
            {   // 時計回りに並んでいるとき
                // Index i takes pp[_n - i - 1], so points A, B, C are stored as C, B, A.
                for (int i = 0; i < _n; i++)
                    _points[i] = pp[_n - i - 1];
            }
            else
            {
                for (int i = 0; i < _n; i++)
                    _points[i] = pp[i];
            }
        }

        /// <summary>
        /// 多角形の中心位置を求める。
        /// </summary>
        /// <returns></returns>
        public Point2D center()
        {
            // A plain average of the vertices, not the area centroid that centroid() returns. A
            // closing repeat of vertex 0 is left out so it is not counted twice. Example:
            // (0,0),(2,0),(2,2),(0,2),(0,0) gives nn 4 and the point (1,1).
            double cx = 0, cy = 0;
            int nn = _n;
            if (x(_n - 1) == x(0) && y(_n - 1) == y(0))
                nn = _n - 1;
            for (int i = 0; i < nn; i++)
            {
                cx += x(i);
                cy += y(i);
            }
            // A one-point polygon passes the repeat test against itself, so nn becomes 0 and both
            // coordinates come out NaN.
            return new Point2D(cx / nn, cy / nn);
        }

        /// <summary>
        /// 　指定座標が多角形の内部にあるかどうかを判定する
        /// </summary>
        /// <param name="p">指定座標</param>
        /// <returns>判定結果(1:内部/0:辺上/-1:外部)</returns>
        public int contain(Point2D p)
        {
            // Counts edge crossings strictly to the right of p along the horizontal line through
            // p. An odd count means inside (1), even means outside (-1). Any exact hit on an edge
            // or vertex returns 0 at once. All comparisons are exact, with no tolerance.
            int counter = 0;
            double xinter;
            double x0, y0, x1, y1;
            double x = p.x, y = p.y;
            for (int k = 0; k < _n; k++)
            {
                // this.x and this.y must be written out because the locals x and y hide the
                // accessor methods of the same names. Edge k runs from vertex k to vertex k + 1,
                // and the last edge wraps to vertex 0.
                x0 = this.x(k); y0 = this.y(k);
                if (k == _n - 1)
                {
                    x1 = this.x(0); y1 = this.y(0);
                }
                else
                {
                    x1 = this.x(k + 1); y1 = this.y(k + 1);
                }
                if (y0 != y1)
                {	// 直線でないとき：線分のある線上にあるとき <例> y0<= y< y1 or y1< y <= y0
                    // The strict inequalities leave vertices lying exactly on the ray's y to the
                    // two branches below. That keeps a vertex shared by two edges from being
                    // counted twice.
                    if (((y0 < y) && (y < y1)) || ((y1 < y) && (y < y0)))
                    {
                        // The x where the edge crosses height y, by linear interpolation between
                        // the endpoints. The denominator reduces to y0 - y1, which is nonzero
                        // here. Example: edge (0,0)-(2,4) at y=1 gives ((0-1)*2 + (1-4)*0) / (0-4)
                        // = 0.5.
                        xinter = (y0 - y) * x1 + (y - y1) * x0;
                        xinter = xinter / (y - y1 + y0 - y);
                        // Exact equality means p lies on the edge. A tiny rounding error in xinter
                        // turns such a point into inside or outside instead.
                        if (x == xinter)
                            return 0; // 内部でも外部でもない「同じ」場合
                        else if (x < xinter)
                            counter++;
                    }
                    else if (y0 == y && y0 < y1) // 線上にあるかどうか
                    {
                        // This is the lower end of an upward edge at the ray's height. It counts
                        // as a crossing when p is to its left, and p on it is a boundary hit. Each
                        // vertex at that height is counted only by the edges whose lower end it
                        // is. A vertex the ring passes straight through therefore counts once, a
                        // local minimum twice and a local maximum never, which keeps the parity
                        // right.
                        if (x < x0)
                            counter++;
                        else if (x == x0)
                            return 0;
                    }
                    else if (y1 == y && y1 < y0)
                    {
                        // The same rule for an edge running downward from vertex k, whose lower
                        // end is vertex k + 1.
                        if (x < x1)
                            counter++;
                        else if (x == x1)
                            return 0;
                    }
                    else	// 辺上にあるかどうか
					{
                        // Reached when y lies outside the edge's y range or equals its upper end.
                        // Only an exact hit on an endpoint matters, and the crossing count is left
                        // alone.
                        if (((y1 == y) && (x1 == x)) || ((y0 == y) && (x0 == x)))
                            return 0;
                    }
                }
                else if (y == y0)	// 水平線について
				{
                    // A horizontal edge at p's height never counts as a crossing, and p is only
                    // tested for lying between its ends, inclusive. Horizontal edges at other
                    // heights are skipped entirely.
                    if ((x0 <= x && x <= x1) || (x1 <= x && x <= x0))
                        return 0; // 辺上にある「同じ」場合
                }
            }
            // Zero crossings, including for a polygon with no points, give outside.
            if (counter % 2 == 0)
                return -1;
            return 1;
        }
        /// <summary>
        /// 　指定座標が多角形の内部にあるかどうかを判定する
        /// </summary>
        /// <param name="p">指定座標</param>
        /// <param name="allowableError">許容誤差</param>
        /// <returns>判定結果(内部or辺上/外部)</returns>
        public IncludeProperty Intersects(Point2D p, double allowableError = 0d)
        {
            // Uses the same crossing count and exact tests as contain. Results 1 and 0 both map to
            // IncludingOrBoundary and -1 maps to DoNotIntersects, so the caller cannot tell a
            // boundary point from an interior one.
            int counter = 0;
            double xinter;
            double x0, y0, x1, y1;
            double x = p.x, y = p.y;
            for (int k = 0; k < _n; k++)
            {
                x0 = this.x(k); y0 = this.y(k);
                if (k == _n - 1)
                {
                    x1 = this.x(0); y1 = this.y(0);
                }
                else
                {
                    x1 = this.x(k + 1); y1 = this.y(k + 1);
                }
                if (y0 != y1)
                {	// 直線でないとき：線分のある線上にあるとき <例> y0<= y< y1 or y1< y <= y0
                    if (((y0 < y) && (y < y1)) || ((y1 < y) && (y < y0)))
                    {
                        xinter = (y0 - y) * x1 + (y - y1) * x0;
                        xinter = xinter / (y - y1 + y0 - y);
                        if (x == xinter)
                            return IncludeProperty.IncludingOrBoundary; // 内部でも外部でもない「同じ」場合
                        else if (x < xinter)
                            counter++;
                    }
                    else if (y0 == y && y0 < y1) // 線上にあるかどうか
                    {
                        if (x < x0)
                            counter++;
                        else if (x == x0)
                            return IncludeProperty.IncludingOrBoundary;
                    }
                    else if (y1 == y && y1 < y0)
                    {
                        if (x < x1)
                            counter++;
                        else if (x == x1)
                            return IncludeProperty.IncludingOrBoundary;
                    }
                    else	// 辺上にあるかどうか
					{
                        if (((y1 == y) && (x1 == x)) || ((y0 == y) && (x0 == x)))
                            return IncludeProperty.IncludingOrBoundary;
                    }
                }
                else if (y == y0)	// 水平線について
				{
                    if ((x0 <= x && x <= x1) || (x1 <= x && x <= x0))
                        return IncludeProperty.IncludingOrBoundary; // 辺上にある「同じ」場合
                }
            }
            // An even count, including the zero count of a polygon with no vertices, gives
            // DoNotIntersects.
            if (counter % 2 == 0)
                return IncludeProperty.DoNotIntersects;
            return IncludeProperty.IncludingOrBoundary;
        }

        /// <summary>
        /// Same test as Intersects without the tolerance parameter; boundary and interior both map
        /// to IncludingOrBoundary.
        /// </summary>
        public IncludeProperty intersects_old(Point2D p)
        {
            int counter = 0;
            double xinter;
            double x0, y0, x1, y1;
            double x = p.x, y = p.y;
            for (int k = 0; k < _n; k++)
            {
                x0 = this.x(k); y0 = this.y(k);
                if (k == _n - 1)
                {
                    x1 = this.x(0); y1 = this.y(0);
                }
                else
                {
                    x1 = this.x(k + 1); y1 = this.y(k + 1);
                }
                if (y0 != y1)
                {	// 直線でないとき：線分のある線上にあるとき <例> y0<= y< y1 or y1< y <= y0
                    // Edges whose y range strictly contains p's y are crossed by the horizontal
                    // ray to the right of p. The crossing x is interpolated as in contain.
                    if (((y0 < y) && (y < y1)) || ((y1 < y) && (y < y0)))
                    {
                        xinter = (y0 - y) * x1 + (y - y1) * x0;
                        xinter = xinter / (y - y1 + y0 - y);
                        if (x == xinter)
                            return IncludeProperty.IncludingOrBoundary; // 内部でも外部でもない「同じ」場合
                        else if (x < xinter)
                            counter++;
                    }
                    else if (y0 == y && y0 < y1) // 線上にあるかどうか
                    {
                        if (x < x0)
                            counter++;
                        else if (x == x0)
                            return IncludeProperty.IncludingOrBoundary;
                    }
                    else if (y1 == y && y1 < y0)
                    {
                        if (x < x1)
                            counter++;
                        else if (x == x1)
                            return IncludeProperty.IncludingOrBoundary;
                    }
                    else	// 辺上にあるかどうか
					{
                        if (((y1 == y) && (x1 == x)) || ((y0 == y) && (x0 == x)))
                            return IncludeProperty.IncludingOrBoundary;
                    }
                }
                else if (y == y0)	// 水平線について
				{
                    if ((x0 <= x && x <= x1) || (x1 <= x && x <= x0))
                        return IncludeProperty.IncludingOrBoundary; // 辺上にある「同じ」場合
                }
            }
            if (counter % 2 == 0)
                return IncludeProperty.DoNotIntersects;
            return IncludeProperty.IncludingOrBoundary;
        }

        /// <summary>
        /// 水平線で切り出す 引数level：切り出すレベル aboveOrbelow：上を切り出すか下を切り出すか
        /// </summary>
        public Polygon2D horizontalCut(double level, string aboveOrbelow)
        {
            // Holds the output vertices in walk order: each crossing point on the level comes
            // first, then each kept edge end.
            ArrayList newarray = new ArrayList();
            int cutidx_start = -1;	// 切る範囲の始点
            int idx = 0, jdx = 0;
            double tx;

            // 切る範囲の始点を見つけておく
            if (aboveOrbelow == "below")
            {
                // Only the exact string "below" selects the lower side, and any other value, null
                // included, keeps the upper side. The walk starts at the first vertex strictly on
                // the kept side, so vertices lying on the level never start it.
                for (int counter = 0; counter < _n; counter++)
                {
                    if (_points[counter].y < level)
                    {
                        cutidx_start = counter;
                        break;
                    }
                }
            }
            else
            {
                for (int counter = 0; counter < _n; counter++)
                {
                    if (_points[counter].y > level)
                    {
                        cutidx_start = counter;
                        break;
                    }
                }
            }
            // Null is returned when no vertex lies strictly on the kept side. That covers a
            // polygon wholly on the other side or exactly on the level, and an empty polygon.
            if (cutidx_start == -1)
                return null;	// 切る範囲がない

            // Edge idx->jdx is visited for every edge once. Adding the end vertex only, rather
            // than the start, keeps each kept vertex from being added twice.
            for (int counter = 0; counter < _n; counter++)
            {
                // Indices run around the ring from cutidx_start. Subtracting _n once is enough
                // because cutidx_start and counter are each at most _n - 1, so idx and jdx stay
                // within 0 to _n - 1.
                idx = cutidx_start + counter;
                jdx = cutidx_start + counter + 1;
                if (idx > _n - 1)
                    idx -= _n;
                if (jdx > _n - 1)
                    jdx -= _n;

                double x0 = _points[idx].x;
                double y0 = _points[idx].y;
                double x1 = _points[jdx].x;
                double y1 = _points[jdx].y;

                // cy0 and cy1 are the signed heights of the edge ends above the level. Their
                // product is negative only when the ends are on strictly opposite sides.
                double cy0 = y0 - level, cy1 = y1 - level;

                // A crossing point is inserted only when the ends lie strictly on opposite sides.
                // An end exactly on the level is added as a vertex by the tests below, on either
                // side.
                if (cy0 * cy1 < 0)
                {	// 切る範囲の切接点を求めて配列に格納
                    // x on the edge at y = level. Example: edge (0,0)-(4,2) with level 1 gives 0 +
                    // 4*(1-0)/2 = 2.
                    tx = x0 + (x1 - x0) * (level - y0) / (y1 - y0);
                    newarray.Add(new Point2D(tx, level));
                }
                // Worked example for "below" at level 1 on the square (0,0),(2,0),(2,2),(0,2). The
                // walk starts at vertex 0 and adds (2,0), then the crossing (2,1), then the
                // crossing (0,1) and (0,0), giving a four-vertex polygon whose last vertex is the
                // start.
                if (aboveOrbelow == "below")
                {
                    // Vertices on the level count as kept for both sides.
                    if (y1 <= level)
                        newarray.Add(new Point2D(x1, y1));
                }
                else
                {
                    if (y1 >= level)
                        newarray.Add(new Point2D(x1, y1));
                }
            }

            // The result gets new Point2D objects built from the collected ones. All kept
            // stretches, including several stretches of a non-convex polygon, end up in one vertex
            // list in walk order, joined by edges along the level.
            Point2D[] cap = new Point2D[newarray.Count];
            for (int counter = 0; counter < newarray.Count; counter++)
                cap[counter] = new Point2D((Point2D)newarray[counter]);

            return new Polygon2D(cap);
        }
        /// <summary>
        /// 垂直線で切り出す 引数level：切り出すレベル leftOrright：左を切り出すか右を切り出すか
        /// </summary>
        public Polygon2D verticalCut(double level, string leftOrright)
        {
            ArrayList newarray = new ArrayList();
            int cutidx_start = -1;	// 切る範囲の始点
            int idx = 0, jdx = 0;
            double tx;
            // 切る範囲の始点を見つけておく
            if (leftOrright == "left")
            {
                // The same walk as horizontalCut with x in place of y. Only the exact string
                // "left" selects the side x < level, and any other string keeps the right side.
                for (int counter = 0; counter < _n; counter++)
                {
                    if (_points[counter].x < level)
                    {
                        cutidx_start = counter;
                        break;
                    }
                }
            }
            else
            {
                for (int counter = 0; counter < _n; counter++)
                {
                    if (_points[counter].x > level)
                    {
                        cutidx_start = counter;
                        break;
                    }
                }
            }
            if (cutidx_start == -1)
                return null;	// 切る範囲がない
            // Indices wrap once around the ring, as in horizontalCut.
            for (int counter = 0; counter < _n; counter++)
            {
                idx = cutidx_start + counter;
                jdx = cutidx_start + counter + 1;
                if (idx > _n - 1)
                    idx -= _n;
                if (jdx > _n - 1)
                    jdx -= _n;
                double x0 = _points[idx].x;
                double y0 = _points[idx].y;
                double x1 = _points[jdx].x;
                double y1 = _points[jdx].y;
                // cx0 and cx1 are the signed distances of the edge ends from the vertical line. A
                // negative product marks a strict crossing, and ends lying exactly on the line are
                // added by the tests below for either side.
                double cx0 = x0 - level, cx1 = x1 - level;
                if (cx0 * cx1 < 0)
                {	// 切る範囲の切接点を求めて配列に格納
                    // y on the edge at x = level. Example: edge (0,0)-(2,4) with level 1 gives 0 +
                    // 4*(1-0)/2 = 2.
                    tx = y0 + (y1 - y0) * (level - x0) / (x1 - x0);
                    newarray.Add(new Point2D(level, tx));
                }
                // Example for "left" at level 1 on the square (0,0),(2,0),(2,2),(0,2). The walk
                // starts at vertex 0 and yields (1,0), (1,2), (0,2), (0,0).
                if (leftOrright == "left")
                {
                    if (x1 <= level)
                        newarray.Add(new Point2D(x1, y1));
                }
                else
                {
                    if (x1 >= level)
                        newarray.Add(new Point2D(x1, y1));
                }
            }

            Point2D[] cap = new Point2D[newarray.Count];
            for (int counter = 0; counter < newarray.Count; counter++)
                cap[counter] = new Point2D((Point2D)newarray[counter]);

            return new Polygon2D(cap);
        }

        //--------------------------------
        public void draw(System.Drawing.Graphics g, double scale, int ox, int oy)
        {
            // Maps polygon coordinates to device pixels. x is multiplied by scale and y by -scale
            // so that larger y goes up the screen, the result is rounded to the nearest integer
            // with Point.Round, and then it is shifted by ox and oy. Example: scale 10, ox 100, oy
            // 200 and vertex (1.26, 2) give pixel (113, 180).
            Point[] ip = new Point[n()];
            for (int i = 0; i < n(); i++)
            {
                PointF p2 = new PointF((float)(scale * x(i)), (float)(-scale * y(i)));
                ip[i] = Point.Round(p2);
                ip[i].X += ox;
                ip[i].Y += oy;
            }

            // A new blue pen of width 2 is made on each call. DrawPolygon closes the outline from
            // the last point back to the first.
            Pen p1 = new Pen(new SolidBrush(Color.Blue), 2);
            g.DrawPolygon(p1, ip);   //線の色・幅の選択が可能な多角形の描画メソッド
        }
        //--------------------------------
        public void drawPolyLine(System.Drawing.Graphics g, double xScale, double yScale, int ox, int oy, System.Drawing.Pen pen)
        {
            // The same mapping as draw but with separate x and y scales. DrawLines joins the
            // points in order without closing, so the edge back to vertex 0 is drawn only when the
            // vertex list repeats that point.
            Point[] ip = new Point[n()];
            for (int i = 0; i < n(); i++)
            {
                PointF p2 = new PointF((float)(xScale * x(i)), (float)(-yScale * y(i)));
                ip[i] = Point.Round(p2);
                ip[i].X += ox;
                ip[i].Y += oy;
            }
            g.DrawLines(pen, ip);   //線の色・幅の選択が可能な多角形の描画メソッド
        }

        //--------------------------------
        public void fill(System.Drawing.Graphics g, double scale, int ox, int oy)
        {
            // The same pixel mapping as draw. FillMode.Winding fills every region the outline
            // winds around, so areas a self-crossing outline loops over twice stay filled.
            Point[] ip = new Point[n()];
            for (int i = 0; i < n(); i++)
            {
                PointF p2 = new PointF((float)(scale * x(i)), (float)(-scale * y(i)));
                ip[i] = Point.Round(p2);
                ip[i].X += ox;
                ip[i].Y += oy;
            }
            // 多角形の塗りつぶし
            g.FillPolygon(Brushes.Yellow, ip, FillMode.Winding);
        }

        //--------------------------------
        public void fill(System.Drawing.Graphics g, double scale, int ox, int oy, Brush brush)
        {
            // Uses the caller's brush and the FillPolygon overload without a fill mode, which
            // applies the alternate rule. For a self-crossing outline this can leave unfilled
            // areas that the Winding version above would fill.
            Point[] ip = new Point[n()];
            for (int i = 0; i < n(); i++)
            {
                PointF p2 = new PointF((float)(scale * x(i)), (float)(-scale * y(i)));
                ip[i] = Point.Round(p2);
                ip[i].X += ox;
                ip[i].Y += oy;
            }
            // 多角形の塗りつぶし
            g.FillPolygon(brush, ip);
        }
        /// <summary>
        /// 座標値の移動
        /// </summary>
        public void move(Point2D dp)
        {   // dp:移動量
            // Shifts each stored Point2D in place by dp. Any other holder of the same objects,
            // such as a point placed through the indexer setter, moves as well.
            for (int i = 0; i < _n; i++)
            {
                _points[i].x += dp.x;
                _points[i].y += dp.y;
            }
        }

        //--------------------------------
        public List<Segment2D> GetSegments()
        {
            // Returns _n segments, one per edge, with the last joining vertex _n - 1 back to
            // vertex 0. A one-point polygon gives a single segment from the point to itself, and
            // an empty polygon gives an empty list.
            List<Segment2D> seglist = new List<Segment2D>();
            for (int i = 0; i < _n; i++)
            {
                int j = i + 1;
                if (i == _n - 1)
                    j = 0;
                seglist.Add(new Segment2D(_points[i], _points[j]));
            }
            return seglist;
        }
        //--------------------------------
        public static int intersection(Polygon2D original, Polygon2D cutter, ref ArrayList list, StreamWriter sw = null)
        {
            // 変数の準備と初期化
            double tg, ts;
            // Builds the overlap of original and cutter as Polygon2D loops in list. It returns 1
            // when no loop was formed and 0 otherwise. firstclose starts true and is cleared by
            // the first pair of edges that cross or touch.
            bool firstclose = true;

            // 標準化
            original.standardForm();
            // Both inputs are rewritten in place by standardForm before any table is sized from
            // n(). Adjacent repeats are removed and both rings get a nonnegative outerProduct sum,
            // so they run the same way round. Callers see their polygons changed after this
            // method.
            cutter.standardForm();

            // sw is an optional trace. When it is given, the inputs, the three tables and the
            // classified pieces are written to it as tab-separated text, and a null sw skips all
            // output.
            if (sw != null)
            {
                sw.WriteLine("オリジナル");
                sw.WriteLine(original.ToString());
                sw.WriteLine("カッター");
                sw.WriteLine(cutter.ToString());
            }

            // (2)交点その１ 二次元配列を用意する
            Point2D[,] crosspoints = new Point2D[original.n(), cutter.n()];
            // Row i is an original edge and column j a cutter edge. tt holds the crossing
            // parameter along the original edge and ss the parameter along the cutter edge. A
            // value of -1 means no crossing, and double.MinValue means an identical edge.
            double[,] tt = new double[original.n(), cutter.n()];	//T-Table
            double[,] ss = new double[original.n(), cutter.n()];	//S-Table
            // 交点を求める
            for (int i = 0; i < original.n(); i++)
            {
                // ii and jj are the end indices of the current edges, wrapped to 0 after the last
                // vertex of each polygon.
                int ii = i + 1;
                if (ii == original.n())
                    ii = 0;
                Point2D v1 = original[ii] - original[i];
                for (int j = 0; j < cutter.n(); j++)
                {
                    int jj = j + 1;
                    if (i == 6 && j == 7)
                        jj = j + 1;
                    if (jj == cutter.n())
                        jj = 0;
                    // v1 and v2 are the two edge vectors, and v3 and v4 are the offset between the
                    // two edge starts taken in each direction. The outerProduct divisions below
                    // turn them into the position along each edge.
                    Point2D v2 = cutter[jj] - cutter[j];
                    Point2D v3 = original[i] - cutter[j];
                    Point2D v4 = cutter[j] - original[i];
                    double outer12 = Point2D.outerProduct(v1, v2);
                    // A zero outer product means the edges are parallel. Only edges whose two
                    // endpoints match exactly are flagged as overlapping. Parallel edges that only
                    // partly overlap get -1 like non-crossing ones.
                    if (outer12 == 0)
                    {	// v1,v2が平行の時：重なる or 交わらない両方を含む
                        // Equality is tested with Point2D.Equals in the same direction only. A
                        // cutter edge running the opposite way over the same segment is therefore
                        // treated as not overlapping.
                        if (original[i].Equals(cutter[j]) && original[ii].Equals(cutter[jj]))
                            ts = tg = double.MinValue;  // ほんとに重なっている時
                        else
                            ts = tg = -1;               // 重なっていないか1/m交点が違う
                    }
                    else
                    {	// ただの交差関係
                        // ts and tg are the crossing parameters along the original and cutter
                        // edges, each in [0,1] inside the edge. Example: the original edge
                        // (0,0)->(2,0) and the cutter edge (1,-1)->(1,1) give ts = 0.5 and tg =
                        // 0.5.
                        ts = Point2D.outerProduct(v2, v3) / outer12;
                        tg = Point2D.outerProduct(v4, v1) / outer12;
                    }
                    // double.MinValue fails this range test, so overlapping edges always reach the
                    // else branch, where the marker is written into the tables.
                    if (0 <= ts && ts <= 1 && 0 <= tg && tg <= 1)
                    {	// 交差条件をちゃんと満たす時
                        // The crossing point is computed from the original edge and stored once.
                        // The splits of the original edge and of the cutter edge both take their
                        // piece ends from this entry, so their pieces meet at equal points and the
                        // chaining by Equals can link them.
                        crosspoints[i, j] = original[i] + ts * v1;
                        tt[i, j] = ts;
                        ss[i, j] = tg;
                        // firstclose stays true only when no pair of edges crossed or touched
                        // anywhere. The two-loop special case at the end depends on it.
                        firstclose = false;
                    }
                    else
                    {  // 交わらない場合
                        crosspoints[i, j] = null;
                        tt[i, j] = -1.0;//交差できないことを表す記号
                        ss[i, j] = -1.0;//交差できないことを表す記号
                        // ts stays double.MinValue only for identical edges, since a computed
                        // parameter or -1 never equals it.
                        if (ts == double.MinValue)
                        {
                            tt[i, j] = double.MinValue;//2線分が重なっていることを表す記号
                            ss[i, j] = double.MinValue;//2線分が重なっていることを表す記号
                        }
                    }
                }
            }
            //ファイル出力：T-Table
            if (sw != null)
            {
                sw.WriteLine("T-Table");
                for (int i = 0; i < original.n(); i++)
                {
                    for (int j = 0; j < cutter.n(); j++)
                        sw.Write(tt[i, j].ToString() + "\t");
                    sw.WriteLine("");
                }
            }
            //ファイル出力：S-Table
            if (sw != null)
            {
                sw.WriteLine("S-Table");
                for (int i = 0; i < original.n(); i++)
                {
                    for (int j = 0; j < cutter.n(); j++)
                        sw.Write(ss[i, j].ToString() + "\t");
                    sw.WriteLine("");
                }
            }
            //ファイル出力：交点
            if (sw != null)
            {
                sw.WriteLine("CrossPoints");
                for (int i = 0; i < original.n(); i++)
                {
                    for (int j = 0; j < cutter.n(); j++)
                    {
                        // Missing crossings are written as a placeholder text instead of calling
                        // ToString on null.
                        if (crosspoints[i, j] == null)
                            sw.Write("（NULL）\t");
                        else
                            sw.Write(crosspoints[i, j].ToString() + "\t");
                    }
                    sw.WriteLine("");
                }
                sw.WriteLine(cutter.ToString());
            }

            // （５）分割線分を取り出す
            List<Segment2D> firstSegments_org = new List<Segment2D>();
            // firstSegments_org and firstSegments_cut collect the pieces of each polygon that lie
            // inside the other. thirdSegments collects pieces on the other's boundary, and the
            // chaining uses these only as connectors when no kept piece continues a loop.
            List<Segment2D> firstSegments_cut = new List<Segment2D>();
            List<Segment2D> thirdSegments = new List<Segment2D>();

            // The flag is reset for each edge in both splitting loops and is only declared here.
            bool nulllineRegisterd = false;
            // Splits every original edge at its crossing parameters. Each piece is then classified
            // by testing its midpoint against the cutter. A piece ending at a crossing has its
            // midpoint strictly between crossings, so one test decides the whole piece.
            for (int i = 0; i < original.n(); i++)
            {	// 元の多角形：各線分にいくつ交点がのるか調べる
                nulllineRegisterd = false;
                List<double> tlist = new List<double>();   //ｔの配列で存在するもの
                List<Point2D> plist = new List<Point2D>(); //交点がある場合の座標値
                for (int j = 0; j < cutter.n(); j++)
                {	//カット：各線分にいくつの交点がのるか調べる
                    // One identical cutter edge sends every piece of this original edge to
                    // thirdSegments, whatever its midpoint test says.
                    if (tt[i, j] == double.MinValue)
                        nulllineRegisterd = true;
                    // Only nonnegative parameters are real crossings, which keeps both -1 and
                    // double.MinValue out of the list.
                    if (tt[i, j] >= 0)
                    {	//交点がある場合
                        tlist.Add(tt[i, j]);
                        plist.Add(crosspoints[i, j]);
                    }
                }
                // Example: parameters 0.7, 0.2, 0.7 become 0.2, 0.7, with their points kept in
                // step, after one swap and one removal.
                for (int l = 0; l < tlist.Count - 1; l++)
                {	//ｔをちいさい順に並び替え
                    // A selection-style sort that also drops equal parameters. For example, a
                    // crossing at a cutter vertex appears once for each of the two cutter edges
                    // that meet there. il is not advanced after a removal because the next element
                    // shifts into its slot.
                    for (int il = l + 1; il < tlist.Count; )
                    {
                        double b, s; Point2D pb, ps;
                        b = (double)tlist[l];
                        s = (double)tlist[il];
                        pb = plist[l];
                        ps = plist[il];
                        if (s == b)
                        {
                            tlist.RemoveAt(il);
                            plist.RemoveAt(il);
                        }
                        else if (s < b)
                        {
                            tlist[l] = s;
                            tlist[il] = b;
                            plist[l] = ps;
                            plist[il] = pb;
                            il++;
                        }
                        else
                            il++;
                    }
                }
                // Pads the parameter list with 0 and 1 so the pieces cover the whole edge from
                // original[i] to the next vertex. When a crossing already sits at 0 or 1, no
                // endpoint is added, so no zero-length piece is made.
                if (tlist.Count == 0)
                {
                    tlist.Insert(0, 0);
                    plist.Insert(0, original[i]);
                }
                else if (0 < (double)tlist[0])
                {
                    tlist.Insert(0, 0);
                    plist.Insert(0, original[i]);
                }
                // Example: crossings at 0.25 and 0.75 give the parameters 0, 0.25, 0.75, 1 and
                // three pieces. A crossing at exactly 1 adds no end, and the last piece stops at
                // that crossing, which equals the next vertex.
                if (1 > (double)tlist[tlist.Count - 1])
                {
                    tlist.Add(1);
                    plist.Add(original[(i + 1) % original.n()]);
                }
                for (int l = 0; l < tlist.Count - 1; l++)
                {	//t順に並べて
                    // The midpoint of the piece is tested, not an end, because an end that is a
                    // crossing lies on the cutter's boundary and contain would return 0 for it.
                    Point2D cp = 0.5 * (plist[l] + plist[l + 1]);//その中間点を交差の中にあるかどうか判断するため求める
                    // contain returns -1 for outside. Such pieces fall through every branch below
                    // and are left out of the intersection.
                    int ccj = cutter.contain(cp);//中間点が交差の内外を判定する
                    if (nulllineRegisterd)
                    {// 交差と交差位置にある場合にはカットしない線分として登録しておく
                        thirdSegments.Add(new Segment2D(plist[l], plist[l + 1]));
                    }
                    else if (ccj == 1)//交差の内側
                        firstSegments_org.Add(new Segment2D(plist[l], plist[l + 1]));
                    else if (ccj == 0)//交差の中にあるもの
                        thirdSegments.Add(new Segment2D(plist[l], plist[l + 1]));
                }
            }
            // The same split for cutter edges, classified against the original. Here index j in ss
            // runs over original edges, so the table is read transposed.
            for (int i = 0; i < cutter.n(); i++)
            {	// カット：各線分にいくつ交点がのるか調べる
                nulllineRegisterd = false;
                // These are untyped ArrayLists, unlike the typed lists in the original-edge loop,
                // so each value is cast back with (double) or (Point2D) when read.
                ArrayList slist = new ArrayList();		// sの配列に存在するもの
                ArrayList plist = new ArrayList();
                for (int j = 0; j < original.n(); j++)
                {	// 元の多角形：各線分にいくつの交点がのるか調べる
                    if (ss[j, i] == double.MinValue)
                        nulllineRegisterd = true;
                    if (ss[j, i] >= 0)
                    {	// 交点がある場合
                        slist.Add(ss[j, i]);
                        plist.Add(crosspoints[j, i]);
                    }
                }
                for (int l = 0; l < slist.Count - 1; l++)
                {// sをちいさい順に並び替え
                    for (int il = l + 1; il < slist.Count; )
                    {
                        double b, s; Point2D pb, ps;
                        b = (double)slist[l];
                        s = (double)slist[il];
                        pb = (Point2D)plist[l];
                        ps = (Point2D)plist[il];
                        if (s == b)
                        {
                            slist.RemoveAt(il); plist.RemoveAt(il);
                        }
                        else if (s < b)
                        {
                            slist[l] = s;
                            slist[il] = b;
                            plist[l] = ps;
                            plist[il] = pb;
                            il++;
                        }
                        else
                            il++;
                    }
                }

                // The padding with 0 and 1 works as for original edges, using this cutter edge's
                // own end vertices.
                if (slist.Count == 0)
                {
                    slist.Insert(0, 0d);
                    plist.Insert(0, cutter[i]);
                }
                else if (0 < (double)slist[0])
                {
                    slist.Insert(0, 0d);
                    plist.Insert(0, cutter[i]);
                }
                if (1 > (double)slist[slist.Count - 1])
                {
                    slist.Add(1d);
                    plist.Add(cutter[(i + 1) % cutter.n()]);
                }
                for (int l = 0; l < slist.Count - 1; l++)
                {	// s順に並べて
                    Point2D cp = 0.5 * ((Point2D)plist[l] + (Point2D)plist[l + 1]);
                    // Cutter pieces are classified against the original. Inside (1) goes to
                    // firstSegments_cut, boundary (0) to thirdSegments, and outside is dropped.
                    // Pieces keep the cutter's direction, which after standardForm matches the
                    // original's.
                    int ccj = original.contain(cp);
                    if (nulllineRegisterd)
                    {// 交差と交差位置にある場合にはカットしない線分として登録しておく
                        thirdSegments.Add(new Segment2D((Point2D)plist[l], (Point2D)plist[l + 1]));
                    }
                    else if (ccj == 1)
                        firstSegments_cut.Add(new Segment2D((Point2D)plist[l], (Point2D)plist[l + 1]));
                    else if (ccj == 0)
                        thirdSegments.Add(new Segment2D((Point2D)plist[l], (Point2D)plist[l + 1]));
                }
            }

            if (sw != null)
            {
                sw.WriteLine("FirstSegments_org");
                foreach (Segment2D seg in firstSegments_org)
                {
                    sw.WriteLine(seg.ToString());
                }
                sw.WriteLine("FirstSegments_cut");
                foreach (Segment2D seg in firstSegments_cut)
                {
                    sw.WriteLine(seg.ToString());
                }
                sw.WriteLine("ThirdSegments");
                foreach (Segment2D seg in thirdSegments)
                {
                    sw.WriteLine(seg.ToString());
                }
            }

            // （６）線分を連結（１）
            list = new ArrayList();
            // turning is shared by every loop built below. After a loop ends, the next loop starts
            // with the list preference left by the previous one.
            bool turning = true;

            // Each pass builds one loop starting from the first remaining original piece. A piece
            // is matched when its start point equals the chain's last end point by Equals, and the
            // first match in list order is taken.
            while (firstSegments_org.Count > 0)
            {	// org側の開始線分がなくなるまで実行
                ArrayList al = new ArrayList();
                al.Add(firstSegments_org[0]);
                firstSegments_org.RemoveAt(0);
                while (true)
                {	// 線分がつながっている間実行
                    // The walk stops once the last end returns to the first start.
                    Segment2D f = (Segment2D)al[0];
                    Segment2D e = (Segment2D)al[al.Count - 1];
                    if (e.EndPoint.Equals(f.StartPoint))
                        break;	// 連続的に繋がっている
                    bool next = false;
                    List<Segment2D> firstSegments, secondSegments;
                    // First looks in the other polygon's kept pieces, then in the same polygon's,
                    // then in the boundary connectors. Each switch to the other polygon flips
                    // turning, so the walk changes polygon at every crossing where it can.
                    if (turning)
                    {
                        firstSegments = firstSegments_cut;
                        secondSegments = firstSegments_org;
                    }
                    else
                    {
                        firstSegments = firstSegments_org;
                        secondSegments = firstSegments_cut;
                    }
                    for (int k = 0; k < firstSegments.Count; k++)
                    {
                        Segment2D el = (Segment2D)firstSegments[k];
                        if (e.EndPoint.Equals(el.StartPoint))
                        {	// 線分が連結した
                            next = true;
                            turning = !turning;
                            al.Add(el);
                            // The used piece is removed so no piece appears in two loops.
                            firstSegments.Remove(el);
                            break;
                        }
                    }
                    if (!next)
                    {
                        // A match in secondSegments leaves turning unchanged, so the next step
                        // again prefers the same list it preferred this time.
                        for (int k = 0; k < secondSegments.Count; k++)
                        {
                            Segment2D el = (Segment2D)secondSegments[k];
                            if (e.EndPoint.Equals(el.StartPoint))
                            {	// 線分が連結した
                                next = true;
                                al.Add(el);
                                secondSegments.Remove(el);
                                break;
                            }
                        }
                    }
                    if (!next)
                    {
                        // Boundary pieces are tried last, as connectors between kept pieces.
                        for (int k = 0; k < thirdSegments.Count; k++)
                        {
                            Segment2D el = (Segment2D)thirdSegments[k];
                            if (e.EndPoint.Equals(el.StartPoint))
                            {	// 線分が連結した
                                next = true;
                                al.Add(el);
                                thirdSegments.Remove(el);
                                break;
                            }
                        }
                    }
                    // With no match in any list, the chain is left open and is still emitted below
                    // as a polygon.
                    if (!next)
                        break;
                }	// 線分がつながっている間実行
                // Each segment contributes its start point. The closing point is not repeated,
                // which matches standardForm's rule.
                Polygon2D pp = new Polygon2D(al.Count);
                // Example: pieces A->B, B->C, C->A give the vertices A, B, C.
                for (int k = 0; k < al.Count; k++)
                    pp[k] = ((Segment2D)al[k]).StartPoint;
                list.Add(pp);
            }	// org側の開始線分がなくなるまで実行
            // Cutter pieces not used by any loop above start loops of their own, as when the
            // cutter lies wholly inside the original.
            while (firstSegments_cut.Count > 0)
            {	// cut側の開始線分がなくなるまで実行
                // Only firstSegments_cut and thirdSegments are searched here. Every original piece
                // has already been used, since the loop above ran until firstSegments_org was
                // empty.
                ArrayList al = new ArrayList();
                al.Add(firstSegments_cut[0]);
                firstSegments_cut.RemoveAt(0);
                while (true)
                {	// 線分がつながっている間実行
                    Segment2D f = (Segment2D)al[0];
                    Segment2D e = (Segment2D)al[al.Count - 1];
                    if (e.EndPoint.Equals(f.StartPoint))
                        break;	// 連続的に繋がっている
                    bool next = false;
                    for (int k = 0; k < firstSegments_cut.Count; k++)
                    {
                        Segment2D el = (Segment2D)firstSegments_cut[k];
                        if (e.EndPoint.Equals(el.StartPoint))
                        {	// 線分が連結した
                            next = true;
                            turning = !turning;
                            al.Add(el);
                            firstSegments_cut.Remove(el);
                            break;
                        }
                    }
                    if (!next)
                    {
                        for (int k = 0; k < thirdSegments.Count; k++)
                        {
                            Segment2D el = (Segment2D)thirdSegments[k];
                            if (e.EndPoint.Equals(el.StartPoint))
                            {	// 線分が連結した
                                next = true;
                                al.Add(el);
                                thirdSegments.Remove(el);
                                break;
                            }
                        }
                    }
                    if (!next)
                        break;
                }	// 線分がつながっている間実行
                Polygon2D pp = new Polygon2D(al.Count);
                for (int k = 0; k < al.Count; k++)
                    pp[k] = ((Segment2D)al[k]).StartPoint;
                list.Add(pp);
            }	// cut側の開始線分がなくなるまで実行
            // No loop formed: nothing of either polygon was found inside the other.
            if (list.Count == 0)
                return 1;
            else if (list.Count == 2)
            {// ２つに分断になる特別な場合の対策　最初に交差領域の左辺にあるもの全てを取り出し（Lightの内容）わける。
                // Two loops with no crossing at all are treated as one polygon wholly inside the
                // other. The original is cut at the x of the cutter's first vertex, and each half
                // is passed to difference, whose loops replace the result.
                if (firstclose)
                {
                    // list is replaced, so the two loops found above are discarded in favour of
                    // the loops built from the two halves.
                    list = new ArrayList();
                    // The vertical cut line passes through cutter vertex 0 as it stands after
                    // standardForm.
                    double value = cutter[0].x;
                    Polygon2D lp = original.verticalCut(value, "left");
                    Polygon2D rp = original.verticalCut(value, "right");
                    ArrayList lal = new ArrayList(); ArrayList ral = new ArrayList();
                    difference(lp, cutter, ref lal, null);
                    difference(rp, cutter, ref ral, null);
                    list.AddRange(lal); list.AddRange(ral);
                    // 0 is returned whenever at least one loop was produced, whichever branch is
                    // taken.
                    return 0;	// 交差領域あり
                }
                else
                    return 0;	// 交差領域あり
            }
            else
                return 0;	// 交差領域あり
        }
        //--------------------------------
        public static int difference(Polygon2D original, Polygon2D cutter, ref ArrayList list, StreamWriter sw = null)
        {
            // 変数の準備と初期化
            double tg, ts;
            // Builds the parts of original that lie outside cutter as loops in list, with the same
            // return codes as intersection: 1 when no loop forms and 0 otherwise. The tables and
            // the splitting match intersection, and only the classification and the direction of
            // cutter pieces differ.
            bool firstclose = true;

            // 標準化
            original.standardForm();
            // As in intersection, both arguments are changed in place by standardForm before
            // anything else.
            cutter.standardForm();

            if (sw != null)
            {
                sw.WriteLine("オリジナル");
                sw.WriteLine(original.ToString());
                sw.WriteLine("カッター");
                sw.WriteLine(cutter.ToString());
            }

            // (2)交点その１ 二次元配列を用意する
            Point2D[,] crosspoints = new Point2D[original.n(), cutter.n()];
            double[,] tt = new double[original.n(), cutter.n()];	//T-Table
            double[,] ss = new double[original.n(), cutter.n()];	//S-Table
            // 交点を求める
            for (int i = 0; i < original.n(); i++)
            {
                int ii = i + 1;
                if (ii == original.n())
                    ii = 0;
                Point2D v1 = original[ii] - original[i];
                for (int j = 0; j < cutter.n(); j++)
                {
                    int jj = j + 1;
                    if (i == 6 && j == 7)
                        jj = j + 1;
                    if (jj == cutter.n())
                        jj = 0;
                    Point2D v2 = cutter[jj] - cutter[j];
                    Point2D v3 = original[i] - cutter[j];
                    Point2D v4 = cutter[j] - original[i];
                    double outer12 = Point2D.outerProduct(v1, v2);
                    if (outer12 == 0)
                    {	// v1,v2が平行の時：重なる or 交わらない両方を含む
                        if (original[i].Equals(cutter[j]) && original[ii].Equals(cutter[jj]))
                            ts = tg = double.MinValue;  // ほんとに重なっている時
                        else
                            ts = tg = -1;               // 重なっていないか1/m交点が違う
                    }
                    else
                    {	// ただの交差関係
                        ts = Point2D.outerProduct(v2, v3) / outer12;
                        tg = Point2D.outerProduct(v4, v1) / outer12;
                    }
                    if (0 <= ts && ts <= 1 && 0 <= tg && tg <= 1)
                    {	// 交差条件をちゃんと満たす時
                        // The crossing point is stored once here and serves as a piece end for
                        // both polygons, so pieces of the original and the reversed cutter pieces
                        // meet at equal points.
                        crosspoints[i, j] = original[i] + ts * v1;
                        tt[i, j] = ts;
                        ss[i, j] = tg;
                        firstclose = false;
                    }
                    else
                    {  // 交わらない場合
                        crosspoints[i, j] = null;
                        tt[i, j] = -1.0;//交差できないことを表す記号
                        ss[i, j] = -1.0;//交差できないことを表す記号
                        if (ts == double.MinValue)
                        {
                            tt[i, j] = double.MinValue;//2線分が重なっていることを表す記号
                            ss[i, j] = double.MinValue;//2線分が重なっていることを表す記号
                        }
                    }
                }
            }
            //ファイル出力：T-Table
            if (sw != null)
            {
                sw.WriteLine("T-Table");
                for (int i = 0; i < original.n(); i++)
                {
                    for (int j = 0; j < cutter.n(); j++)
                        sw.Write(tt[i, j].ToString() + "\t");
                    sw.WriteLine("");
                }
            }
            //ファイル出力：S-Table
            if (sw != null)
            {
                sw.WriteLine("S-Table");
                for (int i = 0; i < original.n(); i++)
                {
                    for (int j = 0; j < cutter.n(); j++)
                        sw.Write(ss[i, j].ToString() + "\t");
                    sw.WriteLine("");
                }
            }
            //ファイル出力：交点
            if (sw != null)
            {
                sw.WriteLine("CrossPoints");
                for (int i = 0; i < original.n(); i++)
                {
                    for (int j = 0; j < cutter.n(); j++)
                    {
                        if (crosspoints[i, j] == null)
                            sw.Write("（NULL）\t");
                        else
                            sw.Write(crosspoints[i, j].ToString() + "\t");
                    }
                    sw.WriteLine("");
                }
                sw.WriteLine(cutter.ToString());
            }

            // （５）分割線分を取り出す
            List<Segment2D> firstSegments_org = new List<Segment2D>();
            List<Segment2D> firstSegments_cut = new List<Segment2D>();
            List<Segment2D> thirdSegments = new List<Segment2D>();

            bool nulllineRegisterd = false;
            for (int i = 0; i < original.n(); i++)
            {	// 元の多角形：各線分にいくつ交点がのるか調べる
                nulllineRegisterd = false;
                List<double> tlist = new List<double>();   //ｔの配列で存在するもの
                List<Point2D> plist = new List<Point2D>(); //交点がある場合の座標値
                for (int j = 0; j < cutter.n(); j++)
                {	//カット：各線分にいくつの交点がのるか調べる
                    // An identical cutter edge means the two polygons share this edge in the same
                    // direction. All pieces of the original edge then go to thirdSegments,
                    // whatever their midpoint test says.
                    if (tt[i, j] == double.MinValue)
                        nulllineRegisterd = true;
                    if (tt[i, j] >= 0)
                    {	//交点がある場合
                        tlist.Add(tt[i, j]);
                        plist.Add(crosspoints[i, j]);
                    }
                }
                for (int l = 0; l < tlist.Count - 1; l++)
                {	//ｔをちいさい順に並び替え
                    for (int il = l + 1; il < tlist.Count; )
                    {
                        double b, s; Point2D pb, ps;
                        b = (double)tlist[l];
                        s = (double)tlist[il];
                        pb = plist[l];
                        ps = plist[il];
                        if (s == b)
                        {
                            tlist.RemoveAt(il);
                            plist.RemoveAt(il);
                        }
                        else if (s < b)
                        {
                            tlist[l] = s;
                            tlist[il] = b;
                            plist[l] = ps;
                            plist[il] = pb;
                            il++;
                        }
                        else
                            il++;
                    }
                }
                if (tlist.Count == 0)
                {
                    tlist.Insert(0, 0);
                    plist.Insert(0, original[i]);
                }
                else if (0 < (double)tlist[0])
                {
                    tlist.Insert(0, 0);
                    plist.Insert(0, original[i]);
                }
                if (1 > (double)tlist[tlist.Count - 1])
                {
                    tlist.Add(1);
                    plist.Add(original[(i + 1) % original.n()]);
                }
                for (int l = 0; l < tlist.Count - 1; l++)
                {	//t順に並べて
                    Point2D cp = 0.5 * (plist[l] + plist[l + 1]);//その中間点を交差の中にあるかどうか判断するため求める
                    // An original piece is kept when its midpoint is outside the cutter (-1), and
                    // inside pieces are dropped, which is the reverse of intersection.
                    int ccj = cutter.contain(cp);//中間点が交差の内外を判定する
                    if (nulllineRegisterd)
                    {// 交差と交差位置にある場合にはカットしない線分として登録しておく
                        thirdSegments.Add(new Segment2D(plist[l], plist[l + 1]));
                    }
                    else if (ccj == -1)//交差の外側
                        firstSegments_org.Add(new Segment2D(plist[l], plist[l + 1]));
                    else if (ccj == 0)//交差の中にあるもの
                        thirdSegments.Add(new Segment2D(plist[l], plist[l + 1]));
                }
            }
            for (int i = 0; i < cutter.n(); i++)
            {	// カット：各線分にいくつ交点がのるか調べる
                nulllineRegisterd = false;
                ArrayList slist = new ArrayList();		// sの配列に存在するもの
                ArrayList plist = new ArrayList();
                for (int j = 0; j < original.n(); j++)
                {	// 元の多角形：各線分にいくつの交点がのるか調べる
                    if (ss[j, i] == double.MinValue)
                        nulllineRegisterd = true;
                    if (ss[j, i] >= 0)
                    {	// 交点がある場合
                        slist.Add(ss[j, i]);
                        plist.Add(crosspoints[j, i]);
                    }
                }
                for (int l = 0; l < slist.Count - 1; l++)
                {// sをちいさい順に並び替え
                    for (int il = l + 1; il < slist.Count; )
                    {
                        double b, s; Point2D pb, ps;
                        b = (double)slist[l];
                        s = (double)slist[il];
                        pb = (Point2D)plist[l];
                        ps = (Point2D)plist[il];
                        if (s == b)
                        {
                            slist.RemoveAt(il); plist.RemoveAt(il);
                        }
                        else if (s < b)
                        {
                            slist[l] = s;
                            slist[il] = b;
                            plist[l] = ps;
                            plist[il] = pb;
                            il++;
                        }
                        else
                            il++;
                    }
                }

                if (slist.Count == 0)
                {
                    slist.Insert(0, 0d);
                    plist.Insert(0, cutter[i]);
                }
                else if (0 < (double)slist[0])
                {
                    slist.Insert(0, 0d);
                    plist.Insert(0, cutter[i]);
                }
                if (1 > (double)slist[slist.Count - 1])
                {
                    slist.Add(1d);
                    plist.Add(cutter[(i + 1) % cutter.n()]);
                }
                for (int l = 0; l < slist.Count - 1; l++)
                {	// s順に並べて
                    Point2D cp = 0.5 * ((Point2D)plist[l] + (Point2D)plist[l + 1]);
                    // A cutter piece is kept when its midpoint lies inside the original, because
                    // that stretch of the cutter's outline becomes the edge of the part cut away.
                    int ccj = original.contain(cp);
                    if (nulllineRegisterd)
                    {// 交差と交差位置にある場合にはカットしない線分として登録しておく
                        // Cutter pieces are stored end-to-start. After standardForm both polygons
                        // share one winding, so reversing the cutter lets its inside pieces chain
                        // on from the original's outside pieces and run the hole side in the
                        // opposite direction.
                        thirdSegments.Add(new Segment2D((Point2D)plist[l + 1], (Point2D)plist[l]));
                    }
                    else if (ccj == 1)
                        firstSegments_cut.Add(new Segment2D((Point2D)plist[l + 1], (Point2D)plist[l]));
                    else if (ccj == 0)
                        thirdSegments.Add(new Segment2D((Point2D)plist[l + 1], (Point2D)plist[l]));
                }
            }

            if (sw != null)
            {
                sw.WriteLine("FirstSegments_org");
                foreach (Segment2D seg in firstSegments_org)
                {
                    sw.WriteLine(seg.ToString());
                }
                sw.WriteLine("FirstSegments_cut");
                foreach (Segment2D seg in firstSegments_cut)
                {
                    sw.WriteLine(seg.ToString());
                }
                sw.WriteLine("ThirdSegments");
                foreach (Segment2D seg in thirdSegments)
                {
                    sw.WriteLine(seg.ToString());
                }
            }

            // （６）線分を連結（１）
            list = new ArrayList();
            // turning starts true, so the first step after a starting original piece looks at the
            // cutter's pieces first.
            bool turning = true;

            // Example: the square (0,0),(2,0),(2,2),(0,2) minus the square
            // (1,-1),(3,-1),(3,1),(1,1) crosses at (1,0) and (2,1). Chaining then yields one loop
            // (0,0),(1,0),(1,1),(2,1),(2,2),(0,2), where the reversed cutter pieces (1,0)->(1,1)
            // and (1,1)->(2,1) replace the removed corner.
            while (firstSegments_org.Count > 0)
            {	// org側の開始線分がなくなるまで実行
                ArrayList al = new ArrayList();
                al.Add(firstSegments_org[0]);
                firstSegments_org.RemoveAt(0);
                while (true)
                {	// 線分がつながっている間実行
                    Segment2D f = (Segment2D)al[0];
                    Segment2D e = (Segment2D)al[al.Count - 1];
                    if (e.EndPoint.Equals(f.StartPoint))
                        break;	// 連続的に繋がっている
                    bool next = false;
                    List<Segment2D> firstSegments, secondSegments;
                    if (turning)
                    {
                        firstSegments = firstSegments_cut;
                        secondSegments = firstSegments_org;
                    }
                    else
                    {
                        firstSegments = firstSegments_org;
                        secondSegments = firstSegments_cut;
                    }
                    for (int k = 0; k < firstSegments.Count; k++)
                    {
                        Segment2D el = (Segment2D)firstSegments[k];
                        if (e.EndPoint.Equals(el.StartPoint))
                        {	// 線分が連結した
                            next = true;
                            turning = !turning;
                            al.Add(el);
                            firstSegments.Remove(el);
                            break;
                        }
                    }
                    if (!next)
                    {
                        for (int k = 0; k < secondSegments.Count; k++)
                        {
                            Segment2D el = (Segment2D)secondSegments[k];
                            if (e.EndPoint.Equals(el.StartPoint))
                            {	// 線分が連結した
                                next = true;
                                al.Add(el);
                                secondSegments.Remove(el);
                                break;
                            }
                        }
                    }
                    if (!next)
                    {
                        for (int k = 0; k < thirdSegments.Count; k++)
                        {
                            Segment2D el = (Segment2D)thirdSegments[k];
                            if (e.EndPoint.Equals(el.StartPoint))
                            {	// 線分が連結した
                                next = true;
                                al.Add(el);
                                thirdSegments.Remove(el);
                                break;
                            }
                        }
                    }
                    if (!next)
                        break;
                }	// 線分がつながっている間実行
                Polygon2D pp = new Polygon2D(al.Count);
                for (int k = 0; k < al.Count; k++)
                    pp[k] = ((Segment2D)al[k]).StartPoint;
                list.Add(pp);
            }	// org側の開始線分がなくなるまで実行
            // Leftover reversed cutter pieces, as when the cutter lies wholly inside the original,
            // form loops of their own that run opposite to the original's direction.
            while (firstSegments_cut.Count > 0)
            {	// cut側の開始線分がなくなるまで実行
                ArrayList al = new ArrayList();
                al.Add(firstSegments_cut[0]);
                firstSegments_cut.RemoveAt(0);
                while (true)
                {	// 線分がつながっている間実行
                    Segment2D f = (Segment2D)al[0];
                    Segment2D e = (Segment2D)al[al.Count - 1];
                    if (e.EndPoint.Equals(f.StartPoint))
                        break;	// 連続的に繋がっている
                    bool next = false;
                    for (int k = 0; k < firstSegments_cut.Count; k++)
                    {
                        Segment2D el = (Segment2D)firstSegments_cut[k];
                        if (e.EndPoint.Equals(el.StartPoint))
                        {	// 線分が連結した
                            next = true;
                            turning = !turning;
                            al.Add(el);
                            firstSegments_cut.Remove(el);
                            break;
                        }
                    }
                    if (!next)
                    {
                        for (int k = 0; k < thirdSegments.Count; k++)
                        {
                            Segment2D el = (Segment2D)thirdSegments[k];
                            if (e.EndPoint.Equals(el.StartPoint))
                            {	// 線分が連結した
                                next = true;
                                al.Add(el);
                                thirdSegments.Remove(el);
                                break;
                            }
                        }
                    }
                    if (!next)
                        break;
                }	// 線分がつながっている間実行
                Polygon2D pp = new Polygon2D(al.Count);
                for (int k = 0; k < al.Count; k++)
                    pp[k] = ((Segment2D)al[k]).StartPoint;
                list.Add(pp);
            }	// cut側の開始線分がなくなるまで実行
            // A result of 1 means no part of the original lies outside the cutter, for instance
            // when the original lies wholly inside it.
            if (list.Count == 0)
                return 1;
            else if (list.Count == 2)
            {// ２つに分断になる特別な場合の対策　最初に交差領域の左辺にあるもの全てを取り出し（Lightの内容）わける。
                // As in intersection: with no crossings, the original is halved at cutter[0].x and
                // each half is cut again, so that a cutter lying fully inside yields outer loops
                // and no separate hole loop.
                if (firstclose)
                {
                    list = new ArrayList();
                    double value = cutter[0].x;
                    Polygon2D lp = original.verticalCut(value, "left");
                    Polygon2D rp = original.verticalCut(value, "right");
                    ArrayList lal = new ArrayList(); ArrayList ral = new ArrayList();
                    difference(lp, cutter, ref lal, null);
                    difference(rp, cutter, ref ral, null);
                    list.AddRange(lal); list.AddRange(ral);
                    return 0;	// 交差領域あり
                }
                else
                    return 0;	// 交差領域あり
            }
            else
                return 0;	// 交差領域あり
        }

        //--------------------------------
        public override string ToString()
        {
            // Writes one line per vertex: index, x and y separated by tabs and ended by CR LF. The
            // numbers use the current culture's formatting, so the decimal separator may be a
            // comma. An empty polygon gives an empty string.
            string st = "";
            for (int i = 0; i < _n; i++)
            {
                st += i.ToString() + "\t";
                st += _points[i].x.ToString() + "\t";
                st += _points[i].y.ToString() + "\r\n";
            }
            return st;
        }
        //---------------
        // 多角形分割
        //---------------
        public static List<Triangle2D> Triangulate_Polygon(List<Polygon2D> polygons)
        {
            // Turns each polygon into a ring of Segment2D edges, links every edge to its
            // neighbours through Next and Prev, and hands the combined list for all polygons to
            // Initialise.
            int j, nv;
            List<Segment2D> segments = new List<Segment2D>();

            j = 0;
            foreach (Polygon2D pol in polygons)
            {
                nv = pol.n();
                int i;

                List<Segment2D> pSeg = new List<Segment2D>();

                i = 0;
                while (i < nv)
                {	//配列を作る
                    // ni wraps to 0 so the last segment closes the ring back to the first vertex.
                    int ni = i + 1;
                    if (i == nv - 1) ni = 0;

                    Segment2D seg = new Segment2D(pol[i], pol[ni]);

                    pSeg.Add(seg);
                    i++;
                    j++;
                }
                i = 0;
                while (i < nv)
                {	//前後を固定化
                    // Linking needs a second pass because Next of edge i is edge i + 1, which the
                    // first pass has not built yet at that point. Example: with three edges, edge
                    // 0 gets Prev edge 2 and Next edge 1.
                    int ni = i + 1;
                    int pi = i - 1;
                    if (i == 0) pi = nv - 1;
                    if (i == nv - 1) ni = 0;
                    Segment2D seg2 = pSeg[i];
                    seg2.Next = pSeg[ni];
                    seg2.Prev = pSeg[pi];
                    seg2.IsInserted = false;
                    i++;
                    j++;
                }
                // Edges of all polygons go into one list in polygon order, but Next and Prev only
                // link edges of the same polygon.
                segments.AddRange(pSeg);
            }

            Initialise(segments);

            return null;
        }
        // ラインセグメントをすべてリストにいれる
        private static List<int> Initialise(List<Segment2D> segments)
        {
            // Clears IsInserted on every segment, then returns a random order of the segment
            // indices.
            foreach (Segment2D seg2 in segments)
                seg2.IsInserted = false;
            return GenerateRandomOrdering(segments);
        }
        /// <summary>
        /// Returns a random permutation of 0..Count-1 by removing one remaining index at a time.
        /// range always equals numbers.Count, so r is always a valid index. Each call uses a new
        /// time-seeded Random, so orders differ between runs.
        /// </summary>
        private static List<int> GenerateRandomOrdering(List<Segment2D> segments)
        {
            List<int> permutation = new List<int>();
            List<int> numbers = new List<int>();
            for (int i = 0; i < segments.Count; i++)
                numbers.Add(i);
            Random rand = new Random();
            int range = segments.Count;
            while (numbers.Count > 0)
            {
                // Example with three segments: if r comes out 1, 0, 0, numbers go [0,1,2] -> [0,2]
                // -> [2] -> [] and the permutation is 1, 0, 2. An empty list skips the loop, so
                // range is never used as a divisor while it is zero.
                int r = rand.Next() % range;
                permutation.Add(numbers[r]);
                numbers.RemoveAt(r);
                range--;
            }
            return permutation;
        }
    }
}
