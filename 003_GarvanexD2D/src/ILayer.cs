/*
 * Layer contract exposing only a read-only visibility flag.
 */
namespace Garvanex.D2D
{
    public interface ILayer
    {
        bool IsVisible { get; }
    }
}
