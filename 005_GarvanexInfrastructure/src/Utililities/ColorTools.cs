/*
 * Color arithmetic on System.Drawing.Color: linear blending, compositing a translucent color onto
 * an opaque background, brightening or darkening, building a color from hue, saturation and
 * lightness, and a perceived-brightness measure. Each function works per channel on the 0–255
 * values and passes its results to Color.FromArgb, which throws for any channel outside 0–255.
 */
using System;
using System.Drawing;

namespace Garvanex.Infrastructure.Utililities
{
    public static class ColorTools
    {
        #region Class Methods

        /// <summary>
        /// amount 0 gives color1 and 1 gives color2, alpha included. Channels are truncated, so R
        /// 100 and R 200 at 0.25 give 100 × 0.75 + 200 × 0.25 = 125.
        /// </summary>
        public static Color Blend(this Color color1, Color color2, float amount)
        {
            float increment = 1.0f - amount;

            return Color.FromArgb((int) ((color1.A*increment) + (color2.A*amount)),
                                  (int) ((color1.R*increment) + (color2.R*amount)),
                                  (int) ((color1.G*increment) + (color2.G*amount)),
                                  (int) ((color1.B*increment) + (color2.B*amount))
                );
        }

        /// <summary>
        /// Composites the foreground over the background using the foreground's alpha as weight,
        /// giving an opaque color. For example, R 200 at A 128 over white gives 200 × 0.502 + 255 ×
        /// 0.498 ≈ 227.
        /// </summary>
        public static Color RemoveAlpha(this Color foreground, Color background)
        {
            // An already opaque color skips the arithmetic and is returned unchanged.
            if (foreground.A == 255)
            {
                return foreground;
            }
            double alpha = foreground.A/255.0;
            double inverseAlpha = 1 - alpha;

            return Color.FromArgb(255,
                                  (byte) ((foreground.R*alpha) + (background.R*inverseAlpha)),
                                  (byte) ((foreground.G*alpha) + (background.G*inverseAlpha)),
                                  (byte) ((foreground.B*alpha) + (background.B*inverseAlpha)));
        }

        public static Color RemoveAlpha(this Color foreground)
        {
            return RemoveAlpha(foreground, Color.White);
        }


        /// <summary>
        /// A negative factor scales toward black and a positive one moves toward white, while alpha
        /// is kept. -0.2 turns R 100 into 80, and 0.5 turns it into (255 − 100) × 0.5 + 100 =
        /// 177.5, truncated to 177. A factor of -1 gives black and 1 gives white.
        /// </summary>
        public static Color ChangeColorBrightness(this Color color, float correctionFactor)
        {
            float red = (float) color.R;
            float green = (float) color.G;
            float blue = (float) color.B;

            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255 - red)*correctionFactor + red;
                green = (255 - green)*correctionFactor + green;
                blue = (255 - blue)*correctionFactor + blue;
            }

            return Color.FromArgb(color.A, (int) red, (int) green, (int) blue);
        }

        /// <Summary>
        ///     Color from AHSB
        /// </Summary>
        /// <Param name="alpha">Alpha (0 -> 255)</Param>
        /// <Param name="hue">Hue (0 -> 360)</Param>
        /// <Param name="saturation">Saturation (0 -> 1)</Param>
        /// <Param name="brightness">Brightness (0 -> 1)</Param>
        /// <Returns>Color</Returns>
        /// <Remarks>
        ///     http://en.wikipedia.org/wiki/HSL_and_HSV
        /// </Remarks>
        public static Color FromAhsb(int alpha, float hue, float saturation, float brightness)
        {
            if (0 > alpha || 255 < alpha)
            {
                throw new ArgumentOutOfRangeException
                    (
                        "alpha",
                        alpha,
                        "Value must be within a range of 0 - 255.");
            }
            if (0f > hue || 360f < hue)
            {
                throw new ArgumentOutOfRangeException(
                    "hue",
                    hue,
                    "Value must be within a range of 0 - 360.");
            }
            if (0f > saturation || 1f < saturation)
            {
                throw new ArgumentOutOfRangeException(
                    "saturation",
                    saturation,
                    "Value must be within a range of 0 - 1.");
            }
            if (0f > brightness || 1f < brightness)
            {
                throw new ArgumentOutOfRangeException(
                    "brightness",
                    brightness,
                    "Value must be within a range of 0 - 1.");
            }

            //If there is no saturation, it is shades of gray
            if (0 == saturation)
            {
                return Color.FromArgb(alpha, Convert.ToInt32(brightness*255),
                                      Convert.ToInt32(brightness*255), Convert.ToInt32(brightness*255));
            }

            //Default HSB values
            float fMax, fMid, fMin;
            int iSextant;

            //HSB sextant calculations and calculation assistance variables
            if (0.5 < brightness)
            {
                // brightness is used as HSL lightness: fMax and fMin become the largest and
                // smallest channel. For example, brightness 0.5 with saturation 1 gives fMax 1 and
                // fMin 0.
                fMax = brightness - (brightness*saturation) + saturation;
                fMin = brightness + (brightness*saturation) - saturation;
            }
            else
            {
                fMax = brightness + (brightness*saturation);
                fMin = brightness - (brightness*saturation);
            }
            // Hues from 0 up to 360 fall into sextants 0–5 of 60° each. Hue 360 gives sextant 6,
            // which the default branch below treats like sextant 0.
            iSextant = (int) Math.Floor(hue/60f);
            if (300f <= hue)
            {
                // Hues from 300 up are shifted below zero so that sextants 5 and 6 share the
                // offset arithmetic of sextant 0.
                hue -= 360f;
            }
            hue /= 60f;
            // After this step hue is the offset from the nearest primary, in -1..1. For example,
            // hue 90 becomes 1.5 − 2 = −0.5.
            hue -= 2f*(float) Math.Floor((float) ((iSextant + 1f)%6f)/2f);
            // In even sextants the middle channel rises from fMin, and in odd ones it falls. Hue
            // 90 with saturation 1 and brightness 0.5 gives fMid = 0 + 0.5 = 0.5, which is 128
            // after rounding, and sextant 1 yields (128, 255, 0).
            if (0 == iSextant%2)
            {
                fMid = (hue*(fMax - fMin)) + fMin;
            }
            else
            {
                fMid = fMin - (hue*(fMax - fMin));
            }

            // Convert.ToInt32 rounds half to even, unlike the truncating casts in the other
            // methods.
            int iMax = Convert.ToInt32(fMax*255);
            int iMid = Convert.ToInt32(fMid*255);
            int iMin = Convert.ToInt32(fMin*255);


            // Each sextant assigns max, mid and min to a different channel order. Hue 0 at full
            // saturation lands in the default branch as (255, 0, 0).
            switch (iSextant)
            {
                case 1:
                    return Color.FromArgb(alpha, iMid, iMax, iMin);
                case 2:
                    return Color.FromArgb(alpha, iMin, iMax, iMid);
                case 3:
                    return Color.FromArgb(alpha, iMin, iMid, iMax);
                case 4:
                    return Color.FromArgb(alpha, iMid, iMin, iMax);
                case 5:
                    return Color.FromArgb(alpha, iMax, iMin, iMid);
                default:
                    return Color.FromArgb(alpha, iMax, iMid, iMin);
            }
        }

        /// <summary>
        /// Square root of the weighted squared channels. The weights add up to 1, so white gives
        /// 255 and black gives 0. Alpha is ignored.
        /// </summary>
        public static byte GetPerceivedBrightness(this Color color)
        {
            return (byte) Math.Sqrt(color.R*color.R*.299 + color.G*color.G*.587 + color.B*color.B*.114);
        }

        #endregion
    }
}
