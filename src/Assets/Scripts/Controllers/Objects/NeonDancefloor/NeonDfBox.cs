using UnityEngine;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor
{
    /// <summary>
    /// One light box of the neon dance floor: its sprite shows the light it is set to. The floor
    /// is 7 by 7 boxes; NeonDfController sets every box from a frame of LightEn values.
    /// </summary>
    public class NeonDfBox : MonoBehaviour
    {
        /// <summary>
        /// None is dark. Pink and Green also come dimmed to 25, 50 and 75 percent.
        /// </summary>
        public enum LightEn
        {
            None,
            White,
            Pink,
            Green,
            Blue,
            Pink25,
            Pink50,
            Pink75,
            Green25,
            Green50,
            Green75
        }

        private static readonly LightEn[] Hues = { LightEn.White, LightEn.Pink, LightEn.Green, LightEn.Blue };

        public LightEn Light;

        /// <summary>
        /// Shows the light on the box's sprite.
        /// </summary>
        public void SetLight(LightEn light)
        {
            Light = light;
            GetComponent<tk2dSprite>().color = ColorOf(light);
        }

        /// <summary>
        /// A copy of the frame with every lit box moved shiftStep hues along White, Pink, Green,
        /// Blue. Dimmed boxes keep their dimming and move between pink and green, the two hues that
        /// have dimmed shades; dark boxes stay dark.
        /// </summary>
        public static LightEn[,] SwitchColors(LightEn[,] frame, int shiftStep)
        {
            var result = new LightEn[frame.GetLength(0), frame.GetLength(1)];
            for (var i = 0; i < frame.GetLength(0); i++)
            {
                for (var j = 0; j < frame.GetLength(1); j++)
                {
                    result[i, j] = Shift(frame[i, j], shiftStep);
                }
            }
            return result;
        }

        private static LightEn Shift(LightEn light, int shiftStep)
        {
            if (light == LightEn.None)
            {
                return light;
            }
            var hue = System.Array.IndexOf(Hues, light);
            if (hue >= 0)
            {
                return Hues[Mod(hue + shiftStep, Hues.Length)];
            }
            if (Mod(shiftStep, 2) == 0)
            {
                return light;
            }
            // Pink25..Pink75 and Green25..Green75 are in the same order, three apart.
            return light < LightEn.Green25 ? light + 3 : light - 3;
        }

        private static int Mod(int value, int mod)
        {
            return ((value % mod) + mod) % mod;
        }

        /// <summary>
        /// The plain colour each light's name gives (magenta for pink); a dimmed light is that
        /// colour at the named share of full alpha; a dark box is clear (alpha 0).
        /// </summary>
        private static Color ColorOf(LightEn light)
        {
            switch (light)
            {
                case LightEn.White:
                    return Color.white;
                case LightEn.Pink:
                    return Color.magenta;
                case LightEn.Pink25:
                    return Dimmed(Color.magenta, 0.25f);
                case LightEn.Pink50:
                    return Dimmed(Color.magenta, 0.5f);
                case LightEn.Pink75:
                    return Dimmed(Color.magenta, 0.75f);
                case LightEn.Green:
                    return Color.green;
                case LightEn.Green25:
                    return Dimmed(Color.green, 0.25f);
                case LightEn.Green50:
                    return Dimmed(Color.green, 0.5f);
                case LightEn.Green75:
                    return Dimmed(Color.green, 0.75f);
                case LightEn.Blue:
                    return Color.blue;
                default:
                    return new Color(0f, 0f, 0f, 0f);
            }
        }

        private static Color Dimmed(Color color, float alpha)
        {
            color.a = alpha;
            return color;
        }
    }
}
