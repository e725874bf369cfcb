using System.Drawing;
using Garvanex.D2D;
using Garvanex.Infrastructure.Utililities;
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.Maps
{
    /// <summary>
    /// Provides a Direct2D bitmap from a shared GDI bitmap, optionally repainted in one colour.
    /// </summary>
    public class GdiBitmapSource : IBitmapSource
    {
        #region Public Methods

        public GdiBitmapSource(System.Drawing.Bitmap bitmap, SharpDX.Color? color = default(SharpDX.Color?))
        {
            _bitmap = bitmap;
            _color = color;
        }

        /// <summary>
        /// Creates the Direct2D bitmap from the GDI bitmap.
        /// </summary>
        /// <param name="renderTarget"></param>
        /// <returns></returns>
        public SharpDX.Direct2D1.Bitmap CreateBitmap(RenderTarget renderTarget)
        {
            System.Drawing.Bitmap clone;
            // The source bitmap may be shared, so it is locked only for the clone and all pixel
            // work is done on the private copy.
            lock (_bitmap)
            {
                clone = (System.Drawing.Bitmap)_bitmap.Clone();
            }

            using (clone)
            {
                if (_color != null)
                {
                    // Only hue, saturation and brightness come from the colour; each pixel keeps
                    // its own alpha, so the shape's transparency is preserved.
                    const int alpha = 1;
                    var baseColor = ColorTools.FromAhsb(alpha, _color.Value.GetHue(), _color.Value.GetSaturation(), _color.Value.GetBrightness());
                    clone.ProcessPixels(p => System.Drawing.Color.FromArgb(p.A, baseColor));
                }

                return renderTarget.LoadBitmapFromGdiBitmap(clone);
            }
        }

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            var other = obj as GdiBitmapSource;
            if (other == null)
            {
                return false;
            }

            // Two sources are equal only when they wrap the same bitmap instance with the same
            // tint, so equal sources give identical output.
            return ReferenceEquals(_bitmap, other._bitmap) && _color == other._color;
        }

        /// <summary>Serves as a hash function for a particular type. </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, keeping both consistent.
            return HashHelper.GetHashCode(_bitmap, _color);
        }

        #endregion // Public Methods

        #region Fields

        private readonly System.Drawing.Bitmap _bitmap;
        private readonly SharpDX.Color? _color;

        #endregion // Fields
    }
}
