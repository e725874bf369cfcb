// Stand-in for the operator client's viewport renderer (ViewPortRendering): bitmaps from the server's stored images.
using System;

namespace ViewPortRendering
{
    public static partial class D2D1Helper
    {
        /// <summary>Decodes a stored image into a bitmap of the render target and returns its pointer.</summary>
        public static IntPtr CreateBitmap(IntPtr renderTargetPtr, CentralServer.BinaryData binaryData)
        {
            if (binaryData == null)
                throw new ArgumentNullException("binaryData");
            return CreateBitmap(renderTargetPtr, binaryData.Data);
        }
    }
}
