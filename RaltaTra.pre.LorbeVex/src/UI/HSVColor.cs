/*
 * Builds RGB colors from HSV values whose hue runs from 0 to 6 rather than 0 to 360. Random draws
 * all three components and hands them to FromHSV for the conversion.
 */
using System;
using System.Drawing;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// HSV色空間の色
    /// </summary>
    public static class HSVColor
    {
        /// <summary>
        /// 色相はランダム、彩度・明度は指定範囲内のランダムな色を返す
        /// </summary>
        public static Color Random(float minS, float maxS, float minV, float maxV, System.Random rnd)
        {
            double h = rnd.NextDouble() * 6.0;
            double s = minS + (maxS - minS) * rnd.NextDouble();
            double v = minV + (maxV - minV) * rnd.NextDouble();
            return FromHSV(h, s, v);
        }

        /// <summary>
        /// HSV(色相 0-6)からRGBに変換する
        /// </summary>
        public static Color FromHSV(double h, double s, double v)
        {
            // The whole part of h picks one of six hue sectors, and % 6 wraps h = 6 back to sector
            // 0.
            int i = (int)Math.Floor(h) % 6;
            double f = h - Math.Floor(h);
            // Example: h=1.5, s=1, v=1 gives i=1, f=0.5, p=0 and q=0.5, so rgb is (0.5, 1, 0),
            // which becomes Color (127, 255, 0).
            double p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            double[] rgb;
            switch (i)
            {
                case 0: rgb = new[] { v, t, p }; break;
                case 1: rgb = new[] { q, v, p }; break;
                case 2: rgb = new[] { p, v, t }; break;
                case 3: rgb = new[] { p, q, v }; break;
                case 4: rgb = new[] { t, p, v }; break;
                default: rgb = new[] { v, p, q }; break;
            }
            return Color.FromArgb((int)(rgb[0] * 255), (int)(rgb[1] * 255), (int)(rgb[2] * 255));
        }
    }
}
