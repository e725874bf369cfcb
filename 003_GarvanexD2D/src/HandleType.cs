/*
 * Thirteen handle kinds numbered 0 to 12 in declaration order, with None as zero.
 */
namespace Garvanex.D2D
{
    public enum HandleType
    {
        None,
        RadiusAngle,
        ViewAngle1,
        ViewAngle2,
        Vector,
        ResizeN, ResizeW, ResizeS, ResizeE,
        ResizeNw, ResizeSw, ResizeNe, ResizeSe
    }
}
