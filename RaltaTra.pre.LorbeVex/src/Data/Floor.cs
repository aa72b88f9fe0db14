/*
 * A floor, roof or balcony region, typed by FloorTypes and stored as a polygon of float points.
 * The scaled Draw fills it with a translucent sandy brown. The CadView draw, print, marker,
 * highlight and keyed draw overrides do nothing. Its text record is FLOOR, the points, then the
 * floor type. Hit testing goes to Polygon2D.Intersects, and Clone copies the points, type, name
 * and story.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 床・屋根（下屋）・バルコニーの範囲。診断が外周線から作り、保存はしない。
    /// </summary>
    [Serializable]
    public class Floor : PolygonData
    {
        public enum FloorTypes
        {
            Floor,
            Roof,
            CantiBalcony,
            RoofBalcony,
            InnerBalcony,
        }

        private FloorTypes _floorType = FloorTypes.Floor;
        /// <summary>
        /// An alpha of 60 out of 255 keeps lines drawn beneath the fill visible.
        /// </summary>
        private static readonly Color faceColor = Color.FromArgb(60, Color.SandyBrown);

        public Floor(IEnumerable<PointF2D> points) : base(points)
        {
        }

        public Floor(Polygon2D polygon) : base(ToPoints(polygon))
        {
        }

        /// <summary>
        /// This is static because it runs as an argument of the base constructor call, before the
        /// object exists. Each double corner is narrowed to float.
        /// </summary>
        private static List<PointF2D> ToPoints(Polygon2D polygon)
        {
            List<PointF2D> list = new List<PointF2D>();
            for (int i = 0; i < polygon.n(); i++)
            {
                list.Add(new PointF2D(polygon[i]));
            }
            return list;
        }

        public FloorTypes FloorType
        {
            get { return _floorType; }
            set { _floorType = value; }
        }

        public override string ToString()
        {
            // Unlike the Outline record, the last field is the floor type's enum name, not a
            // DataClass.
            return "FLOOR," + PolygonData.PointsString(points) + "," + FloorType;
        }

        public override void Draw(Graphics g, CadView view)
        {
        }

        public override void Draw(Graphics g, double scale, int ox, int oy)
        {
            // With fewer than three corners there is no area to fill, so nothing is drawn.
            if (!Visible || points.Count < 3) return;
            using (Brush brush = new SolidBrush(faceColor))
            {
                g.FillPolygon(brush, ScreenPoints(scale, ox, oy));
            }
        }

        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawMarker(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void Draw(Graphics g, double scale, int ox, int oy, int key)
        {
        }

        public override IncludeProperty Intersects(Point2D p)
        {
            return Polygon2D.Intersects(p, 0);
        }

        public override DocumentData Clone()
        {
            // Only the type, name and story are carried over; all other state keeps the
            // constructor defaults.
            Floor o = new Floor(points);
            o.FloorType = FloorType;
            o.Name = Name;
            o.Story = Story;
            return o;
        }
    }
}
