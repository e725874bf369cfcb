/*
 * Computed item contract answering whether it can be drawn on a given layer.
 */
namespace Garvanex.D2D
{
    public interface ISceneItem
    {
        bool IsDrawableOnLayer(ILayer layer);
    }
}
