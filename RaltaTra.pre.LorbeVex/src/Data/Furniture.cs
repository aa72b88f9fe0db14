/*
 * Stores a piece of furniture as an axis-aligned rectangle given by two opposite corners, with a
 * height and a weight, and draws it filled in a colour chosen from its height. ToString writes a
 * FURNITURE record and Parse reads the same field order back, with rounding on both sides so the
 * text survives a save and load. Hit testing, bounds and both scale-based drawing paths all order
 * the corners first, so either corner may be stored first.
 */
using System;
using System.Drawing;
using System.Globalization;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data
{
    public class Furniture : TwoPointsData
    {
        private static readonly Color lineColor = Color.Blue;
        /// <summary>
        /// One fill colour per height band; ColorIndex picks the index, so this array must stay at
        /// least as long as the loop bound it uses.
        /// </summary>
        private static readonly Color[] faceColors = new Color[]{
            Color.FromArgb(102,170,204),
            Color.FromArgb(255,170,51),
            Color.FromArgb(153,255,51),
            Color.FromArgb(204,85,204),
            Color.FromArgb(204,170,8)
        };
        /// <summary>
        /// Upper height limit in mm for each colour band. A height above 2100 mm uses the last
        /// colour.
        /// </summary>
        private static readonly float[] heightBorders = new float[]{
            900f, 1200f, 1500f, 1800f, 2100f   // mm
        };

        /// <summary>
        /// Height is compared in mm against heightBorders to pick the fill colour; it and weight
        /// are rounded to one decimal when saved and loaded.
        /// </summary>
        private float height;
        private float weight;

        /// <summary>
        /// DataClass is not set here; Parse assigns it after construction.
        /// </summary>
        public Furniture(int story, PointF2D p1, PointF2D p2, float h, float w) : base(story, p1, p2) {
            height = h;
            weight = w;
        }

        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        public float Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public override void Draw(System.Drawing.Graphics g, CadView view)
        {
            // Both corners are turned into client pixels first, so the rectangle size below is in
            // pixels, not mm.
            Point p0 = view.RealToClient(GetPoint(0));
            Point p1 = view.RealToClient(GetPoint(1));
            int cx = Math.Min(p0.X, p1.X);
            int cy = Math.Min(p0.Y, p1.Y);
            int width = Math.Abs(p0.X - p1.X);
            int rectHeight = Math.Abs(p0.Y - p1.Y);
            // The corners are put in order first, because DrawRectangle draws nothing for a
            // negative width or height.
            Rectangle rect = new Rectangle(cx, cy, width, rectHeight);
            // When selected, both the outline and the fill switch to the selection colours, and
            // the height colour is not shown.
            Pen pen = new Pen(Selected ? DocumentData.SelectionLineColor : Color.Blue, 1f);
            Brush brush = new SolidBrush(Selected ? DocumentData.SelectionFaceColor : faceColors[ColorIndex()]);
            g.FillRectangle(brush, rect);
            g.DrawRectangle(pen, rect);
        }

        public override bool At(PointF2D p)
        {
            PointF2D p0 = GetPoint(0);
            PointF2D p1 = GetPoint(1);

            float x0 = Math.Min(p0.x, p1.x);
            float x1 = Math.Max(p0.x, p1.x);
            float y0 = Math.Min(p0.y, p1.y);
            float y1 = Math.Max(p0.y, p1.y);
            // The hit test includes the edges and works whichever corner was stored first.
            return x0 <= p.x && p.x <= x1 && y0 <= p.y && p.y <= y1;
        }

        public override string ToString()
        {
            PointF2D p0 = GetPoint(0);
            PointF2D p1 = GetPoint(1);
            // Coordinates are rounded to Decimals and height and weight to one decimal, matching
            // the rounding in Parse.
            return string.Format(CultureInfo.InvariantCulture, "FURNITURE,{0},{1},{2},{3},{4},{5},{6}",
                (float)Math.Round(p0.x, Decimals), (float)Math.Round(p0.y, Decimals),
                (float)Math.Round(p1.x, Decimals), (float)Math.Round(p1.y, Decimals), (float)Math.Round(height, 1), (float)Math.Round(weight, 1), DataClass);
        }

        public static Furniture Parse(string s, int story)
        {
            // Tokens 1 to 4 are the corners, 5 the height, 6 the weight and 7 the data class, the
            // same order ToString writes; token 0 is the tag.
            string[] toks = s.Split(',');
            var startPoint = new PointF2D((float)Math.Round(float.Parse(toks[1], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(toks[2], CultureInfo.InvariantCulture), Decimals));
            var endPoint = new PointF2D((float)Math.Round(float.Parse(toks[3], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(toks[4], CultureInfo.InvariantCulture), Decimals));

            float height = (float)Math.Round(float.Parse(toks[5], CultureInfo.InvariantCulture), 1);
            float weight = (float)Math.Round(float.Parse(toks[6], CultureInfo.InvariantCulture), 1);

            var furniture = new Furniture(story, startPoint, endPoint, height, weight);
            // Token 7 must be a DocumentData.DataClasses member name as ToString writes it;
            // Enum.Parse throws on any other text.
            furniture.DataClass = (DocumentData.DataClasses)Enum.Parse(typeof(DocumentData.DataClasses), toks[7]);
            return furniture;
        }

        /// <summary>
        /// n stops at the first limit the height does not exceed, and it is capped at the last
        /// colour index.
        /// </summary>
        private int ColorIndex()
        {
            // For example, a height of 1300 fails 900 and 1200 and stops at 1500, giving index 2;
            // a height of 2500 runs the loop to its end and gives index 4.
            int n = 0;
            for (; n < faceColors.Length - 1; n++)
            {
                if (height <= heightBorders[n])
                {
                    break;
                }
            }
            return n;
        }

        public override void Draw(Graphics g, double scale, int ox, int oy)
        {
            // The corners come from Bounds, which is already ordered, so the rectangle never has a
            // negative size.
            if (!Visible) return;
            RectangleF rect = Bounds().rectangleF(scale, ox, oy);
            g.FillRectangle(new SolidBrush(faceColors[ColorIndex()]), rect);
            g.DrawRectangle(new Pen(lineColor, 1f), rect.X, rect.Y, rect.Width, rect.Height);
        }

        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawMarker(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
        {
            // The highlight fills the rectangle with no outline and, unlike Draw, does not check
            // Visible.
            RectangleF rect = Bounds().rectangleF(scale, ox, oy);
            g.FillRectangle(new SolidBrush(DocumentData.HighLightFaceColor), rect);
        }

        public override void Draw(Graphics g, double scale, int ox, int oy, int key)
        {
        }

        public override IncludeProperty Intersects(Point2D p)
        {
            // Only two results are produced: True inside or on the edge, Exclude otherwise.
            return At(new PointF2D(p)) ? IncludeProperty.True : IncludeProperty.Exclude;
        }

        public override Rectangle2D Bounds()
        {
            PointF2D p0 = GetPoint(0);
            PointF2D p1 = GetPoint(1);
            // The arguments are passed as the y range first, then the x range.
            return new Rectangle2D(Math.Min(p0.y, p1.y), Math.Max(p0.y, p1.y), Math.Min(p0.x, p1.x), Math.Max(p0.x, p1.x));
        }

        public override DocumentData Clone() {
            // A shallow copy: the clone shares the point objects that GetPoint returns with the
            // original.
            return (Furniture)MemberwiseClone();
        }
    }
}
