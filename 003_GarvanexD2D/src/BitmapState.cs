/*
 * Two-valued enum: Default is 0, the implicit default, and Warn is 1.
 */
namespace Garvanex.D2D
{
    public enum BitmapState
    {
        Default,
        Warn,
    }
}
