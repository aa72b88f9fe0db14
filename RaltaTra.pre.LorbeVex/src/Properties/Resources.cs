/*
 * Supplies the icons and button images the UI asks for, each built as a new blank image on every
 * get, so each access returns a separate object owned by the caller. Icons come from BlankIcon,
 * which writes an icon file layout into a memory stream; bitmaps are plain 24×24 or 16×16 images.
 */
using System.Drawing;
using System.IO;

namespace RaltaTra.pre.LorbeVex.Properties
{
    /// <summary>
    /// アイコン・ボタン画像のリソース (画像ファイルが無いため空の代替画像を返す)
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each get builds a new Icon, so repeated reads of the same property return distinct
        /// objects.
        /// </summary>
        internal static Icon visible { get { return BlankIcon(); } }
        internal static Icon inVisible { get { return BlankIcon(); } }
        internal static Icon halfVisible { get { return BlankIcon(); } }
        internal static Icon highlight { get { return BlankIcon(); } }
        internal static Icon formIcon { get { return BlankIcon(); } }

        /// <summary>
        /// new Bitmap(w, h) gives a 32-bit ARGB image whose pixels are all transparent.
        /// </summary>
        internal static Bitmap camera1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap funiture1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap pillar1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap brace1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap extWall1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap window1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap intwall1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap room1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap outline1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap street1 { get { return new Bitmap(24, 24); } }
        internal static Bitmap blank16 { get { return new Bitmap(16, 16); } }

        /// <summary>
        /// 16x16 32bit の透明なアイコン
        /// </summary>
        private static Icon BlankIcon()
        {
            // Writes a directory header, one image entry and a bitmap header, then a zero-filled
            // pixel and mask block, all little-endian through BinaryWriter.
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write((short)0); w.Write((short)1); w.Write((short)1);
            w.Write((byte)16); w.Write((byte)16); w.Write((short)0); w.Write((short)1); w.Write((short)32); w.Write(40 + 1024 + 64); w.Write(22);
            w.Write(40); w.Write(16); w.Write(32); w.Write((short)1); w.Write((short)32); w.Write(new byte[24 + 1024 + 64]);
            // The stream must be rewound to the start before Icon reads it.
            ms.Position = 0;
            return new Icon(ms);
        }
    }
}
