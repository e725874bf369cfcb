// Stand-in for the operator client's viewport renderer (ViewPortRendering): makes Direct2D bitmaps from encoded image bytes.
using System;
using System.Drawing.Imaging;
using System.IO;
using SharpDX;
using SharpDX.Direct2D1;
using Bitmap = SharpDX.Direct2D1.Bitmap;
using PixelFormat = SharpDX.Direct2D1.PixelFormat;

namespace ViewPortRendering
{
    public static partial class D2D1Helper
    {
        /// <summary>
        /// Decodes the image (any format System.Drawing reads) into a bitmap of the render target
        /// and returns its pointer; the caller owns the bitmap's one reference.
        /// </summary>
        public static IntPtr CreateBitmap(IntPtr renderTargetPtr, byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            using (var renderTarget = new RenderTarget(renderTargetPtr))
            using (var stream = new MemoryStream(data))
            using (var image = new System.Drawing.Bitmap(stream))
            {
                renderTarget.AddReference();
                var area = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
                var pixels = image.LockBits(area, ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                try
                {
                    var bitmap = new Bitmap(renderTarget, new Size2(image.Width, image.Height), new BitmapProperties
                    {
                        PixelFormat = new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied)
                    });
                    bitmap.CopyFromMemory(pixels.Scan0, pixels.Stride);
                    return bitmap.NativePointer;
                }
                finally
                {
                    image.UnlockBits(pixels);
                }
            }
        }
    }
}
