/*
 * Four overlay item kinds, with Unknown as the zero default.
 */
namespace Garvanex.D2D.VideoOverlay
{
    public enum VideoOverlayItemType
    {
        Unknown,
        Fisheye,
        PosOutput,
        Portal,
    }
}
