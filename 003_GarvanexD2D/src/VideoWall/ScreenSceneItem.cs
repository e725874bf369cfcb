/*
 * Drawable copy of a Screen that is accepted only on the video wall Items layer.
 */
namespace Garvanex.D2D.VideoWall
{
    using System.Windows;
    using SharpDX;
    using SharpDX.Direct2D1;

    public class ScreenSceneItem : Screen, ISceneItem
    {
        public ScreenSceneItem(Screen source)
            : base(source)
        {
            // The title is read once, when the item is built, so later changes to the source do
            // not appear until a new item is made.
            Title = source.GetTitle();
        }

        public bool IsDrawableOnLayer(ILayer layer)
        {
            return ((VideoWallLayer)layer).LayerType == VideoWallLayer.VideoWallLayerType.Items;
        }
    }
}
