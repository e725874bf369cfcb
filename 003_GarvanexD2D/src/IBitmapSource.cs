/*
 * Contract for creating a Direct2D bitmap for a given render target.
 */
using SharpDX.Direct2D1;

namespace Garvanex.D2D
{
    public interface IBitmapSource
    {
        Bitmap CreateBitmap(RenderTarget renderTarget);
    }
}
