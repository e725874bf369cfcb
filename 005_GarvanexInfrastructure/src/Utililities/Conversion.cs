/*
 * Formats byte counts in binary, 1024-based units. Both formatters pick the largest unit the size
 * reaches, shift the value to one unit below it and divide by 1024, which keeps the fractional
 * part. BinaryToString can cap the unit and prints the number alone, while BytesToString adds the
 * unit name.
 */
using System;

namespace Garvanex.Infrastructure.Utililities
{
    public static class Conversion
    {
        #region Constants

        public const long OneKB = 1024;
        public const long OneMB = OneKB*OneKB;
        public const long OneGB = OneKB*OneMB;
        public const long OneTB = OneKB*OneGB;
        public const long OnePB = OneKB*OneTB;
        public const long OneEB = OneKB*OnePB;

        #endregion

        #region Class Methods

        /// <summary>
        /// max caps the unit, and 0 means no cap. For example, 1572864 bytes is at least OneMB, so
        /// it shifts to 1536 and divides to 1.5, printed "1.50". With max = OneKB the same count
        /// gives 1536.00 in KB. Sizes below 1 MB are always in KB, so 512 gives 0.50.
        /// </summary>
        public static string BinaryToString(long bytes, long max, string format = null)
        {
            if (string.IsNullOrWhiteSpace(format))
                format = "{0:0.00}";

            long absBytes = Math.Abs(bytes);

            if (max == 0)
                max = OneEB;

            double value;
            if (absBytes >= OneEB && max >= OneEB)
                value = absBytes >> 50;
            else if (absBytes >= OnePB && max >= OnePB)
                value = absBytes >> 40;
            else if (absBytes >= OneTB && max >= OneTB)
                value = absBytes >> 30;
            else if (absBytes >= OneGB && max >= OneGB)
                value = absBytes >> 20;
            else if (absBytes >= OneMB && max >= OneMB)
                value = absBytes >> 10;
            else
                value = absBytes;

            // The sign is taken from the original argument, so a negative size prints with a
            // minus.
            return string.Format(format, Math.Sign(bytes)*value/OneKB);
        }

        /// <summary>
        /// Casting to ulong here and back to long in the other overload keeps the bit pattern, so
        /// negative values keep their sign.
        /// </summary>
        public static string BytesToString(long bytes, string format = null)
        {
            return BytesToString((ulong) bytes, format);
        }

        public static string BytesToString(ulong bytes, string format = null)
        {
            if (string.IsNullOrWhiteSpace(format))
                format = "{0:0.00 {{unit}}}";

            long absBytes = Math.Abs((long) bytes);
            string unit;
            double value;
            if (absBytes >= OneEB)
            {
                unit = "EB";
                value = absBytes >> 50;
            }
            else if (absBytes >= OnePB)
            {
                unit = "PB";
                value = absBytes >> 40;
            }
            else if (absBytes >= OneTB)
            {
                unit = "TB";
                value = absBytes >> 30;
            }
            else if (absBytes >= OneGB)
            {
                unit = "GB";
                value = absBytes >> 20;
            }
            else if (absBytes >= OneMB)
            {
                unit = "MB";
                value = absBytes >> 10;
            }
            else
            {
                unit = "KB";
                value = absBytes;
            }

            // The unit is supplied both as argument {1} and by replacing the literal text "{unit}"
            // in the output, so a custom format may use either.
            return string.Format(format, Math.Sign((long) bytes)*value/OneKB, unit).Replace("{unit}", unit);
        }

        /// <summary>
        /// The formatter gets no IFormatProvider, only the format string and the value.
        /// </summary>
        public static string FormatWith(this object x, ICustomFormatter customFormatter, string format = null)
        {
            return customFormatter.Format(format, x, null);
        }

        #endregion
    }
}
