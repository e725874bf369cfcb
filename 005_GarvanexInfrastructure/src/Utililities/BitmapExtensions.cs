using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Garvanex.Infrastructure.Utililities
{
    public static class BitmapExtensions
    {
        /// <summary>
        /// Replaces every pixel with the delegate's result, in place; the pixels are read and
        /// written as 32-bit ARGB whatever the bitmap's own format.
        /// </summary>
        public static void ProcessPixels(this Bitmap bitmap, Func<Color, Color> updateDelegate)
        {
            var area = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            var data = bitmap.LockBits(area, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                var row = new int[bitmap.Width];
                for (var y = 0; y < bitmap.Height; y++)
                {
                    var line = data.Scan0 + y * data.Stride;
                    Marshal.Copy(line, row, 0, row.Length);
                    for (var x = 0; x < row.Length; x++)
                    {
                        row[x] = updateDelegate(Color.FromArgb(row[x])).ToArgb();
                    }
                    Marshal.Copy(row, 0, line, row.Length);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }
    }
}
