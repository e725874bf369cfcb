using Garvanex.D2D;
using SharpDX.Direct2D1;
using ViewPortRendering;

namespace Garvanex.Maps
{
    /// <summary>
    /// Реализует источник для изображения растрового объектов
    /// </summary>
    public class ByteArrayBitmapSource : IBitmapSource
    {
        /// <summary>
        /// The byte array is kept by reference, so later changes to it show up in bitmaps created
        /// afterwards.
        /// </summary>
        private readonly byte[] _binaryData;

        /// <summary>
        /// Initializes a new instance of the <see cref="ByteArrayBitmapSource"/> class.
        /// </summary>
        /// <param name="binaryData">The binary data.</param>
        public ByteArrayBitmapSource(byte[] binaryData)
        {
            _binaryData = binaryData;
        }

        /// <summary>
        /// Создаёт <see cref="Bitmap"/>.
        /// </summary>
        /// <param name="renderTarget">The render target.</param>
        /// <returns></returns>
        public Bitmap CreateBitmap(RenderTarget renderTarget)
        {
            // Decodes the encoded image bytes into a new bitmap on each call; the caller is
            // responsible for disposing it.
            return new Bitmap(D2D1Helper.CreateBitmap(renderTarget.NativePointer, _binaryData));
        }

        #region Object Overrides

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            var other = obj as ByteArrayBitmapSource;
            if (other == null)
            {
                return false;
            }

            // Array identity, not content: two arrays with the same bytes count as different
            // sources.
            return ReferenceEquals(_binaryData, other._binaryData);
        }

        /// <summary>Serves as a hash function for a particular type. </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Arrays hash by reference, which is consistent with Equals; a null array would throw
            // here.
            return _binaryData.GetHashCode();
        }

        #endregion // Object Overrides
    }
}
