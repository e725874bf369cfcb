/*
 * Static helpers that convert between WPF geometry types (Point, Rect, Vector, Matrix) and
 * SharpDX/Direct2D types, clamp and round numbers, and load images into Direct2D or WIC bitmaps.
 * Geographic conversion runs through WorldBounds. GeoCoordinateToPoint projects a latitude with
 * the inverse Gudermannian, then Transform maps the result linearly into a target rectangle.
 * PointToGeoCoordinate runs the same steps in reverse. TransformClientPoint and TransformtPoint
 * move points between client space and scene space using a scene's Transform matrix.
 */
using System;
using System.Drawing;

using Garvanex.Infrastructure.Utililities;
using Vector = System.Windows.Vector;
using Rect = System.Windows.Rect;
using Point = System.Windows.Point;
using Matrix = System.Windows.Media.Matrix;
using SharpDX.Direct2D1;
using AlphaMode = SharpDX.Direct2D1.AlphaMode;
using Factory = SharpDX.Direct2D1.Factory;
using Matrix3x2 = SharpDX.Matrix3x2;
using Rectangle = System.Drawing.Rectangle;
using Vector2 = SharpDX.Vector2;
using Garvanex.Infrastructure.Ui;
using PixelFormat=SharpDX.Direct2D1.PixelFormat;
using SharpDX.WIC;
using System.Drawing.Imaging;
using Garvanex.Infrastructure.MathUtils;

using Garvanex.Infrastructure;

namespace Garvanex.D2D
{
    public static class Helpers
    {
        /// <summary>
        /// Longitude spans -180..180 across and latitude -90..90 down. The height of 180 is also
        /// the divisor in the projection scaling.
        /// </summary>
        public static readonly Rect WorldBounds = new Rect(new Point(-180, -90), new Point(180, 90));
        const double DegToRad = Math.PI/180;

        /// <summary>
        /// Clamps the value in place and returns true only when it was already in range and left
        /// unchanged. Example: value 120 with min 1 and max 100 becomes 100 and returns false. The
        /// min check runs first, so when min exceeds max, a value below min ends as min.
        /// </summary>
        public static bool CheckBounds<T>(ref T value, T min, T max) where T : struct, IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                value = min;
                return false;
            }

            if (value.CompareTo(max) > 0)
            {
                value = max;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The max limit is applied before the min limit on each axis, so if min exceeds max on an
        /// axis, the result on that axis is min.
        /// </summary>
        public static Point Clamp(this Point value, Point min, Point max)
        {
            double x = value.X > max.X ? max.X : value.X;
            x = x < min.X ? min.X : x;

            double y = value.Y > max.Y ? max.Y : value.Y;
            y = y < min.Y ? min.Y : y;

            return new Point(x, y);
        }

        /// <summary>
        /// Returns 1 or -1 only when the values differ by at least precision. A difference exactly
        /// equal to precision counts as a difference: a=1.0, b=0.5, precision 0.5 gives 1, while
        /// any smaller gap gives 0.
        /// </summary>
        public static int CompareValues(double a, double b, double precision)
        {
            var difference = a - b;
            if (difference >= precision)
                return 1;

            if (difference <= -precision)
                return -1;

            return 0;
        }

        public static int CompareValues(float a, float b, float precision)
        {
            var difference = a - b;
            if (difference >= precision)
                return 1;

            if (difference <= -precision)
                return -1;

            return 0;
        }

        /// <summary>
        /// Multiplies by 180/π, so π radians gives 180 degrees.
        /// </summary>
        public static float ConvertoToDegree(float radian)
        {
            return (float) (radian*(180.0/Math.PI));
        }

        public static float ConvertToRadian(float degree)
        {
            return (float)(Math.PI * degree / 180.0);
        }


        /// <summary>
        /// Forward geographic projection: longitude passes straight through as x, and the negated
        /// latitude goes through the inverse Gudermannian as y. Both are then mapped from
        /// WorldBounds into pointBounds.
        /// </summary>
        public static Point GeoCoordinateToPoint(this GeoCoordinate coordidate, Rect pointBounds)
        {
            var bounds = WorldBounds;

            double x = coordidate.Longitude;
            // The latitude is negated here, and PointToGeoCoordinate negates again after the
            // Gudermannian, so the two methods mirror each other.
            double y = Trigonometry.GudermannianInv(-coordidate.Latitude);

            // max is 2π/180. Dividing by it rescales the projected value so that π lands on 90,
            // the edge of WorldBounds.
            var max = 2*Math.PI/bounds.Height;
            y = y/max;

            // Example: longitude 0 with pointBounds (0,0,360,180) gives x = (0+180)/360*360 + 0 =
            // 180, the horizontal middle.
            Transform(ref x, ref y, bounds, pointBounds);
            return new Point(x, y);
        }

        public static BitmapSource LoadBWicitmapSource(ImagingFactory factory, string filename)
        {
            // Only frame 0 is used, so later frames of a multi-frame file are ignored.
            using (var decoder = new BitmapDecoder(factory, filename, DecodeOptions.CacheOnLoad))
            {
                var converter = new FormatConverter(factory);
                // Converts to 32bpp premultiplied BGRA, the same byte layout LoadImage requests
                // from Direct2D.
                converter.Initialize(decoder.GetFrame(0), SharpDX.WIC.PixelFormat.Format32bppPBGRA);

                return converter;
            }
        }
        public static SharpDX.Direct2D1.Bitmap LoadImage(System.Drawing.Bitmap frame, RenderTarget target)
        {
            // Copies a GDI+ bitmap into a new Direct2D bitmap of the same size that belongs to the
            // given render target.
            var sourceArea = new Rectangle(0, 0, frame.Width, frame.Height);
            var bitmapProperties = new BitmapProperties
                                       {
                                           PixelFormat = new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied)
                                       };
            var size = frame.Size.ToSize2();

            var bitmap = new SharpDX.Direct2D1.Bitmap(target, size, bitmapProperties);
            // Locking in Format32bppPArgb makes GDI+ hand over premultiplied pixels in B,G,R,A
            // byte order, which matches B8G8R8A8_UNorm with premultiplied alpha.
            System.Drawing.Imaging.BitmapData sourceData = frame.LockBits(sourceArea, ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            var tempStream = new SharpDX.DataPointer(sourceData.Scan0, sourceData.Stride*sourceData.Height);

            // The source stride is passed as the pitch so row padding is skipped correctly.
            // UnlockBits comes only after the copy because Scan0 is valid only while the bits are
            // locked.
            bitmap.CopyFromMemory(tempStream.Pointer, sourceData.Stride);
            frame.UnlockBits(sourceData);

            return bitmap;
        }

        public static SharpDX.WIC.Bitmap LoadWicBitmap(ImagingFactory factory, string filename)
        {
            // Wraps the converted source from LoadBWicitmapSource in a WIC bitmap created with
            // on-demand caching.
            using (var bitmapSource = LoadBWicitmapSource(factory, filename))
                return new SharpDX.WIC.Bitmap(factory, bitmapSource, BitmapCreateCacheOption.CacheOnDemand);
        }

        // Normalizes an angle in degrees to the range [0, 360).
        public static double NormalizeAngleDegree(double degree)
        {
            // C# % keeps the sign of the dividend, so -30 % 360 is -30 and the branch adds 360 to
            // give 330. 725 gives 5 directly.
            double angle = degree % 360.0;
            return (!(angle < 0.0)) ? angle : (angle + 360.0);
        }

        // Normalizes an angle in degrees to the range [0, 360).
        public static float NormalizeAngleDegree(float degree)
        {
            float angle = degree % 360.0f;
            return (!(angle < 0.0f)) ? angle : (angle + 360.0f);
        }


        public static GeoCoordinate PointToGeoCoordinate(this Point point, Rect pointBounds)
        {
            Rect bounds = WorldBounds;

            double x = point.X;
            double y = point.Y;

            Transform(ref x, ref y, pointBounds, bounds);

            // Reverses the forward scaling: multiplying by 2π/180 turns a y of 90 back into π
            // before the Gudermannian is applied.
            var max = y* Math.PI * 2/bounds.Height;
            var value = Trigonometry.Gudermannian(max);

            // The negation undoes the one in GeoCoordinateToPoint. x is passed through as the
            // first argument.
            return new GeoCoordinate(x, -value);
        }

        public static Vector Rotate(this Vector v, double degrees)
        {
            // Degrees are converted with DegToRad and passed to RotateRadians.
            return v.RotateRadians(degrees*DegToRad);
        }

        public static Vector RotateRadians(this Vector v, double radians)
        {
            var ca = Math.Cos(radians);
            var sa = Math.Sin(radians);
            // Standard 2D rotation that turns the X axis toward the Y axis. Example: (1,0) rotated
            // by 90 degrees gives approximately (0,1).
            return new Vector(ca*v.X - sa*v.Y, sa*v.X + ca*v.Y);
        }

        public static double RoundTo(this double value, double precision, int digits)
        {
            // Snaps to the nearest multiple of precision, then rounds to digits to remove
            // floating-point noise. Example: 1.27 with precision 0.25 and digits 2 gives 5.08,
            // then 5, then 1.25.
            return Math.Round(Math.Round(value/precision, MidpointRounding.AwayFromZero)*precision, digits);
        }

        public static float RoundToHalf(this float value)
        {
            // Midpoints round away from zero: 2.25 becomes 2.5 and -2.25 becomes -2.5.
            return (float) (Math.Round(value/0.5, MidpointRounding.AwayFromZero)*0.5);
        }

        public static double RountToHalf(this double value)
        {
            return Math.Round(value/0.5, MidpointRounding.AwayFromZero)*0.5;
        }

        /// <summary>
        /// M11 and M22 equal the scale factors only when the matrix has no rotation or skew.
        /// </summary>
        public static Vector ScaleVector(this Matrix matrix)
        {
            return new Vector(matrix.M11, matrix.M22);
        }

        public static Rect SnapToPixels(this Rect rect)
        {
            // Position and size are rounded separately with Math.Round's default banker's
            // rounding, so 0.5 becomes 0 and 1.5 becomes 2. The right edge can therefore differ
            // from rounding X+Width.
            return new Rect(new Point(Math.Round(rect.X), Math.Round(rect.Y)),
                            new System.Windows.Size(Math.Round(rect.Width), Math.Round(rect.Height)));
        }

        public static Matrix ToMatrix(this Matrix3x2 matrix)
        {
            // The SharpDX M31 and M32 hold the translation and become the WPF offsets.
            return new Matrix(matrix.M11, matrix.M12, matrix.M21, matrix.M22, matrix.M31, matrix.M32);
        }
        public static Matrix3x2 ToMatrix3X2(this Matrix matrix)
        {
            // Each double is narrowed to float, so very large or very precise values lose
            // precision.
            return new Matrix3x2((float) matrix.M11, (float) matrix.M12, (float) matrix.M21, (float) matrix.M22,
                                 (float) matrix.OffsetX, (float) matrix.OffsetY);
        }

        public static Point ToPoint(this Vector2 point)
        {
            return new Point(point.X, point.Y);
        }


        public static SharpDX.RectangleF ToRectangleF(this Rect rect)
        {
            return new SharpDX.RectangleF((float) rect.X, (float) rect.Y, (float) rect.Width, (float) rect.Height);
        }
        public static Vector2 ToVector2(this Point point)
        {
            return new Vector2((float) point.X, (float) point.Y);
        }


        public static void Transform(ref double x, ref double y, Rect sourceBounds, Rect targetBounds)
        {
            // Linear mapping from one rectangle to another. Example: x=0 from source
            // (-180,-90,360,180) to target (0,0,720,360) gives (0+180)/360*720 + 0 = 360. A source
            // with zero width or height divides by zero and yields infinity or NaN.
            x = (x - sourceBounds.X)/sourceBounds.Width*targetBounds.Width + targetBounds.X;
            y = (y - sourceBounds.Y)/sourceBounds.Height*targetBounds.Height + targetBounds.Y;
        }
        public static Point TransformClientPoint(this ISceneData sceneData, Point point)
        {
            // Inverting the scene transform maps a client (screen) point back into scene
            // coordinates. TransformtPoint applies the forward direction.
            var matrix = sceneData.Transform;
            matrix.Invert();

            Point transformPoint = matrix.Transform(point);
            return transformPoint;
        }

        public static Point TransformtPoint(this ISceneData sceneData, Point point)
        {
            var matrix = sceneData.Transform;

            Point transformPoint = matrix.Transform(point);
            return transformPoint;
        }


        public static Vector TranslationVector(this Matrix matrix)
        {
            // Returns only the translation part of the matrix, its OffsetX and OffsetY.
            return new Vector(matrix.OffsetX, matrix.OffsetY);
        }
    }
}
