/*
 * Draws lines, polylines, rectangles, curves, circles, arcs, text and structural support symbols
 * on a GDI+ Graphics surface, taking positions in graph units and converting them to pixels. Init
 * must run first. It stores the Graphics, reserves margins around the target rectangle, and
 * derives a pixel origin and a scale for each axis. The Y scale is negative so that larger graph
 * values move up the screen, whose Y grows downward. Until Init has run, each drawing method
 * returns without drawing; after that, it maps a value as origin plus value times scale, and a
 * caller can override the origin or scale for one call by passing non-negative arguments. Text
 * placement shares one alignment helper, and the methods that rotate reset the Graphics transform
 * before and after drawing.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaTra.pre.ReportMaker
{
    public class Draw2D_BMP
    {
        /// <summary>
        /// Set by Init. While it is false, every drawing method returns at once, so no drawing
        /// reaches g before g is assigned.
        /// </summary>
        bool SetOn;
        public RectangleF GWorld { get; set; }
        public float graphAreaWidth { get; set; }
        public float graphAreaHeight { get; set; }
        public float bottomSpace { get; set; }
        public float topSpace { get; set; }
        public float leftSpace { get; set; }
        public float rightSpace { get; set; }
        /// <summary>
        /// Pixel position of graph coordinate (0,0), computed by Init and used whenever a call's
        /// orgX or orgY is negative.
        /// </summary>
        public PointF origin { get; set; }
        /// <summary>
        /// Pixels per graph unit on each axis; Y is negative so that larger graph Y moves up the
        /// screen.
        /// </summary>
        public PointF graphDrawRatio { get; set; }
        public Graphics g { get; set; }

        public Draw2D_BMP()
        {
            SetOn = false;
        }
        /// <summary>
        /// space holds four margins as multiples of the height of "0" in font, in the order bottom,
        /// top, left, right. graphRange is the span in graph units that fills the remaining area.
        /// _origin places graph zero that many graph units to the right of and above the area's
        /// lower-left corner.
        /// </summary>
        public void Init(Graphics g_, RectangleF rect_, PointF graphRange, PointF _origin, float[] space, Font font)
        {
            g = g_;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            GWorld = rect_;
            float fw = g.MeasureString("0", font).Width;
            float fh = g.MeasureString("0", font).Height;
            bottomSpace = space[0] * fh;
            topSpace = space[1] * fh;
            leftSpace = space[2] * fh;
            rightSpace = space[3] * fh;
            // 図形描画領域
            graphAreaWidth = rect_.Width - leftSpace - rightSpace;
            graphAreaHeight = rect_.Height - bottomSpace - topSpace;
            // Example: a 500-pixel-wide rectangle with 40 and 20 pixel side margins leaves 440
            // pixels, and a range of 100 gives 4.4 pixels per unit. A zero range component divides
            // by zero and gives an infinite scale.
            graphDrawRatio = new PointF(graphAreaWidth / graphRange.X, -graphAreaHeight / graphRange.Y);
            // With _origin.Y = 10 and a Y scale of -3, origin.Y lands 30 pixels above the bottom
            // margin line.
            origin = new PointF(rect_.Left + leftSpace + _origin.X * graphDrawRatio.X, rect_.Bottom - bottomSpace + _origin.Y * graphDrawRatio.Y);

            SetOn = true;
        }
        /// <summary>
        /// Any negative orgX, orgY, gratX or gratY means the stored origin or scale is used, so the
        /// default -1 selects them while 0 is a real override; the same rule holds in every drawing
        /// method below.
        /// </summary>
        public void DrawGraphLine(PointF ps, PointF pe, Pen pen, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            // gratY is given as a positive magnitude and negated here to match the upward Y
            // convention of graphDrawRatio.
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            // ps and pe are struct copies of the caller's values, so converting them in place
            // leaves the caller's points unchanged.
            ps.X = _orgX + ps.X * _gratX;
            ps.Y = _orgY + ps.Y * _gratY;
            pe.X = _orgX + pe.X * _gratX;
            pe.Y = _orgY + pe.Y * _gratY;

            g.DrawLine(pen, ps, pe);
        }
        /// <summary>
        /// xp and yp are paired by index, and yp must have at least as many entries as xp; the
        /// points are joined in array order.
        /// </summary>
        public void DrawGraphLines(float[] xp, float[] yp, Pen pen, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            int size = xp.Length;
            PointF[] ps = new PointF[xp.Length];

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            // Select pairs each x value with its index so the matching y value can be read from
            // yp.
            foreach (var r in xp.Select((v, i) => new { val = v, no = i }))
            {
                ps[r.no].X = _orgX + r.val * _gratX;
                ps[r.no].Y = _orgY + yp[r.no] * _gratY;
            }

            g.DrawLines(pen, ps);
        }
        /// <summary>
        /// Fills and then outlines rect0, so the outline is drawn on top of the fill.
        /// </summary>
        public void DrawRectangleFill(Brush brush, Pen pen, RectangleF rect0, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            float x = _orgX + rect0.X * _gratX;
            // Because Y is flipped, the rectangle's upper edge in graph units (Y + Height) becomes
            // its top pixel edge. Example: Y = 0, Height = 10, scale -3 and origin 400 give y =
            // 370 and a height of 30, covering pixels 370 to 400.
            float y = _orgY + (rect0.Y + rect0.Height) * _gratY;
            float width = rect0.Width * _gratX;
            float height = -rect0.Height * _gratY;

            g.FillRectangle(brush, x, y, width, height);
            g.DrawRectangle(pen, x, y, width, height);
        }
        /// <summary>
        /// Uses the same conversion as DrawRectangleFill, but draws the rectangle rotated 45
        /// degrees clockwise on screen.
        /// </summary>
        public void DrawRectangleFill2(Brush brush, Pen pen, RectangleF rect0,
            float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            float x = _orgX + rect0.X * _gratX;
            float y = _orgY + (rect0.Y + rect0.Height) * _gratY;
            float width = rect0.Width * _gratX;
            float height = -rect0.Height * _gratY;

            // Clearing any earlier transform first keeps x and y as absolute pixels, and the final
            // reset leaves g untransformed for later calls.
            g.ResetTransform();
            // The rectangle is drawn at 0,0 after translating to x,y, so it rotates about its
            // top-left corner.
            g.TranslateTransform(x, y);
            g.RotateTransform(45);
            g.FillRectangle(brush, 0, 0, width, height);
            g.DrawRectangle(pen, 0, 0, width, height);
            g.ResetTransform();
        }
        /// <summary>
        /// Draws the outline only; the corner and size are derived as in DrawRectangleFill.
        /// </summary>
        public void DrawRectangle(Pen pen, RectangleF rect0, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            float x = _orgX + rect0.X * _gratX;
            float y = _orgY + (rect0.Y + rect0.Height) * _gratY;
            float width = rect0.Width * _gratX;
            float height = -rect0.Height * _gratY;

            g.DrawRectangle(pen, x, y, width, height);
        }
        /// <summary>
        /// p2 holds one extra value per point. It is scaled by alp and added straight to the pixel
        /// Y, so it shifts a point in pixels (positive is downward) rather than in graph units, and
        /// p2 must be at least as long as p1. tension is passed to Graphics.DrawCurve, where 0
        /// draws straight segments between the points.
        /// </summary>
        public void DrawCurve(Pen pen, PointF[] p1, float[] p2, float alp, float tension = 0, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            PointF[] points = new PointF[p1.Length];
            foreach (var r in p1.Select((v, i) => new { val = v, no = i }))
            {
                points[r.no].X = _orgX + r.val.X * _gratX;
                points[r.no].Y = _orgY + r.val.Y * _gratY + p2[r.no] * alp;
            }
            g.DrawCurve(pen, points, tension);
        }
        public void DrawEllipse(Pen pen, PointF p, float radius, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            RectangleF rect = new RectangleF();

            // The larger of the two scale magnitudes is used on both axes, so the shape stays a
            // circle even when the axes are scaled differently. Example: an X scale of 4 and a Y
            // scale of -3 give 4, so radius 2 becomes a 16-pixel square bounding box centred on p.
            float gr = (float)Math.Max(_gratX, Math.Abs(_gratY));
            rect.X = _orgX + p.X * _gratX;
            rect.Y = _orgY + p.Y * _gratY;
            rect.X -= radius * gr;
            rect.Y -= radius * gr;
            rect.Width = radius * 2 * gr;
            rect.Height = radius * 2 * gr;
            g.DrawEllipse(pen, rect);
        }
        /// <summary>
        /// _origin is the arc's centre and size its full width and height in graph units, both
        /// scaled by the same larger factor as in DrawEllipse. The angles pass unchanged to
        /// Graphics.DrawArc, which measures degrees clockwise from the positive X axis.
        /// </summary>
        public void DrawArc(Pen pen, PointF _origin, SizeF size, float startAngle, float sweepAngle, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            RectangleF rect = new RectangleF();

            float gr = (float)Math.Max(_gratX, Math.Abs(_gratY));
            rect.X = _orgX + _origin.X * _gratX;
            rect.Y = _orgY + _origin.Y * _gratY;
            rect.X -= size.Width / 2 * gr;
            rect.Y -= size.Height / 2 * gr;
            rect.Width = size.Width * gr;
            rect.Height = size.Height * gr;
            g.DrawArc(pen, rect, startAngle, sweepAngle);
        }
        /// <summary>
        /// Filled counterpart of DrawEllipse, with the same handling of centre and radius.
        /// </summary>
        public void DrawFillEllipse(Brush brush, PointF p, float radius, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            RectangleF rect = new RectangleF();

            float gr = (float)Math.Max(_gratX, Math.Abs(_gratY));
            rect.X = _orgX + p.X * _gratX;
            rect.Y = _orgY + p.Y * _gratY;
            rect.X -= radius * gr;
            rect.Y -= radius * gr;
            rect.Width = radius * 2 * gr;
            rect.Height = radius * 2 * gr;
            g.FillEllipse(brush, rect);
        }
        /// <summary>
        /// Translating to the anchor and then rotating makes the text turn about the anchor point,
        /// and stp chooses which part of the text box sits on that point.
        /// </summary>
        public void DrawStringRotate(string s, Font f, Color cr, PointF p, StringPoint stp, float rotate
        , float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            SolidBrush drawBrush = new SolidBrush(cr);
            StringFormat drawFormat = new StringFormat();
            SetStringPos(ref drawFormat, stp);

            g.ResetTransform();
            g.TranslateTransform(_orgX + p.X * _gratX, _orgY + p.Y * _gratY);
            g.RotateTransform(rotate);
            g.DrawString(s, f, drawBrush, 0, 0, drawFormat);
            g.ResetTransform();

            // The brush and format are created for each call and disposed here, so no call shares
            // them with another.
            drawBrush.Dispose();
            drawFormat.Dispose();

        }
        /// <summary>
        /// Draws unrotated text at the converted point, aligned to it according to stp.
        /// </summary>
        public void DrawString(string s, Font f, Color cr, PointF p, StringPoint stp
        , float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            SolidBrush drawBrush = new SolidBrush(cr);
            StringFormat drawFormat = new StringFormat();
            SetStringPos(ref drawFormat, stp);

            g.DrawString(s, f, drawBrush, _orgX + p.X * _gratX, _orgY + p.Y * _gratY, drawFormat);

            drawBrush.Dispose();
            drawFormat.Dispose();
        }
        /// <summary>
        /// Draws a horizontal bar 2×c1 pixels wide centred on p, with three hatch strokes running
        /// down and to the left from it. The offsets are pixels scaled by coef, not graph units:
        /// with coef 1 the bar is 42 pixels wide and the hatches drop 15 pixels.
        /// </summary>
        public void DrawFixBoundary(Pen pen, PointF p, float coef = 1.0f, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            PointF[] point0 = new PointF[4];
            PointF[] point1 = new PointF[4];
            float c1 = 21 * coef;
            float c2 = 15 * coef;
            point0[0] = new PointF(_orgX + p.X * _gratX - c1, _orgY + p.Y * _gratY);
            point1[0] = new PointF(_orgX + p.X * _gratX + c1, _orgY + p.Y * _gratY);
            // Each hatch starts on the bar at -c1/3, +c1/3 or +c1 from the centre and ends 2c1/3
            // further left and c2 below.
            point0[1] = new PointF(_orgX + p.X * _gratX - c1 / 3, _orgY + p.Y * _gratY);
            point1[1] = new PointF(_orgX + p.X * _gratX - c1, _orgY + p.Y * _gratY + c2);
            point0[2] = new PointF(_orgX + p.X * _gratX + c1 / 3, _orgY + p.Y * _gratY);
            point1[2] = new PointF(_orgX + p.X * _gratX - c1 / 3, _orgY + p.Y * _gratY + c2);
            point0[3] = new PointF(_orgX + p.X * _gratX + c1, _orgY + p.Y * _gratY);
            point1[3] = new PointF(_orgX + p.X * _gratX + c1 / 3, _orgY + p.Y * _gratY + c2);
            for (int i = 0; i < point0.Length; ++i)
                g.DrawLine(pen, point0[i], point1[i]);
        }
        /// <summary>
        /// Outlines a triangle with its apex on p and a base c pixels wide, c pixels below the
        /// apex; the fourth point repeats the first to close the shape. With coef 1, c is 25.
        /// </summary>
        public void DrawPinBoundary(Pen pen, PointF p, float coef = 1.0f, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            float c = 25 * coef;
            PointF[] point = new PointF[4];
            point[0] = new PointF(_orgX + p.X * _gratX, _orgY + p.Y * _gratY);
            point[1] = new PointF(_orgX + p.X * _gratX - c / 2, _orgY + p.Y * _gratY + c);
            point[2] = new PointF(_orgX + p.X * _gratX + c / 2, _orgY + p.Y * _gratY + c);
            point[3] = new PointF(_orgX + p.X * _gratX, _orgY + p.Y * _gratY);
            g.DrawLines(pen, point);
        }
        /// <summary>
        /// Draws a zigzag of total height c1 below p, with straight lead-ins of c1/6 at each end
        /// and a diagonal swing between -c0/2 and +c0/2 in the middle.
        /// </summary>
        public void DrawSpringBoundary(Pen pen, PointF p, float coef = 1.0f, float orgX = -1, float orgY = -1, float gratX = -1, float gratY = -1)
        {
            if (!SetOn) return;

            float _orgX = orgX >= 0 ? orgX : origin.X;
            float _orgY = orgY >= 0 ? orgY : origin.Y;
            float _gratX = gratX >= 0 ? gratX : graphDrawRatio.X;
            float _gratY = gratY >= 0 ? -gratY : graphDrawRatio.Y;

            float c0 = 25 * coef;
            float c1 = 35 * coef;
            PointF[] point = new PointF[6];
            point[0] = new PointF(_orgX + p.X * _gratX, _orgY + p.Y * _gratY);
            point[1] = new PointF(_orgX + p.X * _gratX, _orgY + p.Y * _gratY + c1 / 6);
            point[2] = new PointF(_orgX + p.X * _gratX - c0 / 2, _orgY + p.Y * _gratY + c1 / 3);
            point[3] = new PointF(_orgX + p.X * _gratX + c0 / 2, _orgY + p.Y * _gratY + c1 * 2 / 3);
            point[4] = new PointF(_orgX + p.X * _gratX, _orgY + p.Y * _gratY + c1 * 5 / 6);
            point[5] = new PointF(_orgX + p.X * _gratX, _orgY + p.Y * _gratY + c1);
            g.DrawLines(pen, point);
        }
        /// <summary>
        /// Alignment sets the horizontal placement and LineAlignment the vertical placement
        /// relative to the drawing point. For example, TopLeft puts the point at the text's
        /// top-left corner, so the text extends right and down. A value not listed leaves
        /// drawFormat as it was.
        /// </summary>
        public void SetStringPos(ref StringFormat drawFormat, StringPoint stp)
        {
            switch (stp)
            {
                case StringPoint.TopLeft:       drawFormat.Alignment = StringAlignment.Near;   drawFormat.LineAlignment = StringAlignment.Near; break;
                case StringPoint.TopCenter:     drawFormat.Alignment = StringAlignment.Center; drawFormat.LineAlignment = StringAlignment.Near; break;
                case StringPoint.TopRight:      drawFormat.Alignment = StringAlignment.Far;    drawFormat.LineAlignment = StringAlignment.Near; break;
                case StringPoint.CenterLeft:    drawFormat.Alignment = StringAlignment.Near;   drawFormat.LineAlignment = StringAlignment.Center; break;
                case StringPoint.CenterCenter:  drawFormat.Alignment = StringAlignment.Center; drawFormat.LineAlignment = StringAlignment.Center; break;
                case StringPoint.CenterRight:   drawFormat.Alignment = StringAlignment.Far;    drawFormat.LineAlignment = StringAlignment.Center; break;
                case StringPoint.BottomLeft:    drawFormat.Alignment = StringAlignment.Near;   drawFormat.LineAlignment = StringAlignment.Far; break;
                case StringPoint.BottomCenter:  drawFormat.Alignment = StringAlignment.Center; drawFormat.LineAlignment = StringAlignment.Far; break;
                case StringPoint.BottomRight:   drawFormat.Alignment = StringAlignment.Far;    drawFormat.LineAlignment = StringAlignment.Far; break;
            }
        }
    }
}
