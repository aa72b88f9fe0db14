/*
 * A partition wall segment, 30 mm wide and drawn in grey. It is written to and parsed from an
 * INTWALL text record, with coordinates rounded to Decimals in the invariant culture. The CadView
 * draw shows selection. The scaled draw follows the visibility flags and transparency, and the
 * highlight is drawn at twice the width. Clone keeps the original's end-pillar references.
 */
using System;
using System.Globalization;
using System.Drawing;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 間仕切り。Record: INTWALL,x1,y1,x2,y2,DataClass.
    /// </summary>
    [Serializable]
    public class InternalWall : SegmentData
    {
        /// <summary>
        /// A static switch that hides every partition, but only in the scaled Draw; the CadView
        /// draw ignores it.
        /// </summary>
        public static bool IsVisible = true;

        private const float lineWidth = 30f; // mm
        private static readonly Color lineColor = Color.FromArgb(0x70, 0x70, 0x70);

        public InternalWall(PointF2D p1, PointF2D p2) : base(p1, p2)
        {
            name = "間仕切り";
        }

        public InternalWall(int story, PointF2D p1, PointF2D p2) : base(story, p1, p2)
        {
            name = "間仕切り";
        }

        public override float LineWidth
        {
            get { return lineWidth; }
        }

        public override string ToString()
        {
            // InvariantCulture keeps '.' as the decimal separator whatever the locale, which
            // matches the invariant float.Parse in Parse.
            return string.Format(CultureInfo.InvariantCulture, "INTWALL,{0},{1},{2},{3},{4}",
                (float)Math.Round(StartPoint.x, Decimals), (float)Math.Round(StartPoint.y, Decimals),
                (float)Math.Round(EndPoint.x, Decimals), (float)Math.Round(EndPoint.y, Decimals), DataClass);
        }

        public static InternalWall Parse(string s, int story)
        {
            // Token 0 is the tag and is not checked. Fewer than six tokens throws
            // IndexOutOfRangeException, a bad number throws FormatException, and an unknown
            // DataClass name makes Enum.Parse throw.
            string[] toks = s.Split(',');
            var p1 = new PointF2D((float)Math.Round(float.Parse(toks[1], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(toks[2], CultureInfo.InvariantCulture), Decimals));
            var p2 = new PointF2D((float)Math.Round(float.Parse(toks[3], CultureInfo.InvariantCulture), Decimals), (float)Math.Round(float.Parse(toks[4], CultureInfo.InvariantCulture), Decimals));
            InternalWall wall = new InternalWall(story, p1, p2);
            wall.DataClass = (DataClasses)Enum.Parse(typeof(DataClasses), toks[5]);
            return wall;
        }

        public override void Draw(Graphics g, CadView view)
        {
            // The 30 mm real width is converted to client pixels by the view, so the line scales
            // with zoom.
            Pen pen = new Pen(Selected ? SelectionLineColor : lineColor, view.RealToClientLength(lineWidth));
            g.DrawLine(pen, view.RealToClient(StartPoint), view.RealToClient(EndPoint));
        }

        public override void Draw(Graphics g, double scale, int ox, int oy)
        {
            if (!Visible || !IsVisible) return;
            // Example: at scale 0.02 the width is 0.6, which the int cast makes 0, so Math.Max
            // raises it to 1 pixel.
            int w = Math.Max(1, (int)(lineWidth * scale));
            Color color = Transparent ? Color.FromArgb(TransparentAlpha, lineColor) : lineColor;
            g.DrawLine(new Pen(color, w), StartPoint.pointF(scale, ox, oy), EndPoint.pointF(scale, ox, oy));
        }

        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawMarker(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
        {
            // Double the normal width: at scale 0.1 that is 30×0.1×2 = 6 pixels.
            int w = Math.Max(1, (int)(lineWidth * scale * 2));
            g.DrawLine(new Pen(HighLightLineColor, w), StartPoint.pointF(scale, ox, oy), EndPoint.pointF(scale, ox, oy));
        }

        public override void Draw(Graphics g, double scale, int ox, int oy, int key)
        {
        }

        public override DocumentData Clone()
        {
            // After the copy, SPillar and EPillar are set to the original's pillar objects, so
            // both walls refer to the same pillars.
            InternalWall o = DeepCopy(this);
            o.SPillar = SPillar;
            o.EPillar = EPillar;
            return o;
        }
    }
}
