/*
 * Supplies both icon properties from BlankIcon, which builds an icon in memory, so every property
 * read returns a new Icon instance.
 */
using System.Drawing;
using System.IO;

namespace RaltaTra.pre.Properties
{
    /// <summary>
    /// アイコンのリソース (アイコンファイルが無いため空の代替アイコンを返す)
    /// </summary>
    internal class Resources
    {
        internal static Icon KTatujin { get { return BlankIcon(); } }
        internal static Icon Tatujin1 { get { return BlankIcon(); } }

        /// <summary>
        /// 16x16 32bit の透明なアイコン
        /// </summary>
        private static Icon BlankIcon()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write((short)0); w.Write((short)1); w.Write((short)1);
            w.Write((byte)16); w.Write((byte)16); w.Write((short)0); w.Write((short)1); w.Write((short)32); w.Write(40 + 1024 + 64); w.Write(22);
            w.Write(40); w.Write(16); w.Write(32); w.Write((short)1); w.Write((short)32); w.Write(new byte[24 + 1024 + 64]);
            // Rewound so that Icon reads from the first written byte rather than from the end of
            // the stream.
            ms.Position = 0;
            return new Icon(ms);
        }
    }
}
