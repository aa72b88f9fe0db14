/*
 * Holds one room of a story as a polygon with a room type and an optional name, writes it to and
 * reads it from a comma record, and draws it. In that record tokens 0–7 are the fixed fields and
 * the point list starts at token 8, so Parse and ToString must keep the same token order. The name
 * written is the RoomName getter, so a room without a name comes back from Parse with its type
 * string as an explicit name. The CadView Draw ignores visibility; the scaled Draw honours both
 * the instance flag and the static IsVisible.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 用途（部屋）。
    /// Record: ROOM,xmin,ymin,xmax,ymax,RoomType,RoomName,DataClass,n,x1,y1,...: the first eight
    /// fields are the row the report reads (bounding corners, type, name, class), the point list after
    /// them keeps the shape.
    /// </summary>
    [Serializable]
    public class Room : PolygonData
    {
        /// <summary>
        /// Global switch checked only by the scaled Draw: setting it false hides every room there,
        /// while the CadView Draw still paints them.
        /// </summary>
        public static bool IsVisible = true;

        /// <summary>
        /// Indexed by the integer value of RoomType, so its 24 entries must stay in the enum's
        /// order; RoomTypeString handles values outside 0–23.
        /// </summary>
        private static readonly string[] typeStrings = {
            "洋間", "和室", "縁側", "化粧室", "吹抜け", "玄関", "階段", "納戸", "廊下", "台所", "浴室", "トイレ",
            "下足入れ", "穴", "居間", "居間＋食事室", "台所＋食事室", "居間＋食事室＋台所", "食事室", "洗面所",
            "寝室", "書斎", "子供室", "収納室" };
        private static readonly Color lineColor = Color.FromArgb(0x60, 0xA0, 0x60);
        /// <summary>
        /// The alpha of 40 is also the upper bound for the face alpha in transparent mode in the
        /// scaled Draw.
        /// </summary>
        private static readonly Color faceColor = Color.FromArgb(40, Color.LightGreen);

        private RoomType _type;
        private string _roomName;

        public Room(IEnumerable<PointF2D> points, RoomType type) : base(points)
        {
            _type = type;
            name = "用途（部屋）";
        }

        public Room(int story, IEnumerable<PointF2D> points, RoomType type) : base(story, points)
        {
            _type = type;
            name = "用途（部屋）";
        }

        public RoomType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// 室名。付けていなければ用途の名前。
        /// </summary>
        public string RoomName
        {
            // A null or empty stored name falls back to the type's string, so a room reads as its
            // use until it is named; setting "" brings back that fallback.
            get { return string.IsNullOrEmpty(_roomName) ? RoomTypeString(_type) : _roomName; }
            set { _roomName = value; }
        }

        public static string RoomTypeString(RoomType type)
        {
            // Example: (RoomType)1 gives "和室"; any value below 0 or from 24 up gives "未設定".
            int i = (int)type;
            if (0 <= i && i < typeStrings.Length)
            {
                return typeStrings[i];
            }
            return "未設定";
        }

        public override string ToString()
        {
            Rectangle2D b = Bounds();
            // Tokens 1–4 hold the rounded bounding box (left, bottom, right, top), 5–7 hold type,
            // name and DataClass, and the point string begins at token 8, where Parse starts
            // reading.
            return string.Format(CultureInfo.InvariantCulture, "ROOM,{0},{1},{2},{3},{4},{5},{6},{7}",
                (float)Math.Round(b.left(), Decimals), (float)Math.Round(b.bottom(), Decimals),
                (float)Math.Round(b.right(), Decimals), (float)Math.Round(b.top(), Decimals),
                _type, RoomName, DataClass, PolygonData.PointsString(points));
        }

        public static Room Parse(string s, int story)
        {
            string[] toks = s.Split(',');
            int next;
            // Type and DataClass go through Enum.Parse, so the names that ToString writes come
            // back as the same values, and an unknown name throws.
            Room room = new Room(story, PolygonData.ParsePoints(toks, 8, out next), (RoomType)Enum.Parse(typeof(RoomType), toks[5]));
            // Sets the stored name, so the type string written for an unnamed room becomes a fixed
            // name that no longer follows Type.
            room.RoomName = toks[6];
            room.DataClass = (DataClasses)Enum.Parse(typeof(DataClasses), toks[7]);
            return room;
        }

        public override void Draw(Graphics g, CadView view)
        {
            // A polygon with fewer than two points is not drawn at all.
            if (points.Count < 2) return;
            Point[] ps = points.ConvertAll(p => view.RealToClient(p)).ToArray();
            g.FillPolygon(new SolidBrush(Selected ? SelectionFaceColor : faceColor), ps);
            g.DrawPolygon(new Pen(lineColor), ps);
        }

        public override void Draw(Graphics g, double scale, int ox, int oy)
        {
            if (!Visible || !IsVisible || points.Count < 2) return;
            PointF[] ps = ScreenPoints(scale, ox, oy);
            // Example: with Transparent set and TransparentAlpha 20 the face alpha is 20; with
            // TransparentAlpha 100 it stays 40, so transparency never makes the face more opaque.
            int alpha = Transparent ? Math.Min(TransparentAlpha, (int)faceColor.A) : faceColor.A;
            g.FillPolygon(new SolidBrush(Color.FromArgb(alpha, faceColor)), ps);
            g.DrawPolygon(new Pen(lineColor), ps);
            // The room name is drawn centred both ways on the polygon's centroid.
            PointF c = new PointF2D(Centroid).pointF(scale, ox, oy);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString(RoomName, new Font("MS UI Gothic", 8), Brushes.DarkGreen, c, sf);
        }

        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawMarker(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void DrawHighlight(Graphics g, double scale, int ox, int oy)
        {
            if (points.Count < 2) return;
            g.FillPolygon(new SolidBrush(HighLightFaceColor), ScreenPoints(scale, ox, oy));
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
            Room o = new Room(Story, points.ConvertAll(p => new PointF2D(p)), _type);
            // Copies the field, not RoomName, so an unnamed room stays unnamed in the copy and
            // keeps following its type.
            o._roomName = _roomName;
            o.DataClass = DataClass;
            o.Name = Name;
            return o;
        }
    }
}
