using CentralServer;
using Garvanex.D2D;
using SharpDX.Direct2D1;
using ViewPortRendering;

namespace Garvanex.Maps
{
    /// <summary>
    /// Реализует источник для изображения растрового объектов
    /// </summary>
    public class BinaryDataBitmapSource : IBitmapSource
    {
        /// <summary>
        /// Holds the server-delivered image data, which is decoded only when CreateBitmap is
        /// called.
        /// </summary>
        private readonly BinaryData _binaryData;

        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryDataBitmapSource"/> class.
        /// </summary>
        /// <param name="binaryData">The binary data.</param>
        public BinaryDataBitmapSource(BinaryData binaryData)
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
            // A new Direct2D bitmap is created on every call, so the caller owns and must dispose
            // each result.
            return new Bitmap(D2D1Helper.CreateBitmap(renderTarget.NativePointer, _binaryData));
        }

        #region Object Overrides

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            var other = obj as BinaryDataBitmapSource;
            if (other == null)
            {
                return false;
            }

            // Identity comparison: two sources wrapping equal but separate data objects are
            // treated as different.
            return ReferenceEquals(_binaryData, other._binaryData);
        }

        /// <summary>Serves as a hash function for a particular type. </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Matches the identity-based Equals as long as BinaryData does not override
            // GetHashCode; a null value would throw here.
            return _binaryData.GetHashCode();
        }

        #endregion // Object Overrides
    }
}
