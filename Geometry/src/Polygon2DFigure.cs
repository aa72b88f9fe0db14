/*
 * Draws a polygon onto a System.Drawing surface. It fills the polygon with an optional brush and
 * then outlines it in a single line colour.
 */
using System.Drawing;

namespace Geometry
{
    public class Polygon2DFigure : Polygon2D, Geometry.Figure2D
    {
        private Color lineColor;
        private Color foreColor;
        private Color backColor;
        private System.Drawing.Brush backBrush;

        private bool showLine;
        private bool showFace;


        /// <summary>
        /// Starts with white outlines and no brush, so nothing is filled until setBackBrush
        /// supplies one.
        /// </summary>
        public Polygon2DFigure(int size)
            : base(size)
        {
            this.lineColor = Color.White;
            this.backBrush = null;
            this.showLine = true;
            this.showFace = true;
        }

        public void setLineColor(Color c)
        {
            this.lineColor = c;
        }

        public void setBackColor(Color c)
        {
            this.backColor = c;
        }

        public void setForeColor(Color c)
        {
            this.foreColor = c;
        }

        public void setBackBrush(Brush b)
        {
            this.backBrush = b;
        }

        //immpl Geometry.Figure2D interface
        public void draw(System.Drawing.Graphics g, float scale, int ox, int oy)
        {
            Point[] points = new Point[this.n()];
            for (int i = 0; i < this.n(); i++)
            {
                // Y is negated so that a larger model y lands higher on screen; e.g. vertex (3, 2)
                // at scale 10 with origin (100, 200) becomes pixel (130, 180).
                PointF pf = new PointF((float)(scale * this[i].X), (float)(-scale * this[i].Y));
                points[i] = Point.Round(pf);
                points[i].X += ox;
                points[i].Y += oy;

            }

            // The fill runs before the outline so the border is painted on top of the face.
            if (this.showFace && this.backBrush!=null)
            {
                g.FillPolygon(this.backBrush, points);
            }

            if (this.showLine)
            {
                g.DrawPolygon(new Pen(this.lineColor), points);
            }
        }
    }
}
