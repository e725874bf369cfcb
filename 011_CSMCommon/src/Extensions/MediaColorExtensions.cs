/*
 * Converts a WPF color to a System.Drawing color by copying its alpha, red, green and blue bytes.
 */
using System.Drawing;
using SysMediaColor = System.Windows.Media.Color;

namespace CSM.Common.Extensions
{
    public static class MediaColorExtensions
    {
        public static Color ToDrawingColor(this SysMediaColor color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
