// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): the DXGI pixel format names.
namespace SharpDX.DXGI
{
    public enum Format
    {
        Unknown = 0,
        B8G8R8A8_UNorm = 87
    }
}
