using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.Contracts;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using SharpDX;
using WIC = SharpDX.WIC;
using Color = SharpDX.Color;
using Point = System.Drawing.Point;
using Rectangle = SharpDX.Rectangle;
using RectangleF = SharpDX.RectangleF;
using Size = System.Drawing.Size;
using Vector = System.Windows.Vector;

namespace Garvanex.D2D
{
    /// <summary>
    /// Provides the helpers to convert Direct2D and related objects.
    /// </summary>
    /// <remarks>
    /// One of the main goals of this class is to make working with Direct2D easier in managed code. 
    /// However, it provides some convenient extensions as well.
    /// </remarks>
    public static class HelpersD2D
    {
        /// <summary>
        /// Converts the <see cref="SharpDX.Vector2"/> instance to the <see cref="System.Drawing.PointF"/>.
        /// </summary>
        /// <param name="vector">The vector coordinates to use.</param>
        /// <returns>The <see cref="System.Drawing.PointF"/> value produced from vector coordinates.</returns>
        public static PointF ToPointF(this Vector2 vector)
        {
            return new PointF(vector.X, vector.Y);
        }

        /// <summary>
        /// Converts the <see cref="System.Drawing.Point"/> instance to the <see cref="System.Windows.Point"/>.
        /// </summary>
        /// <param name="point">The point coordinates to use.</param>
        /// <returns>The <see cref="System.Windows.Point"/> value produced from point coordinates.</returns>
        public static System.Windows.Point ToPoint(this System.Drawing.Point point)
        {
            return new System.Windows.Point(point.X, point.Y);
        }

        /// <summary>
        /// Converts the <see cref="System.Drawing.PointF"/> instance to the <see cref="SharpDX.Vector2"/>.
        /// </summary>
        /// <param name="point">The point coordinates to use.</param>
        /// <returns>The <see cref="SharpDX.Vector2"/> value produced from point coordinates.</returns>
        public static Vector2 ToVector2(this PointF point)
        {
            return new Vector2(point.X, point.Y);
        }

        public static Size2F ToSize2F(this Size2 size)
        {
            return new Size2F(size.Width, size.Height);
        }

        /// <summary>
        /// Converts the <see cref="SharpDX.Size2F"/> instance to the <see cref="System.Drawing.SizeF"/>.
        /// </summary>
        /// <param name="size">The <see cref="SharpDX.Size2F"/> value to convert.</param>
        /// <returns>The <see cref="System.Drawing.SizeF"/> value produced from size coordinates.</returns>
        public static SizeF ToSizeF(this Size2F size)
        {
            return new SizeF(size.Width, size.Height);
        }

        /// <summary>
        /// Converts the <see cref="System.Windows.Size"/> instance to the <see cref="System.Drawing.SizeF"/>.
        /// </summary>
        /// <param name="size">The <see cref="System.Windows.Size"/> value to convert.</param>
        /// <returns>The <see cref="System.Drawing.SizeF"/> value produced from size coordinates.</returns>
        public static SizeF ToSizeF(this System.Windows.Size size)
        {
            // Narrowing double to float can lose precision for large or finely fractional sizes.
            return new SizeF((float)size.Width, (float)size.Height);
        }

        /// <summary>
        /// Converts the <see cref="SharpDX.Size2F"/> instance to the <see cref="SharpDX.Vector2"/>.
        /// </summary>
        /// <param name="size">The size to use.</param>
        /// <returns>The <see cref="SharpDX.Vector2"/> value produced from size coordinates.</returns>
        public static Vector2 ToVector2(this Size2F size)
        {
            return new Vector2(size.Width, size.Height);
        }

        public static RectangleF ToRectangleF(this Size2F size)
        {
            return new RectangleF(0, 0, size.Width, size.Height);
        }

        /// <summary>
        /// Converts the <see cref="SharpDX.Size2"/> instance to the <see cref="SharpDX.Rectangle"/> located at the origin.
        /// </summary>
        /// <param name="size">The <see cref="SharpDX.Size2"/> to use.</param>
        /// <returns>The <see cref="SharpDX.Rectangle"/> value produced from size object.</returns>
        public static Rectangle ToRectangle(this Size2 size)
        {
            return new Rectangle(0, 0, size.Width, size.Height);
        }

        /// <summary>
        /// Converts the <see cref="System.Drawing.Size"/> instance to the <see cref="SharpDX.Size2"/>.
        /// </summary>
        /// <param name="size">The <see cref="System.Drawing.Size"/> to use.</param>
        /// <returns>The <see cref="SharpDX.Size2"/> value produced from size object.</returns>
        public static Size2 ToSize2(this Size size)
        {
            return new Size2(size.Width, size.Height);
        }

        /// <summary>
        /// Converts the <see cref="System.Drawing.SizeF"/> instance to the <see cref="SharpDX.Size2F"/>.
        /// </summary>
        /// <param name="size">The <see cref="System.Drawing.SizeF"/> to use.</param>
        /// <returns>The <see cref="SharpDX.Size2F"/> value produced from size object.</returns>
        public static Size2F ToSize2F(this SizeF size)
        {
            return new Size2F(size.Width, size.Height);
        }

        /// <summary>
        /// Converts the <see cref="System.Drawing.Size"/> instance to the <see cref="SharpDX.Size2F"/>.
        /// </summary>
        /// <param name="size">The <see cref="System.Drawing.Size"/> to convert.</param>
        /// <returns>The <see cref="SharpDX.Size2F"/> value produced from <paramref name="size"/>.</returns>
        public static Size2F ToSize2F(this System.Drawing.Size size)
        {
            return new Size2F(size.Width, size.Height);
        }

        /// <summary>
        /// Converts the <see cref="SharpDX.Size2"/> instance to the <see cref="SharpDX.Vector2"/>.
        /// </summary>
        /// <param name="size">The <see cref="SharpDX.Size2"/> to use.</param>
        /// <returns>The <see cref="SharpDX.Vector2"/> value produced from size object.</returns>
        public static Vector2 ToVector2(this Size2 size)
        {
            return new Vector2(size.Width, size.Height);
        }

        /// <summary>
        /// Converts the <see cref="System.Drawing.Color"/> instance to the <see cref="SharpDX.Color"/>.
        /// </summary>
        /// <param name="color">The <see cref="System.Drawing.Color"/> instance with probably non-zero alpha channel.</param>
        /// <returns>The converted color.</returns>
        /// <remarks>
        /// This method converts the color to be used in Direct2D interfaces. In order to do this, it swaps Red with Blue component.
        /// </remarks>
        public static SharpDX.Color ToColor(this System.Drawing.Color color)
        {
            // System.Drawing keeps blue in the low byte, but the SharpDX.Color int constructor
            // reads red from it. So red goes in bits 0–7, then green, blue and alpha. For A=255,
            // R=10, G=20, B=30 the value is 0xFF1E140A. Any alpha of 128 or more makes the int
            // negative, which is fine because only the bit pattern is used.
            int argb = color.R | color.G << 8 | color.B << 16 | color.A << 24;
            return new SharpDX.Color(argb);
        }

        /// <summary>
        /// Converts the <see cref="SharpDX.Color"/> instance to the <see cref="System.Drawing.Color"/>.
        /// </summary>
        /// <param name="color">The <see cref="SharpDX.Color"/> instance with probably non-zero alpha channel.</param>
        /// <returns>The converted color.</returns>
        public static System.Drawing.Color ToColor(this SharpDX.Color color)
        {
            // SharpDX.Color exposes its channels by name, so no byte reordering is needed in this
            // direction.
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Converts the <see cref="SharpDX.Color4"/> instance to a packed <see cref="int"/> value.
        /// </summary>
        /// <param name="color">The original color to convert.</param>
        /// <returns>The converted value.</returns>
        public static int ToArgb(this Color4 color)
        {
            // Channels are expected in the 0 to 1 range. The cast truncates rather than rounds, so
            // 0.5 becomes 127, not 128.
            var alpha = (byte)(color.Alpha * 255d);
            var red = (byte)(color.Red * 255d);
            var green = (byte)(color.Green * 255d);
            var blue = (byte)(color.Blue * 255d);
            // Alpha lands in bits 0–7, red in 8–15, green in 16–23 and blue in 24–31, the same
            // layout as the SharpDX.Color overload below.
            var c = alpha | red << 8 | green << 16 | blue << 24;
            return c;
        }

        public static int ToArgb(this SharpDX.Color color)
        {
            var alpha = color.A;
            var red = color.R;
            var green = color.G;
            var blue = color.B;
            // Same byte layout as the Color4 overload, with alpha lowest and blue highest.
            var c = alpha | red << 8 | green << 16 | blue << 24;
            return c;
        }

        /// <summary>
        /// Creates a new <see cref="SharpDX.RectangleF"/> that exactly contains all the given <see cref="SharpDX.RectangleF"/> values.
        /// </summary>
        /// <param name="rectangles">The rectangles to unite.</param>
        /// <returns>The union rectangle.</returns>
        public static RectangleF Union (IList<RectangleF> rectangles)
        {
            // With nothing to unite, the result is RectangleF.Infinite, so an empty or null list
            // yields a rectangle covering everything rather than nothing.
            if (rectangles == null || rectangles.Count == 0)
            {
                return RectangleF.Infinite;
            }

            // Starting from the first element instead of an empty rectangle keeps the union from
            // being stretched to include the origin.
            RectangleF result = rectangles[0];

            for (int i = 1; i < rectangles.Count; ++i)
            {
                result = RectangleF.Union(result, rectangles[i]);
            }

            return result;
        }

        /// <summary>
        /// Creates a new <see cref="System.Windows.Rect"/> that exactly contains all the given <see cref="System.Windows.Rect"/> values.
        /// </summary>
        /// <param name="rectangles">The rectangles to unite.</param>
        /// <returns>The union rectangle.</returns>
        public static Rect Union(IList<Rect> rectangles)
        {
            // Unlike the RectangleF overload, an empty or null list gives Rect.Empty here.
            if (rectangles == null || rectangles.Count == 0)
            {
                return Rect.Empty;
            }

            Rect result = rectangles[0];

            for (int i = 1; i < rectangles.Count; ++i)
            {
                result = Rect.Union(result, rectangles[i]);
            }

            return result;
        }

        /// <summary>
        /// Constrains a vector so it is keeping the rectangle inside the bounds.
        /// </summary>
        /// <param name="delta">The delta vector, that is to be changed if needed.</param>
        /// <param name="rectangle">The content rectangle.</param>
        /// <param name="bounds">The bounds rectangle.</param>
        public static void ConstrainDelta(ref Vector delta, Rect rectangle, Rect bounds)
        {
            // Each axis is clamped only in its direction of movement, so the moved rectangle does
            // not cross the matching edge of bounds. A zero component is left alone. With
            // bounds.Right 100, rectangle.Right 90 and delta.X 25, delta.X becomes 10.
            if (delta.X > 0)
            {
                if (delta.X > bounds.Right - rectangle.Right)
                {
                    // If the rectangle already lies past the right edge, the limit is negative and
                    // the delta reverses, pulling it back. For example, rectangle.Right 110 with
                    // delta.X 5 gives -10.
                    delta.X = (bounds.Right - rectangle.Right);
                }
            }
            else if (delta.X < 0)
            {
                if (delta.X < bounds.Left - rectangle.Left)
                {
                    delta.X = (bounds.Left - rectangle.Left);
                }
            }

            if (delta.Y > 0)
            {
                if (delta.Y > bounds.Bottom - rectangle.Bottom)
                {
                    delta.Y = (bounds.Bottom - rectangle.Bottom);
                }
            }
            else if (delta.Y < 0)
            {
                if (delta.Y < bounds.Top - rectangle.Top)
                {
                    delta.Y = (bounds.Top - rectangle.Top);
                }
            }
        }

        /// <summary>
        /// Lazily yields one 1×1 rectangle per pixel, row by row from the top-left, so a 3×2
        /// rectangle gives 6 items. A zero or negative width or height gives none.
        /// </summary>
        public static IEnumerable<Rectangle> Split(this Rectangle rectangle)
        {
            for (int y = rectangle.Top; y < rectangle.Bottom; ++y)
            {
                for (int x = rectangle.Left; x < rectangle.Right; ++x)
                {
                    yield return new Rectangle(x, y, 1, 1);
                }
            }
        }

        /// <summary>
        /// Replaces every pixel with the delegate's result, in place. Bytes are read and written as
        /// blue, green, red, alpha, so the bitmap must hold at least four bytes per pixel in that
        /// order, such as 32-bit BGRA.
        /// </summary>
        public static void ProcessPixels(WIC.Bitmap image, Func<Color, Color> updateDelegate)
        {
            using (var source = image.Lock(WIC.BitmapLockFlags.Write))
            {
                // Bits per pixel are rounded up to whole bytes: 32 bits gives 4 and 24 bits gives
                // 3.
                int bytesPerPixel = (WIC.PixelFormat.GetBitsPerPixel(source.PixelFormat) + 7) / 8;
                int height = source.Size.Height;
                // This is the row width in bytes, not pixels; the inner loop steps through it one
                // pixel at a time.
                int width = source.Size.Width * bytesPerPixel;

                for (int y = 0; y < height; ++y)
                {
                    // Rows are addressed through the stride, which can exceed the pixel bytes
                    // because rows may be padded.
                    int baseIndex = y * source.Stride;

                    for (int i = 0; i < width; i += bytesPerPixel)
                    {
                        byte blue = Marshal.ReadByte(source.Data.DataPointer, baseIndex + i + 0);
                        byte green = Marshal.ReadByte(source.Data.DataPointer, baseIndex + i + 1);
                        byte red = Marshal.ReadByte(source.Data.DataPointer, baseIndex + i + 2);
                        byte alpha = Marshal.ReadByte(source.Data.DataPointer, baseIndex + i + 3);

                        // SharpDX.Color takes red, green, blue, alpha, which is the reverse of the
                        // memory order read above.
                        Color color = updateDelegate(new Color(red, green, blue, alpha));

                        Marshal.WriteByte(source.Data.DataPointer, baseIndex + i + 0, color.B);
                        Marshal.WriteByte(source.Data.DataPointer, baseIndex + i + 1, color.G);
                        Marshal.WriteByte(source.Data.DataPointer, baseIndex + i + 2, color.R);
                        Marshal.WriteByte(source.Data.DataPointer, baseIndex + i + 3, color.A);
                    }
                }
            }
        }

        public static bool ContainsPoint(this Ellipse ellipse, System.Windows.Point point)
        {
            // A zero or negative radius contains nothing; this also avoids dividing by zero below.
            if (ellipse.RadiusX <= 0 || ellipse.RadiusY <= 0)
            {
                return false;
            }

            Vector delta = point - ellipse.Point;

            // Normalised ellipse equation, where points on the outline count as inside. With radii
            // 2 and 1, a point 2 units right of the centre gives exactly 1.
            return (delta.X * delta.X / (ellipse.RadiusX * ellipse.RadiusX)
                + delta.Y * delta.Y / (ellipse.RadiusY * ellipse.RadiusY)) <= 1;
        }

        public static System.Windows.Point ToRelative(this System.Windows.Point relative, System.Windows.Size size)
        {
            // Converts to fractions of size, so (50, 20) in a 200×100 size gives (0.25, 0.2). A
            // zero width or height yields infinity or NaN rather than an exception.
            return new System.Windows.Point(relative.X / size.Width, relative.Y / size.Height);
        }

        public static Vector ToRelative(this Vector relative, System.Windows.Size size)
        {
            return new Vector(relative.X / size.Width, relative.Y / size.Height);
        }

        public static Size2F ToSize2F(this System.Windows.Size size)
        {
            return new Size2F((float)size.Width, (float)size.Height);
        }

        public static System.Windows.Size ToRelative(this System.Windows.Size relative, System.Windows.Size size)
        {
            return new System.Windows.Size(relative.Width / size.Width, relative.Height / size.Height);
        }

        public static Rect ToRelative(this Rect rect, System.Windows.Size size)
        {
            // Both corners are scaled, so position and extent become relative together.
            return new Rect(rect.TopLeft.ToRelative(size), rect.BottomRight.ToRelative(size));
        }

        public static Rect ToAbosolute(this Rect rect, System.Windows.Size size)
        {
            return new Rect(rect.TopLeft.ToAbsolute(size), rect.BottomRight.ToAbsolute(size));
        }

        public static PointF ToPointF(this System.Windows.Point point)
        {
            return new PointF((float)point.X, (float)point.Y);
        }

        public static PointF ToPointF(this Vector point)
        {
            return new PointF((float)point.X, (float)point.Y);
        }

        public static Vector ToVector (this PointF point)
        {
            return new Vector(point.X, point.Y);
        }

        public static System.Windows.Point ToPoint(this PointF point)
        {
            return new System.Windows.Point(point.X, point.Y);
        }

        public static System.Windows.Point ToAbsolute(this System.Windows.Point relative, System.Windows.Size size)
        {
            // Inverse of ToRelative: (0.25, 0.2) with a 200×100 size gives (50, 20).
            return new System.Windows.Point(relative.X * size.Width, relative.Y * size.Height);
        }

        public static System.Windows.Size ToAbsolute(this System.Windows.Size relative, System.Windows.Size size)
        {
            return new System.Windows.Size(relative.Width * size.Width, relative.Height * size.Height);
        }

        public static Vector ToAbsolute(this Vector relative, System.Windows.Size size)
        {
            return new Vector(relative.X * size.Width, relative.Y * size.Height);
        }

        public static System.Windows.Point Center(this Rect rect)
        {
            return new System.Windows.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        public static System.Windows.Size ToSize(this Size size)
        {
            return new System.Windows.Size(size.Width, size.Height);
        }

        public static Vector ToVector (this System.Windows.Size size)
        {
            return new Vector(size.Width, size.Height);
        }

        public static System.Windows.Size ToSize(this Size2F size)
        {
            return new System.Windows.Size(size.Width, size.Height);
        }

        public static System.Windows.Size ToWindowsSize(this SizeF size)
        {
            return new System.Windows.Size(size.Width, size.Height);
        }
    }
}
