/*
 * Converts colours between Unity's RGB Color and hue, saturation, brightness and alpha. FromColor
 * derives the three values from the largest and smallest channels; ToColor reverses this by
 * splitting the hue circle into six sectors. Alpha is copied through unchanged in both directions.
 */
using UnityEngine;

namespace Assets.Scripts.Utilites.Addons
{
    /// <summary>
    /// A colour as hue, saturation, brightness and alpha, each 0 to 1, for effects that cycle the
    /// hue or fade the brightness of a sprite's colour.
    /// </summary>
    public struct HSBColor
    {
        /// <summary>
        /// Hue is a fraction of the colour circle: 0 is red, 1/3 green and 2/3 blue.
        /// </summary>
        public float h;
        public float s;
        public float b;
        public float a;

        public HSBColor(float h, float s, float b, float a)
        {
            this.h = h;
            this.s = s;
            this.b = b;
            this.a = a;
        }

        public static HSBColor FromColor(Color color)
        {
            float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
            float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
            float delta = max - min;

            // When delta is 0 the colour is a grey, and hue stays 0.
            float hue = 0f;
            if (delta > 0f)
            {
                // Each branch gives the hue in sixths of the circle, measured from the dominant
                // channel. Example: (1, 0.5, 0) has max = r and delta = 1, so hue = 0.5, which
                // becomes 0.083 after the division by 6; saturation is 1 and brightness is 1.
                if (max == color.r)
                    hue = (color.g - color.b) / delta;
                else if (max == color.g)
                    hue = 2f + (color.b - color.r) / delta;
                else
                    hue = 4f + (color.r - color.g) / delta;
                hue /= 6f;
                // A red-dominant colour with b greater than g comes out negative. For example, (1,
                // 0, 0.5) gives -0.5 / 6 = -0.083, which wraps to 0.917.
                if (hue < 0f)
                    hue += 1f;
            }

            // Black gets saturation 0, which avoids a division by zero.
            float saturation = max > 0f ? delta / max : 0f;
            return new HSBColor(hue, saturation, max, color.a);
        }

        public static Color ToColor(HSBColor hsb)
        {
            float value = Mathf.Clamp01(hsb.b);
            float saturation = Mathf.Clamp01(hsb.s);
            if (saturation <= 0f)
                return new Color(value, value, value, hsb.a);

            // Repeat wraps any hue into [0, 1). Example: h = 1.25 becomes 0.25, times 6 gives 1.5,
            // so sector = 1 and fraction = 0.5.
            float hue = Mathf.Repeat(hsb.h, 1f) * 6f;
            int sector = Mathf.FloorToInt(hue) % 6;
            float fraction = hue - Mathf.Floor(hue);
            float p = value * (1f - saturation);
            float q = value * (1f - saturation * fraction);
            float t = value * (1f - saturation * (1f - fraction));

            // Continuing that example with s = 1 and b = 1: p = 0 and q = 0.5, so sector 1 returns
            // (0.5, 1, 0), a yellow-green.
            switch (sector)
            {
                case 0: return new Color(value, t, p, hsb.a);
                case 1: return new Color(q, value, p, hsb.a);
                case 2: return new Color(p, value, t, hsb.a);
                case 3: return new Color(p, q, value, hsb.a);
                case 4: return new Color(t, p, value, hsb.a);
                default: return new Color(value, p, q, hsb.a);
            }
        }
    }
}
