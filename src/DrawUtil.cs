using System.Drawing;

namespace belratec
{
    public static class DrawUtil
    {
        /// <summary>
        /// Mixes two colours; percent is the share of the second, so Blend(Green, White, 85) is a
        /// light green.
        /// </summary>
        public static Color Blend(Color color, Color backColor, int percent)
        {
            int Mix(int a, int b) => (a * (100 - percent) + b * percent) / 100;
            return Color.FromArgb(Mix(color.R, backColor.R), Mix(color.G, backColor.G), Mix(color.B, backColor.B));
        }
    }
}
